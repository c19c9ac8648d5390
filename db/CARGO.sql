-- CARGO: the main database (accounts, cargo, warehouse, billing). MariaDB's SQL; scripts/lib.sh
-- loads it into the database of this name. In procedures, columns are qualified with their table
-- (a parameter of the same name would win over an unqualified column).

CREATE TABLE TaiKhoan_Nhom (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MaNhom VARCHAR(50) NOT NULL,
    TenNhom VARCHAR(200),
    DienGiai VARCHAR(500),
    NhomCha VARCHAR(50),
    ThemTaiKhoan VARCHAR(10),
    ThuTu INT
);

CREATE TABLE TaiKhoan (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    TaiKhoan VARCHAR(100) NOT NULL UNIQUE,
    MatKhau VARCHAR(64) NOT NULL,
    TenHienThi VARCHAR(200),
    NhomId INT,
    HoSoNhanSuId INT,
    QuyenHan VARCHAR(50),
    Phong VARCHAR(50)
);

INSERT INTO TaiKhoan_Nhom (Id, MaNhom, TenNhom, ThuTu) VALUES (1, 'ADMIN', 'Quản trị', 1);
-- The administrator: admin / admin123 (MatKhau is the MD5 text that DangNhap.md5 makes).
INSERT INTO TaiKhoan (Id, TaiKhoan, MatKhau, TenHienThi, NhomId, QuyenHan, Phong)
VALUES (1, 'admin', '0192023a7bbd73250516f069df18b500', 'Quản trị hệ thống', 1, 'ADMIN', 'IT');

DELIMITER $$

CREATE PROCEDURE Web_S_WebUser_Login(IN UserName VARCHAR(100), IN PassWord VARCHAR(100),
    IN LocalIPAdress VARCHAR(100), IN PublicIPAdress VARCHAR(100), IN Browser VARCHAR(200))
BEGIN
    SELECT EXISTS(SELECT 1 FROM TaiKhoan t WHERE t.TaiKhoan = UserName) AS CheckUserName;
    SELECT EXISTS(SELECT 1 FROM TaiKhoan t WHERE t.TaiKhoan = UserName AND t.MatKhau = PassWord) AS CheckPassword;
    SELECT t.TaiKhoan AS NAME, t.Id AS WUID, t.NhomId AS WUGroup, n.MaNhom AS WUGroupName,
           t.TenHienThi AS FullName, t.QuyenHan, t.HoSoNhanSuId AS WNVID, t.Phong
    FROM TaiKhoan t LEFT JOIN TaiKhoan_Nhom n ON n.Id = t.NhomId
    WHERE t.TaiKhoan = UserName AND t.MatKhau = PassWord;
END$$

DELIMITER ;

-- Files: attachments of a payment record (2.AjaxFileUploader.cs stores them on the FTP server under
-- ThanhToan/<id>/ and marks the record; ThanhToan.aspx clears the mark when its last file is deleted).
CREATE TABLE IF NOT EXISTS ThanhToan (
    id INT AUTO_INCREMENT PRIMARY KEY,
    dinhkem INT NOT NULL DEFAULT 0
);
ALTER TABLE ThanhToan ADD COLUMN IF NOT EXISTS dinhkem INT NOT NULL DEFAULT 0;

DELIMITER $$

CREATE PROCEDURE Web_s_thanhtoan_dinhkem(IN iu VARCHAR(10), IN id VARCHAR(50), IN dinhkem VARCHAR(10))
BEGIN
    UPDATE ThanhToan t SET t.dinhkem = dinhkem WHERE t.id = id;
END$$

DELIMITER ;

-- Warehouse
-- Receipts and stock, FM and VSIP warehouses, Excel imports of bookings, locations, label
-- printing, Apple plans and issues, return plans, weighing slips. What other modules' pages also
-- use (Web_S_Draberex_Input, Web_S_Quararia_Input, WebDemViTriSai, the Airlines table) is created
-- only IF NOT EXISTS: a fuller one of another module comes first.

