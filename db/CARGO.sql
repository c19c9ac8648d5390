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

-- Accounts, permissions and small shared pages
-- Admin/QuanLyTaiKhoan, Admin/QuanLyNhomTaiKhoan, Admin/QuanLyPhanQuyen and DoiThongTin read and
-- write the accounts of TaiKhoan / TaiKhoan_Nhom (the tables that logging in uses). The staff
-- records (HoSoNhanSu) live in HR. Permissions are kept per account and per group.
CREATE TABLE IF NOT EXISTS TaiKhoan_PhanQuyen (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    TaiKhoanId INT NOT NULL,
    PhanQuyen TEXT
);

CREATE TABLE IF NOT EXISTS TaiKhoan_Nhom_PhanQuyen (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NhomId INT NOT NULL,
    PhanQuyen TEXT
);

DELIMITER $$

-- iu: 0 list, 4 one account, 1 insert, 2 update (an empty MatKhau keeps the password), 3 delete.
CREATE PROCEDURE Web_S_TaiKhoan(IN iu VARCHAR(10), IN Id VARCHAR(20), IN TaiKhoan VARCHAR(100),
    IN MatKhau VARCHAR(64), IN TenHienThi VARCHAR(200), IN NhomId VARCHAR(20), IN HoSoNhanSuId VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        SELECT t.Id, t.TaiKhoan, t.TenHienThi, n.TenNhom, h.HoTen AS HoSoNhanSuTen
        FROM TaiKhoan t LEFT JOIN TaiKhoan_Nhom n ON n.Id = t.NhomId
            LEFT JOIN HR.HoSoNhanSu h ON h.Id = t.HoSoNhanSuId
        ORDER BY t.Id;
    ELSEIF iu = '4' THEN
        SELECT t.Id, t.TaiKhoan, t.TenHienThi, t.NhomId, t.HoSoNhanSuId FROM TaiKhoan t WHERE t.Id = Id;
    ELSEIF iu = '1' THEN
        INSERT INTO TaiKhoan (TaiKhoan, MatKhau, TenHienThi, NhomId, HoSoNhanSuId)
        VALUES (TaiKhoan, MatKhau, TenHienThi, NULLIF(NhomId, ''), NULLIF(HoSoNhanSuId, ''));
    ELSEIF iu = '2' THEN
        UPDATE TaiKhoan t SET t.TaiKhoan = TaiKhoan, t.TenHienThi = TenHienThi, t.NhomId = NULLIF(NhomId, ''),
            t.HoSoNhanSuId = NULLIF(HoSoNhanSuId, ''), t.MatKhau = IF(MatKhau = '', t.MatKhau, MatKhau)
        WHERE t.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE p FROM TaiKhoan_PhanQuyen p WHERE p.TaiKhoanId = Id;
        DELETE t FROM TaiKhoan t WHERE t.Id = Id;
    END IF;
END$$

CREATE PROCEDURE Web_S_TaiKhoan_Nhom(IN iu VARCHAR(10), IN Id VARCHAR(20), IN MaNhom VARCHAR(50),
    IN TenNhom VARCHAR(200), IN DienGiai VARCHAR(500), IN NhomCha VARCHAR(50), IN ThemTaiKhoan VARCHAR(10), IN ThuTu VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        SELECT n.Id, n.MaNhom, n.TenNhom, n.DienGiai, n.NhomCha, n.ThemTaiKhoan, n.ThuTu
        FROM TaiKhoan_Nhom n ORDER BY n.ThuTu, n.Id;
    END IF;
END$$

CREATE PROCEDURE Web_S_TaiKhoan_HoSoNhanSu(IN iu VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        SELECT h.Id AS HoSoNhanSuId, h.HoTen AS HoSoNhanSuTen, h.TenPhong AS HoSoNhanSuTenPhong
        FROM HR.HoSoNhanSu h ORDER BY h.HoTen;
    END IF;
END$$

-- iu 0, 1, 2: the permissions of an account (TaiKhoanId = the account's Id): read, insert, update;
-- iu 4, 5, 6: the same for a group (TaiKhoanId = the group's Id).
CREATE PROCEDURE Web_S_TaiKhoan_PhanQuyen(IN iu VARCHAR(10), IN Id VARCHAR(20), IN TaiKhoanId VARCHAR(20), IN PhanQuyen TEXT)
BEGIN
    IF iu = '0' THEN
        SELECT p.Id, p.TaiKhoanId, p.PhanQuyen FROM TaiKhoan_PhanQuyen p WHERE p.TaiKhoanId = TaiKhoanId ORDER BY p.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO TaiKhoan_PhanQuyen (TaiKhoanId, PhanQuyen) VALUES (TaiKhoanId, PhanQuyen);
    ELSEIF iu = '2' THEN
        UPDATE TaiKhoan_PhanQuyen p SET p.TaiKhoanId = TaiKhoanId, p.PhanQuyen = PhanQuyen WHERE p.Id = Id;
    ELSEIF iu = '4' THEN
        SELECT p.Id, p.NhomId AS TaiKhoanId, p.PhanQuyen FROM TaiKhoan_Nhom_PhanQuyen p WHERE p.NhomId = TaiKhoanId ORDER BY p.Id;
    ELSEIF iu = '5' THEN
        INSERT INTO TaiKhoan_Nhom_PhanQuyen (NhomId, PhanQuyen) VALUES (TaiKhoanId, PhanQuyen);
    ELSEIF iu = '6' THEN
        UPDATE TaiKhoan_Nhom_PhanQuyen p SET p.NhomId = TaiKhoanId, p.PhanQuyen = PhanQuyen WHERE p.Id = Id;
    END IF;
END$$

-- DoiThongTin: iu 1 reads the account (Id, staff code, account name, display name);
-- iu 2 changes the display name and, when pass (an MD5 text) is not empty, the password.
CREATE PROCEDURE WebThongTinNV(IN iu VARCHAR(10), IN wuid VARCHAR(20), IN pass VARCHAR(64), IN fullname VARCHAR(200))
BEGIN
    IF iu = '1' THEN
        SELECT t.Id, h.MaNhanVien, t.TaiKhoan, t.TenHienThi
        FROM TaiKhoan t LEFT JOIN HR.HoSoNhanSu h ON h.Id = t.HoSoNhanSuId WHERE t.Id = wuid;
    ELSEIF iu = '2' THEN
        UPDATE TaiKhoan t SET t.TenHienThi = fullname, t.MatKhau = IF(pass = '', t.MatKhau, pass) WHERE t.Id = wuid;
    END IF;
END$$

DELIMITER ;
