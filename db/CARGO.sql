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
-- Mailing lists; group_ 'BanGiaoCa' is the shift hand-over report's.
CREATE TABLE IF NOT EXISTS EmailList (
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

CREATE TABLE IF NOT EXISTS Airlines (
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
    -- 10: who gets the shift hand-over report.
    SELECT e.email, e.email_name, e.type_ FROM EmailList e WHERE iu = '10' AND e.active = '1' AND e.group_ = 'BanGiaoCa';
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

-- Import cargo and customs
-- CanDim: the pieces received into the warehouse, one row per piece (KienSo), under their DNN
-- (the same table as the Export cargo block's; created by whichever block comes first).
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
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS Model VARCHAR(100);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS PO VARCHAR(100);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS BKSXeNhap VARCHAR(20);
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS NgayCanXong DATE;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS GioCanXong TIME;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS NgayLamSLI DATE;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS GioLamSLI TIME;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS DuyetSLI BIT(1) NOT NULL DEFAULT 0;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS NgayXuat DATE;
ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS GioXuat TIME;

-- HangNhap: one import HAWB, from the arrival notice (TB) through the warehouse (XeVe: the truck
-- bringing it in) to its delivery out (NgayXuat).
CREATE TABLE IF NOT EXISTS HangNhap (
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
CREATE TABLE IF NOT EXISTS WebKHVC (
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
CREATE TABLE IF NOT EXISTS WebKSHSC (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    DNN VARCHAR(50) NOT NULL,
    KienSo VARCHAR(20) NOT NULL,
    NgayGio VARCHAR(50),
    NgayTao DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- WebNgayGioToKhai: the customs declaration date and time of a DNN (NhapGTK).
CREATE TABLE IF NOT EXISTS WebNgayGioToKhai (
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

-- Reports (tungay, denngay: yyyy/MM/dd). Export: 1 supervision list, 2 weight by forwarder and
-- destination per day, 18 the forwarders. Customs, of the import warehouse: 12 out, 13 in,
-- 14 in stock at denngay; 19 declarations received in the range and what they hold in
-- the warehouse; 20 what stays in the warehouse.
CREATE OR REPLACE PROCEDURE WebBaoCao(IN baocao VARCHAR(30), IN tungay VARCHAR(30), IN denngay VARCHAR(30), IN FWD VARCHAR(50))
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
    ELSE BEGIN END;
    END CASE;
END$$

-- DNN look-up (listdnn: DNN separated by commas): iu 1 one row per piece, else one row per DNN.
CREATE PROCEDURE Webtruyvandnn(IN iu VARCHAR(10), IN listdnn VARCHAR(4000))
BEGIN
    SELECT MIN(c.SoMaWB) AS SoMAWB, c.SoDNN, DATE_FORMAT(MIN(c.NgayNhap), '%d/%m/%Y') AS NgayNhap, TIME_FORMAT(MIN(c.GioNhap), '%H:%i') AS GioNhap,
           DATE_FORMAT(MAX(c.NgayXuat), '%d/%m/%Y') AS NgayXuat, TIME_FORMAT(MAX(c.GioXuat), '%H:%i') AS GioXuat,
           SUM(c.SoKien) AS SoKien, SUM(c.TrongLuong) AS TrongLuong,
           DATE_FORMAT(MAX(c.NgayLamSLI), '%d/%m/%Y') AS NgayLamSLI, TIME_FORMAT(MAX(c.GioLamSLI), '%H:%i') AS GioLamSLI,
           DATE_FORMAT(MAX(c.NgayCanXong), '%d/%m/%Y') AS NgayCanXong, TIME_FORMAT(MAX(c.GioCanXong), '%H:%i') AS GioCanXong,
           MIN(c.FWD) AS FWD, MIN(c.PO) AS PO, GROUP_CONCAT(DISTINCT c.ViTri ORDER BY c.ViTri SEPARATOR ', ') AS ViTri,
           GROUP_CONCAT(c.KichThuoc ORDER BY c.KienSo SEPARATOR ', ') AS KichThuoc,
           GROUP_CONCAT(c.KienSo ORDER BY c.KienSo SEPARATOR ', ') AS Kien, MIN(c.GhiChuDNN) AS GhiChuDNN
    FROM CanDim c
    WHERE FIND_IN_SET(c.SoDNN, REPLACE(REPLACE(listdnn, ' ', ''), '\n', ',')) > 0
    GROUP BY c.SoDNN, IF(iu = '1', c.Id, 0)
    ORDER BY c.SoDNN, MIN(c.KienSo);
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
           CONCAT(TIMESTAMPDIFF(MINUTE, MIN(TIMESTAMP(c.NgayNhap, c.GioNhap)), NOW()) DIV 60, ':',
                  TIMESTAMPDIFF(MINUTE, MIN(TIMESTAMP(c.NgayNhap, c.GioNhap)), NOW()) MOD 60) AS ThoiGianCho
    FROM CanDim c
    WHERE IFNULL(c.SoDNN, '') <> '' AND c.NgayNhap IS NOT NULL
      AND NOT EXISTS (SELECT 1 FROM WebNgayGioToKhai t WHERE t.DNN = c.SoDNN)
    GROUP BY c.SoDNN ORDER BY MIN(TIMESTAMP(c.NgayNhap, c.GioNhap));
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

DELIMITER ;

ALTER TABLE CanDim ADD COLUMN IF NOT EXISTS WNC VARCHAR(10);

DELIMITER $$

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

-- (the Export cargo block's table, which the agents' pages read; created by whichever block comes first)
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

-- Delivery plans of import invoices (QuanLyHangNhap): one row per delivery of an invoice.
CREATE TABLE IF NOT EXISTS HangNhap_GiaoHang (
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
    NgaySua DATETIME
);

-- Messages (XML) sent to customs about an import HAWB.
CREATE TABLE IF NOT EXISTS HangNhap_DienXML (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    TieuDe VARCHAR(200),
    NgayCapNhat DATETIME,
    Loai VARCHAR(50),
    DaGui TINYINT NOT NULL DEFAULT 0
);

-- Stock counts of the import warehouse, piece by piece, with who counted.
CREATE TABLE IF NOT EXISTS HangNhap_KiemTon (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    MAWB VARCHAR(20),
    HAWB VARCHAR(50),
    SoKien INT,
    Checker VARCHAR(100),
    NgayKiem DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Reports of damaged or irregular import pieces (one per MAWB and HAWB).
CREATE TABLE IF NOT EXISTS HangNhap_BatThuong (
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
           TIME_FORMAT(n.NgayGioBayTT, '%H:%i') AS GioBayTT, n.FWDS, n.TrangThai, n.GhiChuTB, g.SoBU, g.SoKien AS SoKienGiao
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
