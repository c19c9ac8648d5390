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

-- Billing reports (class BaoCao, ThanhToan/BaoCao.aspx): each report's rows, read by its procedure
-- for a period; the page builds the Excel file from a template in BAOCAO/TEMP on the file server and
-- stores it in BAOCAO.

-- Transport: one row per trip of a carrier (ReVanTaiBaoCao_DonViVanChuyen, ReChiTietVanTaiBaoCao).
CREATE TABLE IF NOT EXISTS ChiTietVanTai (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Ngay DATETIME,
    DichVu VARCHAR(50),
    DonViVanTai VARCHAR(200),
    KhachHang VARCHAR(200),
    BienKiemSoat_KeHoach VARCHAR(50),
    TaiTrong_KeHoach VARCHAR(50),
    BienKiemSoat_ThucTe VARCHAR(50),
    TaiTrong_ThucTe VARCHAR(50),
    DiemDongHang VARCHAR(200),
    DiemTraHang VARCHAR(200),
    Ghichu VARCHAR(500),
    Loai VARCHAR(50),
    MAWB VARCHAR(50),
    HAWB VARCHAR(50),
    SoKien VARCHAR(50),
    TrongLuong VARCHAR(50),
    MaDiaDiemNhan VARCHAR(50),
    NgayGioXeVe DATETIME,
    DonViVanTai1 VARCHAR(200)
);

DELIMITER $$

CREATE PROCEDURE Bang_ke_chi_tiet_van_tai_donvivanchuyen(IN iu VARCHAR(10))
BEGIN
    SELECT DISTINCT v.DonViVanTai AS DonViVanChuyen FROM ChiTietVanTai v ORDER BY v.DonViVanTai;
END$$

CREATE PROCEDURE Bang_ke_chi_tiet_van_tai_InsertTable(IN TuNgay DATE, IN DenNgay DATE, IN DichVu VARCHAR(50),
    IN DonViVanChuyen VARCHAR(200))
BEGIN
    SELECT v.Ngay, v.DonViVanTai, v.KhachHang, v.BienKiemSoat_KeHoach, v.TaiTrong_KeHoach,
           v.BienKiemSoat_ThucTe, v.TaiTrong_ThucTe, v.DiemDongHang, v.DiemTraHang, v.Ghichu, v.Loai,
           v.MAWB, v.HAWB, v.SoKien, v.TrongLuong, v.MaDiaDiemNhan, v.NgayGioXeVe, v.DonViVanTai1
    FROM ChiTietVanTai v
    WHERE v.Ngay >= TuNgay AND v.Ngay < DATE_ADD(DenNgay, INTERVAL 1 DAY)
      AND v.DichVu = DichVu AND v.DonViVanTai = DonViVanChuyen
    ORDER BY v.Ngay, v.Id;
END$$

DELIMITER ;

-- Logistics services of a customer (ReLogisticsBaoCao): one row per shipment; each customer's
-- layout reads its own columns. Table 1 is the public holidays of the period.
CREATE TABLE IF NOT EXISTS BangKeDichVuLogistics (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(50),
    Ngay DATETIME,
    SoVanDon VARCHAR(50), SoHoaDon VARCHAR(50), SoContainer VARCHAR(50), MethodOfTrans VARCHAR(50),
    Type VARCHAR(50), Service VARCHAR(50), TrongLuong DECIMAL(18,2), SoToKhai VARCHAR(50),
    LoaiHinhToKhai VARCHAR(50), GioThongQuan DATETIME, NgayThongQuan DATETIME,
    GioLamGiamSatHaiQuan DATETIME, NgayLamGiamSatHaiQuan DATETIME, NgayGioDenNhaMay DATETIME,
    NgayGioGiaoHang DATETIME, NgayGioDongHangXong DATETIME, GhiChu VARCHAR(500),
    NgayGiaoHang_Text VARCHAR(100), BienKiemSoat VARCHAR(50), MAWB VARCHAR(50), HAWB VARCHAR(50),
    DonViVanChuyen VARCHAR(200), Tuyen VARCHAR(200), AWB VARCHAR(50), ContainerNo VARCHAR(50),
    Pcs VARCHAR(50), Gw VARCHAR(50), KhoTraHang VARCHAR(200), MaTheoDoi VARCHAR(50),
    ChuyenBayTT VARCHAR(50), NgayGioBay DATETIME, NgayGioXuat DATETIME, SoKienThuc INT,
    SoCanThuc DECIMAL(18,2), Code VARCHAR(50), TachBill VARCHAR(50), NgayGioGiao DATETIME,
    NgayGioGiaoXong DATETIME, MaKho VARCHAR(50), Invoice VARCHAR(50), CD VARCHAR(50),
    LuongToKhai VARCHAR(50), NgayGioThongQuan DATETIME
);

