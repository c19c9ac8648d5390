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

-- Timekeeping, payroll and meals
-- KPI_NoiBai: each user's daily work counts (BCC.aspx sums them by month); DVAIPS: the cars asked for
-- (DVAIPS.aspx) with their reasons and officers; NhanVien_Luong: the monthly payslips that an employee
-- looks up (TraCuuLuong/Default.aspx) with the account, the ID card, the birthday (HR's NhanVien)
-- and the payslip's code.
CREATE TABLE IF NOT EXISTS KPI_NoiBai (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100),
    Ngay DATE,
    HX_MAWB_TaiLieu INT DEFAULT 0,
    HX_PCS_ChupAnh INT DEFAULT 0,
    HX_KG_CheckHang DECIMAL(18,2) DEFAULT 0,
    HX_KG_CayHang DECIMAL(18,2) DEFAULT 0,
    HX_Doc_GiaoDoc INT DEFAULT 0,
    HN_HAWB_TaiLieu INT DEFAULT 0,
    HN_SoKien_KhaiThac INT DEFAULT 0,
    HLG_MAWB_LamDoc INT DEFAULT 0,
    TK_AirLine_GiaoTKVCDL INT DEFAULT 0,
    MAWB_HangDG INT DEFAULT 0
);

CREATE TABLE IF NOT EXISTS DVAIPS_LyDo (
    Id INT PRIMARY KEY,
    Ten VARCHAR(200)
);

CREATE TABLE IF NOT EXISTS DVAIPS_CanBo (
    Id INT PRIMARY KEY,
    Ten VARCHAR(200)
);

CREATE TABLE IF NOT EXISTS DVAIPS (
    DVAIPSID INT AUTO_INCREMENT PRIMARY KEY,
    BKS VARCHAR(50),
    ThoiGianYeuCau DATETIME,
    ThoiGianXeDen DATETIME,
    LyDo INT,
    CanBo INT,
    GhiChu VARCHAR(500)
);

-- The reasons and officers that DVAIPS.aspx offers (the values of its ddlLyDo and ddlCanBo).
INSERT INTO DVAIPS_LyDo (Id, Ten) VALUES (1, 'Giao hàng'), (2, 'Nhận hàng'), (3, 'Khác');
INSERT INTO DVAIPS_CanBo (Id, Ten) VALUES (1, 'Cán bộ 1'), (2, 'Cán bộ 2'), (3, 'Cán bộ 3');

CREATE TABLE IF NOT EXISTS NhanVien_Luong (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Thang INT, Nam INT, NhanVienId INT, HoTen VARCHAR(200), MaBaoMat VARCHAR(50),
    ChucDanhQuyChuan VARCHAR(100), NgayCongChuan DECIMAL(18,2), CongThoiGian DECIMAL(18,2), CongDaoTao DECIMAL(18,2),
    CongHocViec DECIMAL(18,2), CongThuViec DECIMAL(18,2), LamViecNgayNghi DECIMAL(18,2), LamViecNgayLe DECIMAL(18,2),
    HoiHopCongTac DECIMAL(18,2), HocTap DECIMAL(18,2), NghiPhep DECIMAL(18,2), NghiBu DECIMAL(18,2), NghiLe DECIMAL(18,2),
    NghiViec_NgungViecHuongLuong100 DECIMAL(18,2), NghiKhongLuong DECIMAL(18,2), TongCongNgay DECIMAL(18,2),
    TongCongDem DECIMAL(18,2), TongCong DECIMAL(18,2), HeSoChatLuong DECIMAL(18,2), LuongDongBaoHiem DECIMAL(18,0),
    LuongThucTe DECIMAL(18,0), LuongThemGio DECIMAL(18,0), LuongKhac DECIMAL(18,0), PhuCap DECIMAL(18,0),
    TruyLinh DECIMAL(18,0), TruyThu DECIMAL(18,0), TongThuNhap DECIMAL(18,0), PhuCapAnCaChiTienMat DECIMAL(18,0),
    LuongChuyenKhoanLan1 DECIMAL(18,0), KhauTruBaoHiem DECIMAL(18,0), KhauTruThueTNCN DECIMAL(18,0),
    KhauTruDoanPhi DECIMAL(18,0), LuongConLaiDuocNhan DECIMAL(18,0), GhiChu VARCHAR(500), DaXem TINYINT DEFAULT 0,
    NgayTao DATETIME, NguoiTao VARCHAR(50), NgaySua DATETIME, NguoiSua VARCHAR(50)
);

DELIMITER $$

