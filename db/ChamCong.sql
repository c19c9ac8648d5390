-- ChamCong: a database named in src/Web.config's connection strings. MariaDB's SQL; scripts/lib.sh
-- loads it into the database of this name.

-- Accounts, permissions and small shared pages
-- One row per employee and working day (NVID = HR.HoSoNhanSu.Id): times in and out, the state
-- ('Working' while at work) and the place; LichLamViec holds each employee's start time, after
-- which an arrival counts as late. UC/TrangThai.ascx reads CCStatus, QuanLyLichLamViec.aspx reads
-- Web_QuanLyLichLamViec.
CREATE TABLE IF NOT EXISTS TrangThaiNhanVien (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NVID INT NOT NULL,
    Ngay DATE NOT NULL,
    GioVao TIME,
    GioRa TIME,
    MayVao VARCHAR(100),
    MayRa VARCHAR(100),
    TrangThai VARCHAR(50),
    GhiChu VARCHAR(500),
    DiaDiem VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS LichLamViec (
    NVID INT PRIMARY KEY,
    GioBatDau TIME NOT NULL
);

DELIMITER $$

-- Each employee's days, latest first (read by position: [1] NVID, [10] TrangThai, [12] DiaDiem).
CREATE PROCEDURE CCStatus()
BEGIN
    SELECT s.Id, s.NVID, h.MaNhanVien, h.HoTen, h.TenPhong, s.Ngay, s.GioVao, s.GioRa, s.MayVao, s.MayRa,
           s.TrangThai, s.GhiChu, s.DiaDiem
    FROM TrangThaiNhanVien s LEFT JOIN HR.HoSoNhanSu h ON h.Id = s.NVID
    ORDER BY s.NVID, s.Ngay DESC, s.Id DESC;
END$$

-- Late arrivals in a year (nam), a month (thang; 13 = the whole year) and a day (ngay; 0 or none =
-- the whole period): the late days, the count per employee, the days worked per employee.
CREATE PROCEDURE Web_QuanLyLichLamViec(IN iu VARCHAR(10), IN thang VARCHAR(10), IN nam VARCHAR(10), IN ngay VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        SELECT s.NVID, DATE_FORMAT(s.Ngay, '%d/%m/%Y') AS Ngay, TIME_FORMAT(s.GioVao, '%H:%i') AS Gio, MONTH(s.Ngay) AS Thang
        FROM TrangThaiNhanVien s JOIN LichLamViec l ON l.NVID = s.NVID
        WHERE YEAR(s.Ngay) = nam AND (thang = '13' OR MONTH(s.Ngay) = thang)
            AND (IFNULL(ngay, '0') IN ('0', '') OR DAY(s.Ngay) = ngay) AND s.GioVao > l.GioBatDau
        ORDER BY s.NVID, s.Ngay;
        SELECT s.NVID, MAX(h.HoTen) AS TenNhanVien, COUNT(*) AS SoLan, MAX(h.TenPhong) AS BoPhan, MAX(s.DiaDiem) AS NoiLamViec
        FROM TrangThaiNhanVien s JOIN LichLamViec l ON l.NVID = s.NVID LEFT JOIN HR.HoSoNhanSu h ON h.Id = s.NVID
        WHERE YEAR(s.Ngay) = nam AND (thang = '13' OR MONTH(s.Ngay) = thang)
            AND (IFNULL(ngay, '0') IN ('0', '') OR DAY(s.Ngay) = ngay) AND s.GioVao > l.GioBatDau
        GROUP BY s.NVID ORDER BY SoLan DESC, s.NVID;
        SELECT s.NVID, COUNT(DISTINCT s.Ngay) AS TongNgay
        FROM TrangThaiNhanVien s
        WHERE YEAR(s.Ngay) = nam AND (thang = '13' OR MONTH(s.Ngay) = thang)
            AND (IFNULL(ngay, '0') IN ('0', '') OR DAY(s.Ngay) = ngay) AND s.GioVao IS NOT NULL
        GROUP BY s.NVID ORDER BY s.NVID;
    END IF;
END$$

DELIMITER ;

-- Timekeeping, payroll and meals
-- ChamCong: one row a clocking (LoaiChamCong 0 in, 1 out); DiMuon is set on a late arrival
-- (ChamCong/DiMuon.aspx keeps its reason and approval); ChamCong_Log: the changes made by hand
-- (BCC.aspx); ChamCongKhac: the other kinds of attendance. The employees are HR's NhanVien.
CREATE TABLE IF NOT EXISTS ChamCong (
    ChamCongId INT AUTO_INCREMENT PRIMARY KEY,
    NhanVienId INT NOT NULL,
    NgayGioChamCong DATETIME NOT NULL,
    LoaiChamCong TINYINT NOT NULL,
    GhiChu VARCHAR(500),
    DiMuon VARCHAR(10),
    LyDoDiMuon VARCHAR(500),
    ChiTiet VARCHAR(1000),
    CanBoChoPhep VARCHAR(50),
    NgayDuyet DATETIME,
    KEY (NhanVienId, NgayGioChamCong)
);

CREATE TABLE IF NOT EXISTS ChamCong_Log (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NguoiTaoSua VARCHAR(50),
    NgayTaoSua DATETIME,
    NhanVienId INT,
    ChamCongId INT,
    LoaiChamCongCu TINYINT,
    LoaiChamCong TINYINT,
    NgayGioChamCongCu DATETIME,
    NgayGioChamCong DATETIME,
    NoiDung VARCHAR(50),
    LyDo VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS ChamCongKhac (
    CCKID INT AUTO_INCREMENT PRIMARY KEY,
    CCK VARCHAR(100)
);

DELIMITER $$

-- Each employee with the last clocking.
CREATE PROCEDURE Cc_trangthai(IN iu VARCHAR(10))
BEGIN
    SELECT nv.NhanVienID, nv.TenNhanVien, nv.SDT, DATE_FORMAT(nv.NgaySinh, '%d/%m/%Y') AS NgaySinh, nv.TenChucDanh,
           nv.TenDiaDiem, nv.BoPhan, nv.NgayNghiViec, c.LoaiChamCong AS LoaiChamCongCuoi, c.NgayGioChamCong AS NgayGioChamCongCuoi
    FROM HR.NhanVien nv
    LEFT JOIN ChamCong c ON c.ChamCongId = (SELECT c2.ChamCongId FROM ChamCong c2 WHERE c2.NhanVienId = nv.NhanVienID
                                            ORDER BY c2.NgayGioChamCong DESC LIMIT 1)
    ORDER BY nv.NhanVienID;
END$$

-- iu: 0 an employee's clockings in a month and the changes made to them, 1 add, 2 change, 3 delete
-- (each written to ChamCong_Log), 4 one clocking, 5 everyone's clockings of a month (with the day
-- either side), 6 the clockings of a day (or the one clocking of chamcongid).
CREATE PROCEDURE Cc_chitietcong(IN iu VARCHAR(10), IN thang VARCHAR(10), IN nam VARCHAR(10), IN nvid VARCHAR(20),
    IN chamcongid VARCHAR(20), IN loaichamcong VARCHAR(10), IN ngaygiochamcong VARCHAR(30), IN nguoitaosua VARCHAR(50),
    IN noidung VARCHAR(50), IN lydo VARCHAR(500))
BEGIN
    IF iu = '0' THEN
        SELECT c.ChamCongId, c.NhanVienId, c.NgayGioChamCong, c.LoaiChamCong FROM ChamCong c
        WHERE c.NhanVienId = nvid AND MONTH(c.NgayGioChamCong) = thang AND YEAR(c.NgayGioChamCong) = nam
        ORDER BY c.NgayGioChamCong;
        SELECT l.Id, l.NguoiTaoSua, t.TenHienThi AS TenNguoiTaoSua, l.NgayTaoSua, l.NhanVienId, l.LoaiChamCongCu, l.LoaiChamCong,
               l.NgayGioChamCongCu, l.NgayGioChamCong, l.NoiDung, l.LyDo
        FROM ChamCong_Log l LEFT JOIN CARGO.TaiKhoan t ON t.Id = l.NguoiTaoSua
        WHERE l.NhanVienId = nvid
          AND ((MONTH(l.NgayGioChamCong) = thang AND YEAR(l.NgayGioChamCong) = nam)
            OR (MONTH(l.NgayGioChamCongCu) = thang AND YEAR(l.NgayGioChamCongCu) = nam))
        ORDER BY l.NgayTaoSua, l.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO ChamCong (NhanVienId, NgayGioChamCong, LoaiChamCong) VALUES (nvid, ngaygiochamcong, loaichamcong);
        INSERT INTO ChamCong_Log (NguoiTaoSua, NgayTaoSua, NhanVienId, ChamCongId, LoaiChamCong, NgayGioChamCong, NoiDung, LyDo)
        VALUES (nguoitaosua, NOW(), nvid, LAST_INSERT_ID(), loaichamcong, ngaygiochamcong, noidung, lydo);
    ELSEIF iu = '2' THEN
        INSERT INTO ChamCong_Log (NguoiTaoSua, NgayTaoSua, NhanVienId, ChamCongId, LoaiChamCongCu, LoaiChamCong,
                                  NgayGioChamCongCu, NgayGioChamCong, NoiDung, LyDo)
        SELECT nguoitaosua, NOW(), c.NhanVienId, c.ChamCongId, c.LoaiChamCong, loaichamcong, c.NgayGioChamCong, ngaygiochamcong,
               noidung, lydo
        FROM ChamCong c WHERE c.ChamCongId = chamcongid;
        UPDATE ChamCong c SET c.LoaiChamCong = loaichamcong, c.NgayGioChamCong = ngaygiochamcong WHERE c.ChamCongId = chamcongid;
    ELSEIF iu = '3' THEN
        INSERT INTO ChamCong_Log (NguoiTaoSua, NgayTaoSua, NhanVienId, ChamCongId, LoaiChamCongCu, NgayGioChamCongCu, NoiDung, LyDo)
        SELECT nguoitaosua, NOW(), c.NhanVienId, c.ChamCongId, c.LoaiChamCong, c.NgayGioChamCong, noidung, lydo
        FROM ChamCong c WHERE c.ChamCongId = chamcongid;
        DELETE FROM ChamCong WHERE ChamCong.ChamCongId = chamcongid;
    ELSEIF iu = '4' THEN
        SELECT c.ChamCongId, c.NhanVienId, c.NgayGioChamCong, c.LoaiChamCong FROM ChamCong c WHERE c.ChamCongId = chamcongid;
    ELSEIF iu = '5' THEN
        SELECT c.ChamCongId, c.NhanVienId, c.NgayGioChamCong, c.LoaiChamCong, nv.TenNhanVien, nv.SAP_MaNhanVien, nv.BoPhan, nv.BoPhan2
        FROM ChamCong c JOIN HR.NhanVien nv ON nv.NhanVienID = c.NhanVienId
        WHERE c.NgayGioChamCong >= STR_TO_DATE(CONCAT(nam, '-', thang, '-1'), '%Y-%m-%d') - INTERVAL 1 DAY
          AND c.NgayGioChamCong < STR_TO_DATE(CONCAT(nam, '-', thang, '-1'), '%Y-%m-%d') + INTERVAL 1 MONTH + INTERVAL 1 DAY
        ORDER BY c.NhanVienId, c.NgayGioChamCong;
    ELSEIF iu = '6' THEN
        SELECT c.ChamCongId AS Id, c.NhanVienId, c.NgayGioChamCong, c.LoaiChamCong, nv.TenNhanVien, nv.TenChucDanh,
               nv.BoPhan AS PhongBan, nv.TenDiaDiem, c.GhiChu
        FROM ChamCong c LEFT JOIN HR.NhanVien nv ON nv.NhanVienID = c.NhanVienId
        WHERE DATE(c.NgayGioChamCong) = DATE(ngaygiochamcong) OR c.ChamCongId = chamcongid
        ORDER BY c.NgayGioChamCong DESC;
    END IF;
END$$

-- An employee's clockings in a month (NhanVien.aspx, BCCwU.aspx.cs): id, employee, name, time, day,
-- hour, in/out, and 22:00 of the night that an out clocking ends (none for a day's work).
CREATE PROCEDURE CCwU(IN thang VARCHAR(10), IN nam VARCHAR(10), IN nvid VARCHAR(20))
BEGIN
    SELECT c.ChamCongId AS GetIOID, c.NhanVienId, nv.TenNhanVien, c.NgayGioChamCong AS NgayGio,
           DATE_FORMAT(c.NgayGioChamCong, '%d/%m/%Y') AS Ngay, DATE_FORMAT(c.NgayGioChamCong, '%H:%i') AS Gio,
           c.LoaiChamCong AS IO,
           CASE WHEN TIME(c.NgayGioChamCong) >= '22:00:00' THEN DATE(c.NgayGioChamCong) + INTERVAL 22 HOUR
                WHEN TIME(c.NgayGioChamCong) < '12:00:00' THEN DATE(c.NgayGioChamCong) - INTERVAL 2 HOUR END AS MocDem
    FROM ChamCong c LEFT JOIN HR.NhanVien nv ON nv.NhanVienID = c.NhanVienId
    WHERE c.NhanVienId = nvid AND MONTH(c.NgayGioChamCong) = thang AND YEAR(c.NgayGioChamCong) = nam
    ORDER BY c.NgayGioChamCong;
END$$

CREATE PROCEDURE CCInsert(IN uen VARCHAR(20), IN iom VARCHAR(10), IN `date` VARCHAR(30))
BEGIN
    INSERT INTO ChamCong (NhanVienId, NgayGioChamCong, LoaiChamCong) VALUES (uen, `date`, iom);
END$$

CREATE PROCEDURE CCUpdate(IN getioid VARCHAR(20), IN io VARCHAR(10))
BEGIN
    UPDATE ChamCong c SET c.LoaiChamCong = io WHERE c.ChamCongId = getioid;
END$$

CREATE PROCEDURE CCDelete(IN getioid VARCHAR(20))
BEGIN
    DELETE FROM ChamCong WHERE ChamCong.ChamCongId = getioid;
END$$

CREATE PROCEDURE Web_ChamCongKhac()
BEGIN
    SELECT k.CCKID, k.CCK FROM ChamCongKhac k ORDER BY k.CCKID;
END$$

-- A month's shifts by employee: each in with the next clocking when that is an out (a night shift ends
-- the next day), hours by day (06:00-22:00) and by night; then the clockings without their pair (an in
-- without an out, or the other way round).
CREATE PROCEDURE CC_BangChamCong(IN nam VARCHAR(10), IN thang VARCHAR(10))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmpNgayCong;
    CREATE TEMPORARY TABLE tmpNgayCong AS
    SELECT g.NhanVienId, g.Ngay, g.Vao, g.Ra,
           CASE WHEN g.Vao IS NOT NULL AND g.Ra > g.Vao THEN
               (GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(g.Vao, g.Ngay + INTERVAL 22 HOUR), g.Ra))
                + GREATEST(0, TIMESTAMPDIFF(MINUTE, g.Vao, LEAST(g.Ra, g.Ngay + INTERVAL 6 HOUR)))) / 60 END AS Dem,
           CASE WHEN g.Vao IS NOT NULL AND g.Ra > g.Vao THEN TIMESTAMPDIFF(MINUTE, g.Vao, g.Ra) / 60 END AS Tong
    FROM (SELECT c.NhanVienId, DATE(c.NgayGioChamCong) AS Ngay,
                 CASE WHEN c.LoaiChamCong = 0 THEN c.NgayGioChamCong END AS Vao,
                 CASE WHEN c.LoaiChamCong = 1 THEN c.NgayGioChamCong WHEN c.LoaiSau = 1 THEN c.Sau END AS Ra
          FROM (SELECT c.*, LAG(c.LoaiChamCong) OVER w AS LoaiTruoc, LEAD(c.LoaiChamCong) OVER w AS LoaiSau,
                       LEAD(c.NgayGioChamCong) OVER w AS Sau
                FROM ChamCong c WINDOW w AS (PARTITION BY c.NhanVienId ORDER BY c.NgayGioChamCong)) c
          WHERE (c.LoaiChamCong = 0 OR NOT c.LoaiTruoc <=> 0)
            AND MONTH(c.NgayGioChamCong) = thang AND YEAR(c.NgayGioChamCong) = nam) g;

    SELECT t.NhanVienId AS nvid, nv.TenNhanVien AS tennv, DATE_FORMAT(t.Ngay, '%d/%m/%Y') AS ngay,
           DATE_FORMAT(t.Vao, '%H:%i') AS vao, DATE_FORMAT(t.Ra, '%H:%i') AS ra,
           ROUND(t.Tong - t.Dem, 2) AS cangay, ROUND(t.Dem, 2) AS cadem, nv.BoPhan AS bophan, nv.TenDiaDiem AS noilamviec
    FROM tmpNgayCong t LEFT JOIN HR.NhanVien nv ON nv.NhanVienID = t.NhanVienId
    ORDER BY t.NhanVienId, IFNULL(t.Vao, t.Ra);

    SELECT t.NhanVienId AS nvid, nv.TenNhanVien AS tennv, DATE_FORMAT(t.Ngay, '%d/%m/%Y') AS ngaychamsai,
           DATE_FORMAT(t.Vao, '%H:%i') AS cangay, DATE_FORMAT(t.Ra, '%H:%i') AS cadem,
           CASE WHEN t.Vao IS NULL THEN 'Không giờ đến' WHEN t.Ra IS NULL THEN 'Không giờ về' ELSE 'Giờ về trước giờ đến' END AS lydo,
           nam AS nam, thang AS thang
    FROM tmpNgayCong t LEFT JOIN HR.NhanVien nv ON nv.NhanVienID = t.NhanVienId
    WHERE t.Tong IS NULL
    ORDER BY t.NhanVienId, IFNULL(t.Vao, t.Ra);
    DROP TEMPORARY TABLE tmpNgayCong;
END$$

-- The clockings of a month that repeat the kind of the clocking before them (two ins or two outs).
CREATE PROCEDURE Ccbangchamcongloi(IN iu VARCHAR(10), IN thang VARCHAR(10), IN nam VARCHAR(10))
BEGIN
    SELECT x.ChamCongId, x.NhanVienId, x.LoaiChamCong, x.NgayGioChamCong, nv.TenNhanVien
    FROM (SELECT c.ChamCongId, c.NhanVienId, c.LoaiChamCong, c.NgayGioChamCong,
                 LAG(c.LoaiChamCong) OVER (PARTITION BY c.NhanVienId ORDER BY c.NgayGioChamCong) AS LoaiTruoc
          FROM ChamCong c) x
    LEFT JOIN HR.NhanVien nv ON nv.NhanVienID = x.NhanVienId
    WHERE x.LoaiChamCong = x.LoaiTruoc AND MONTH(x.NgayGioChamCong) = thang AND YEAR(x.NgayGioChamCong) = nam
    ORDER BY x.NhanVienId, x.NgayGioChamCong;
END$$

DELIMITER ;