CREATE TABLE IF NOT EXISTS NgayLe (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Ngay DATE,
    DienGiai VARCHAR(200)
);

DELIMITER $$

CREATE PROCEDURE BANG_KE_DICH_VU_LOGISTICS(IN khachhang VARCHAR(50), IN tungay DATE, IN denngay DATE)
BEGIN
    SELECT b.* FROM BangKeDichVuLogistics b
    WHERE b.KhachHang = khachhang AND b.Ngay >= tungay AND b.Ngay < DATE_ADD(denngay, INTERVAL 1 DAY)
    ORDER BY b.Ngay, b.Id;
    SELECT n.ID, CAST(n.Ngay AS DATETIME) AS Ngay, n.DienGiai FROM NgayLe n
    WHERE n.Ngay >= tungay AND n.Ngay <= denngay ORDER BY n.Ngay;
END$$

DELIMITER ;

-- Air services of a customer (ReAirBaoCao): one row per shipment, each customer's layout reading its
-- own columns (Gio... are times of day, NgayGio... full date-times); table 1 is the courier rows of
-- the period (AIRMOBILE sheets) or, for JALTALOR, the customs declarations. KN and KN.LG read the
-- times of day as date-times.
CREATE TABLE IF NOT EXISTS BangKeDichVuHangKhong (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(50),
    Ngay DATETIME,
    MAWB VARCHAR(50), HAWB VARCHAR(50), HBL VARCHAR(50), SoMAWB VARCHAR(50), SoHAWB VARCHAR(50),
    ChuyenBayTT VARCHAR(50), ChuyenBay VARCHAR(50),
    NgayGioBayTT DATETIME, NgayGioYeuCauTraHang DATETIME, NgayGioXuat DATETIME, NgayGioThongQuan DATETIME,
    NgayBayTT DATETIME, GioBayTT TIME NOT NULL DEFAULT '00:00:00', NgayXuat DATETIME,
    GioXuat TIME NOT NULL DEFAULT '00:00:00', NgayYeuCauTraHang DATETIME, GioYeuCauTraHang VARCHAR(20),
    NgayBayBK DATETIME, GioBayBK TIME NOT NULL DEFAULT '00:00:00', NgayLamSLI DATETIME,
    GioLamSLI TIME NOT NULL DEFAULT '00:00:00', NgayNhap DATETIME, NgayToKhai DATETIME,
    NgayXeDenVSip DATETIME, NgayGiao DATETIME, GioGiao TIME NOT NULL DEFAULT '00:00:00',
    NgayGiaoXong DATETIME, GioGiaoXong VARCHAR(20), NgayDenNhaMay DATETIME, GioDenNhaMay VARCHAR(20),
    TimeIn DATETIME, NgayXuat2 DATETIME, GioXuat2 DATETIME, NgayDenNoKia DATETIME, GioDenNoKia DATETIME,
    NgayRoiNhaMay DATETIME, GioRoiNhaMay DATETIME,
    SoKienThuc INT NOT NULL DEFAULT 0, SoCanThuc DECIMAL(18,2) NOT NULL DEFAULT 0,
    StorageDayBefore INT NOT NULL DEFAULT 0, MaPhieuGiaoHang INT NOT NULL DEFAULT 0,
    Pieces INT NOT NULL DEFAULT 0, SoKien INT NOT NULL DEFAULT 0, TotalWeight INT NOT NULL DEFAULT 0,
    StorageDay_After INT NOT NULL DEFAULT 0, GCR INT NOT NULL DEFAULT 0, HEA INT NOT NULL DEFAULT 0,
    PhiThuTuc INT NOT NULL DEFAULT 0, PhiXuLy INT NOT NULL DEFAULT 0,
    Facility DECIMAL(18,2) NOT NULL DEFAULT 0, SplitHAWB DECIMAL(18,2) NOT NULL DEFAULT 0,
    StorageCharge DECIMAL(18,2) NOT NULL DEFAULT 0, KichThuocTinhGW DECIMAL(18,2) NOT NULL DEFAULT 0,
    TrongLuong DECIMAL(18,2) NOT NULL DEFAULT 0, BiPalet DECIMAL(18,2) NOT NULL DEFAULT 0,
    CW DECIMAL(18,2) NOT NULL DEFAULT 0,
    Code VARCHAR(50), TachBill VARCHAR(50), MaKho VARCHAR(50), Invoice VARCHAR(50), TruckCode VARCHAR(50),
    SoToKhai VARCHAR(50), LoaiHinhToKhai VARCHAR(50), LuongToKhai VARCHAR(50), MaGiaoHang VARCHAR(50),
    TaiTrong VARCHAR(50), MaDVHN VARCHAR(50), GhiChu VARCHAR(500), NCTS_Fee VARCHAR(50), CM VARCHAR(50),
    ReMark VARCHAR(500), DVTraHangCode VARCHAR(50), NguoiNhanTrenMAWB VARCHAR(200), DonViVanTai VARCHAR(200),
    BKSXeGiao VARCHAR(50), MaPV VARCHAR(50), Note VARCHAR(500), FWD VARCHAR(200),
    LG_CustomSupervisionNoibai VARCHAR(50), LG_ProcessingServicesCharge VARCHAR(50),
    LG_DispatchCargotoACSV VARCHAR(50), LG_IssueDOC VARCHAR(50), LG_Terminal VARCHAR(50),
    LG_StorageCharge VARCHAR(50), GhiChuMaWB VARCHAR(500), FWDs VARCHAR(200), Pic VARCHAR(100),
    DVHQ_NBA VARCHAR(100), masuly VARCHAR(50), SoDonDieuXe VARCHAR(50), PhiLuuKho VARCHAR(50),
    CD VARCHAR(50), Factory VARCHAR(200), NhaMayLayHang VARCHAR(200), TuyenDuong VARCHAR(200)
);

