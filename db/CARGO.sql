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

-- Import cargo and customs
-- CanDim: the pieces received into the warehouse, one row per piece (KienSo), under their DNN
-- (the same table as the Export cargo block's; created by whichever block comes first).
CREATE TABLE IF NOT EXISTS CanDim (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SoMaWB VARCHAR(20),
    SoHAWB VARCHAR(50),
    SoDNN VARCHAR(50),
    SoShipment VARCHAR(50),
    KienSo VARCHAR(20),
    KichThuoc VARCHAR(50),
    SoKien INT NOT NULL DEFAULT 0,
    TrongLuong DECIMAL(12,2) NOT NULL DEFAULT 0,
    ViTri VARCHAR(50),
    FWD VARCHAR(50),
    GhiChuDNN VARCHAR(500),
    NgayNhap DATE,
    GioNhap TIME,
    NgayCanThucTe DATETIME,
    barcode_id VARCHAR(50),
    InTemDRAVARIO VARCHAR(10),
    MaKho VARCHAR(20)
);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS Model VARCHAR(100);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS PO VARCHAR(100);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS BKSXeNhap VARCHAR(20);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS NgayCanXong DATE;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS GioCanXong TIME;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS NgayLamSLI DATE;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS GioLamSLI TIME;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS DuyetSLI BIT(1) NOT NULL DEFAULT 0;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS NgayXuat DATE;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS GioXuat TIME;

-- HangNhap: one import HAWB, from the arrival notice (TB) through the warehouse (XeVe: the truck
-- bringing it in) to its delivery out (NgayXuat).
CREATE TABLE IF NOT EXISTS HangNhap (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20) NOT NULL,
    HAWB VARCHAR(50),
    SoKienTB INT NOT NULL DEFAULT 0,
    GM DECIMAL(12,2) NOT NULL DEFAULT 0,
    CM DECIMAL(12,3) NOT NULL DEFAULT 0,
    TenHang VARCHAR(200),
    ChuyenBayTB VARCHAR(20),
    NgayGioBayTB DATETIME,
    NgayGioNhanTB DATETIME,
    FWDS VARCHAR(50),
    SoToKhai VARCHAR(50),
    sotkxuatkho VARCHAR(50),
    SoKienThuc INT,
    SoCanThuc DECIMAL(12,2),
    ChuyenBayTT VARCHAR(20),
    NgayGioBayTT DATETIME,
    BKSXeVe VARCHAR(20),
    NgayGioXeVe DATETIME,
    NgayXuat DATETIME,
    NgayKiemTon DATETIME,
    TrangThai INT NOT NULL DEFAULT 0,
    CW DECIMAL(12,2),
    TinhTrangTB VARCHAR(100),
    GhiChuTB VARCHAR(500),
    NgayGioYeuCauTraHang DATETIME,
    LACK VARCHAR(50),
    MaKho VARCHAR(20),
    DVHQ_NBA VARCHAR(50),
    Invoice VARCHAR(100),
    CNEEMAWB VARCHAR(200),
    `DO` VARCHAR(50),
    NgayGioGiao DATETIME,
    DVTraHang VARCHAR(100),
    SoKienDSVCMD INT,
    SoKienBCXD INT,
    SoCanDSVCMD DECIMAL(12,2),
    Code VARCHAR(50),
    GhiChu VARCHAR(500),
    MaDonViNhan VARCHAR(50),
    NgayGioXuat DATETIME,
    BKSXeGiao VARCHAR(20),
    SoDienThoaiLaiXeGiao VARCHAR(20),
    NgayGioGiaoXong DATETIME,
    GetOutJalvevia DATETIME
);
-- TrangThai: 0 arrival notice, 1 delivery plan, 2 cargo ready, 3 loading on truck, 4 trucking to
-- the warehouse, 5 in the warehouse, 6 customs cleared, 7 delivering, 8 complete.

-- WebKHVC: the agents' transport plans (NhapDaiLy), one row per HAWB/DNN of a MAWB.
CREATE TABLE IF NOT EXISTS WebKHVC (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    DNN VARCHAR(50),
    DEST VARCHAR(10),
    FLTNO VARCHAR(20),
    FLTDATE VARCHAR(20),
    FLTTIME VARCHAR(20),
    ESTPLT VARCHAR(20),
    FWD VARCHAR(50)
);

