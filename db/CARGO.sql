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