CREATE TABLE IF NOT EXISTS BangKeDichVuHangKhong_Mobile (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(50),
    Ngay DATETIME,
    _Type VARCHAR(50), _By VARCHAR(50), NgayXuatKho DATETIME, Shipper VARCHAR(200), InvoiceNo VARCHAR(50),
    MAWB VARCHAR(50), HAWB VARCHAR(50), DeliveryTerm VARCHAR(50), POL VARCHAR(50), POD VARCHAR(50),
    PKGS DECIMAL(18,2) NOT NULL DEFAULT 0, Air_G_KG DECIMAL(18,2) NOT NULL DEFAULT 0,
    Air_C_KG DECIMAL(18,2) NOT NULL DEFAULT 0,
    SoContainer VARCHAR(50), SoHoaDon VARCHAR(50), SoToKhai VARCHAR(50), LoaiHinhToKhai VARCHAR(50),
    LuongToKhai VARCHAR(50), NgayGioThongQuan DATETIME
);

DELIMITER $$

CREATE PROCEDURE BANG_KE_DICH_VU_HANG_KHONG(IN tungay DATE, IN denngay DATE, IN KhachHang VARCHAR(50))
BEGIN
    IF KhachHang IN ('KN', 'KN.LG') THEN
        SELECT b.MAWB, b.HBL, b.ChuyenBay, b.NgayBayBK, TIMESTAMP(DATE(b.NgayBayBK), b.GioBayBK) AS GioBayBK,
               b.SoKien, b.TrongLuong, b.TimeIn, TIMESTAMP(DATE(b.NgayLamSLI), b.GioLamSLI) AS GioLamSLI,
               b.NgayLamSLI, TIMESTAMP(DATE(b.NgayXuat), b.GioXuat) AS GioXuat, b.NgayXuat, b.GioXuat2,
               b.NgayXuat2, b.CD, b.MaPV, b.MaKho, b.FWD, b.GhiChuMaWB, b.Factory, b.NgayDenNoKia,
               b.GioDenNoKia, b.NgayRoiNhaMay, b.GioRoiNhaMay, b.NhaMayLayHang, b.TuyenDuong
        FROM BangKeDichVuHangKhong b
        WHERE b.KhachHang = KhachHang AND b.Ngay >= tungay AND b.Ngay < DATE_ADD(denngay, INTERVAL 1 DAY)
        ORDER BY b.Ngay, b.Id;
    ELSE
        SELECT b.* FROM BangKeDichVuHangKhong b
        WHERE b.KhachHang = KhachHang AND b.Ngay >= tungay AND b.Ngay < DATE_ADD(denngay, INTERVAL 1 DAY)
        ORDER BY b.Ngay, b.Id;
    END IF;
    SELECT m.* FROM BangKeDichVuHangKhong_Mobile m
    WHERE m.KhachHang = KhachHang AND m.Ngay >= tungay AND m.Ngay < DATE_ADD(denngay, INTERVAL 1 DAY)
    ORDER BY m.Ngay, m.Id;
END$$

DELIMITER ;
