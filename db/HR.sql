-- HR: a database named in src/Web.config's connection strings. MariaDB's SQL; scripts/lib.sh
-- loads it into the database of this name.

-- Accounts, permissions and small shared pages
-- The staff records that accounts point at (TaiKhoan.HoSoNhanSuId in CARGO), and the notices that
-- UC/ThongBao.ascx shows.
CREATE TABLE IF NOT EXISTS HoSoNhanSu (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MaNhanVien VARCHAR(50),
    HoTen VARCHAR(200),
    TenPhong VARCHAR(200)
);

CREATE TABLE IF NOT EXISTS QuanLyThongBao (
    QLTBID INT AUTO_INCREMENT PRIMARY KEY,
    TieuDe VARCHAR(500),
    NoiDung TEXT,
    NgayDang DATETIME DEFAULT CURRENT_TIMESTAMP
);

DELIMITER $$

-- sua 3: the notices, newest first (QLTBID, TieuDe).
CREATE PROCEDURE KHO_LoadThongBao(IN sua VARCHAR(10), IN qltbid VARCHAR(20))
BEGIN
    IF sua = '3' THEN
        SELECT q.QLTBID, q.TieuDe FROM QuanLyThongBao q ORDER BY q.NgayDang DESC, q.QLTBID DESC;
    END IF;
END$$

DELIMITER ;

-- Timekeeping, payroll and meals
-- NhanVien: the employees (K_LoadCTNV, the timekeeping and meal pages); QL_SuatAn_DangKi: meals
-- ordered; QL_SuatAn: meals served (BuaAn is 'Sáng', 'Trưa', 'Tối' or 'Đêm').
CREATE TABLE IF NOT EXISTS NhanVien (
    NhanVienID INT PRIMARY KEY,
    TenNhanVien VARCHAR(200),
    GioiTinh VARCHAR(10),
    NgaySinh DATE,
    BoPhan VARCHAR(100),
    TenChucDanh VARCHAR(100),
    CMT VARCHAR(20),
    SDT VARCHAR(20),
    GhiChu VARCHAR(500),
    BoPhan2 VARCHAR(50),
    CongTy VARCHAR(100),
    TenViTri VARCHAR(100),
    TenDiaDiem VARCHAR(100),
    SAP_MaNhanVien VARCHAR(50),
    NgayNghiViec DATE
);