CREATE TABLE IF NOT EXISTS Draberex_Input (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MODELNO VARCHAR(100), CIPL VARCHAR(100), PALLET VARCHAR(100), MAWB VARCHAR(50), HAWB VARCHAR(50),
    HAWBDES VARCHAR(20), FLIGHTNO VARCHAR(20), FLIGHTDATE VARCHAR(20), FLIGHTTIME VARCHAR(20), FLIGHTDES VARCHAR(20),
    VISIBLE TINYINT NOT NULL DEFAULT 1, USERINPUT VARCHAR(50), TIMEINPUT DATETIME, REMARK VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS Quararia_Input (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    SHIPPER VARCHAR(200), CNEE VARCHAR(200), PALLET VARCHAR(100), Ctn VARCHAR(50), MAWB VARCHAR(50), HAWB VARCHAR(50),
    HAWBDES VARCHAR(20), FLIGHTNO VARCHAR(20), FLIGHTDATE VARCHAR(20), FLIGHTTIME VARCHAR(20), FLIGHTDES VARCHAR(20),
    VISIBLE TINYINT NOT NULL DEFAULT 1, USERINPUT VARCHAR(50), TIMEINPUT DATETIME, REMARK VARCHAR(500)
);

-- Export bookings, from the Excel imports of InputExcelBook and InputExcelBookVsip.
CREATE TABLE QuanLyHangXuat_Booking (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(50), HAWB VARCHAR(50), FLT_No VARCHAR(20), FLT_Date VARCHAR(20), FLT_Time VARCHAR(20),
    DestMAWB VARCHAR(20), DestHAWB VARCHAR(20), DestTRANSIT VARCHAR(20), EST_PCS VARCHAR(20), EST_GW VARCHAR(20),
    EST_VOL VARCHAR(20), DO_DNN VARCHAR(100), PO VARCHAR(100), ModelNo VARCHAR(100), CIPL VARCHAR(100),
    SHIPPER VARCHAR(200), CNEE VARCHAR(200), COMMODITY VARCHAR(200), ATA_DATETIME VARCHAR(50), FWD VARCHAR(50),
    REMARK VARCHAR(500), OneHand VARCHAR(100), INVDNN VARCHAR(100), PartNumber VARCHAR(100), NhaMay VARCHAR(100),
    BienSoXe VARCHAR(50), NgayKeHoach VARCHAR(20), STTHAWB INT, MaTheoDoi VARCHAR(50), ViTri VARCHAR(50),
    InTemDRAVARIO BIT(1) NOT NULL DEFAULT 0, HienThi TINYINT NOT NULL DEFAULT 1,
    NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- Airlines by the MAWB's three-digit prefix (the DHL labels print the airline's name).
CREATE TABLE IF NOT EXISTS Airlines (
    Prefix CHAR(3) PRIMARY KEY,
    IATADesignator VARCHAR(3),
    AirlinesName VARCHAR(100)
);

CREATE TABLE PhanPhoiApple_KeHoach (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    HAWB VARCHAR(50), CONSIGNEE_NAME VARCHAR(200), Type VARCHAR(50), DN VARCHAR(100), ETD VARCHAR(50), ETA VARCHAR(50),
    PLT VARCHAR(20), GW VARCHAR(20), CTN VARCHAR(20), STATUS VARCHAR(100), DUE_FOR_CUSTOMS_CLEARANCE VARCHAR(50),
    ACTUAL_CUSTOMS_CLEARANCE VARCHAR(50), ESTIMATE_WH_ARRIVAL_TIME VARCHAR(50), DEIVERY_TRUCK_PLATE VARCHAR(50),
    DRIVER_NAME VARCHAR(100), DRIVER_PHONE VARCHAR(50), CARGO_ASSISTANT_NAME VARCHAR(100), CARGO_ASSISTANT_PHONE VARCHAR(50),
    HIENTHI TINYINT NOT NULL DEFAULT 1, NGAYTAO DATETIME, NGUOITAO VARCHAR(50), NGAYSUA DATETIME, NGUOISUA VARCHAR(50)
);

-- Apple issues: one row a piece (SSCC) loaded on a truck.
CREATE TABLE PhanPhoiApple_XuatKho (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PLT_ID VARCHAR(50), KienSo VARCHAR(20), DN VARCHAR(100), SSCC VARCHAR(50), HAWB VARCHAR(50),
    BKSXuat VARCHAR(50), NgayGioXuat VARCHAR(50), LaiXe VARCHAR(100), SoDienThoai VARCHAR(50), CMND VARCHAR(50),
    NVXuat VARCHAR(50), TrangThaiCheck TINYINT NOT NULL DEFAULT 0
);

-- Locations of the VSIP warehouse's racks (warehouses 10 to 13).
CREATE TABLE Warehouse_Vsip2 (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Warehouse VARCHAR(10), Rack VARCHAR(20), SoTang VARCHAR(10), Vitri VARCHAR(50), SoKien INT,
    TenHang VARCHAR(200), MaHang VARCHAR(100)
);

-- Goods in the FM warehouses 10 to 13.
CREATE TABLE FM_Storage (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Kho VARCHAR(10), TenHang VARCHAR(200), ChiTiet VARCHAR(500), MaHang VARCHAR(100), SoKien INT,
    TrongLuong DECIMAL(18,2), ViTri VARCHAR(50)
);

CREATE TABLE QuanLyHangThuong_KhachHang (
    id INT AUTO_INCREMENT PRIMARY KEY,
    tenkh VARCHAR(200), dienthoai VARCHAR(50), diachi VARCHAR(500), ghichu VARCHAR(500), makh VARCHAR(50)
);

-- Warehouse receipts: one row a shipment (pallet) received; NgayXuat is set when it leaves.
CREATE TABLE KhoHang (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    SoSHIPMENT VARCHAR(50), SoDNN VARCHAR(50), SoKien INT, TrongLuong DECIMAL(18,2), KichThuoc VARCHAR(50),
    ViTri VARCHAR(50), NgayNhap DATE, GioNhap VARCHAR(10), FWD VARCHAR(50), GhiChuDNN VARCHAR(500),
    model VARCHAR(100), BKS VARCHAR(50), NgayXuat DATE, GioXuat VARCHAR(10)
);

CREATE TABLE tbl_SoLieu_ProductCode (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    PaletID VARCHAR(50), ProductCode VARCHAR(100), Quantity INT, DateProduct VARCHAR(20), PO VARCHAR(100),
    NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- General cargo: the item codes of each customer and the lots (pallets) in and out.
CREATE TABLE HangThuong_Code (
    codehang VARCHAR(100) PRIMARY KEY,
    customer VARCHAR(50), duan VARCHAR(100), diengiai VARCHAR(500), khoiluongtinh VARCHAR(20), khoiluongcabi VARCHAR(20),
    dai VARCHAR(20), rong VARCHAR(20), cao VARCHAR(20), quycach VARCHAR(100), hansudung VARCHAR(20),
    canhbaohansudung VARCHAR(20), canhbaosoluongton VARCHAR(20), xuatxu VARCHAR(100), chitiethang VARCHAR(500)
);

CREATE TABLE HangThuong_Lot (
    id INT AUTO_INCREMENT PRIMARY KEY,
    lotno VARCHAR(50), palletid VARCHAR(50), codehang VARCHAR(100), customer VARCHAR(50), makh VARCHAR(50),
    pcs INT, weight_ DECIMAL(18,2), cbm DECIMAL(18,3), unitcbm VARCHAR(10), dai VARCHAR(20), rong VARCHAR(20), cao VARCHAR(20),
    datein DATE, timein VARCHAR(10), dateout DATE, timeout_ VARCHAR(10), truckin VARCHAR(50), truckout VARCHAR(50),
    hansudung DATE, vitri VARCHAR(50)
);

CREATE TABLE KeHoachTraHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(50), HAWB VARCHAR(50), SoKienTB VARCHAR(20), GM VARCHAR(20), CM VARCHAR(20), ChuyenBayTB VARCHAR(20),
    NgayBayTB VARCHAR(20), GioBayTB VARCHAR(20), TenHang VARCHAR(200), NgayNhanTB VARCHAR(20), GioNhanTB VARCHAR(20),
    FWDS VARCHAR(50), TinhTrangTB VARCHAR(100), GhiChuTB VARCHAR(500), NgayYeuCauTraHang VARCHAR(20),
    GioYeuCauTraHang VARCHAR(20), DVTraHang VARCHAR(100), MaKho VARCHAR(20)
);

CREATE TABLE QuanLyInTem_KhachHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    BarcodeMawb VARCHAR(100), MawbNumber VARCHAR(50), DesMawb VARCHAR(20), MawbQt VARCHAR(20), SSCC VARCHAR(100),
    HawbNumber VARCHAR(50), DesHawb VARCHAR(20), HawbCount VARCHAR(20), HawbQt VARCHAR(20),
    NguoiTaoSua VARCHAR(50), NgayTaoSua DATETIME
);

-- Weighing slips (QuanLyPhieuCan reads them through its SqlDataSources).
CREATE TABLE PhieuCan (
    SoMaWB VARCHAR(50) PRIMARY KEY,
    NgayLamSLI DATE, SoKien INT, TrongLuong DECIMAL(18,2)
);

CREATE TABLE CTPhieuCan (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SoMaWB VARCHAR(50), STT INT, SoKien INT, TrongLuong DECIMAL(18,2), KichThuoc VARCHAR(50)
);

DELIMITER $$

CREATE PROCEDURE IF NOT EXISTS Web_S_Draberex_Input(IN iu VARCHAR(10), IN id VARCHAR(20), IN modelno VARCHAR(100),
    IN cipl VARCHAR(100), IN pallet VARCHAR(100), IN mawb VARCHAR(50), IN hawb VARCHAR(50), IN hawbdes VARCHAR(20),
    IN flightno VARCHAR(20), IN flightdate VARCHAR(20), IN flighttime VARCHAR(20), IN flightdes VARCHAR(20),
    IN visible VARCHAR(10), IN userinput VARCHAR(50), IN timeinput VARCHAR(50), IN remark VARCHAR(500))