-- Each user's KPI in a month, for one department (TaiKhoan.Phong) or all when empty.
CREATE PROCEDURE WEB_S_KPI(IN iu VARCHAR(10), IN bophan VARCHAR(50), IN thang VARCHAR(10), IN nam VARCHAR(10))
BEGIN
    SELECT k.UserName, MAX(t.TenHienThi) AS HoTen, SUM(k.HX_MAWB_TaiLieu) AS HX_MAWB_TaiLieu, SUM(k.HX_PCS_ChupAnh) AS HX_PCS_ChupAnh,
           SUM(k.HX_KG_CheckHang) AS HX_KG_CheckHang, SUM(k.HX_KG_CayHang) AS HX_KG_CayHang, SUM(k.HX_Doc_GiaoDoc) AS HX_Doc_GiaoDoc,
           SUM(k.HN_HAWB_TaiLieu) AS HN_HAWB_TaiLieu, SUM(k.HN_SoKien_KhaiThac) AS HN_SoKien_KhaiThac,
           SUM(k.HLG_MAWB_LamDoc) AS HLG_MAWB_LamDoc, SUM(k.TK_AirLine_GiaoTKVCDL) AS TK_AirLine_GiaoTKVCDL,
           SUM(k.MAWB_HangDG) AS MAWB_HangDG
    FROM KPI_NoiBai k LEFT JOIN TaiKhoan t ON t.TaiKhoan = k.UserName
    WHERE MONTH(k.Ngay) = thang AND YEAR(k.Ngay) = nam AND (IFNULL(bophan, '') = '' OR t.Phong = bophan)
    GROUP BY k.UserName
    ORDER BY k.UserName;
END$$

