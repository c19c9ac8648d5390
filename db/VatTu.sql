-- VatTu: a database named in src/Web.config's connection strings. MariaDB's SQL; scripts/lib.sh
-- loads it into the database of this name.

-- Supplies: the list, stock movements, requests and what was handed out

CREATE TABLE VatTu (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MaVatTu VARCHAR(50), TenVatTu VARCHAR(300), Anh VARCHAR(300), DonViTinh VARCHAR(50), TrongLuong VARCHAR(50),
    KichThuoc VARCHAR(100), SoLuong INT DEFAULT 0, ThongSoKhac VARCHAR(500), ThuocVatTu VARCHAR(200),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- LoaiXuatNhapTon: 'Nhap' for goods received, 'Xuat' for goods handed out on a request line.
CREATE TABLE NhapXuatTon (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    ChiTietCapPhatId INT, VatTuId INT, SoLuong INT DEFAULT 0, LoaiXuatNhapTon VARCHAR(20), NgayXuatNhapTon DATETIME,
    NguoiXuatNhapTon VARCHAR(50), HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(),
    NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE DeNghiCapPhat (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    HoTen VARCHAR(200), DonViBoPhan VARCHAR(200), LoaiCapPhat VARCHAR(100), NgayDeNghi DATETIME, NguoiDeNghi VARCHAR(50),
    TruongBoPhan VARCHAR(50), TruongBoPhanXacNhan VARCHAR(10) DEFAULT '0', DaCapVatTu VARCHAR(10) DEFAULT '0',
    NguoiCapVatTu VARCHAR(50), HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(),
    NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE DeNghiCapPhatChiTiet (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    DeNghiCapPhatId INT, VatTuId INT, SoLuongYeuCau INT DEFAULT 0, SoLuongThucTe INT DEFAULT 0, GhiChu VARCHAR(500),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE VIEW VatTuTon AS
SELECT v.Id, v.SoLuong
    + IFNULL((SELECT SUM(n.SoLuong) FROM NhapXuatTon n WHERE n.VatTuId = v.Id AND n.HienThi = '1' AND n.LoaiXuatNhapTon = 'Nhap'), 0)
    - IFNULL((SELECT SUM(n.SoLuong) FROM NhapXuatTon n WHERE n.VatTuId = v.Id AND n.HienThi = '1' AND n.LoaiXuatNhapTon = 'Xuat'), 0) AS SoLuongTon
FROM VatTu v;

DELIMITER $$

CREATE PROCEDURE Web_S_QuanLyVatTu(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MaVatTu VARCHAR(50), IN TenVatTu VARCHAR(300),
    IN Anh VARCHAR(300), IN DonViTinh VARCHAR(50), IN TrongLuong VARCHAR(50), IN KichThuoc VARCHAR(100), IN SoLuong VARCHAR(50),
    IN ThongSoKhac VARCHAR(500), IN ThuocVatTu VARCHAR(200), IN HienThi VARCHAR(10), IN NgayTaoSua VARCHAR(50), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT v.*, t.SoLuongTon FROM VatTu v JOIN VatTuTon t ON t.Id = v.Id WHERE v.HienThi = '1' ORDER BY v.MaVatTu;
    WHEN '4' THEN
        SELECT v.* FROM VatTu v WHERE v.Id = Id;
    WHEN '1' THEN
        INSERT INTO VatTu (MaVatTu, TenVatTu, Anh, DonViTinh, TrongLuong, KichThuoc, SoLuong, ThongSoKhac, ThuocVatTu, NguoiTao)
        VALUES (MaVatTu, TenVatTu, Anh, DonViTinh, TrongLuong, KichThuoc, IFNULL(NULLIF(SoLuong, ''), 0), ThongSoKhac, ThuocVatTu, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE VatTu v SET v.MaVatTu = MaVatTu, v.TenVatTu = TenVatTu, v.DonViTinh = DonViTinh, v.TrongLuong = TrongLuong,
            v.KichThuoc = KichThuoc, v.SoLuong = IFNULL(NULLIF(SoLuong, ''), 0), v.ThongSoKhac = ThongSoKhac,
            v.NguoiSua = NguoiTaoSua, v.NgaySua = NOW()
        WHERE v.Id = Id;
    WHEN '3' THEN
        UPDATE VatTu v SET v.HienThi = '0', v.NguoiSua = NguoiTaoSua, v.NgaySua = NOW() WHERE v.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_NhapXuatTon(IN iu VARCHAR(10), IN Id VARCHAR(50), IN ChiTietCapPhatId VARCHAR(50), IN VatTuId VARCHAR(50),
    IN SoLuong VARCHAR(50), IN LoaiXuatNhapTon VARCHAR(20), IN NgayXuatNhapTon VARCHAR(50), IN NguoiXuatNhapTon VARCHAR(50),
    IN HienThi VARCHAR(10), IN NgayTaoSua VARCHAR(50), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN -- every movement
        SELECT n.Id, n.VatTuId, n.SoLuong, n.LoaiXuatNhapTon, v.TenVatTu, v.DonViTinh, n.NgayXuatNhapTon, a.TenHienThi AS FullName2
        FROM NhapXuatTon n JOIN VatTu v ON v.Id = n.VatTuId LEFT JOIN cargo.TaiKhoan a ON a.Id = n.NguoiTao
        WHERE n.HienThi = '1' ORDER BY n.NgayXuatNhapTon DESC, n.Id DESC;
    WHEN '1' THEN -- goods received
        INSERT INTO NhapXuatTon (VatTuId, SoLuong, LoaiXuatNhapTon, NgayXuatNhapTon, NguoiXuatNhapTon, NguoiTao)
        VALUES (VatTuId, IFNULL(NULLIF(SoLuong, ''), 0), 'Nhap', IFNULL(NULLIF(NgayXuatNhapTon, ''), NOW()), NguoiTaoSua, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE NhapXuatTon n SET n.SoLuong = IFNULL(NULLIF(SoLuong, ''), 0), n.NgayXuatNhapTon = IFNULL(NULLIF(NgayXuatNhapTon, ''), n.NgayXuatNhapTon),
            n.NguoiSua = NguoiTaoSua, n.NgaySua = NOW()
        WHERE n.Id = Id;
    WHEN '3' THEN -- the supplies to choose from
        SELECT v.Id, v.TenVatTu, v.DonViTinh, v.MaVatTu FROM VatTu v WHERE v.HienThi = '1' ORDER BY v.TenVatTu;
    WHEN '4' THEN
        UPDATE NhapXuatTon n SET n.HienThi = '0', n.NguoiSua = NguoiTaoSua, n.NgaySua = NOW() WHERE n.Id = Id;
    WHEN '5' THEN
        SELECT n.Id, n.VatTuId, n.SoLuong, n.LoaiXuatNhapTon, n.NgayXuatNhapTon, v.TenVatTu, v.DonViTinh
        FROM NhapXuatTon n JOIN VatTu v ON v.Id = n.VatTuId WHERE n.Id = Id;
    WHEN '6' THEN -- the stock of one supply
        SELECT t.SoLuongTon FROM VatTuTon t WHERE t.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_DeNghiCapPhat(IN iu VARCHAR(10), IN Id VARCHAR(50), IN HoTen VARCHAR(200), IN DonViBoPhan VARCHAR(200),
    IN LoaiCapPhat VARCHAR(100), IN NgayDeNghi VARCHAR(50), IN NguoiDeNghi VARCHAR(50), IN TruongBoPhan VARCHAR(50),
    IN TruongBoPhanXacNhan VARCHAR(10), IN DaCapVatTu VARCHAR(10), IN NguoiCapVatTu VARCHAR(50), IN HienThi VARCHAR(10),
    IN NgayTaoSua VARCHAR(50), IN NguoiTaoSua VARCHAR(50))
BEGIN
    DECLARE newId INT;
    CASE iu
    WHEN '0' THEN -- every request
        SELECT d.Id, d.HoTen, d.DonViBoPhan, d.LoaiCapPhat, d.NgayDeNghi, d.NguoiDeNghi, t.TenHienThi AS TruongBoPhan,
               d.TruongBoPhanXacNhan, d.DaCapVatTu, c.TenHienThi AS NguoiCapVatTu, n.TenHienThi AS FullName2
        FROM DeNghiCapPhat d LEFT JOIN cargo.TaiKhoan t ON t.Id = d.TruongBoPhan
        LEFT JOIN cargo.TaiKhoan c ON c.Id = d.NguoiCapVatTu LEFT JOIN cargo.TaiKhoan n ON n.Id = d.NguoiTao
        WHERE d.HienThi = '1' ORDER BY d.Id DESC;
    WHEN '1' THEN -- a new request; then the request and the supplies to choose from
        INSERT INTO DeNghiCapPhat (HoTen, DonViBoPhan, LoaiCapPhat, NgayDeNghi, NguoiDeNghi, TruongBoPhan, TruongBoPhanXacNhan,
            DaCapVatTu, NguoiCapVatTu, NguoiTao)
        VALUES (HoTen, DonViBoPhan, LoaiCapPhat, IFNULL(NULLIF(NgayDeNghi, ''), NOW()), NguoiDeNghi, TruongBoPhan,
            IFNULL(NULLIF(TruongBoPhanXacNhan, ''), '0'), IFNULL(NULLIF(DaCapVatTu, ''), '0'), NguoiCapVatTu, NguoiTaoSua);
        SET newId = LAST_INSERT_ID();
        SELECT d.Id, d.HoTen, d.DonViBoPhan, d.LoaiCapPhat, d.NgayDeNghi, d.NguoiDeNghi, t.TenHienThi AS TruongBoPhan,
               d.TruongBoPhanXacNhan, d.DaCapVatTu, c.TenHienThi AS NguoiCapVatTu, d.Id AS IdInsert, d.TruongBoPhan AS TruongBoPhanId,
               d.NguoiCapVatTu AS NguoiCapVatTu_
        FROM DeNghiCapPhat d LEFT JOIN cargo.TaiKhoan t ON t.Id = d.TruongBoPhan LEFT JOIN cargo.TaiKhoan c ON c.Id = d.NguoiCapVatTu
        WHERE d.Id = newId;
        SELECT v.Id, v.TenVatTu, v.DonViTinh, v.MaVatTu FROM VatTu v WHERE v.HienThi = '1' ORDER BY v.TenVatTu;
    WHEN '2' THEN -- the head of department confirms
        UPDATE DeNghiCapPhat d SET d.TruongBoPhanXacNhan = '1', d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW() WHERE d.Id = Id;
    WHEN '4' THEN -- a request's lines, the supplies to choose from, the request
        SELECT d.Id, d.HoTen, d.DonViBoPhan, d.LoaiCapPhat, d.NgayDeNghi, t.TenHienThi AS TruongBoPhan, d.DaCapVatTu,
               ct.SoLuongThucTe, ct.SoLuongYeuCau, ct.GhiChu, v.TenVatTu, v.DonViTinh, v.TrongLuong, v.KichThuoc,
               d.TruongBoPhanXacNhan, d.NguoiTao, v.Id AS IdVatTu, d.TruongBoPhan AS IdTruongBoPhan, s.SoLuongTon AS TonKho,
               ct.Id AS IdChiTiet
        FROM DeNghiCapPhat d JOIN DeNghiCapPhatChiTiet ct ON ct.DeNghiCapPhatId = d.Id AND ct.HienThi = '1'
        JOIN VatTu v ON v.Id = ct.VatTuId JOIN VatTuTon s ON s.Id = v.Id LEFT JOIN cargo.TaiKhoan t ON t.Id = d.TruongBoPhan
        WHERE d.Id = Id ORDER BY ct.Id;
        SELECT v.Id, v.TenVatTu, v.DonViTinh, v.MaVatTu FROM VatTu v WHERE v.HienThi = '1' ORDER BY v.TenVatTu;
        SELECT d.Id, d.HoTen, d.DonViBoPhan, d.LoaiCapPhat, d.NgayDeNghi, d.NguoiCapVatTu AS NguoiCapVatTu_, n.TenHienThi AS FullName2,
               t.TenHienThi AS TruongBoPhan, c.TenHienThi AS NguoiCapVatTu, d.NguoiTao, d.TruongBoPhanXacNhan, d.DaCapVatTu
        FROM DeNghiCapPhat d LEFT JOIN cargo.TaiKhoan t ON t.Id = d.TruongBoPhan
        LEFT JOIN cargo.TaiKhoan c ON c.Id = d.NguoiCapVatTu LEFT JOIN cargo.TaiKhoan n ON n.Id = d.NguoiTao
        WHERE d.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_DeNghiCapPhatChiTiet(IN iu VARCHAR(10), IN Id VARCHAR(50), IN DeNghiCapPhatId VARCHAR(50),
    IN VatTuId VARCHAR(50), IN SoLuongYeuCau VARCHAR(50), IN SoLuongThucTe VARCHAR(50), IN GhiChu VARCHAR(500),
    IN HienThi VARCHAR(10), IN NgayTaoSua VARCHAR(50), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '1' THEN -- a line of a request
        INSERT INTO DeNghiCapPhatChiTiet (DeNghiCapPhatId, VatTuId, SoLuongYeuCau, SoLuongThucTe, GhiChu, NguoiTao)
        VALUES (DeNghiCapPhatId, VatTuId, IFNULL(NULLIF(SoLuongYeuCau, ''), 0), IFNULL(NULLIF(SoLuongThucTe, ''), 0), GhiChu, NguoiTaoSua);
    WHEN '2' THEN -- supplies handed out on a line: the quantity given leaves the stock
        UPDATE DeNghiCapPhatChiTiet c SET c.SoLuongThucTe = IFNULL(NULLIF(SoLuongThucTe, ''), 0), c.GhiChu = GhiChu,
            c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
        DELETE FROM NhapXuatTon WHERE NhapXuatTon.ChiTietCapPhatId = Id;
        INSERT INTO NhapXuatTon (ChiTietCapPhatId, VatTuId, SoLuong, LoaiXuatNhapTon, NgayXuatNhapTon, NguoiXuatNhapTon, NguoiTao)
        SELECT c.Id, c.VatTuId, c.SoLuongThucTe, 'Xuat', IFNULL(NULLIF(NgayTaoSua, ''), NOW()), NguoiTaoSua, NguoiTaoSua
        FROM DeNghiCapPhatChiTiet c WHERE c.Id = Id;
        UPDATE DeNghiCapPhat d JOIN DeNghiCapPhatChiTiet c ON c.DeNghiCapPhatId = d.Id
        SET d.DaCapVatTu = '1', d.NguoiCapVatTu = NguoiTaoSua WHERE c.Id = Id;
    WHEN '3' THEN -- a line changed before handing out
        UPDATE DeNghiCapPhatChiTiet c SET c.VatTuId = VatTuId, c.SoLuongYeuCau = IFNULL(NULLIF(SoLuongYeuCau, ''), 0),
            c.GhiChu = GhiChu, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

DELIMITER ;