BEGIN
    IF iu = '0' THEN
        SELECT d.MAWB, COUNT(*) AS PCS, NULL AS GW, MAX(d.FLIGHTNO) AS FLIGHTNO, MAX(d.FLIGHTDATE) AS FLIGHTDATE,
               MAX(d.FLIGHTTIME) AS FLIGHTTIME, NULL AS CUTOT, NULL AS CUTE, NULL AS FWD, NULL AS WAREHOUSE,
               MAX(d.FLIGHTDES) AS DEST, MAX(d.REMARK) AS REMARK
        FROM Draberex_Input d WHERE d.VISIBLE = 1 GROUP BY d.MAWB ORDER BY d.MAWB;
        SELECT d.ID, d.MAWB, d.MODELNO, d.CIPL, d.HAWB, d.PALLET, NULL AS PALLETID, NULL AS GW, NULL AS KICHTHUOC,
               NULL AS NGAYNHAP, NULL AS GIONHAP
        FROM Draberex_Input d WHERE d.VISIBLE = 1 ORDER BY d.MAWB, d.ID;
    ELSEIF iu = '1' THEN
        INSERT INTO Draberex_Input (MODELNO, CIPL, PALLET, MAWB, HAWB, HAWBDES, FLIGHTNO, FLIGHTDATE, FLIGHTTIME,
            FLIGHTDES, VISIBLE, USERINPUT, TIMEINPUT, REMARK)
        VALUES (modelno, cipl, pallet, mawb, hawb, hawbdes, flightno, flightdate, flighttime, flightdes, 1, userinput, NOW(), remark);
    ELSEIF iu = '2' THEN
        UPDATE Draberex_Input d SET d.VISIBLE = 0 WHERE d.MAWB = mawb;
    ELSEIF iu = '4' THEN
        SELECT d.ID, d.MODELNO, d.CIPL, d.PALLET, d.MAWB, d.HAWB, d.FLIGHTNO, d.FLIGHTDATE, d.FLIGHTTIME, d.FLIGHTDES, d.REMARK
        FROM Draberex_Input d WHERE d.MAWB = mawb AND d.VISIBLE = 1 ORDER BY d.ID;
    END IF;
END$$