CREATE TABLE IF NOT EXISTS QL_SuatAn_DangKi (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MaNV INT,
    CongTy VARCHAR(100),
    BoPhan VARCHAR(100),
    SoLuongSuat INT,
    NgayAn DATE,
    BuaAn VARCHAR(20),
    HienThi TINYINT DEFAULT 1,
    GhiChu VARCHAR(500),
    NgayTao DATETIME,
    NguoiTao VARCHAR(50),
    NgaySua DATETIME,
    NguoiSua VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS QL_SuatAn (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MaNV INT,
    NgayGioAn DATETIME,
    BuaAn VARCHAR(20),
    GhiChu VARCHAR(500),
    HienThi TINYINT DEFAULT 1,
    NgayTao DATETIME,
    NguoiTao VARCHAR(50),
    NgaySua DATETIME,
    NguoiSua VARCHAR(50)
);

DELIMITER $$

CREATE PROCEDURE K_LoadCTNV(IN nvid VARCHAR(50))
BEGIN
    SELECT nv.NhanVienID AS Id, nv.NhanVienID, nv.TenNhanVien, nv.GioiTinh, DATE_FORMAT(nv.NgaySinh, '%d/%m/%Y') AS NgaySinh,
           nv.BoPhan, nv.TenChucDanh, nv.CMT, nv.SDT, nv.GhiChu
    FROM NhanVien nv WHERE nv.NhanVienID = nvid;
END$$

-- iu: 0 the orders of a day (NgayAn) and meal (BuaAn, all when empty), 1 order, 2 change, 3 delete
-- (hidden), 4 the employees, 5 one order, 6 a company's departments, 7 a company's (and
-- department's) employees, 8 the breakfasts ordered for a day, 9 an order already there.
CREATE PROCEDURE QL_SuatAn_DangKi(IN iu VARCHAR(10), IN ID VARCHAR(20), IN MaNV VARCHAR(50), IN CongTy VARCHAR(100),
    IN BoPhan VARCHAR(100), IN SoLuongSuat VARCHAR(20), IN NgayAn VARCHAR(30), IN BuaAn VARCHAR(20), IN HienThi VARCHAR(10),
    IN GhiChu VARCHAR(500), IN NgayTao VARCHAR(30), IN NguoiTao VARCHAR(50), IN NgaySua VARCHAR(30), IN NguoiSua VARCHAR(50),
    IN thang VARCHAR(10), IN nam VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        SELECT d.CongTy AS Congty, d.BoPhan, d.SoLuongSuat AS Soluongsuat, DATE_FORMAT(d.NgayAn, '%Y-%m-%d') AS NgayAn,
               d.BuaAn AS Buaan, d.GhiChu AS Ghichu, nv.TenNhanVien, ng.TenNhanVien AS NguoiDangKy, d.ID,
               d.NgayTao AS Ngaygiodangky,
               (SELECT MAX(s.NgayGioAn) FROM QL_SuatAn s WHERE s.MaNV = d.MaNV AND s.HienThi = 1) AS NgayGioAnCuoi,
               (SELECT COUNT(*) FROM QL_SuatAn s WHERE s.MaNV = d.MaNV AND s.HienThi = 1 AND DATE(s.NgayGioAn) = d.NgayAn) AS BuaAnTrongNgay
        FROM QL_SuatAn_DangKi d
        LEFT JOIN NhanVien nv ON nv.NhanVienID = d.MaNV
        LEFT JOIN NhanVien ng ON ng.NhanVienID = d.NguoiTao
        WHERE d.HienThi = 1 AND d.NgayAn = NgayAn AND (IFNULL(BuaAn, '') = '' OR d.BuaAn = BuaAn)
        ORDER BY d.CongTy, d.BoPhan, nv.TenNhanVien;
    ELSEIF iu = '1' THEN
        INSERT INTO QL_SuatAn_DangKi (MaNV, CongTy, BoPhan, SoLuongSuat, NgayAn, BuaAn, HienThi, NgayTao, NguoiTao)
        VALUES (MaNV, CongTy, BoPhan, SoLuongSuat, NgayAn, BuaAn, 1, NOW(), NguoiTao);
    ELSEIF iu = '2' THEN
        UPDATE QL_SuatAn_DangKi d SET d.SoLuongSuat = SoLuongSuat, d.NgayAn = NgayAn, d.BuaAn = BuaAn, d.GhiChu = GhiChu,
               d.NgaySua = NOW(), d.NguoiSua = NguoiSua
        WHERE d.ID = ID;
    ELSEIF iu = '3' THEN
        UPDATE QL_SuatAn_DangKi d SET d.HienThi = 0, d.NgaySua = NOW(), d.NguoiSua = NguoiSua WHERE d.ID = ID;
    ELSEIF iu = '4' OR iu = '7' THEN
        SELECT nv.NhanVienID, nv.TenNhanVien, nv.SDT, DATE_FORMAT(nv.NgaySinh, '%d/%m/%Y') AS NgaySinh, nv.TenChucDanh,
               nv.BoPhan, nv.BoPhan2, nv.CongTy
        FROM NhanVien nv
        WHERE nv.NgayNghiViec IS NULL
          AND (iu = '4' OR (nv.CongTy = CongTy AND (IFNULL(BoPhan, '') = '' OR nv.BoPhan = BoPhan)))
        ORDER BY nv.TenNhanVien;
    ELSEIF iu = '5' THEN
        SELECT d.BuaAn AS Buaan, d.SoLuongSuat AS Soluongsuat, DATE_FORMAT(d.NgayAn, '%Y-%m-%d') AS NgayAn, d.GhiChu AS Ghichu
        FROM QL_SuatAn_DangKi d WHERE d.ID = ID;
    ELSEIF iu = '6' THEN
        SELECT DISTINCT nv.BoPhan, nv.TenViTri FROM NhanVien nv WHERE nv.CongTy = CongTy ORDER BY nv.BoPhan;
    ELSEIF iu = '8' THEN
        SELECT IFNULL(SUM(d.SoLuongSuat), 0) AS sangDK FROM QL_SuatAn_DangKi d
        WHERE d.HienThi = 1 AND d.NgayAn = NgayAn AND d.BuaAn = 'Sáng';
    ELSEIF iu = '9' THEN
        SELECT CONCAT(nv.TenNhanVien, ' - ', DATE_FORMAT(d.NgayAn, '%d/%m/%Y'), ' - ', d.BuaAn) AS CheckSuatAn
        FROM QL_SuatAn_DangKi d LEFT JOIN NhanVien nv ON nv.NhanVienID = d.MaNV
        WHERE d.HienThi = 1 AND d.MaNV = MaNV AND d.NgayAn = NgayAn AND d.BuaAn = BuaAn;
    END IF;
END$$

-- iu: 0 the meals served in a month, 1 the meals ordered in a month; by employee and time.
CREATE PROCEDURE QL_SuatAn_BaoCao(IN iu VARCHAR(10), IN thang VARCHAR(10), IN nam VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        SELECT nv.CongTy AS Congty, s.MaNV, s.NgayGioAn, s.BuaAn, s.GhiChu, nv.TenNhanVien, nv.TenViTri AS KTTenViTri
        FROM QL_SuatAn s LEFT JOIN NhanVien nv ON nv.NhanVienID = s.MaNV
        WHERE s.HienThi = 1 AND MONTH(s.NgayGioAn) = thang AND YEAR(s.NgayGioAn) = nam
        ORDER BY s.MaNV, s.NgayGioAn;
    ELSE
        SELECT d.CongTy AS Congty, d.MaNV, d.NgayAn AS NgayGioAn, d.BuaAn, nv.TenNhanVien, nv.TenViTri AS KTTenViTri
        FROM QL_SuatAn_DangKi d LEFT JOIN NhanVien nv ON nv.NhanVienID = d.MaNV
        WHERE d.HienThi = 1 AND MONTH(d.NgayAn) = thang AND YEAR(d.NgayAn) = nam
        ORDER BY d.MaNV, d.NgayAn;
    END IF;
END$$

DELIMITER ;