-- WebKSHSC: pieces passed through the X-ray (DNN + the piece's three-digit number).
CREATE TABLE IF NOT EXISTS WebKSHSC (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    DNN VARCHAR(50) NOT NULL,
    KienSo VARCHAR(20) NOT NULL,
    NgayGio VARCHAR(50),
    NgayTao DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- WebNgayGioToKhai: the customs declaration date and time of a DNN (NhapGTK).
CREATE TABLE IF NOT EXISTS WebNgayGioToKhai (
    TKID INT AUTO_INCREMENT PRIMARY KEY,
    DNN VARCHAR(50) NOT NULL,
    NgayTK DATE,
    GioTK VARCHAR(10),
    NguoiXacNhan VARCHAR(20),
    NgayGioXacNhan DATETIME,
    NguoiCapNhat VARCHAR(20),
    NgayGioCapNhat DATETIME
);

DELIMITER $$

-- Import HAWB in the warehouse whose stock has not been counted.
CREATE PROCEDURE WebKiemTonHangNhap()
BEGIN
    SELECT h.MAWB, h.HAWB, IFNULL(h.SoKienThuc, h.SoKienTB) AS SoKien, IFNULL(h.SoCanThuc, h.GM) AS TrongLuong,
           DATE_FORMAT(h.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(h.NgayGioXeVe, '%H:%i') AS GioNhap, h.FWDS AS DaiLy
    FROM HangNhap h
    WHERE h.NgayGioXeVe IS NOT NULL AND h.NgayXuat IS NULL AND h.NgayKiemTon IS NULL
    ORDER BY h.NgayGioXeVe, h.Id;
END$$

-- X-ray checks: load 0 those of today, 1 those of tungay..denngay (yyyy/MM/dd).
CREATE PROCEDURE WebGetKSHSC(IN `load` VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN dnn VARCHAR(50))
BEGIN
    SELECT k.ID, k.DNN, k.KienSo, k.NgayGio, DATE_FORMAT(k.NgayTao, '%d/%m/%Y') AS NgaySoi,
           TIME_FORMAT(k.NgayTao, '%H:%i') AS GioSoi, c.FWD, c.SoKien, c.TrongLuong, c.KichThuoc, c.ViTri,
           DATE_FORMAT(c.NgayNhap, '%d/%m/%Y') AS NgayNhap
    FROM WebKSHSC k LEFT JOIN CanDim c ON c.SoDNN = k.DNN AND c.KienSo = k.KienSo
    WHERE (`load` = '0' AND DATE(k.NgayTao) = CURDATE())
       OR (`load` = '1' AND DATE(k.NgayTao) BETWEEN DATE(tungay) AND DATE(denngay))
    ORDER BY k.NgayTao DESC, k.ID DESC;
END$$

CREATE PROCEDURE WebLuuKSHSC(IN dnn VARCHAR(50), IN kienso VARCHAR(20), IN ngaygio VARCHAR(50))
BEGIN
    INSERT INTO WebKSHSC (DNN, KienSo, NgayGio) VALUES (dnn, kienso, ngaygio);
END$$

-- One agent's plan of a MAWB, its columns in the order NhapDaiLy reads them.
CREATE PROCEDURE WebQLKHVCEDIT(IN mawb VARCHAR(20))
BEGIN
    SELECT k.ID, k.MAWB, k.HAWB, k.DNN, k.DEST, k.FLTNO, k.FLTDATE, k.FLTTIME, k.ESTPLT, k.FWD
    FROM WebKHVC k WHERE k.MAWB = mawb ORDER BY k.ID;
END$$

-- Reports (tungay, denngay: yyyy/MM/dd). Export: 1 supervision list, 2 weight by forwarder and
-- destination per day, 18 the forwarders. Customs, of the import warehouse: 12 out, 13 in,
-- 14 in stock at denngay; 19 declarations received in the range and what they hold in
-- the warehouse; 20 what stays in the warehouse.
CREATE OR REPLACE PROCEDURE WebBaoCao(IN baocao VARCHAR(30), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN FWD VARCHAR(50))
BEGIN
    CASE baocao
    WHEN '1' THEN
        SELECT h.mawb, h.dest, h.gw, h.numberPlate, DATE_FORMAT(h.exportDateTime, '%d/%m/%Y') AS NgayXuat,
               TIME_FORMAT(h.exportDateTime, '%H:%i') AS GioXuat, h.remark, h.NPAN, h.fwd
        FROM HangXuat h
        WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
          AND (IFNULL(FWD, '') IN ('', 'ALL') OR h.fwd = FWD)
        ORDER BY h.exportDateTime;
    WHEN '2' THEN
        SELECT h.fwd, h.dest, SUM(h.gw) AS gw, DATE_FORMAT(DATE(h.exportDateTime), '%d/%m/%Y') AS NgayXuat
        FROM HangXuat h WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
        GROUP BY h.fwd, h.dest, DATE(h.exportDateTime) ORDER BY DATE(h.exportDateTime), h.fwd, h.dest;
    WHEN '18' THEN
        SELECT DISTINCT h.fwd AS FWD FROM HangXuat h WHERE IFNULL(h.fwd, '') <> '' ORDER BY h.fwd;
    WHEN '12' THEN
        SELECT n.MAWB, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, DATE_FORMAT(n.NgayXuat, '%d/%m/%Y') AS NgayXuat, n.FWDS AS DaiLy, n.HAWB
        FROM HangNhap n WHERE DATE(n.NgayXuat) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.NgayXuat, n.Id;
    WHEN '13' THEN
        SELECT n.MAWB, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, DATE_FORMAT(n.NgayXuat, '%d/%m/%Y') AS NgayXuat, n.FWDS AS DaiLy, n.HAWB
        FROM HangNhap n WHERE DATE(n.NgayGioXeVe) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.NgayGioXeVe, n.Id;
    WHEN '14' THEN
        SELECT n.MAWB, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, DATE_FORMAT(n.NgayXuat, '%d/%m/%Y') AS NgayXuat, n.FWDS AS DaiLy, n.HAWB
        FROM HangNhap n WHERE DATE(n.NgayGioXeVe) <= DATE(denngay) AND (n.NgayXuat IS NULL OR DATE(n.NgayXuat) > DATE(denngay))
        ORDER BY n.NgayGioXeVe, n.Id;
    WHEN '19' THEN
        SELECT n.SoToKhai, n.MAWB, n.HAWB, n.SoKienTB, n.GM, n.TenHang, n.sotkxuatkho, n.NgayGioNhanTB AS NgayNhanTB, n.NgayXuat
        FROM HangNhap n WHERE DATE(n.NgayGioNhanTB) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.NgayGioNhanTB, n.Id;
        SELECT n.MAWB, n.HAWB, n.SoKienThuc, n.SoCanThuc
        FROM HangNhap n WHERE n.NgayGioXeVe IS NOT NULL AND n.NgayXuat IS NULL
          AND DATE(n.NgayGioNhanTB) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.Id;
    WHEN '20' THEN
        SELECT n.MAWB, n.HAWB, n.SoKienTB, n.GM, n.FWDS
        FROM HangNhap n WHERE n.NgayGioXeVe IS NOT NULL AND n.NgayXuat IS NULL ORDER BY n.NgayGioXeVe, n.Id;
    ELSE BEGIN END;
    END CASE;
END$$

-- DNN look-up (listdnn: DNN separated by commas): iu 1 one row per piece, else one row per DNN.
CREATE PROCEDURE Webtruyvandnn(IN iu VARCHAR(10), IN listdnn VARCHAR(4000))
BEGIN
    SELECT MIN(c.SoMaWB) AS SoMAWB, c.SoDNN, DATE_FORMAT(MIN(c.NgayNhap), '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(MIN(c.GioNhap), '%H:%i') AS GioNhap,
           DATE_FORMAT(MAX(c.NgayXuat), '%d/%m/%Y') AS NgayXuat, TIME_FORMAT(MAX(c.GioXuat), '%H:%i') AS GioXuat,
           SUM(c.SoKien) AS SoKien, SUM(c.TrongLuong) AS TrongLuong,
           DATE_FORMAT(MAX(c.NgayLamSLI), '%d/%m/%Y') AS NgayLamSLI, TIME_FORMAT(MAX(c.GioLamSLI), '%H:%i') AS GioLamSLI,
           DATE_FORMAT(MAX(c.NgayCanXong), '%d/%m/%Y') AS NgayCanXong, TIME_FORMAT(MAX(c.GioCanXong), '%H:%i') AS GioCanXong,
           MIN(c.FWD) AS FWD, MIN(c.PO) AS PO, GROUP_CONCAT(DISTINCT c.ViTri ORDER BY c.ViTri SEPARATOR ', ') AS ViTri,
           GROUP_CONCAT(c.KichThuoc ORDER BY c.KienSo SEPARATOR ', ') AS KichThuoc,
           GROUP_CONCAT(c.KienSo ORDER BY c.KienSo SEPARATOR ', ') AS Kien, MIN(c.GhiChuDNN) AS GhiChuDNN
    FROM CanDim c
    WHERE FIND_IN_SET(c.SoDNN, REPLACE(REPLACE(listdnn, ' ', ''), '\n', ',')) > 0
    GROUP BY c.SoDNN, IF(iu = '1', c.Id, 0)
    ORDER BY c.SoDNN, MIN(c.KienSo);
END$$

CREATE PROCEDURE Web_S_TraCuuHAWB(IN iu VARCHAR(10), IN HAWB VARCHAR(50))
BEGIN
    SELECT DISTINCT c.SoDNN, c.SoHAWB, c.SoShipment AS SoSHIPMENT
    FROM CanDim c WHERE c.SoHAWB = HAWB ORDER BY c.SoDNN;
END$$

CREATE PROCEDURE Web_S_UpdateFWD(IN iu VARCHAR(10), IN HAWB VARCHAR(50), IN FWD VARCHAR(50))
BEGIN
    UPDATE HangNhap n SET n.FWDS = FWD WHERE n.HAWB = HAWB;
END$$

-- The DNN in the warehouse not yet on an SLI, of the forwarders in fwd (a list separated by ", "),
-- then their total pieces and weight.
CREATE PROCEDURE WebDanhSachDNN(IN fwd VARCHAR(500), IN so VARCHAR(10))
BEGIN
    SELECT c.SoShipment, c.SoDNN, c.KienSo, c.SoKien, c.TrongLuong, c.KichThuoc, c.ViTri,
           DATE_FORMAT(c.NgayNhap, '%Y/%m/%d') AS NgayNhap, TIME_FORMAT(c.GioNhap, '%H:%i') AS GioNhap, c.FWD, c.Model,
           c.SoMaWB, c.SoHAWB, c.PO, c.MaKho, c.GhiChuDNN,
           DATE_FORMAT(c.NgayNhap, '%d/%m/%Y') AS NgayNhap1,
           DATE_FORMAT(c.NgayCanXong, '%d/%m/%Y') AS NgayCanXong, TIME_FORMAT(c.GioCanXong, '%H:%i') AS GioCanXong
    FROM CanDim c
    WHERE c.DuyetSLI = 0 AND c.NgayLamSLI IS NULL AND FIND_IN_SET(c.FWD, REPLACE(fwd, ', ', ',')) > 0
    ORDER BY c.NgayNhap, c.GioNhap, c.SoDNN, c.KienSo;
    SELECT IFNULL(SUM(c.SoKien), 0) AS PCS, IFNULL(SUM(c.TrongLuong), 0) AS GW
    FROM CanDim c
    WHERE c.DuyetSLI = 0 AND c.NgayLamSLI IS NULL AND FIND_IN_SET(c.FWD, REPLACE(fwd, ', ', ',')) > 0;
END$$

-- DNN in the warehouse with no declaration time yet, and how long they have waited (h:m).
CREATE PROCEDURE WebNhapNGTK()
BEGIN
    SELECT c.SoDNN AS DNN, SUM(c.SoKien) AS TongKien, DATE_FORMAT(MIN(c.NgayNhap), '%d/%m/%Y') AS NgayNhap,
           TIME_FORMAT(MIN(c.GioNhap), '%H:%i') AS GioNhap, MIN(c.BKSXeNhap) AS BKSXeNhap, MIN(c.FWD) AS DaiLy,
           CONCAT(TIMESTAMPDIFF(MINUTE, MIN(TIMESTAMP(c.NgayNhap, c.GioNhap)), NOW()) DIV 60, ':',
                  TIMESTAMPDIFF(MINUTE, MIN(TIMESTAMP(c.NgayNhap, c.GioNhap)), NOW()) MOD 60) AS ThoiGianCho
    FROM CanDim c
    WHERE IFNULL(c.SoDNN, '') <> '' AND c.NgayNhap IS NOT NULL
      AND NOT EXISTS (SELECT 1 FROM WebNgayGioToKhai t WHERE t.DNN = c.SoDNN)
    GROUP BY c.SoDNN ORDER BY MIN(TIMESTAMP(c.NgayNhap, c.GioNhap));
END$$

-- Declaration times entered between tungay and denngay (yyyy/MM/dd), with the wait from arrival.
CREATE PROCEDURE WebLogNGTK(IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT t.DNN, d.TongKien, DATE_FORMAT(d.Den, '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(d.Den, '%H:%i') AS GioNhap,
           d.BKSXeNhap, d.DaiLy,
           IF(d.Den IS NULL, '*:*', CONCAT(TIMESTAMPDIFF(MINUTE, d.Den, TIMESTAMP(t.NgayTK, t.GioTK)) DIV 60, ':',
                                          TIMESTAMPDIFF(MINUTE, d.Den, TIMESTAMP(t.NgayTK, t.GioTK)) MOD 60)) AS ThoiGianCho,
           DATE_FORMAT(t.NgayTK, '%d/%m/%Y') AS NgayTK, t.GioTK, t.NguoiXacNhan, t.NgayGioXacNhan, t.TKID
    FROM WebNgayGioToKhai t
    LEFT JOIN (SELECT c.SoDNN, SUM(c.SoKien) AS TongKien, MIN(TIMESTAMP(c.NgayNhap, c.GioNhap)) AS Den,
                      MIN(c.BKSXeNhap) AS BKSXeNhap, MIN(c.FWD) AS DaiLy
               FROM CanDim c GROUP BY c.SoDNN) d ON d.SoDNN = t.DNN
    WHERE t.NgayTK BETWEEN DATE(tungay) AND DATE(denngay)
    ORDER BY t.NgayTK, t.GioTK, t.TKID;
END$$

DELIMITER ;

ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS WNC VARCHAR(10);

DELIMITER $$

-- Import HAWB counted by stage: one row for each TrangThai 0..8 (Shipment, Pcs, Kgs), then all.
CREATE PROCEDURE WebThongKeHangNhap_FWD(IN fwd VARCHAR(50))
BEGIN
    SELECT COUNT(n.Id) AS Shipment, IFNULL(SUM(IFNULL(n.SoKienThuc, n.SoKienTB)), 0) AS Pcs,
           IFNULL(SUM(IFNULL(n.SoCanThuc, n.GM)), 0) AS Kgs
    FROM (SELECT 0 AS s UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
          UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t
    LEFT JOIN HangNhap n ON (n.TrangThai = t.s OR t.s = 9) AND (fwd IS NULL OR n.FWDS = fwd)
    GROUP BY t.s ORDER BY t.s;
END$$

CREATE PROCEDURE WebThongKeHangNhap()
BEGIN
    CALL WebThongKeHangNhap_FWD(NULL);
END$$

-- The pieces of DNN in the warehouse, for the DNN list report (the page filters them).
CREATE PROCEDURE Web_S_ConsolManifestDNN()
BEGIN
    SELECT c.SoShipment, c.SoDNN, c.KienSo, c.SoKien, c.TrongLuong, c.KichThuoc, c.ViTri, c.NgayNhap, c.GioNhap,
           c.FWD, c.Model, c.WNC, c.DuyetSLI, c.NgayLamSLI
    FROM CanDim c ORDER BY c.NgayNhap, c.GioNhap, c.SoDNN, c.KienSo;
END$$

DELIMITER ;

-- (the Export cargo block's table, which the agents' pages read; created by whichever block comes first)
-- HangXuat: one export MAWB and where it stands (TrangThai 0 booking, 1 pre-accepted, 2 accepted,
-- 3 loading on truck, 4 trucking to NBA, 5 at the airport, 6 complete), with its document checks.
CREATE TABLE IF NOT EXISTS HangXuat (
    mawb VARCHAR(20) PRIMARY KEY,
    pcs INT NOT NULL DEFAULT 0,
    gw DECIMAL(12,2) NOT NULL DEFAULT 0,
    vol DECIMAL(12,3) NOT NULL DEFAULT 0,
    skid INT NOT NULL DEFAULT 0,
    carton INT NOT NULL DEFAULT 0,
    flightNo VARCHAR(20),
    flightDateTime DATETIME,
    cutot DATETIME,
    cute DATETIME,
    fwd VARCHAR(50),
    KhachHang VARCHAR(100),
    warehouse VARCHAR(20),
    dest VARCHAR(10),
    sliDateTime DATETIME,
    numberPlate VARCHAR(20),
    exportDateTime DATETIME,
    remark VARCHAR(500),
    TenHang VARCHAR(200),
    MaPV VARCHAR(50),
    NPAN VARCHAR(50),
    MaTheoDoi VARCHAR(50),
    DuyetGiaoHangNBA VARCHAR(10),
    DuyetCoDOC VARCHAR(10),
    DuyetGiaoDoc VARCHAR(10),
    GetInJalvevia DATETIME,
    GetOutJalvevia DATETIME,
    TrangThai INT NOT NULL DEFAULT 0,
    SanSang BIT(1) AS (TrangThai >= 2) VIRTUAL,
    DaXuat BIT(1) AS (TrangThai >= 3) VIRTUAL,
    NguoiCapNhat VARCHAR(20),
    NgayCapNhat DATETIME,
    inLabelCheck INT NOT NULL DEFAULT 0,
    danTemCheck INT NOT NULL DEFAULT 0,
    scanPOCheck INT NOT NULL DEFAULT 0,
    toKhaiCheck INT NOT NULL DEFAULT 0,
    issueDocCheck INT NOT NULL DEFAULT 0,
    NVCapNhatLabel VARCHAR(20),
    NVCapNhatTem VARCHAR(20),
    NVScanPO VARCHAR(20),
    NVToKhai VARCHAR(20),
    NVIssuaDoc VARCHAR(20),
    NgayGioInLabel DATETIME,
    NgayGioDanTem DATETIME,
    NgayGioScanPO DATETIME,
    NgayGioToKhai DATETIME,
    NgayGioIssueDoc DATETIME
);

DELIMITER $$

-- A forwarder's export figures: in the warehouse (pcs, kgs, skid, carton, MAWB), exported today,
-- ready on MAWB, exported yesterday, volume in the warehouse and exported today, then pieces
-- received today and yesterday.
CREATE PROCEDURE WebTongCanKienTTHX_FWD(IN fwd VARCHAR(50))
BEGIN
    SELECT IFNULL(SUM(IF(h.TrangThai < 3, h.pcs, 0)), 0), IFNULL(SUM(IF(h.TrangThai < 3, h.gw, 0)), 0),
           IFNULL(SUM(IF(h.TrangThai < 3, h.skid, 0)), 0), IFNULL(SUM(IF(h.TrangThai < 3, h.carton, 0)), 0),
           IFNULL(SUM(h.TrangThai < 3), 0),
           IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE(), h.pcs, 0)), 0), IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE(), h.gw, 0)), 0),
           IFNULL(SUM(IF(h.TrangThai = 2, h.pcs, 0)), 0), IFNULL(SUM(IF(h.TrangThai = 2, h.gw, 0)), 0),
           IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY, h.pcs, 0)), 0),
           IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY, h.gw, 0)), 0),
           IFNULL(SUM(IF(h.TrangThai < 3, h.vol, 0)), 0), IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE(), h.vol, 0)), 0),
           (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE()),
           (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE()),
           (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY),
           (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY)
    FROM HangXuat h WHERE h.fwd = fwd;