CREATE PROCEDURE IF NOT EXISTS Web_S_Quararia_Input(IN iu VARCHAR(10), IN id VARCHAR(20), IN shipper VARCHAR(200),
    IN cnee VARCHAR(200), IN pallet VARCHAR(100), IN mawb VARCHAR(50), IN hawb VARCHAR(50), IN hawbdes VARCHAR(20),
    IN flightno VARCHAR(20), IN flightdate VARCHAR(20), IN flighttime VARCHAR(20), IN flightdes VARCHAR(20),
    IN visible VARCHAR(10), IN userinput VARCHAR(50), IN timeinput VARCHAR(50), IN remark VARCHAR(500), IN ctn VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT q.MAWB, COUNT(*) AS PCS, NULL AS GW, MAX(q.FLIGHTNO) AS FLIGHTNO, MAX(q.FLIGHTDATE) AS FLIGHTDATE,
               MAX(q.FLIGHTTIME) AS FLIGHTTIME, NULL AS CUTOT, NULL AS CUTE, NULL AS FWD, NULL AS WAREHOUSE,
               MAX(q.FLIGHTDES) AS DEST, MAX(q.REMARK) AS REMARK
        FROM Quararia_Input q WHERE q.VISIBLE = 1 GROUP BY q.MAWB ORDER BY q.MAWB;
        SELECT q.ID, q.MAWB, q.CNEE, q.SHIPPER, q.HAWB, q.PALLET, q.Ctn, NULL AS PALLETID, NULL AS GW, NULL AS KICHTHUOC,
               NULL AS NGAYNHAP, NULL AS GIONHAP
        FROM Quararia_Input q WHERE q.VISIBLE = 1 ORDER BY q.MAWB, q.ID;
    ELSEIF iu = '1' THEN
        INSERT INTO Quararia_Input (SHIPPER, CNEE, PALLET, Ctn, MAWB, HAWB, HAWBDES, FLIGHTNO, FLIGHTDATE, FLIGHTTIME,
            FLIGHTDES, VISIBLE, USERINPUT, TIMEINPUT, REMARK)
        VALUES (shipper, cnee, pallet, ctn, mawb, hawb, hawbdes, flightno, flightdate, flighttime, flightdes, 1, userinput, NOW(), remark);
    ELSEIF iu = '2' THEN
        UPDATE Quararia_Input q SET q.VISIBLE = 0 WHERE q.MAWB = mawb;
    ELSEIF iu = '4' THEN
        SELECT q.ID, q.CNEE, q.SHIPPER, q.PALLET, q.Ctn, q.MAWB, q.HAWB, q.FLIGHTNO, q.FLIGHTDATE, q.FLIGHTTIME, q.FLIGHTDES, q.REMARK
        FROM Quararia_Input q WHERE q.MAWB = mawb AND q.VISIBLE = 1 ORDER BY q.ID;
    END IF;
END$$

-- iu 0 adds a booking, 1 hides a MAWB's bookings, 2 lists a MAWB's bookings, 3 changes a booking
-- (by MAWB and HAWB), 4 deletes a MAWB's bookings, 5 finds a HAWB already booked.
CREATE PROCEDURE Web_S_QuanLyHangXuat_Booking_IUD(IN iu VARCHAR(10), IN MAWB VARCHAR(50), IN HAWB VARCHAR(50),
    IN FLT_No VARCHAR(20), IN FLT_Date VARCHAR(20), IN FLT_Time VARCHAR(20), IN DestMAWB VARCHAR(20),
    IN DestHAWB VARCHAR(20), IN DestTRANSIT VARCHAR(20), IN EST_PCS VARCHAR(20), IN EST_GW VARCHAR(20),
    IN EST_VOL VARCHAR(20), IN DO_DNN VARCHAR(100), IN PO VARCHAR(100), IN ModelNo VARCHAR(100), IN CIPL VARCHAR(100),
    IN SHIPPER VARCHAR(200), IN CNEE VARCHAR(200), IN COMMODITY VARCHAR(200), IN ATA_DATETIME VARCHAR(50),
    IN FWD VARCHAR(50), IN REMARK VARCHAR(500), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(50),
    IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(50), IN HienThi VARCHAR(10), IN MaTheoDoi VARCHAR(50),
    IN InTemDRAVARIO VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        INSERT INTO QuanLyHangXuat_Booking (MAWB, HAWB, FLT_No, FLT_Date, FLT_Time, DestMAWB, DestHAWB, DestTRANSIT,
            EST_PCS, EST_GW, EST_VOL, DO_DNN, PO, ModelNo, CIPL, SHIPPER, CNEE, COMMODITY, ATA_DATETIME, FWD, REMARK,
            InTemDRAVARIO, HienThi, NguoiTao, NgayTao)
        VALUES (MAWB, HAWB, FLT_No, FLT_Date, FLT_Time, DestMAWB, DestHAWB, DestTRANSIT, EST_PCS, EST_GW, EST_VOL,
            DO_DNN, PO, ModelNo, CIPL, SHIPPER, CNEE, COMMODITY, ATA_DATETIME, FWD, REMARK,
            IFNULL(InTemDRAVARIO, '') IN ('1', 'true'), 1, NguoiTao, NOW());
    ELSEIF iu = '1' THEN
        UPDATE QuanLyHangXuat_Booking b SET b.HienThi = 0, b.NguoiSua = NguoiSua, b.NgaySua = NOW() WHERE b.MAWB = MAWB;
    ELSEIF iu = '2' THEN
        SELECT b.MAWB, b.HAWB, b.FLT_No, b.FLT_Date, b.FLT_Time, b.DestMAWB, b.DestHAWB, b.DestTRANSIT, b.EST_PCS,
               b.EST_GW, b.EST_VOL, b.DO_DNN, b.PO, b.ModelNo, b.CIPL, b.SHIPPER, b.CNEE, b.COMMODITY, b.ATA_DATETIME,
               b.FWD, b.REMARK, b.OneHand, b.INVDNN, b.PartNumber, b.NhaMay, b.BienSoXe, b.NgayKeHoach,
               b.InTemDRAVARIO AS intemdhl
        FROM QuanLyHangXuat_Booking b WHERE b.MAWB = MAWB AND b.HienThi = 1 ORDER BY b.STTHAWB, b.ID;
    ELSEIF iu = '3' THEN
        UPDATE QuanLyHangXuat_Booking b SET b.FLT_No = FLT_No, b.FLT_Date = FLT_Date, b.FLT_Time = FLT_Time,
            b.DestMAWB = DestMAWB, b.DestHAWB = DestHAWB, b.DestTRANSIT = DestTRANSIT, b.EST_PCS = EST_PCS,
            b.EST_GW = EST_GW, b.EST_VOL = EST_VOL, b.DO_DNN = DO_DNN, b.PO = PO, b.ModelNo = ModelNo, b.CIPL = CIPL,
            b.SHIPPER = SHIPPER, b.CNEE = CNEE, b.COMMODITY = COMMODITY, b.ATA_DATETIME = ATA_DATETIME, b.FWD = FWD,
            b.REMARK = REMARK, b.InTemDRAVARIO = IFNULL(InTemDRAVARIO, '') IN ('1', 'true'),
            b.NguoiSua = NguoiSua, b.NgaySua = NOW()
        WHERE b.MAWB = MAWB AND b.HAWB = HAWB AND b.HienThi = 1;
    ELSEIF iu = '4' THEN
        DELETE FROM QuanLyHangXuat_Booking WHERE QuanLyHangXuat_Booking.MAWB = MAWB;
    ELSEIF iu = '5' THEN
        SELECT b.HAWB, b.MAWB FROM QuanLyHangXuat_Booking b WHERE b.HAWB = HAWB AND b.HienThi = 1 LIMIT 1;
    END IF;
END$$

-- VSIP bookings: iu 2 removes a MAWB/HAWB's booking before iu 1 adds it again; iu 4 deletes a MAWB's bookings.
CREATE PROCEDURE Web_S_QuanLyHangXuat_Booking_Vsip_IUD(IN iu VARCHAR(10), IN MAWB VARCHAR(50), IN HAWB VARCHAR(50),
    IN OneHand VARCHAR(100), IN INVDNN VARCHAR(100), IN PartNumber VARCHAR(100), IN NhaMay VARCHAR(100),
    IN BienSoXe VARCHAR(50), IN FLT_No VARCHAR(20), IN FLT_Date VARCHAR(20), IN FLT_Time VARCHAR(20),
    IN EST_PCS VARCHAR(20), IN EST_GW VARCHAR(20), IN DestMAWB VARCHAR(20), IN FWD VARCHAR(50), IN REMARK VARCHAR(500),
    IN PO VARCHAR(100), IN NguoiTao VARCHAR(50), IN NgayKeHoach VARCHAR(20), IN MaTheoDoi VARCHAR(50),
    IN DestHAWB VARCHAR(20), IN STTHAWB VARCHAR(10), IN InTemDRAVARIO VARCHAR(10))
BEGIN
    IF iu = '1' THEN
        INSERT INTO QuanLyHangXuat_Booking (MAWB, HAWB, OneHand, INVDNN, PartNumber, NhaMay, BienSoXe, FLT_No, FLT_Date,
            FLT_Time, EST_PCS, EST_GW, DestMAWB, FWD, REMARK, PO, NguoiTao, NgayTao, NgayKeHoach, MaTheoDoi, DestHAWB,
            STTHAWB, InTemDRAVARIO, HienThi)
        VALUES (MAWB, HAWB, OneHand, INVDNN, PartNumber, NhaMay, BienSoXe, FLT_No, FLT_Date, FLT_Time, EST_PCS, EST_GW,
            DestMAWB, FWD, REMARK, PO, NguoiTao, NOW(), NgayKeHoach, MaTheoDoi, DestHAWB, STTHAWB,
            IFNULL(InTemDRAVARIO, '') IN ('1', 'true'), 1);
    ELSEIF iu = '2' THEN
        DELETE FROM QuanLyHangXuat_Booking WHERE QuanLyHangXuat_Booking.MAWB = MAWB AND QuanLyHangXuat_Booking.HAWB = HAWB;
    ELSEIF iu = '4' THEN
        DELETE FROM QuanLyHangXuat_Booking WHERE QuanLyHangXuat_Booking.MAWB = MAWB;
    END IF;
END$$

-- A DHL pallet (its HAWB) is put at a new location; the answer is what its label prints.
CREATE PROCEDURE Web_s_intemdhl_capnhatvitri(IN iu VARCHAR(10), IN pltId VARCHAR(50), IN vitri VARCHAR(50))
BEGIN
    UPDATE QuanLyHangXuat_Booking b SET b.ViTri = vitri WHERE b.HAWB = pltId AND b.HienThi = 1;
    SELECT a.AirlinesName, b.MAWB, b.HAWB, b.DestHAWB, b.DestMAWB, b.DestTRANSIT, b.EST_PCS,
           (SELECT SUM(t.EST_PCS) FROM QuanLyHangXuat_Booking t WHERE t.MAWB = b.MAWB AND t.HienThi = 1) AS EST_PCSTotal,
           b.FWD, b.PO, a.IATADesignator, b.EST_PCS AS EST_PCS_HAWB, b.EST_PCS AS SoKien, b.EST_PCS AS Kien,
           b.EST_PCS AS Kien1
    FROM QuanLyHangXuat_Booking b LEFT JOIN Airlines a ON a.Prefix = LEFT(b.MAWB, 3)
    WHERE b.HAWB = pltId AND b.HienThi = 1 LIMIT 1;
END$$

-- Apple plans: iu 0 all, 1 by HAWB (with the cartons issued so far; no weight is kept on issue), 2 adds,
-- 3 changes, 4 hides.
CREATE PROCEDURE Web_s_phanphoiapple_kehoach(IN iu VARCHAR(10), IN Id VARCHAR(20), IN HAWB VARCHAR(50),
    IN CONSIGNEE_NAME VARCHAR(200), IN Type VARCHAR(50), IN DN VARCHAR(100), IN ETD VARCHAR(50), IN ETA VARCHAR(50),
    IN PLT VARCHAR(20), IN GW VARCHAR(20), IN CTN VARCHAR(20), IN STATUS VARCHAR(100),
    IN DUE_FOR_CUSTOMS_CLEARANCE VARCHAR(50), IN ACTUAL_CUSTOMS_CLEARANCE VARCHAR(50),
    IN ESTIMATE_WH_ARRIVAL_TIME VARCHAR(50), IN DEIVERY_TRUCK_PLATE VARCHAR(50), IN DRIVER_NAME VARCHAR(100),
    IN DRIVER_PHONE VARCHAR(50), IN CARGO_ASSISTANT_NAME VARCHAR(100), IN CARGO_ASSISTANT_PHONE VARCHAR(50),
    IN HIENTHI VARCHAR(10), IN NGAYTAO VARCHAR(50), IN NGUOITAO VARCHAR(50), IN NGAYSUA VARCHAR(50), IN NGUOISUA VARCHAR(50))
BEGIN
    IF iu = '0' OR iu = '1' THEN
        SELECT k.Id, k.HAWB, k.CONSIGNEE_NAME, k.Type, k.DN, k.ETD, k.ETA, k.PLT, k.GW, k.CTN, k.STATUS,
               k.DUE_FOR_CUSTOMS_CLEARANCE, k.ACTUAL_CUSTOMS_CLEARANCE, k.ESTIMATE_WH_ARRIVAL_TIME,
               k.DEIVERY_TRUCK_PLATE, k.DRIVER_NAME, k.DRIVER_PHONE, k.CARGO_ASSISTANT_NAME, k.CARGO_ASSISTANT_PHONE,
               (SELECT COUNT(DISTINCT x.SSCC) FROM PhanPhoiApple_XuatKho x WHERE x.HAWB = k.HAWB) AS CTNTT,
               NULL AS GWTT
        FROM PhanPhoiApple_KeHoach k
        WHERE k.HIENTHI = 1 AND (iu = '0' OR k.HAWB = HAWB) ORDER BY k.Id;
    ELSEIF iu = '2' THEN
        INSERT INTO PhanPhoiApple_KeHoach (HAWB, CONSIGNEE_NAME, Type, DN, ETD, ETA, PLT, GW, CTN, STATUS,
            DUE_FOR_CUSTOMS_CLEARANCE, ACTUAL_CUSTOMS_CLEARANCE, ESTIMATE_WH_ARRIVAL_TIME, DEIVERY_TRUCK_PLATE,
            DRIVER_NAME, DRIVER_PHONE, CARGO_ASSISTANT_NAME, CARGO_ASSISTANT_PHONE, HIENTHI, NGAYTAO, NGUOITAO)
        VALUES (HAWB, CONSIGNEE_NAME, Type, DN, ETD, ETA, PLT, GW, CTN, STATUS, DUE_FOR_CUSTOMS_CLEARANCE,
            ACTUAL_CUSTOMS_CLEARANCE, ESTIMATE_WH_ARRIVAL_TIME, DEIVERY_TRUCK_PLATE, DRIVER_NAME, DRIVER_PHONE,
            CARGO_ASSISTANT_NAME, CARGO_ASSISTANT_PHONE, 1, NOW(), NGUOITAO);
    ELSEIF iu = '3' THEN
        UPDATE PhanPhoiApple_KeHoach k SET k.HAWB = HAWB, k.CONSIGNEE_NAME = CONSIGNEE_NAME, k.Type = Type, k.DN = DN,
            k.ETD = ETD, k.ETA = ETA, k.PLT = PLT, k.GW = GW, k.CTN = CTN, k.STATUS = STATUS,
            k.DUE_FOR_CUSTOMS_CLEARANCE = DUE_FOR_CUSTOMS_CLEARANCE, k.ACTUAL_CUSTOMS_CLEARANCE = ACTUAL_CUSTOMS_CLEARANCE,
            k.ESTIMATE_WH_ARRIVAL_TIME = ESTIMATE_WH_ARRIVAL_TIME, k.DEIVERY_TRUCK_PLATE = DEIVERY_TRUCK_PLATE,
            k.DRIVER_NAME = DRIVER_NAME, k.DRIVER_PHONE = DRIVER_PHONE, k.CARGO_ASSISTANT_NAME = CARGO_ASSISTANT_NAME,
            k.CARGO_ASSISTANT_PHONE = CARGO_ASSISTANT_PHONE, k.NGAYSUA = NOW(), k.NGUOISUA = NGUOISUA
        WHERE k.Id = Id;
    ELSEIF iu = '4' THEN
        UPDATE PhanPhoiApple_KeHoach k SET k.HIENTHI = 0, k.NGAYSUA = NOW(), k.NGUOISUA = NGUOISUA WHERE k.Id = Id;
    END IF;
END$$

-- Apple issues: iu 1 loads a piece on a truck; 3 lists the trucks; 0 the pallets of a truck (KeyWord
-- = its plate); 6 a truck's issue slip; 7 the pieces of a pallet; 4 approves and 5 deletes a truck's load.
CREATE PROCEDURE Web_s_phanphoiapple_xuatkho(IN iu VARCHAR(10), IN BKSXuat VARCHAR(50), IN NgayGioXuat VARCHAR(50),
    IN LaiXe VARCHAR(100), IN NVXuat VARCHAR(50), IN TrangThaiCheck VARCHAR(10), IN PLT_ID VARCHAR(50),
    IN KienSo VARCHAR(20), IN DN VARCHAR(100), IN SSCC VARCHAR(50), IN HAWB VARCHAR(50), IN SoDienThoai VARCHAR(50),
    IN CMND VARCHAR(50), IN KeyWord VARCHAR(100))
BEGIN
    IF iu = '0' THEN
        SELECT x.PLT_ID, COUNT(*) AS SoKien, COUNT(DISTINCT x.SSCC) AS CTN
        FROM PhanPhoiApple_XuatKho x WHERE x.BKSXuat = KeyWord GROUP BY x.PLT_ID ORDER BY x.PLT_ID;
    ELSEIF iu = '1' THEN
        INSERT INTO PhanPhoiApple_XuatKho (PLT_ID, KienSo, DN, SSCC, HAWB, BKSXuat, NgayGioXuat, LaiXe, SoDienThoai,
            CMND, NVXuat, TrangThaiCheck)
        VALUES (PLT_ID, KienSo, DN, SSCC, HAWB, BKSXuat, NgayGioXuat, LaiXe, SoDienThoai, CMND, NVXuat, 0);
    ELSEIF iu = '3' THEN
        SELECT x.LaiXe, x.BKSXuat, MAX(x.SoDienThoai) AS SoDienThoai, x.NgayGioXuat, MAX(x.CMND) AS CMND,
               MIN(x.TrangThaiCheck) AS TrangThaiCheck
        FROM PhanPhoiApple_XuatKho x GROUP BY x.BKSXuat, x.NgayGioXuat, x.LaiXe ORDER BY x.NgayGioXuat DESC;
    ELSEIF iu = '4' THEN
        UPDATE PhanPhoiApple_XuatKho x SET x.TrangThaiCheck = 1 WHERE x.BKSXuat = BKSXuat AND x.NgayGioXuat = NgayGioXuat;
    ELSEIF iu = '5' THEN
        DELETE FROM PhanPhoiApple_XuatKho
        WHERE PhanPhoiApple_XuatKho.BKSXuat = BKSXuat AND PhanPhoiApple_XuatKho.NgayGioXuat = NgayGioXuat;
    ELSEIF iu = '6' THEN
        SELECT x.HAWB, COUNT(*) AS SoKien, COUNT(DISTINCT x.SSCC) AS CTN, x.DN, x.PLT_ID, MAX(x.LaiXe) AS LaiXe,
               x.NgayGioXuat, x.BKSXuat, MAX(x.CMND) AS CMND
        FROM PhanPhoiApple_XuatKho x WHERE x.BKSXuat = BKSXuat AND x.NgayGioXuat = NgayGioXuat
        GROUP BY x.HAWB, x.DN, x.PLT_ID, x.NgayGioXuat, x.BKSXuat ORDER BY x.HAWB, x.PLT_ID;
    ELSEIF iu = '7' THEN
        SELECT x.HAWB, x.DN, x.SSCC, COUNT(*) AS SLSSCC
        FROM PhanPhoiApple_XuatKho x WHERE x.PLT_ID = PLT_ID GROUP BY x.HAWB, x.DN, x.SSCC ORDER BY x.SSCC;
    END IF;
END$$

-- The VSIP warehouse: racks a warehouse, then the locations of warehouses 10, 11, 12 and 13.
CREATE PROCEDURE Web_s_warehouse_vsip2(IN iu VARCHAR(10))
BEGIN
    SELECT w.Warehouse, COUNT(DISTINCT w.Rack) AS TotalRack, GROUP_CONCAT(DISTINCT w.Rack ORDER BY w.Rack) AS Rack
    FROM Warehouse_Vsip2 w GROUP BY w.Warehouse ORDER BY w.Warehouse;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '10' ORDER BY w.Rack, w.SoTang, w.Vitri;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '11' ORDER BY w.Rack, w.SoTang, w.Vitri;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '12' ORDER BY w.Rack, w.SoTang, w.Vitri;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '13' ORDER BY w.Rack, w.SoTang, w.Vitri;
END$$

-- The FM warehouses: for each of 10, 11, 12 and 13 its goods, then how many rows they are.
CREATE PROCEDURE Web_s_fm_storage(IN iu VARCHAR(10))
BEGIN
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '10' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho10 FROM FM_Storage f WHERE f.Kho = '10';
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '11' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho11 FROM FM_Storage f WHERE f.Kho = '11';
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '12' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho12 FROM FM_Storage f WHERE f.Kho = '12';
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '13' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho13 FROM FM_Storage f WHERE f.Kho = '13';
END$$

-- Goods of one FM warehouse (all when kho is empty) whose name, code or location holds the keyword.
CREATE PROCEDURE Web_S_FM_Storage_TimKiem(IN iu VARCHAR(10), IN kho VARCHAR(10), IN keyword VARCHAR(200))
BEGIN
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri
    FROM FM_Storage f
    WHERE (IFNULL(kho, '') = '' OR f.Kho = kho)
      AND (IFNULL(keyword, '') = '' OR f.TenHang LIKE CONCAT('%', keyword, '%') OR f.MaHang LIKE CONCAT('%', keyword, '%')
           OR f.ViTri LIKE CONCAT('%', keyword, '%') OR f.ChiTiet LIKE CONCAT('%', keyword, '%'))
    ORDER BY f.Kho, f.ViTri, f.Id;
END$$

CREATE PROCEDURE Web_s_quanlyhangthuong_khachhang(IN iu VARCHAR(10), IN id VARCHAR(20), IN tenkh VARCHAR(200),
    IN dienthoai VARCHAR(50), IN diachi VARCHAR(500), IN ghichu VARCHAR(500), IN makh VARCHAR(50))
BEGIN
    SELECT k.id, k.tenkh, k.dienthoai, k.diachi, k.ghichu, k.makh FROM QuanLyHangThuong_KhachHang k ORDER BY k.tenkh;
END$$

-- Warehouse receipts. iu 0 (and 3, a customer's own goods: makh is its group) lists the shipments of
-- loai NHAP (received between the dates), XUAT (issued between them) or else TON (in stock), of
-- the customer (all when empty); iu 1 gives the issued, received and in-stock shipments between the dates.
CREATE PROCEDURE Web_s_quanlykhohang(IN iu VARCHAR(10), IN loai VARCHAR(20), IN tungay VARCHAR(20),
    IN denngay VARCHAR(20), IN makh VARCHAR(50), IN customer VARCHAR(50))
BEGIN
    DECLARE d1 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(tungay, ''), '%Y-%m-%d'), '1900-01-01');
    DECLARE d2 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(denngay, ''), '%Y-%m-%d'), '9999-12-31');
    DROP TEMPORARY TABLE IF EXISTS tmp_khohang;
    CREATE TEMPORARY TABLE tmp_khohang AS
        SELECT h.ID, h.SoSHIPMENT, h.SoDNN, h.SoKien, h.TrongLuong, h.KichThuoc, h.ViTri,
               DATE_FORMAT(h.NgayNhap, '%Y-%m-%d') AS NgayNhap, h.GioNhap, h.FWD, h.GhiChuDNN, h.model,
               IFNULL((SELECT GROUP_CONCAT(p.ProductCode ORDER BY p.ID) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT), '') AS ProductCode,
               IFNULL((SELECT SUM(p.Quantity) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT), 0) AS Quantity,
               IFNULL((SELECT MIN(p.DateProduct) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT), '') AS DateProduct,
               h.BKS,
               (SELECT COUNT(*) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT) AS Qty,
               h.NgayNhap AS dNhap, h.NgayXuat AS dXuat
        FROM KhoHang h
        WHERE (iu <> '3' OR h.FWD = makh) AND (iu = '1' OR IFNULL(customer, '') = '' OR h.FWD = customer);
    IF iu = '1' THEN
        SELECT * FROM tmp_khohang t WHERE t.dXuat BETWEEN d1 AND d2 ORDER BY t.ID;
        SELECT * FROM tmp_khohang t WHERE t.dNhap BETWEEN d1 AND d2 ORDER BY t.ID;
        SELECT * FROM tmp_khohang t WHERE t.dNhap <= d2 AND (t.dXuat IS NULL OR t.dXuat > d2) ORDER BY t.ID;
    ELSEIF loai = 'NHAP' THEN
        SELECT * FROM tmp_khohang t WHERE t.dNhap BETWEEN d1 AND d2 ORDER BY t.ID;
    ELSEIF loai = 'XUAT' THEN
        SELECT * FROM tmp_khohang t WHERE t.dXuat BETWEEN d1 AND d2 ORDER BY t.ID;
    ELSE
        SELECT * FROM tmp_khohang t WHERE t.dXuat IS NULL ORDER BY t.ID;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmp_khohang;
