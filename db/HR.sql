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