-- Late arrivals (ChamCong's clockings with DiMuon set). iu: 0 those of a month, 4 those of a month at
-- one workplace (GetIOID), 5 the workplaces with late arrivals in a month, 2 a late arrival's reason,
-- details and approval (by the user CanBoChoPhep).
CREATE PROCEDURE Web_s_quanlychamcong_dimuon(IN iu VARCHAR(10), IN GetIOID VARCHAR(100), IN DiMuon VARCHAR(10),
    IN LyDoDiMuon VARCHAR(500), IN ChiTiet VARCHAR(1000), IN CanBoChoPhep VARCHAR(50), IN nam VARCHAR(10), IN thang VARCHAR(10))
BEGIN
    IF iu = '0' OR iu = '4' THEN
        SELECT c.ChamCongId, c.NgayGioChamCong, c.LyDoDiMuon, c.ChiTiet, t.TenHienThi AS CanBoChoPhep, c.NgayDuyet,
               nv.TenNhanVien, nv.BoPhan, nv.TenDiaDiem AS NoiLamViec
        FROM ChamCong.ChamCong c
        LEFT JOIN HR.NhanVien nv ON nv.NhanVienID = c.NhanVienId
        LEFT JOIN TaiKhoan t ON t.Id = c.CanBoChoPhep
        WHERE c.DiMuon IS NOT NULL AND MONTH(c.NgayGioChamCong) = thang AND YEAR(c.NgayGioChamCong) = nam
          AND (iu = '0' OR nv.TenDiaDiem = GetIOID)
        ORDER BY c.NgayGioChamCong;
    ELSEIF iu = '5' THEN
        SELECT DISTINCT nv.TenDiaDiem AS NoiLamViec
        FROM ChamCong.ChamCong c JOIN HR.NhanVien nv ON nv.NhanVienID = c.NhanVienId
        WHERE c.DiMuon IS NOT NULL AND MONTH(c.NgayGioChamCong) = thang AND YEAR(c.NgayGioChamCong) = nam
        ORDER BY nv.TenDiaDiem;
    ELSEIF iu = '2' THEN
        UPDATE ChamCong.ChamCong c SET c.DiMuon = DiMuon, c.LyDoDiMuon = LyDoDiMuon, c.ChiTiet = ChiTiet,
               c.CanBoChoPhep = CanBoChoPhep, c.NgayDuyet = NOW()
        WHERE c.ChamCongId = GetIOID;
    END IF;
END$$

-- The cars asked for: id, plate, asked for, arrived, reason, officer, waiting time, note, reason id,
-- officer id, and 1 where the car came later than asked.
CREATE PROCEDURE WebAIPSGetTg()
BEGIN
    SELECT d.DVAIPSID, d.BKS, DATE_FORMAT(d.ThoiGianYeuCau, '%d/%m/%Y %H:%i') AS ThoiGianYeuCau,
           DATE_FORMAT(d.ThoiGianXeDen, '%d/%m/%Y %H:%i') AS ThoiGianXeDen, l.Ten AS LyDo, b.Ten AS CanBo,
           TIME_FORMAT(TIMEDIFF(d.ThoiGianXeDen, d.ThoiGianYeuCau), '%H:%i') AS ThoiGianCho, d.GhiChu, d.LyDo AS LyDoId,
           d.CanBo AS CanBoId, CASE WHEN d.ThoiGianXeDen > d.ThoiGianYeuCau THEN 1 ELSE 0 END AS ToMau
    FROM DVAIPS d LEFT JOIN DVAIPS_LyDo l ON l.Id = d.LyDo LEFT JOIN DVAIPS_CanBo b ON b.Id = d.CanBo
    ORDER BY d.ThoiGianYeuCau DESC, d.DVAIPSID DESC;
END$$

-- loai: 1 add, 2 change, 3 delete (times come as yyyy/MM/dd HH:mm, empty when not known).
CREATE PROCEDURE WebDVAIPS(IN loai VARCHAR(10), IN dvaipsid VARCHAR(20), IN bks VARCHAR(50), IN thoigianyeucau VARCHAR(30),
    IN thoigianxeden VARCHAR(30), IN lydo VARCHAR(20), IN canbo VARCHAR(20), IN ghichu VARCHAR(500))
BEGIN
    IF loai = '1' THEN
        INSERT INTO DVAIPS (BKS, ThoiGianYeuCau, ThoiGianXeDen, LyDo, CanBo, GhiChu)
        VALUES (bks, NULLIF(thoigianyeucau, ''), NULLIF(thoigianxeden, ''), NULLIF(lydo, ''), NULLIF(canbo, ''), ghichu);
    ELSEIF loai = '2' THEN
        UPDATE DVAIPS d SET d.BKS = bks, d.ThoiGianYeuCau = NULLIF(thoigianyeucau, ''), d.ThoiGianXeDen = NULLIF(thoigianxeden, ''),
               d.LyDo = NULLIF(lydo, ''), d.CanBo = NULLIF(canbo, ''), d.GhiChu = ghichu
        WHERE d.DVAIPSID = dvaipsid;
    ELSEIF loai = '3' THEN
        DELETE FROM DVAIPS WHERE DVAIPS.DVAIPSID = dvaipsid;
    END IF;
END$$

-- An employee's latest payslip, given the account and its password, the ID card, the birthday and the
-- payslip's code.
CREATE PROCEDURE Web_s_nhanvien_luong_tracuu(IN taikhoan VARCHAR(100), IN matkhau VARCHAR(100), IN cmt VARCHAR(20),
    IN ngaysinh VARCHAR(30), IN mabaomat VARCHAR(50))
BEGIN
    SELECT l.Id, l.Thang, l.Nam, l.NhanVienId, l.HoTen, nv.TenNhanVien, l.ChucDanhQuyChuan, l.NgayCongChuan, l.CongThoiGian,
           l.CongDaoTao, l.CongHocViec, l.CongThuViec, l.LamViecNgayNghi, l.LamViecNgayLe, l.HoiHopCongTac, l.HocTap,
           l.NghiPhep, l.NghiBu, l.NghiLe, l.NghiViec_NgungViecHuongLuong100, l.NghiKhongLuong, l.TongCongNgay, l.TongCongDem,
           l.TongCong, l.HeSoChatLuong, l.LuongDongBaoHiem, l.LuongThucTe, l.LuongThemGio, l.LuongKhac, l.PhuCap, l.TruyLinh,
           l.TruyThu, l.TongThuNhap, l.PhuCapAnCaChiTienMat, l.LuongChuyenKhoanLan1, l.KhauTruBaoHiem, l.KhauTruThueTNCN,
           l.KhauTruDoanPhi, l.LuongConLaiDuocNhan, l.GhiChu, l.DaXem, l.NgayTao, l.NguoiTao, l.NgaySua, l.NguoiSua
    FROM NhanVien_Luong l
    JOIN TaiKhoan t ON t.HoSoNhanSuId = l.NhanVienId
    JOIN HR.NhanVien nv ON nv.NhanVienID = l.NhanVienId
    WHERE t.TaiKhoan = taikhoan AND t.MatKhau = MD5(matkhau) AND nv.CMT = cmt AND nv.NgaySinh = ngaysinh
      AND l.MaBaoMat = mabaomat
    ORDER BY l.Nam DESC, l.Thang DESC
    LIMIT 1;
END$$

DELIMITER ;
