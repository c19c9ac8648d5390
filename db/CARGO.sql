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

-- Files: attachments of a payment record (AjaxFileUploader.ashx.cs stores them on the FTP server under
-- ThanhToan/<id>/ and marks the record; ThanhToan.aspx clears the mark when its last file is deleted).
DELIMITER $$

CREATE PROCEDURE Web_s_thanhtoan_dinhkem(IN iu VARCHAR(10), IN id VARCHAR(50), IN dinhkem VARCHAR(10))
BEGIN
    UPDATE ThanhToan t SET t.dinhkem = dinhkem WHERE t.id = id;
END$$

DELIMITER ;

-- Office: daily reports, work news board, error log, document roll-out, customs letters, health declarations

CREATE TABLE BaoCaoNgay_MauBaoCao (
    Id INT AUTO_INCREMENT PRIMARY KEY, BoPhan VARCHAR(100), MauBaoCao TEXT, ThuTu INT
);
CREATE TABLE BaoCaoNgay_UserBaoCao (
    Id INT AUTO_INCREMENT PRIMARY KEY, WebUserId INT, MauBaoCao INT
);
CREATE TABLE BaoCaoNgay_BaoCao (
    Id INT AUTO_INCREMENT PRIMARY KEY, MauBaoCaoId INT, NgayBaoCao DATE, NoiDungBaoCao TEXT,
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE CongViec_BangTin (
    Id INT AUTO_INCREMENT PRIMARY KEY, HoanThanh INT DEFAULT 0, NgayHoanThanh DATETIME, UuTien VARCHAR(50),
    BoPhan VARCHAR(100), CaNhan VARCHAR(50), NgayBatDau DATETIME, HanKetThuc DATETIME, NoiDung TEXT, SuaNoiDung VARCHAR(10),
    PhanLoai VARCHAR(100), NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);
CREATE TABLE CongViec_ThucHien (
    Id INT AUTO_INCREMENT PRIMARY KEY, BangTinId INT, UserId VARCHAR(50), NoiDung TEXT,
    NgayTao DATETIME DEFAULT NOW(), NgaySua DATETIME
);
-- Who may be given work: a department, or a person (an account's Id) in it.
CREATE TABLE CongViec_DoiTuong (
    Id INT AUTO_INCREMENT PRIMARY KEY, BoPhan VARCHAR(100), CaNhan VARCHAR(50), Admin VARCHAR(10), GhiChu VARCHAR(500),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);
-- Mailing lists, one group_ a report.
CREATE TABLE EmailList (
    id INT AUTO_INCREMENT PRIMARY KEY, email_name VARCHAR(200), email VARCHAR(200), type_ VARCHAR(10),
    active VARCHAR(10) DEFAULT '1', group_ VARCHAR(50), dgr VARCHAR(10), eusu VARCHAR(10)
);

CREATE TABLE QuanLyLoi_DanhSach (
    Id INT AUTO_INCREMENT PRIMARY KEY, MaSo VARCHAR(50), BoPhan VARCHAR(100), NgayPhatSinh DATETIME, NoiDung TEXT,
    ViTriPhatSinh VARCHAR(200), NguyenNhan TEXT, XuLy TEXT, CaNhanDonViNhanBaoCao VARCHAR(300), HienThi VARCHAR(10) DEFAULT '1',
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);
CREATE TABLE QuanLyLoi_DanhSachNhanVien (
    Id INT AUTO_INCREMENT PRIMARY KEY, DanhSachId INT, NhanVienId VARCHAR(50), MaKhachHang VARCHAR(50), Loai VARCHAR(50)
);
CREATE TABLE QuanLyLoi_DanhMucHuongDan (
    Id INT AUTO_INCREMENT PRIMARY KEY, MaSo VARCHAR(50), NoiDung TEXT, ViTri VARCHAR(200), NguyenNhan TEXT, CacBuocXuLy TEXT,
    TrachNhiemXuLy VARCHAR(300), TrachNhiemKiemTra VARCHAR(300), CaNhanDonViNhanBaoCao VARCHAR(300), TrachNhiemTheoDoi VARCHAR(300),
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);
CREATE TABLE QuanLyLoi_PheDuyet (
    Id INT AUTO_INCREMENT PRIMARY KEY, DanhSachId INT, PhuongAnXuLy TEXT, LyDo TEXT, NgayYeuCauXuLyXong DATETIME,
    NguoiPheDuyet VARCHAR(50), NgayPheDuyet DATETIME, NgaySuaPheDuyet DATETIME, KiemTraXacNhan TEXT, BienPhapTiepTheo TEXT,
    NgayKiemTra DATETIME, NguoiKiemTra VARCHAR(50), NgayCapNhatKiemTra DATETIME, NgaySuaCapNhatKiemTra DATETIME,
    XacNhanDongSuVu VARCHAR(10), NguoiXacNhanDongSuVu VARCHAR(50), NgayXacNhanDongSuVu DATETIME
);

CREATE TABLE Airlines (
    Prefix CHAR(3) PRIMARY KEY, IATADesignator VARCHAR(3), AirlinesName VARCHAR(100)
);
CREATE TABLE TrienKhaiVanBan (
    Id INT AUTO_INCREMENT PRIMARY KEY, KhoHang VARCHAR(100), HangHangKhong VARCHAR(100), ViTri VARCHAR(200), BoPhan VARCHAR(100),
    NgayTrienKhai DATETIME, NgayHieuLuc DATETIME, NgayHetHieuLuc DATETIME, NoiDung TEXT, NoiDungChiTiet TEXT, PhanLoai VARCHAR(100),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE QuanLyCongVanHQ_CongVan (
    Id INT AUTO_INCREMENT PRIMARY KEY, CongVan VARCHAR(300),
    NguoiTao VARCHAR(50), NgayGioTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgayGioSua DATETIME
);
CREATE TABLE QuanLyCongVanHQ_KhachHang (
    Id INT AUTO_INCREMENT PRIMARY KEY, MaKhachHang VARCHAR(50), KhachHang VARCHAR(300), DiaChi VARCHAR(500),
    NguoiTao VARCHAR(50), NgayGioTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgayGioSua DATETIME
);
CREATE TABLE QuanLyCongVanHQ_Kho (
    Id INT AUTO_INCREMENT PRIMARY KEY, MaKho VARCHAR(50), TenKho VARCHAR(300),
    NguoiTao VARCHAR(50), NgayGioTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgayGioSua DATETIME
);
CREATE TABLE QuanLyCongVanHQ_DanhSach (
    Id INT AUTO_INCREMENT PRIMARY KEY, CongVanId INT, NgayGioCongVan DATETIME, KhachHangGuiId INT, SoMawb VARCHAR(50),
    SoHawb VARCHAR(50), KhachHangSuaId INT, NoiDung TEXT, KhoId INT,
    NguoiTao VARCHAR(50), NgayGioTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgayGioSua DATETIME
);

CREATE TABLE KhaiBaoYTe_KhaiBao (
    Id INT AUTO_INCREMENT PRIMARY KEY, NgayKhaiBao DATE, NhanVienId VARCHAR(50), HoTen VARCHAR(200), NamSinh VARCHAR(10),
    GioiTinh VARCHAR(20), CongTy VARCHAR(200), CMT_HoChieu VARCHAR(50), QuocTich VARCHAR(100), SDT VARCHAR(50),
    DiaChiThuongTru VARCHAR(500), DauHieu1 VARCHAR(10), DauHieu2 VARCHAR(10), DauHieu3 VARCHAR(10), DauHieu4 VARCHAR(10),
    DauHieu5 VARCHAR(10), DauHieu6 VARCHAR(10), TiepXuc1 VARCHAR(10), TiepXuc2 VARCHAR(10), TiepXuc3 VARCHAR(10),
    TiepXuc4 VARCHAR(10), NgayTao DATETIME DEFAULT NOW()
);

DELIMITER $$

CREATE PROCEDURE Web_S_BaoCaoNgay_MauBaoCao(IN iu VARCHAR(10), IN Id VARCHAR(50), IN BoPhan VARCHAR(100),
    IN MauBaoCao TEXT, IN ThuTu VARCHAR(10))
BEGIN
    SELECT m.Id, m.BoPhan, m.MauBaoCao, m.ThuTu FROM BaoCaoNgay_MauBaoCao m ORDER BY m.ThuTu;
END$$

CREATE PROCEDURE Web_S_BaoCaoNgay_UserBaoCao(IN iu VARCHAR(10), IN id VARCHAR(50), IN WebUserId VARCHAR(50), IN MauBaoCao VARCHAR(50))
BEGIN
    -- The report forms that a user writes.
    SELECT u.MauBaoCao FROM BaoCaoNgay_UserBaoCao u WHERE u.WebUserId = WebUserId;
END$$

CREATE PROCEDURE Web_S_BaoCaoNgay_BaoCao(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MauBaoCaoId VARCHAR(50),
    IN NgayBaoCao VARCHAR(50), IN NoiDungBaoCao TEXT, IN Nguoi VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT b.Id, b.MauBaoCaoId, b.NgayBaoCao, b.NoiDungBaoCao, m.ThuTu, b.NgayTao, b.NguoiTao, b.NgaySua, b.NguoiSua
        FROM BaoCaoNgay_BaoCao b LEFT JOIN BaoCaoNgay_MauBaoCao m ON m.Id = b.MauBaoCaoId
        ORDER BY b.NgayBaoCao DESC, m.ThuTu;
    WHEN '1' THEN
        INSERT INTO BaoCaoNgay_BaoCao (MauBaoCaoId, NgayBaoCao, NoiDungBaoCao, NguoiTao) VALUES (MauBaoCaoId, NgayBaoCao, NoiDungBaoCao, Nguoi);
    WHEN '2' THEN
        UPDATE BaoCaoNgay_BaoCao b SET b.MauBaoCaoId = MauBaoCaoId, b.NgayBaoCao = NgayBaoCao, b.NoiDungBaoCao = NoiDungBaoCao,
            b.NguoiSua = Nguoi, b.NgaySua = NOW()
        WHERE b.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_CongViec_BangTin(IN iu VARCHAR(10), IN Id VARCHAR(50), IN HoanThanh VARCHAR(10), IN NgayBatDau VARCHAR(50),
    IN HanKetThuc VARCHAR(50), IN UuTien VARCHAR(50), IN SuaNoiDung VARCHAR(10), IN NoiDung TEXT, IN BoPhan VARCHAR(100),
    IN CaNhan VARCHAR(50), IN NguoiTaoSua VARCHAR(50), IN tungay VARCHAR(50), IN denngay VARCHAR(50), IN userid VARCHAR(50),
    IN PhanLoai VARCHAR(100))
BEGIN
    CASE
    WHEN iu IN ('0', '4') THEN -- the work between two days, or one item; then what was done on it
        CREATE TEMPORARY TABLE IF NOT EXISTS tmp_BangTin (Id INT PRIMARY KEY);
        DELETE FROM tmp_BangTin;
        INSERT INTO tmp_BangTin SELECT b.Id FROM CongViec_BangTin b
        WHERE (iu = '4' AND b.Id = Id)
           OR (iu = '0' AND DATE(b.NgayBatDau) <= DATE(denngay) AND (b.HanKetThuc IS NULL OR DATE(b.HanKetThuc) >= DATE(tungay)));
        SELECT b.Id, b.HoanThanh, b.UuTien, b.BoPhan, c.TenHienThi AS CaNhan, b.CaNhan AS CaNhanId,
               DATE_FORMAT(b.NgayBatDau, '%Y-%m-%d %H:%i') AS NgayBatDau, DATE_FORMAT(b.HanKetThuc, '%Y-%m-%d %H:%i') AS HanKetThuc,
               b.NoiDung, b.SuaNoiDung, b.PhanLoai, t.TenHienThi AS NguoiTao, b.NguoiTao AS NguoiTaoId, b.NgayTao,
               s.TenHienThi AS NguoiSua, b.NguoiSua AS NguoiSuaId, b.NgaySua
        FROM CongViec_BangTin b JOIN tmp_BangTin k ON k.Id = b.Id
        LEFT JOIN TaiKhoan c ON c.Id = b.CaNhan LEFT JOIN TaiKhoan t ON t.Id = b.NguoiTao LEFT JOIN TaiKhoan s ON s.Id = b.NguoiSua
        ORDER BY b.NgayBatDau;
        SELECT h.Id, h.BangTinId, h.UserId, a.TenHienThi AS FullName, h.NoiDung, h.NgayTao, h.NgaySua
        FROM CongViec_ThucHien h JOIN tmp_BangTin k ON k.Id = h.BangTinId LEFT JOIN TaiKhoan a ON a.Id = h.UserId
        ORDER BY h.Id;
    WHEN iu = '1' THEN
        INSERT INTO CongViec_BangTin (HoanThanh, NgayBatDau, HanKetThuc, UuTien, SuaNoiDung, NoiDung, BoPhan, CaNhan, PhanLoai, NguoiTao)
        VALUES (IFNULL(NULLIF(HoanThanh, ''), 0), NULLIF(NgayBatDau, ''), NULLIF(HanKetThuc, ''), UuTien, SuaNoiDung, NoiDung,
            BoPhan, CaNhan, PhanLoai, NguoiTaoSua);
    WHEN iu = '2' THEN
        UPDATE CongViec_BangTin b SET b.HoanThanh = IFNULL(NULLIF(HoanThanh, ''), 0), b.NgayBatDau = NULLIF(NgayBatDau, ''),
            b.HanKetThuc = NULLIF(HanKetThuc, ''), b.UuTien = UuTien, b.SuaNoiDung = SuaNoiDung, b.NoiDung = NoiDung,
            b.BoPhan = BoPhan, b.CaNhan = CaNhan, b.PhanLoai = PhanLoai, b.NguoiSua = NguoiTaoSua, b.NgaySua = NOW()
        WHERE b.Id = Id;
    WHEN iu = '3' THEN
        DELETE FROM CongViec_ThucHien WHERE CongViec_ThucHien.BangTinId = Id;
        DELETE FROM CongViec_BangTin WHERE CongViec_BangTin.Id = Id;
    WHEN iu = '5' THEN -- how far the work is done; done at 100
        UPDATE CongViec_BangTin b SET b.HoanThanh = IFNULL(NULLIF(HoanThanh, ''), 0),
            b.NgayHoanThanh = IF(HoanThanh = '100', NOW(), NULL), b.NguoiSua = NguoiTaoSua, b.NgaySua = NOW()
        WHERE b.Id = Id;
    WHEN iu = '6' THEN -- the shift hand-over: work open at the shift's end, and work done during it
        SELECT b.HanKetThuc, b.HoanThanh, b.NgayHoanThanh, b.PhanLoai, b.NoiDung
        FROM CongViec_BangTin b
        WHERE b.NgayBatDau <= GREATEST(STR_TO_DATE(NgayBatDau, '%c/%e/%Y %r'), STR_TO_DATE(HanKetThuc, '%c/%e/%Y %r'))
          AND (b.HoanThanh < 100 OR b.NgayHoanThanh BETWEEN LEAST(STR_TO_DATE(NgayBatDau, '%c/%e/%Y %r'), STR_TO_DATE(HanKetThuc, '%c/%e/%Y %r'))
                                                       AND GREATEST(STR_TO_DATE(NgayBatDau, '%c/%e/%Y %r'), STR_TO_DATE(HanKetThuc, '%c/%e/%Y %r')))
        ORDER BY b.HanKetThuc;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_CongViec_ThucHien(IN iu VARCHAR(10), IN Id VARCHAR(50), IN BangTinId VARCHAR(50), IN UserId VARCHAR(50),
    IN NoiDung TEXT, IN tungay VARCHAR(50), IN denngay VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN   -- the steps of a work item
        SELECT h.Id, h.BangTinId, h.UserId, a.TenHienThi AS FullName, h.NoiDung, h.NgayTao, h.NgaySua
        FROM CongViec_ThucHien h LEFT JOIN TaiKhoan a ON a.Id = h.UserId WHERE h.BangTinId = BangTinId ORDER BY h.Id;
    WHEN '4' THEN
        SELECT h.Id, h.BangTinId, h.UserId, a.TenHienThi AS FullName, h.NoiDung, h.NgayTao, h.NgaySua
        FROM CongViec_ThucHien h LEFT JOIN TaiKhoan a ON a.Id = h.UserId WHERE h.Id = Id;
    WHEN '1' THEN
        INSERT INTO CongViec_ThucHien (BangTinId, UserId, NoiDung) VALUES (BangTinId, UserId, NoiDung);
    WHEN '2' THEN
        UPDATE CongViec_ThucHien h SET h.NoiDung = NoiDung, h.NgaySua = NOW() WHERE h.Id = Id;
    WHEN '3' THEN
        DELETE FROM CongViec_ThucHien WHERE CongViec_ThucHien.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_congviec_doituong(IN iu VARCHAR(10), IN Id VARCHAR(50), IN BoPhan VARCHAR(100), IN CaNhan VARCHAR(50),
    IN Admin VARCHAR(10), IN GhiChu VARCHAR(500), IN NguoiTaoSua VARCHAR(50), IN userid VARCHAR(50))
BEGIN
    -- The departments, then the persons, that work can be given to.
    SELECT DISTINCT d.BoPhan AS _Value, d.BoPhan AS _Text FROM CongViec_DoiTuong d WHERE d.HienThi = '1' AND d.BoPhan <> '' ORDER BY d.BoPhan;
    SELECT d.CaNhan AS _Value, a.TenHienThi AS _Text FROM CongViec_DoiTuong d JOIN TaiKhoan a ON a.Id = d.CaNhan
    WHERE d.HienThi = '1' ORDER BY a.TenHienThi;
END$$

CREATE PROCEDURE Web_s_emaillist(IN iu VARCHAR(10), IN id VARCHAR(50), IN email_name VARCHAR(200), IN email VARCHAR(200),
    IN type VARCHAR(10), IN active VARCHAR(10), IN group_ VARCHAR(50), IN dgr VARCHAR(10), IN eusu VARCHAR(10))
BEGIN
    -- Who gets a report: 10 the shift hand-over (group_ 'BanGiaoCa'), 26 the GTT delivery report ('GTT').
    SELECT e.email, e.email_name, e.type_ FROM EmailList e
    WHERE e.active = '1' AND e.group_ = CASE iu WHEN '10' THEN 'BanGiaoCa' WHEN '26' THEN 'GTT' END;
END$$

CREATE PROCEDURE Web_S_QuanLyLoi_DanhSach(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MaSo VARCHAR(50), IN BoPhan VARCHAR(100),
    IN NgayPhatSinh VARCHAR(50), IN NoiDung TEXT, IN ViTriPhatSinh VARCHAR(200), IN NguyenNhan TEXT, IN XuLy TEXT,
    IN CaNhanDonViNhanBaoCao VARCHAR(300), IN NguoiTaoSua VARCHAR(50), IN TuNgay VARCHAR(50), IN DenNgay VARCHAR(50))
BEGIN
    CASE
    WHEN iu IN ('0', '4') THEN -- the errors between two days, or one; their staff; their approvals
        CREATE TEMPORARY TABLE IF NOT EXISTS tmp_Loi (Id INT PRIMARY KEY);
        DELETE FROM tmp_Loi;
        INSERT INTO tmp_Loi SELECT l.Id FROM QuanLyLoi_DanhSach l
        WHERE l.HienThi = '1' AND ((iu = '4' AND l.Id = Id) OR (iu = '0' AND DATE(l.NgayPhatSinh) BETWEEN DATE(TuNgay) AND DATE(DenNgay)));
        SELECT l.Id, l.MaSo, l.BoPhan, DATE_FORMAT(l.NgayPhatSinh, '%Y-%m-%d %H:%i') AS NgayPhatSinh, l.NoiDung, l.ViTriPhatSinh,
               l.NguyenNhan, l.XuLy, l.CaNhanDonViNhanBaoCao, l.NgayTao, t.TenHienThi AS NguoiTao, l.NgaySua,
               s.TenHienThi AS NguoiSua, l.NguoiTao AS NguoiTaoID
        FROM QuanLyLoi_DanhSach l JOIN tmp_Loi k ON k.Id = l.Id LEFT JOIN TaiKhoan t ON t.Id = l.NguoiTao LEFT JOIN TaiKhoan s ON s.Id = l.NguoiSua
        ORDER BY l.NgayPhatSinh DESC;
        SELECT n.Id, n.DanhSachId, n.NhanVienId, a.TenHienThi AS TenNhanVien, n.MaKhachHang, n.Loai
        FROM QuanLyLoi_DanhSachNhanVien n JOIN tmp_Loi k ON k.Id = n.DanhSachId LEFT JOIN TaiKhoan a ON a.Id = n.NhanVienId;
        SELECT p.Id, p.DanhSachId, p.PhuongAnXuLy, p.LyDo, p.NgayYeuCauXuLyXong, a.TenHienThi AS NguoiPheDuyet, p.NgayPheDuyet,
               p.NgaySuaPheDuyet, p.KiemTraXacNhan, p.BienPhapTiepTheo, p.NgayKiemTra, b.TenHienThi AS NguoiKiemTra,
               p.NgayCapNhatKiemTra, p.NgaySuaCapNhatKiemTra, p.XacNhanDongSuVu, c.TenHienThi AS NguoiXacNhanDongSuVu, p.NgayXacNhanDongSuVu
        FROM QuanLyLoi_PheDuyet p JOIN tmp_Loi k ON k.Id = p.DanhSachId LEFT JOIN TaiKhoan a ON a.Id = p.NguoiPheDuyet
        LEFT JOIN TaiKhoan b ON b.Id = p.NguoiKiemTra LEFT JOIN TaiKhoan c ON c.Id = p.NguoiXacNhanDongSuVu;
    WHEN iu = '1' THEN -- a new error; its Id comes back
        INSERT INTO QuanLyLoi_DanhSach (MaSo, BoPhan, NgayPhatSinh, NoiDung, ViTriPhatSinh, NguyenNhan, XuLy, CaNhanDonViNhanBaoCao, NguoiTao)
        VALUES (MaSo, BoPhan, NULLIF(NgayPhatSinh, ''), NoiDung, ViTriPhatSinh, NguyenNhan, XuLy, CaNhanDonViNhanBaoCao, NguoiTaoSua);
        SELECT LAST_INSERT_ID() AS SCOPE_IDENTITY;
    WHEN iu = '2' THEN
        UPDATE QuanLyLoi_DanhSach l SET l.MaSo = MaSo, l.BoPhan = BoPhan, l.NgayPhatSinh = NULLIF(NgayPhatSinh, ''), l.NoiDung = NoiDung,
            l.ViTriPhatSinh = ViTriPhatSinh, l.NguyenNhan = NguyenNhan, l.XuLy = XuLy, l.CaNhanDonViNhanBaoCao = CaNhanDonViNhanBaoCao,
            l.NguoiSua = NguoiTaoSua, l.NgaySua = NOW()
        WHERE l.Id = Id;
        SELECT Id AS SCOPE_IDENTITY;
    WHEN iu = '3' THEN
        UPDATE QuanLyLoi_DanhSach l SET l.HienThi = '0', l.NguoiSua = NguoiTaoSua, l.NgaySua = NOW() WHERE l.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_QuanLyLoi_DanhSachNhanVien(IN iu VARCHAR(10), IN Id VARCHAR(50), IN DanhSachId VARCHAR(50),
    IN NhanVienId VARCHAR(50), IN MaKhachHang VARCHAR(50), IN Loai VARCHAR(50))
BEGIN
    CASE iu
    WHEN '1' THEN
        INSERT INTO QuanLyLoi_DanhSachNhanVien (DanhSachId, NhanVienId, MaKhachHang, Loai) VALUES (DanhSachId, NhanVienId, MaKhachHang, Loai);
    WHEN '3' THEN -- an error's staff, all of them
        DELETE FROM QuanLyLoi_DanhSachNhanVien WHERE QuanLyLoi_DanhSachNhanVien.DanhSachId = DanhSachId;
    WHEN '5' THEN -- the staff to choose from
        SELECT a.Id, a.TenHienThi AS HoTen FROM TaiKhoan a ORDER BY a.TenHienThi;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_S_QuanLyLoi_DanhMucHuongDan(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MaSo VARCHAR(50), IN MaSo1 VARCHAR(50),
    IN MaSo2 VARCHAR(50), IN MaSo3 VARCHAR(50), IN NoiDung TEXT, IN ViTri VARCHAR(200), IN NguyenNhan TEXT, IN CacBuocXuLy TEXT,
    IN TrachNhiemXuLy VARCHAR(300), IN TrachNhiemKiemTra VARCHAR(300), IN CaNhanDonViNhanBaoCao VARCHAR(300),
    IN TrachNhiemTheoDoi VARCHAR(300), IN NguoiTaoSua VARCHAR(50))
BEGIN
    SELECT h.Id, h.MaSo, h.NoiDung, h.ViTri, h.NguyenNhan, h.CacBuocXuLy, h.TrachNhiemXuLy, h.TrachNhiemKiemTra,
           h.CaNhanDonViNhanBaoCao, h.TrachNhiemTheoDoi, h.NguoiTao, h.NgayTao, h.NguoiSua, h.NgaySua
    FROM QuanLyLoi_DanhMucHuongDan h WHERE iu = '0' OR h.Id = Id ORDER BY h.MaSo;
END$$

CREATE PROCEDURE Web_S_QuanLyLoi_PheDuyet(IN iu VARCHAR(10), IN Id VARCHAR(50), IN DanhSachId VARCHAR(50), IN PhuongAnXuLy TEXT,
    IN LyDo TEXT, IN NgayYeuCauXuLyXong VARCHAR(50), IN NguoiPheDuyet VARCHAR(50), IN KiemTraXacNhan TEXT, IN BienPhapTiepTheo TEXT,
    IN NgayKiemTra VARCHAR(50), IN NguoiKiemTra VARCHAR(50), IN NguoiXacNhanDongSuVu VARCHAR(50), IN TuNgay VARCHAR(50), IN DenNgay VARCHAR(50))
BEGIN
    CASE iu
    WHEN '1' THEN -- approved with a way to deal with it
        INSERT INTO QuanLyLoi_PheDuyet (DanhSachId, PhuongAnXuLy, LyDo, NgayYeuCauXuLyXong, NguoiPheDuyet, NgayPheDuyet)
        VALUES (DanhSachId, PhuongAnXuLy, LyDo, NULLIF(NgayYeuCauXuLyXong, ''), NguoiPheDuyet, NOW());
    WHEN '2' THEN -- checked
        UPDATE QuanLyLoi_PheDuyet p SET p.KiemTraXacNhan = KiemTraXacNhan, p.BienPhapTiepTheo = BienPhapTiepTheo,
            p.NgayKiemTra = NULLIF(NgayKiemTra, ''), p.NguoiKiemTra = NguoiKiemTra, p.NgayCapNhatKiemTra = IFNULL(p.NgayCapNhatKiemTra, NOW()),
            p.NgaySuaCapNhatKiemTra = NOW()
        WHERE p.Id = Id;
    WHEN '3' THEN -- the case closed
        UPDATE QuanLyLoi_PheDuyet p SET p.XacNhanDongSuVu = '1', p.NguoiXacNhanDongSuVu = NguoiXacNhanDongSuVu, p.NgayXacNhanDongSuVu = NOW()
        WHERE p.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_trienkhaivanban(IN iu VARCHAR(10), IN Id VARCHAR(50), IN KhoHang VARCHAR(100), IN HangHangKhong VARCHAR(100),
    IN ViTri VARCHAR(200), IN BoPhan VARCHAR(100), IN NgayTrienKhai VARCHAR(50), IN NgayHieuLuc VARCHAR(50), IN NgayHetHieuLuc VARCHAR(50),
    IN NoiDung TEXT, IN NoiDungChiTiet TEXT, IN PhanLoai VARCHAR(100), IN HienThi VARCHAR(10), IN NguoiTaoSua VARCHAR(50), IN NgayTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT v.Id, v.KhoHang, v.HangHangKhong, v.ViTri, v.BoPhan, v.NgayTrienKhai, v.NgayHieuLuc, v.NgayHetHieuLuc, v.NoiDung,
               v.NoiDungChiTiet, v.PhanLoai, a.TenHienThi AS NguoiTao, v.NgayTao, v.NguoiTao AS NguoiTaoID
        FROM TrienKhaiVanBan v LEFT JOIN TaiKhoan a ON a.Id = v.NguoiTao WHERE v.HienThi = '1' ORDER BY v.NgayTrienKhai DESC;
    WHEN '4' THEN
        SELECT v.Id, v.KhoHang, v.HangHangKhong, v.ViTri, v.BoPhan, v.NgayTrienKhai, v.NgayHieuLuc, v.NgayHetHieuLuc, v.NoiDung,
               v.NoiDungChiTiet, v.PhanLoai, a.TenHienThi AS NguoiTao, v.NgayTao, v.NguoiTao AS NguoiTaoID
        FROM TrienKhaiVanBan v LEFT JOIN TaiKhoan a ON a.Id = v.NguoiTao WHERE v.Id = Id;
    WHEN '1' THEN
        INSERT INTO TrienKhaiVanBan (KhoHang, HangHangKhong, ViTri, BoPhan, NgayTrienKhai, NgayHieuLuc, NgayHetHieuLuc, NoiDung,
            NoiDungChiTiet, PhanLoai, NguoiTao)
        VALUES (KhoHang, HangHangKhong, ViTri, BoPhan, NULLIF(NgayTrienKhai, ''), NULLIF(NgayHieuLuc, ''), NULLIF(NgayHetHieuLuc, ''),
            NoiDung, NoiDungChiTiet, PhanLoai, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE TrienKhaiVanBan v SET v.KhoHang = KhoHang, v.HangHangKhong = HangHangKhong, v.ViTri = ViTri, v.BoPhan = BoPhan,
            v.NgayTrienKhai = NULLIF(NgayTrienKhai, ''), v.NgayHieuLuc = NULLIF(NgayHieuLuc, ''), v.NgayHetHieuLuc = NULLIF(NgayHetHieuLuc, ''),
            v.NoiDung = NoiDung, v.NoiDungChiTiet = NoiDungChiTiet, v.PhanLoai = PhanLoai, v.NguoiSua = NguoiTaoSua, v.NgaySua = NOW()
        WHERE v.Id = Id;
    WHEN '3' THEN
        UPDATE TrienKhaiVanBan v SET v.HienThi = '0', v.NguoiSua = NguoiTaoSua, v.NgaySua = NOW() WHERE v.Id = Id;
    WHEN '5' THEN -- the airlines to choose from
        SELECT a.IATADesignator AS Airlines FROM Airlines a ORDER BY a.IATADesignator;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_quanlycongvanhq_CongVan(IN iu VARCHAR(10), IN Id VARCHAR(50), IN CongVan VARCHAR(300), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN SELECT c.* FROM QuanLyCongVanHQ_CongVan c ORDER BY c.CongVan;
    WHEN '4' THEN SELECT c.* FROM QuanLyCongVanHQ_CongVan c WHERE c.Id = Id;
    WHEN '1' THEN INSERT INTO QuanLyCongVanHQ_CongVan (CongVan, NguoiTao) VALUES (CongVan, NguoiTaoSua);
    WHEN '2' THEN UPDATE QuanLyCongVanHQ_CongVan c SET c.CongVan = CongVan, c.NguoiSua = NguoiTaoSua, c.NgayGioSua = NOW() WHERE c.Id = Id;
    WHEN '3' THEN DELETE FROM QuanLyCongVanHQ_CongVan WHERE QuanLyCongVanHQ_CongVan.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_quanlycongvanhq_KhachHang(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MaKhachHang VARCHAR(50),
    IN KhachHang VARCHAR(300), IN DiaChi VARCHAR(500), IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN SELECT k.* FROM QuanLyCongVanHQ_KhachHang k ORDER BY k.MaKhachHang;
    WHEN '4' THEN SELECT k.* FROM QuanLyCongVanHQ_KhachHang k WHERE k.Id = Id;
    WHEN '1' THEN INSERT INTO QuanLyCongVanHQ_KhachHang (MaKhachHang, KhachHang, DiaChi, NguoiTao) VALUES (MaKhachHang, KhachHang, DiaChi, NguoiTaoSua);
    WHEN '2' THEN UPDATE QuanLyCongVanHQ_KhachHang k SET k.MaKhachHang = MaKhachHang, k.KhachHang = KhachHang, k.DiaChi = DiaChi,
        k.NguoiSua = NguoiTaoSua, k.NgayGioSua = NOW() WHERE k.Id = Id;
    WHEN '3' THEN DELETE FROM QuanLyCongVanHQ_KhachHang WHERE QuanLyCongVanHQ_KhachHang.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_quanlycongvanhq_Kho(IN iu VARCHAR(10), IN Id VARCHAR(50), IN MaKho VARCHAR(50), IN TenKho VARCHAR(300),
    IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN SELECT k.* FROM QuanLyCongVanHQ_Kho k ORDER BY k.MaKho;
    WHEN '4' THEN SELECT k.* FROM QuanLyCongVanHQ_Kho k WHERE k.Id = Id;
    WHEN '1' THEN INSERT INTO QuanLyCongVanHQ_Kho (MaKho, TenKho, NguoiTao) VALUES (MaKho, TenKho, NguoiTaoSua);
    WHEN '2' THEN UPDATE QuanLyCongVanHQ_Kho k SET k.MaKho = MaKho, k.TenKho = TenKho, k.NguoiSua = NguoiTaoSua, k.NgayGioSua = NOW() WHERE k.Id = Id;
    WHEN '3' THEN DELETE FROM QuanLyCongVanHQ_Kho WHERE QuanLyCongVanHQ_Kho.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

CREATE PROCEDURE Web_s_quanlycongvanhq_danhsach(IN iu VARCHAR(10), IN Id VARCHAR(50), IN CongVanId VARCHAR(50),
    IN NgayGioCongVan VARCHAR(50), IN KhachHangGuiId VARCHAR(50), IN SoMawb VARCHAR(50), IN SoHawb VARCHAR(50),
    IN KhachHangSuaId VARCHAR(50), IN NoiDung TEXT, IN NguoiTaoSua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '5' THEN -- what a new letter is made from: the letters, the customers
        SELECT c.Id, c.CongVan, c.NguoiTao, c.NgayGioTao, c.NguoiSua, c.NgayGioSua FROM QuanLyCongVanHQ_CongVan c ORDER BY c.CongVan;
        SELECT k.Id, k.MaKhachHang, k.KhachHang, k.DiaChi, k.NguoiTao, k.NgayGioTao, k.NguoiSua, k.NgayGioSua
        FROM QuanLyCongVanHQ_KhachHang k ORDER BY k.MaKhachHang;
    WHEN '1' THEN
        INSERT INTO QuanLyCongVanHQ_DanhSach (CongVanId, NgayGioCongVan, KhachHangGuiId, SoMawb, SoHawb, KhachHangSuaId, NoiDung, NguoiTao)
        VALUES (CongVanId, IFNULL(NULLIF(NgayGioCongVan, ''), NOW()), KhachHangGuiId, SoMawb, SoHawb, KhachHangSuaId, NoiDung, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE QuanLyCongVanHQ_DanhSach d SET d.CongVanId = CongVanId, d.NgayGioCongVan = IFNULL(NULLIF(NgayGioCongVan, ''), d.NgayGioCongVan),
            d.KhachHangGuiId = KhachHangGuiId, d.SoMawb = SoMawb, d.SoHawb = SoHawb, d.KhachHangSuaId = KhachHangSuaId, d.NoiDung = NoiDung,
            d.NguoiSua = NguoiTaoSua, d.NgayGioSua = NOW()
        WHERE d.Id = Id;
    WHEN '3' THEN DELETE FROM QuanLyCongVanHQ_DanhSach WHERE QuanLyCongVanHQ_DanhSach.Id = Id;
    ELSE -- 0: the letters of a month (NgayGioCongVan is its first day); 4: one letter
        SELECT d.Id, d.CongVanId, c.CongVan, d.NgayGioCongVan, d.KhachHangGuiId,
               g.KhachHang AS KhachHangGui, g.MaKhachHang AS MaKhachHangGui, g.DiaChi AS DiaChiGui, d.SoMawb, d.SoHawb,
               d.KhachHangSuaId, s.KhachHang AS KhachHangSua, s.MaKhachHang AS MaKhachHangSua, s.DiaChi AS DiaChiSua, d.NoiDung,
               k.MaKho, k.TenKho, d.NguoiTao, d.NgayGioTao, d.NguoiSua, d.NgayGioSua
        FROM QuanLyCongVanHQ_DanhSach d LEFT JOIN QuanLyCongVanHQ_CongVan c ON c.Id = d.CongVanId
        LEFT JOIN QuanLyCongVanHQ_KhachHang g ON g.Id = d.KhachHangGuiId LEFT JOIN QuanLyCongVanHQ_KhachHang s ON s.Id = d.KhachHangSuaId
        LEFT JOIN QuanLyCongVanHQ_Kho k ON k.Id = d.KhoId
        WHERE (iu = '4' AND d.Id = Id)
           OR (iu = '0' AND DATE_FORMAT(d.NgayGioCongVan, '%Y-%m') = DATE_FORMAT(STR_TO_DATE(NgayGioCongVan, '%Y/%m/%d'), '%Y-%m'))
        ORDER BY d.NgayGioCongVan;
    END CASE;
END$$

-- Made in strict mode, so that an impossible day is refused, as SQL Server refuses it, instead of stored as 0000-00-00.
SET @sql_mode = @@sql_mode, sql_mode = CONCAT(@@sql_mode, ',STRICT_ALL_TABLES')$$
CREATE PROCEDURE Web_S_KhaiBaoYTe_KhaiBao(IN iu VARCHAR(10), IN Id VARCHAR(50), IN NgayKhaiBao VARCHAR(50), IN NhanVienId VARCHAR(50),
    IN HoTen VARCHAR(200), IN NamSinh VARCHAR(10), IN GioiTinh VARCHAR(20), IN CongTy VARCHAR(200), IN CMT_HoChieu VARCHAR(50),
    IN QuocTich VARCHAR(100), IN SDT VARCHAR(50), IN DiaChiThuongTru VARCHAR(500), IN DauHieu1 VARCHAR(10), IN DauHieu2 VARCHAR(10),
    IN DauHieu3 VARCHAR(10), IN DauHieu4 VARCHAR(10), IN DauHieu5 VARCHAR(10), IN DauHieu6 VARCHAR(10), IN TiepXuc1 VARCHAR(10),
    IN TiepXuc2 VARCHAR(10), IN TiepXuc3 VARCHAR(10), IN TiepXuc4 VARCHAR(10))
BEGIN
    IF iu = '1' THEN
        INSERT INTO KhaiBaoYTe_KhaiBao (NgayKhaiBao, NhanVienId, HoTen, NamSinh, GioiTinh, CongTy, CMT_HoChieu, QuocTich, SDT,
            DiaChiThuongTru, DauHieu1, DauHieu2, DauHieu3, DauHieu4, DauHieu5, DauHieu6, TiepXuc1, TiepXuc2, TiepXuc3, TiepXuc4)
        VALUES (IFNULL(NULLIF(NgayKhaiBao, ''), CURDATE()), NhanVienId, HoTen, NamSinh, GioiTinh, CongTy, CMT_HoChieu, QuocTich, SDT,
            DiaChiThuongTru, DauHieu1, DauHieu2, DauHieu3, DauHieu4, DauHieu5, DauHieu6, TiepXuc1, TiepXuc2, TiepXuc3, TiepXuc4);
    ELSE -- the declarations made since a day
        SELECT k.* FROM KhaiBaoYTe_KhaiBao k WHERE k.NgayKhaiBao >= NgayKhaiBao ORDER BY k.NgayKhaiBao DESC, k.Id DESC;
    END IF;
END$$
SET sql_mode = @sql_mode$$

DELIMITER ;

-- Accounts, permissions and small shared pages
-- Admin/QuanLyTaiKhoan, Admin/QuanLyNhomTaiKhoan, Admin/QuanLyPhanQuyen and DoiThongTin read and
-- write the accounts of TaiKhoan / TaiKhoan_Nhom (the tables that logging in uses). The staff
-- records (HoSoNhanSu) live in HR. Permissions are kept per account and per group.
CREATE TABLE TaiKhoan_PhanQuyen (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    TaiKhoanId INT NOT NULL,
    PhanQuyen TEXT
);

CREATE TABLE TaiKhoan_Nhom_PhanQuyen (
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
CREATE TABLE KPI_NoiBai (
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

CREATE TABLE DVAIPS_LyDo (
    Id INT PRIMARY KEY,
    Ten VARCHAR(200)
);

CREATE TABLE DVAIPS_CanBo (
    Id INT PRIMARY KEY,
    Ten VARCHAR(200)
);

CREATE TABLE DVAIPS (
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

CREATE TABLE NhanVien_Luong (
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

-- Billing reports (class BaoCao, ThanhToan/BaoCao.aspx): each report's rows, read by its procedure
-- for a period; the page builds the Excel file from a template in BAOCAO/TEMP on the file server and
-- stores it in BAOCAO.

-- Transport: one row per trip of a carrier (ReVanTaiBaoCao_DonViVanChuyen, ReChiTietVanTaiBaoCao),
-- with its arrival at and departure from the loading point and its staff (export report 8).
CREATE TABLE ChiTietVanTai (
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
    DonViVanTai1 VARCHAR(200),
    NgayGioDenDiemDong DATETIME,
    NgayGioRoiDiemDong DATETIME,
    NhanVien VARCHAR(50)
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
CREATE TABLE BangKeDichVuLogistics (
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

CREATE TABLE NgayLe (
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
CREATE TABLE BangKeDichVuHangKhong (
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

CREATE TABLE BangKeDichVuHangKhong_Mobile (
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

-- General-cargo statements of a customer (ReHangThuongBaoCao): the lots (HangThuong_Lot, with their
-- item code) received in the period as table 0 and those issued in it as table 1; sotang and sokien
-- are those of the lot's location (Warehouse_Vsip2), the transport columns those of the issuing
-- truck's trip that day (ChiTietVanTai). The _LANVAFEN, _FENVEBEX and _ALRATRA ones, whose builders
-- pass only the period, give the same for their customer.
DELIMITER $$

CREATE PROCEDURE BANG_KE_DICH_VU_HANG_THUONG(IN khachhang VARCHAR(50), IN tungay DATE, IN denngay DATE)
BEGIN
    SELECT CAST(l.datein AS DATETIME) AS nhap_ngaynhap, IFNULL(TIMESTAMP(l.datein, l.timein), TIMESTAMP('1900-01-01')) AS nhap_gionhap,
           c.duan AS nhap_duan, c.diengiai AS nhap_tenhang, l.codehang AS nhap_mahang, IFNULL(l.pcs, 0) AS nhap_sokien,
           CAST(COALESCE(NULLIF(l.dai, ''), NULLIF(c.dai, ''), '0') AS SIGNED) AS nhap_dai,
           CAST(COALESCE(NULLIF(l.rong, ''), NULLIF(c.rong, ''), '0') AS SIGNED) AS nhap_rong,
           CAST(COALESCE(NULLIF(l.cao, ''), NULLIF(c.cao, ''), '0') AS SIGNED) AS nhap_cao,
           CAST(IFNULL((SELECT w.SoTang FROM Warehouse_Vsip2 w WHERE w.Vitri = l.vitri ORDER BY w.Id LIMIT 1), '0') AS SIGNED) AS sotang,
           IFNULL((SELECT w.SoKien FROM Warehouse_Vsip2 w WHERE w.Vitri = l.vitri ORDER BY w.Id LIMIT 1), 0) AS sokien,
           l.truckin AS nhap_bksxe,
           NULL AS nhap_ghichu, -- the lots hold no remark
           l.vitri, l.makh
    FROM HangThuong_Lot l LEFT JOIN HangThuong_Code c ON c.codehang = l.codehang
    WHERE l.customer = khachhang AND l.datein BETWEEN tungay AND denngay
    ORDER BY l.datein, l.timein, l.id;
    SELECT CAST(l.dateout AS DATETIME) AS xuat_ngayxuat, IFNULL(TIMESTAMP(l.dateout, l.timeout_), TIMESTAMP('1900-01-01')) AS xuat_gioxuat,
           c.duan AS xuat_duan, c.diengiai AS xuat_tenhang, l.codehang AS xuat_mahang, IFNULL(l.pcs, 0) AS xuat_sokien,
           CAST(COALESCE(NULLIF(l.dai, ''), NULLIF(c.dai, ''), '0') AS SIGNED) AS xuat_dai,
           CAST(COALESCE(NULLIF(l.rong, ''), NULLIF(c.rong, ''), '0') AS SIGNED) AS xuat_rong,
           CAST(COALESCE(NULLIF(l.cao, ''), NULLIF(c.cao, ''), '0') AS SIGNED) AS xuat_cao,
           CAST(IFNULL((SELECT w.SoTang FROM Warehouse_Vsip2 w WHERE w.Vitri = l.vitri ORDER BY w.Id LIMIT 1), '0') AS SIGNED) AS sotang,
           IFNULL((SELECT w.SoKien FROM Warehouse_Vsip2 w WHERE w.Vitri = l.vitri ORDER BY w.Id LIMIT 1), 0) AS sokien,
           l.truckout AS xuat_bksxe,
           '' AS label, -- no table holds whether an issue was labelled
           NULL AS xuat_ghichu, -- the lots hold no remark
           l.vitri, l.makh, v.DonViVanTai AS xuat_donvivanchuyen, v.TaiTrong_ThucTe AS xuat_taitrong, v.DiemTraHang AS xuat_diemgiao,
           '' AS xuat_tinhtrangthanhtoancuoc, 0 AS xuat_dongiamua, 0 AS xuat_dongiaban, -- no table holds a trip's payment or prices
           v.Ghichu AS xuat_ghichuvanchuyen
    FROM HangThuong_Lot l LEFT JOIN HangThuong_Code c ON c.codehang = l.codehang
    LEFT JOIN ChiTietVanTai v ON v.Id = (SELECT MIN(t.Id) FROM ChiTietVanTai t WHERE t.BienKiemSoat_ThucTe = l.truckout AND DATE(t.Ngay) = l.dateout)
    WHERE l.customer = khachhang AND l.dateout BETWEEN tungay AND denngay
    ORDER BY l.dateout, l.timeout_, l.id;
END$$

CREATE PROCEDURE BANG_KE_DICH_VU_HANG_THUONG_LANVAFEN(IN tungay DATE, IN denngay DATE)
BEGIN
    CALL BANG_KE_DICH_VU_HANG_THUONG('LANVAFEN', tungay, denngay);
END$$

CREATE PROCEDURE BANG_KE_DICH_VU_HANG_THUONG_FENVEBEX(IN tungay DATE, IN denngay DATE)
BEGIN
    CALL BANG_KE_DICH_VU_HANG_THUONG('FENVEBEX', tungay, denngay);
END$$

CREATE PROCEDURE BANG_KE_DICH_VU_HANG_THUONG_ALRATRA(IN tungay DATE, IN denngay DATE)
BEGIN
    CALL BANG_KE_DICH_VU_HANG_THUONG('ALRATRA', tungay, denngay);
END$$

DELIMITER ;

-- Export operations (OPS) and dangerous goods

-- OPS: one row per HAWB line of a MAWB. Dates the user types are kept as text, as the page
-- sends and reads them; NgayTao/NgaySua are written by the procedures as 'yyyy-mm-dd hh:mm:ss'.
-- The MAWB-wide fields (shipper, consignee, checks) are kept on every line of the MAWB.
CREATE TABLE OPS_HANDLING (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(50), FLTNO VARCHAR(50), FLTDATETIME VARCHAR(50), DEST_MAWB VARCHAR(50),
    FWD VARCHAR(100), HAWB VARCHAR(50), DEST_HAWB VARCHAR(50), DO VARCHAR(200), PO VARCHAR(200),
    SR VARCHAR(200), PLT VARCHAR(50), CTN VARCHAR(50), QTY VARCHAR(50), GW VARCHAR(50),
    DIM VARCHAR(500), MODEL VARCHAR(200), REMARK_MAWB VARCHAR(1000), REMARK_DO VARCHAR(1000),
    SLIDateTime VARCHAR(50), SLI VARCHAR(10), LABEL VARCHAR(10), DOC VARCHAR(10),
    TRUCK_ID VARCHAR(50), TRUCKDATETIME VARCHAR(50), SITE VARCHAR(100), SOP VARCHAR(100),
    ICT VARCHAR(100), PICKUP_DATETIME VARCHAR(50), HienThi VARCHAR(10) DEFAULT '1',
    NguoiTao VARCHAR(50), NgayTao VARCHAR(30), NguoiSua VARCHAR(50), NgaySua VARCHAR(30),
    PaletNo VARCHAR(100), PLANDATETIME VARCHAR(50), REMARK_MIX VARCHAR(1000),
    SHIPPER VARCHAR(500), SHIPPER_Add VARCHAR(1000), CNEE VARCHAR(500), CNEE_Add VARCHAR(1000),
    NOTIFY VARCHAR(500), NOTIFY_Add VARCHAR(1000), COMMODITY VARCHAR(500),
    HANDLING_INFO VARCHAR(1000), PACKAGE VARCHAR(200), BATTERRY VARCHAR(200),
    REMARK_SLI VARCHAR(1000), MaSoThue VARCHAR(100), ChungNhan VARCHAR(500), BOOK VARCHAR(200),
    HSCODE VARCHAR(100), DuyetCNEE VARCHAR(10) DEFAULT '0',
    NVCheckSLI VARCHAR(50), NgayGioCheckSLI VARCHAR(30), NVCheckDOC VARCHAR(50),
    NgayGioCheckDOC VARCHAR(30), NVCheckLabel VARCHAR(50), NgayGioCheckLabel VARCHAR(30),
    PHIEUCAN VARCHAR(10), NVCheckPhieucan VARCHAR(50), NgayGioPhieucan VARCHAR(30),
    KEY (MAWB)
);

CREATE TABLE OPS_CONFIG_MATERIAL (
    Id INT AUTO_INCREMENT PRIMARY KEY, Material VARCHAR(200), HSCode VARCHAR(100),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE OPS_CONFIG_DOC (
    Id INT AUTO_INCREMENT PRIMARY KEY, FWD VARCHAR(100), CODE_3_SO VARCHAR(10), CODE_2_CHU VARCHAR(10),
    ISSUE_MAWB VARCHAR(200), FORM_PIN VARCHAR(200), FORM_CSD_EU VARCHAR(200), FORM_US VARCHAR(200),
    FORM_OTHER_1 VARCHAR(200), FORM_OTHER_2 VARCHAR(200), FORM_OTHER_3 VARCHAR(200), REMARK VARCHAR(1000),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE OPS_CONFIG_AIRLINE_INFO (
    Id INT AUTO_INCREMENT PRIMARY KEY, Airline_Code VARCHAR(10), Airline_Name VARCHAR(200),
    Airline_Add VARCHAR(1000), Airline_Acc_No VARCHAR(100), Airline_IATA_Code VARCHAR(100), REMARK VARCHAR(1000),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- Flight number to its transit point (DEST); REMARK is the warehouse that the flight is handled in.
CREATE TABLE OPS_CONFIG_FLIGHTNO_DES (
    Id INT AUTO_INCREMENT PRIMARY KEY, FLTNO VARCHAR(50), DEST VARCHAR(50), REMARK VARCHAR(1000),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE OPS_CONFIG_COMMODITY (
    Id INT AUTO_INCREMENT PRIMARY KEY, FWD VARCHAR(100), MODEL VARCHAR(200), COMMODITY VARCHAR(500), REMARK VARCHAR(1000),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE OPS_CONFIG_MODEL_PI (
    Id INT AUTO_INCREMENT PRIMARY KEY, FWD VARCHAR(100), MODEL VARCHAR(200), PACKING_INSTRUCTION VARCHAR(200),
    SECTION VARCHAR(100), REMARK VARCHAR(1000),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE OPS_CONFIG_DEST (
    Id INT AUTO_INCREMENT PRIMARY KEY, PORT VARCHAR(100), DESTMAWB VARCHAR(50), DESTHAWB VARCHAR(50), FWD VARCHAR(100),
    REMARK VARCHAR(1000),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE OPS_CONFIG_SHIPPER_CNEE (
    Id INT AUTO_INCREMENT PRIMARY KEY, FWD VARCHAR(100), DESTMAWB VARCHAR(50), DESTHAWB VARCHAR(50), DESTCODE VARCHAR(50),
    SHIPPER VARCHAR(500), SHIPPER_Add VARCHAR(1000), SHIPPER_Tax_No VARCHAR(100),
    CNEE VARCHAR(500), CNEE_Add VARCHAR(1000), CNEE_Tax_No VARCHAR(100),
    NOTIFY VARCHAR(500), NOTIFY_Add VARCHAR(1000), COMMODITY VARCHAR(500),
    HienThi VARCHAR(10) DEFAULT '1', NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- DGR: one row per line of a dangerous-goods MAWB.
CREATE TABLE HandlingDGR (
    id INT AUTO_INCREMENT PRIMARY KEY,
    mawb VARCHAR(50), fltno VARCHAR(50), fltdate VARCHAR(50), flttime VARCHAR(50), dest VARCHAR(50),
    fwd VARCHAR(100), `do` VARCHAR(200), model VARCHAR(200), overpack VARCHAR(50), pallet VARCHAR(50),
    ctns VARCHAR(50), netweight_ctns VARCHAR(50), netweight_plts VARCHAR(50), remark VARCHAR(1000),
    rqst_rcv VARCHAR(50), chk_done VARCHAR(50), truckout VARCHAR(50), truckid VARCHAR(50), nba_rcv VARCHAR(50),
    accepted VARCHAR(50), doc VARCHAR(50), invoice VARCHAR(50), material_code VARCHAR(100),
    cutnba VARCHAR(50), cutalsb VARCHAR(50), pcs VARCHAR(50), gw VARCHAR(50),
    usercreated VARCHAR(50), datecreated DATETIME, usermodified VARCHAR(50), datemodified DATETIME,
    remarkupdate VARCHAR(50),
    KEY (mawb)
);

CREATE TABLE HandlingDGR_Activity (
    id INT AUTO_INCREMENT PRIMARY KEY, mawb VARCHAR(50), activity VARCHAR(1000), activitytime DATETIME,
    activitycreator VARCHAR(50), activitytype VARCHAR(50), visible VARCHAR(10) DEFAULT '1'
);

CREATE TABLE HandlingDGR_Checklist_Template (
    id INT AUTO_INCREMENT PRIMARY KEY, content VARCHAR(1000), showcheckbox VARCHAR(10) DEFAULT '1', thutu INT
);

CREATE TABLE HandlingDGR_Checklist (
    id INT AUTO_INCREMENT PRIMARY KEY, mawb VARCHAR(50), checklist_template_id INT, `checked` VARCHAR(10),
    user_lastcheck VARCHAR(50), time_lastcheck DATETIME,
    UNIQUE KEY (mawb, checklist_template_id)
);

CREATE TABLE HandlingDGR_Code_PIN (
    id INT AUTO_INCREMENT PRIMARY KEY, material_code VARCHAR(100), model_name VARCHAR(200), watt_hour VARCHAR(50),
    description_ VARCHAR(1000), capacity_mah VARCHAR(50), weight_gram VARCHAR(50), remark VARCHAR(1000),
    usercreated VARCHAR(50), datecreated DATETIME, usermodified VARCHAR(50), datemodified DATETIME,
    visible VARCHAR(10) DEFAULT '1'
);

CREATE TABLE HandlingDGR_EmailList (
    id INT AUTO_INCREMENT PRIMARY KEY, email VARCHAR(200), type VARCHAR(20), group_ VARCHAR(50), active VARCHAR(10) DEFAULT '1'
);

CREATE TABLE HandlingDGR_SendEmail_Log (
    id INT AUTO_INCREMENT PRIMARY KEY, mawb VARCHAR(50), senddatetime DATETIME, sender VARCHAR(50),
    emaillist TEXT, log TEXT, check_done VARCHAR(10)
);

DELIMITER $$

-- Configuration lists of the OPS page: 0 the list, 1 add, 2 change, 3 delete, 4 one row by Id.
CREATE PROCEDURE Web_S_OPS_Config_MATERIAL(IN iu VARCHAR(10), IN Id VARCHAR(20), IN Material VARCHAR(200),
    IN HSCode VARCHAR(100), IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(30),
    IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.Id, c.Material, c.HSCode, c.NguoiTao, c.NguoiSua FROM OPS_CONFIG_MATERIAL c WHERE c.HienThi = '1' ORDER BY c.Id;
    END IF;
END$$

CREATE PROCEDURE Web_s_ops_config_doc(IN iu VARCHAR(10), IN id VARCHAR(20), IN FWD VARCHAR(100),
    IN CODE_3_SO VARCHAR(10), IN CODE_2_CHU VARCHAR(10), IN ISSUE_MAWB VARCHAR(200), IN FORM_PIN VARCHAR(200),
    IN FORM_CSD_EU VARCHAR(200), IN FORM_US VARCHAR(200), IN FORM_OTHER_1 VARCHAR(200), IN FORM_OTHER_2 VARCHAR(200),
    IN FORM_OTHER_3 VARCHAR(200), IN REMARK VARCHAR(1000), IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50),
    IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_DOC c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_DOC (FWD, CODE_3_SO, CODE_2_CHU, ISSUE_MAWB, FORM_PIN, FORM_CSD_EU, FORM_US,
            FORM_OTHER_1, FORM_OTHER_2, FORM_OTHER_3, REMARK, HienThi, NguoiTao, NgayTao)
        VALUES (FWD, CODE_3_SO, CODE_2_CHU, ISSUE_MAWB, FORM_PIN, FORM_CSD_EU, FORM_US,
            FORM_OTHER_1, FORM_OTHER_2, FORM_OTHER_3, REMARK, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_DOC c SET c.FWD = FWD, c.CODE_3_SO = CODE_3_SO, c.CODE_2_CHU = CODE_2_CHU,
            c.ISSUE_MAWB = ISSUE_MAWB, c.FORM_PIN = FORM_PIN, c.FORM_CSD_EU = FORM_CSD_EU, c.FORM_US = FORM_US,
            c.FORM_OTHER_1 = FORM_OTHER_1, c.FORM_OTHER_2 = FORM_OTHER_2, c.FORM_OTHER_3 = FORM_OTHER_3,
            c.REMARK = REMARK, c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = id;
    ELSEIF iu = '3' THEN
        DELETE c FROM OPS_CONFIG_DOC c WHERE c.Id = id;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM OPS_CONFIG_DOC c WHERE c.Id = id;
    END IF;
END$$

CREATE PROCEDURE Web_s_ops_config_airline_info(IN iu VARCHAR(10), IN Id VARCHAR(20), IN Airline_Code VARCHAR(10),
    IN Airline_Name VARCHAR(200), IN Airline_Add VARCHAR(1000), IN Airline_Acc_No VARCHAR(100),
    IN Airline_IATA_Code VARCHAR(100), IN REMARK VARCHAR(1000), IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50),
    IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_AIRLINE_INFO c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_AIRLINE_INFO (Airline_Code, Airline_Name, Airline_Add, Airline_Acc_No, Airline_IATA_Code,
            REMARK, HienThi, NguoiTao, NgayTao)
        VALUES (Airline_Code, Airline_Name, Airline_Add, Airline_Acc_No, Airline_IATA_Code, REMARK, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_AIRLINE_INFO c SET c.Airline_Code = Airline_Code, c.Airline_Name = Airline_Name,
            c.Airline_Add = Airline_Add, c.Airline_Acc_No = Airline_Acc_No, c.Airline_IATA_Code = Airline_IATA_Code,
            c.REMARK = REMARK, c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE c FROM OPS_CONFIG_AIRLINE_INFO c WHERE c.Id = Id;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM OPS_CONFIG_AIRLINE_INFO c WHERE c.Id = Id;
    END IF;
END$$

CREATE PROCEDURE Web_s_ops_config_flightno_des(IN iu VARCHAR(10), IN Id VARCHAR(20), IN FLTNO VARCHAR(50),
    IN DEST VARCHAR(50), IN REMARK VARCHAR(1000), IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50),
    IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_FLIGHTNO_DES c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_FLIGHTNO_DES (FLTNO, DEST, REMARK, HienThi, NguoiTao, NgayTao)
        VALUES (FLTNO, DEST, REMARK, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_FLIGHTNO_DES c SET c.FLTNO = FLTNO, c.DEST = DEST, c.REMARK = REMARK,
            c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE c FROM OPS_CONFIG_FLIGHTNO_DES c WHERE c.Id = Id;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM OPS_CONFIG_FLIGHTNO_DES c WHERE c.Id = Id;
    END IF;
END$$

CREATE PROCEDURE Web_s_config_commodity(IN iu VARCHAR(10), IN Id VARCHAR(20), IN FWD VARCHAR(100),
    IN MODEL VARCHAR(200), IN COMMODITY VARCHAR(500), IN REMARK VARCHAR(1000), IN HienThi VARCHAR(10),
    IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_COMMODITY c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_COMMODITY (FWD, MODEL, COMMODITY, REMARK, HienThi, NguoiTao, NgayTao)
        VALUES (FWD, MODEL, COMMODITY, REMARK, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_COMMODITY c SET c.FWD = FWD, c.MODEL = MODEL, c.COMMODITY = COMMODITY, c.REMARK = REMARK,
            c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE c FROM OPS_CONFIG_COMMODITY c WHERE c.Id = Id;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM OPS_CONFIG_COMMODITY c WHERE c.Id = Id;
    END IF;
END$$

CREATE PROCEDURE Web_s_ops_config_model_pi(IN iu VARCHAR(10), IN Id VARCHAR(20), IN FWD VARCHAR(100),
    IN MODEL VARCHAR(200), IN PACKING_INSTRUCTION VARCHAR(200), IN SECTION VARCHAR(100), IN REMARK VARCHAR(1000),
    IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50),
    IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_MODEL_PI c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_MODEL_PI (FWD, MODEL, PACKING_INSTRUCTION, SECTION, REMARK, HienThi, NguoiTao, NgayTao)
        VALUES (FWD, MODEL, PACKING_INSTRUCTION, SECTION, REMARK, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_MODEL_PI c SET c.FWD = FWD, c.MODEL = MODEL, c.PACKING_INSTRUCTION = PACKING_INSTRUCTION,
            c.SECTION = SECTION, c.REMARK = REMARK, c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE c FROM OPS_CONFIG_MODEL_PI c WHERE c.Id = Id;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM OPS_CONFIG_MODEL_PI c WHERE c.Id = Id;
    END IF;
END$$

CREATE PROCEDURE Web_s_ops_config_dest(IN iu VARCHAR(10), IN Id VARCHAR(20), IN PORT VARCHAR(100),
    IN DESTMAWB VARCHAR(50), IN DESTHAWB VARCHAR(50), IN FWD VARCHAR(100), IN REMARK VARCHAR(1000),
    IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50),
    IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_DEST c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_DEST (PORT, DESTMAWB, DESTHAWB, FWD, REMARK, HienThi, NguoiTao, NgayTao)
        VALUES (PORT, DESTMAWB, DESTHAWB, FWD, REMARK, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_DEST c SET c.PORT = PORT, c.DESTMAWB = DESTMAWB, c.DESTHAWB = DESTHAWB, c.FWD = FWD,
            c.REMARK = REMARK, c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE c FROM OPS_CONFIG_DEST c WHERE c.Id = Id;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM OPS_CONFIG_DEST c WHERE c.Id = Id;
    END IF;
END$$

-- Shipper/consignee per FWD and destination: 0 the list, 1 add, 2 change, 3 one row by id, 4 delete.
CREATE PROCEDURE Web_S_OPS_Config_SHIPPER_CNEE(IN iu VARCHAR(10), IN id VARCHAR(20), IN FWD VARCHAR(100),
    IN DESTMAWB VARCHAR(50), IN DESTHAWB VARCHAR(50), IN DESTCODE VARCHAR(50), IN SHIPPER VARCHAR(500),
    IN SHIPPER_Add VARCHAR(1000), IN SHIPPER_Tax_No VARCHAR(100), IN CNEE VARCHAR(500), IN CNEE_Add VARCHAR(1000),
    IN CNEE_Tax_No VARCHAR(100), IN NOTIFY VARCHAR(500), IN NOTIFY_Add VARCHAR(1000), IN COMMODITY VARCHAR(500),
    IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(50),
    IN NgaySua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM OPS_CONFIG_SHIPPER_CNEE c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '1' THEN
        INSERT INTO OPS_CONFIG_SHIPPER_CNEE (FWD, DESTMAWB, DESTHAWB, DESTCODE, SHIPPER, SHIPPER_Add, SHIPPER_Tax_No,
            CNEE, CNEE_Add, CNEE_Tax_No, NOTIFY, NOTIFY_Add, COMMODITY, HienThi, NguoiTao, NgayTao)
        VALUES (FWD, DESTMAWB, DESTHAWB, DESTCODE, SHIPPER, SHIPPER_Add, SHIPPER_Tax_No,
            CNEE, CNEE_Add, CNEE_Tax_No, NOTIFY, NOTIFY_Add, COMMODITY, '1', NguoiTao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE OPS_CONFIG_SHIPPER_CNEE c SET c.FWD = FWD, c.DESTMAWB = DESTMAWB, c.DESTHAWB = DESTHAWB,
            c.DESTCODE = DESTCODE, c.SHIPPER = SHIPPER, c.SHIPPER_Add = SHIPPER_Add, c.SHIPPER_Tax_No = SHIPPER_Tax_No,
            c.CNEE = CNEE, c.CNEE_Add = CNEE_Add, c.CNEE_Tax_No = CNEE_Tax_No, c.NOTIFY = NOTIFY,
            c.NOTIFY_Add = NOTIFY_Add, c.COMMODITY = COMMODITY, c.NguoiSua = NguoiSua, c.NgaySua = NOW()
        WHERE c.Id = id;
    ELSEIF iu = '3' THEN
        SELECT c.* FROM OPS_CONFIG_SHIPPER_CNEE c WHERE c.Id = id;
    ELSEIF iu = '4' THEN
        DELETE c FROM OPS_CONFIG_SHIPPER_CNEE c WHERE c.Id = id;
    END IF;
END$$

-- The OPS shipments. iu: 1 add a line, 8 change a line, 3 take a MAWB off the lists, 4 change a
-- line's SR, 6 the actual cargo of a line, 13 a MAWB's remark; 0 the lists by stage (booking,
-- pre-accept, completed; MAWB filter), 21 the same for one day (NgayTao); 5, 7 a MAWB's lines and
-- data, 9 labels, 10 manifest, 11 a flight's warehouse, 12 a FWD's shippers/consignees, 14 the
-- weighing slip, 15-20 lists for the page's choices, 22 the MAWB form, 23 a FWD's MAWBs, 24 all MAWBs.
-- The MAWB form's CW is the GW or, if more, the lines' volume weight (DIM LxWxH cm x PLT / 6000); its
-- Country stays empty: no table holds the destination's country.
CREATE PROCEDURE Web_s_ops_handling(IN iu VARCHAR(10), IN Id VARCHAR(20), IN MAWB VARCHAR(50),
    IN FLTNO VARCHAR(50), IN FLTDATETIME VARCHAR(50), IN DEST_MAWB VARCHAR(50), IN FWD VARCHAR(100),
    IN HAWB VARCHAR(50), IN DEST_HAWB VARCHAR(50), IN DO VARCHAR(200), IN PO VARCHAR(200), IN SR VARCHAR(200),
    IN PLT VARCHAR(50), IN CTN VARCHAR(50), IN QTY VARCHAR(50), IN GW VARCHAR(50), IN DIM VARCHAR(500),
    IN MODEL VARCHAR(200), IN REMARK_MAWB VARCHAR(1000), IN REMARK_DO VARCHAR(1000), IN SLIDateTime VARCHAR(50),
    IN SLI VARCHAR(10), IN LABEL VARCHAR(10), IN DOC VARCHAR(10), IN TRUCK_ID VARCHAR(50),
    IN TRUCKDATETIME VARCHAR(50), IN SITE VARCHAR(100), IN SOP VARCHAR(100), IN ICT VARCHAR(100),
    IN PICKUP_DATETIME VARCHAR(50), IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(30),
    IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(30), IN PaletNo VARCHAR(100), IN PLANDATETIME VARCHAR(50),
    IN REMARK_MIX VARCHAR(1000))
BEGIN
    DECLARE bay VARCHAR(30) DEFAULT DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:%s');
    IF iu = '1' THEN
        INSERT INTO OPS_HANDLING (MAWB, FLTNO, FLTDATETIME, DEST_MAWB, FWD, HAWB, DEST_HAWB, DO, PO, SR, PLT, CTN, QTY,
            GW, DIM, MODEL, REMARK_MAWB, REMARK_DO, SLIDateTime, SLI, LABEL, DOC, TRUCK_ID, TRUCKDATETIME, SITE, SOP,
            ICT, PICKUP_DATETIME, HienThi, NguoiTao, NgayTao, PaletNo, PLANDATETIME, REMARK_MIX)
        VALUES (MAWB, FLTNO, FLTDATETIME, DEST_MAWB, FWD, HAWB, DEST_HAWB, DO, PO, SR, PLT, CTN, QTY,
            GW, DIM, MODEL, REMARK_MAWB, REMARK_DO, SLIDateTime, SLI, LABEL, DOC, TRUCK_ID, TRUCKDATETIME, SITE, SOP,
            ICT, PICKUP_DATETIME, '1', NguoiTao, bay, PaletNo, PLANDATETIME, REMARK_MIX);
    ELSEIF iu = '8' THEN
        UPDATE OPS_HANDLING h SET h.MAWB = MAWB, h.FLTNO = FLTNO, h.FLTDATETIME = FLTDATETIME, h.DEST_MAWB = DEST_MAWB,
            h.FWD = FWD, h.HAWB = HAWB, h.DEST_HAWB = DEST_HAWB, h.DO = DO, h.PO = PO, h.SR = SR, h.PLT = PLT,
            h.CTN = CTN, h.QTY = QTY, h.GW = GW, h.DIM = DIM, h.MODEL = MODEL, h.REMARK_MAWB = REMARK_MAWB,
            h.REMARK_DO = REMARK_DO, h.SLIDateTime = SLIDateTime, h.TRUCK_ID = TRUCK_ID,
            h.TRUCKDATETIME = TRUCKDATETIME, h.SITE = SITE, h.SOP = SOP, h.ICT = ICT,
            h.PICKUP_DATETIME = PICKUP_DATETIME, h.PLANDATETIME = PLANDATETIME, h.REMARK_MIX = REMARK_MIX,
            h.NguoiSua = NguoiTao, h.NgaySua = bay
        WHERE h.Id = Id;
    ELSEIF iu = '3' THEN
        UPDATE OPS_HANDLING h SET h.HienThi = '0', h.NguoiSua = NguoiSua, h.NgaySua = bay WHERE h.MAWB = MAWB;
    ELSEIF iu = '4' THEN
        UPDATE OPS_HANDLING h SET h.SR = SR, h.NguoiSua = NguoiSua, h.NgaySua = bay WHERE h.Id = Id;
    ELSEIF iu = '6' THEN
        UPDATE OPS_HANDLING h SET h.PLT = PLT, h.CTN = CTN, h.QTY = QTY, h.GW = GW, h.DIM = DIM, h.PaletNo = PaletNo,
            h.NguoiSua = NguoiSua, h.NgaySua = bay
        WHERE h.Id = Id;
    ELSEIF iu = '13' THEN
        UPDATE OPS_HANDLING h SET h.REMARK_MAWB = REMARK_MAWB, h.NgaySua = bay WHERE h.MAWB = MAWB AND h.HienThi = '1';
    ELSEIF iu IN ('0', '21') THEN
        SELECT v.* FROM OPS_HANDLING_VIEW v
        WHERE v.Stage = 0 AND v.HienThi = '1' AND (IFNULL(MAWB, '') = '' OR v.MAWB LIKE CONCAT('%', MAWB, '%'))
          AND (iu = '0' OR DATE(v.NgayTao) = DATE(NgayTao)) ORDER BY v.MAWB, v.Id;
        SELECT v.* FROM OPS_HANDLING_VIEW v
        WHERE v.Stage = 1 AND v.HienThi = '1' AND (IFNULL(MAWB, '') = '' OR v.MAWB LIKE CONCAT('%', MAWB, '%'))
          AND (iu = '0' OR DATE(v.NgayTao) = DATE(NgayTao)) ORDER BY v.MAWB, v.Id;
        SELECT v.* FROM OPS_HANDLING_VIEW v
        WHERE v.Stage = 2 AND v.HienThi = '1' AND (IFNULL(MAWB, '') = '' OR v.MAWB LIKE CONCAT('%', MAWB, '%'))
          AND (iu = '0' OR DATE(v.NgayTao) = DATE(NgayTao)) ORDER BY v.MAWB, v.Id;
    ELSEIF iu = '5' THEN
        SELECT v.* FROM OPS_HANDLING_VIEW v
        WHERE v.MAWB = MAWB AND v.HienThi = '1' AND (IFNULL(FWD, '') = '' OR v.FWD = FWD) ORDER BY v.Id;
        SELECT v.* FROM OPS_HANDLING_VIEW v
        WHERE v.MAWB = MAWB AND v.HienThi = '1' AND (IFNULL(FWD, '') = '' OR v.FWD = FWD) ORDER BY v.Id LIMIT 1;
    ELSEIF iu = '7' THEN
        SELECT v.* FROM OPS_HANDLING_VIEW v WHERE v.MAWB = MAWB AND v.HienThi = '1' ORDER BY v.Id;
    ELSEIF iu = '9' THEN
        SELECT v.HANGBAY, v.MAWB, v.HAWB, v.SR, v.FLTNO, v.DEST_MAWB, v.FWD, v.DEST_HAWB, v.CTN AS KienHAWB,
               v.REMARK_MAWB, v.REMARK_DO,
               (SELECT SUM(x.CTN + 0) FROM OPS_HANDLING x
                WHERE x.MAWB = v.MAWB AND x.HienThi = '1') + 0 AS TongKienMAWB
        FROM OPS_HANDLING_VIEW v WHERE v.MAWB = MAWB AND v.HienThi = '1' ORDER BY v.Id;
    ELSEIF iu = '10' THEN
        SELECT v.* FROM OPS_HANDLING_VIEW v WHERE v.MAWB = MAWB AND v.HienThi = '1' ORDER BY v.Id;
    ELSEIF iu = '11' THEN
        SELECT f.REMARK AS Warehouse FROM OPS_CONFIG_FLIGHTNO_DES f WHERE f.FLTNO = FLTNO AND f.HienThi = '1' ORDER BY f.Id LIMIT 1;
    ELSEIF iu = '12' THEN
        SELECT c.* FROM OPS_CONFIG_SHIPPER_CNEE c WHERE c.FWD = FWD AND c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '14' THEN
        SELECT v.SHIPPER, v.SHIPPER_Add, v.CNEE, v.CNEE_Add, v.MAWB, v.FLTNO, v.FLTDATETIME, v.DEST_MAWB, v.DEST_HAWB,
               v.COMMODITY, v.FullName2, v.DEST, v.HANDLING_INFO, v.PACKAGE, v.BATTERRY, v.REMARK_SLI, v.MaSoThue,
               v.ChungNhan, v.Warehouse, v.BOOK, v.HSCODE,
               (SELECT SUM(x.PLT + 0) FROM OPS_HANDLING x
                WHERE x.MAWB = v.MAWB AND x.HienThi = '1') + 0 AS PLT
        FROM OPS_HANDLING_VIEW v WHERE v.MAWB = MAWB AND v.HienThi = '1' ORDER BY v.Id LIMIT 1;
    ELSEIF iu = '15' THEN
        SELECT c.Id, c.FWD, c.MODEL, c.COMMODITY, c.REMARK FROM OPS_CONFIG_COMMODITY c WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '16' THEN
        SELECT c.Id, c.FWD, c.MODEL, c.PACKING_INSTRUCTION, c.SECTION, c.REMARK FROM OPS_CONFIG_MODEL_PI c
        WHERE c.HienThi = '1' ORDER BY c.Id;
    ELSEIF iu = '17' THEN
        SELECT IFNULL((SELECT MAX(h.DuyetCNEE) FROM OPS_HANDLING h WHERE h.MAWB = MAWB AND h.HienThi = '1'), '0') AS DuyetCNEE;
    ELSEIF iu = '18' THEN
        SELECT DISTINCT h.BATTERRY FROM OPS_HANDLING h WHERE IFNULL(h.BATTERRY, '') <> '' ORDER BY h.BATTERRY;
    ELSEIF iu = '19' THEN
        SELECT DISTINCT h.PACKAGE FROM OPS_HANDLING h WHERE IFNULL(h.PACKAGE, '') <> '' ORDER BY h.PACKAGE;
    ELSEIF iu = '20' THEN
        SELECT DISTINCT h.FWD FROM OPS_HANDLING h WHERE IFNULL(h.FWD, '') <> '' AND h.HienThi = '1' ORDER BY h.FWD;
    ELSEIF iu = '22' THEN
        SELECT v.MAWB, v.HANGBAY, v.FLTNO, v.DEST_MAWB, v.FWD, v.CNEE, v.CNEE_Add, v.SHIPPER, v.SHIPPER_Add, v.NOTIFY,
               v.NOTIFY_Add, v.COMMODITY, v.Warehouse, v.HANDLING_INFO, v.BATTERRY, v.REMARK_SLI, v.PACKAGE, v.DEST,
               v.BOOK, v.HSCODE, v.Airline_Name, v.Airline_Add, v.Airline_Code, v.Airline_Acc_No, v.Airline_IATA_Code,
               v.FLTDATETIME, v.PORT AS CITY, '' AS Country,
               t.GW, t.PLT, ROUND(GREATEST(t.GW, IFNULL(t.VW, 0)), 2) AS CW
        FROM OPS_HANDLING_VIEW v
        JOIN (SELECT SUM(x.GW + 0) AS GW, SUM(x.PLT + 0) AS PLT, SUM(SUBSTRING_INDEX(x.DIM, 'x', 1)
                     * SUBSTRING_INDEX(SUBSTRING_INDEX(x.DIM, 'x', 2), 'x', -1) * SUBSTRING_INDEX(x.DIM, 'x', -1) * x.PLT / 6000) AS VW
              FROM OPS_HANDLING x WHERE x.MAWB = MAWB AND x.HienThi = '1') t
        WHERE v.MAWB = MAWB AND v.HienThi = '1' ORDER BY v.Id LIMIT 1;
        SELECT h.DIM, h.PLT FROM OPS_HANDLING h WHERE h.MAWB = MAWB AND h.HienThi = '1' ORDER BY h.Id;
        SELECT COUNT(*) AS tongLine FROM OPS_HANDLING h WHERE h.MAWB = MAWB AND h.HienThi = '1';
        SELECT COUNT(DISTINCT h.HAWB) AS tongHAWB FROM OPS_HANDLING h WHERE h.MAWB = MAWB AND h.HienThi = '1';
        SELECT v.HAWB, v.PLT, v.QTY, v.CTN FROM OPS_HANDLING_VIEW v
        WHERE v.MAWB = MAWB AND v.HienThi = '1' AND IFNULL(v.PACKING_INSTRUCTION, '') <> '' ORDER BY v.Id;
        SELECT v.* FROM OPS_HANDLING_VIEW v WHERE v.MAWB = MAWB AND v.HienThi = '1' ORDER BY v.Id;
    ELSEIF iu = '23' THEN
        SELECT h.MAWB, MAX(h.LABEL) AS LABEL, MAX(h.NgayGioCheckLabel) AS NgayGioCheckLabel FROM OPS_HANDLING h
        WHERE h.FWD = FWD AND h.HienThi = '1' GROUP BY h.MAWB ORDER BY h.MAWB;
    ELSEIF iu = '24' THEN
        SELECT DISTINCT h.MAWB FROM OPS_HANDLING h WHERE h.HienThi = '1' ORDER BY h.MAWB;
    END IF;
END$$

-- The checks of a MAWB: 0/1 SLI, 2/3 documents, 4/5 label, 6/7 weighing slip (even sets, odd
-- clears); 100 reads them.
CREATE PROCEDURE Web_S_OPS_HANDLING_CHECK(IN iu VARCHAR(10), IN id VARCHAR(20), IN MAWB VARCHAR(50), IN NVCheck VARCHAR(50))
BEGIN
    DECLARE bay VARCHAR(30) DEFAULT DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:%s');
    DECLARE v VARCHAR(10) DEFAULT IF(iu IN ('0', '2', '4', '6'), '1', '0');
    IF iu IN ('0', '1') THEN
        UPDATE OPS_HANDLING h SET h.SLI = v, h.NVCheckSLI = NVCheck, h.NgayGioCheckSLI = bay WHERE h.MAWB = MAWB AND h.HienThi = '1';
    ELSEIF iu IN ('2', '3') THEN
        UPDATE OPS_HANDLING h SET h.DOC = v, h.NVCheckDOC = NVCheck, h.NgayGioCheckDOC = bay WHERE h.MAWB = MAWB AND h.HienThi = '1';
    ELSEIF iu IN ('4', '5') THEN
        UPDATE OPS_HANDLING h SET h.LABEL = v, h.NVCheckLabel = NVCheck, h.NgayGioCheckLabel = bay WHERE h.MAWB = MAWB AND h.HienThi = '1';
    ELSEIF iu IN ('6', '7') THEN
        UPDATE OPS_HANDLING h SET h.PHIEUCAN = v, h.NVCheckPhieucan = NVCheck, h.NgayGioPhieucan = bay WHERE h.MAWB = MAWB AND h.HienThi = '1';
    ELSEIF iu = '100' THEN
        SELECT h.SLI, h.NVCheckSLI, h.NgayGioCheckSLI, h.DOC, h.NVCheckDOC, h.NgayGioCheckDOC, h.LABEL,
               h.NgayGioCheckLabel, h.NVCheckLabel, h.PHIEUCAN, h.NgayGioPhieucan, h.NVCheckPhieucan
        FROM OPS_HANDLING h WHERE h.MAWB = MAWB AND h.HienThi = '1' ORDER BY h.Id LIMIT 1;
    END IF;
END$$

CREATE PROCEDURE Web_S_OPS_HANDLING_UPDATE_MST(IN iu VARCHAR(10), IN id VARCHAR(20), IN MAWB VARCHAR(50),
    IN MaSoThue VARCHAR(100), IN ChungNhan VARCHAR(500))
BEGIN
    UPDATE OPS_HANDLING h SET h.MaSoThue = MaSoThue, h.ChungNhan = ChungNhan WHERE h.MAWB = MAWB AND h.HienThi = '1';
END$$

-- 0: a MAWB's shipper, consignee and SLI data; 1: the consignee is approved.
CREATE PROCEDURE Web_s_ops_handling_update_cnee(IN iu VARCHAR(10), IN Id VARCHAR(20), IN SHIPPER VARCHAR(500),
    IN SHIPPER_Add VARCHAR(1000), IN SHIPPER_Tax_No VARCHAR(100), IN CNEE VARCHAR(500), IN CNEE_Add VARCHAR(1000),
    IN CNEE_Tax_No VARCHAR(100), IN NOTIFY VARCHAR(500), IN NOTIFY_Add VARCHAR(1000), IN COMMODITY VARCHAR(500),
    IN MAWB VARCHAR(50), IN DuyetCNEE VARCHAR(10), IN HANDLING_INFO VARCHAR(1000), IN PACKAGE VARCHAR(200),
    IN BATTERRY VARCHAR(200), IN REMARK_SLI VARCHAR(1000), IN MaSoThue VARCHAR(100), IN BOOK VARCHAR(200),
    IN HSCODE VARCHAR(100), IN REMARK_MAWB VARCHAR(1000))
BEGIN
    IF iu = '0' THEN
        UPDATE OPS_HANDLING h SET h.SHIPPER = SHIPPER, h.SHIPPER_Add = SHIPPER_Add, h.CNEE = CNEE, h.CNEE_Add = CNEE_Add,
            h.NOTIFY = NOTIFY, h.NOTIFY_Add = NOTIFY_Add, h.COMMODITY = COMMODITY, h.HANDLING_INFO = HANDLING_INFO,
            h.PACKAGE = PACKAGE, h.BATTERRY = BATTERRY, h.REMARK_SLI = REMARK_SLI, h.MaSoThue = MaSoThue,
            h.BOOK = BOOK, h.HSCODE = HSCODE, h.REMARK_MAWB = REMARK_MAWB
        WHERE h.MAWB = MAWB AND h.HienThi = '1';
    ELSEIF iu = '1' THEN
        UPDATE OPS_HANDLING h SET h.DuyetCNEE = '1' WHERE h.MAWB = MAWB AND h.HienThi = '1';
    END IF;
END$$

CREATE PROCEDURE Web_S_OPS_FORM_AIRLINE_EY(IN iu VARCHAR(10), IN MAWB VARCHAR(50))
BEGIN
    SELECT h.MAWB, SUM(h.CTN + 0) AS SoLuong,
           SUM(h.GW + 0) AS totalGW, MIN(h.DEST_MAWB) AS DEST_MAWB,
           MIN(h.COMMODITY) AS COMMODITY
    FROM OPS_HANDLING h WHERE h.MAWB = MAWB AND h.HienThi = '1' GROUP BY h.MAWB;
END$$

CREATE PROCEDURE Web_S_OPS_FORM_AIRLINE_KE(IN iu VARCHAR(10), IN MAWB VARCHAR(50))
BEGIN
    CALL Web_S_OPS_FORM_AIRLINE_EY(iu, MAWB); -- the same form data for every airline
END$$

CREATE PROCEDURE Web_S_OPS_FORM_AIRLINE_EK(IN iu VARCHAR(10), IN MAWB VARCHAR(50))
BEGIN
    CALL Web_S_OPS_FORM_AIRLINE_EY(iu, MAWB); -- the same form data for every airline
END$$

CREATE PROCEDURE Web_S_OPS_FORM_AIRLINE_MH(IN iu VARCHAR(10), IN MAWB VARCHAR(50))
BEGIN
    CALL Web_S_OPS_FORM_AIRLINE_EY(iu, MAWB); -- the same form data for every airline
END$$

CREATE PROCEDURE Web_S_OPS_FORM_AIRLINE_SQ(IN iu VARCHAR(10), IN MAWB VARCHAR(50))
BEGIN
    CALL Web_S_OPS_FORM_AIRLINE_EY(iu, MAWB); -- the same form data for every airline
END$$

CREATE PROCEDURE Web_S_OPS_FORM_PIN_QR(IN iu VARCHAR(10), IN MAWB VARCHAR(50))
BEGIN
    SELECT v.MAWB, SUM(v.CTN + 0) AS SoLuong,
           SUM(v.GW + 0) AS totalGW, MIN(v.DEST_MAWB) AS DEST_MAWB, MIN(v.PORT) AS PORT
    FROM OPS_HANDLING_VIEW v WHERE v.MAWB = MAWB AND v.HienThi = '1' GROUP BY v.MAWB;
END$$

-- The consol manifest report's data: every HAWB line of the MAWBs on the lists.
CREATE PROCEDURE Web_S_OPS_CONSOL_MANIFEST()
BEGIN
    SELECT h.MAWB, h.HAWB, h.FWD, h.SHIPPER, h.CNEE, h.DEST_HAWB, h.CTN, h.GW, h.COMMODITY
    FROM OPS_HANDLING h WHERE h.HienThi = '1' ORDER BY h.MAWB, h.Id;
END$$

-- DGR lines: 1 add, 3 remove the lines of the MAWB that line id is in (remarkupdate says whether
-- for a change or a delete); 0 all lines, 4 and 7 a MAWB's lines.
CREATE PROCEDURE Web_S_HandlingDGR(IN iu VARCHAR(10), IN id VARCHAR(20), IN mawb VARCHAR(50), IN fltno VARCHAR(50),
    IN fltdate VARCHAR(50), IN flttime VARCHAR(50), IN dest VARCHAR(50), IN fwd VARCHAR(100), IN `do` VARCHAR(200),
    IN model VARCHAR(200), IN overpack VARCHAR(50), IN pallet VARCHAR(50), IN ctns VARCHAR(50),
    IN netweight_ctns VARCHAR(50), IN netweight_plts VARCHAR(50), IN remark VARCHAR(1000), IN rqst_rcv VARCHAR(50),
    IN chk_done VARCHAR(50), IN truckout VARCHAR(50), IN truckid VARCHAR(50), IN nba_rcv VARCHAR(50),
    IN acceppted VARCHAR(50), IN doc VARCHAR(50), IN invoice VARCHAR(50), IN usercreated VARCHAR(50),
    IN usermodified VARCHAR(50), IN material_code VARCHAR(100), IN remarkupdate VARCHAR(50))
BEGIN
    IF iu = '1' THEN
        INSERT INTO HandlingDGR (mawb, fltno, fltdate, flttime, dest, fwd, `do`, model, overpack, pallet, ctns,
            netweight_ctns, netweight_plts, remark, rqst_rcv, chk_done, truckout, truckid, nba_rcv, accepted, doc,
            invoice, material_code, usercreated, datecreated, usermodified, datemodified, remarkupdate)
        VALUES (mawb, fltno, fltdate, flttime, dest, fwd, `do`, model, overpack, pallet, ctns,
            netweight_ctns, netweight_plts, remark, rqst_rcv, chk_done, truckout, truckid, nba_rcv, acceppted, doc,
            invoice, material_code, usercreated, NOW(), usermodified, NOW(), remarkupdate);
    ELSEIF iu = '3' THEN
        DELETE h FROM HandlingDGR h
        WHERE h.mawb = (SELECT x.mawb FROM (SELECT y.mawb FROM HandlingDGR y WHERE y.id = id) x);
    ELSEIF iu IN ('0', '4', '7') THEN
        SELECT h.id, h.mawb, h.fltno, h.fltdate, h.flttime, h.dest, h.fwd, h.`do`, h.model, h.overpack, h.pallet, h.ctns,
               h.netweight_ctns, h.remark, h.rqst_rcv, h.chk_done, h.truckout, h.truckid, h.nba_rcv, h.accepted, h.doc,
               h.invoice, p.watt_hour, h.material_code, h.cutnba, h.cutalsb, h.pcs, h.gw
        FROM HandlingDGR h
        LEFT JOIN HandlingDGR_Code_PIN p ON p.id = (SELECT MIN(x.id) FROM HandlingDGR_Code_PIN x
                                                   WHERE x.material_code = h.material_code AND x.visible = '1')
        WHERE iu = '0' OR h.mawb = mawb
        ORDER BY h.mawb, h.id;
    END IF;
END$$

CREATE PROCEDURE Web_s_handlingdgr_checkexist(IN mawb VARCHAR(50))
BEGIN
    SELECT COUNT(*) AS num FROM HandlingDGR h WHERE h.mawb = REPLACE(mawb, ' ', '');
END$$

-- 0 a MAWB's activities, 1 add one.
CREATE PROCEDURE Web_S_HandlingDGR_Activity(IN iu VARCHAR(10), IN id VARCHAR(20), IN mawb VARCHAR(50),
    IN activity VARCHAR(1000), IN activitytime VARCHAR(50), IN activitycreator VARCHAR(50),
    IN activitytype VARCHAR(50), IN visible VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        SELECT a.id, a.mawb, a.activity, a.activitytime, u.TenHienThi AS activitycreator, a.activitytype
        FROM HandlingDGR_Activity a LEFT JOIN TaiKhoan u ON u.Id = a.activitycreator
        WHERE a.mawb = mawb AND a.visible = '1' ORDER BY a.activitytime, a.id;
    ELSEIF iu = '1' THEN
        INSERT INTO HandlingDGR_Activity (mawb, activity, activitytime, activitycreator, activitytype, visible)
        VALUES (mawb, activity, NOW(), activitycreator, activitytype, '1');
    END IF;
END$$

-- 0 the checklist of a MAWB (every template line, ticked or not), 1 tick or untick a line.
CREATE PROCEDURE Web_S_HandlingDGR_Checklist(IN iu VARCHAR(10), IN id VARCHAR(20), IN mawb VARCHAR(50),
    IN checklist_template_id VARCHAR(20), IN `checked` VARCHAR(10), IN user_lastcheck VARCHAR(50),
    IN time_lastcheck VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT t.id, t.content, t.showcheckbox, IFNULL(c.`checked`, '0') AS `checked`
        FROM HandlingDGR_Checklist_Template t
        LEFT JOIN HandlingDGR_Checklist c ON c.checklist_template_id = t.id AND c.mawb = mawb
        ORDER BY t.thutu, t.id;
    ELSEIF iu = '1' THEN
        INSERT INTO HandlingDGR_Checklist (mawb, checklist_template_id, `checked`, user_lastcheck, time_lastcheck)
        VALUES (mawb, checklist_template_id, `checked`, user_lastcheck, NOW())
        ON DUPLICATE KEY UPDATE `checked` = VALUES(`checked`), user_lastcheck = VALUES(user_lastcheck),
            time_lastcheck = VALUES(time_lastcheck);
    END IF;
END$$

-- Before the manifest goes out: 1 when every line of the checklist with a box is ticked; the
-- warehouse; 1 when every line has a net weight per carton; 1 when every line has a model.
CREATE PROCEDURE Web_S_HandlingDGR_CheckBeforeSendMNF(IN iu VARCHAR(10), IN mawb VARCHAR(50))
BEGIN
    SELECT IF(EXISTS(SELECT 1 FROM HandlingDGR_Checklist_Template t
                     LEFT JOIN HandlingDGR_Checklist c ON c.checklist_template_id = t.id AND c.mawb = mawb
                     WHERE t.showcheckbox = '1' AND IFNULL(c.`checked`, '0') <> '1'), '0', '1') AS checklist;
    SELECT '1' AS checkwh;
    SELECT IF(EXISTS(SELECT 1 FROM HandlingDGR h WHERE h.mawb = mawb AND IFNULL(h.netweight_ctns, '') = ''), '0', '1') AS checknetweightctns;
    SELECT IF(EXISTS(SELECT 1 FROM HandlingDGR h WHERE h.mawb = mawb AND IFNULL(h.model, '') = ''), '0', '1') AS checkmodel;
END$$

-- Battery codes: 0 all, 4 one by id; 1 add, 2 change, 3 delete.
CREATE PROCEDURE Web_S_HandlingDGR_Code_PIN(IN iu VARCHAR(10), IN id VARCHAR(20), IN material_code VARCHAR(100),
    IN model_name VARCHAR(200), IN watt_hour VARCHAR(50), IN description VARCHAR(1000), IN capacity_mah VARCHAR(50),
    IN weight_gram VARCHAR(50), IN remark VARCHAR(1000), IN usercreated VARCHAR(50), IN datecreated VARCHAR(50),
    IN usermodified VARCHAR(50), IN datemodified VARCHAR(50), IN visible VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        SELECT p.* FROM HandlingDGR_Code_PIN p WHERE p.visible = '1' ORDER BY p.id;
    ELSEIF iu = '4' THEN
        SELECT p.* FROM HandlingDGR_Code_PIN p WHERE p.id = id;
    ELSEIF iu = '1' THEN
        INSERT INTO HandlingDGR_Code_PIN (material_code, model_name, watt_hour, description_, capacity_mah, weight_gram,
            remark, usercreated, datecreated, visible)
        VALUES (material_code, model_name, watt_hour, description, capacity_mah, weight_gram, remark, usercreated, NOW(), '1');
    ELSEIF iu = '2' THEN
        UPDATE HandlingDGR_Code_PIN p SET p.material_code = material_code, p.model_name = model_name,
            p.watt_hour = watt_hour, p.description_ = description, p.capacity_mah = capacity_mah,
            p.weight_gram = weight_gram, p.remark = remark, p.usermodified = usermodified, p.datemodified = NOW()
        WHERE p.id = id;
    ELSEIF iu = '3' THEN
        DELETE p FROM HandlingDGR_Code_PIN p WHERE p.id = id;
    END IF;
END$$

-- 4 the active addresses, 5 one by id.
CREATE PROCEDURE Web_S_HandlingDGR_EmailList(IN iu VARCHAR(10), IN id VARCHAR(20), IN email VARCHAR(200), IN type VARCHAR(20))
BEGIN
    IF iu = '4' THEN
        SELECT e.* FROM HandlingDGR_EmailList e WHERE e.active = '1' ORDER BY e.type, e.id;
    ELSEIF iu = '5' THEN
        SELECT e.* FROM HandlingDGR_EmailList e WHERE e.id = id;
    END IF;
END$$

CREATE PROCEDURE Web_S_HandlingDGR_SendEmail_Log(IN iu VARCHAR(10), IN id VARCHAR(20), IN mawb VARCHAR(50),
    IN senddatetime VARCHAR(50), IN sender VARCHAR(50), IN emaillist TEXT, IN log TEXT, IN check_done VARCHAR(10))
BEGIN
    IF iu = '1' THEN
        INSERT INTO HandlingDGR_SendEmail_Log (mawb, senddatetime, sender, emaillist, log, check_done)
        VALUES (mawb, NOW(), sender, emaillist, log, check_done);
    END IF;
END$$

-- The DGR MAWBs flown between two days (m/d/yyyy as the flight dates are kept, or yyyy-mm-dd),
-- one row each.
CREATE PROCEDURE Web_s_handlingdgr_report(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT h.mawb AS MAWB, MIN(h.fltno) AS FLTNO, MIN(h.fltdate) AS FLTDATE, MIN(h.dest) AS DEST, MIN(h.fwd) AS FWD
    FROM HandlingDGR h
    WHERE STR_TO_DATE(SUBSTRING_INDEX(h.fltdate, ' ', 1), '%m/%d/%Y')
          BETWEEN COALESCE(STR_TO_DATE(tungay, '%m/%d/%Y'), DATE(tungay)) AND COALESCE(STR_TO_DATE(denngay, '%m/%d/%Y'), DATE(denngay))
    GROUP BY h.mawb ORDER BY MIN(STR_TO_DATE(SUBSTRING_INDEX(h.fltdate, ' ', 1), '%m/%d/%Y')), h.mawb;
END$$

-- DGR MAWBs entered per person: between two days; per month of a year; the people.
CREATE PROCEDURE ATOOL_DG_THONG_KE_SAN_LUONG_THEO_NHANVIEN(IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN yearthongke VARCHAR(10))
BEGIN
    SELECT u.TenHienThi AS FullName, COUNT(DISTINCT h.mawb) AS Tong
    FROM HandlingDGR h LEFT JOIN TaiKhoan u ON u.Id = h.usercreated
    WHERE DATE(h.datecreated) BETWEEN DATE(tungay) AND DATE(denngay)
    GROUP BY u.TenHienThi ORDER BY u.TenHienThi;
    SELECT MONTH(h.datecreated) AS Thang, COUNT(DISTINCT h.mawb) AS Tong, u.TenHienThi AS FullName
    FROM HandlingDGR h LEFT JOIN TaiKhoan u ON u.Id = h.usercreated
    WHERE YEAR(h.datecreated) = yearthongke
    GROUP BY MONTH(h.datecreated), u.TenHienThi ORDER BY Thang, FullName;
    SELECT DISTINCT u.TenHienThi AS FullName
    FROM HandlingDGR h JOIN TaiKhoan u ON u.Id = h.usercreated
    WHERE YEAR(h.datecreated) = yearthongke ORDER BY FullName;
END$$

DELIMITER ;

-- Warehouse
-- Receipts and stock, FM and VSIP warehouses, Excel imports of bookings, locations, label
-- printing, Apple plans and issues, return plans, weighing slips. The DHL labels read the airline's
-- name from Airlines (the Office block's table) by the MAWB's three-digit prefix.

CREATE TABLE Draberex_Input (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MODELNO VARCHAR(100), CIPL VARCHAR(100), PALLET VARCHAR(100), MAWB VARCHAR(50), HAWB VARCHAR(50),
    HAWBDES VARCHAR(20), FLIGHTNO VARCHAR(20), FLIGHTDATE VARCHAR(20), FLIGHTTIME VARCHAR(20), FLIGHTDES VARCHAR(20),
    VISIBLE TINYINT NOT NULL DEFAULT 1, USERINPUT VARCHAR(50), TIMEINPUT DATETIME, REMARK VARCHAR(500)
);

CREATE TABLE Quararia_Input (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    SHIPPER VARCHAR(200), CNEE VARCHAR(200), PALLET VARCHAR(100), Ctn VARCHAR(50), MAWB VARCHAR(50), HAWB VARCHAR(50),
    HAWBDES VARCHAR(20), FLIGHTNO VARCHAR(20), FLIGHTDATE VARCHAR(20), FLIGHTTIME VARCHAR(20), FLIGHTDES VARCHAR(20),
    VISIBLE TINYINT NOT NULL DEFAULT 1, USERINPUT VARCHAR(50), TIMEINPUT DATETIME, REMARK VARCHAR(500)
);

-- Export bookings, from the Excel imports of InputExcelBook and InputExcelBookVsip.
CREATE TABLE QuanLyHangXuat_Booking (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(50), HAWB VARCHAR(50), FLT_No VARCHAR(20), FLT_Date VARCHAR(20), FLT_Time VARCHAR(20),
    DestMAWB VARCHAR(20), DestHAWB VARCHAR(20), DestTRANSIT VARCHAR(20), EST_PCS VARCHAR(20), EST_GW VARCHAR(20),
    EST_VOL VARCHAR(20), DO_DNN VARCHAR(100), PO VARCHAR(100), ModelNo VARCHAR(100), CIPL VARCHAR(100),
    SHIPPER VARCHAR(200), CNEE VARCHAR(200), COMMODITY VARCHAR(200), ATA_DATETIME VARCHAR(50), FWD VARCHAR(50),
    REMARK VARCHAR(500), OneHand VARCHAR(100), INVDNN VARCHAR(100), PartNumber VARCHAR(100), NhaMay VARCHAR(100),
    BienSoXe VARCHAR(50), NgayKeHoach VARCHAR(20), STTHAWB INT, MaTheoDoi VARCHAR(50), ViTri VARCHAR(50),
    InTemDRAVARIO BIT(1) NOT NULL DEFAULT 0, HienThi TINYINT NOT NULL DEFAULT 1,
    NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

CREATE TABLE PhanPhoiApple_KeHoach (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    HAWB VARCHAR(50), CONSIGNEE_NAME VARCHAR(200), Type VARCHAR(50), DN VARCHAR(100), ETD VARCHAR(50), ETA VARCHAR(50),
    PLT VARCHAR(20), GW VARCHAR(20), CTN VARCHAR(20), STATUS VARCHAR(100), DUE_FOR_CUSTOMS_CLEARANCE VARCHAR(50),
    ACTUAL_CUSTOMS_CLEARANCE VARCHAR(50), ESTIMATE_WH_ARRIVAL_TIME VARCHAR(50), DEIVERY_TRUCK_PLATE VARCHAR(50),
    DRIVER_NAME VARCHAR(100), DRIVER_PHONE VARCHAR(50), CARGO_ASSISTANT_NAME VARCHAR(100), CARGO_ASSISTANT_PHONE VARCHAR(50),
    HIENTHI TINYINT NOT NULL DEFAULT 1, NGAYTAO DATETIME, NGUOITAO VARCHAR(50), NGAYSUA DATETIME, NGUOISUA VARCHAR(50)
);

-- Apple issues: one row a piece (SSCC) loaded on a truck.
CREATE TABLE PhanPhoiApple_XuatKho (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PLT_ID VARCHAR(50), KienSo VARCHAR(20), DN VARCHAR(100), SSCC VARCHAR(50), HAWB VARCHAR(50),
    BKSXuat VARCHAR(50), NgayGioXuat VARCHAR(50), LaiXe VARCHAR(100), SoDienThoai VARCHAR(50), CMND VARCHAR(50),
    NVXuat VARCHAR(50), TrangThaiCheck TINYINT NOT NULL DEFAULT 0
);

-- Locations of the VSIP warehouse's racks (warehouses 10 to 13).
CREATE TABLE Warehouse_Vsip2 (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Warehouse VARCHAR(10), Rack VARCHAR(20), SoTang VARCHAR(10), Vitri VARCHAR(50), SoKien INT,
    TenHang VARCHAR(200), MaHang VARCHAR(100)
);

-- Goods in the FM warehouses 10 to 13.
CREATE TABLE FM_Storage (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Kho VARCHAR(10), TenHang VARCHAR(200), ChiTiet VARCHAR(500), MaHang VARCHAR(100), SoKien INT,
    TrongLuong DECIMAL(18,2), ViTri VARCHAR(50)
);

CREATE TABLE QuanLyHangThuong_KhachHang (
    id INT AUTO_INCREMENT PRIMARY KEY,
    tenkh VARCHAR(200), dienthoai VARCHAR(50), diachi VARCHAR(500), ghichu VARCHAR(500), makh VARCHAR(50)
);

-- Warehouse receipts: one row a shipment (pallet) received; NgayXuat is set when it leaves.
CREATE TABLE KhoHang (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    SoSHIPMENT VARCHAR(50), SoDNN VARCHAR(50), SoKien INT, TrongLuong DECIMAL(18,2), KichThuoc VARCHAR(50),
    ViTri VARCHAR(50), NgayNhap DATE, GioNhap VARCHAR(10), FWD VARCHAR(50), GhiChuDNN VARCHAR(500),
    model VARCHAR(100), BKS VARCHAR(50), NgayXuat DATE, GioXuat VARCHAR(10)
);

CREATE TABLE tbl_SoLieu_ProductCode (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    PaletID VARCHAR(50), ProductCode VARCHAR(100), Quantity INT, DateProduct VARCHAR(20), PO VARCHAR(100),
    NguoiTao VARCHAR(50), NgayTao DATETIME, NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- General cargo: the item codes of each customer and the lots (pallets) in and out.
CREATE TABLE HangThuong_Code (
    codehang VARCHAR(100) PRIMARY KEY,
    customer VARCHAR(50), duan VARCHAR(100), diengiai VARCHAR(500), khoiluongtinh VARCHAR(20), khoiluongcabi VARCHAR(20),
    dai VARCHAR(20), rong VARCHAR(20), cao VARCHAR(20), quycach VARCHAR(100), hansudung VARCHAR(20),
    canhbaohansudung VARCHAR(20), canhbaosoluongton VARCHAR(20), xuatxu VARCHAR(100), chitiethang VARCHAR(500)
);

CREATE TABLE HangThuong_Lot (
    id INT AUTO_INCREMENT PRIMARY KEY,
    lotno VARCHAR(50), palletid VARCHAR(50), codehang VARCHAR(100), customer VARCHAR(50), makh VARCHAR(50),
    pcs INT, weight_ DECIMAL(18,2), cbm DECIMAL(18,3), unitcbm VARCHAR(10), dai VARCHAR(20), rong VARCHAR(20), cao VARCHAR(20),
    datein DATE, timein VARCHAR(10), dateout DATE, timeout_ VARCHAR(10), truckin VARCHAR(50), truckout VARCHAR(50),
    hansudung DATE, vitri VARCHAR(50)
);

CREATE TABLE KeHoachTraHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(50), HAWB VARCHAR(50), SoKienTB VARCHAR(20), GM VARCHAR(20), CM VARCHAR(20), ChuyenBayTB VARCHAR(20),
    NgayBayTB VARCHAR(20), GioBayTB VARCHAR(20), TenHang VARCHAR(200), NgayNhanTB VARCHAR(20), GioNhanTB VARCHAR(20),
    FWDS VARCHAR(50), TinhTrangTB VARCHAR(100), GhiChuTB VARCHAR(500), NgayYeuCauTraHang VARCHAR(20),
    GioYeuCauTraHang VARCHAR(20), DVTraHang VARCHAR(100), MaKho VARCHAR(20)
);

CREATE TABLE QuanLyInTem_KhachHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    BarcodeMawb VARCHAR(100), MawbNumber VARCHAR(50), DesMawb VARCHAR(20), MawbQt VARCHAR(20), SSCC VARCHAR(100),
    HawbNumber VARCHAR(50), DesHawb VARCHAR(20), HawbCount VARCHAR(20), HawbQt VARCHAR(20),
    NguoiTaoSua VARCHAR(50), NgayTaoSua DATETIME
);

-- Weighing slips (QuanLyPhieuCan reads them through its SqlDataSources).
CREATE TABLE PhieuCan (
    SoMaWB VARCHAR(50) PRIMARY KEY,
    NgayLamSLI DATE, SoKien INT, TrongLuong DECIMAL(18,2)
);

CREATE TABLE CTPhieuCan (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SoMaWB VARCHAR(50), STT INT, SoKien INT, TrongLuong DECIMAL(18,2), KichThuoc VARCHAR(50)
);

DELIMITER $$

CREATE PROCEDURE Web_S_Draberex_Input(IN iu VARCHAR(10), IN id VARCHAR(20), IN modelno VARCHAR(100),
    IN cipl VARCHAR(100), IN pallet VARCHAR(100), IN mawb VARCHAR(50), IN hawb VARCHAR(50), IN hawbdes VARCHAR(20),
    IN flightno VARCHAR(20), IN flightdate VARCHAR(20), IN flighttime VARCHAR(20), IN flightdes VARCHAR(20),
    IN visible VARCHAR(10), IN userinput VARCHAR(50), IN timeinput VARCHAR(50), IN remark VARCHAR(500))
BEGIN
    IF iu = '0' THEN
        SELECT d.MAWB, COUNT(*) AS PCS, MAX(h.gw) AS GW, MAX(d.FLIGHTNO) AS FLIGHTNO, MAX(d.FLIGHTDATE) AS FLIGHTDATE,
               MAX(d.FLIGHTTIME) AS FLIGHTTIME, MAX(h.cutot) AS CUTOT, MAX(h.cute) AS CUTE, MAX(h.fwd) AS FWD,
               MAX(h.warehouse) AS WAREHOUSE, MAX(d.FLIGHTDES) AS DEST, MAX(d.REMARK) AS REMARK
        FROM Draberex_Input d LEFT JOIN HangXuat h ON h.mawb = d.MAWB WHERE d.VISIBLE = 1 GROUP BY d.MAWB ORDER BY d.MAWB;
        SELECT d.ID, d.MAWB, d.MODELNO, d.CIPL, d.HAWB, d.PALLET, k.SoSHIPMENT AS PALLETID, k.TrongLuong AS GW,
               k.KichThuoc AS KICHTHUOC, DATE_FORMAT(k.NgayNhap, '%d/%m/%Y') AS NGAYNHAP, k.GioNhap AS GIONHAP
        FROM Draberex_Input d LEFT JOIN KhoHang k ON k.SoSHIPMENT = d.PALLET WHERE d.VISIBLE = 1 ORDER BY d.MAWB, d.ID;
    ELSEIF iu = '1' THEN
        INSERT INTO Draberex_Input (MODELNO, CIPL, PALLET, MAWB, HAWB, HAWBDES, FLIGHTNO, FLIGHTDATE, FLIGHTTIME,
            FLIGHTDES, VISIBLE, USERINPUT, TIMEINPUT, REMARK)
        VALUES (modelno, cipl, pallet, mawb, hawb, hawbdes, flightno, flightdate, flighttime, flightdes, 1, userinput, NOW(), remark);
    ELSEIF iu = '2' THEN
        UPDATE Draberex_Input d SET d.VISIBLE = 0 WHERE d.MAWB = mawb;
    ELSEIF iu = '4' THEN
        SELECT d.ID, d.MODELNO, d.CIPL, d.PALLET, d.MAWB, d.HAWB, d.FLIGHTNO, d.FLIGHTDATE, d.FLIGHTTIME, d.FLIGHTDES, d.REMARK
        FROM Draberex_Input d WHERE d.MAWB = mawb AND d.VISIBLE = 1 ORDER BY d.ID;
    END IF;
END$$

CREATE PROCEDURE Web_S_Quararia_Input(IN iu VARCHAR(10), IN id VARCHAR(20), IN shipper VARCHAR(200),
    IN cnee VARCHAR(200), IN pallet VARCHAR(100), IN mawb VARCHAR(50), IN hawb VARCHAR(50), IN hawbdes VARCHAR(20),
    IN flightno VARCHAR(20), IN flightdate VARCHAR(20), IN flighttime VARCHAR(20), IN flightdes VARCHAR(20),
    IN visible VARCHAR(10), IN userinput VARCHAR(50), IN timeinput VARCHAR(50), IN remark VARCHAR(500), IN ctn VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT q.MAWB, COUNT(*) AS PCS, MAX(h.gw) AS GW, MAX(q.FLIGHTNO) AS FLIGHTNO, MAX(q.FLIGHTDATE) AS FLIGHTDATE,
               MAX(q.FLIGHTTIME) AS FLIGHTTIME, MAX(h.cutot) AS CUTOT, MAX(h.cute) AS CUTE, MAX(h.fwd) AS FWD,
               MAX(h.warehouse) AS WAREHOUSE, MAX(q.FLIGHTDES) AS DEST, MAX(q.REMARK) AS REMARK
        FROM Quararia_Input q LEFT JOIN HangXuat h ON h.mawb = q.MAWB WHERE q.VISIBLE = 1 GROUP BY q.MAWB ORDER BY q.MAWB;
        SELECT q.ID, q.MAWB, q.CNEE, q.SHIPPER, q.HAWB, q.PALLET, q.Ctn, k.SoSHIPMENT AS PALLETID, k.TrongLuong AS GW,
               k.KichThuoc AS KICHTHUOC, DATE_FORMAT(k.NgayNhap, '%d/%m/%Y') AS NGAYNHAP, k.GioNhap AS GIONHAP
        FROM Quararia_Input q LEFT JOIN KhoHang k ON k.SoSHIPMENT = q.PALLET WHERE q.VISIBLE = 1 ORDER BY q.MAWB, q.ID;
    ELSEIF iu = '1' THEN
        INSERT INTO Quararia_Input (SHIPPER, CNEE, PALLET, Ctn, MAWB, HAWB, HAWBDES, FLIGHTNO, FLIGHTDATE, FLIGHTTIME,
            FLIGHTDES, VISIBLE, USERINPUT, TIMEINPUT, REMARK)
        VALUES (shipper, cnee, pallet, ctn, mawb, hawb, hawbdes, flightno, flightdate, flighttime, flightdes, 1, userinput, NOW(), remark);
    ELSEIF iu = '2' THEN
        UPDATE Quararia_Input q SET q.VISIBLE = 0 WHERE q.MAWB = mawb;
    ELSEIF iu = '4' THEN
        SELECT q.ID, q.CNEE, q.SHIPPER, q.PALLET, q.Ctn, q.MAWB, q.HAWB, q.FLIGHTNO, q.FLIGHTDATE, q.FLIGHTTIME, q.FLIGHTDES, q.REMARK
        FROM Quararia_Input q WHERE q.MAWB = mawb AND q.VISIBLE = 1 ORDER BY q.ID;
    END IF;
END$$

-- iu 0 adds a booking, 1 hides a MAWB's bookings, 2 lists a MAWB's bookings, 3 changes a booking
-- (by MAWB and HAWB), 4 deletes a MAWB's bookings, 5 finds a HAWB already booked.
CREATE PROCEDURE Web_S_QuanLyHangXuat_Booking_IUD(IN iu VARCHAR(10), IN MAWB VARCHAR(50), IN HAWB VARCHAR(50),
    IN FLT_No VARCHAR(20), IN FLT_Date VARCHAR(20), IN FLT_Time VARCHAR(20), IN DestMAWB VARCHAR(20),
    IN DestHAWB VARCHAR(20), IN DestTRANSIT VARCHAR(20), IN EST_PCS VARCHAR(20), IN EST_GW VARCHAR(20),
    IN EST_VOL VARCHAR(20), IN DO_DNN VARCHAR(100), IN PO VARCHAR(100), IN ModelNo VARCHAR(100), IN CIPL VARCHAR(100),
    IN SHIPPER VARCHAR(200), IN CNEE VARCHAR(200), IN COMMODITY VARCHAR(200), IN ATA_DATETIME VARCHAR(50),
    IN FWD VARCHAR(50), IN REMARK VARCHAR(500), IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(50),
    IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(50), IN HienThi VARCHAR(10), IN MaTheoDoi VARCHAR(50),
    IN InTemDRAVARIO VARCHAR(10))
BEGIN
    IF iu = '0' THEN
        INSERT INTO QuanLyHangXuat_Booking (MAWB, HAWB, FLT_No, FLT_Date, FLT_Time, DestMAWB, DestHAWB, DestTRANSIT,
            EST_PCS, EST_GW, EST_VOL, DO_DNN, PO, ModelNo, CIPL, SHIPPER, CNEE, COMMODITY, ATA_DATETIME, FWD, REMARK,
            InTemDRAVARIO, HienThi, NguoiTao, NgayTao)
        VALUES (MAWB, HAWB, FLT_No, FLT_Date, FLT_Time, DestMAWB, DestHAWB, DestTRANSIT, EST_PCS, EST_GW, EST_VOL,
            DO_DNN, PO, ModelNo, CIPL, SHIPPER, CNEE, COMMODITY, ATA_DATETIME, FWD, REMARK,
            IFNULL(InTemDRAVARIO, '') IN ('1', 'true'), 1, NguoiTao, NOW());
    ELSEIF iu = '1' THEN
        UPDATE QuanLyHangXuat_Booking b SET b.HienThi = 0, b.NguoiSua = NguoiSua, b.NgaySua = NOW() WHERE b.MAWB = MAWB;
    ELSEIF iu = '2' THEN
        SELECT b.MAWB, b.HAWB, b.FLT_No, b.FLT_Date, b.FLT_Time, b.DestMAWB, b.DestHAWB, b.DestTRANSIT, b.EST_PCS,
               b.EST_GW, b.EST_VOL, b.DO_DNN, b.PO, b.ModelNo, b.CIPL, b.SHIPPER, b.CNEE, b.COMMODITY, b.ATA_DATETIME,
               b.FWD, b.REMARK, b.OneHand, b.INVDNN, b.PartNumber, b.NhaMay, b.BienSoXe, b.NgayKeHoach,
               b.InTemDRAVARIO AS intemdhl
        FROM QuanLyHangXuat_Booking b WHERE b.MAWB = MAWB AND b.HienThi = 1 ORDER BY b.STTHAWB, b.ID;
    ELSEIF iu = '3' THEN
        UPDATE QuanLyHangXuat_Booking b SET b.FLT_No = FLT_No, b.FLT_Date = FLT_Date, b.FLT_Time = FLT_Time,
            b.DestMAWB = DestMAWB, b.DestHAWB = DestHAWB, b.DestTRANSIT = DestTRANSIT, b.EST_PCS = EST_PCS,
            b.EST_GW = EST_GW, b.EST_VOL = EST_VOL, b.DO_DNN = DO_DNN, b.PO = PO, b.ModelNo = ModelNo, b.CIPL = CIPL,
            b.SHIPPER = SHIPPER, b.CNEE = CNEE, b.COMMODITY = COMMODITY, b.ATA_DATETIME = ATA_DATETIME, b.FWD = FWD,
            b.REMARK = REMARK, b.InTemDRAVARIO = IFNULL(InTemDRAVARIO, '') IN ('1', 'true'),
            b.NguoiSua = NguoiSua, b.NgaySua = NOW()
        WHERE b.MAWB = MAWB AND b.HAWB = HAWB AND b.HienThi = 1;
    ELSEIF iu = '4' THEN
        DELETE FROM QuanLyHangXuat_Booking WHERE QuanLyHangXuat_Booking.MAWB = MAWB;
    ELSEIF iu = '5' THEN
        SELECT b.HAWB, b.MAWB FROM QuanLyHangXuat_Booking b WHERE b.HAWB = HAWB AND b.HienThi = 1 LIMIT 1;
    END IF;
END$$

-- VSIP bookings: iu 2 removes a MAWB/HAWB's booking before iu 1 adds it again; iu 4 deletes a MAWB's bookings.
CREATE PROCEDURE Web_S_QuanLyHangXuat_Booking_Vsip_IUD(IN iu VARCHAR(10), IN MAWB VARCHAR(50), IN HAWB VARCHAR(50),
    IN OneHand VARCHAR(100), IN INVDNN VARCHAR(100), IN PartNumber VARCHAR(100), IN NhaMay VARCHAR(100),
    IN BienSoXe VARCHAR(50), IN FLT_No VARCHAR(20), IN FLT_Date VARCHAR(20), IN FLT_Time VARCHAR(20),
    IN EST_PCS VARCHAR(20), IN EST_GW VARCHAR(20), IN DestMAWB VARCHAR(20), IN FWD VARCHAR(50), IN REMARK VARCHAR(500),
    IN PO VARCHAR(100), IN NguoiTao VARCHAR(50), IN NgayKeHoach VARCHAR(20), IN MaTheoDoi VARCHAR(50),
    IN DestHAWB VARCHAR(20), IN STTHAWB VARCHAR(10), IN InTemDRAVARIO VARCHAR(10))
BEGIN
    IF iu = '1' THEN
        INSERT INTO QuanLyHangXuat_Booking (MAWB, HAWB, OneHand, INVDNN, PartNumber, NhaMay, BienSoXe, FLT_No, FLT_Date,
            FLT_Time, EST_PCS, EST_GW, DestMAWB, FWD, REMARK, PO, NguoiTao, NgayTao, NgayKeHoach, MaTheoDoi, DestHAWB,
            STTHAWB, InTemDRAVARIO, HienThi)
        VALUES (MAWB, HAWB, OneHand, INVDNN, PartNumber, NhaMay, BienSoXe, FLT_No, FLT_Date, FLT_Time, EST_PCS, EST_GW,
            DestMAWB, FWD, REMARK, PO, NguoiTao, NOW(), NgayKeHoach, MaTheoDoi, DestHAWB, STTHAWB,
            IFNULL(InTemDRAVARIO, '') IN ('1', 'true'), 1);
    ELSEIF iu = '2' THEN
        DELETE FROM QuanLyHangXuat_Booking WHERE QuanLyHangXuat_Booking.MAWB = MAWB AND QuanLyHangXuat_Booking.HAWB = HAWB;
    ELSEIF iu = '4' THEN
        DELETE FROM QuanLyHangXuat_Booking WHERE QuanLyHangXuat_Booking.MAWB = MAWB;
    END IF;
END$$

-- A DHL pallet (its HAWB) is put at a new location; the answer is what its label prints.
CREATE PROCEDURE Web_s_intemdhl_capnhatvitri(IN iu VARCHAR(10), IN pltId VARCHAR(50), IN vitri VARCHAR(50))
BEGIN
    UPDATE QuanLyHangXuat_Booking b SET b.ViTri = vitri WHERE b.HAWB = pltId AND b.HienThi = 1;
    SELECT a.AirlinesName, b.MAWB, b.HAWB, b.DestHAWB, b.DestMAWB, b.DestTRANSIT, b.EST_PCS,
           (SELECT SUM(t.EST_PCS) FROM QuanLyHangXuat_Booking t WHERE t.MAWB = b.MAWB AND t.HienThi = 1) AS EST_PCSTotal,
           b.FWD, b.PO, a.IATADesignator, b.EST_PCS AS EST_PCS_HAWB, b.EST_PCS AS SoKien, b.EST_PCS AS Kien,
           b.EST_PCS AS Kien1
    FROM QuanLyHangXuat_Booking b LEFT JOIN Airlines a ON a.Prefix = LEFT(b.MAWB, 3)
    WHERE b.HAWB = pltId AND b.HienThi = 1 LIMIT 1;
END$$

-- Apple plans: iu 0 all, 1 by HAWB (with the cartons issued so far and their share of the plan's GW), 2 adds,
-- 3 changes, 4 hides.
CREATE PROCEDURE Web_s_phanphoiapple_kehoach(IN iu VARCHAR(10), IN Id VARCHAR(20), IN HAWB VARCHAR(50),
    IN CONSIGNEE_NAME VARCHAR(200), IN Type VARCHAR(50), IN DN VARCHAR(100), IN ETD VARCHAR(50), IN ETA VARCHAR(50),
    IN PLT VARCHAR(20), IN GW VARCHAR(20), IN CTN VARCHAR(20), IN STATUS VARCHAR(100),
    IN DUE_FOR_CUSTOMS_CLEARANCE VARCHAR(50), IN ACTUAL_CUSTOMS_CLEARANCE VARCHAR(50),
    IN ESTIMATE_WH_ARRIVAL_TIME VARCHAR(50), IN DEIVERY_TRUCK_PLATE VARCHAR(50), IN DRIVER_NAME VARCHAR(100),
    IN DRIVER_PHONE VARCHAR(50), IN CARGO_ASSISTANT_NAME VARCHAR(100), IN CARGO_ASSISTANT_PHONE VARCHAR(50),
    IN HIENTHI VARCHAR(10), IN NGAYTAO VARCHAR(50), IN NGUOITAO VARCHAR(50), IN NGAYSUA VARCHAR(50), IN NGUOISUA VARCHAR(50))
BEGIN
    IF iu = '0' OR iu = '1' THEN
        SELECT k.Id, k.HAWB, k.CONSIGNEE_NAME, k.Type, k.DN, k.ETD, k.ETA, k.PLT, k.GW, k.CTN, k.STATUS,
               k.DUE_FOR_CUSTOMS_CLEARANCE, k.ACTUAL_CUSTOMS_CLEARANCE, k.ESTIMATE_WH_ARRIVAL_TIME,
               k.DEIVERY_TRUCK_PLATE, k.DRIVER_NAME, k.DRIVER_PHONE, k.CARGO_ASSISTANT_NAME, k.CARGO_ASSISTANT_PHONE,
               (SELECT COUNT(DISTINCT x.SSCC) FROM PhanPhoiApple_XuatKho x WHERE x.HAWB = k.HAWB) AS CTNTT,
               ROUND(k.GW / k.CTN * (SELECT COUNT(DISTINCT x.SSCC) FROM PhanPhoiApple_XuatKho x WHERE x.HAWB = k.HAWB), 2) AS GWTT
        FROM PhanPhoiApple_KeHoach k
        WHERE k.HIENTHI = 1 AND (iu = '0' OR k.HAWB = HAWB) ORDER BY k.Id;
    ELSEIF iu = '2' THEN
        INSERT INTO PhanPhoiApple_KeHoach (HAWB, CONSIGNEE_NAME, Type, DN, ETD, ETA, PLT, GW, CTN, STATUS,
            DUE_FOR_CUSTOMS_CLEARANCE, ACTUAL_CUSTOMS_CLEARANCE, ESTIMATE_WH_ARRIVAL_TIME, DEIVERY_TRUCK_PLATE,
            DRIVER_NAME, DRIVER_PHONE, CARGO_ASSISTANT_NAME, CARGO_ASSISTANT_PHONE, HIENTHI, NGAYTAO, NGUOITAO)
        VALUES (HAWB, CONSIGNEE_NAME, Type, DN, ETD, ETA, PLT, GW, CTN, STATUS, DUE_FOR_CUSTOMS_CLEARANCE,
            ACTUAL_CUSTOMS_CLEARANCE, ESTIMATE_WH_ARRIVAL_TIME, DEIVERY_TRUCK_PLATE, DRIVER_NAME, DRIVER_PHONE,
            CARGO_ASSISTANT_NAME, CARGO_ASSISTANT_PHONE, 1, NOW(), NGUOITAO);
    ELSEIF iu = '3' THEN
        UPDATE PhanPhoiApple_KeHoach k SET k.HAWB = HAWB, k.CONSIGNEE_NAME = CONSIGNEE_NAME, k.Type = Type, k.DN = DN,
            k.ETD = ETD, k.ETA = ETA, k.PLT = PLT, k.GW = GW, k.CTN = CTN, k.STATUS = STATUS,
            k.DUE_FOR_CUSTOMS_CLEARANCE = DUE_FOR_CUSTOMS_CLEARANCE, k.ACTUAL_CUSTOMS_CLEARANCE = ACTUAL_CUSTOMS_CLEARANCE,
            k.ESTIMATE_WH_ARRIVAL_TIME = ESTIMATE_WH_ARRIVAL_TIME, k.DEIVERY_TRUCK_PLATE = DEIVERY_TRUCK_PLATE,
            k.DRIVER_NAME = DRIVER_NAME, k.DRIVER_PHONE = DRIVER_PHONE, k.CARGO_ASSISTANT_NAME = CARGO_ASSISTANT_NAME,
            k.CARGO_ASSISTANT_PHONE = CARGO_ASSISTANT_PHONE, k.NGAYSUA = NOW(), k.NGUOISUA = NGUOISUA
        WHERE k.Id = Id;
    ELSEIF iu = '4' THEN
        UPDATE PhanPhoiApple_KeHoach k SET k.HIENTHI = 0, k.NGAYSUA = NOW(), k.NGUOISUA = NGUOISUA WHERE k.Id = Id;
    END IF;
END$$

-- Apple issues: iu 1 loads a piece on a truck; 3 lists the trucks; 0 the pallets of a truck (KeyWord
-- = its plate); 6 a truck's issue slip; 7 the pieces of a pallet; 4 approves and 5 deletes a truck's load.
CREATE PROCEDURE Web_s_phanphoiapple_xuatkho(IN iu VARCHAR(10), IN BKSXuat VARCHAR(50), IN NgayGioXuat VARCHAR(50),
    IN LaiXe VARCHAR(100), IN NVXuat VARCHAR(50), IN TrangThaiCheck VARCHAR(10), IN PLT_ID VARCHAR(50),
    IN KienSo VARCHAR(20), IN DN VARCHAR(100), IN SSCC VARCHAR(50), IN HAWB VARCHAR(50), IN SoDienThoai VARCHAR(50),
    IN CMND VARCHAR(50), IN KeyWord VARCHAR(100))
BEGIN
    IF iu = '0' THEN
        SELECT x.PLT_ID, COUNT(*) AS SoKien, COUNT(DISTINCT x.SSCC) AS CTN
        FROM PhanPhoiApple_XuatKho x WHERE x.BKSXuat = KeyWord GROUP BY x.PLT_ID ORDER BY x.PLT_ID;
    ELSEIF iu = '1' THEN
        INSERT INTO PhanPhoiApple_XuatKho (PLT_ID, KienSo, DN, SSCC, HAWB, BKSXuat, NgayGioXuat, LaiXe, SoDienThoai,
            CMND, NVXuat, TrangThaiCheck)
        VALUES (PLT_ID, KienSo, DN, SSCC, HAWB, BKSXuat, NgayGioXuat, LaiXe, SoDienThoai, CMND, NVXuat, 0);
    ELSEIF iu = '3' THEN
        SELECT x.LaiXe, x.BKSXuat, MAX(x.SoDienThoai) AS SoDienThoai, x.NgayGioXuat, MAX(x.CMND) AS CMND,
               MIN(x.TrangThaiCheck) AS TrangThaiCheck
        FROM PhanPhoiApple_XuatKho x GROUP BY x.BKSXuat, x.NgayGioXuat, x.LaiXe ORDER BY x.NgayGioXuat DESC;
    ELSEIF iu = '4' THEN
        UPDATE PhanPhoiApple_XuatKho x SET x.TrangThaiCheck = 1 WHERE x.BKSXuat = BKSXuat AND x.NgayGioXuat = NgayGioXuat;
    ELSEIF iu = '5' THEN
        DELETE FROM PhanPhoiApple_XuatKho
        WHERE PhanPhoiApple_XuatKho.BKSXuat = BKSXuat AND PhanPhoiApple_XuatKho.NgayGioXuat = NgayGioXuat;
    ELSEIF iu = '6' THEN
        SELECT x.HAWB, COUNT(*) AS SoKien, COUNT(DISTINCT x.SSCC) AS CTN, x.DN, x.PLT_ID, MAX(x.LaiXe) AS LaiXe,
               x.NgayGioXuat, x.BKSXuat, MAX(x.CMND) AS CMND
        FROM PhanPhoiApple_XuatKho x WHERE x.BKSXuat = BKSXuat AND x.NgayGioXuat = NgayGioXuat
        GROUP BY x.HAWB, x.DN, x.PLT_ID, x.NgayGioXuat, x.BKSXuat ORDER BY x.HAWB, x.PLT_ID;
    ELSEIF iu = '7' THEN
        SELECT x.HAWB, x.DN, x.SSCC, COUNT(*) AS SLSSCC
        FROM PhanPhoiApple_XuatKho x WHERE x.PLT_ID = PLT_ID GROUP BY x.HAWB, x.DN, x.SSCC ORDER BY x.SSCC;
    END IF;
END$$

-- The VSIP warehouse: racks a warehouse, then the locations of warehouses 10, 11, 12 and 13.
CREATE PROCEDURE Web_s_warehouse_vsip2(IN iu VARCHAR(10))
BEGIN
    SELECT w.Warehouse, COUNT(DISTINCT w.Rack) AS TotalRack, GROUP_CONCAT(DISTINCT w.Rack ORDER BY w.Rack) AS Rack
    FROM Warehouse_Vsip2 w GROUP BY w.Warehouse ORDER BY w.Warehouse;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '10' ORDER BY w.Rack, w.SoTang, w.Vitri;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '11' ORDER BY w.Rack, w.SoTang, w.Vitri;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '12' ORDER BY w.Rack, w.SoTang, w.Vitri;
    SELECT w.Vitri, w.SoTang, w.Rack, w.SoKien, w.Warehouse FROM Warehouse_Vsip2 w WHERE w.Warehouse = '13' ORDER BY w.Rack, w.SoTang, w.Vitri;
END$$

-- The FM warehouses: for each of 10, 11, 12 and 13 its goods, then how many rows they are.
CREATE PROCEDURE Web_s_fm_storage(IN iu VARCHAR(10))
BEGIN
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '10' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho10 FROM FM_Storage f WHERE f.Kho = '10';
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '11' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho11 FROM FM_Storage f WHERE f.Kho = '11';
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '12' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho12 FROM FM_Storage f WHERE f.Kho = '12';
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri FROM FM_Storage f WHERE f.Kho = '13' ORDER BY f.ViTri, f.Id;
    SELECT COUNT(*) AS rowsKho13 FROM FM_Storage f WHERE f.Kho = '13';
END$$

-- Goods of one FM warehouse (all when kho is empty) whose name, code or location holds the keyword.
CREATE PROCEDURE Web_S_FM_Storage_TimKiem(IN iu VARCHAR(10), IN kho VARCHAR(10), IN keyword VARCHAR(200))
BEGIN
    SELECT f.TenHang, f.ChiTiet, f.MaHang, f.SoKien, f.TrongLuong, f.ViTri
    FROM FM_Storage f
    WHERE (IFNULL(kho, '') = '' OR f.Kho = kho)
      AND (IFNULL(keyword, '') = '' OR f.TenHang LIKE CONCAT('%', keyword, '%') OR f.MaHang LIKE CONCAT('%', keyword, '%')
           OR f.ViTri LIKE CONCAT('%', keyword, '%') OR f.ChiTiet LIKE CONCAT('%', keyword, '%'))
    ORDER BY f.Kho, f.ViTri, f.Id;
END$$

CREATE PROCEDURE Web_s_quanlyhangthuong_khachhang(IN iu VARCHAR(10), IN id VARCHAR(20), IN tenkh VARCHAR(200),
    IN dienthoai VARCHAR(50), IN diachi VARCHAR(500), IN ghichu VARCHAR(500), IN makh VARCHAR(50))
BEGIN
    SELECT k.id, k.tenkh, k.dienthoai, k.diachi, k.ghichu, k.makh FROM QuanLyHangThuong_KhachHang k ORDER BY k.tenkh;
END$$

-- Warehouse receipts. iu 0 (and 3, a customer's own goods: makh is its group) lists the shipments of
-- loai NHAP (received between the dates), XUAT (issued between them) or else TON (in stock), of
-- the customer (all when empty); iu 1 gives the issued, received and in-stock shipments between the dates.
CREATE PROCEDURE Web_s_quanlykhohang(IN iu VARCHAR(10), IN loai VARCHAR(20), IN tungay VARCHAR(20),
    IN denngay VARCHAR(20), IN makh VARCHAR(50), IN customer VARCHAR(50))
BEGIN
    DECLARE d1 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(tungay, ''), '%Y-%m-%d'), '1900-01-01');
    DECLARE d2 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(denngay, ''), '%Y-%m-%d'), '9999-12-31');
    DROP TEMPORARY TABLE IF EXISTS tmp_khohang;
    CREATE TEMPORARY TABLE tmp_khohang AS
        SELECT h.ID, h.SoSHIPMENT, h.SoDNN, h.SoKien, h.TrongLuong, h.KichThuoc, h.ViTri,
               DATE_FORMAT(h.NgayNhap, '%Y-%m-%d') AS NgayNhap, h.GioNhap, h.FWD, h.GhiChuDNN, h.model,
               IFNULL((SELECT GROUP_CONCAT(p.ProductCode ORDER BY p.ID) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT), '') AS ProductCode,
               IFNULL((SELECT SUM(p.Quantity) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT), 0) AS Quantity,
               IFNULL((SELECT MIN(p.DateProduct) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT), '') AS DateProduct,
               h.BKS,
               (SELECT COUNT(*) FROM tbl_SoLieu_ProductCode p WHERE p.PaletID = h.SoSHIPMENT) AS Qty,
               h.NgayNhap AS dNhap, h.NgayXuat AS dXuat
        FROM KhoHang h
        WHERE (iu <> '3' OR h.FWD = makh) AND (iu = '1' OR IFNULL(customer, '') = '' OR h.FWD = customer);
    IF iu = '1' THEN
        SELECT * FROM tmp_khohang t WHERE t.dXuat BETWEEN d1 AND d2 ORDER BY t.ID;
        SELECT * FROM tmp_khohang t WHERE t.dNhap BETWEEN d1 AND d2 ORDER BY t.ID;
        SELECT * FROM tmp_khohang t WHERE t.dNhap <= d2 AND (t.dXuat IS NULL OR t.dXuat > d2) ORDER BY t.ID;
    ELSEIF loai = 'NHAP' THEN
        SELECT * FROM tmp_khohang t WHERE t.dNhap BETWEEN d1 AND d2 ORDER BY t.ID;
    ELSEIF loai = 'XUAT' THEN
        SELECT * FROM tmp_khohang t WHERE t.dXuat BETWEEN d1 AND d2 ORDER BY t.ID;
    ELSE
        SELECT * FROM tmp_khohang t WHERE t.dXuat IS NULL ORDER BY t.ID;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmp_khohang;
END$$

-- Product codes of a pallet: iu 0 adds one, iu 1 sets the quantity of a pallet's PO.
CREATE PROCEDURE Web_S_tbl_SoLieu_ProductCode(IN iu VARCHAR(10), IN ID VARCHAR(20), IN PaletID VARCHAR(50),
    IN ProductCode VARCHAR(100), IN Quantity VARCHAR(20), IN DateProduct VARCHAR(20), IN PO VARCHAR(100),
    IN NguoiTao VARCHAR(50), IN NgayTao VARCHAR(50), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        INSERT INTO tbl_SoLieu_ProductCode (PaletID, ProductCode, Quantity, DateProduct, PO, NguoiTao, NgayTao)
        VALUES (PaletID, ProductCode, CAST(Quantity AS SIGNED), DateProduct, PO, NguoiTao, NOW());
    ELSEIF iu = '1' THEN
        UPDATE tbl_SoLieu_ProductCode p SET p.Quantity = CAST(Quantity AS SIGNED), p.NgaySua = NOW()
        WHERE p.PaletID = PaletID AND p.PO = PO;
    END IF;
END$$

-- General cargo of a customer (all when empty). loai TONKHO: per item code the stock before tungay,
-- received and issued between the dates, the closing stock, then the expiry dates; else the lots
-- received between the dates.
CREATE PROCEDURE Web_s_quanlyhangthuong(IN iu VARCHAR(10), IN loai VARCHAR(20), IN tungay VARCHAR(20),
    IN denngay VARCHAR(20), IN makh VARCHAR(50), IN customer VARCHAR(50))
BEGIN
    DECLARE d1 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(tungay, ''), '%Y-%m-%d'), '1900-01-01');
    DECLARE d2 DATE DEFAULT IFNULL(STR_TO_DATE(NULLIF(denngay, ''), '%Y-%m-%d'), '9999-12-31');
    IF loai = 'TONKHO' THEN
        SELECT c.duan, c.diengiai AS tenhang, c.codehang AS mahang,
               IFNULL(SUM(CASE WHEN l.datein < d1 AND (l.dateout IS NULL OR l.dateout >= d1) THEN l.pcs END), 0) AS ton,
               IFNULL(SUM(CASE WHEN l.datein BETWEEN d1 AND d2 THEN l.pcs END), 0) AS nhap,
               IFNULL(SUM(CASE WHEN l.dateout BETWEEN d1 AND d2 THEN l.pcs END), 0) AS xuat,
               IFNULL(SUM(CASE WHEN l.datein <= d2 AND (l.dateout IS NULL OR l.dateout > d2) THEN l.pcs END), 0) AS ton_cuoi,
               DATE_FORMAT(MIN(CASE WHEN l.dateout IS NULL THEN l.hansudung END), '%Y-%m-%d') AS hsd,
               c.codehang, c.diengiai, c.khoiluongtinh, c.khoiluongcabi, c.dai, c.rong, c.cao, c.quycach, c.hansudung,
               c.canhbaohansudung, c.canhbaosoluongton, c.xuatxu
        FROM HangThuong_Code c LEFT JOIN HangThuong_Lot l ON l.codehang = c.codehang
        WHERE IFNULL(customer, '') = '' OR c.customer = customer
        GROUP BY c.codehang ORDER BY c.codehang;
        SELECT DISTINCT DATE_FORMAT(l.hansudung, '%Y-%m-%d') AS hsd
        FROM HangThuong_Lot l JOIN HangThuong_Code c ON c.codehang = l.codehang
        WHERE l.dateout IS NULL AND l.hansudung IS NOT NULL AND (IFNULL(customer, '') = '' OR c.customer = customer)
        ORDER BY hsd;
    ELSE
        SELECT l.lotno, l.palletid, l.pcs, l.weight_, l.cbm, l.unitcbm, l.dai, l.rong, l.cao,
               DATE_FORMAT(l.datein, '%Y-%m-%d') AS datein, l.timein, DATE_FORMAT(l.dateout, '%Y-%m-%d') AS dateout,
               l.timeout_, l.truckin, l.truckout, l.makh, DATE_FORMAT(l.hansudung, '%Y-%m-%d') AS hansudung, l.vitri,
               l.codehang, c.diengiai, c.khoiluongtinh, c.khoiluongcabi, c.dai AS dai_code, c.rong AS rong_code,
               c.cao AS cao_code, c.quycach, c.hansudung AS hansudung_code, c.canhbaohansudung, c.canhbaosoluongton,
               c.xuatxu, c.chitiethang, c.duan AS DuAn
        FROM HangThuong_Lot l LEFT JOIN HangThuong_Code c ON c.codehang = l.codehang
        WHERE (IFNULL(customer, '') = '' OR l.customer = customer) AND l.datein BETWEEN d1 AND d2
        ORDER BY l.datein, l.lotno, l.palletid;
    END IF;
END$$

-- The ASGPP lots, listed as Web_s_quanlyhangthuong lists lots.
CREATE PROCEDURE Web_s_quanlyhangthuong_asgpp(IN iu VARCHAR(10), IN loai VARCHAR(20), IN tungay VARCHAR(20),
    IN denngay VARCHAR(20), IN makh VARCHAR(50), IN customer VARCHAR(50))
BEGIN
    CALL Web_s_quanlyhangthuong(iu, '', tungay, denngay, makh, 'ASGPP');
END$$

-- The consignees (makh) of a customer's lots.
CREATE PROCEDURE Web_s_quanlyhangthuong_customers(IN iu VARCHAR(10), IN customer VARCHAR(50))
BEGIN
    SELECT DISTINCT l.makh AS Customer FROM HangThuong_Lot l WHERE l.customer = customer AND l.makh IS NOT NULL ORDER BY l.makh;
END$$

-- Return plans of a day (NgayYeuCauTraHang = ngaytd); without a day, the forwarders that have plans.
CREATE PROCEDURE Webkehoachtrahang(IN ngaytd VARCHAR(20))
BEGIN
    IF IFNULL(ngaytd, '') = '' THEN
        SELECT DISTINCT k.FWDS AS fwd FROM KeHoachTraHang k ORDER BY k.FWDS;
    ELSE
        SELECT k.MAWB, k.HAWB, k.SoKienTB, k.GM, k.CM, k.ChuyenBayTB, k.NgayBayTB, k.GioBayTB, k.TenHang, k.NgayNhanTB,
               k.GioNhanTB, k.FWDS, k.TinhTrangTB, k.GhiChuTB, k.NgayYeuCauTraHang, k.GioYeuCauTraHang, k.DVTraHang, k.MaKho
        FROM KeHoachTraHang k WHERE k.NgayYeuCauTraHang = ngaytd ORDER BY k.GioYeuCauTraHang, k.Id;
    END IF;
END$$

-- Labels of customers' shipments: iu 0 the MAWBs, 5 a MAWB's labels, 3 a MAWB/HAWB's labels,
-- 1 adds, 2 changes, 4 deletes a MAWB/HAWB's labels.
CREATE PROCEDURE Web_s_quanlyintem_khachhang(IN iu VARCHAR(10), IN Id VARCHAR(20), IN BarcodeMawb VARCHAR(100),
    IN MawbNumber VARCHAR(50), IN DesMawb VARCHAR(20), IN MawbQt VARCHAR(20), IN SSCC VARCHAR(100),
    IN HawbNumber VARCHAR(50), IN DesHawb VARCHAR(20), IN HawbCount VARCHAR(20), IN HawbQt VARCHAR(20),
    IN NguoiTaoSua VARCHAR(50), IN NgayTaoSua VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT t.MawbNumber, MAX(t.DesMawb) AS DesMawb, MAX(t.MawbQt) AS MawbQt
        FROM QuanLyInTem_KhachHang t GROUP BY t.MawbNumber ORDER BY MAX(t.NgayTaoSua) DESC;
    ELSEIF iu = '1' THEN
        INSERT INTO QuanLyInTem_KhachHang (BarcodeMawb, MawbNumber, DesMawb, MawbQt, SSCC, HawbNumber, DesHawb,
            HawbCount, HawbQt, NguoiTaoSua, NgayTaoSua)
        VALUES (BarcodeMawb, MawbNumber, DesMawb, MawbQt, SSCC, HawbNumber, DesHawb, HawbCount, HawbQt, NguoiTaoSua, NOW());
    ELSEIF iu = '2' THEN
        UPDATE QuanLyInTem_KhachHang t SET t.BarcodeMawb = BarcodeMawb, t.MawbNumber = MawbNumber, t.DesMawb = DesMawb,
            t.MawbQt = MawbQt, t.SSCC = SSCC, t.HawbNumber = HawbNumber, t.DesHawb = DesHawb, t.HawbCount = HawbCount,
            t.HawbQt = HawbQt, t.NguoiTaoSua = NguoiTaoSua, t.NgayTaoSua = NOW()
        WHERE t.Id = Id;
    ELSEIF iu = '3' OR iu = '5' THEN
        SELECT t.Id, t.BarcodeMawb, t.MawbNumber, t.DesMawb, t.MawbQt, t.HawbNumber, t.DesHawb, t.HawbCount, t.HawbQt, t.SSCC
        FROM QuanLyInTem_KhachHang t
        WHERE t.MawbNumber = MawbNumber AND (iu = '5' OR t.HawbNumber = HawbNumber) ORDER BY t.HawbNumber, t.Id;
    ELSEIF iu = '4' THEN
        DELETE FROM QuanLyInTem_KhachHang
        WHERE QuanLyInTem_KhachHang.MawbNumber = MawbNumber AND QuanLyInTem_KhachHang.HawbNumber = HawbNumber;
    END IF;
END$$

-- Locations (ViTri.aspx): pieces in stock by location.
CREATE PROCEDURE WebViTri()
BEGIN
    SELECT SUM(h.SoKien) AS SoKien, COUNT(*) AS SoShipment, h.ViTri
    FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') <> '' GROUP BY h.ViTri ORDER BY h.ViTri;
END$$

-- The shipments in stock by location (ViTri.aspx?View=1 shows the locations holding more than one).
CREATE PROCEDURE WebDemViTri()
BEGIN
    SELECT h.ViTri, h.SoSHIPMENT, h.SoDNN
    FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') <> '' ORDER BY h.ViTri, h.ID;
END$$

-- Totals of the stock for ViTri.aspx, in the order its labels read them: pieces, kilograms,
-- shipments, DNNs, pieces without dimensions, shipments received today and their kilograms,
-- shipments and kilograms with a MAWB (SoDNN), received yesterday (pieces, kilograms), then pieces
-- and kilograms of the forwarders DHL, AGI, SCK, EI, DAM, then pieces and kilograms issued today and yesterday.
CREATE PROCEDURE WebTongCanKienTTHX()
BEGIN
    SELECT IFNULL(SUM(h.SoKien), 0), IFNULL(SUM(h.TrongLuong), 0), COUNT(*), COUNT(DISTINCT h.SoDNN),
           IFNULL(SUM(CASE WHEN IFNULL(h.KichThuoc, '') = '' THEN h.SoKien END), 0),
           SUM(h.NgayNhap = CURDATE()), IFNULL(SUM(CASE WHEN h.NgayNhap = CURDATE() THEN h.TrongLuong END), 0),
           SUM(IFNULL(h.SoDNN, '') <> ''), IFNULL(SUM(CASE WHEN IFNULL(h.SoDNN, '') <> '' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.NgayNhap = CURDATE() - INTERVAL 1 DAY THEN h.SoKien END), 0),
           IFNULL(SUM(CASE WHEN h.NgayNhap = CURDATE() - INTERVAL 1 DAY THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'DHL%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'DHL%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'AGI%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'AGI%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'SCK%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'SCK%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'EI%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'EI%' THEN h.TrongLuong END), 0),
           IFNULL(SUM(CASE WHEN h.FWD LIKE 'DAM%' THEN h.SoKien END), 0), IFNULL(SUM(CASE WHEN h.FWD LIKE 'DAM%' THEN h.TrongLuong END), 0),
           (SELECT IFNULL(SUM(x.SoKien), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE()),
           (SELECT IFNULL(SUM(x.TrongLuong), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE()),
           (SELECT IFNULL(SUM(x.SoKien), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE() - INTERVAL 1 DAY),
           (SELECT IFNULL(SUM(x.TrongLuong), 0) FROM KhoHang x WHERE x.NgayXuat = CURDATE() - INTERVAL 1 DAY)
    FROM KhoHang h WHERE h.NgayXuat IS NULL;
END$$

DELIMITER ;

-- Express delivery and proof of delivery

-- Express (CPN) shipments: a plan row per HAWB; MaTheoDoi puts it on a trip, CargoReady marks it
-- ready, Duyet is set when the trip is approved (complete).
CREATE TABLE HN_ChuyenPhatNhanh (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    HAWB VARCHAR(50), PCS VARCHAR(20), GW VARCHAR(20), CBM VARCHAR(20), SoTMS VARCHAR(50), SoInvoice VARCHAR(100),
    NCC VARCHAR(200), NgayGioYeuCauTraHang VARCHAR(50), PIC VARCHAR(100), KhoCPN VARCHAR(100), CDNo VARCHAR(50),
    BU VARCHAR(50), KhoGiaoHang VARCHAR(200), FWD VARCHAR(100), BKSXe VARCHAR(50), TenLaiXe VARCHAR(200),
    SDT VARCHAR(50), CCCD VARCHAR(50), TaiTrong VARCHAR(50), SoSeal VARCHAR(50), NgayGioThucTe VARCHAR(50),
    GhiChu VARCHAR(500), NgayGioThongBao VARCHAR(50), MaTheoDoi VARCHAR(50) DEFAULT '', DonViVanTai VARCHAR(200),
    SoNiemPhong VARCHAR(50), DonDieuPhoi VARCHAR(100), Pallet VARCHAR(20), Carton VARCHAR(20),
    DiaChiGiaoHang VARCHAR(500), NguoiNhanHang VARCHAR(200), SDTNguoiNhanHang VARCHAR(50),
    NgayGioGiaoHangXong VARCHAR(50), CargoReady TINYINT NOT NULL DEFAULT 0, Duyet TINYINT NOT NULL DEFAULT 0,
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- Trucks that deliver with a POD.
CREATE TABLE Truck_POD (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    BienSoXe VARCHAR(50), LaiXe VARCHAR(200), SoDienThoai VARCHAR(50), SoCMND VARCHAR(50), TaiTrong VARCHAR(50),
    NguoiTao VARCHAR(50), NgayTao DATETIME DEFAULT NOW(), NguoiSua VARCHAR(50), NgaySua DATETIME
);

-- Documents (DOC) of an export MAWB handed over: received at VSIP, given to a truck, received at
-- NBA, given to the airline.
CREATE TABLE GiaoNhanDOC (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Mawb VARCHAR(20) NOT NULL UNIQUE, Loai VARCHAR(50), flightDateTime VARCHAR(50),
    NVVsipNhanDOC VARCHAR(50), VsipNhanDOC VARCHAR(10) DEFAULT '', ThoiGianNhanDocVsip VARCHAR(50),
    BKSXeGiaoDOC VARCHAR(50), NVVsipGiaoDOCXe VARCHAR(50), XeGiaoDOC VARCHAR(10) DEFAULT '', ThoiGianXeGiaoDOC VARCHAR(50),
    NVNBANhanDOC VARCHAR(50), NBANhanDOC VARCHAR(10) DEFAULT '', ThoiGianNhanDOCNBA VARCHAR(50),
    NBAGiaoAirlineDOC VARCHAR(50), AirlineNhanDOC VARCHAR(10) DEFAULT '', ThoiGianNhanDOCAirline VARCHAR(50),
    UpAnh VARCHAR(10) DEFAULT '', ThongTinTheoXe VARCHAR(500)
);

DELIMITER $$

-- iu 0 the four stages (plan, on a trip, cargo ready, complete), 1 a new plan row, 2 it changed,
-- 3 one row, 4 deleted, 5 its HAWB details changed, 6 the HAWB, 7 put on a trip, 8 the next
-- tracking code, 9 the trips, 10 the rows of a trip, 11 and 13 a trip's row changed, 12 a trip
-- undone (its rows back to plan), 14 cargo ready, 15 a trip approved.
CREATE PROCEDURE Web_S_HN_ChuyenPhatNhanh(IN iu VARCHAR(10),
    IN Id VARCHAR(20), IN HAWB VARCHAR(50), IN PCS VARCHAR(20), IN GW VARCHAR(20), IN CBM VARCHAR(20),
    IN SoTMS VARCHAR(50), IN SoInvoice VARCHAR(100), IN NCC VARCHAR(200), IN NgayGioYeuCauTraHang VARCHAR(50),
    IN PIC VARCHAR(100), IN KhoCPN VARCHAR(100), IN CDNo VARCHAR(50), IN BU VARCHAR(50), IN KhoGiaoHang VARCHAR(200),
    IN FWD VARCHAR(100), IN BKSXe VARCHAR(50), IN TenLaiXe VARCHAR(200), IN SDT VARCHAR(50), IN CCCD VARCHAR(50),
    IN TaiTrong VARCHAR(50), IN SoSeal VARCHAR(50), IN NgayGioThucTe VARCHAR(50), IN GhiChu VARCHAR(500),
    IN HienThi VARCHAR(10), IN NguoiTaoSua VARCHAR(50), IN NgayTaoSua VARCHAR(50), IN NgayGioThongBao VARCHAR(50),
    IN MaTheoDoi VARCHAR(50), IN DonViVanTai VARCHAR(200), IN SoNiemPhong VARCHAR(50), IN DonDieuPhoi VARCHAR(100),
    IN Pallet VARCHAR(20), IN Carton VARCHAR(20), IN DiaChiGiaoHang VARCHAR(500), IN NguoiNhanHang VARCHAR(200),
    IN SDTNguoiNhanHang VARCHAR(50), IN NgayGioGiaoHangXong VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT c.* FROM HN_ChuyenPhatNhanh c WHERE IFNULL(c.MaTheoDoi, '') = '' ORDER BY c.Id;
        SELECT c.* FROM HN_ChuyenPhatNhanh c WHERE c.MaTheoDoi <> '' AND c.CargoReady = 0 AND c.Duyet = 0 ORDER BY c.Id;
        SELECT c.* FROM HN_ChuyenPhatNhanh c WHERE c.MaTheoDoi <> '' AND c.CargoReady = 1 AND c.Duyet = 0 ORDER BY c.Id;
        SELECT c.* FROM HN_ChuyenPhatNhanh c WHERE c.MaTheoDoi <> '' AND c.Duyet = 1 ORDER BY c.Id;
    WHEN '1' THEN
        INSERT INTO HN_ChuyenPhatNhanh (HAWB, PCS, GW, CBM, SoTMS, SoInvoice, NCC, NgayGioYeuCauTraHang, PIC, KhoCPN, CDNo, BU,
            KhoGiaoHang, FWD, BKSXe, TenLaiXe, SDT, CCCD, TaiTrong, SoSeal, NgayGioThucTe, GhiChu, NgayGioThongBao, NguoiTao)
        VALUES (HAWB, PCS, GW, CBM, SoTMS, SoInvoice, NCC, NgayGioYeuCauTraHang, PIC, KhoCPN, CDNo, BU,
            KhoGiaoHang, FWD, BKSXe, TenLaiXe, SDT, CCCD, TaiTrong, SoSeal, NgayGioThucTe, GhiChu, NgayGioThongBao, NguoiTaoSua);
    WHEN '2' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.HAWB = HAWB, c.PCS = PCS, c.GW = GW, c.CBM = CBM, c.SoTMS = SoTMS, c.SoInvoice = SoInvoice,
               c.NCC = NCC, c.NgayGioYeuCauTraHang = NgayGioYeuCauTraHang, c.PIC = PIC, c.KhoCPN = KhoCPN, c.CDNo = CDNo, c.BU = BU,
               c.KhoGiaoHang = KhoGiaoHang, c.FWD = FWD, c.BKSXe = BKSXe, c.TenLaiXe = TenLaiXe, c.SDT = SDT, c.CCCD = CCCD,
               c.TaiTrong = TaiTrong, c.SoSeal = SoSeal, c.NgayGioThucTe = NgayGioThucTe, c.GhiChu = GhiChu,
               c.NgayGioThongBao = NgayGioThongBao, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    WHEN '3' THEN
        SELECT c.* FROM HN_ChuyenPhatNhanh c WHERE c.Id = Id;
    WHEN '4' THEN
        DELETE c FROM HN_ChuyenPhatNhanh c WHERE c.Id = Id;
    WHEN '5' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.HAWB = HAWB, c.PCS = PCS, c.GW = GW, c.CBM = CBM, c.SoTMS = SoTMS, c.SoInvoice = SoInvoice,
               c.NCC = NCC, c.NgayGioYeuCauTraHang = NgayGioYeuCauTraHang, c.PIC = PIC, c.KhoCPN = KhoCPN, c.CDNo = CDNo, c.BU = BU,
               c.KhoGiaoHang = KhoGiaoHang, c.FWD = FWD, c.BKSXe = BKSXe, c.TenLaiXe = TenLaiXe, c.SDT = SDT, c.CCCD = CCCD,
               c.TaiTrong = TaiTrong, c.SoSeal = SoSeal, c.NgayGioThucTe = NgayGioThucTe, c.GhiChu = GhiChu,
               c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    WHEN '6' THEN
        SELECT DISTINCT c.HAWB FROM HN_ChuyenPhatNhanh c WHERE IFNULL(c.HAWB, '') <> '' ORDER BY c.HAWB;
    WHEN '7' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.HAWB = HAWB, c.PCS = PCS, c.GW = GW, c.CBM = CBM, c.SoTMS = SoTMS, c.SoInvoice = SoInvoice,
               c.NCC = NCC, c.NgayGioYeuCauTraHang = NgayGioYeuCauTraHang, c.PIC = PIC, c.KhoCPN = KhoCPN, c.CDNo = CDNo, c.BU = BU,
               c.KhoGiaoHang = KhoGiaoHang, c.FWD = FWD, c.BKSXe = BKSXe, c.TenLaiXe = TenLaiXe, c.SDT = SDT, c.CCCD = CCCD,
               c.TaiTrong = TaiTrong, c.SoSeal = SoSeal, c.NgayGioThucTe = NgayGioThucTe, c.GhiChu = GhiChu,
               c.MaTheoDoi = MaTheoDoi, c.DonViVanTai = DonViVanTai, c.SoNiemPhong = SoNiemPhong, c.DonDieuPhoi = DonDieuPhoi,
               c.NgayGioGiaoHangXong = NgayGioGiaoHangXong, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    WHEN '8' THEN
        SELECT CONCAT('CPN', DATE_FORMAT(NOW(), '%y%m%d'), LPAD(IFNULL(MAX(SUBSTRING(c.MaTheoDoi, 10) + 0), 0) + 1, 3, '0')) AS MaTheoDoi
        FROM HN_ChuyenPhatNhanh c WHERE c.MaTheoDoi LIKE CONCAT('CPN', DATE_FORMAT(NOW(), '%y%m%d'), '%');
    WHEN '9' THEN
        SELECT c.MaTheoDoi, MAX(c.BKSXe) AS BKSXe, MAX(c.NgayGioThucTe) AS NgayGioThucTe, MAX(c.TaiTrong) AS TaiTrong,
               MAX(c.DonViVanTai) AS DonViVanTai, MAX(c.SoNiemPhong) AS SoNiemPhong, MAX(c.NgayGioGiaoHangXong) AS NgayGioGiaoHangXong,
               MAX(c.DonDieuPhoi) AS DonDieuPhoi, MAX(IFNULL(c.NguoiSua, c.NguoiTao)) AS NguoiTao, MAX(t.TenHienThi) AS FullName2,
               MIN(c.NgayTao) AS NgayTao
        FROM HN_ChuyenPhatNhanh c LEFT JOIN TaiKhoan t ON t.Id = IFNULL(c.NguoiSua, c.NguoiTao)
        WHERE c.MaTheoDoi <> '' GROUP BY c.MaTheoDoi ORDER BY c.MaTheoDoi DESC;
    WHEN '10' THEN
        SELECT c.* FROM HN_ChuyenPhatNhanh c WHERE c.MaTheoDoi = MaTheoDoi ORDER BY c.Id;
    WHEN '11' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.HAWB = HAWB, c.PCS = PCS, c.GW = GW, c.SoTMS = SoTMS, c.SoInvoice = SoInvoice, c.NCC = NCC,
               c.BU = BU, c.GhiChu = GhiChu, c.Pallet = Pallet, c.Carton = Carton, c.DiaChiGiaoHang = DiaChiGiaoHang,
               c.NguoiNhanHang = NguoiNhanHang, c.SDTNguoiNhanHang = SDTNguoiNhanHang, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    WHEN '12' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.MaTheoDoi = '', c.DonViVanTai = NULL, c.SoNiemPhong = NULL, c.DonDieuPhoi = NULL,
               c.NgayGioGiaoHangXong = NULL, c.CargoReady = 0, c.Duyet = 0
        WHERE c.MaTheoDoi = MaTheoDoi;
    WHEN '13' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.HAWB = HAWB, c.PCS = PCS, c.SoTMS = SoTMS, c.SoInvoice = SoInvoice, c.PIC = PIC, c.BU = BU,
               c.GhiChu = GhiChu, c.DiaChiGiaoHang = DiaChiGiaoHang, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    WHEN '14' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.CargoReady = 1, c.NgayGioGiaoHangXong = NgayGioGiaoHangXong, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.Id = Id;
    WHEN '15' THEN
        UPDATE HN_ChuyenPhatNhanh c SET c.Duyet = 1, c.NgayGioThucTe = NgayGioThucTe, c.NguoiNhanHang = NguoiNhanHang,
               c.NgayGioGiaoHangXong = NgayGioGiaoHangXong, c.NguoiSua = NguoiTaoSua, c.NgaySua = NOW()
        WHERE c.MaTheoDoi = MaTheoDoi;
    ELSE BEGIN END;
    END CASE;
END$$

-- iu 0 the trucks, 1 one added, 2 the truck of a plate, 3 one truck, 4 it changed, 5 it deleted.
CREATE PROCEDURE Web_S_Truck_POD(IN iu VARCHAR(10), IN ID VARCHAR(20), IN BienSoXe VARCHAR(50), IN LaiXe VARCHAR(200),
    IN SoDienThoai VARCHAR(50), IN SoCMND VARCHAR(50), IN TaiTrong VARCHAR(50), IN NguoiTao VARCHAR(50),
    IN NgayTao VARCHAR(50), IN NguoiSua VARCHAR(50), IN NgaySua VARCHAR(50))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT t.* FROM Truck_POD t ORDER BY t.BienSoXe;
    WHEN '1' THEN
        INSERT INTO Truck_POD (BienSoXe, LaiXe, SoDienThoai, SoCMND, TaiTrong, NguoiTao)
        VALUES (BienSoXe, LaiXe, SoDienThoai, SoCMND, TaiTrong, NguoiTao);
    WHEN '2' THEN
        SELECT t.* FROM Truck_POD t WHERE t.BienSoXe = BienSoXe ORDER BY t.ID DESC LIMIT 1;
    WHEN '3' THEN
        SELECT t.* FROM Truck_POD t WHERE t.ID = ID;
    WHEN '4' THEN
        UPDATE Truck_POD t SET t.BienSoXe = BienSoXe, t.LaiXe = LaiXe, t.SoDienThoai = SoDienThoai, t.SoCMND = SoCMND,
               t.TaiTrong = TaiTrong, t.NguoiSua = NguoiSua, t.NgaySua = NOW()
        WHERE t.ID = ID;
    WHEN '5' THEN
        DELETE t FROM Truck_POD t WHERE t.ID = ID;
    ELSE BEGIN END;
    END CASE;
END$$

-- Import invoices with their delivery plan (tables of the import block), found by receiver,
-- supplier, address, day and hour of delivery ('' matches all).
CREATE PROCEDURE Web_s_quanlyhangnhaptimkiempod(IN iu VARCHAR(10), IN NguoiNhanHang VARCHAR(200), IN NhaCungCap VARCHAR(200),
    IN DiaChiGiao VARCHAR(500), IN NgayGiaoHang VARCHAR(30), IN GioGiaoHang VARCHAR(30))
BEGIN
    SELECT n.Invoice, n.HAWB, n.MAWB, n.TenHang, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
           IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.DVTraHang AS NCC_update_tu_KH, g.DiaChiGiaoHang,
           g.NguoiNhanHang AS NguoiNhan_update_tu_KH, g.SoDienThoaiNguoiNhan AS SoDTNguoiNhan_update_tu_KH,
           DATE_FORMAT(n.NgayGioYeuCauTraHang, '%d/%m/%Y') AS NgayYeuCauTraHang, n.DVTraHang, g.REMARK AS GhiChuHangTra,
           n.ChuyenBayTT, DATE_FORMAT(n.NgayGioBayTT, '%d/%m/%Y') AS NgayBayTT, TIME_FORMAT(n.NgayGioBayTT, '%H:%i') AS GioBayTT,
           n.FWDS, g.SoBU, g.SoKien AS SoKienGiao, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong1, g.REMARK
    FROM HangNhap n JOIN HangNhap_GiaoHang g ON g.INVOICE = n.Invoice
    WHERE (IFNULL(NguoiNhanHang, '') = '' OR g.NguoiNhanHang LIKE CONCAT('%', NguoiNhanHang, '%'))
      AND (IFNULL(NhaCungCap, '') = '' OR n.DVTraHang LIKE CONCAT('%', NhaCungCap, '%'))
      AND (IFNULL(DiaChiGiao, '') = '' OR g.DiaChiGiaoHang LIKE CONCAT('%', DiaChiGiao, '%'))
      AND (IFNULL(NgayGiaoHang, '') = '' OR DATE(n.NgayGioYeuCauTraHang) = DATE(NgayGiaoHang))
      AND (IFNULL(GioGiaoHang, '') = '' OR TIME_FORMAT(n.NgayGioYeuCauTraHang, '%H:%i') = GioGiaoHang)
    ORDER BY n.NgayGioYeuCauTraHang, g.ID;
END$$

-- The DOC of a MAWB: iu 0 received at VSIP, 1 given to a truck, 2 the trucks that took DOC,
-- 3 the MAWB given to a truck (plate and time), 4 those received at NBA, 5 given to the airline,
-- 6 the hand-over of one MAWB.
CREATE PROCEDURE Web_s_quanlygiaonhandoc(IN iu VARCHAR(10), IN Mawb VARCHAR(20), IN NVVsipNhanDOC VARCHAR(50),
    IN VsipNhanDOC VARCHAR(10), IN ThoiGianNhanDocVsip VARCHAR(50), IN BKSXeGiaoDOC VARCHAR(50), IN NVVsipGiaoDOCXe VARCHAR(50),
    IN XeGiaoDOC VARCHAR(10), IN ThoiGianXeGiaoDOC VARCHAR(50), IN NVNBANhanDOC VARCHAR(50), IN NBANhanDOC VARCHAR(10),
    IN ThoiGianNhanDOCNBA VARCHAR(50), IN NBAGiaoAirlineDOC VARCHAR(50), IN AirlineNhanDOC VARCHAR(10),
    IN ThoiGianNhanDOCAirline VARCHAR(50), IN UpAnh VARCHAR(10), IN ThongTinTheoXe VARCHAR(500))
BEGIN
    CASE iu
    WHEN '0' THEN
        INSERT INTO GiaoNhanDOC (Mawb, NVVsipNhanDOC, VsipNhanDOC, ThoiGianNhanDocVsip)
        VALUES (Mawb, NVVsipNhanDOC, '1', ThoiGianNhanDocVsip)
        ON DUPLICATE KEY UPDATE NVVsipNhanDOC = VALUES(NVVsipNhanDOC), VsipNhanDOC = '1', ThoiGianNhanDocVsip = VALUES(ThoiGianNhanDocVsip);
    WHEN '1' THEN
        UPDATE GiaoNhanDOC d SET d.BKSXeGiaoDOC = BKSXeGiaoDOC, d.NVVsipGiaoDOCXe = NVVsipGiaoDOCXe, d.XeGiaoDOC = '1',
               d.ThoiGianXeGiaoDOC = ThoiGianXeGiaoDOC, d.ThongTinTheoXe = ThongTinTheoXe
        WHERE d.Mawb = Mawb;
    WHEN '2' THEN
        SELECT DISTINCT d.BKSXeGiaoDOC, d.ThoiGianXeGiaoDOC FROM GiaoNhanDOC d
        WHERE d.XeGiaoDOC = '1' AND d.NBANhanDOC <> '1' ORDER BY d.ThoiGianXeGiaoDOC DESC;
    WHEN '3' THEN
        SELECT d.Mawb, d.ThongTinTheoXe FROM GiaoNhanDOC d
        WHERE d.BKSXeGiaoDOC = BKSXeGiaoDOC AND d.ThoiGianXeGiaoDOC = ThoiGianXeGiaoDOC ORDER BY d.Mawb;
    WHEN '4' THEN
        UPDATE GiaoNhanDOC d SET d.NBANhanDOC = '1', d.NVNBANhanDOC = NVNBANhanDOC, d.ThoiGianNhanDOCNBA = DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i')
        WHERE d.BKSXeGiaoDOC = BKSXeGiaoDOC AND d.ThoiGianXeGiaoDOC = ThoiGianXeGiaoDOC;
    WHEN '5' THEN
        UPDATE GiaoNhanDOC d SET d.AirlineNhanDOC = '1', d.NBAGiaoAirlineDOC = NBAGiaoAirlineDOC,
               d.ThoiGianNhanDOCAirline = DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i')
        WHERE d.Mawb = Mawb;
    WHEN '6' THEN
        SELECT d.* FROM GiaoNhanDOC d WHERE d.Mawb = Mawb;
    ELSE BEGIN END;
    END CASE;
END$$

-- Every MAWB whose DOC is being handed over, with who did each step.
CREATE PROCEDURE Web_s_quanlygiaodoc_list(IN iu VARCHAR(10))
BEGIN
    SELECT d.Loai, d.Mawb AS mawb, d.flightDateTime, a.TenHienThi AS NVVsipNhanDOC, b.TenHienThi AS NVVsipGiaoDOCXe,
           c.TenHienThi AS NVNBANhanDOC, e.TenHienThi AS NBAGiaoAirlineDOC, d.VsipNhanDOC, d.ThoiGianNhanDocVsip,
           d.BKSXeGiaoDOC, d.XeGiaoDOC, d.ThoiGianXeGiaoDOC, d.NBANhanDOC, d.ThoiGianNhanDOCNBA, d.AirlineNhanDOC,
           d.ThoiGianNhanDOCAirline, d.UpAnh, d.ThongTinTheoXe
    FROM GiaoNhanDOC d
    LEFT JOIN TaiKhoan a ON a.Id = d.NVVsipNhanDOC LEFT JOIN TaiKhoan b ON b.Id = d.NVVsipGiaoDOCXe
    LEFT JOIN TaiKhoan c ON c.Id = d.NVNBANhanDOC LEFT JOIN TaiKhoan e ON e.Id = d.NBAGiaoAirlineDOC
    ORDER BY d.Id DESC;
END$$

DELIMITER ;

-- Proof of delivery (POD): delivery lines of import invoices (HangNhap_GiaoHang, the import block's
-- delivery plans) grouped under a POD number with the truck that carries them.

-- Delivery addresses of the warehouses that receive the goods.
CREATE TABLE ThongTinKho_POD (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    DiaChiGiaoHang VARCHAR(500), NguoiNhan VARCHAR(200), SDT VARCHAR(50), SoBU VARCHAR(50), ThoiGianNhanHang VARCHAR(100),
    NguoiTaoSua VARCHAR(50), NgayTaoSua DATETIME
);

DELIMITER $$

-- iu 0 the warehouses, 1 one added, 2 it changed, 3 it deleted, 4 one warehouse.
CREATE PROCEDURE Web_s_thongtinkho_pod(IN iu VARCHAR(10), IN Id VARCHAR(20), IN DiaChiGiaoHang VARCHAR(500),
    IN NguoiNhan VARCHAR(200), IN SDT VARCHAR(50), IN SoBU VARCHAR(50), IN NguoiTaoSua VARCHAR(50), IN NgayTaoSua VARCHAR(50),
    IN ThoiGianNhanHang VARCHAR(100))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT k.* FROM ThongTinKho_POD k ORDER BY k.DiaChiGiaoHang;
    WHEN '1' THEN
        INSERT INTO ThongTinKho_POD (DiaChiGiaoHang, NguoiNhan, SDT, SoBU, ThoiGianNhanHang, NguoiTaoSua, NgayTaoSua)
        VALUES (DiaChiGiaoHang, NguoiNhan, SDT, SoBU, ThoiGianNhanHang, NguoiTaoSua, NOW());
    WHEN '2' THEN
        UPDATE ThongTinKho_POD k SET k.DiaChiGiaoHang = DiaChiGiaoHang, k.NguoiNhan = NguoiNhan, k.SDT = SDT, k.SoBU = SoBU,
               k.ThoiGianNhanHang = ThoiGianNhanHang, k.NguoiTaoSua = NguoiTaoSua, k.NgayTaoSua = NOW()
        WHERE k.Id = Id;
    WHEN '3' THEN
        DELETE k FROM ThongTinKho_POD k WHERE k.Id = Id;
    WHEN '4' THEN
        SELECT k.* FROM ThongTinKho_POD k WHERE k.Id = Id;
    ELSE BEGIN END;
    END CASE;
END$$

-- iu 0 the PODs not yet all delivered, 11 those delivered, 13 all; 2 a line added to a POD, 6 a
-- line changed, 4 a POD deleted, 5 its lines, 7 its lines for printing, 8 import invoices with no
-- POD, 14 express (CPN) invoices with no POD, 10 and 15 an invoice's delivery line set (added
-- when it has none), 9 the next POD number, 12 the POD lines of this month for the report.
CREATE PROCEDURE Web_S_QuanLyPOD(IN iu VARCHAR(10), IN ID VARCHAR(20), IN SoKien VARCHAR(20), IN INVOICE VARCHAR(100),
    IN NgayGioGiao VARCHAR(30), IN DiaChiGiaoHang VARCHAR(500), IN NguoiNhanHang VARCHAR(200), IN SoDienThoaiNguoiNhan VARCHAR(50),
    IN SoBU VARCHAR(50), IN REMARK VARCHAR(500), IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(20), IN NgayTao VARCHAR(30),
    IN NguoiSua VARCHAR(20), IN NgaySua VARCHAR(30), IN SoTMS VARCHAR(50), IN SoPOD VARCHAR(50), IN DonDieuPhoi VARCHAR(100),
    IN BKS VARCHAR(50), IN LaiXe VARCHAR(200), IN SoCMTND VARCHAR(50), IN SoDienThoaiLaiXe VARCHAR(50), IN CBM VARCHAR(20),
    IN GW VARCHAR(20), IN NgayGioBKS VARCHAR(30), IN TaiTrong VARCHAR(50), IN PIC VARCHAR(100), IN SoSeal VARCHAR(50))
BEGIN
    CASE
    WHEN iu IN ('0', '11', '13') THEN
        SELECT g.SoPOD, MAX(g.DonDieuPhoi) AS DonDieuPhoi, MIN(g.NgayTao) AS NgayTao, MAX(g.NgaySua) AS NgaySua,
               MAX(a.TenHienThi) AS NguoiTao, MAX(b.TenHienThi) AS NguoiSua, MAX(g.NgayGioGiao) AS NgayGioGiao, MAX(g.BKS) AS BKS,
               MAX(g.NgayGioBKS) AS NgayGioBKS, MAX(g.TaiTrong) AS TaiTrong
        FROM HangNhap_GiaoHang g LEFT JOIN TaiKhoan a ON a.Id = g.NguoiTao LEFT JOIN TaiKhoan b ON b.Id = g.NguoiSua
        WHERE IFNULL(g.SoPOD, '') <> ''
        GROUP BY g.SoPOD
        HAVING iu = '13' OR (iu = '11' AND MIN(g.DaGiao) = 1) OR (iu = '0' AND MIN(g.DaGiao) = 0)
        ORDER BY MIN(g.NgayTao) DESC;
    WHEN iu = '2' THEN
        INSERT INTO HangNhap_GiaoHang (INVOICE, SoKien, NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK,
            NguoiTao, NgayTao, SoTMS, SoPOD, DonDieuPhoi, BKS, LaiXe, SoCMTND, SoDienThoaiLaiXe, CBM, GW, NgayGioBKS, TaiTrong, PIC, SoSeal)
        VALUES (INVOICE, NULLIF(SoKien, ''), NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK,
            NguoiTao, NOW(), SoTMS, SoPOD, DonDieuPhoi, BKS, LaiXe, SoCMTND, SoDienThoaiLaiXe, CBM, GW, NULLIF(NgayGioBKS, ''), TaiTrong, PIC, SoSeal);
    WHEN iu = '6' THEN
        UPDATE HangNhap_GiaoHang g SET g.SoKien = NULLIF(SoKien, ''), g.INVOICE = INVOICE, g.NgayGioGiao = NgayGioGiao,
               g.DiaChiGiaoHang = DiaChiGiaoHang, g.NguoiNhanHang = NguoiNhanHang, g.SoDienThoaiNguoiNhan = SoDienThoaiNguoiNhan,
               g.SoBU = SoBU, g.REMARK = REMARK, g.SoTMS = SoTMS, g.SoPOD = SoPOD, g.DonDieuPhoi = DonDieuPhoi, g.BKS = BKS,
               g.LaiXe = LaiXe, g.SoCMTND = SoCMTND, g.SoDienThoaiLaiXe = SoDienThoaiLaiXe, g.CBM = CBM, g.GW = GW,
               g.NgayGioBKS = NULLIF(NgayGioBKS, ''), g.TaiTrong = TaiTrong, g.PIC = PIC, g.SoSeal = SoSeal,
               g.NguoiSua = NguoiSua, g.NgaySua = NOW()
        WHERE g.ID = ID;
    WHEN iu = '4' THEN
        DELETE g FROM HangNhap_GiaoHang g WHERE g.SoPOD = SoPOD;
    WHEN iu = '5' THEN
        SELECT g.* FROM HangNhap_GiaoHang g WHERE g.SoPOD = SoPOD ORDER BY g.ID;
    WHEN iu = '7' THEN
        SELECT g.INVOICE AS Invoice, n.HAWB, n.MAWB, n.TenHang, g.SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong,
               n.DVTraHang AS NCC_update_tu_KH, g.DiaChiGiaoHang, g.NguoiNhanHang AS NguoiNhan_update_tu_KH,
               g.SoDienThoaiNguoiNhan AS SoDTNguoiNhan_update_tu_KH, DATE_FORMAT(n.NgayGioYeuCauTraHang, '%d/%m/%Y') AS NgayYeuCauTraHang,
               n.DVTraHang, g.REMARK AS GhiChuHangTra, n.ChuyenBayTT, DATE_FORMAT(n.NgayGioBayTT, '%d/%m/%Y') AS NgayBayTT,
               TIME_FORMAT(n.NgayGioBayTT, '%H:%i') AS GioBayTT, n.FWDS, g.SoBU, g.SoKien AS SoKienGiao, g.GW AS TrongLuong1, g.REMARK,
               g.SoDienThoaiLaiXe, g.LaiXe, g.BKS, g.PIC, g.SoTMS, g.SoSeal, g.TaiTrong
        FROM HangNhap_GiaoHang g LEFT JOIN HangNhap n ON n.Invoice = g.INVOICE
        WHERE g.SoPOD = SoPOD ORDER BY g.ID;
    WHEN iu = '8' THEN
        SELECT DISTINCT n.Invoice FROM HangNhap n
        WHERE IFNULL(n.Invoice, '') <> ''
          AND NOT EXISTS (SELECT 1 FROM HangNhap_GiaoHang g WHERE g.INVOICE = n.Invoice AND IFNULL(g.SoPOD, '') <> '')
        ORDER BY n.Invoice;
    WHEN iu = '14' THEN
        SELECT DISTINCT c.SoInvoice AS Invoice FROM HN_ChuyenPhatNhanh c
        WHERE IFNULL(c.SoInvoice, '') <> ''
          AND NOT EXISTS (SELECT 1 FROM HangNhap_GiaoHang g WHERE g.INVOICE = c.SoInvoice AND IFNULL(g.SoPOD, '') <> '')
        ORDER BY c.SoInvoice;
    WHEN iu IN ('10', '15') THEN
        UPDATE HangNhap_GiaoHang g SET g.DiaChiGiaoHang = DiaChiGiaoHang, g.SoBU = SoBU, g.REMARK = REMARK, g.SoTMS = SoTMS,
               g.NguoiSua = NguoiSua, g.NgaySua = NOW()
        WHERE g.INVOICE = INVOICE;
        IF ROW_COUNT() = 0 THEN
            INSERT INTO HangNhap_GiaoHang (INVOICE, DiaChiGiaoHang, SoBU, REMARK, SoTMS, NguoiTao, NgayTao)
            VALUES (INVOICE, DiaChiGiaoHang, SoBU, REMARK, SoTMS, NguoiSua, NOW());
        END IF;
    WHEN iu = '9' THEN
        SELECT CAST(IFNULL(MAX(CAST(g.SoPOD AS UNSIGNED)), 0) + 1 AS CHAR) AS soPOD FROM HangNhap_GiaoHang g WHERE g.SoPOD REGEXP '^[0-9]+$';
    WHEN iu = '12' THEN
        SELECT n.MAWB, n.HAWB, n.TenHang, g.SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, g.SoBU,
               n.NgayGioYeuCauTraHang AS NgayYeuCauTraHang, g.INVOICE AS Invoice, g.BKS AS BKSXe, g.SoTMS, g.DonDieuPhoi,
               g.DiaChiGiaoHang, g.SoDienThoaiLaiXe, g.TaiTrong, n.NgayGioXuat AS NgayXuat,
               TIME_FORMAT(n.NgayGioXuat, '%H:%i') AS GioXuat, MONTH(g.NgayTao) AS Thang, g.LaiXe, g.SoCMTND, n.MaKho, g.PIC,
               g.REMARK, n.NgayGioBayTT AS NgayBayTT, TIME_FORMAT(n.NgayGioBayTT, '%H:%i') AS GioBayTT
        FROM HangNhap_GiaoHang g LEFT JOIN HangNhap n ON n.Invoice = g.INVOICE
        WHERE IFNULL(g.SoPOD, '') <> '' AND g.NgayTao >= DATE_FORMAT(NOW(), '%Y-%m-01')
        ORDER BY g.NgayTao, g.ID;
    ELSE BEGIN END;
    END CASE;
END$$

-- The POD lines made between tungay and denngay, for the GTT vs GTV report.
CREATE PROCEDURE BANG_KE_DICH_VU_GTT_GTV_BAOCAO(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT n.MAWB, n.HAWB, n.TenHang, g.SoKien, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, g.SoBU,
           n.NgayGioYeuCauTraHang AS NgayYeuCauTraHang, g.INVOICE AS Invoice, g.BKS, g.SoTMS, g.DonDieuPhoi, g.TaiTrong,
           g.NgayGioBKS, g.SoPOD, n.FWDS, g.PIC, g.CBM, g.REMARK
    FROM HangNhap_GiaoHang g LEFT JOIN HangNhap n ON n.Invoice = g.INVOICE
    WHERE IFNULL(g.SoPOD, '') <> '' AND DATE(g.NgayTao) BETWEEN DATE(tungay) AND DATE(denngay)
    ORDER BY g.NgayTao, g.ID;
END$$

DELIMITER ;

-- Express (CPN) plans made from the import board: one row per HAWB, under a plan code (MaTheoDoi)
-- and a customer plan code (MaTheoDoi_KHKH).
CREATE TABLE KeHoach_CPN (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MaTheoDoi VARCHAR(50), MAWB VARCHAR(20), HAWB VARCHAR(50), SoKienTB VARCHAR(20), GM VARCHAR(20), CM VARCHAR(20),
    ChuyenBayTB VARCHAR(20), NgayBayTB VARCHAR(30), GioBayTB VARCHAR(30), NgayNhanTB VARCHAR(30), GioNhanTB VARCHAR(30),
    FWDS VARCHAR(50), TinhTrangTB VARCHAR(100), GhiChuTB VARCHAR(500), Status1 VARCHAR(50), NgayYeuCauTraHang VARCHAR(30),
    GioYeuCauTraHang VARCHAR(30), DVTraHang VARCHAR(100), NhaCC VARCHAR(200), TenHang VARCHAR(200), MaKho VARCHAR(20),
    NVNhapPre VARCHAR(50), NgayNhapPre VARCHAR(30), DVHQ_NBA VARCHAR(50), MaHS VARCHAR(50), Invoice VARCHAR(100),
    Pic VARCHAR(100), `DO` VARCHAR(50), DiemDi VARCHAR(100), NguoiNhanTrenMAWB VARCHAR(200), MaTheoDoi_KHKH VARCHAR(50),
    SoTMS VARCHAR(50), CBM VARCHAR(20), NgayTao DATETIME DEFAULT NOW()
);

DELIMITER $$

-- The import board (the import block's view vHangNhap, stages as Web_S_QuanLyHangNhap gives them)
-- with the PIC of each HAWB's express plan.
CREATE PROCEDURE Web_S_QuanLyHangNhap_CPN(IN iu VARCHAR(10))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS cpnHangNhap;
    CREATE TEMPORARY TABLE cpnHangNhap AS
        SELECT v.*, (SELECT MAX(k.Pic) FROM KeHoach_CPN k WHERE k.MAWB = v.MAWB AND k.HAWB = v.HAWB) AS PIC FROM vHangNhap v;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 0 ORDER BY c.NgayGioNhanTB, c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 1 ORDER BY c.NgayGioYeuCauTraHang, c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 3 ORDER BY c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 5 ORDER BY c.NgayGioXeVe, c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 6 ORDER BY c.NgayGioXuat, c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 7 ORDER BY c.NgayGioGiao, c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 8 ORDER BY c.NgayGioGiaoXong DESC, c.Id;
    SELECT DISTINCT c.FWDS AS fwd FROM cpnHangNhap c WHERE IFNULL(c.FWDS, '') <> '' ORDER BY c.FWDS;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 2 ORDER BY c.Id;
    SELECT c.* FROM cpnHangNhap c WHERE c.TrangThai = 4 ORDER BY c.Id;
    DROP TEMPORARY TABLE cpnHangNhap;
END$$

-- The next plan code and the next customer plan code of today.
CREATE PROCEDURE Web_S_NhapKeHoach_CPN_MaTheoDoi(IN iu VARCHAR(10))
BEGIN
    SELECT CONCAT('KH', DATE_FORMAT(NOW(), '%y%m%d'), LPAD(IFNULL(MAX(SUBSTRING(k.MaTheoDoi, 9) + 0), 0) + 1, 3, '0')) AS MaTheoDoi
    FROM KeHoach_CPN k WHERE k.MaTheoDoi LIKE CONCAT('KH', DATE_FORMAT(NOW(), '%y%m%d'), '%');
    SELECT CONCAT('KHKH', DATE_FORMAT(NOW(), '%y%m%d'), LPAD(IFNULL(MAX(SUBSTRING(k.MaTheoDoi_KHKH, 11) + 0), 0) + 1, 3, '0')) AS MaTheoDoiKH
    FROM KeHoach_CPN k WHERE k.MaTheoDoi_KHKH LIKE CONCAT('KHKH', DATE_FORMAT(NOW(), '%y%m%d'), '%');
END$$

-- iu 0: a HAWB of the import board put on an express plan.
CREATE PROCEDURE Web_s_nhapkehoach_cpn(IN iu VARCHAR(10), IN Id VARCHAR(20), IN MaTheoDoi VARCHAR(50), IN MAWB VARCHAR(20),
    IN HAWB VARCHAR(50), IN SoKienTB VARCHAR(20), IN GM VARCHAR(20), IN CM VARCHAR(20), IN ChuyenBayTB VARCHAR(20),
    IN NgayBayTB VARCHAR(30), IN GioBayTB VARCHAR(30), IN NgayNhanTB VARCHAR(30), IN GioNhanTB VARCHAR(30), IN FWDS VARCHAR(50),
    IN TinhTrangTB VARCHAR(100), IN GhiChuTB VARCHAR(500), IN Status1 VARCHAR(50), IN NgayYeuCauTraHang VARCHAR(30),
    IN GioYeuCauTraHang VARCHAR(30), IN DVTraHang VARCHAR(100), IN NhaCC VARCHAR(200), IN TenHang VARCHAR(200), IN MaKho VARCHAR(20),
    IN NVNhapPre VARCHAR(50), IN NgayNhapPre VARCHAR(30), IN DVHQ_NBA VARCHAR(50), IN MaHS VARCHAR(50), IN Invoice VARCHAR(100),
    IN Pic VARCHAR(100), IN `DO` VARCHAR(50), IN DiemDi VARCHAR(100), IN NguoiNhanTrenMAWB VARCHAR(200),
    IN MaTheoDoi_KHKH VARCHAR(50), IN SoTMS VARCHAR(50), IN CBM VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        INSERT INTO KeHoach_CPN (MaTheoDoi, MAWB, HAWB, SoKienTB, GM, CM, ChuyenBayTB, NgayBayTB, GioBayTB, NgayNhanTB, GioNhanTB,
            FWDS, TinhTrangTB, GhiChuTB, Status1, NgayYeuCauTraHang, GioYeuCauTraHang, DVTraHang, NhaCC, TenHang, MaKho, NVNhapPre,
            NgayNhapPre, DVHQ_NBA, MaHS, Invoice, Pic, `DO`, DiemDi, NguoiNhanTrenMAWB, MaTheoDoi_KHKH, SoTMS, CBM)
        VALUES (MaTheoDoi, MAWB, HAWB, SoKienTB, GM, CM, ChuyenBayTB, NgayBayTB, GioBayTB, NgayNhanTB, GioNhanTB,
            FWDS, TinhTrangTB, GhiChuTB, Status1, NgayYeuCauTraHang, GioYeuCauTraHang, DVTraHang, NhaCC, TenHang, MaKho, NVNhapPre,
            NgayNhapPre, DVHQ_NBA, MaHS, Invoice, Pic, `DO`, DiemDi, NguoiNhanTrenMAWB, MaTheoDoi_KHKH, SoTMS, CBM);
    END IF;
END$$

DELIMITER ;

-- Billing, payments and invoices
-- ThanhToan: one billing record of a customer
-- or partner (makh = ThanhToan_KHDT.id) for a month: its output, value, statement, invoice,
-- delivery and payment steps. ThanhToan/ThanhToan.aspx lists, adds, changes and deletes them;
-- ERP.aspx exports one to the ERP as XML.
CREATE TABLE ThanhToan (
    id INT AUTO_INCREMENT PRIMARY KEY, dinhkem INT NOT NULL DEFAULT 0, makh INT,
    loaihinh VARCHAR(20), thang INT, nam INT,
    ky VARCHAR(20), ngay_bd_ky DATETIME, ngay_kt_ky DATETIME,
    sanluong DECIMAL(18,2), giatri DECIMAL(18,2), giatrisauthue DECIMAL(18,2),
    ngaygio_gui_bangke DATETIME, nguoi_gui_bangke VARCHAR(100),
    ngaygio_xacnhan_bangke DATETIME, nguoi_xacnhan_bangke VARCHAR(100),
    ngay_chuyen_sl_ketoan DATETIME, nguoi_chuyen_sl_ketoan VARCHAR(100),
    sohoadon VARCHAR(50), ngay_phathanh DATETIME, nguoi_phathanh VARCHAR(100),
    ngay_chuyenphat DATETIME, nguoi_chuyenphat VARCHAR(100),
    ngay_thanhtoan DATETIME, nguoi_thanhtoan VARCHAR(100),
    ghichu VARCHAR(1000), loai_thanhtoan VARCHAR(10),
    hienthi INT NOT NULL DEFAULT 1, hoanthanh INT NOT NULL DEFAULT 0,
    danhanhdgoc_ngaygio DATETIME, danhanhdgoc_sohd VARCHAR(50),
    danhanhdgoc_loaithanhtoan VARCHAR(50), danhanhdgoc_nguoinhan VARCHAR(100),
    danhanhdgoc_nguoichitra VARCHAR(100), dachuyenhdketoan_ngaygio DATETIME,
    dachuyenhdketoan_nguoichuyen VARCHAR(100), soso VARCHAR(50),
    ChiHo VARCHAR(50), nguoitao VARCHAR(20), ngaytao DATETIME,
    nguoisua VARCHAR(20), ngaysua DATETIME
);

-- Customers (Loai 'KH') and partners (Loai 'DT') of the billing records.
CREATE TABLE ThanhToan_KHDT (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Ten VARCHAR(100) NOT NULL,
    Loai VARCHAR(10),
    TenDayDu VARCHAR(300),
    SDT VARCHAR(50),
    DiaChi VARCHAR(500)
);

-- Advance payments (chi hộ) made for a customer to a supplier (NCU = ThanhToan_ChiHo_NCC.NCC), with
-- the supplier's invoice, the customer's invoice and the approval; files under ChiHo/<Id>/.
CREATE TABLE ThanhToan_ChiHo (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NCU VARCHAR(50), LoaiHinh VARCHAR(20), NgayCK DATETIME, KhachHang VARCHAR(100), AWBBILL VARCHAR(50),
    KiHieuHD VARCHAR(50), SoHD VARCHAR(50), NgayHD DATETIME, TenNguoiBan VARCHAR(300),
    PhiChungTuNhap DECIMAL(18,2), SoTruocThue DECIMAL(18,2), ThanhTien DECIMAL(18,2), HoaDonKhach VARCHAR(50),
    Check_ChiHo VARCHAR(10), GhiChu VARCHAR(1000), TrangThaiDNTT VARCHAR(50), IdNhap VARCHAR(50),
    TrangThaiDoiChieuKhach VARCHAR(50), DuyetThanhToan INT NOT NULL DEFAULT 0, SoDeNghiThanhToan VARCHAR(50),
    FileDinhKem VARCHAR(10), ThanhToanNCC VARCHAR(50), HienThi INT NOT NULL DEFAULT 1,
    NguoiTaoSua VARCHAR(20), NgayTaoSua DATETIME
);

-- The customers of advance payments and their kind of business.
CREATE TABLE ThanhToan_ChiHo_KhachHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(100) NOT NULL,
    LoaiHinh VARCHAR(20),
    HienThi INT NOT NULL DEFAULT 1
);

-- Suppliers paid in advance: bank account, payee, invoice symbols; Bin is the bank's BIN.
CREATE TABLE ThanhToan_ChiHo_NCC (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NCC VARCHAR(50) NOT NULL, TenCty VARCHAR(300), SoTK VARCHAR(50), NganHang VARCHAR(200),
    NguoiHuongThu VARCHAR(200), KiHieuHoaDon1 VARCHAR(50), KiHieuHoaDon2 VARCHAR(50), Bin VARCHAR(20) NOT NULL DEFAULT '',
    HienThi INT NOT NULL DEFAULT 1, NguoiTaoSua VARCHAR(20), NgayTaoSua DATETIME
);

-- Export HAWBs of a MAWB with flight, SLI (the shipper's letter) time, weight and factory: the
-- customers' monthly statements (BaoCaoOther.aspx) and the ERP export read them.
CREATE TABLE HangXuat_HAWB (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SoMaWB VARCHAR(20), SoHAWB VARCHAR(50), ChuyenBay VARCHAR(20), NgayBayBK DATE, GioBayBK TIME,
    SoKien INT NOT NULL DEFAULT 0, TrongLuong DECIMAL(12,2) NOT NULL DEFAULT 0, NgayLamSLI DATE, GioLamSLI TIME,
    SoDNN VARCHAR(50), MaPV VARCHAR(50), Warehouse_EXP VARCHAR(20), FWD VARCHAR(50), Factory VARCHAR(100), GhiChu VARCHAR(500)
);

-- Container trucking of a customer's shipments (the RALRIDEX statement).
CREATE TABLE VanChuyen_Container (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(50), MAWB VARCHAR(20), HAWB VARCHAR(50), SoToKhai VARCHAR(50), SoKien INT, DichVu VARCHAR(100),
    GhiChu VARCHAR(500), NgayGioContDenNhaMay DATETIME, BienKiemSoat VARCHAR(20), NhaCungCapVanTai VARCHAR(200), Tuyen VARCHAR(200)
);

-- Pallets of a delivery note (invoice) with their weight, size (L x W x H cm) and weighing time.
CREATE TABLE DNN_Pallet (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    invoice_no VARCHAR(50) NOT NULL, model VARCHAR(100), pallet_id VARCHAR(50), gw INT NOT NULL DEFAULT 0,
    dim VARCHAR(50), NgayTao DATETIME, fwd VARCHAR(50), NgayGioCanXong DATETIME
);

-- HAWBs of a PO with their load and delivery code.
CREATE TABLE PO_HAWB (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PO VARCHAR(50) NOT NULL, HAWB VARCHAR(50), TaiTrong VARCHAR(50), MaGiaoHang VARCHAR(50)
);


DELIMITER $$

-- iu 0: the records of a month and year (each empty value: any) and kind of payment (empty: any);
-- 4: one record; 1 insert, 2 update, 3 delete, 5 marks it done.
CREATE PROCEDURE Web_S_ThanhToan(IN iu VARCHAR(10), IN id VARCHAR(20), IN makh VARCHAR(20), IN loaihinh VARCHAR(20),
    IN thang VARCHAR(10), IN nam VARCHAR(10), IN ky VARCHAR(20), IN ngay_bd_ky VARCHAR(30), IN ngay_kt_ky VARCHAR(30),
    IN sanluong VARCHAR(30), IN giatri VARCHAR(30), IN giatrisauthue VARCHAR(30), IN ngaygio_gui_bangke VARCHAR(30),
    IN nguoi_gui_bangke VARCHAR(100), IN ngaygio_xacnhan_bangke VARCHAR(30), IN nguoi_xacnhan_bangke VARCHAR(100),
    IN ngay_chuyen_sl_ketoan VARCHAR(30), IN nguoi_chuyen_sl_ketoan VARCHAR(100), IN ngay_phathanh VARCHAR(30),
    IN nguoi_phathanh VARCHAR(100), IN ngay_chuyenphat VARCHAR(30), IN nguoi_chuyenphat VARCHAR(100),
    IN ngay_thanhtoan VARCHAR(30), IN nguoi_thanhtoan VARCHAR(100), IN ghichu VARCHAR(1000), IN loai_thanhtoan VARCHAR(10),
    IN hienthi VARCHAR(10), IN ngaytao VARCHAR(30), IN nguoitao VARCHAR(20), IN sohoadon VARCHAR(50),
    IN DaNhanHDGoc_NgayGio VARCHAR(30), IN DaNhanHDGoc_SoHD VARCHAR(50), IN DaNhanHDGoc_LoaiThanhToan VARCHAR(50),
    IN DaNhanHDGoc_NguoiNhan VARCHAR(100), IN DaNhanHDGoc_NguoiChiTra VARCHAR(100), IN DaChuyenHDKeToan_NgayGio VARCHAR(30),
    IN DaChuyenHDKeToan_NguoiChuyen VARCHAR(100), IN SoSO VARCHAR(50), IN ChiHo VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT t.* FROM ThanhToan t
        WHERE (IFNULL(thang, '') = '' OR t.thang = thang) AND (IFNULL(nam, '') = '' OR t.nam = nam)
            AND (IFNULL(loai_thanhtoan, '') = '' OR t.loai_thanhtoan = loai_thanhtoan)
        ORDER BY t.nam, t.thang, t.id;
    ELSEIF iu = '4' THEN
        SELECT t.* FROM ThanhToan t WHERE t.id = id;
    ELSEIF iu = '1' THEN
        INSERT INTO ThanhToan (makh, loaihinh, thang, nam, ky, ngay_bd_ky, ngay_kt_ky, sanluong, giatri, giatrisauthue,
            ngaygio_gui_bangke, nguoi_gui_bangke, ngaygio_xacnhan_bangke, nguoi_xacnhan_bangke, ngay_chuyen_sl_ketoan,
            nguoi_chuyen_sl_ketoan, sohoadon, ngay_phathanh, nguoi_phathanh, ngay_chuyenphat, nguoi_chuyenphat, ngay_thanhtoan,
            nguoi_thanhtoan, ghichu, loai_thanhtoan, danhanhdgoc_ngaygio, danhanhdgoc_sohd, danhanhdgoc_loaithanhtoan,
            danhanhdgoc_nguoinhan, danhanhdgoc_nguoichitra, dachuyenhdketoan_ngaygio, dachuyenhdketoan_nguoichuyen, soso,
            ChiHo, nguoitao, ngaytao)
        VALUES (NULLIF(makh, ''), loaihinh, NULLIF(thang, ''), NULLIF(nam, ''), ky, NULLIF(ngay_bd_ky, ''), NULLIF(ngay_kt_ky, ''),
            NULLIF(sanluong, ''), NULLIF(giatri, ''), NULLIF(giatrisauthue, ''), NULLIF(ngaygio_gui_bangke, ''), nguoi_gui_bangke,
            NULLIF(ngaygio_xacnhan_bangke, ''), nguoi_xacnhan_bangke, NULLIF(ngay_chuyen_sl_ketoan, ''), nguoi_chuyen_sl_ketoan,
            sohoadon, NULLIF(ngay_phathanh, ''), nguoi_phathanh, NULLIF(ngay_chuyenphat, ''), nguoi_chuyenphat,
            NULLIF(ngay_thanhtoan, ''), nguoi_thanhtoan, ghichu, loai_thanhtoan, NULLIF(DaNhanHDGoc_NgayGio, ''), DaNhanHDGoc_SoHD,
            DaNhanHDGoc_LoaiThanhToan, DaNhanHDGoc_NguoiNhan, DaNhanHDGoc_NguoiChiTra, NULLIF(DaChuyenHDKeToan_NgayGio, ''),
            DaChuyenHDKeToan_NguoiChuyen, SoSO, ChiHo, nguoitao, NOW());
    ELSEIF iu = '2' THEN
        UPDATE ThanhToan t SET t.makh = NULLIF(makh, ''), t.loaihinh = loaihinh, t.thang = NULLIF(thang, ''),
            t.nam = NULLIF(nam, ''), t.ky = ky, t.ngay_bd_ky = NULLIF(ngay_bd_ky, ''), t.ngay_kt_ky = NULLIF(ngay_kt_ky, ''),
            t.sanluong = NULLIF(sanluong, ''), t.giatri = NULLIF(giatri, ''), t.giatrisauthue = NULLIF(giatrisauthue, ''),
            t.ngaygio_gui_bangke = NULLIF(ngaygio_gui_bangke, ''), t.nguoi_gui_bangke = nguoi_gui_bangke,
            t.ngaygio_xacnhan_bangke = NULLIF(ngaygio_xacnhan_bangke, ''), t.nguoi_xacnhan_bangke = nguoi_xacnhan_bangke,
            t.ngay_chuyen_sl_ketoan = NULLIF(ngay_chuyen_sl_ketoan, ''), t.nguoi_chuyen_sl_ketoan = nguoi_chuyen_sl_ketoan,
            t.sohoadon = sohoadon, t.ngay_phathanh = NULLIF(ngay_phathanh, ''), t.nguoi_phathanh = nguoi_phathanh,
            t.ngay_chuyenphat = NULLIF(ngay_chuyenphat, ''), t.nguoi_chuyenphat = nguoi_chuyenphat,
            t.ngay_thanhtoan = NULLIF(ngay_thanhtoan, ''), t.nguoi_thanhtoan = nguoi_thanhtoan, t.ghichu = ghichu,
            t.loai_thanhtoan = loai_thanhtoan, t.danhanhdgoc_ngaygio = NULLIF(DaNhanHDGoc_NgayGio, ''),
            t.danhanhdgoc_sohd = DaNhanHDGoc_SoHD, t.danhanhdgoc_loaithanhtoan = DaNhanHDGoc_LoaiThanhToan,
            t.danhanhdgoc_nguoinhan = DaNhanHDGoc_NguoiNhan, t.danhanhdgoc_nguoichitra = DaNhanHDGoc_NguoiChiTra,
            t.dachuyenhdketoan_ngaygio = NULLIF(DaChuyenHDKeToan_NgayGio, ''),
            t.dachuyenhdketoan_nguoichuyen = DaChuyenHDKeToan_NguoiChuyen, t.soso = SoSO, t.ChiHo = ChiHo,
            t.nguoisua = nguoitao, t.ngaysua = NOW()
        WHERE t.id = id;
    ELSEIF iu = '3' THEN
        DELETE t FROM ThanhToan t WHERE t.id = id;
    ELSEIF iu = '5' THEN
        UPDATE ThanhToan t SET t.hoanthanh = 1, t.nguoisua = nguoitao, t.ngaysua = NOW() WHERE t.id = id;
    END IF;
END$$

-- Unpaid values: by customer and month of the year, then by customer for the years before.
CREATE PROCEDURE Web_s_thanhtoan_congno(IN iu VARCHAR(10), IN nam VARCHAR(10))
BEGIN
    SELECT k.Ten AS khachhang, t.thang, SUM(t.giatri) AS giatri
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh
    WHERE t.nam = nam AND t.ngay_thanhtoan IS NULL GROUP BY k.Ten, t.thang ORDER BY k.Ten, t.thang;
    SELECT k.Ten AS khachhang, SUM(t.giatri) AS giatri
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh
    WHERE t.nam < nam AND t.ngay_thanhtoan IS NULL GROUP BY k.Ten ORDER BY k.Ten;
END$$

-- Values by customer and month of the year, then by customer for the year before; each empty
-- filter (month, customer name, kind of payment, kind of business) takes all.
CREATE PROCEDURE Web_s_thanhtoan_thongke(IN iu VARCHAR(10), IN nam VARCHAR(10), IN thang VARCHAR(10),
    IN khachhang VARCHAR(100), IN loai_thanhtoan VARCHAR(10), IN loaihinh VARCHAR(20))
BEGIN
    SELECT k.Ten AS khachhang, t.thang, t.nam, SUM(t.giatri) AS giatri
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh
    WHERE t.nam = nam AND (IFNULL(thang, '') = '' OR t.thang = thang) AND (IFNULL(khachhang, '') = '' OR k.Ten = khachhang)
        AND (IFNULL(loai_thanhtoan, '') = '' OR t.loai_thanhtoan = loai_thanhtoan) AND (IFNULL(loaihinh, '') = '' OR t.loaihinh = loaihinh)
    GROUP BY k.Ten, t.thang, t.nam ORDER BY k.Ten, t.thang;
    SELECT k.Ten AS khachhang, SUM(t.giatri) AS giatri
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh
    WHERE t.nam = nam - 1 AND (IFNULL(thang, '') = '' OR t.thang = thang) AND (IFNULL(khachhang, '') = '' OR k.Ten = khachhang)
        AND (IFNULL(loai_thanhtoan, '') = '' OR t.loai_thanhtoan = loai_thanhtoan) AND (IFNULL(loaihinh, '') = '' OR t.loaihinh = loaihinh)
    GROUP BY k.Ten ORDER BY k.Ten;
END$$

-- iu 0: the customers or partners of a kind (loai); 4: all; 5: one; 1 insert, 2 update, 3 delete.
CREATE PROCEDURE Web_S_ThanhToan_KHDT(IN iu VARCHAR(10), IN id VARCHAR(20), IN ten VARCHAR(100), IN loai VARCHAR(10),
    IN tendaydu VARCHAR(300), IN sdt VARCHAR(50), IN diachi VARCHAR(500))
BEGIN
    IF iu = '0' THEN
        SELECT k.Id AS id, k.Ten AS ten, k.Loai AS loai FROM ThanhToan_KHDT k WHERE k.Loai = loai ORDER BY k.Ten;
    ELSEIF iu = '4' THEN
        SELECT k.Id, k.Ten, k.Loai, k.TenDayDu, k.SDT, k.DiaChi FROM ThanhToan_KHDT k ORDER BY k.Loai, k.Ten;
    ELSEIF iu = '5' THEN
        SELECT k.Id, k.Ten, k.Loai, k.TenDayDu, k.SDT, k.DiaChi FROM ThanhToan_KHDT k WHERE k.Id = id;
    ELSEIF iu = '1' THEN
        INSERT INTO ThanhToan_KHDT (Ten, Loai, TenDayDu, SDT, DiaChi) VALUES (ten, loai, tendaydu, sdt, diachi);
    ELSEIF iu = '2' THEN
        UPDATE ThanhToan_KHDT k SET k.Ten = ten, k.Loai = loai, k.TenDayDu = tendaydu, k.SDT = sdt, k.DiaChi = diachi WHERE k.Id = id;
    ELSEIF iu = '3' THEN
        DELETE k FROM ThanhToan_KHDT k WHERE k.Id = id;
    END IF;
END$$

-- iu 0: all advance payments; 4: one; 1 insert and 2 update (both return the Id); 3 delete;
-- 5: the bills / AWBs already paid for a customer (KhachHang) and kind (LoaiHinh); 6 approves one for
-- payment; 7 sets its attachment mark (FileDinhKem).
CREATE PROCEDURE Web_S_ThanhToan_ChiHo(IN iu VARCHAR(10), IN Id VARCHAR(20), IN NCU VARCHAR(50), IN LoaiHinh VARCHAR(20),
    IN NgayCk VARCHAR(30), IN KhachHang VARCHAR(100), IN AWBBILL VARCHAR(50), IN KiHieuHD VARCHAR(50), IN SoHD VARCHAR(50),
    IN NgayHD VARCHAR(30), IN TenNguoiBan VARCHAR(300), IN PhiChungTuNhap VARCHAR(30), IN SoTruocThue VARCHAR(30),
    IN ThanhTien VARCHAR(30), IN HoaDonKhach VARCHAR(50), IN Check_ChiHo VARCHAR(10), IN GhiChu VARCHAR(1000),
    IN TrangThaiDNTT VARCHAR(50), IN IDNhap VARCHAR(50), IN NguoiTaoSua VARCHAR(20), IN NgayTaoSua VARCHAR(30),
    IN TrangThaiDoiChieuKhach VARCHAR(50), IN DuyetThanhToan VARCHAR(10), IN SoDeNghiThanhToan VARCHAR(50),
    IN FileDinhKem VARCHAR(10), IN ThanhToanNCC VARCHAR(50))
BEGIN
    IF iu = '0' THEN
        SELECT c.* FROM ThanhToan_ChiHo c WHERE c.HienThi = 1 ORDER BY c.Id DESC;
    ELSEIF iu = '4' THEN
        SELECT c.* FROM ThanhToan_ChiHo c WHERE c.Id = Id;
    ELSEIF iu = '1' THEN
        INSERT INTO ThanhToan_ChiHo (NCU, LoaiHinh, NgayCK, KhachHang, AWBBILL, KiHieuHD, SoHD, NgayHD, TenNguoiBan,
            PhiChungTuNhap, SoTruocThue, ThanhTien, HoaDonKhach, Check_ChiHo, GhiChu, TrangThaiDNTT, IdNhap,
            SoDeNghiThanhToan, ThanhToanNCC, NguoiTaoSua, NgayTaoSua)
        VALUES (NCU, LoaiHinh, NULLIF(NgayCk, ''), KhachHang, AWBBILL, KiHieuHD, SoHD, NULLIF(NgayHD, ''), TenNguoiBan,
            NULLIF(PhiChungTuNhap, ''), NULLIF(SoTruocThue, ''), NULLIF(ThanhTien, ''), HoaDonKhach, Check_ChiHo, GhiChu,
            TrangThaiDNTT, IDNhap, SoDeNghiThanhToan, ThanhToanNCC, NguoiTaoSua, NOW());
        SELECT LAST_INSERT_ID() AS Id;
    ELSEIF iu = '2' THEN
        UPDATE ThanhToan_ChiHo c SET c.NCU = NCU, c.LoaiHinh = LoaiHinh, c.NgayCK = NULLIF(NgayCk, ''), c.KhachHang = KhachHang,
            c.AWBBILL = AWBBILL, c.KiHieuHD = KiHieuHD, c.SoHD = SoHD, c.NgayHD = NULLIF(NgayHD, ''), c.TenNguoiBan = TenNguoiBan,
            c.PhiChungTuNhap = NULLIF(PhiChungTuNhap, ''), c.SoTruocThue = NULLIF(SoTruocThue, ''), c.ThanhTien = NULLIF(ThanhTien, ''),
            c.HoaDonKhach = HoaDonKhach, c.Check_ChiHo = Check_ChiHo, c.GhiChu = GhiChu, c.TrangThaiDNTT = TrangThaiDNTT,
            c.IdNhap = IDNhap, c.SoDeNghiThanhToan = SoDeNghiThanhToan, c.ThanhToanNCC = ThanhToanNCC,
            c.NguoiTaoSua = NguoiTaoSua, c.NgayTaoSua = NOW()
        WHERE c.Id = Id;
        SELECT Id AS Id;
    ELSEIF iu = '3' THEN
        DELETE c FROM ThanhToan_ChiHo c WHERE c.Id = Id;
    ELSEIF iu = '5' THEN
        SELECT DISTINCT c.AWBBILL AS bill_awb FROM ThanhToan_ChiHo c
        WHERE c.LoaiHinh = LoaiHinh AND c.KhachHang = KhachHang ORDER BY c.AWBBILL;
    ELSEIF iu = '6' THEN
        UPDATE ThanhToan_ChiHo c SET c.DuyetThanhToan = 1 WHERE c.Id = Id;
    ELSEIF iu = '7' THEN
        UPDATE ThanhToan_ChiHo c SET c.FileDinhKem = FileDinhKem WHERE c.Id = Id;
    END IF;
END$$

CREATE PROCEDURE Web_S_ThanhToan_ChiHo_KhachHang(IN iu VARCHAR(10), IN Id VARCHAR(20), IN KhachHang VARCHAR(100),
    IN HienThi VARCHAR(10), IN NguoiTao VARCHAR(20), IN NgayTaoSua VARCHAR(30), IN NguoiSuaSua VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        SELECT k.KhachHang, k.LoaiHinh FROM ThanhToan_ChiHo_KhachHang k WHERE k.HienThi = 1 ORDER BY k.KhachHang;
    END IF;
END$$

-- The advance payments whose bill / AWB is in a comma-separated list (param1).
CREATE PROCEDURE Web_S_ThanhToan_ChiHo_TimKiem(IN iu VARCHAR(10), IN param1 TEXT, IN param2 VARCHAR(100),
    IN param3 VARCHAR(100), IN param4 VARCHAR(100))
BEGIN
    SELECT c.Id, c.AWBBILL FROM ThanhToan_ChiHo c WHERE FIND_IN_SET(c.AWBBILL, param1) > 0 ORDER BY c.Id;
END$$

-- iu 0: all suppliers; 4: one by Id; 5: one by code (NCC); 6: whether a code exists (checkNCC);
-- 7: the supplier's bank account of the advance payment with a customer invoice (KiHieuHoaDon1), with
-- the payment's text; 1 insert, 2 update, 3 delete.
CREATE PROCEDURE Web_S_ThanhToan_ChiHo_NCC(IN iu VARCHAR(10), IN Id VARCHAR(20), IN NCC VARCHAR(50), IN TenCty VARCHAR(300),
    IN SoTK VARCHAR(50), IN NganHang VARCHAR(200), IN NguoiHuongThu VARCHAR(200), IN KiHieuHoaDon1 VARCHAR(50),
    IN KiHieuHoaDon2 VARCHAR(50), IN NguoiTaoSua VARCHAR(20), IN NgayTaoSua VARCHAR(30))
BEGIN
    IF iu = '0' THEN
        SELECT n.* FROM ThanhToan_ChiHo_NCC n WHERE n.HienThi = 1 ORDER BY n.NCC;
    ELSEIF iu = '4' THEN
        SELECT n.* FROM ThanhToan_ChiHo_NCC n WHERE n.Id = Id;
    ELSEIF iu = '5' THEN
        SELECT n.* FROM ThanhToan_ChiHo_NCC n WHERE n.NCC = NCC AND n.HienThi = 1;
    ELSEIF iu = '6' THEN
        SELECT COUNT(*) AS checkNCC FROM ThanhToan_ChiHo_NCC n WHERE n.NCC = NCC AND n.HienThi = 1;
    ELSEIF iu = '7' THEN
        SELECT n.SoTK, n.NganHang, n.NguoiHuongThu, n.Bin AS bin,
            CONCAT('Thanh toan hoa don ', c.HoaDonKhach, ' ', IFNULL(c.AWBBILL, '')) AS content
        FROM ThanhToan_ChiHo c JOIN ThanhToan_ChiHo_NCC n ON n.NCC = c.NCU AND n.HienThi = 1
        WHERE c.HoaDonKhach = KiHieuHoaDon1 ORDER BY c.Id LIMIT 1;
    ELSEIF iu = '1' THEN
        INSERT INTO ThanhToan_ChiHo_NCC (NCC, TenCty, SoTK, NganHang, NguoiHuongThu, KiHieuHoaDon1, KiHieuHoaDon2, NguoiTaoSua, NgayTaoSua)
        VALUES (NCC, TenCty, SoTK, NganHang, NguoiHuongThu, KiHieuHoaDon1, KiHieuHoaDon2, NguoiTaoSua, NOW());
    ELSEIF iu = '2' THEN
        UPDATE ThanhToan_ChiHo_NCC n SET n.NCC = NCC, n.TenCty = TenCty, n.SoTK = SoTK, n.NganHang = NganHang,
            n.NguoiHuongThu = NguoiHuongThu, n.KiHieuHoaDon1 = KiHieuHoaDon1, n.KiHieuHoaDon2 = KiHieuHoaDon2,
            n.NguoiTaoSua = NguoiTaoSua, n.NgayTaoSua = NOW()
        WHERE n.Id = Id;
    ELSEIF iu = '3' THEN
        DELETE n FROM ThanhToan_ChiHo_NCC n WHERE n.Id = Id;
    END IF;
END$$

-- The HAWBs of the POs in a list (one PO a line, as <**>, or comma-separated).
CREATE PROCEDURE Web_s_truyvanpo(IN iu VARCHAR(10), IN listpo TEXT)
BEGIN
    SELECT p.HAWB, p.TaiTrong, p.MaGiaoHang FROM PO_HAWB p
    WHERE FIND_IN_SET(p.PO, REPLACE(REPLACE(REPLACE(listpo, '<**>', ','), '\r', ''), '\n', ',')) > 0 ORDER BY p.PO, p.Id;
END$$

-- The export MAWBs by stage (HangXuat.TrangThai 0 to 6), dates and times apart.
CREATE PROCEDURE WEB_S_EXPORT(IN iu VARCHAR(10))
BEGIN
    DECLARE s INT DEFAULT 0;
    WHILE s <= 6 DO
        SELECT h.mawb, h.pcs, h.gw, h.flightNo, DATE_FORMAT(h.flightDateTime, '%d/%m/%Y') AS flightDate,
            DATE_FORMAT(h.flightDateTime, '%H:%i') AS flightTime, h.cutot, h.cute, h.fwd, h.warehouse, h.dest,
            DATE_FORMAT(h.sliDateTime, '%d/%m/%Y') AS sliDate, DATE_FORMAT(h.sliDateTime, '%H:%i') AS sliTime, h.numberPlate,
            DATE_FORMAT(h.exportDateTime, '%d/%m/%Y') AS exportDate, DATE_FORMAT(h.exportDateTime, '%H:%i') AS exportTime, h.remark
        FROM HangXuat h WHERE h.TrangThai = s ORDER BY h.flightDateTime, h.mawb;
        SET s = s + 1;
    END WHILE;
END$$

-- The export MAWBs of a forwarder (FWD; empty: DRAVARIO) by stage (HangXuat.TrangThai 0 to 6).
CREATE PROCEDURE Web_s_billdingvsupdate(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    DECLARE s INT DEFAULT 0;
    WHILE s <= 6 DO
        SELECT h.mawb, h.pcs, h.gw, h.flightNo, h.flightDateTime, h.cutot, h.cute, h.fwd, h.warehouse, h.dest, h.sliDateTime,
            h.numberPlate, h.exportDateTime, h.remark, h.DuyetCoDOC, h.DuyetGiaoDoc
        FROM HangXuat h WHERE h.TrangThai = s AND h.fwd = IF(IFNULL(FWD, '') = '', 'DRAVARIO', FWD)
        ORDER BY h.flightDateTime, h.mawb;
        SET s = s + 1;
    END WHILE;
END$$

-- iu 1: the DRAVARIO statement (HAWBs with their SLI made between tungay and denngay): customs fees
-- by MAWB, trucking, handling fees; iu 2: the RALRIDEX containers that reached the factory then.
CREATE PROCEDURE Web_s_baocaoother(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    IF iu = '1' THEN
        DROP TEMPORARY TABLE IF EXISTS tmp_baocaoother;
        CREATE TEMPORARY TABLE tmp_baocaoother AS
            SELECT h.*, SUM(h.TrongLuong) OVER (PARTITION BY h.SoMaWB) AS TrongLuongMAWB,
                COUNT(*) OVER (PARTITION BY h.SoMaWB) AS TotalHAWB, SUM(h.SoKien) OVER (PARTITION BY h.SoMaWB) AS SoKienTrenMAWB
            FROM HangXuat_HAWB h WHERE h.FWD = 'DRAVARIO' AND h.NgayLamSLI BETWEEN tungay AND denngay;
        SELECT h.SoMaWB, h.SoHAWB, h.ChuyenBay, DATE_FORMAT(h.NgayBayBK, '%d/%m/%Y') AS NgayBayBK, TIME_FORMAT(h.GioBayBK, '%H:%i') AS GioBayBK,
            h.SoKien AS SoKienTHeoHAWB, h.TrongLuong, TIME_FORMAT(h.GioLamSLI, '%H:%i') AS GioLamSLI, h.MaPV, h.Warehouse_EXP, h.FWD,
            h.Factory, h.GhiChu, DATE_FORMAT(h.NgayLamSLI, '%d/%m/%Y') AS NgayLamSLI
        FROM tmp_baocaoother h ORDER BY h.NgayLamSLI, h.SoMaWB, h.SoHAWB;
        SELECT h.SoMaWB, h.SoHAWB, h.ChuyenBay, DATE_FORMAT(h.NgayBayBK, '%d/%m/%Y') AS NgayBayBK, TIME_FORMAT(h.GioBayBK, '%H:%i') AS GioBayBK,
            h.TrongLuong, h.TrongLuongMAWB, TIME_FORMAT(h.GioLamSLI, '%H:%i') AS GioLamSLI, DATE_FORMAT(h.NgayLamSLI, '%d/%m/%Y') AS NgayLamSLI,
            h.MaPV, h.Warehouse_EXP, h.FWD, h.Factory, h.GhiChu, h.TotalHAWB
        FROM tmp_baocaoother h ORDER BY h.NgayLamSLI, h.SoMaWB, h.SoHAWB;
        SELECT h.SoMaWB, h.SoHAWB, h.TotalHAWB, h.ChuyenBay, DATE_FORMAT(h.NgayBayBK, '%d/%m/%Y') AS NgayBayBK, h.SoDNN, h.TrongLuong,
            h.SoKienTrenMAWB, TIME_FORMAT(h.GioLamSLI, '%H:%i') AS GioLamSLI, DATE_FORMAT(h.NgayLamSLI, '%d/%m/%Y') AS NgayLamSLI,
            '' AS trong1, '' AS trong2, h.MaPV, h.Warehouse_EXP, h.FWD, h.GhiChu
        FROM tmp_baocaoother h ORDER BY h.NgayLamSLI, h.SoMaWB, h.SoHAWB;
        DROP TEMPORARY TABLE tmp_baocaoother;
    ELSEIF iu = '2' THEN
        SELECT v.MAWB, v.HAWB, v.SoToKhai, v.SoKien, v.DichVu, v.GhiChu, v.NgayGioContDenNhaMay, v.BienKiemSoat,
            v.NhaCungCapVanTai, v.Tuyen
        FROM VanChuyen_Container v
        WHERE v.KhachHang = 'RALRIDEX' AND v.NgayGioContDenNhaMay >= tungay AND v.NgayGioContDenNhaMay < DATE(denngay) + INTERVAL 1 DAY
        ORDER BY v.NgayGioContDenNhaMay;
    END IF;
END$$

-- A billing record (its invoice: date, number, kind, value and tax) and the HAWBs of its agent
-- (daily) with their SLI made in the period, for the ERP.
CREATE PROCEDURE Web_ERP(IN idthanhtoan VARCHAR(20), IN ngaybdky VARCHAR(30), IN ngayktky VARCHAR(30), IN daily VARCHAR(50))
BEGIN
    SELECT DATE_FORMAT(t.ngay_phathanh, '%Y%m%d') AS ngay_phathanh, t.sohoadon, t.loaihinh, t.giatri,
        t.giatrisauthue - t.giatri AS tax
    FROM ThanhToan t WHERE t.id = idthanhtoan;
    SELECT DATE_FORMAT(h.NgayLamSLI, '%Y%m%d') AS ngaylamsli, h.SoHAWB, h.SoMaWB, h.TrongLuong AS trongluong
    FROM HangXuat_HAWB h WHERE h.FWD = daily AND h.NgayLamSLI BETWEEN ngaybdky AND ngayktky ORDER BY h.SoMaWB, h.SoHAWB;
END$$

-- The summary of a year: billed values by month (export, import), by customer, by customer and month
-- (export, import); export weights by month and warehouse; the number of records and the value by
-- month; export weights by destination, for the year and by month.
CREATE PROCEDURE Web_BaoCao_TongHop(IN nam VARCHAR(10))
BEGIN
    SELECT t.thang, SUM(IF(t.loaihinh = 'EXP', t.giatri, 0)) AS xuat, SUM(IF(t.loaihinh = 'IMP', t.giatri, 0)) AS nhap
    FROM ThanhToan t WHERE t.nam = nam GROUP BY t.thang ORDER BY t.thang;
    SELECT k.Ten AS cb, SUM(IF(t.loaihinh = 'EXP', t.giatri, 0)) AS xuat, SUM(IF(t.loaihinh = 'IMP', t.giatri, 0)) AS nhap
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh WHERE t.nam = nam GROUP BY k.Ten ORDER BY k.Ten;
    SELECT t.thang, SUM(IF(k.Ten = 'AGI', t.giatri, 0)) AS agi, SUM(IF(k.Ten = 'DAM', t.giatri, 0)) AS dam,
        SUM(IF(k.Ten = 'DRAVARIO', t.giatri, 0)) AS dravario, SUM(IF(k.Ten = 'EI', t.giatri, 0)) AS ei,
        SUM(IF(k.Ten = 'SCK', t.giatri, 0)) AS sck, SUM(IF(k.Ten = 'PT', t.giatri, 0)) AS pt
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh WHERE t.nam = nam AND t.loaihinh = 'EXP' GROUP BY t.thang ORDER BY t.thang;
    SELECT t.thang, SUM(IF(k.Ten = 'AGI', t.giatri, 0)) AS agi, SUM(IF(k.Ten = 'DAM', t.giatri, 0)) AS dam,
        SUM(IF(k.Ten = 'DRAVARIO', t.giatri, 0)) AS dravario, SUM(IF(k.Ten = 'EI', t.giatri, 0)) AS ei
    FROM ThanhToan t JOIN ThanhToan_KHDT k ON k.Id = t.makh WHERE t.nam = nam AND t.loaihinh = 'IMP' GROUP BY t.thang ORDER BY t.thang;
    SELECT MONTH(h.flightDateTime) AS thang, SUM(IF(h.warehouse = 'ASC', h.gw, 0)) AS asc_, SUM(IF(h.warehouse = 'ALSC', h.gw, 0)) AS alsc,
        SUM(IF(h.warehouse = 'MFS', h.gw, 0)) AS mfs, SUM(IF(h.warehouse = 'NCTS', h.gw, 0)) AS ncts,
        CONCAT('T', MONTH(h.flightDateTime)) AS tenthang
    FROM HangXuat h WHERE YEAR(h.flightDateTime) = nam GROUP BY MONTH(h.flightDateTime) ORDER BY 1;
    SELECT t.thang, COUNT(*) AS soluong FROM ThanhToan t WHERE t.nam = nam GROUP BY t.thang ORDER BY t.thang;
    SELECT t.thang, SUM(t.giatri) AS amount FROM ThanhToan t WHERE t.nam = nam GROUP BY t.thang ORDER BY t.thang;
    SELECT h.dest, SUM(h.gw) AS trongluong FROM HangXuat h WHERE YEAR(h.flightDateTime) = nam GROUP BY h.dest ORDER BY 2 DESC;
    SELECT h.dest, SUM(h.gw) AS trongluong, MONTH(h.flightDateTime) AS thang FROM HangXuat h
    WHERE YEAR(h.flightDateTime) = nam GROUP BY h.dest, MONTH(h.flightDateTime) ORDER BY 3, 2 DESC;
END$$

DELIMITER ;

-- Export cargo
-- HangXuat: one export MAWB and where it stands (TrangThai 0 booking, 1 pre-accepted, 2 accepted,
-- 3 loading on truck, 4 trucking to NBA, 5 at the airport, 6 complete), with its document checks.
CREATE TABLE HangXuat (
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
CREATE TABLE HangXuat_KeHoach (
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
CREATE TABLE CanDim (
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
    MaKho VARCHAR(20),
    Model VARCHAR(100),
    PO VARCHAR(100),
    BKSXeNhap VARCHAR(20),
    NgayCanXong DATE,
    GioCanXong TIME,
    NgayLamSLI DATE,
    GioLamSLI TIME,
    DuyetSLI BIT(1) NOT NULL DEFAULT 0,
    NgayXuat DATE,
    GioXuat TIME,
    WNC VARCHAR(10)
);

CREATE TABLE Airline_AWB (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    DauAWB VARCHAR(3) NOT NULL,
    AirlinesName VARCHAR(200),
    IATADesignator VARCHAR(5),
    ICAODesignator VARCHAR(5),
    _CountryTerritory VARCHAR(100),
    HienThi INT NOT NULL DEFAULT 1
);

-- Images of weighing slips and invoices taken for an export MAWB (Loai: the kind of image).
CREATE TABLE HangXuat_IMG (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20) NOT NULL,
    Loai VARCHAR(50)
);

-- Handover of goods and documents per MAWB (Control/PopupTTHX.ascx).
CREATE TABLE WebStatusTTHX (
    MAWB VARCHAR(20) PRIMARY KEY,
    DaGiaoHang TINYINT(1) NOT NULL DEFAULT 0,
    DaGiaoDOC TINYINT(1) NOT NULL DEFAULT 0,
    NgayGiaoHang VARCHAR(20),
    GioGiaoHang VARCHAR(20),
    NgayGiaoDOC VARCHAR(20),
    GioGiaoDOC VARCHAR(20)
);

-- Stock counts of the warehouse (the latest is shown).
CREATE TABLE KiemTon (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    GioKiem DATETIME NOT NULL,
    GhiChu VARCHAR(100)
);

-- Notices and reported mistakes shown on the export status board (Loai: 'noti' or 'loi').
CREATE TABLE HangXuat_ThongBao (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NoiDung VARCHAR(1000) NOT NULL,
    Loai VARCHAR(10) NOT NULL DEFAULT 'noti',
    NgayTao DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A line of OPS_HANDLING (Export operations; made here, after HangXuat) with what the configuration
-- adds to it: the creator's name, the FWD's default shipper/consignee (the "Phu" columns), the
-- flight's transit point and warehouse, the model's packing instruction, the FWD's documents, the
-- airline of the flight and the export MAWB's cut-off times; Stage is where the MAWB stands:
-- 0 booking (SLI not checked), 1 pre-accept, 2 completed (documents, label and weighing slip checked too).
CREATE VIEW OPS_HANDLING_VIEW AS
SELECT h.*, u.TenHienThi AS FullName2,
       s.SHIPPER AS SHIPPERPhu, s.SHIPPER_Add AS SHIPPER_AddPhu, s.CNEE AS CNEEPhu, s.CNEE_Add AS CNEE_AddPhu,
       s.NOTIFY AS NOTIFYPhu, s.NOTIFY_Add AS NOTIFY_AddPhu, s.COMMODITY AS COMMODITYPhu,
       f.DEST AS DEST, f.REMARK AS Warehouse, m.PACKING_INSTRUCTION,
       d.ISSUE_MAWB, d.FORM_PIN, d.FORM_US, d.FORM_CSD_EU,
       CONCAT_WS(' ', NULLIF(d.FORM_OTHER_1, ''), NULLIF(d.FORM_OTHER_2, ''), NULLIF(d.FORM_OTHER_3, '')) AS FORM_OTHER,
       a.Airline_Code AS HANGBAY, a.Airline_Code, a.Airline_Name, a.Airline_Add, a.Airline_Acc_No, a.Airline_IATA_Code,
       p.PORT AS PORT, e.cutot, e.cute, h.TRUCK_ID AS Truck1, h.TRUCKDATETIME AS TruckDateTime1,
       h.SLIDateTime AS SLIDateTime1,
       CASE WHEN IFNULL(h.SLI, '') <> '1' THEN 0
            WHEN IFNULL(h.DOC, '') = '1' AND IFNULL(h.LABEL, '') = '1' AND IFNULL(h.PHIEUCAN, '') = '1' THEN 2
            ELSE 1 END AS Stage
FROM OPS_HANDLING h
LEFT JOIN TaiKhoan u ON u.Id = h.NguoiTao
LEFT JOIN OPS_CONFIG_SHIPPER_CNEE s ON s.Id = (SELECT MIN(x.Id) FROM OPS_CONFIG_SHIPPER_CNEE x WHERE x.FWD = h.FWD AND x.DESTMAWB = h.DEST_MAWB AND x.HienThi = '1')
LEFT JOIN OPS_CONFIG_FLIGHTNO_DES f ON f.Id = (SELECT MIN(x.Id) FROM OPS_CONFIG_FLIGHTNO_DES x WHERE x.FLTNO = h.FLTNO AND x.HienThi = '1')
LEFT JOIN OPS_CONFIG_MODEL_PI m ON m.Id = (SELECT MIN(x.Id) FROM OPS_CONFIG_MODEL_PI x WHERE x.FWD = h.FWD AND x.MODEL = h.MODEL AND x.HienThi = '1')
LEFT JOIN OPS_CONFIG_DOC d ON d.Id = (SELECT MIN(x.Id) FROM OPS_CONFIG_DOC x WHERE x.FWD = h.FWD AND x.HienThi = '1')
LEFT JOIN OPS_CONFIG_AIRLINE_INFO a ON a.Id = (SELECT MIN(x.Id) FROM OPS_CONFIG_AIRLINE_INFO x WHERE x.Airline_Code = LEFT(h.FLTNO, 2) AND x.HienThi = '1')
LEFT JOIN OPS_CONFIG_DEST p ON p.Id = (SELECT MIN(x.Id) FROM OPS_CONFIG_DEST x WHERE x.FWD = h.FWD AND x.DESTMAWB = h.DEST_MAWB AND x.HienThi = '1')
LEFT JOIN HangXuat e ON e.mawb = h.MAWB;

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

-- The pieces of each MAWB in the warehouse for the booking file; DIMPCS2 counts the HAWB's pieces up to the row.
CREATE PROCEDURE WebCTTruyVanHangXuat_TaiFile(IN iu VARCHAR(10), IN MAWB VARCHAR(20))
BEGIN
    SELECT c.SoMaWB AS MAWB, c.SoHAWB AS HAWB, h.flightNo AS ChuyenBay,
           DATE_FORMAT(h.flightDateTime, '%c/%e/%Y %r') AS NgayBay, TIME(h.flightDateTime) AS GioBay, h.dest AS DiemDen,
           c.SoKien, c.TrongLuong, c.KichThuoc, c.SoKien AS DIMPCS,
           SUM(c.SoKien) OVER (PARTITION BY c.SoHAWB ORDER BY c.Id) AS DIMPCS2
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

-- Export cargo: more reports

DELIMITER $$

-- The reports of XuatBaoCao that WebBaoCao hands on, columns in the order the page reads them:
-- 3 waiting times of import deliveries (delivered between the dates; hours from the flight to
-- delivered), 4 and 17 (JALVEVIA, with its message time) the import SOP by flight date,
-- 5 weight per flight and month of the year, export (X) and import (N), then per month,
-- 7 import weight per forwarder and month of the year, 8 trucking trips per day, 9 storage of
-- each DNN up to its SLI (60 a kilogram a day), 16 the export SOP of JALVEVIA (as 15, with the
-- message time and the dispatch time plus 90 minutes). Times between two steps are hours:minutes.
CREATE PROCEDURE WebBaoCao_More(IN baocao VARCHAR(30), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    IF baocao = '3' THEN
        SELECT n.FWDS, n.HAWB, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               TIME_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%H:%i') AS GioBay,
               DATE_FORMAT(n.NgayGioGiao, '%d/%m/%Y') AS NgayGiao, TIME_FORMAT(n.NgayGioGiao, '%H:%i') AS GioGiao,
               DATE_FORMAT(n.NgayGioGiaoXong, '%d/%m/%Y') AS NgayGiaoXong, TIME_FORMAT(n.NgayGioGiaoXong, '%H:%i') AS GioGiaoXong,
               TIMESTAMPDIFF(HOUR, IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), n.NgayGioGiaoXong) AS ThoiGianGiao,
               TIME_FORMAT(TIMEDIFF(n.NgayGioGiao, n.NgayGioXuat), '%H:%i') AS ThoiGianChoXe,
               (SELECT MAX(g.LaiXe) FROM HangNhap_GiaoHang g WHERE g.INVOICE = n.Invoice) AS NhanVienGiao,
               n.TinhTrangTB, n.GhiChuTB, n.GhiChu
        FROM HangNhap n WHERE DATE(n.NgayGioGiao) BETWEEN DATE(tungay) AND DATE(denngay)
        ORDER BY n.NgayGioGiao, n.Id;
    ELSEIF baocao = '5' THEN
        DROP TEMPORARY TABLE IF EXISTS bcFLT;
        CREATE TEMPORARY TABLE bcFLT AS
            SELECT h.flightNo AS FLT, MONTH(h.flightDateTime) AS Thang, h.gw AS TrongLuong, 'X' AS Loai
            FROM HangXuat h WHERE YEAR(h.flightDateTime) = YEAR(tungay) AND IFNULL(h.flightNo, '') <> ''
            UNION ALL
            SELECT IFNULL(n.ChuyenBayTT, n.ChuyenBayTB), MONTH(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)),
                   IFNULL(n.SoCanThuc, n.GM), 'N'
            FROM HangNhap n WHERE YEAR(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)) = YEAR(tungay)
              AND IFNULL(IFNULL(n.ChuyenBayTT, n.ChuyenBayTB), '') <> '';
        SELECT f.FLT, f.Thang, SUM(f.TrongLuong) AS TrongLuong, f.Loai FROM bcFLT f
        GROUP BY f.FLT, f.Loai, f.Thang ORDER BY f.FLT, f.Loai, f.Thang;
        SELECT f.Thang, SUM(f.TrongLuong) AS TrongLuong, f.Loai FROM bcFLT f GROUP BY f.Thang, f.Loai ORDER BY f.Thang, f.Loai;
        DROP TEMPORARY TABLE bcFLT;
    ELSEIF baocao = '7' THEN
        SELECT n.FWDS, SUM(IFNULL(n.SoCanThuc, n.GM)) AS TrongLuong, MONTH(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)) AS Thang
        FROM HangNhap n WHERE YEAR(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)) = YEAR(tungay)
        GROUP BY n.FWDS, MONTH(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)) ORDER BY n.FWDS, Thang;
    ELSEIF baocao = '8' THEN
        SELECT v.BienKiemSoat_ThucTe AS TruckID, CAST(IFNULL(NULLIF(v.SoKien, ''), '0') AS SIGNED) AS Pcs,
               CAST(IFNULL(NULLIF(v.TrongLuong, ''), '0') AS DECIMAL(12,2)) AS Gw,
               DATE_FORMAT(v.NgayGioDenDiemDong, '%d/%m/%Y') AS NgayDen, TIME_FORMAT(v.NgayGioDenDiemDong, '%H:%i') AS GioDen,
               DATE_FORMAT(v.NgayGioRoiDiemDong, '%d/%m/%Y') AS NgayRoi, TIME_FORMAT(v.NgayGioRoiDiemDong, '%H:%i') AS GioRoi,
               TIME_FORMAT(TIMEDIFF(v.NgayGioRoiDiemDong, v.NgayGioDenDiemDong), '%H:%i') AS ThoiGianCho,
               v.NhanVien, DATE_FORMAT(v.Ngay, '%d/%m/%Y') AS Ngay, v.KhachHang AS FWD
        FROM ChiTietVanTai v WHERE DATE(v.Ngay) BETWEEN DATE(tungay) AND DATE(denngay)
        ORDER BY DATE(v.Ngay), v.NgayGioDenDiemDong, v.Id;
    ELSEIF baocao = '9' THEN
        SELECT c.SoDNN AS DNN, DATE_FORMAT(MIN(c.NgayNhap), '%d/%m/%Y') AS DateIn,
               DATE_FORMAT(h.sliDateTime, '%d/%m/%Y') AS DateSLI,
               DATEDIFF(DATE(h.sliDateTime), MIN(c.NgayNhap)) AS StorageDay,
               DATEDIFF(DATE(h.sliDateTime), MIN(c.NgayNhap)) * SUM(c.TrongLuong) * 60 AS Amount,
               SUM(c.TrongLuong) AS Weight
        FROM CanDim c JOIN HangXuat h ON h.mawb = c.SoMaWB
        WHERE IFNULL(c.SoDNN, '') <> '' AND DATE(h.sliDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
        GROUP BY c.SoDNN, h.sliDateTime ORDER BY h.sliDateTime, c.SoDNN;
    ELSEIF baocao = '16' THEN
        SELECT h.mawb, h.pcs AS sokien, h.gw AS trongluong, h.flightNo AS chuyenbay,
               DATE_FORMAT(h.flightDateTime, '%d/%m/%Y') AS ngaybay, TIME_FORMAT(h.flightDateTime, '%H:%i') AS giobay,
               h.dest AS diemden, IFNULL(DATE_FORMAT(h.sliDateTime, '%d/%m/%Y'), '') AS ngaylamsli,
               IFNULL(TIME_FORMAT(h.sliDateTime, '%H:%i'), '') AS giolamsli, h.numberPlate AS bksxexuat,
               DATE_FORMAT(h.exportDateTime, '%d/%m/%Y') AS ngayxuat, TIME_FORMAT(h.exportDateTime, '%H:%i') AS gioxuat,
               DATE_FORMAT(h.GetOutJalvevia, '%d/%m/%Y') AS ngaydien, TIME_FORMAT(h.GetOutJalvevia, '%H:%i') AS giodien,
               DATE_FORMAT(h.exportDateTime + INTERVAL 90 MINUTE, '%d/%m/%Y') AS NgayXuat90,
               TIME_FORMAT(h.exportDateTime + INTERVAL 90 MINUTE, '%H:%i') AS GioXuat90,
               h.fwd, IFNULL(DATE_FORMAT(h.cutot, '%d/%m/%Y %H:%i'), '') AS cutot,
               IFNULL(DATE_FORMAT(h.cute, '%d/%m/%Y %H:%i'), '') AS cute
        FROM HangXuat h WHERE h.fwd = 'JALVEVIA' AND DATE(h.exportDateTime) BETWEEN DATE(tungay) AND DATE(denngay)
        ORDER BY h.exportDateTime;
    ELSEIF baocao IN ('4', '17') THEN
        SELECT n.MAWB, n.HAWB, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               TIME_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%H:%i') AS GioBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayDenVSIP, TIME_FORMAT(n.NgayGioXeVe, '%H:%i') AS GioDenVSIP,
               TIME_FORMAT(TIMEDIFF(n.NgayGioXeVe, IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)), '%H:%i') AS TongGioDenVSIP,
               DATE_FORMAT(n.NgayGioNhanTB, '%d/%m/%Y') AS NgayNhanKH, TIME_FORMAT(n.NgayGioNhanTB, '%H:%i') AS GioNhanKH,
               DATE_FORMAT(n.NgayGioXuat, '%d/%m/%Y') AS NgayXuat, TIME_FORMAT(n.NgayGioXuat, '%H:%i') AS GioXuat,
               DATE_FORMAT(n.NgayGioGiao, '%d/%m/%Y') AS NgayGiao, TIME_FORMAT(n.NgayGioGiao, '%H:%i') AS GioGiao,
               TIME_FORMAT(TIMEDIFF(n.NgayGioGiaoXong, n.NgayGioGiao), '%H:%i') AS ThoiGianGiaoHang,
               DATE_FORMAT(n.NgayGioYeuCauTraHang, '%d/%m/%Y') AS NgayYCTra, TIME_FORMAT(n.NgayGioYeuCauTraHang, '%H:%i') AS GioYCTra,
               TIME_FORMAT(TIMEDIFF(n.NgayGioGiaoXong, n.NgayGioYeuCauTraHang), '%H:%i') AS ThoiGianTraSoYC,
               DATE_FORMAT(n.NgayGioGiaoXong, '%d/%m/%Y') AS NgayGiaoXong, TIME_FORMAT(n.NgayGioGiaoXong, '%H:%i') AS GioGiaoXong,
               IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien, IFNULL(n.SoCanThuc, n.GM) AS SoCan,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, n.FWDS AS DaiLy, n.MaKho,
               DATE_FORMAT(n.GetOutJalvevia, '%d/%m/%Y') AS NgayDien, TIME_FORMAT(n.GetOutJalvevia, '%H:%i') AS GioDien
        FROM HangNhap n
        WHERE DATE(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB)) BETWEEN DATE(tungay) AND DATE(denngay)
          AND (baocao = '4' OR n.FWDS = 'JALVEVIA')
        ORDER BY IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), n.Id;
    END IF;
END$$

-- The stock of a customer's general cargo (HangThuong_Code.customer = makh) still in: per item
-- code and expiry date ('0' when none) the pieces, then the expiry dates in the same order.
CREATE PROCEDURE Web_s_quanlyhangthuong_report(IN makh VARCHAR(50))
BEGIN
    SELECT c.codehang AS mahang, c.diengiai AS tenhang, IFNULL(DATE_FORMAT(l.hansudung, '%Y-%m-%d'), '0') AS hsd,
           CAST(SUM(IFNULL(l.pcs, 0)) AS SIGNED) AS ton_cuoi
    FROM HangThuong_Lot l JOIN HangThuong_Code c ON c.codehang = l.codehang
    WHERE c.customer = makh AND l.dateout IS NULL
    GROUP BY c.codehang, c.diengiai, IFNULL(DATE_FORMAT(l.hansudung, '%Y-%m-%d'), '0') ORDER BY c.codehang, hsd;
    SELECT DISTINCT IFNULL(DATE_FORMAT(l.hansudung, '%Y-%m-%d'), '0') AS hsd
    FROM HangThuong_Lot l JOIN HangThuong_Code c ON c.codehang = l.codehang
    WHERE c.customer = makh AND l.dateout IS NULL ORDER BY hsd;
END$$

DELIMITER ;

-- Import cargo and customs

-- HangNhap: one import HAWB, from the arrival notice (TB) through the warehouse (XeVe: the truck
-- bringing it in) to its delivery out (NgayXuat).
CREATE TABLE HangNhap (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20) NOT NULL,
    HAWB VARCHAR(50),
    SoKienTB INT NOT NULL DEFAULT 0,
    GM DECIMAL(12,2) NOT NULL DEFAULT 0,
    CM DECIMAL(12,3) NOT NULL DEFAULT 0,
    TenHang VARCHAR(200),
    ChuyenBayTB VARCHAR(20),
    NgayGioBayTB DATETIME,
    NgayGioNhanTB DATETIME,
    FWDS VARCHAR(50),
    SoToKhai VARCHAR(50),
    sotkxuatkho VARCHAR(50),
    SoKienThuc INT,
    SoCanThuc DECIMAL(12,2),
    ChuyenBayTT VARCHAR(20),
    NgayGioBayTT DATETIME,
    BKSXeVe VARCHAR(20),
    NgayGioXeVe DATETIME,
    NgayXuat DATETIME,
    NgayKiemTon DATETIME,
    TrangThai INT NOT NULL DEFAULT 0,
    CW DECIMAL(12,2),
    TinhTrangTB VARCHAR(100),
    GhiChuTB VARCHAR(500),
    NgayGioYeuCauTraHang DATETIME,
    LACK VARCHAR(50),
    MaKho VARCHAR(20),
    DVHQ_NBA VARCHAR(50),
    Invoice VARCHAR(100),
    CNEEMAWB VARCHAR(200),
    `DO` VARCHAR(50),
    NgayGioGiao DATETIME,
    DVTraHang VARCHAR(100),
    SoKienDSVCMD INT,
    SoKienBCXD INT,
    SoCanDSVCMD DECIMAL(12,2),
    Code VARCHAR(50),
    GhiChu VARCHAR(500),
    MaDonViNhan VARCHAR(50),
    NgayGioXuat DATETIME,
    BKSXeGiao VARCHAR(20),
    SoDienThoaiLaiXeGiao VARCHAR(20),
    NgayGioGiaoXong DATETIME,
    GetOutJalvevia DATETIME
);
-- TrangThai: 0 arrival notice, 1 delivery plan, 2 cargo ready, 3 loading on truck, 4 trucking to
-- the warehouse, 5 in the warehouse, 6 customs cleared, 7 delivering, 8 complete.

-- WebKHVC: the agents' transport plans (NhapDaiLy), one row per HAWB/DNN of a MAWB.
CREATE TABLE WebKHVC (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    DNN VARCHAR(50),
    DEST VARCHAR(10),
    FLTNO VARCHAR(20),
    FLTDATE VARCHAR(20),
    FLTTIME VARCHAR(20),
    ESTPLT VARCHAR(20),
    FWD VARCHAR(50)
);

-- WebKSHSC: pieces passed through the X-ray (DNN + the piece's three-digit number).
CREATE TABLE WebKSHSC (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    DNN VARCHAR(50) NOT NULL,
    KienSo VARCHAR(20) NOT NULL,
    NgayGio VARCHAR(50),
    NgayTao DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- WebNgayGioToKhai: the customs declaration date and time of a DNN (NhapGTK).
CREATE TABLE WebNgayGioToKhai (
    TKID INT AUTO_INCREMENT PRIMARY KEY,
    DNN VARCHAR(50) NOT NULL,
    NgayTK DATE,
    GioTK VARCHAR(10),
    NguoiXacNhan VARCHAR(20),
    NgayGioXacNhan DATETIME,
    NguoiCapNhat VARCHAR(20),
    NgayGioCapNhat DATETIME
);

DELIMITER $$

-- Import HAWB in the warehouse whose stock has not been counted.
CREATE PROCEDURE WebKiemTonHangNhap()
BEGIN
    SELECT h.MAWB, h.HAWB, IFNULL(h.SoKienThuc, h.SoKienTB) AS SoKien, IFNULL(h.SoCanThuc, h.GM) AS TrongLuong,
           DATE_FORMAT(h.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(h.NgayGioXeVe, '%H:%i') AS GioNhap, h.FWDS AS DaiLy
    FROM HangNhap h
    WHERE h.NgayGioXeVe IS NOT NULL AND h.NgayXuat IS NULL AND h.NgayKiemTon IS NULL
    ORDER BY h.NgayGioXeVe, h.Id;
END$$

-- X-ray checks: load 0 those of today, 1 those of tungay..denngay (yyyy/MM/dd).
CREATE PROCEDURE WebGetKSHSC(IN `load` VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN dnn VARCHAR(50))
BEGIN
    SELECT k.ID, k.DNN, k.KienSo, k.NgayGio, DATE_FORMAT(k.NgayTao, '%d/%m/%Y') AS NgaySoi,
           TIME_FORMAT(k.NgayTao, '%H:%i') AS GioSoi, c.FWD, c.SoKien, c.TrongLuong, c.KichThuoc, c.ViTri,
           DATE_FORMAT(c.NgayNhap, '%d/%m/%Y') AS NgayNhap
    FROM WebKSHSC k LEFT JOIN CanDim c ON c.SoDNN = k.DNN AND c.KienSo = k.KienSo
    WHERE (`load` = '0' AND DATE(k.NgayTao) = CURDATE())
       OR (`load` = '1' AND DATE(k.NgayTao) BETWEEN DATE(tungay) AND DATE(denngay))
    ORDER BY k.NgayTao DESC, k.ID DESC;
END$$

CREATE PROCEDURE WebLuuKSHSC(IN dnn VARCHAR(50), IN kienso VARCHAR(20), IN ngaygio VARCHAR(50))
BEGIN
    INSERT INTO WebKSHSC (DNN, KienSo, NgayGio) VALUES (dnn, kienso, ngaygio);
END$$

-- One agent's plan of a MAWB, its columns in the order NhapDaiLy reads them.
CREATE PROCEDURE WebQLKHVCEDIT(IN mawb VARCHAR(20))
BEGIN
    SELECT k.ID, k.MAWB, k.HAWB, k.DNN, k.DEST, k.FLTNO, k.FLTDATE, k.FLTTIME, k.ESTPLT, k.FWD
    FROM WebKHVC k WHERE k.MAWB = mawb ORDER BY k.ID;
END$$

-- Reports (tungay, denngay: yyyy/MM/dd), export and import in one procedure. Export: 1 supervision
-- list (by forwarder), 2 weight by forwarder and destination per day, 6 weight by forwarder and
-- destination per month of the year, 10 weight by warehouse and 11 by destination (each with its
-- total), 15 export times against the cut-offs, 18 the forwarders; the other export codes are
-- WebBaoCao_More's (block 'Export cargo: more reports'). Customs, of the import warehouse: 12 out,
-- 13 in, 14 in stock at denngay; 19 declarations received in the range and what they hold in the
-- warehouse; 20 what stays in the warehouse.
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
    WHEN '12' THEN
        SELECT n.MAWB, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, DATE_FORMAT(n.NgayXuat, '%d/%m/%Y') AS NgayXuat, n.FWDS AS DaiLy, n.HAWB
        FROM HangNhap n WHERE DATE(n.NgayXuat) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.NgayXuat, n.Id;
    WHEN '13' THEN
        SELECT n.MAWB, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, DATE_FORMAT(n.NgayXuat, '%d/%m/%Y') AS NgayXuat, n.FWDS AS DaiLy, n.HAWB
        FROM HangNhap n WHERE DATE(n.NgayGioXeVe) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.NgayGioXeVe, n.Id;
    WHEN '14' THEN
        SELECT n.MAWB, IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
               IFNULL(n.ChuyenBayTT, n.ChuyenBayTB) AS ChuyenBay, DATE_FORMAT(IFNULL(n.NgayGioBayTT, n.NgayGioBayTB), '%d/%m/%Y') AS NgayBay,
               DATE_FORMAT(n.NgayGioXeVe, '%d/%m/%Y') AS NgayNhap, DATE_FORMAT(n.NgayXuat, '%d/%m/%Y') AS NgayXuat, n.FWDS AS DaiLy, n.HAWB
        FROM HangNhap n WHERE DATE(n.NgayGioXeVe) <= DATE(denngay) AND (n.NgayXuat IS NULL OR DATE(n.NgayXuat) > DATE(denngay))
        ORDER BY n.NgayGioXeVe, n.Id;
    WHEN '19' THEN
        SELECT n.SoToKhai, n.MAWB, n.HAWB, n.SoKienTB, n.GM, n.TenHang, n.sotkxuatkho, n.NgayGioNhanTB AS NgayNhanTB, n.NgayXuat
        FROM HangNhap n WHERE DATE(n.NgayGioNhanTB) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.NgayGioNhanTB, n.Id;
        SELECT n.MAWB, n.HAWB, n.SoKienThuc, n.SoCanThuc
        FROM HangNhap n WHERE n.NgayGioXeVe IS NOT NULL AND n.NgayXuat IS NULL
          AND DATE(n.NgayGioNhanTB) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.Id;
    WHEN '20' THEN
        SELECT n.MAWB, n.HAWB, n.SoKienTB, n.GM, n.FWDS
        FROM HangNhap n WHERE n.NgayGioXeVe IS NOT NULL AND n.NgayXuat IS NULL ORDER BY n.NgayGioXeVe, n.Id;
    ELSE CALL WebBaoCao_More(baocao, tungay, denngay);
    END CASE;
END$$

-- DNN look-up (listdnn: DNN separated by commas or <**>): iu 1 one row per piece, 2 the pallets of
-- delivery notes (TruyVanInvoice), else one row per DNN.
CREATE PROCEDURE Webtruyvandnn(IN iu VARCHAR(10), IN listdnn TEXT)
BEGIN
    IF iu = '2' THEN
        SELECT d.invoice_no, d.model, d.pallet_id, d.gw, d.dim, DATE_FORMAT(d.NgayTao, '%d/%m/%Y') AS datecreate,
            DATE_FORMAT(d.NgayTao, '%H:%i') AS timecreate, d.fwd, DATE_FORMAT(d.NgayGioCanXong, '%d/%m/%Y') AS NgayCanXong,
            DATE_FORMAT(d.NgayGioCanXong, '%H:%i') AS GioCanXong
        FROM DNN_Pallet d WHERE FIND_IN_SET(d.invoice_no, REPLACE(listdnn, '<**>', ',')) > 0 ORDER BY d.invoice_no, d.Id;
    ELSE
        SELECT MIN(c.SoMaWB) AS SoMAWB, c.SoDNN, DATE_FORMAT(MIN(c.NgayNhap), '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(MIN(c.GioNhap), '%H:%i') AS GioNhap,
               DATE_FORMAT(MAX(c.NgayXuat), '%d/%m/%Y') AS NgayXuat, TIME_FORMAT(MAX(c.GioXuat), '%H:%i') AS GioXuat,
               SUM(c.SoKien) AS SoKien, SUM(c.TrongLuong) AS TrongLuong,
               DATE_FORMAT(MAX(c.NgayLamSLI), '%d/%m/%Y') AS NgayLamSLI, TIME_FORMAT(MAX(c.GioLamSLI), '%H:%i') AS GioLamSLI,
               DATE_FORMAT(MAX(c.NgayCanXong), '%d/%m/%Y') AS NgayCanXong, TIME_FORMAT(MAX(c.GioCanXong), '%H:%i') AS GioCanXong,
               MIN(c.FWD) AS FWD, MIN(c.PO) AS PO, GROUP_CONCAT(DISTINCT c.ViTri ORDER BY c.ViTri SEPARATOR ', ') AS ViTri,
               GROUP_CONCAT(c.KichThuoc ORDER BY c.KienSo SEPARATOR ', ') AS KichThuoc,
               GROUP_CONCAT(c.KienSo ORDER BY c.KienSo SEPARATOR ', ') AS Kien, MIN(c.GhiChuDNN) AS GhiChuDNN
        FROM CanDim c
        WHERE FIND_IN_SET(c.SoDNN, REPLACE(REPLACE(REPLACE(listdnn, '<**>', ','), ' ', ''), '\n', ',')) > 0
        GROUP BY c.SoDNN, IF(iu = '1', c.Id, 0)
        ORDER BY c.SoDNN, MIN(c.KienSo);
    END IF;
END$$

CREATE PROCEDURE Web_S_TraCuuHAWB(IN iu VARCHAR(10), IN HAWB VARCHAR(50))
BEGIN
    SELECT DISTINCT c.SoDNN, c.SoHAWB, c.SoShipment AS SoSHIPMENT
    FROM CanDim c WHERE c.SoHAWB = HAWB ORDER BY c.SoDNN;
END$$

CREATE PROCEDURE Web_S_UpdateFWD(IN iu VARCHAR(10), IN HAWB VARCHAR(50), IN FWD VARCHAR(50))
BEGIN
    UPDATE HangNhap n SET n.FWDS = FWD WHERE n.HAWB = HAWB;
END$$

-- The DNN in the warehouse not yet on an SLI, of the forwarders in fwd (a list separated by ", "),
-- then their total pieces and weight.
CREATE PROCEDURE WebDanhSachDNN(IN fwd VARCHAR(500), IN so VARCHAR(10))
BEGIN
    SELECT c.SoShipment, c.SoDNN, c.KienSo, c.SoKien, c.TrongLuong, c.KichThuoc, c.ViTri,
           DATE_FORMAT(c.NgayNhap, '%Y/%m/%d') AS NgayNhap, TIME_FORMAT(c.GioNhap, '%H:%i') AS GioNhap, c.FWD, c.Model,
           c.SoMaWB, c.SoHAWB, c.PO, c.MaKho, c.GhiChuDNN,
           DATE_FORMAT(c.NgayNhap, '%d/%m/%Y') AS NgayNhap1,
           DATE_FORMAT(c.NgayCanXong, '%d/%m/%Y') AS NgayCanXong, TIME_FORMAT(c.GioCanXong, '%H:%i') AS GioCanXong
    FROM CanDim c
    WHERE c.DuyetSLI = 0 AND c.NgayLamSLI IS NULL AND FIND_IN_SET(c.FWD, REPLACE(fwd, ', ', ',')) > 0
    ORDER BY c.NgayNhap, c.GioNhap, c.SoDNN, c.KienSo;
    SELECT IFNULL(SUM(c.SoKien), 0) AS PCS, IFNULL(SUM(c.TrongLuong), 0) AS GW
    FROM CanDim c
    WHERE c.DuyetSLI = 0 AND c.NgayLamSLI IS NULL AND FIND_IN_SET(c.FWD, REPLACE(fwd, ', ', ',')) > 0;
END$$

-- DNN in the warehouse with no declaration time yet, and how long they have waited (h:m).
CREATE PROCEDURE WebNhapNGTK()
BEGIN
    SELECT c.SoDNN AS DNN, SUM(c.SoKien) AS TongKien, DATE_FORMAT(MIN(c.NgayNhap), '%d/%m/%Y') AS NgayNhap,
           TIME_FORMAT(MIN(c.GioNhap), '%H:%i') AS GioNhap, MIN(c.BKSXeNhap) AS BKSXeNhap, MIN(c.FWD) AS DaiLy,
           CONCAT(TIMESTAMPDIFF(MINUTE, MIN(TIMESTAMP(c.NgayNhap, IFNULL(c.GioNhap, '00:00'))), NOW()) DIV 60, ':',
                  TIMESTAMPDIFF(MINUTE, MIN(TIMESTAMP(c.NgayNhap, IFNULL(c.GioNhap, '00:00'))), NOW()) MOD 60) AS ThoiGianCho
    FROM CanDim c
    WHERE IFNULL(c.SoDNN, '') <> '' AND c.NgayNhap IS NOT NULL
      AND NOT EXISTS (SELECT 1 FROM WebNgayGioToKhai t WHERE t.DNN = c.SoDNN)
    GROUP BY c.SoDNN ORDER BY MIN(TIMESTAMP(c.NgayNhap, IFNULL(c.GioNhap, '00:00')));
END$$

-- Declaration times entered between tungay and denngay (yyyy/MM/dd), with the wait from arrival.
CREATE PROCEDURE WebLogNGTK(IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT t.DNN, d.TongKien, DATE_FORMAT(d.Den, '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(d.Den, '%H:%i') AS GioNhap,
           d.BKSXeNhap, d.DaiLy,
           IF(d.Den IS NULL, '*:*', CONCAT(TIMESTAMPDIFF(MINUTE, d.Den, TIMESTAMP(t.NgayTK, t.GioTK)) DIV 60, ':',
                                          TIMESTAMPDIFF(MINUTE, d.Den, TIMESTAMP(t.NgayTK, t.GioTK)) MOD 60)) AS ThoiGianCho,
           DATE_FORMAT(t.NgayTK, '%d/%m/%Y') AS NgayTK, t.GioTK, t.NguoiXacNhan, t.NgayGioXacNhan, t.TKID
    FROM WebNgayGioToKhai t
    LEFT JOIN (SELECT c.SoDNN, SUM(c.SoKien) AS TongKien, MIN(TIMESTAMP(c.NgayNhap, c.GioNhap)) AS Den,
                      MIN(c.BKSXeNhap) AS BKSXeNhap, MIN(c.FWD) AS DaiLy
               FROM CanDim c GROUP BY c.SoDNN) d ON d.SoDNN = t.DNN
    WHERE t.NgayTK BETWEEN DATE(tungay) AND DATE(denngay)
    ORDER BY t.NgayTK, t.GioTK, t.TKID;
END$$

-- Import HAWB counted by stage: one row for each TrangThai 0..8 (Shipment, Pcs, Kgs), then all.
CREATE PROCEDURE WebThongKeHangNhap_FWD(IN fwd VARCHAR(50))
BEGIN
    SELECT COUNT(n.Id) AS Shipment, IFNULL(SUM(IFNULL(n.SoKienThuc, n.SoKienTB)), 0) AS Pcs,
           IFNULL(SUM(IFNULL(n.SoCanThuc, n.GM)), 0) AS Kgs
    FROM (SELECT 0 AS s UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
          UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) t
    LEFT JOIN HangNhap n ON (n.TrangThai = t.s OR t.s = 9) AND (fwd IS NULL OR n.FWDS = fwd)
    GROUP BY t.s ORDER BY t.s;
END$$

CREATE PROCEDURE WebThongKeHangNhap()
BEGIN
    CALL WebThongKeHangNhap_FWD(NULL);
END$$

-- The pieces of DNN in the warehouse, for the DNN list report (the page filters them).
CREATE PROCEDURE Web_S_ConsolManifestDNN()
BEGIN
    SELECT c.SoShipment, c.SoDNN, c.KienSo, c.SoKien, c.TrongLuong, c.KichThuoc, c.ViTri, c.NgayNhap, c.GioNhap,
           c.FWD, c.Model, c.WNC, c.DuyetSLI, c.NgayLamSLI
    FROM CanDim c ORDER BY c.NgayNhap, c.GioNhap, c.SoDNN, c.KienSo;
END$$

DELIMITER ;


DELIMITER $$

-- A forwarder's export figures: in the warehouse (pcs, kgs, skid, carton, MAWB), exported today,
-- ready on MAWB, exported yesterday, volume in the warehouse and exported today, then pieces
-- received today and yesterday.
CREATE PROCEDURE WebTongCanKienTTHX_FWD(IN fwd VARCHAR(50))
BEGIN
    SELECT IFNULL(SUM(IF(h.TrangThai < 3, h.pcs, 0)), 0), IFNULL(SUM(IF(h.TrangThai < 3, h.gw, 0)), 0),
           IFNULL(SUM(IF(h.TrangThai < 3, h.skid, 0)), 0), IFNULL(SUM(IF(h.TrangThai < 3, h.carton, 0)), 0),
           IFNULL(SUM(h.TrangThai < 3), 0),
           IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE(), h.pcs, 0)), 0), IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE(), h.gw, 0)), 0),
           IFNULL(SUM(IF(h.TrangThai = 2, h.pcs, 0)), 0), IFNULL(SUM(IF(h.TrangThai = 2, h.gw, 0)), 0),
           IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY, h.pcs, 0)), 0),
           IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE() - INTERVAL 1 DAY, h.gw, 0)), 0),
           IFNULL(SUM(IF(h.TrangThai < 3, h.vol, 0)), 0), IFNULL(SUM(IF(DATE(h.exportDateTime) = CURDATE(), h.vol, 0)), 0),
           (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE()),
           (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE()),
           (SELECT IFNULL(SUM(c.SoKien), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY),
           (SELECT IFNULL(SUM(c.TrongLuong), 0) FROM CanDim c WHERE c.FWD = fwd AND c.NgayNhap = CURDATE() - INTERVAL 1 DAY)
    FROM HangXuat h WHERE h.fwd = fwd;
END$$

DELIMITER ;

-- Delivery plans of import invoices (QuanLyHangNhap): one row per delivery of an invoice; from SoTMS
-- on, its proof of delivery (POD) and truck.
CREATE TABLE HangNhap_GiaoHang (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    INVOICE VARCHAR(100) NOT NULL,
    SoKien INT,
    NgayGioGiao VARCHAR(30),
    DiaChiGiaoHang VARCHAR(500),
    NguoiNhanHang VARCHAR(200),
    SoDienThoaiNguoiNhan VARCHAR(50),
    SoBU VARCHAR(50),
    REMARK VARCHAR(500),
    DaGiao TINYINT NOT NULL DEFAULT 0,
    NguoiTao VARCHAR(20),
    NgayTao DATETIME,
    NguoiSua VARCHAR(20),
    NgaySua DATETIME,
    SoTMS VARCHAR(50),
    SoPOD VARCHAR(50),
    DonDieuPhoi VARCHAR(100),
    BKS VARCHAR(50),
    LaiXe VARCHAR(200),
    SoCMTND VARCHAR(50),
    SoDienThoaiLaiXe VARCHAR(50),
    CBM VARCHAR(20),
    GW VARCHAR(20),
    NgayGioBKS DATETIME,
    TaiTrong VARCHAR(50),
    PIC VARCHAR(100),
    SoSeal VARCHAR(50)
);

-- Messages (XML) sent to customs about an import HAWB.
CREATE TABLE HangNhap_DienXML (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    TieuDe VARCHAR(200),
    NgayCapNhat DATETIME,
    Loai VARCHAR(50),
    DaGui TINYINT NOT NULL DEFAULT 0
);

-- Stock counts of the import warehouse, piece by piece, with who counted.
CREATE TABLE HangNhap_KiemTon (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    SoKien INT,
    Checker VARCHAR(100),
    NgayKiem DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Reports of damaged or irregular import pieces (one per MAWB and HAWB).
CREATE TABLE HangNhap_BatThuong (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Mawb VARCHAR(20) NOT NULL,
    Hawb VARCHAR(50) NOT NULL,
    SoKien VARCHAR(20),
    MSCA VARCHAR(20), Crushed VARCHAR(20), Wet VARCHAR(20), FDCA VARCHAR(20), Torn VARCHAR(20),
    Broken VARCHAR(20), OVCD VARCHAR(20), Others VARCHAR(200), Withoutlabel VARCHAR(20),
    GhiChu VARCHAR(500),
    NgayTaoSua DATETIME,
    NguoiTaoSua VARCHAR(20),
    TrangThai VARCHAR(20),
    UNIQUE KEY (Mawb, Hawb)
);

-- An import HAWB with the figures the import board shows.
CREATE OR REPLACE VIEW vHangNhap AS
SELECT n.*, IFNULL(n.SoKienThuc, '') AS HTSoKienThuc, IFNULL(n.SoCanThuc, '') AS HTSoCanThuc
FROM HangNhap n;

DELIMITER $$

-- The import board: 0 arrival notice, 1 delivery plan, 2 loading on truck, 3 in the warehouse,
-- 4 customs cleared, 5 delivering, 6 complete, 7 the forwarders, 8 cargo ready, 9 trucking.
CREATE PROCEDURE Web_S_QuanLyHangNhap(IN iu VARCHAR(10))
BEGIN
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 0 ORDER BY v.NgayGioNhanTB, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 1 ORDER BY v.NgayGioYeuCauTraHang, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 3 ORDER BY v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 5 ORDER BY v.NgayGioXeVe, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 6 ORDER BY v.NgayGioXuat, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 7 ORDER BY v.NgayGioGiao, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 8 ORDER BY v.NgayGioGiaoXong DESC, v.Id;
    SELECT DISTINCT n.FWDS AS fwd FROM HangNhap n WHERE IFNULL(n.FWDS, '') <> '' ORDER BY n.FWDS;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 2 ORDER BY v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.TrangThai = 4 ORDER BY v.Id;
END$$

-- Shipments, pieces and weight of the import board's stages (iu 1: of one forwarder).
CREATE PROCEDURE Web_s_quanlyhangnhap_thongke(IN iu VARCHAR(10), IN fwd VARCHAR(50))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tkHangNhap;
    CREATE TEMPORARY TABLE tkHangNhap AS
        SELECT n.TrangThai, IFNULL(n.SoKienThuc, n.SoKienTB) AS Pcs, IFNULL(n.SoCanThuc, n.GM) AS Kgs,
               DATE(n.NgayGioYeuCauTraHang) AS NgayYeuCau, DATE(n.NgayGioXeVe) AS NgayVao, DATE(n.NgayXuat) AS NgayRa
        FROM HangNhap n WHERE iu <> '1' OR n.FWDS = fwd;
    SELECT COUNT(*) AS ShptArrival, IFNULL(SUM(t.Pcs), 0) AS PcsArrival, IFNULL(SUM(t.Kgs), 0) AS KgsArrival FROM tkHangNhap t WHERE t.TrangThai = 0;
    SELECT COUNT(*) AS ShptPlan, IFNULL(SUM(t.Pcs), 0) AS PcsPlan, IFNULL(SUM(t.Kgs), 0) AS KgsPlan FROM tkHangNhap t WHERE t.TrangThai = 1;
    SELECT COUNT(*) AS ShptPlanToDay, IFNULL(SUM(t.Pcs), 0) AS PcsPlanToDay, IFNULL(SUM(t.Kgs), 0) AS KgsPlanToDay FROM tkHangNhap t WHERE t.TrangThai = 1 AND t.NgayYeuCau = CURDATE();
    SELECT COUNT(*) AS ShptIxrolix, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolix, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolix FROM tkHangNhap t WHERE t.TrangThai = 5;
    SELECT COUNT(*) AS ShptClear, IFNULL(SUM(t.Pcs), 0) AS PcsClear, IFNULL(SUM(t.Kgs), 0) AS KgsClear FROM tkHangNhap t WHERE t.TrangThai = 6;
    SELECT COUNT(*) AS ShptDelivering, IFNULL(SUM(t.Pcs), 0) AS PcsDelivering, IFNULL(SUM(t.Kgs), 0) AS KgsDelivering FROM tkHangNhap t WHERE t.TrangThai = 7;
    SELECT COUNT(*) AS ShptIxrolixYDayIn, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixYDayIn, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixYDayIn FROM tkHangNhap t WHERE t.NgayVao = CURDATE() - INTERVAL 1 DAY;
    SELECT COUNT(*) AS ShptIxrolixToDayIn, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixToDayIn, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixToDayIn FROM tkHangNhap t WHERE t.NgayVao = CURDATE();
    SELECT COUNT(*) AS ShptIxrolixYDayOut, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixYDayOut, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixYDayOut FROM tkHangNhap t WHERE t.NgayRa = CURDATE() - INTERVAL 1 DAY;
    SELECT COUNT(*) AS ShptIxrolixToDayOut, IFNULL(SUM(t.Pcs), 0) AS PcsIxrolixToDayOut, IFNULL(SUM(t.Kgs), 0) AS KgsIxrolixToDayOut FROM tkHangNhap t WHERE t.NgayRa = CURDATE();
    DROP TEMPORARY TABLE tkHangNhap;
END$$

CREATE PROCEDURE Web_s_quanlyhangnhap_guidienxml(IN iu VARCHAR(10))
BEGIN
    SELECT d.MAWB, d.HAWB, d.TieuDe, d.NgayCapNhat, d.Loai, d.DaGui FROM HangNhap_DienXML d ORDER BY d.NgayCapNhat DESC, d.Id DESC;
END$$

-- Import invoices with their delivery plans: iu 0 those due today, 1 the delivered (POD),
-- 3 those due between tungay and denngay, 4 all not yet delivered.
CREATE PROCEDURE Web_S_QuanLyHangNhapGTK(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT n.Id AS ID, n.Invoice, n.HAWB, n.MAWB, n.TenHang, IFNULL(n.SoKienThuc, n.SoKienTB) AS SoKien,
           IFNULL(n.SoCanThuc, n.GM) AS TrongLuong, n.DVTraHang AS NCC_update_tu_KH, g.DiaChiGiaoHang,
           g.NguoiNhanHang AS NguoiNhan_update_tu_KH, g.SoDienThoaiNguoiNhan AS SoDTNguoiNhan_update_tu_KH,
           DATE_FORMAT(n.NgayGioYeuCauTraHang, '%d/%m/%Y') AS NgayYeuCauTraHang, TIME_FORMAT(n.NgayGioYeuCauTraHang, '%H:%i') AS GioYeuCauTraHang,
           n.DVTraHang, g.REMARK AS GhiChuHangTra, n.ChuyenBayTT, DATE_FORMAT(n.NgayGioBayTT, '%d/%m/%Y') AS NgayBayTT,
           TIME_FORMAT(n.NgayGioBayTT, '%H:%i') AS GioBayTT, n.FWDS, n.TrangThai, n.GhiChuTB, g.SoBU, g.SoKien AS SoKienGiao,
           g.GW AS TrongLuong1, g.REMARK
    FROM HangNhap n LEFT JOIN HangNhap_GiaoHang g ON g.INVOICE = n.Invoice
    WHERE IFNULL(n.Invoice, '') <> ''
      AND ((iu = '0' AND DATE(n.NgayGioYeuCauTraHang) = CURDATE())
        OR (iu = '1' AND g.DaGiao = 1)
        OR (iu = '3' AND DATE(n.NgayGioYeuCauTraHang) BETWEEN DATE(tungay) AND DATE(denngay))
        OR (iu = '4' AND IFNULL(g.DaGiao, 0) = 0))
    ORDER BY n.NgayGioYeuCauTraHang, n.Id, g.ID;
END$$

-- Delivery plans: 0 invoices with no plan yet, 1 invoices not yet delivered, 2 a new plan,
-- 3 the invoice delivered, 4 its delivery time changed (and the place, receiver and BU where given),
-- 5 its plans, 6 its plans changed.
CREATE PROCEDURE Web_S_QuanLyHangNhapCapNhatGiaoHang(IN iu VARCHAR(10), IN ID VARCHAR(20), IN SoKien VARCHAR(20),
    IN INVOICE VARCHAR(100), IN NgayGioGiao VARCHAR(30), IN DiaChiGiaoHang VARCHAR(500), IN NguoiNhanHang VARCHAR(200),
    IN SoDienThoaiNguoiNhan VARCHAR(50), IN SoBU VARCHAR(50), IN REMARK VARCHAR(500), IN HienThi VARCHAR(10),
    IN NguoiTao VARCHAR(20), IN NgayTao VARCHAR(30), IN NguoiSua VARCHAR(20), IN NgaySua VARCHAR(30))
BEGIN
    CASE iu
    WHEN '0' THEN
        SELECT DISTINCT n.Invoice FROM HangNhap n
        WHERE IFNULL(n.Invoice, '') <> '' AND NOT EXISTS (SELECT 1 FROM HangNhap_GiaoHang g WHERE g.INVOICE = n.Invoice) ORDER BY n.Invoice;
    WHEN '1' THEN
        SELECT DISTINCT n.Invoice FROM HangNhap n
        WHERE IFNULL(n.Invoice, '') <> '' AND NOT EXISTS (SELECT 1 FROM HangNhap_GiaoHang g WHERE g.INVOICE = n.Invoice AND g.DaGiao = 1) ORDER BY n.Invoice;
    WHEN '2' THEN
        INSERT INTO HangNhap_GiaoHang (INVOICE, SoKien, NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK, NguoiTao, NgayTao)
        VALUES (INVOICE, NULLIF(SoKien, ''), NgayGioGiao, DiaChiGiaoHang, NguoiNhanHang, SoDienThoaiNguoiNhan, SoBU, REMARK, NguoiTao, NOW());
    WHEN '3' THEN
        UPDATE HangNhap_GiaoHang g SET g.DaGiao = 1, g.NguoiSua = NguoiTao, g.NgaySua = NOW() WHERE g.INVOICE = INVOICE;
    WHEN '4' THEN
        UPDATE HangNhap_GiaoHang g SET g.NgayGioGiao = NgayGioGiao,
               g.DiaChiGiaoHang = IFNULL(NULLIF(DiaChiGiaoHang, ''), g.DiaChiGiaoHang), g.NguoiNhanHang = IFNULL(NULLIF(NguoiNhanHang, ''), g.NguoiNhanHang),
               g.SoDienThoaiNguoiNhan = IFNULL(NULLIF(SoDienThoaiNguoiNhan, ''), g.SoDienThoaiNguoiNhan), g.SoBU = IFNULL(NULLIF(SoBU, ''), g.SoBU),
               g.NguoiSua = NguoiTao, g.NgaySua = NOW()
        WHERE g.INVOICE = INVOICE;
    WHEN '5' THEN
        SELECT g.NgayGioGiao, g.DiaChiGiaoHang, g.NguoiNhanHang, g.SoDienThoaiNguoiNhan, g.SoBU FROM HangNhap_GiaoHang g WHERE g.INVOICE = INVOICE ORDER BY g.ID;
    WHEN '6' THEN
        UPDATE HangNhap_GiaoHang g SET g.SoKien = NULLIF(SoKien, ''), g.NgayGioGiao = NgayGioGiao, g.DiaChiGiaoHang = DiaChiGiaoHang,
               g.NguoiNhanHang = NguoiNhanHang, g.SoDienThoaiNguoiNhan = SoDienThoaiNguoiNhan, g.SoBU = SoBU, g.REMARK = REMARK,
               g.NguoiSua = NguoiTao, g.NgaySua = NOW()
        WHERE g.INVOICE = INVOICE;
    ELSE BEGIN END;
    END CASE;
END$$

-- Customs supervision: the HAWB cleared between tungay and denngay, with their forwarder.
CREATE PROCEDURE Web_s_baocaohqgs(IN iu VARCHAR(10), IN tungay VARCHAR(30), IN denngay VARCHAR(30))
BEGIN
    SELECT n.FWDS AS FWDs, n.HAWB FROM HangNhap n
    WHERE DATE(n.NgayGioXuat) BETWEEN DATE(tungay) AND DATE(denngay) ORDER BY n.FWDS, n.HAWB;
END$$

-- Stock counts of the import warehouse: iu 1 who counted last.
CREATE PROCEDURE APP_IMPORT_KiemTon(IN iu VARCHAR(10), IN MAWB VARCHAR(20), IN HAWB VARCHAR(50), IN SoKien VARCHAR(20))
BEGIN
    SELECT k.Checker, k.NgayKiem FROM HangNhap_KiemTon k ORDER BY k.NgayKiem DESC, k.Id DESC LIMIT 1;
END$$

-- Irregularity reports: iu 0 saves the one of a MAWB and HAWB, 1 reads it (a row of nulls when none).
CREATE PROCEDURE Web_S_HN_BienBanBatThuong(IN iu VARCHAR(10), IN Mawb VARCHAR(20), IN Hawb VARCHAR(50), IN SoKien VARCHAR(20),
    IN MSCA VARCHAR(20), IN Crushed VARCHAR(20), IN Wet VARCHAR(20), IN FDCA VARCHAR(20), IN Torn VARCHAR(20),
    IN Broken VARCHAR(20), IN OVCD VARCHAR(20), IN Others VARCHAR(200), IN Withoutlabel VARCHAR(20), IN GhiChu VARCHAR(500),
    IN NgayTaoSua VARCHAR(30), IN NguoiTaoSua VARCHAR(20), IN TrangThai VARCHAR(20))
BEGIN
    IF iu = '0' THEN
        INSERT INTO HangNhap_BatThuong (Mawb, Hawb, SoKien, MSCA, Crushed, Wet, FDCA, Torn, Broken, OVCD, Others, Withoutlabel, GhiChu, NgayTaoSua, NguoiTaoSua, TrangThai)
        VALUES (Mawb, Hawb, SoKien, MSCA, Crushed, Wet, FDCA, Torn, Broken, OVCD, Others, Withoutlabel, GhiChu, NOW(), NguoiTaoSua, TrangThai)
        ON DUPLICATE KEY UPDATE SoKien = VALUES(SoKien), MSCA = VALUES(MSCA), Crushed = VALUES(Crushed), Wet = VALUES(Wet),
            FDCA = VALUES(FDCA), Torn = VALUES(Torn), Broken = VALUES(Broken), OVCD = VALUES(OVCD), Others = VALUES(Others),
            Withoutlabel = VALUES(Withoutlabel), GhiChu = VALUES(GhiChu), NgayTaoSua = NOW(), NguoiTaoSua = VALUES(NguoiTaoSua),
            TrangThai = VALUES(TrangThai);
    ELSE
        SELECT b.MSCA, b.Crushed, b.Wet, b.FDCA, b.Torn, b.Broken, b.OVCD, b.Others, b.Withoutlabel, b.GhiChu, b.TrangThai
        FROM (SELECT 1 AS one) d LEFT JOIN HangNhap_BatThuong b ON b.Mawb = Mawb AND b.Hawb = Hawb;
    END IF;
END$$

DELIMITER ;

DELIMITER $$

-- The import board of one customer (FWD): 0 arrival notice, 1 delivery plan, 2 trucking,
-- 3 in the warehouse, 4 customs cleared, 5 delivering, 6 complete, 7 the customer, 8 loading on truck.
CREATE PROCEDURE Web_s_quanlyhangnhap_khachhang(IN iu VARCHAR(10), IN FWD VARCHAR(50))
BEGIN
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 0 ORDER BY v.NgayGioNhanTB, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 1 ORDER BY v.NgayGioYeuCauTraHang, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 4 ORDER BY v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 5 ORDER BY v.NgayGioXeVe, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 6 ORDER BY v.NgayGioXuat, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 7 ORDER BY v.NgayGioGiao, v.Id;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 8 ORDER BY v.NgayGioGiaoXong DESC, v.Id;
    SELECT DISTINCT n.FWDS AS fwd FROM HangNhap n WHERE n.FWDS = FWD;
    SELECT v.* FROM vHangNhap v WHERE v.FWDS = FWD AND v.TrangThai = 3 ORDER BY v.Id;
END$$

DELIMITER ;

DELIMITER $$

-- Pieces in stock without a location: how many (Vitri), then which, with their arrival (DNNCHECK
-- reads the second set).
CREATE PROCEDURE WebDemViTriSai()
BEGIN
    SELECT IFNULL(SUM(h.SoKien), 0) AS Vitri FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') = '';
    SELECT h.SoDNN AS DNN, h.ViTri, h.SoKien AS KienSo, h.FWD, DATE_FORMAT(h.NgayNhap, '%d/%m/%Y') AS NgayNhap, h.GioNhap
    FROM KhoHang h WHERE h.NgayXuat IS NULL AND IFNULL(h.ViTri, '') = '' ORDER BY h.ID;
END$$

DELIMITER ;