END$$

-- Product codes of a pallet: iu 0 adds one, iu 1 sets the quantity of a pallet's PO.
CREATE PROCEDURE Web_S_tbl_SoLieu_ProductCode(IN iu VARCHAR(10), IN ID VARCHAR(20), IN PaletID VARCHAR(50),
    IN ProductCode VARCHAR(100), IN Quantity VARCHAR(20), IN DateProduct VARCHAR(20), IN PO VARCHAR(100),
    IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(50), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        INSERT INTO tbl_SoLieu_ProductCode (PaletID, ProductCode, Quantity, DateProduct, PO, NguoiTao, NgayTao)
        VALUES (PaletID, ProductCode, CAST(Quantity AS SIGNED), DateProduct, PO, NguoiTao, NOW());
    ELSEIF iu = '1' THEN
        UPDATE tbl_SoLieu_ProductCode p SET p.Quantity = CAST(Quantity AS SIGNED), p.NgaySua = NOW()
        WHERE p.PaletID = PaletID AND p.PO = PO;
    END IF;
END$$

-- General cargo of a customer (all when empty). loai TONKHO: per item code the stock before tungay,
-- received and issued between the dates, the closing stock, then the expiry dates; else the lots
-- received between the dates.
CREATE PROCEDURE Web_s_quanlyhangthuong(IN iu VARCHAR(10), IN loai VARCHAR(20), IN tungay VARCHAR(20),
    IN denngay VARCHAR(20), IN makh VARCHAR(50), IN customer VARCHAR(50))
BEGIN
    DECLARE d1 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(tungay, ''), '%Y-%m-%d'), '1900-01-01');
    DECLARE d2 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(denngay, ''), '%Y-%m-%d'), '9999-12-31');
    IF loai = 'TONKHO' THEN
        SELECT c.duan, c.diengiai AS tenhang, c.codehang AS mahang,
               IFNULL(SUM(CASE WHEN l.datein < d1 AND (l.dateout IS NULL OR l.dateout >= d1) THEN l.pcs END), 0) AS ton,
               IFNULL(SUM(CASE WHEN l.datein BETWEEN d1 AND d2 THEN l.pcs END), 0) AS nhap,
               IFNULL(SUM(CASE WHEN l.dateout BETWEEN d1 AND d2 THEN l.pcs END), 0) AS xuat,
               IFNULL(SUM(CASE WHEN l.datein <= d2 AND (l.dateout IS NULL OR l.dateout > d2) THEN l.pcs END), 0) AS ton_cuoi,
               DATE_FORMAT(MIN(CASE WHEN l.dateout IS NULL THEN l.hansudung END), '%Y-%m-%d') AS hsd,
               c.codehang, c.diengiai, c.khoiluongtinh, c.khoiluongcabi, c.dai, c.rong, c.cao, c.quycach, c.hansudung,
               c.canhbaohansudung, c.canhbaosoluongton, c.xuatxu
        FROM HangThuong_Code c LEFT JOIN HangThuong_Lot l ON l.codehang = c.codehang
        WHERE IFNULL(customer, '') = '' OR c.customer = customer
        GROUP BY c.codehang ORDER BY c.codehang;
        SELECT DISTINCT DATE_FORMAT(l.hansudung, '%Y-%m-%d') AS hsd
        FROM HangThuong_Lot l JOIN HangThuong_Code c ON c.codehang = l.codehang
        WHERE l.dateout IS NULL AND l.hansudung IS NOT NULL AND (IFNULL(customer, '') = '' OR c.customer = customer)
        ORDER BY hsd;
    ELSE
        SELECT l.lotno, l.palletid, l.pcs, l.weight_, l.cbm, l.unitcbm, l.dai, l.rong, l.cao,
               DATE_FORMAT(l.datein, '%Y-%m-%d') AS datein, l.timein, DATE_FORMAT(l.dateout, '%Y-%m-%d') AS dateout,
               l.timeout_, l.truckin, l.truckout, l.makh, DATE_FORMAT(l.hansudung, '%Y-%m-%d') AS hansudung, l.vitri,
               l.codehang, c.diengiai, c.khoiluongtinh, c.khoiluongcabi, c.dai AS dai_code, c.rong AS rong_code,
               c.cao AS cao_code, c.quycach, c.hansudung AS hansudung_code, c.canhbaohansudung, c.canhbaosoluongton,
               c.xuatxu, c.chitiethang, c.duan AS DuAn
        FROM HangThuong_Lot l LEFT JOIN HangThuong_Code c ON c.codehang = l.codehang
        WHERE (IFNULL(customer, '') = '' OR l.customer = customer) AND l.datein BETWEEN d1 AND d2
        ORDER BY l.datein, l.lotno, l.palletid;
    END IF;
