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

-- Distribution and trucking

CREATE TABLE Distribution_Customers (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    CustomerCode VARCHAR(50), CustomerName VARCHAR(300), HouseNo VARCHAR(100), Street VARCHAR(200),
    Disrict VARCHAR(200), Address VARCHAR(500), GroupCustomer VARCHAR(100), Remark VARCHAR(500),
    Route VARCHAR(100), City VARCHAR(100), Vung VARCHAR(100), ThanhPhoTinh VARCHAR(100),
    QuanHuyen VARCHAR(100), QuocLo VARCHAR(100), CachDC VARCHAR(100), HienThi VARCHAR(10) DEFAULT '1',
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE Distribution_Products (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    ProductId VARCHAR(50), ProductName VARCHAR(300), ProductCode VARCHAR(50), ProductType VARCHAR(100),
    _Weight DECIMAL(18,3), Leng DECIMAL(18,3), Wide DECIMAL(18,3), High DECIMAL(18,3), Cbm DECIMAL(18,4),
    Remark VARCHAR(500), HienThi VARCHAR(10) DEFAULT '1',
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE Distribution_DeliveryOrders (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PlanDateTime DATETIME, DeliveryDate VARCHAR(50), DeliveryInTime VARCHAR(50), OrderNo VARCHAR(50),
    PoNo VARCHAR(50), CustomerCode VARCHAR(50), CustomerName VARCHAR(300), DealerWH VARCHAR(100),
    CarInfo VARCHAR(200), DeliveryRequie VARCHAR(500), ProductId VARCHAR(50), ProductName VARCHAR(300),
    QuailityOrder INT DEFAULT 0, QuailityPromotion INT DEFAULT 0, QuailityStock INT DEFAULT 0,
    QuailityPromotionStock INT DEFAULT 0, WHOutStatus VARCHAR(100), WHOutWH VARCHAR(100),
    PromotionDate VARCHAR(50), Remark VARCHAR(500), TinhTrangGiao VARCHAR(100), Folder VARCHAR(200),
    BigRoute VARCHAR(50) DEFAULT '', SmallRoute VARCHAR(50) DEFAULT '', CheckReceiveFromFactory VARCHAR(10) DEFAULT '0',
    BoxReceive INT DEFAULT 0, PMTReceive INT DEFAULT 0,
    ReceiveNguoiGiaoHang VARCHAR(200), ReceiveNguoiNhanHang VARCHAR(200), ReceiveRemark VARCHAR(500),
    NhanTaiDCNgayGio VARCHAR(50), NhanTaiDCNguoiNhan VARCHAR(200), NhanTaiDCGhiChu VARCHAR(500),
    GiaoHangNgayGio VARCHAR(50), GiaoHangNguoiGiao VARCHAR(200), GiaoHangNguoiNhan VARCHAR(200),
    GiaoHangGhiNhanBatThuong VARCHAR(500), GiaoHangGhiChu VARCHAR(500), NgayNhanPOD VARCHAR(50),
    Issue VARCHAR(500), HienThi VARCHAR(10) DEFAULT '1',
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- The truck of a route: one row a big route (SmallRoute '') and one a small route in it.
CREATE TABLE Distribution_RouteTrucks (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    BigRoute VARCHAR(50), SmallRoute VARCHAR(50), TruckID VARCHAR(50), TruckInfo VARCHAR(200),
    TypeTruck VARCHAR(100), RemarkTruck VARCHAR(500), TruckVendor VARCHAR(200),
    SmallRouteNgayGioKeHoachXeDen VARCHAR(50), SmallRouteNgayGioThucXuatTuVSIP VARCHAR(50),
    NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE Truck_Tuyen (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Tuyen VARCHAR(200), Origin VARCHAR(200), OriginCity VARCHAR(200), Destination VARCHAR(200),
    DestinationCity VARCHAR(200), GhiChu VARCHAR(500),
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE Truck_KhachHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MaKH VARCHAR(50), TenCongTy VARCHAR(300), DiaChi VARCHAR(500), MaSoThue VARCHAR(50), GhiChu VARCHAR(500),
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE Truck_GiaMua (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Tuyen VARCHAR(200), Sub VARCHAR(100), Mode VARCHAR(100), ServiceType VARCHAR(100), Origin VARCHAR(200),
    OriginCity VARCHAR(200), Destination VARCHAR(200), DestinationCity VARCHAR(200), ServiceGroup VARCHAR(100),
    EquipmentType VARCHAR(100), LeadTime VARCHAR(100), TheTich VARCHAR(50), TaiTrong VARCHAR(50),
    KichThuoc_Dai VARCHAR(50), KichThuoc_Rong VARCHAR(50), KichThuoc_Cao VARCHAR(50), MaNhaCungCap VARCHAR(100),
    TruckingCost VARCHAR(50), FreeDetention VARCHAR(50), DetentionCost VARCHAR(50), MaximumDentionCost VARCHAR(50),
    HandlingCost VARCHAR(50), CustomsSuperviseCost VARCHAR(50), CustomsSuperviseCost_RedCD VARCHAR(50),
    LoadingUnloadingCost VARCHAR(50), Remark VARCHAR(500),
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- Selling prices of a buying price, by customer (KhachHang '' for every customer).
CREATE TABLE Truck_GiaBan (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GiaMuaId INT, KhachHang VARCHAR(50) DEFAULT '', GiaBan VARCHAR(50), GiaDeXuat VARCHAR(50)
);

DELIMITER $$

CREATE PROCEDURE Web_s_distribution_customers(IN iu VARCHAR(10), IN Id VARCHAR(50), IN CustomerCode VARCHAR(50),
    IN CustomerName VARCHAR(300), IN HouseNo VARCHAR(100), IN Street VARCHAR(200), IN Disrict VARCHAR(200),
    IN Address VARCHAR(500), IN GroupCustomer VARCHAR(100), IN Remark VARCHAR(500), IN Vung VARCHAR(100),
    IN ThanhPhoTinh VARCHAR(100), IN QuanHuyen VARCHAR(100), IN QuocLo VARCHAR(100), IN CachDC VARCHAR(100),
    IN NguoiTaoSua VARCHAR(50))
BEGIN
    -- 0: every customer shown; 4: those whose code or name holds the text. Quantities and CBM are
    -- the customer's delivery orders'.
    SELECT c.Id, c.CustomerCode, c.CustomerName, c.HouseNo, c.Street, c.Disrict, c.Address, c.GroupCustomer,
           c.Remark, c.Route, c.City, c.Vung, c.ThanhPhoTinh, c.QuanHuyen, c.QuocLo, c.CachDC, c.HienThi,
           c.NguoiTao, c.NgayTao, c.NguoiSua, c.NgaySua,
           IFNULL(SUM(d.QuailityOrder), 0) AS QuailityOrder, IFNULL(SUM(d.QuailityPromotion), 0) AS QuailityPromotion,
           IFNULL(SUM((d.QuailityStock + d.QuailityPromotionStock) * p.Cbm), 0) AS TotalCbm
    FROM Distribution_Customers c
    LEFT JOIN Distribution_DeliveryOrders d ON d.CustomerCode = c.CustomerCode
    LEFT JOIN Distribution_Products p ON p.ProductId = d.ProductId
    WHERE c.HienThi = '1'
      AND (iu <> '4' OR c.CustomerCode LIKE CONCAT('%', CustomerCode, '%') OR c.CustomerName LIKE CONCAT('%', CustomerCode, '%'))
    GROUP BY c.Id
    ORDER BY c.CustomerCode;
END$$

CREATE PROCEDURE Web_s_distribution_products(IN iu VARCHAR(10), IN Id VARCHAR(50), IN ProductId VARCHAR(50),
    IN ProductName VARCHAR(300), IN ProductCode VARCHAR(50), IN ProductType VARCHAR(100), IN _Weight VARCHAR(50),
    IN Leng VARCHAR(50), IN Wide VARCHAR(50), IN High VARCHAR(50), IN Cbm VARCHAR(50), IN Remark VARCHAR(500),
    IN HienThi VARCHAR(10), IN NguoiTaoSua VARCHAR(50))
BEGIN
    IF iu = '4' THEN
        -- The delivery orders of one product.
        SELECT d.Id, d.OrderNo, d.PoNo, d.CustomerCode, d.CustomerName, d.QuailityStock, d.QuailityPromotionStock
        FROM Distribution_DeliveryOrders d WHERE d.ProductId = ProductId ORDER BY d.OrderNo;
    ELSE
        SELECT p.ProductId, p.ProductName, p.ProductCode, p.ProductType, p._Weight, p.Leng, p.Wide, p.High, p.Cbm, p.Remark,
               IFNULL(SUM(d.QuailityOrder), 0) AS QuailityOrder, IFNULL(SUM(d.QuailityPromotion), 0) AS QuailityPromotion,
               IFNULL(SUM(d.QuailityStock), 0) AS QuailityStock, IFNULL(SUM(d.QuailityPromotionStock), 0) AS QuailityPromotionStock
        FROM Distribution_Products p
        LEFT JOIN Distribution_DeliveryOrders d ON d.ProductId = p.ProductId
        WHERE p.HienThi = '1'
        GROUP BY p.Id
        ORDER BY p.ProductId;
    END IF;
END$$

CREATE PROCEDURE Web_s_Distribution_deliveryorders(IN iu VARCHAR(10), IN kehoachtungay VARCHAR(50),
    IN kehoachdenngay VARCHAR(50), IN Id VARCHAR(50), IN PlanDateTime VARCHAR(50), IN DeliveryDate VARCHAR(50),
    IN DeliveryInTime VARCHAR(50), IN OrderNo VARCHAR(50), IN PoNo VARCHAR(50), IN CustomerCode VARCHAR(50),
    IN CustomerName VARCHAR(300), IN DealerWH VARCHAR(100), IN CarInfo VARCHAR(200), IN DeliveryRequie VARCHAR(500),
    IN ProductId VARCHAR(50), IN ProductName VARCHAR(300), IN QuailityOrder VARCHAR(50), IN QuailityPromotion VARCHAR(50),
    IN QuailityStock VARCHAR(50), IN QuailityPromotionStock VARCHAR(50), IN WHOutStatus VARCHAR(100),
    IN WHOutWH VARCHAR(100), IN PromotionDate VARCHAR(50), IN Remark VARCHAR(500), IN TinhTrangGiao VARCHAR(100),
    IN NguoiTaoSua VARCHAR(50), IN Folder VARCHAR(200), IN BigRoute VARCHAR(50), IN SmallRoute VARCHAR(50),
    IN TruckID VARCHAR(50), IN TruckInfo VARCHAR(200), IN TypeTruck VARCHAR(100), IN RemarkTruck VARCHAR(500),
    IN CheckReceiveFromFactory VARCHAR(10), IN TruckVendor VARCHAR(200), IN BoxReceive VARCHAR(50),
    IN PMTReceive VARCHAR(50), IN ReceiveNguoiGiaoHang VARCHAR(200), IN ReceiveNguoiNhanHang VARCHAR(200),
    IN ReceiveRemark VARCHAR(500), IN NhanTaiDCNgayGio VARCHAR(50), IN NhanTaiDCNguoiNhan VARCHAR(200),
    IN NhanTaiDCGhiChu VARCHAR(500), IN GiaoHangNgayGio VARCHAR(50), IN GiaoHangNguoiGiao VARCHAR(200),
    IN GiaoHangNguoiNhan VARCHAR(200), IN GiaoHangGhiNhanBatThuong VARCHAR(500), IN GiaoHangGhiChu VARCHAR(500),
    IN NgayNhanPOD VARCHAR(50), IN SmallRouteNgayGioKeHoachXeDen VARCHAR(50), IN SmallRouteNgayGioThucXuatTuVSIP VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN -- the plans between two days
        SELECT DATE_FORMAT(d.PlanDateTime, '%Y-%m-%d %H:%i') AS PlanDateTime, MAX(d.Folder) AS GhiChu
        FROM Distribution_DeliveryOrders d
        WHERE DATE(d.PlanDateTime) BETWEEN DATE(kehoachtungay) AND DATE(kehoachdenngay)
        GROUP BY d.PlanDateTime ORDER BY d.PlanDateTime;
    WHEN '1' THEN -- one line of a plan read from its Excel file
        INSERT INTO Distribution_DeliveryOrders (PlanDateTime, DeliveryDate, DeliveryInTime, OrderNo, PoNo, CustomerCode,
            CustomerName, DealerWH, CarInfo, DeliveryRequie, ProductId, ProductName, QuailityOrder, QuailityPromotion,
            QuailityStock, QuailityPromotionStock, WHOutStatus, WHOutWH, PromotionDate, Remark, TinhTrangGiao, Folder, NguoiTao)
        VALUES (PlanDateTime, DeliveryDate, DeliveryInTime, OrderNo, PoNo, CustomerCode, CustomerName, DealerWH, CarInfo,
            DeliveryRequie, ProductId, ProductName, IFNULL(NULLIF(QuailityOrder, ''), 0), IFNULL(NULLIF(QuailityPromotion, ''), 0),
            IFNULL(NULLIF(QuailityStock, ''), 0), IFNULL(NULLIF(QuailityPromotionStock, ''), 0), WHOutStatus, WHOutWH,
            PromotionDate, Remark, TinhTrangGiao, Folder, NguoiTaoSua);
    WHEN '3' THEN -- a whole plan
        DELETE FROM Distribution_DeliveryOrders WHERE Distribution_DeliveryOrders.PlanDateTime = PlanDateTime;
    WHEN '4' THEN -- the lines of a plan
        SELECT d.*, IF(d.CheckReceiveFromFactory = '1', 'Received', '') AS Status,
               IF(d.GiaoHangNgayGio <> '', 'Delivered', '') AS DeliveryStatus, IF(d.NgayNhanPOD <> '', 'POD', '') AS PODStatus,
               t.TruckID, t.TruckInfo
        FROM Distribution_DeliveryOrders d
        LEFT JOIN Distribution_RouteTrucks t ON t.BigRoute = d.BigRoute AND t.SmallRoute = d.SmallRoute
        WHERE d.PlanDateTime = PlanDateTime ORDER BY d.Id;
    WHEN '5' THEN -- the stock of one line
        UPDATE Distribution_DeliveryOrders d SET d.QuailityStock = IFNULL(NULLIF(QuailityStock, ''), 0),
            d.QuailityPromotionStock = IFNULL(NULLIF(QuailityPromotionStock, ''), 0), d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.Id = Id;
    WHEN '6' THEN -- the routes of an order
        UPDATE Distribution_DeliveryOrders d SET d.BigRoute = BigRoute, d.SmallRoute = SmallRoute, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.OrderNo = OrderNo AND d.PoNo = PoNo;
    WHEN '7' THEN -- the truck of a route
        SELECT t.BigRoute, t.SmallRoute, t.TruckID, t.TruckInfo, t.TypeTruck, t.RemarkTruck, t.TruckVendor,
               t.SmallRouteNgayGioKeHoachXeDen, t.SmallRouteNgayGioThucXuatTuVSIP
        FROM Distribution_RouteTrucks t WHERE t.BigRoute = BigRoute AND t.SmallRoute = SmallRoute;
    WHEN '8' THEN
        DELETE FROM Distribution_RouteTrucks WHERE Distribution_RouteTrucks.BigRoute = BigRoute AND Distribution_RouteTrucks.SmallRoute = SmallRoute;
        INSERT INTO Distribution_RouteTrucks (BigRoute, SmallRoute, TruckID, TruckInfo, TypeTruck, RemarkTruck, TruckVendor,
            SmallRouteNgayGioKeHoachXeDen, SmallRouteNgayGioThucXuatTuVSIP, NguoiSua, NgaySua)
        VALUES (BigRoute, SmallRoute, TruckID, TruckInfo, TypeTruck, RemarkTruck, TruckVendor,
            SmallRouteNgayGioKeHoachXeDen, SmallRouteNgayGioThucXuatTuVSIP, NguoiTaoSua, NOW());
    WHEN '9' THEN -- the orders of a route
        SELECT MIN(d.Id) AS Id, d.BigRoute, d.SmallRoute, d.OrderNo, d.PoNo, d.CustomerCode, d.CustomerName, c.GroupCustomer,
               SUM(d.QuailityOrder) AS QuailityOrder, SUM(d.QuailityPromotion) AS QuailityPromotion,
               SUM(d.QuailityStock) AS QuailityStock, SUM(d.QuailityPromotionStock) AS QuailityPromotionStock,
               SUM(d.BoxReceive) AS BoxReceive, SUM(d.PMTReceive) AS PMTReceive
        FROM Distribution_DeliveryOrders d LEFT JOIN Distribution_Customers c ON c.CustomerCode = d.CustomerCode
        WHERE d.BigRoute = BigRoute AND (SmallRoute = '' OR d.SmallRoute = SmallRoute)
        GROUP BY d.BigRoute, d.SmallRoute, d.OrderNo, d.PoNo, d.CustomerCode, d.CustomerName, c.GroupCustomer;
    WHEN '10' THEN -- an order received from the factory
        UPDATE Distribution_DeliveryOrders d SET d.CheckReceiveFromFactory = CheckReceiveFromFactory, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.OrderNo = OrderNo AND d.PoNo = PoNo;
    WHEN '11' THEN -- the lines of an order
        SELECT d.Id, d.OrderNo, d.PoNo, d.CustomerCode, d.CustomerName, c.GroupCustomer, d.ProductId, d.ProductName,
               d.QuailityOrder, d.QuailityPromotion, d.QuailityStock, d.QuailityPromotionStock, d.BoxReceive, d.PMTReceive
        FROM Distribution_DeliveryOrders d LEFT JOIN Distribution_Customers c ON c.CustomerCode = d.CustomerCode
        WHERE d.OrderNo = OrderNo AND d.PoNo = PoNo ORDER BY d.Id;
    WHEN '12' THEN -- boxes and PMT received of one line
        UPDATE Distribution_DeliveryOrders d SET d.BoxReceive = IFNULL(NULLIF(BoxReceive, ''), 0),
            d.PMTReceive = IFNULL(NULLIF(PMTReceive, ''), 0), d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.Id = Id;
    WHEN '13' THEN -- received from the factory, for a route
        UPDATE Distribution_DeliveryOrders d SET d.ReceiveNguoiGiaoHang = ReceiveNguoiGiaoHang,
            d.ReceiveNguoiNhanHang = ReceiveNguoiNhanHang, d.ReceiveRemark = ReceiveRemark, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.BigRoute = BigRoute AND (SmallRoute = '' OR d.SmallRoute = SmallRoute);
    WHEN '14' THEN -- received at the distribution centre
        UPDATE Distribution_DeliveryOrders d SET d.NhanTaiDCNgayGio = NhanTaiDCNgayGio, d.NhanTaiDCNguoiNhan = NhanTaiDCNguoiNhan,
            d.NhanTaiDCGhiChu = NhanTaiDCGhiChu, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.BigRoute = BigRoute AND (SmallRoute = '' OR d.SmallRoute = SmallRoute);
    WHEN '15' THEN -- delivered
        UPDATE Distribution_DeliveryOrders d SET d.GiaoHangNgayGio = GiaoHangNgayGio, d.GiaoHangNguoiGiao = GiaoHangNguoiGiao,
            d.GiaoHangNguoiNhan = GiaoHangNguoiNhan, d.GiaoHangGhiNhanBatThuong = GiaoHangGhiNhanBatThuong,
            d.GiaoHangGhiChu = GiaoHangGhiChu, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.BigRoute = BigRoute AND (SmallRoute = '' OR d.SmallRoute = SmallRoute);
    WHEN '16' THEN -- proof of delivery received
        UPDATE Distribution_DeliveryOrders d SET d.NgayNhanPOD = NgayNhanPOD, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.BigRoute = BigRoute AND (SmallRoute = '' OR d.SmallRoute = SmallRoute);
    WHEN '17' THEN -- no stock left of a product
        UPDATE Distribution_DeliveryOrders d SET d.QuailityStock = 0, d.QuailityPromotionStock = 0, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.ProductId = ProductId;
    WHEN '18' THEN -- every order of a route received from the factory
        UPDATE Distribution_DeliveryOrders d SET d.CheckReceiveFromFactory = CheckReceiveFromFactory, d.NguoiSua = NguoiTaoSua, d.NgaySua = NOW()
        WHERE d.BigRoute = BigRoute AND (SmallRoute = '' OR d.SmallRoute = SmallRoute);
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_distribution_route(IN iu VARCHAR(10), IN SmallRoute VARCHAR(50), IN BigRoute VARCHAR(50),
    IN AutoRoute VARCHAR(10))
BEGIN
    -- The orders with their customers, CBM, routes and trucks: those of a route, or with AutoRoute '1'
    -- those not routed yet, in the order of the customers' routes.
    SELECT d.BigRoute, d.SmallRoute, d.SmallRoute AS RouteNo, t.TruckID AS TruckNo, t.TruckInfo, t.TypeTruck, t.RemarkTruck,
           t.TruckVendor, b.TruckVendor AS BigRouteTruckVendor, b.TruckID AS BigRouteTruckID, b.TruckInfo AS BigRouteTruckInfo,
           b.TypeTruck AS BigRouteTypeTruck, b.RemarkTruck AS BigRouteRemarkTruck,
           DATE_FORMAT(MIN(d.PlanDateTime), '%Y-%m-%d %H:%i') AS PlanDateTime, d.OrderNo, d.PoNo, c.GroupCustomer,
           d.CustomerCode, MAX(d.CustomerName) AS CustomerName, SUM(d.QuailityOrder) AS QuailityOrder,
           SUM(d.QuailityPromotion) AS QuailityPromotion, SUM(d.QuailityStock) AS QuailityStock,
           SUM(d.QuailityPromotionStock) AS QuailityPromotionStock, SUM(d.BoxReceive) AS BoxReceive, SUM(d.PMTReceive) AS PMTReceive,
           IFNULL(SUM((d.QuailityStock + d.QuailityPromotionStock) * p.Cbm), 0) AS TotalCbm,
           c.Route, c.City, c.Disrict, c.Address, MAX(d.DeliveryRequie) AS DeliveryRequie, MIN(d.CheckReceiveFromFactory) AS CheckReceiveFromFactory,
           MAX(d.ReceiveNguoiGiaoHang) AS ReceiveNguoiGiaoHang, MAX(d.ReceiveNguoiNhanHang) AS ReceiveNguoiNhanHang,
           MAX(d.ReceiveRemark) AS ReceiveRemark, MAX(d.NhanTaiDCNgayGio) AS NhanTaiDCNgayGio, MAX(d.NhanTaiDCNguoiNhan) AS NhanTaiDCNguoiNhan,
           MAX(d.NhanTaiDCGhiChu) AS NhanTaiDCGhiChu, MAX(d.GiaoHangNgayGio) AS GiaoHangNgayGio, MAX(d.GiaoHangNguoiGiao) AS GiaoHangNguoiGiao,
           MAX(d.GiaoHangNguoiNhan) AS GiaoHangNguoiNhan, MAX(d.GiaoHangGhiNhanBatThuong) AS GiaoHangGhiNhanBatThuong,
           MAX(d.GiaoHangGhiChu) AS GiaoHangGhiChu, MAX(d.NgayNhanPOD) AS NgayNhanPOD
    FROM Distribution_DeliveryOrders d
    LEFT JOIN Distribution_Customers c ON c.CustomerCode = d.CustomerCode
    LEFT JOIN Distribution_Products p ON p.ProductId = d.ProductId
    LEFT JOIN Distribution_RouteTrucks t ON t.BigRoute = d.BigRoute AND t.SmallRoute = d.SmallRoute AND d.SmallRoute <> ''
    LEFT JOIN Distribution_RouteTrucks b ON b.BigRoute = d.BigRoute AND b.SmallRoute = ''
    WHERE (AutoRoute = '1' AND d.BigRoute = '')
       OR (AutoRoute <> '1' AND (BigRoute = '' OR d.BigRoute = BigRoute) AND (SmallRoute = '' OR d.SmallRoute = SmallRoute))
    GROUP BY d.BigRoute, d.SmallRoute, d.OrderNo, d.PoNo, d.CustomerCode
    ORDER BY c.Route, c.City, c.Disrict, d.OrderNo;
END$$

CREATE PROCEDURE Web_S_Truck_Tuyen(IN iu VARCHAR(10), IN Id VARCHAR(50), IN Tuyen VARCHAR(200), IN Origin VARCHAR(200),
    IN OriginCity VARCHAR(200), IN Destination VARCHAR(200), IN DestinationCity VARCHAR(200), IN GhiChu VARCHAR(500),
    IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN SELECT t.* FROM Truck_Tuyen t ORDER BY t.Tuyen;
    WHEN '4' THEN SELECT t.* FROM Truck_Tuyen t WHERE t.Id = Id;
    WHEN '1' THEN
        INSERT INTO Truck_Tuyen (Tuyen, Origin, OriginCity, Destination, DestinationCity, GhiChu, NguoiTao)
        VALUES (Tuyen, Origin, OriginCity, Destination, DestinationCity, GhiChu, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE Truck_Tuyen t SET t.Tuyen = Tuyen, t.Origin = Origin, t.OriginCity = OriginCity, t.Destination = Destination,
            t.DestinationCity = DestinationCity, t.GhiChu = GhiChu, t.NguoiSua = NguoiTaoSua, t.NgaySua = NOW()
        WHERE t.Id = Id;
    WHEN '3' THEN DELETE FROM Truck_Tuyen WHERE Truck_Tuyen.Id = Id;
    WHEN '5' THEN SELECT DISTINCT t.OriginCity FROM Truck_Tuyen t ORDER BY t.OriginCity;
    WHEN '6' THEN SELECT DISTINCT t.Origin FROM Truck_Tuyen t WHERE t.OriginCity = OriginCity ORDER BY t.Origin;
    WHEN '7' THEN SELECT DISTINCT t.DestinationCity FROM Truck_Tuyen t
        WHERE t.OriginCity = OriginCity AND t.Origin = Origin ORDER BY t.DestinationCity;
    WHEN '8' THEN SELECT DISTINCT t.Destination FROM Truck_Tuyen t
        WHERE t.OriginCity = OriginCity AND t.Origin = Origin AND t.DestinationCity = DestinationCity ORDER BY t.Destination;
    WHEN '9' THEN SELECT t.Tuyen FROM Truck_Tuyen t
        WHERE t.OriginCity = OriginCity AND t.Origin = Origin AND t.DestinationCity = DestinationCity AND t.Destination = Destination;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_Truck_KhachHang(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MaKH VARCHAR(50), IN TenCongTy VARCHAR(300),
    IN DiaChi VARCHAR(500), IN MaSoThue VARCHAR(50), IN GhiChu VARCHAR(500), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN SELECT k.* FROM Truck_KhachHang k ORDER BY k.MaKH;
    WHEN '4' THEN SELECT k.* FROM Truck_KhachHang k WHERE k.Id = Id;
    WHEN '1' THEN
        INSERT INTO Truck_KhachHang (MaKH, TenCongTy, DiaChi, MaSoThue, GhiChu, NguoiTao)
        VALUES (MaKH, TenCongTy, DiaChi, MaSoThue, GhiChu, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE Truck_KhachHang k SET k.MaKH = MaKH, k.TenCongTy = TenCongTy, k.DiaChi = DiaChi, k.MaSoThue = MaSoThue,
            k.GhiChu = GhiChu, k.NguoiSua = NguoiTaoSua, k.NgaySua = NOW()
        WHERE k.Id = Id;
    WHEN '3' THEN DELETE FROM Truck_KhachHang WHERE Truck_KhachHang.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_Truck_GiaMua(IN iu VARCHAR(10), IN Id VARCHAR(50), IN Tuyen VARCHAR(200), IN Sub VARCHAR(100),
    IN Mode VARCHAR(100), IN ServiceType VARCHAR(100), IN Origin VARCHAR(200), IN OriginCity VARCHAR(200),
    IN Destination VARCHAR(200), IN DestinationCity VARCHAR(200), IN ServiceGroup VARCHAR(100), IN EquipmentType VARCHAR(100),
    IN LeadTime VARCHAR(100), IN TheTich VARCHAR(50), IN TaiTrong VARCHAR(50), IN KichThuoc_Dai VARCHAR(50),
    IN KichThuoc_Rong VARCHAR(50), IN KichThuoc_Cao VARCHAR(50), IN MaNhaCungCap VARCHAR(100), IN TruckingCost VARCHAR(50),
    IN FreeDetention VARCHAR(50), IN DetentionCost VARCHAR(50), IN MaximumDentionCost VARCHAR(50), IN HandlingCost VARCHAR(50),
    IN CustomsSuperviseCost VARCHAR(50), IN CustomsSuperviseCost_RedCD VARCHAR(50), IN LoadingUnloadingCost VARCHAR(50),
    IN Remark VARCHAR(500), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN SELECT g.* FROM Truck_GiaMua g ORDER BY g.Tuyen, g.Id;
    WHEN '4' THEN SELECT g.* FROM Truck_GiaMua g WHERE g.Id = Id;
    WHEN '1' THEN
        INSERT INTO Truck_GiaMua (Tuyen, Sub, Mode, ServiceType, Origin, OriginCity, Destination, DestinationCity, ServiceGroup,
            EquipmentType, LeadTime, TheTich, TaiTrong, KichThuoc_Dai, KichThuoc_Rong, KichThuoc_Cao, MaNhaCungCap, TruckingCost,
            FreeDetention, DetentionCost, MaximumDentionCost, HandlingCost, CustomsSuperviseCost, CustomsSuperviseCost_RedCD,
            LoadingUnloadingCost, Remark, NguoiTao)
        VALUES (Tuyen, Sub, Mode, ServiceType, Origin, OriginCity, Destination, DestinationCity, ServiceGroup,
            EquipmentType, LeadTime, TheTich, TaiTrong, KichThuoc_Dai, KichThuoc_Rong, KichThuoc_Cao, MaNhaCungCap, TruckingCost,
            FreeDetention, DetentionCost, MaximumDentionCost, HandlingCost, CustomsSuperviseCost, CustomsSuperviseCost_RedCD,
            LoadingUnloadingCost, Remark, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE Truck_GiaMua g SET g.Tuyen = Tuyen, g.Sub = Sub, g.Mode = Mode, g.ServiceType = ServiceType, g.Origin = Origin,
            g.OriginCity = OriginCity, g.Destination = Destination, g.DestinationCity = DestinationCity, g.ServiceGroup = ServiceGroup,
            g.EquipmentType = EquipmentType, g.LeadTime = LeadTime, g.TheTich = TheTich, g.TaiTrong = TaiTrong,
            g.KichThuoc_Dai = KichThuoc_Dai, g.KichThuoc_Rong = KichThuoc_Rong, g.KichThuoc_Cao = KichThuoc_Cao,
            g.MaNhaCungCap = MaNhaCungCap, g.TruckingCost = TruckingCost, g.FreeDetention = FreeDetention,
            g.DetentionCost = DetentionCost, g.MaximumDentionCost = MaximumDentionCost, g.HandlingCost = HandlingCost,
            g.CustomsSuperviseCost = CustomsSuperviseCost, g.CustomsSuperviseCost_RedCD = CustomsSuperviseCost_RedCD,
            g.LoadingUnloadingCost = LoadingUnloadingCost, g.Remark = Remark, g.NguoiSua = NguoiTaoSua, g.NgaySua = NOW()
        WHERE g.Id = Id;
    WHEN '3' THEN DELETE FROM Truck_GiaMua WHERE Truck_GiaMua.Id = Id;
    WHEN '5' THEN -- the choices for a look-up
        SELECT DISTINCT g.EquipmentType FROM Truck_GiaMua g ORDER BY g.EquipmentType;
        SELECT DISTINCT g.TaiTrong FROM Truck_GiaMua g ORDER BY g.TaiTrong;
        SELECT DISTINCT g.TheTich FROM Truck_GiaMua g ORDER BY g.TheTich;
        SELECT DISTINCT g.MaNhaCungCap FROM Truck_GiaMua g ORDER BY g.MaNhaCungCap;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_Truck_TraCuu(IN iu VARCHAR(10))
BEGIN
    -- Every buying price with its selling prices (KhachHang '' where none is set for a customer).
    SELECT g.*, IFNULL(b.KhachHang, '') AS KhachHang, b.GiaBan, b.GiaDeXuat
    FROM Truck_GiaMua g LEFT JOIN Truck_GiaBan b ON b.GiaMuaId = g.Id
    ORDER BY g.Tuyen, g.Id;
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

-- Export cargo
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

-- HangXuat_KeHoach: the booking plan, one row per HAWB.
CREATE TABLE IF NOT EXISTS HangXuat_KeHoach (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50) NOT NULL,
    SoKien INT NOT NULL DEFAULT 0,
    TrongLuong DECIMAL(12,2) NOT NULL DEFAULT 0,
    FLT_No VARCHAR(20),
    FLT_Date VARCHAR(20),
    FLT_Time VARCHAR(20),
    DestMAWB VARCHAR(10),
    DestHAWB VARCHAR(10),
    DestTRANSIT VARCHAR(10),
    EST_PCS INT NOT NULL DEFAULT 0,
    EST_GW DECIMAL(12,2) NOT NULL DEFAULT 0,
    EST_VOL DECIMAL(12,3) NOT NULL DEFAULT 0,
    DO_DNN VARCHAR(50),
    SHIPPER VARCHAR(200),
    COMMODITY VARCHAR(200),
    ATA_DATETIME DATETIME,
    FWD VARCHAR(50),
    REMARK VARCHAR(500),
    CNEE VARCHAR(200),
    PO VARCHAR(100),
    ModelNo VARCHAR(100),
    CIPL VARCHAR(100),
    MaTheoDoi VARCHAR(50),
    warehouse VARCHAR(20),
    OneHand VARCHAR(10),
    INVDNN VARCHAR(50),
    PartNumber VARCHAR(100),
    NhaMay VARCHAR(100),
    BienSoXe VARCHAR(20),
    NgayKeHoach DATE,
    cutot DATETIME,
    cute DATETIME,
    intemdhl VARCHAR(10)
);

-- CanDim: the pieces received into the export warehouse, weighed and measured (KichThuoc LxWxH cm).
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

CREATE TABLE IF NOT EXISTS Airline_AWB (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    DauAWB VARCHAR(3) NOT NULL,
    AirlinesName VARCHAR(200),
    IATADesignator VARCHAR(5),
    ICAODesignator VARCHAR(5),
    _CountryTerritory VARCHAR(100),
    HienThi INT NOT NULL DEFAULT 1
);

-- Images of weighing slips and invoices taken for an export MAWB (Loai: the kind of image).
CREATE TABLE IF NOT EXISTS HangXuat_IMG (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20) NOT NULL,
    Loai VARCHAR(50)
);

-- Handover of goods and documents per MAWB (Control/PopupTTHX.ascx).
CREATE TABLE IF NOT EXISTS WebStatusTTHX (
    MAWB VARCHAR(20) PRIMARY KEY,
    DaGiaoHang TINYINT(1) NOT NULL DEFAULT 0,
    DaGiaoDOC TINYINT(1) NOT NULL DEFAULT 0,
    NgayGiaoHang VARCHAR(20),
    GioGiaoHang VARCHAR(20),
    NgayGiaoDOC VARCHAR(20),
    GioGiaoDOC VARCHAR(20)
);

-- Stock counts of the warehouse (the latest is shown).
CREATE TABLE IF NOT EXISTS KiemTon (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GioKiem DATETIME NOT NULL,
    GhiChu VARCHAR(100)
);

-- Notices and reported mistakes shown on the export status board (Loai: 'noti' or 'loi').
CREATE TABLE IF NOT EXISTS HangXuat_ThongBao (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NoiDung VARCHAR(1000) NOT NULL,
    Loai VARCHAR(10) NOT NULL DEFAULT 'noti',
    NgayTao DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER $$

CREATE PROCEDURE WEB_S_QuanLyHangXuat(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.cutot, h.cute, h.fwd, h.warehouse
    FROM HangXuat h WHERE h.TrangThai = 0 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.dest, h.sliDateTime, h.numberPlate, h.exportDateTime,
           h.fwd, h.remark, h.cutot, h.cute, h.warehouse, h.MaTheoDoi, h.DuyetGiaoHangNBA
    FROM HangXuat h WHERE h.TrangThai = 1 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.dest, h.sliDateTime, h.numberPlate, h.exportDateTime,
           h.fwd, h.remark, h.cutot, h.cute, h.warehouse, h.DuyetCoDOC, h.DuyetGiaoDoc, h.inLabelCheck, h.danTemCheck,
           h.scanPOCheck, h.toKhaiCheck, h.issueDocCheck, h.DuyetGiaoHangNBA, h.TrangThai
    FROM HangXuat h WHERE h.TrangThai = 2 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.dest, h.sliDateTime, h.numberPlate, h.exportDateTime,
           h.fwd, h.remark, h.cutot, h.cute, h.warehouse, h.DuyetCoDOC, h.DuyetGiaoDoc, h.inLabelCheck, h.danTemCheck,
           h.scanPOCheck, h.toKhaiCheck, h.issueDocCheck, h.DuyetGiaoHangNBA
    FROM HangXuat h WHERE h.TrangThai = 3 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.dest, h.sliDateTime, h.numberPlate, h.exportDateTime,
           h.fwd, h.remark, h.cutot, h.cute, h.warehouse, h.DuyetCoDOC, h.DuyetGiaoDoc, h.inLabelCheck, h.danTemCheck,
           h.scanPOCheck, h.toKhaiCheck, h.issueDocCheck, h.DuyetGiaoHangNBA
    FROM HangXuat h WHERE h.TrangThai = 4 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.dest, h.sliDateTime, h.numberPlate, h.exportDateTime,
           h.fwd, h.remark, h.cutot, h.cute, h.warehouse, h.DuyetCoDOC, h.DuyetGiaoDoc, h.inLabelCheck, h.danTemCheck,
           h.scanPOCheck, h.toKhaiCheck, h.issueDocCheck, h.DuyetGiaoHangNBA
    FROM HangXuat h WHERE h.TrangThai = 5 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.dest, h.sliDateTime, h.numberPlate, h.exportDateTime,
           h.fwd, h.remark, h.cutot, h.cute, h.warehouse, h.DuyetCoDOC, h.DuyetGiaoDoc, h.inLabelCheck, h.danTemCheck,
           h.scanPOCheck, h.toKhaiCheck, h.issueDocCheck, h.GetInJalvevia, h.GetOutJalvevia, h.DuyetGiaoHangNBA
    FROM HangXuat h WHERE h.TrangThai = 6 AND (FWD = 'ALL' OR h.fwd = FWD) ORDER BY h.flightDateTime;
    SELECT k.MAWB, k.SoKien, k.FLT_No, k.FLT_Date, k.FLT_Time, k.DestMAWB, k.DestHAWB, k.DestTRANSIT, k.EST_PCS, k.EST_GW,
           k.EST_VOL, k.DO_DNN, k.SHIPPER, k.COMMODITY, k.ATA_DATETIME, k.FWD, k.REMARK, k.CNEE, k.PO, k.HAWB, k.ModelNo,
           k.CIPL, k.TrongLuong, k.MaTheoDoi, k.warehouse, IFNULL(h.inLabelCheck, 0) AS inLabelCheck,
           IFNULL(h.danTemCheck, 0) AS danTemCheck, IFNULL(h.scanPOCheck, 0) AS scanPOCheck,
           IFNULL(h.toKhaiCheck, 0) AS toKhaiCheck, IFNULL(h.issueDocCheck, 0) AS issueDocCheck, k.OneHand, k.INVDNN,
           k.PartNumber, k.NhaMay, k.BienSoXe, k.NgayKeHoach, k.cutot, k.cute, k.intemdhl
    FROM HangXuat_KeHoach k LEFT JOIN HangXuat h ON h.mawb = k.MAWB
    WHERE (FWD = 'ALL' OR k.FWD = FWD) ORDER BY k.NgayKeHoach, k.MAWB, k.HAWB;
END$$

-- The customer's view: the same lists for the customer's own forwarder code.
CREATE PROCEDURE Web_S_QuanLyHangXuat_KhachHang(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    CALL WEB_S_QuanLyHangXuat(iu, FWD);
END$$

CREATE PROCEDURE Web_S_QuanLyHangXuat_FWD(IN iu VARCHAR(10))
BEGIN
    SELECT DISTINCT h.fwd AS FWD FROM HangXuat h WHERE h.fwd IS NOT NULL AND h.fwd <> '' ORDER BY h.fwd;
END$$

CREATE PROCEDURE Web_S_QuanLyHangXuat_FWD_KhachHang(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    SELECT DISTINCT h.fwd AS FWD FROM HangXuat h WHERE h.fwd = FWD;
END$$

CREATE PROCEDURE WebStatus(IN iu VARCHAR(10), IN id VARCHAR(20), IN mawb VARCHAR(20), IN active VARCHAR(10),
    IN status VARCHAR(10), IN userid VARCHAR(20))
BEGIN
    IF iu = '1' THEN
        UPDATE HangXuat h SET h.TrangThai = CAST(status AS SIGNED), h.NguoiCapNhat = userid, h.NgayCapNhat = NOW()
        WHERE h.mawb = mawb;
    END IF;
END$$

-- iu 0 reads the checks of a MAWB; 1/2 set/clear the label check, 3/4 the sticker, 5/6 the PO scan,
-- 7/8 the customs declaration, 9/10 the issued documents, each with who did it and when.
CREATE PROCEDURE Web_S_QuanLyHangXuat_CheckMAWB(IN iu VARCHAR(10), IN SoMaWB VARCHAR(20),
    IN inLabelCheck VARCHAR(10), IN danTemCheck VARCHAR(10), IN scanPOCheck VARCHAR(10), IN toKhaiCheck VARCHAR(10),
    IN issueDocCheck VARCHAR(10), IN NVCapNhatLabel VARCHAR(20), IN NVCapNhatTem VARCHAR(20), IN NVScanPO VARCHAR(20),
    IN NVToKhai VARCHAR(20), IN NVIssuaDoc VARCHAR(20), IN NgayGioInLabel VARCHAR(30), IN NgayGioDanTem VARCHAR(30),
    IN NgayGioScanPO VARCHAR(30), IN NgayGioToKhai VARCHAR(30), IN NgayGioIssueDoc VARCHAR(30))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT h.inLabelCheck, h.danTemCheck, h.scanPOCheck, h.toKhaiCheck, h.issueDocCheck, h.NVCapNhatLabel,
               h.NVCapNhatTem, h.NVScanPO, h.NVToKhai, h.NVIssuaDoc, h.NgayGioInLabel, h.NgayGioDanTem, h.NgayGioScanPO,
               h.NgayGioToKhai, h.NgayGioIssueDoc, t1.TenHienThi AS FullName1, t2.TenHienThi AS FullName2,
               t3.TenHienThi AS FullName3, t4.TenHienThi AS FullName4, t5.TenHienThi AS FullName5
        FROM HangXuat h
        LEFT JOIN TaiKhoan t1 ON t1.Id = h.NVCapNhatLabel LEFT JOIN TaiKhoan t2 ON t2.Id = h.NVCapNhatTem
        LEFT JOIN TaiKhoan t3 ON t3.Id = h.NVScanPO LEFT JOIN TaiKhoan t4 ON t4.Id = h.NVToKhai
        LEFT JOIN TaiKhoan t5 ON t5.Id = h.NVIssuaDoc
        WHERE h.mawb = SoMaWB;
    WHEN '1' THEN UPDATE HangXuat h SET h.inLabelCheck = 1, h.NVCapNhatLabel = NVCapNhatLabel, h.NgayGioInLabel = NOW() WHERE h.mawb = SoMaWB;
    WHEN '2' THEN UPDATE HangXuat h SET h.inLabelCheck = 0, h.NVCapNhatLabel = NVCapNhatLabel, h.NgayGioInLabel = NOW() WHERE h.mawb = SoMaWB;
    WHEN '3' THEN UPDATE HangXuat h SET h.danTemCheck = 1, h.NVCapNhatTem = NVCapNhatTem, h.NgayGioDanTem = NOW() WHERE h.mawb = SoMaWB;
    WHEN '4' THEN UPDATE HangXuat h SET h.danTemCheck = 0, h.NVCapNhatTem = NVCapNhatTem, h.NgayGioDanTem = NOW() WHERE h.mawb = SoMaWB;
    WHEN '5' THEN UPDATE HangXuat h SET h.scanPOCheck = 1, h.NVScanPO = NVScanPO, h.NgayGioScanPO = NOW() WHERE h.mawb = SoMaWB;
    WHEN '6' THEN UPDATE HangXuat h SET h.scanPOCheck = 0, h.NVScanPO = NVScanPO, h.NgayGioScanPO = NOW() WHERE h.mawb = SoMaWB;
    WHEN '7' THEN UPDATE HangXuat h SET h.toKhaiCheck = 1, h.NVToKhai = NVToKhai, h.NgayGioToKhai = NOW() WHERE h.mawb = SoMaWB;
    WHEN '8' THEN UPDATE HangXuat h SET h.toKhaiCheck = 0, h.NVToKhai = NVToKhai, h.NgayGioToKhai = NOW() WHERE h.mawb = SoMaWB;
    WHEN '9' THEN UPDATE HangXuat h SET h.issueDocCheck = 1, h.NVIssuaDoc = NVIssuaDoc, h.NgayGioIssueDoc = NOW() WHERE h.mawb = SoMaWB;
    WHEN '10' THEN UPDATE HangXuat h SET h.issueDocCheck = 0, h.NVIssuaDoc = NVIssuaDoc, h.NgayGioIssueDoc = NOW() WHERE h.mawb = SoMaWB;
    ELSE BEGIN END;
    END CASE;
END$$

-- iu 0: the HAWBs booked on a MAWB; iu 1: one label line per HAWB with the airline of the MAWB's prefix.
CREATE PROCEDURE Web_s_quanlyhangxuat_booking(IN iu VARCHAR(10), IN MAWB VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        SELECT k.HAWB, k.DestHAWB, k.DO_DNN, k.ModelNo, k.EST_GW, k.EST_PCS, k.EST_VOL, k.CNEE, k.SHIPPER, k.COMMODITY,
               k.SoKien, k.TrongLuong, k.PO, k.DestTRANSIT, k.CIPL
        FROM HangXuat_KeHoach k WHERE k.MAWB = MAWB ORDER BY k.HAWB;
    ELSE
        SELECT a.AirlinesName, k.MAWB, k.HAWB, MAX(k.DestHAWB) AS DestHAWB, MAX(k.DestMAWB) AS DestMAWB,
               MAX(k.DestTRANSIT) AS DestTRANSIT, SUM(k.EST_PCS) AS EST_PCS,
               (SELECT SUM(t.EST_PCS) FROM HangXuat_KeHoach t WHERE t.MAWB = k.MAWB) AS EST_PCSTotal,
               MAX(k.FWD) AS FWD, MAX(k.PO) AS PO, a.IATADesignator, SUM(k.EST_PCS) AS EST_PCS_HAWB
        FROM HangXuat_KeHoach k LEFT JOIN Airline_AWB a ON a.DauAWB = LEFT(k.MAWB, 3)
        WHERE k.MAWB = MAWB GROUP BY k.MAWB, k.HAWB, a.AirlinesName, a.IATADesignator ORDER BY k.HAWB;
    END IF;
END$$

-- iu 1: is the HAWB in the plan (Checked = how many rows); iu 0: books it on the MAWB and flight; iu 2: adds it.
CREATE PROCEDURE Web_S_QuanLyHangXuat_UpdateHAWB_Booking(IN iu VARCHAR(10), IN SoMaWB VARCHAR(20), IN SoHAWB VARCHAR(50),
    IN FLT_No VARCHAR(20), IN FLT_Date VARCHAR(20), IN FLT_Time VARCHAR(20), IN Intem VARCHAR(10))
BEGIN
    CASE iu
    WHEN '1' THEN SELECT COUNT(*) AS Checked FROM HangXuat_KeHoach k WHERE k.HAWB = SoHAWB;
    WHEN '0' THEN
        UPDATE HangXuat_KeHoach k SET k.MAWB = SoMaWB, k.FLT_No = FLT_No, k.FLT_Date = FLT_Date, k.FLT_Time = FLT_Time,
               k.intemdhl = Intem
        WHERE k.HAWB = SoHAWB;
    WHEN '2' THEN
        INSERT INTO HangXuat_KeHoach (MAWB, HAWB, FLT_No, FLT_Date, FLT_Time, intemdhl, NgayKeHoach)
        VALUES (SoMaWB, SoHAWB, FLT_No, FLT_Date, FLT_Time, Intem, CURDATE());
    ELSE BEGIN END;
    END CASE;
END$$

-- iu 0: all pieces in the warehouse; iu 1: those of one forwarder.
CREATE PROCEDURE Web_s_kehoach_list(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    SELECT c.SoMaWB AS SoMawb, c.SoHAWB AS SoHawb, c.SoShipment, c.KichThuoc, c.SoKien, c.TrongLuong, c.ViTri, c.FWD,
           c.GhiChuDNN, c.SoDNN, c.NgayNhap, c.GioNhap, c.NgayCanThucTe AS NgayGioCanXong, c.barcode_id, c.InTemDRAVARIO,
           c.KienSo AS Kien
    FROM CanDim c WHERE iu = '0' OR c.FWD = FWD ORDER BY c.NgayNhap, c.GioNhap, c.Id;
END$$

-- Dimensions: iu 0 by MAWB, 1 by HAWB (with its MAWB), 2 by MAWB and HAWB, 10 a HAWB's pieces with
-- their count, 11 every piece of a MAWB.
CREATE PROCEDURE Web_s_candim(IN iu VARCHAR(10), IN SoMaWB VARCHAR(20), IN SoHAWB VARCHAR(50))
BEGIN
    DECLARE vMawb VARCHAR(20);
    CASE iu
    WHEN '0' THEN
        SELECT c.TrongLuong, c.SoKien, c.KichThuoc FROM CanDim c WHERE c.SoMaWB = SoMaWB ORDER BY c.Id;
        SELECT DISTINCT c.SoHAWB FROM CanDim c WHERE c.SoMaWB = SoMaWB ORDER BY c.SoHAWB;
    WHEN '1' THEN
        SELECT MAX(c.SoMaWB) INTO vMawb FROM CanDim c WHERE c.SoHAWB = SoHAWB;
        SELECT c.TrongLuong, c.SoKien, c.KichThuoc FROM CanDim c WHERE c.SoHAWB = SoHAWB ORDER BY c.Id;
        SELECT DISTINCT c.SoHAWB FROM CanDim c WHERE c.SoMaWB = vMawb ORDER BY c.SoHAWB;
        SELECT vMawb AS SoMaWBtrave;
    WHEN '2' THEN
        SELECT c.TrongLuong, c.SoKien, c.KichThuoc FROM CanDim c WHERE c.SoMaWB = SoMaWB AND c.SoHAWB = SoHAWB ORDER BY c.Id;
        SELECT DISTINCT c.SoHAWB FROM CanDim c WHERE c.SoMaWB = SoMaWB ORDER BY c.SoHAWB;
    WHEN '10' THEN
        SELECT c.TrongLuong, c.SoKien, c.KichThuoc FROM CanDim c WHERE c.SoMaWB = SoMaWB AND c.SoHAWB = SoHAWB ORDER BY c.Id;
        SELECT IFNULL(SUM(c.SoKien), 0) AS Kien FROM CanDim c WHERE c.SoMaWB = SoMaWB AND c.SoHAWB = SoHAWB;
    WHEN '11' THEN
        SELECT c.SoHAWB, CONCAT(c.NgayNhap, ' ', c.GioNhap) AS NgayGioNhap, c.NgayCanThucTe, c.SoDNN, c.KienSo,
               c.SoShipment, c.KichThuoc, c.SoKien, c.TrongLuong, c.ViTri, c.FWD, c.GhiChuDNN
        FROM CanDim c WHERE c.SoMaWB = SoMaWB ORDER BY c.SoHAWB, c.Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Xem_s_candim_excel(IN iu VARCHAR(10), IN SoMaWB VARCHAR(20), IN SoHAWB VARCHAR(50))
BEGIN
    SELECT IFNULL(NULLIF(c.SoHAWB, ''), c.SoMaWB) AS SoMAWBHAWB, CAST(c.TrongLuong AS SIGNED) AS TrongLuong, c.SoKien,
           c.KichThuoc
    FROM CanDim c WHERE c.SoMaWB = SoMaWB ORDER BY c.SoHAWB, c.Id;
END$$

-- iu 0 lists the airlines, 1 adds one, 2 deletes one by ID.
CREATE PROCEDURE Web_S_Airline_AWB(IN iu VARCHAR(10), IN ID VARCHAR(20), IN DauAWB VARCHAR(3), IN AirlinesName VARCHAR(200),
    IN IATADesignator VARCHAR(5), IN ICAODesignator VARCHAR(5), IN _CountryTerritory VARCHAR(100), IN HienThi VARCHAR(10))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT a.ID, a.DauAWB, a.AirlinesName, a.IATADesignator, a.ICAODesignator, a._CountryTerritory, a.HienThi
        FROM Airline_AWB a ORDER BY a.DauAWB;
    WHEN '1' THEN
        INSERT INTO Airline_AWB (DauAWB, AirlinesName, IATADesignator, ICAODesignator, _CountryTerritory)
        VALUES (DauAWB, AirlinesName, IATADesignator, ICAODesignator, _CountryTerritory);
    WHEN '2' THEN DELETE FROM Airline_AWB WHERE Airline_AWB.ID = ID;
    ELSE BEGIN END;
    END CASE;
END$$

-- The MAWBs that left the warehouse between two dates, for one forwarder or ALL.
CREATE PROCEDURE Web_S_BaoCaoHangXuat(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN FWD VARCHAR(50))
BEGIN
    SELECT h.mawb AS SoMaWB, h.pcs AS SoKien, h.gw AS TrongLuong, DATE(h.flightDateTime) AS NgayBayBK, h.TenHang,
           h.numberPlate AS BKSXeXuat, DATE(h.exportDateTime) AS NgayXuat, TIME(h.exportDateTime) AS GioXuat, h.MaPV,
           h.fwd AS FWD, h.flightNo AS ChuyenBay, h.warehouse AS Warehouse
    FROM HangXuat h
    WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay) AND (FWD = 'ALL' OR FWD = '' OR h.fwd = FWD)
    ORDER BY h.exportDateTime;
END$$

CREATE PROCEDURE Web_S_BaoCaoHangXuatASG(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN FWD VARCHAR(50))
BEGIN
    CALL Web_S_BaoCaoHangXuat(iu, tungay, denngay, FWD);
END$$

-- iu 0: what left on the day NgayXuat by warehouse and customer; iu 1: by month of that year (this
-- year when NgayXuat is empty), the customers with their forwarders, and that day's figures.
CREATE PROCEDURE WEB_S_QuanLyHangXuat_ThongKeSanLuong(IN iu VARCHAR(10), IN NgayXuat VARCHAR(30))
BEGIN
    DECLARE vNgay DATE DEFAULT IFNULL(DATE(NULLIF(NgayXuat, '')), CURDATE());
    IF iu = '1' THEN
        SELECT MONTH(h.exportDateTime) AS thang, SUM(h.pcs) AS SoKien, SUM(h.gw) AS TrongLuong, h.warehouse AS MaKho,
               h.KhachHang, h.fwd AS FWD
        FROM HangXuat h WHERE YEAR(h.exportDateTime) = YEAR(vNgay)
        GROUP BY MONTH(h.exportDateTime), h.warehouse, h.KhachHang, h.fwd ORDER BY thang;
        SELECT DISTINCT h.KhachHang, h.fwd AS FWD FROM HangXuat h WHERE h.KhachHang IS NOT NULL ORDER BY h.KhachHang;
    END IF;
    SELECT SUM(h.pcs) AS Pcs, SUM(h.gw) AS Gw, h.warehouse AS MaKho, h.KhachHang, h.fwd AS FWD
    FROM HangXuat h WHERE DATE(h.exportDateTime) = vNgay GROUP BY h.warehouse, h.KhachHang, h.fwd;
END$$

-- Yesterday's exports and receipts per warehouse (BN, HP), then this year's exports by month.
CREATE PROCEDURE Web_trangthaihangxuat_thongkesl()
BEGIN
    SELECT
        (SELECT IFNULL(SUM(h.pcs), 0) FROM HangXuat h WHERE h.warehouse = 'BN' AND DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY) AS bn_expyesterday_pcs,
        (SELECT IFNULL(SUM(h.gw), 0) FROM HangXuat h WHERE h.warehouse = 'BN' AND DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY) AS bn_expyesterday_kgs,
        (SELECT IFNULL(SUM(h.pcs), 0) FROM HangXuat h WHERE h.warehouse = 'HP' AND DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY) AS hp_expyesterday_pcs,
        (SELECT IFNULL(SUM(h.gw), 0) FROM HangXuat h WHERE h.warehouse = 'HP' AND DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY) AS hp_expyesterday_kgs,
        (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.MaKho = 'BN' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS bn_inyesterday_pcs,
        (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.MaKho = 'BN' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS bn_inyesterday_kgs,
        (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.MaKho = 'HP' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS hp_inyesterday_pcs,
        (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.MaKho = 'HP' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS hp_inyesterday_kgs;
    SELECT MONTH(h.exportDateTime) AS thang, SUM(h.pcs) AS sokien, SUM(h.gw) AS trongluong, h.warehouse AS kho
    FROM HangXuat h WHERE YEAR(h.exportDateTime) = YEAR(CURDATE())
    GROUP BY MONTH(h.exportDateTime), h.warehouse ORDER BY thang, kho;
END$$

-- The export board: what stands in the BN warehouse (not yet left) and per forwarder, what left and
-- came in yesterday and today; then the same for HP.
CREATE PROCEDURE Web_S_TrangThaiHangXuatExport()
BEGIN
    SELECT
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN h.pcs END), 0) AS bn_total_pcs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN h.gw END), 0) AS bn_total_kgs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN h.skid END), 0) AS bn_include_skid,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN h.carton END), 0) AS bn_include_carton,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN 1 END), 0) AS bn_mawb_pcs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN h.gw END), 0) AS bn_mawb_kgs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND h.TrangThai < 6 THEN h.vol END), 0) AS bn_volume_cbm,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY THEN h.pcs END), 0) AS bn_expyesterday_pcs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY THEN h.gw END), 0) AS bn_expyesterday_kgs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND DATE(h.exportDateTime) = CURDATE() THEN h.pcs END), 0) AS bn_exptoday_pcs,
        IFNULL(SUM(CASE WHEN h.warehouse = 'BN' AND DATE(h.exportDateTime) = CURDATE() THEN h.gw END), 0) AS bn_exptoday_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'DRAVARIO' AND h.TrangThai < 6 THEN h.pcs END), 0) AS dravario_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'DRAVARIO' AND h.TrangThai < 6 THEN h.gw END), 0) AS dravario_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'AGI' AND h.TrangThai < 6 THEN h.pcs END), 0) AS agi_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'AGI' AND h.TrangThai < 6 THEN h.gw END), 0) AS agi_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'SCK' AND h.TrangThai < 6 THEN h.pcs END), 0) AS sck_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'SCK' AND h.TrangThai < 6 THEN h.gw END), 0) AS sck_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'EI' AND h.TrangThai < 6 THEN h.pcs END), 0) AS ei_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'EI' AND h.TrangThai < 6 THEN h.gw END), 0) AS ei_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'GOOGLE' AND h.TrangThai < 6 THEN h.pcs END), 0) AS google_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'GOOGLE' AND h.TrangThai < 6 THEN h.gw END), 0) AS google_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'PT' AND h.TrangThai < 6 THEN h.pcs END), 0) AS pt_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'PT' AND h.TrangThai < 6 THEN h.gw END), 0) AS pt_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'EFL' AND h.TrangThai < 6 THEN h.pcs END), 0) AS efl_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'EFL' AND h.TrangThai < 6 THEN h.gw END), 0) AS efl_kgs,
        IFNULL(SUM(CASE WHEN h.fwd = 'APX' AND h.TrangThai < 6 THEN h.pcs END), 0) AS apx_pcs,
        IFNULL(SUM(CASE WHEN h.fwd = 'APX' AND h.TrangThai < 6 THEN h.gw END), 0) AS apx_kgs,
        (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.MaKho = 'BN' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS bn_inyesterday_pcs,
        (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.MaKho = 'BN' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS bn_inyesterday_kgs,
        (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.MaKho = 'BN' AND c.NgayNhap = CURDATE()) AS bn_intoday_pcs,
        (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.MaKho = 'BN' AND c.NgayNhap = CURDATE()) AS bn_intoday_kgs
    FROM HangXuat h;
    SELECT
        IFNULL(SUM(CASE WHEN h.TrangThai < 6 THEN h.pcs END), 0) AS hp_total_pcs,
        IFNULL(SUM(CASE WHEN h.TrangThai < 6 THEN h.gw END), 0) AS hp_total_kgs,
        IFNULL(SUM(CASE WHEN DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY THEN h.pcs END), 0) AS hp_expyesterday_pcs,
        IFNULL(SUM(CASE WHEN DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY THEN h.gw END), 0) AS hp_expyesterday_kgs,
        IFNULL(SUM(CASE WHEN DATE(h.exportDateTime) = CURDATE() THEN h.pcs END), 0) AS hp_exptoday_pcs,
        IFNULL(SUM(CASE WHEN DATE(h.exportDateTime) = CURDATE() THEN h.gw END), 0) AS hp_exptoday_kgs,
        (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.MaKho = 'HP' AND c.NgayNhap = CURDATE()) AS hp_intoday_pcs,
        (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.MaKho = 'HP' AND c.NgayNhap = CURDATE()) AS hp_intoday_kgs,
        (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.MaKho = 'HP' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS hp_inyesterday_pcs,
        (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.MaKho = 'HP' AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY) AS hp_inyesterday_kgs
    FROM HangXuat h WHERE h.warehouse = 'HP';
END$$

-- The pieces of each MAWB in the warehouse for the booking file.
CREATE PROCEDURE WebCTTruyVanHangXuat_TaiFile(IN iu VARCHAR(10), IN MAWB VARCHAR(20))
BEGIN
    SELECT c.SoMaWB AS MAWB, c.SoHAWB AS HAWB, h.flightNo AS ChuyenBay,
           DATE_FORMAT(h.flightDateTime, '%c/%e/%Y %r') AS NgayBay, TIME(h.flightDateTime) AS GioBay, h.dest AS DiemDen,
           c.SoKien, c.TrongLuong, c.KichThuoc, c.SoKien AS DIMPCS, c.KienSo AS DIMPCS2
    FROM CanDim c LEFT JOIN HangXuat h ON h.mawb = c.SoMaWB
    WHERE c.SoMaWB = MAWB ORDER BY c.SoHAWB, c.Id;
END$$

-- The MAWBs with weighing-slip or invoice images (iu 0: all, else those of one forwarder).
CREATE PROCEDURE APP_S_QuanLyHangXuat_IMG(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    SELECT i.MAWB, h.flightNo, i.Loai, h.pcs, h.gw
    FROM HangXuat_IMG i JOIN HangXuat h ON h.mawb = i.MAWB
    WHERE iu = '0' OR h.fwd = FWD ORDER BY i.Id DESC;
END$$

CREATE PROCEDURE Web_GetKiemTon()
BEGIN
    SELECT k.GioKiem, k.GhiChu FROM KiemTon k ORDER BY k.GioKiem DESC LIMIT 1;
END$$

-- Pieces with no location: how many, then which.
CREATE PROCEDURE WebDemViTriSai()
BEGIN
    SELECT COUNT(*) AS Vitri FROM CanDim c WHERE IFNULL(c.ViTri, '') = '';
    SELECT c.SoDNN, c.ViTri, c.KienSo, c.FWD, c.NgayNhap, c.GioNhap FROM CanDim c WHERE IFNULL(c.ViTri, '') = '' ORDER BY c.NgayNhap, c.Id;
END$$

-- DNN whose pieces in the warehouse don't add up to the piece count declared on their HAWB plan.
CREATE PROCEDURE WebDNNDS()
BEGIN
    SELECT c.SoDNN, k.EST_PCS AS SoKienKhaiBao, SUM(c.SoKien) AS SoKienThucTe
    FROM CanDim c JOIN HangXuat_KeHoach k ON k.DO_DNN = c.SoDNN
    GROUP BY c.SoDNN, k.EST_PCS HAVING SUM(c.SoKien) <> k.EST_PCS ORDER BY c.SoDNN;
END$$

-- DNN whose pieces stand at more than one location.
CREATE PROCEDURE WebDNNKhacViTri()
BEGIN
    SELECT c.SoDNN, GROUP_CONCAT(DISTINCT c.ViTri ORDER BY c.ViTri SEPARATOR ', ') AS ViTri
    FROM CanDim c WHERE IFNULL(c.SoDNN, '') <> '' AND IFNULL(c.ViTri, '') <> ''
    GROUP BY c.SoDNN HAVING COUNT(DISTINCT c.ViTri) > 1 ORDER BY c.SoDNN;
END$$

-- Export reports: 1 supervision list (by forwarder), 2 weight by forwarder and destination per day,
-- 6 weight by forwarder and destination per month of the year, 10 weight by warehouse and 11 by destination (each with its total), 15 export times against the
-- cut-offs, 18 the forwarders.
CREATE PROCEDURE WebBaoCao(IN baocao VARCHAR(30), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN FWD VARCHAR(50))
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
    WHEN '6' THEN
        SELECT h.fwd, h.dest, SUM(h.gw) AS TrongLuong, MONTH(h.exportDateTime) AS Thang
        FROM HangXuat h WHERE YEAR(h.exportDateTime) = YEAR(tungay)
        GROUP BY h.fwd, h.dest, MONTH(h.exportDateTime) ORDER BY h.fwd, h.dest, Thang;
    WHEN '10' THEN
        SELECT IFNULL(h.warehouse, '') AS MaKho, SUM(h.gw) AS TrongLuong
        FROM HangXuat h WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
        GROUP BY IFNULL(h.warehouse, '') ORDER BY MaKho;
        SELECT IFNULL(SUM(h.gw), 0) AS TongTrongLuong
        FROM HangXuat h WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay);
    WHEN '11' THEN
        SELECT h.dest, SUM(h.gw) AS TrongLuong
        FROM HangXuat h WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
        GROUP BY h.dest ORDER BY h.dest;
        SELECT IFNULL(SUM(h.gw), 0) AS TongTrongLuong
        FROM HangXuat h WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay);
    WHEN '15' THEN
        SELECT h.mawb, h.pcs AS sokien, h.gw AS trongluong, h.flightNo AS chuyenbay,
               DATE_FORMAT(h.flightDateTime, '%d/%m/%Y') AS ngaybay, TIME_FORMAT(h.flightDateTime, '%H:%i') AS giobay,
               h.dest AS diemden, IFNULL(DATE_FORMAT(h.sliDateTime, '%d/%m/%Y'), '') AS ngaylamsli,
               IFNULL(TIME_FORMAT(h.sliDateTime, '%H:%i'), '') AS giolamsli, h.numberPlate AS bksxexuat,
               DATE_FORMAT(h.exportDateTime, '%d/%m/%Y') AS ngayxuat, TIME_FORMAT(h.exportDateTime, '%H:%i') AS gioxuat,
               h.fwd, IFNULL(DATE_FORMAT(h.cutot, '%d/%m/%Y %H:%i'), '') AS cutot,
               IFNULL(DATE_FORMAT(h.cute, '%d/%m/%Y %H:%i'), '') AS cute
        FROM HangXuat h WHERE DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
        ORDER BY h.exportDateTime;
    WHEN '18' THEN
        SELECT DISTINCT h.fwd AS FWD FROM HangXuat h WHERE IFNULL(h.fwd, '') <> '' ORDER BY h.fwd;
    ELSE BEGIN END;
    END CASE;
END$$

-- The export status board (the same figures as the export board of QuanLyHangXuat).
CREATE PROCEDURE Web_TrangThaiHangXuat()
BEGIN
    CALL Web_S_TrangThaiHangXuatExport();
END$$

CREATE PROCEDURE Web_TrangThaiHangXuat_ThongBao()
BEGIN
    SELECT t.Id, t.NoiDung FROM HangXuat_ThongBao t WHERE t.Loai = 'noti' ORDER BY t.NgayTao DESC, t.Id DESC;
    SELECT t.Id, t.NoiDung FROM HangXuat_ThongBao t WHERE t.Loai = 'loi' ORDER BY t.NgayTao DESC, t.Id DESC;
END$$

-- One export MAWB in detail, its columns in the order of the page's boxes.
CREATE PROCEDURE WebCTTruyVanHangXuat(IN tvsomawb VARCHAR(20))
BEGIN
    SELECT h.mawb, h.dest, h.fwd, DATE_FORMAT(h.sliDateTime, '%d/%m/%Y') AS NgayNhan, h.pcs,
           h.TenHang, TIME_FORMAT(h.sliDateTime, '%H:%i') AS GioLamSLI,
           (SELECT TIME_FORMAT(MAX(c.NgayCanThucTe), '%H:%i') FROM CanDim c WHERE c.SoMaWB = h.mawb) AS GioKTHang,
           h.gw, h.flightNo, h.MaPV AS MaXuLy,
           (SELECT GROUP_CONCAT(DISTINCT c.ViTri ORDER BY c.ViTri SEPARATOR ', ') FROM CanDim c WHERE c.SoMaWB = h.mawb) AS ViTri,
           t1.TenHienThi AS NhanVienKT, h.SanSang,
           DATE_FORMAT(h.flightDateTime, '%d/%m/%Y') AS NgayBay,
           (SELECT GROUP_CONCAT(DISTINCT k.DO_DNN SEPARATOR ', ') FROM HangXuat_KeHoach k WHERE k.MAWB = h.mawb) AS ToKhaiHQ,
           h.KhachHang AS MaDV, h.remark AS GhiChu, TIME_FORMAT(h.flightDateTime, '%H:%i') AS GioBay, h.MaTheoDoi AS SoBBBG,
           DATE_FORMAT(h.exportDateTime, '%d/%m/%Y') AS NgayXuat, h.NPAN AS SoNiemPhongHQ, t2.TenHienThi AS NVXuat,
           h.DaXuat, h.numberPlate AS BKSXeXuat, TIME_FORMAT(h.exportDateTime, '%H:%i') AS GioXuat,
           h.MaPV AS SoNiemPhongAN, h.DuyetGiaoHangNBA AS GhiChuXuat
    FROM HangXuat h LEFT JOIN TaiKhoan t1 ON t1.Id = h.NVCapNhatLabel LEFT JOIN TaiKhoan t2 ON t2.Id = h.NguoiCapNhat
    WHERE h.mawb = tvsomawb;
END$$

DELIMITER ;
