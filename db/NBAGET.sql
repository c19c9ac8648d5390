-- NBAGET: a database named in src/Web.config's connection strings. MariaDB's SQL; scripts/lib.sh
-- loads it into the database of this name.

-- Accounts, permissions and small shared pages
-- WebForm2.aspx: the shipments read from a pasted NBA list (MAWB, HAWB, flight, date, time, pieces,
-- weight).
CREATE TABLE IF NOT EXISTS Get_NBA (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    AwbId VARCHAR(50),
    MawbId VARCHAR(50),
    FlightNo VARCHAR(20),
    FliDate DATE,
    AtTime VARCHAR(10),
    Pcs VARCHAR(20),
    Weight VARCHAR(20),
    CommondityName VARCHAR(500),
    Shipper VARCHAR(500),
    Consignee VARCHAR(500),
    Remark VARCHAR(500),
    AlsId VARCHAR(20),
    CcAmount DECIMAL(18,2),
    CcCurrency VARCHAR(10)
);

DELIMITER $$

-- iu 1: adds one shipment.
CREATE PROCEDURE NG_S_Get_NBA(IN iu VARCHAR(10), IN id VARCHAR(20), IN awbid VARCHAR(50), IN mawbid VARCHAR(50),
    IN flightno VARCHAR(20), IN flidate VARCHAR(20), IN attime VARCHAR(10), IN pcs VARCHAR(20), IN weight VARCHAR(20),
    IN commondityname VARCHAR(500), IN shipper VARCHAR(500), IN consignee VARCHAR(500), IN remark VARCHAR(500),
    IN alsid VARCHAR(20), IN ccamount VARCHAR(20), IN cccurrency VARCHAR(10))
BEGIN
    IF iu = '1' THEN
        INSERT INTO Get_NBA (AwbId, MawbId, FlightNo, FliDate, AtTime, Pcs, Weight, CommondityName, Shipper, Consignee,
            Remark, AlsId, CcAmount, CcCurrency)
        VALUES (awbid, mawbid, flightno, flidate, attime, pcs, weight, commondityname, shipper, consignee,
            remark, alsid, ccamount, cccurrency);
    END IF;
END$$

DELIMITER ;
