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