END$$

-- The ASGPP lots, listed as Web_s_quanlyhangthuong lists lots.
CREATE PROCEDURE Web_s_quanlyhangthuong_asgpp(IN iu VARCHAR(10), IN loai VARCHAR(20), IN tungay VARCHAR(20),
    IN denngay VARCHAR(20), IN makh VARCHAR(50), IN customer VARCHAR(50))
BEGIN
    CALL Web_s_quanlyhangthuong(iu, '', tungay, denngay, makh, 'ASGPP');
END$$

-- The consignees (makh) of a customer's lots.
CREATE PROCEDURE Web_s_quanlyhangthuong_customers(IN iu VARCHAR(10), IN customer VARCHAR(50))
BEGIN
    SELECT DISTINCT l.makh AS Customer FROM HangThuong_Lot l WHERE l.customer = customer AND l.makh IS NOT NULL ORDER BY l.makh;
END$$

-- Return plans of a day (NgayYeuCauTraHang = ngaytd); without a day, the forwarders that have plans.
CREATE PROCEDURE Webkehoachtrahang(IN ngaytd VARCHAR(20))
BEGIN
    IF IFNULL(ngaytd, '') = '' THEN
        SELECT DISTINCT k.FWDS AS fwd FROM KeHoachTraHang k ORDER BY k.FWDS;
    ELSE
        SELECT k.MAWB, k.HAWB, k.SoKienTB, k.GM, k.CM, k.ChuyenBayTB, k.NgayBayTB, k.GioBayTB, k.TenHang, k.NgayNhanTB,
               k.GioNhanTB, k.FWDS, k.TinhTrangTB, k.GhiChuTB, k.NgayYeuCauTraHang, k.GioYeuCauTraHang, k.DVTraHang, k.MaKho
        FROM KeHoachTraHang k WHERE k.NgayYeuCauTraHang = ngaytd ORDER BY k.GioYeuCauTraHang, k.Id;
    END IF;
