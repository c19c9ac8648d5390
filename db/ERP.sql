-- ERP: a database named in src/Web.config's connection strings. MariaDB's SQL; scripts/lib.sh
-- loads it into the database of this name.

-- Export operations (OPS) and dangerous goods

-- Notices of delayed (LoaiThongBao 'TRE') and cancelled ('HUY') flights.
CREATE TABLE TTTC_ThongBao (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    LoaiThongBao VARCHAR(10),
    DESCRIPT VARCHAR(2000),
    NGAYTHONGBAO DATETIME,
    HienThi VARCHAR(10) DEFAULT '1'
);

DELIMITER $$

-- The latest delay notice, then the latest cancellation.
CREATE PROCEDURE LoadBaoCao_TTTCShow_new(IN iu VARCHAR(10))
BEGIN
    SELECT t.DESCRIPT, t.NGAYTHONGBAO FROM TTTC_ThongBao t WHERE t.LoaiThongBao = 'TRE' AND t.HienThi = '1'
    ORDER BY t.NGAYTHONGBAO DESC, t.Id DESC LIMIT 1;
    SELECT t.DESCRIPT, t.NGAYTHONGBAO FROM TTTC_ThongBao t WHERE t.LoaiThongBao = 'HUY' AND t.HienThi = '1'
    ORDER BY t.NGAYTHONGBAO DESC, t.Id DESC LIMIT 1;
END$$

CREATE PROCEDURE LoadBaoCao_TTTCShow_v2(IN iu VARCHAR(10))
BEGIN
    SELECT t.DESCRIPT FROM TTTC_ThongBao t WHERE t.LoaiThongBao = 'TRE' AND t.HienThi = '1'
    ORDER BY t.NGAYTHONGBAO DESC, t.Id DESC LIMIT 1;
    SELECT t.DESCRIPT FROM TTTC_ThongBao t WHERE t.LoaiThongBao = 'HUY' AND t.HienThi = '1'
    ORDER BY t.NGAYTHONGBAO DESC, t.Id DESC LIMIT 1;
END$$

DELIMITER ;