END$$

DELIMITER ;

-- Delivery plans of import invoices (QuanLyHangNhap): one row per delivery of an invoice.
CREATE TABLE IF NOT EXISTS HangNhap_GiaoHang (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    INVOICE VARCHAR(100) NOT NULL,
    SoKien INT,
    NgayGioGiao VARCHAR(30),
    DiaChiGiaoHang VARCHAR(500),
    NguoiNhanHang VARCHAR(200),
    SoDienThoaiNguoiNhan VARCHAR(50),
    SoBU VARCHAR(50),
    REMARK VARCHAR(500),
    DaGiao TINYINT NOT NULL DEFAULT 0,
    NguoiTao VARCHAR(20),
    NgayTao DATETIME,
    NguoiSua VARCHAR(20),
    NgaySua DATETIME
);

-- Messages (XML) sent to customs about an import HAWB.
CREATE TABLE IF NOT EXISTS HangNhap_DienXML (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    TieuDe VARCHAR(200),
    NgayCapNhat DATETIME,
    Loai VARCHAR(50),
    DaGui TINYINT NOT NULL DEFAULT 0
);

-- Stock counts of the import warehouse, piece by piece, with who counted.
CREATE TABLE IF NOT EXISTS HangNhap_KiemTon (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    SoKien INT,
    Checker VARCHAR(100),
    NgayKiem DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Reports of damaged or irregular import pieces (one per MAWB and HAWB).
CREATE TABLE IF NOT EXISTS HangNhap_BatThuong (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Mawb VARCHAR(20) NOT NULL,
    Hawb VARCHAR(50) NOT NULL,
    SoKien VARCHAR(20),
    MSCA VARCHAR(20), Crushed VARCHAR(20), Wet VARCHAR(20), FDCA VARCHAR(20), Torn VARCHAR(20),
    Broken VARCHAR(20), OVCD VARCHAR(20), Others VARCHAR(200), Withoutlabel VARCHAR(20),
    GhiChu VARCHAR(500),
    NgayTaoSua DATETIME,
    NguoiTaoSua VARCHAR(20),
    TrangThai VARCHAR(20),
    UNIQUE KEY (Mawb, Hawb)
);

-- An import HAWB with the figures the import board shows.
CREATE OR REPLACE VIEW vHangNhap AS
SELECT n.*, IFNULL(n.SoKienThuc, '') AS HTSoKienThuc, IFNULL(n.SoCanThuc, '') AS HTSoCanThuc
FROM HangNhap n;

DELIMITER $$

-- The import board: 0 arrival notice, 1 delivery plan, 2 loading on truck, 3 in the warehouse,
-- 4 customs cleared, 5 delivering, 6 complete, 7 the forwarders, 8 cargo ready, 9 trucking.
CREATE PROCEDURE Web_S_QuanLyHangNhap(IN iu VARCHAR(10))
BEGIN
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 0 ORDER BY v.NgayGioNhanTB, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 1 ORDER BY v.NgayGioYeuCauTraHang, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 3 ORDER BY v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 5 ORDER BY v.NgayGioXeVe, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 6 ORDER BY v.NgayGioXuat, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 7 ORDER BY v.NgayGioGiao, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 8 ORDER BY v.NgayGioGiaoXong DESC, v.Id;
    SELECT DISTINCT n.FWDS AS fwd FROM HangNhap n WHERE IFNULL(n.FWDS, '') <> '' ORDER BY n.FWDS;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 2 ORDER BY v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 4 ORDER BY v.Id;
END$$

-- Shipments, pieces and weight of the import board's stages (iu 1: of one forwarder).
CREATE PROCEDURE Web_s_quanlyhangnhap_thongke(IN iu VARCHAR(10), IN fwd VARCHAR(50))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tkHangNhap;
    CREATE TEMPORARY TABLE tkHangNhap AS
        SELECT n.TrangThai, IFNULL(n.SoKienThuc, n.SoKienTB) AS Pcs, IFNULL(n.SoCanThuc, n.GM) AS Kgs,
               DATE(n.NgayGioYeuCauTraHang) AS NgayYeuCau, DATE(n.NgayGioXeVe) AS NgayVao, DATE(n.NgayXuat) AS NgayRa
        FROM HangNhap n WHERE iu <> '1' OR n.FWDS = fwd;
    SELECT COUNT(*) AS ShptArrival, IFNULL(SUM(t.Pcs), 0) AS PcsArrival, IFNULL(SUM(t.Kgs), 0) AS KgsArrival FROM tkHangNhap t WHERE t.TrangThai = 0;
    SELECT COUNT(*) AS ShptPlan, IFNULL(SUM(t.Pcs), 0) AS PcsPlan, IFNULL(SUM(t.Kgs), 0) AS KgsPlan FROM tkHangNhap t WHERE t.TrangThai = 1;
    SELECT COUNT(*) AS ShptPlanToDay, IFNULL(SUM(t.Pcs), 0) AS PcsPlanToDay, IFNULL(SUM(t.Kgs), 0) AS KgsPlanToDay FROM tkHangNhap t WHERE t.TrangThai = 1 AND t.NgayYeuCau = CURDATE();
    SELECT COUNT(*) AS ShptIxrolix, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolix, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolix FROM tkHangNhap t WHERE t.TrangThai = 5;
    SELECT COUNT(*) AS ShptClear, IFNULL(SUM(t.Pcs), 0) AS PcsClear, IFNULL(SUM(t.Kgs), 0) AS KgsClear FROM tkHangNhap t WHERE t.TrangThai = 6;
    SELECT COUNT(*) AS ShptDelivering, IFNULL(SUM(t.Pcs), 0) AS PcsDelivering, IFNULL(SUM(t.Kgs), 0) AS KgsDelivering FROM tkHangNhap t WHERE t.TrangThai = 7;
    SELECT COUNT(*) AS ShptIxrolixYDayIn, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixYDayIn, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixYDayIn FROM tkHangNhap t WHERE t.NgayVao = CURDATE() - INTERVAL 1 DAY;
    SELECT COUNT(*) AS ShptIxrolixToDayIn, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixToDayIn, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixToDayIn FROM tkHangNhap t WHERE t.NgayVao = CURDATE();
    SELECT COUNT(*) AS ShptIxrolixYDayOut, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixYDayOut, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixYDayOut FROM tkHangNhap t WHERE t.NgayRa = CURDATE() - INTERVAL 1 DAY;
    SELECT COUNT(*) AS ShptIxrolixToDayOut, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixToDayOut, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixToDayOut FROM tkHangNhap t WHERE t.NgayRa = CURDATE();
    DROP TEMPORARY TABLE tkHangNhap;
END$$

CREATE PROCEDURE Web_s_quanlyhangnhap_guidienxml(IN iu VARCHAR(10))
BEGIN
    SELECT d.MAWB, d.HAWB, d.TieuDe, d.NgayCapNhat, d.Loai, d.DaGui FROM HangNhap_DienXML d ORDER BY d.NgayCapNhat DESC, d.Id DESC;
END$$

-- Import invoices with their delivery plans: iu 0 those due today, 1 the delivered (POD),
-- 3 those due between tungay and denngay, 4 all not yet delivered.
CREATE PROCEDURE Web_S_QuanLyHangNhapGTK(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT n.Id AS ID, n.Invoice, n.HAWB, n.MAWB, n.TenHang, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
           IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.DVTraHang AS NCC_update_tu_KH, g.DiaChiGiaoHang,
           g.NguoiNhanHang AS NguoiNhan_update_tu_KH, g.SoDienThoaiNguoiNhan AS SoDTNguoiNhan_update_tu_KH,
           DATE_FORMAT(n.NgayGioYeuCauTraHang, '%d/%m/%Y') AS NgayYeuCauTraHang, TIME_FORMAT(n.NgayGioYeuCauTraHang, '%H:%i') AS GioYeuCauTraHang,
           n.DVTraHang, g.REMARK AS GhiChuHangTra, n.ChuyenBayTT, DATE_FORMAT(n.NgayGioBayTT, '%d/%m/%Y') AS NgayBayTT,
           TIME_FORMAT(n.NgayGioBayTT, '%H:%i') AS GioBayTT, n.FWDS, n.TrangThai, n.GhiChuTB, g.SoBU, g.SoKien AS SoKienGiao
    FROM HangNhap n LEFT JOIN HangNhap_GiaoHang g ON g.INVOICE = n.Invoice
    WHERE IFNULL(n.Invoice, '') <> ''
      AND ((iu = '0' AND DATE(n.NgayGioYeuCauTraHang) = CURDATE())
        OR (iu = '1' AND g.DaGiao = 1)
        OR (iu = '3' AND DATE(n.NgayGioYeuCauTraHang) BETWEEN DATE(tungay) AND DATE(denngay))
        OR (iu = '4' AND IFNULL(g.DaGiao, 0) = 0))
    ORDER BY n.NgayGioYeuCauTraHang, n.Id, g.ID;
END$$

-- Delivery plans: 0 invoices with no plan yet, 1 invoices not yet delivered, 2 a new plan,
-- 3 the invoice delivered, 4 its delivery time and place changed, 5 its plans, 6 its plans changed.
CREATE PROCEDURE Web_S_QuanLyHangNhapCapNhatGiaoHang(IN iu VARCHAR(10), IN ID VARCHAR(20), IN SoKien VARCHAR(20),
    IN INVOICE VARCHAR(100), IN NgayGioGiao VARCHAR(30), IN DiaChiGiaoHang VARCHAR(500), IN NguoiNhanHang VARCHAR(200),
    IN SoDienThoaiNguoiNhan VARCHAR(50), IN SoBU VARCHAR(50), IN REMARK VARCHAR(500), IN HienThi VARCHAR(10),
    IN NguoiTao VARCHAR(20), IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(20), IN NgaySua VARCHAR(30))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT DISTINCT n.Invoice FROM HangNhap n
        WHERE IFNULL(n.Invoice, '') <> '' AND NOT EXISTS (SELECT 1 FROM HangNhap_GiaoHang g WHERE g.INVOICE = n.Invoice) ORDER BY n.Invoice;
    WHEN '1' THEN
        SELECT DISTINCT n.Invoice FROM HangNhap n
        WHERE IFNULL(n.Invoice, '') <> '' AND NOT EXISTS (SELECT 1 FROM HangNhap_GiaoHang g WHERE g.INVOICE = n.Invoice AND g.DaGiao = 1) ORDER BY n.Invoice;
    WHEN '2' THEN
        INSERT INTO HangNhap_GiaoHang (INVOICE, SoKien, NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK, NguoiTao, NgayTao)
        VALUES (INVOICE, NULLIF(SoKien, ''), NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK, NguoiTao, NOW());
    WHEN '3' THEN
        UPDATE HangNhap_GiaoHang g SET g.DaGiao = 1, g.NguoiSua = NguoiTao, g.NgaySua = NOW() WHERE g.INVOICE = INVOICE;
    WHEN '4' THEN
        UPDATE HangNhap_GiaoHang g SET g.NgayGioGiao = NgayGioGiao, g.DiaChiGiaoHang = DiaChiGiaoHang, g.NguoiNhanHang = NguoiNhanHang,
               g.SoDienThoaiNguoiNhan = SoDienThoaiNguoiNhan, g.SoBU = SoBU, g.NguoiSua = NguoiTao, g.NgaySua = NOW()
        WHERE g.INVOICE = INVOICE;
    WHEN '5' THEN
        SELECT g.NgayGioGiao, g.DiaChiGiaoHang, g.NguoiNhanHang, g.SoDienThoaiNguoiNhan, g.SoBU FROM HangNhap_GiaoHang g WHERE g.INVOICE = INVOICE ORDER BY g.ID;
    WHEN '6' THEN
        UPDATE HangNhap_GiaoHang g SET g.SoKien = NULLIF(SoKien, ''), g.NgayGioGiao = NgayGioGiao, g.DiaChiGiaoHang = DiaChiGiaoHang,
               g.NguoiNhanHang = NguoiNhanHang, g.SoDienThoaiNguoiNhan = SoDienThoaiNguoiNhan, g.SoBU = SoBU, g.REMARK = REMARK,
               g.NguoiSua = NguoiTao, g.NgaySua = NOW()
        WHERE g.INVOICE = INVOICE;
    ELSE BEGIN END;
    END CASE;
END$$

-- Customs supervision: the HAWB cleared between tungay and denngay, with their forwarder.
CREATE PROCEDURE Web_s_baocaohqgs(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT n.FWDS AS FWDs, n.HAWB FROM HangNhap n
    WHERE DATE(n.NgayGioXuat) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.FWDS, n.HAWB;
END$$

-- Stock counts of the import warehouse: iu 1 who counted last.
CREATE PROCEDURE APP_IMPORT_KiemTon(IN iu VARCHAR(10), IN MAWB VARCHAR(20), IN HAWB VARCHAR(50), IN SoKien VARCHAR(20))
BEGIN
    SELECT k.Checker, k.NgayKiem FROM HangNhap_KiemTon k ORDER BY k.NgayKiem DESC, k.Id DESC LIMIT 1;
END$$

-- Irregularity reports: iu 0 saves the one of a MAWB and HAWB, 1 reads it (a row of nulls when none).
CREATE PROCEDURE Web_S_HN_BienBanBatThuong(IN iu VARCHAR(10), IN Mawb VARCHAR(20), IN Hawb VARCHAR(50), IN SoKien VARCHAR(20),
    IN MSCA VARCHAR(20), IN Crushed VARCHAR(20), IN Wet VARCHAR(20), IN FDCA VARCHAR(20), IN Torn VARCHAR(20),
    IN Broken VARCHAR(20), IN OVCD VARCHAR(20), IN Others VARCHAR(200), IN Withoutlabel VARCHAR(20), IN GhiChu VARCHAR(500),
    IN NgayTaoSua VARCHAR(30), IN NguoiTaoSua VARCHAR(20), IN TrangThai VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        INSERT INTO HangNhap_BatThuong (Mawb, Hawb, SoKien, MSCA, Crushed, Wet, FDCA, Torn, Broken, OVCD, Others, Withoutlabel, GhiChu, NgayTaoSua, NguoiTaoSua, TrangThai)
        VALUES (Mawb, Hawb, SoKien, MSCA, Crushed, Wet, FDCA, Torn, Broken, OVCD, Others, Withoutlabel, GhiChu, NOW(), NguoiTaoSua, TrangThai)
        ON DUPLICATE KEY UPDATE SoKien = VALUES(SoKien), MSCA = VALUES(MSCA), Crushed = VALUES(Crushed), Wet = VALUES(Wet),
            FDCA = VALUES(FDCA), Torn = VALUES(Torn), Broken = VALUES(Broken), OVCD = VALUES(OVCD), Others = VALUES(Others),
            Withoutlabel = VALUES(Withoutlabel), GhiChu = VALUES(GhiChu), NgayTaoSua = NOW(), NguoiTaoSua = VALUES(NguoiTaoSua),
            TrangThai = VALUES(TrangThai);
    ELSE
        SELECT b.MSCA, b.Crushed, b.Wet, b.FDCA, b.Torn, b.Broken, b.OVCD, b.Others, b.Withoutlabel, b.GhiChu, b.TrangThai
        FROM (SELECT 1 AS one) d LEFT JOIN HangNhap_BatThuong b ON b.Mawb = Mawb AND b.Hawb = Hawb;
    END IF;
END$$

DELIMITER ;