END$$

-- Labels of customers' shipments: iu 0 the MAWBs, 5 a MAWB's labels, 3 a MAWB/HAWB's labels,
-- 1 adds, 2 changes, 4 deletes a MAWB/HAWB's labels.
CREATE PROCEDURE Web_s_quanlyintem_khachhang(IN iu VARCHAR(10), IN Id VARCHAR(20), IN BarcodeMawb VARCHAR(100),
    IN MawbNumber VARCHAR(50), IN DesMawb VARCHAR(20), IN MawbQt VARCHAR(20), IN SSCC VARCHAR(100),
    IN HawbNumber VARCHAR(50), IN DesHawb VARCHAR(20), IN HawbCount VARCHAR(20), IN HawbQt VARCHAR(20),
    IN NguoiTaoSua VARCHAR(50), IN NgayTaoSua VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT t.MawbNumber, MAX(t.DesMawb) AS DesMawb, MAX(t.MawbQt) AS MawbQt
        FROM QuanLyInTem_KhachHang t GROUP BY t.MawbNumber ORDER BY MAX(t.NgayTaoSua) DESC;
    ELSEIF iu = '1' THEN
        INSERT INTO QuanLyInTem_KhachHang (BarcodeMawb, MawbNumber, DesMawb, MawbQt, SSCC, HawbNumber, DesHawb,
            HawbCount, HawbQt, NguoiTaoSua, NgayTaoSua)
        VALUES (BarcodeMawb, MawbNumber, DesMawb, MawbQt, SSCC, HawbNumber, DesHawb, HawbCount, HawbQt, NguoiTaoSua, NOW());
    ELSEIF iu = '2' THEN
        UPDATE QuanLyInTem_KhachHang t SET t.BarcodeMawb = BarcodeMawb, t.MawbNumber = MawbNumber, t.DesMawb = DesMawb,
            t.MawbQt = MawbQt, t.SSCC = SSCC, t.HawbNumber = HawbNumber, t.DesHawb = DesHawb, t.HawbCount = HawbCount,
            t.HawbQt = HawbQt, t.NguoiTaoSua = NguoiTaoSua, t.NgayTaoSua = NOW()
        WHERE t.Id = Id;
    ELSEIF iu = '3' OR iu = '5' THEN
        SELECT t.Id, t.BarcodeMawb, t.MawbNumber, t.DesMawb, t.MawbQt, t.HawbNumber, t.DesHawb, t.HawbCount, t.HawbQt, t.SSCC
        FROM QuanLyInTem_KhachHang t
        WHERE t.MawbNumber = MawbNumber AND (iu = '5' OR t.HawbNumber = HawbNumber) ORDER BY t.HawbNumber, t.Id;
    ELSEIF iu = '4' THEN
        DELETE FROM QuanLyInTem_KhachHang
        WHERE QuanLyInTem_KhachHang.MawbNumber = MawbNumber AND QuanLyInTem_KhachHang.HawbNumber = HawbNumber;
    END IF;
END$$

-- Locations (ViTri.aspx): pieces in stock by location.
CREATE PROCEDURE WebViTri()
BEGIN
    SELECT SUM(h.SoKien) AS SoKien, COUNT(*) AS SoShipment, h.ViTri
    FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') <> '' GROUP BY h.ViTri ORDER BY h.ViTri;
END$$

-- The shipments in stock by location (ViTri.aspx?View=1 shows the locations holding more than one).
CREATE PROCEDURE WebDemViTri()
BEGIN
    SELECT h.ViTri, h.SoSHIPMENT, h.SoDNN
    FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') <> '' ORDER BY h.ViTri, h.ID;
END$$

-- Pieces in stock without a location: how many (Vitri), then which.
CREATE PROCEDURE IF NOT EXISTS WebDemViTriSai()
BEGIN
    SELECT IFNULL(SUM(h.SoKien), 0) AS Vitri FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') = '';
    SELECT h.SoDNN AS DNN, h.FWD, h.ViTri, h.SoKien AS KienSo
    FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') = '' ORDER BY h.ID;
END$$

-- Totals of the stock for ViTri.aspx, in the order its labels read them: pieces, kilograms,
-- shipments, DNNs, pieces without dimensions, shipments received today and their kilograms,
-- shipments and kilograms with a MAWB (SoDNN), received yesterday (pieces, kilograms), then pieces
-- and kilograms of the forwarders DHL, AGI, SCK, EI, DAM, then pieces and kilograms issued today and yesterday.
CREATE PROCEDURE WebTongCanKienTTHX()
BEGIN
    SELECT IFNULL(SUM(h.SoKien), 0), IFNULL(SUM(h.TrongLuong), 0), COUNT(*), COUNT(DISTINCT h.SoDNN),
           IFNULL(SUM(CASE WHEN IFNULL(h.KichThuoc, '') = '' THEN h.SoKien END), 0),
           SUM(h.NgayNhap = CURDATE()), IFNULL(SUM(CASE WHEN h.NgayNhap = CURDATE() THEN h.TrongLuong END), 0),
           SUM(IFNULL(h.SoDNN, '') <> ''), IFNULL(SUM(CASE WHEN IFNULL(h.SoDNN, '') <> '' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.NgayNhap = CURDATE() - INTERVAL 1 DAY THEN h.SoKien END), 0),
           IFNULL(SUM(CASE WHEN h.NgayNhap = CURDATE() - INTERVAL 1 DAY THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'DHL%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'DHL%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'AGI%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'AGI%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'SCK%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'SCK%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'EI%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'EI%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'DAM%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'DAM%' THEN h.TrongLuong END), 0),
           (SELECT IFNULL(SUM(x.SoKien), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE()),
           (SELECT IFNULL(SUM(x.TrongLuong), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE()),
           (SELECT IFNULL(SUM(x.SoKien), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE() - INTERVAL 1 DAY),
           (SELECT IFNULL(SUM(x.TrongLuong), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE() - INTERVAL 1 DAY)
    FROM KhoHang h WHERE h.NgayXuat IS NULL;
END$$

DELIMITER ;
