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

-- Billing, payments and invoices
-- ThanhToan (its first two columns are in the files block above): one billing record of a customer
-- or partner (makh = ThanhToan_KHDT.id) for a month: its output, value, statement, invoice,
-- delivery and payment steps. ThanhToan/ThanhToan.aspx lists, adds, changes and deletes them;
-- ERP.aspx exports one to the ERP as XML.
ALTER TABLE ThanhToan ADD COLUMN IF NOT EXISTS makh INT,
    ADD COLUMN IF NOT EXISTS loaihinh VARCHAR(20), ADD COLUMN IF NOT EXISTS thang INT, ADD COLUMN IF NOT EXISTS nam INT,
    ADD COLUMN IF NOT EXISTS ky VARCHAR(20), ADD COLUMN IF NOT EXISTS ngay_bd_ky DATETIME, ADD COLUMN IF NOT EXISTS ngay_kt_ky DATETIME,
    ADD COLUMN IF NOT EXISTS sanluong DECIMAL(18,2), ADD COLUMN IF NOT EXISTS giatri DECIMAL(18,2), ADD COLUMN IF NOT EXISTS giatrisauthue DECIMAL(18,2),
    ADD COLUMN IF NOT EXISTS ngaygio_gui_bangke DATETIME, ADD COLUMN IF NOT EXISTS nguoi_gui_bangke VARCHAR(100),
    ADD COLUMN IF NOT EXISTS ngaygio_xacnhan_bangke DATETIME, ADD COLUMN IF NOT EXISTS nguoi_xacnhan_bangke VARCHAR(100),
    ADD COLUMN IF NOT EXISTS ngay_chuyen_sl_ketoan DATETIME, ADD COLUMN IF NOT EXISTS nguoi_chuyen_sl_ketoan VARCHAR(100),
    ADD COLUMN IF NOT EXISTS sohoadon VARCHAR(50), ADD COLUMN IF NOT EXISTS ngay_phathanh DATETIME, ADD COLUMN IF NOT EXISTS nguoi_phathanh VARCHAR(100),
    ADD COLUMN IF NOT EXISTS ngay_chuyenphat DATETIME, ADD COLUMN IF NOT EXISTS nguoi_chuyenphat VARCHAR(100),
    ADD COLUMN IF NOT EXISTS ngay_thanhtoan DATETIME, ADD COLUMN IF NOT EXISTS nguoi_thanhtoan VARCHAR(100),
    ADD COLUMN IF NOT EXISTS ghichu VARCHAR(1000), ADD COLUMN IF NOT EXISTS loai_thanhtoan VARCHAR(10),
    ADD COLUMN IF NOT EXISTS hienthi INT NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS hoanthanh INT NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS danhanhdgoc_ngaygio DATETIME, ADD COLUMN IF NOT EXISTS danhanhdgoc_sohd VARCHAR(50),
    ADD COLUMN IF NOT EXISTS danhanhdgoc_loaithanhtoan VARCHAR(50), ADD COLUMN IF NOT EXISTS danhanhdgoc_nguoinhan VARCHAR(100),
    ADD COLUMN IF NOT EXISTS danhanhdgoc_nguoichitra VARCHAR(100), ADD COLUMN IF NOT EXISTS dachuyenhdketoan_ngaygio DATETIME,
    ADD COLUMN IF NOT EXISTS dachuyenhdketoan_nguoichuyen VARCHAR(100), ADD COLUMN IF NOT EXISTS soso VARCHAR(50),
    ADD COLUMN IF NOT EXISTS ChiHo VARCHAR(50), ADD COLUMN IF NOT EXISTS nguoitao VARCHAR(20), ADD COLUMN IF NOT EXISTS ngaytao DATETIME,
    ADD COLUMN IF NOT EXISTS nguoisua VARCHAR(20), ADD COLUMN IF NOT EXISTS ngaysua DATETIME;

-- Customers (Loai 'KH') and partners (Loai 'DT') of the billing records.
CREATE TABLE IF NOT EXISTS ThanhToan_KHDT (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Ten VARCHAR(100) NOT NULL,
    Loai VARCHAR(10),
    TenDayDu VARCHAR(300),
    SDT VARCHAR(50),
    DiaChi VARCHAR(500)
);

-- Advance payments (chi hộ) made for a customer to a supplier (NCU = ThanhToan_ChiHo_NCC.NCC), with
-- the supplier's invoice, the customer's invoice and the approval; files under ChiHo/<Id>/.
CREATE TABLE IF NOT EXISTS ThanhToan_ChiHo (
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
CREATE TABLE IF NOT EXISTS ThanhToan_ChiHo_KhachHang (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(100) NOT NULL,
    LoaiHinh VARCHAR(20),
    HienThi INT NOT NULL DEFAULT 1
);

-- Suppliers paid in advance: bank account, payee, invoice symbols; Bin is the bank's BIN.
CREATE TABLE IF NOT EXISTS ThanhToan_ChiHo_NCC (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    NCC VARCHAR(50) NOT NULL, TenCty VARCHAR(300), SoTK VARCHAR(50), NganHang VARCHAR(200),
    NguoiHuongThu VARCHAR(200), KiHieuHoaDon1 VARCHAR(50), KiHieuHoaDon2 VARCHAR(50), Bin VARCHAR(20) NOT NULL DEFAULT '',
    HienThi INT NOT NULL DEFAULT 1, NguoiTaoSua VARCHAR(20), NgayTaoSua DATETIME
);

-- Export HAWBs of a MAWB with flight, SLI (the shipper's letter) time, weight and factory: the
-- customers' monthly statements (BaoCaoOther.aspx) and the ERP export read them.
CREATE TABLE IF NOT EXISTS HangXuat_HAWB (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    SoMaWB VARCHAR(20), SoHAWB VARCHAR(50), ChuyenBay VARCHAR(20), NgayBayBK DATE, GioBayBK TIME,
    SoKien INT NOT NULL DEFAULT 0, TrongLuong DECIMAL(12,2) NOT NULL DEFAULT 0, NgayLamSLI DATE, GioLamSLI TIME,
    SoDNN VARCHAR(50), MaPV VARCHAR(50), Warehouse_EXP VARCHAR(20), FWD VARCHAR(50), Factory VARCHAR(100), GhiChu VARCHAR(500)
);

-- Container trucking of a customer's shipments (the RALRIDEX statement).
CREATE TABLE IF NOT EXISTS VanChuyen_Container (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    KhachHang VARCHAR(50), MAWB VARCHAR(20), HAWB VARCHAR(50), SoToKhai VARCHAR(50), SoKien INT, DichVu VARCHAR(100),
    GhiChu VARCHAR(500), NgayGioContDenNhaMay DATETIME, BienKiemSoat VARCHAR(20), NhaCungCapVanTai VARCHAR(200), Tuyen VARCHAR(200)
);

-- Pallets of a delivery note (invoice) with their weight, size (L x W x H cm) and weighing time.
CREATE TABLE IF NOT EXISTS DNN_Pallet (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    invoice_no VARCHAR(50) NOT NULL, model VARCHAR(100), pallet_id VARCHAR(50), gw INT NOT NULL DEFAULT 0,
    dim VARCHAR(50), NgayTao DATETIME, fwd VARCHAR(50), NgayGioCanXong DATETIME
);

-- HAWBs of a PO with their load and delivery code.
CREATE TABLE IF NOT EXISTS PO_HAWB (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    PO VARCHAR(50) NOT NULL, HAWB VARCHAR(50), TaiTrong VARCHAR(50), MaGiaoHang VARCHAR(50)
);

-- The export MAWBs and their stage (the same table as the export cargo block that comes with the
-- export pages; whichever block runs first makes it).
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

-- iu 2: the pallets of the delivery notes (invoices) in a list (one a line, sent as <**>).
CREATE PROCEDURE WebTruyVanDNN(IN listdnn TEXT, IN iu VARCHAR(10))
BEGIN
    IF iu = '2' THEN
        SELECT d.invoice_no, d.model, d.pallet_id, d.gw, d.dim, DATE_FORMAT(d.NgayTao, '%d/%m/%Y') AS datecreate,
            DATE_FORMAT(d.NgayTao, '%H:%i') AS timecreate, d.fwd, DATE_FORMAT(d.NgayGioCanXong, '%d/%m/%Y') AS NgayCanXong,
            DATE_FORMAT(d.NgayGioCanXong, '%H:%i') AS GioCanXong
        FROM DNN_Pallet d WHERE FIND_IN_SET(d.invoice_no, REPLACE(listdnn, '<**>', ',')) > 0 ORDER BY d.invoice_no, d.Id;
    END IF;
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

-- TracuuCongno_B.aspx reads and closes the Draberex (Pantos) MAWBs: the same table and procedure as the
-- warehouse block has, made only IF NOT EXISTS (whichever block runs first makes them).
CREATE TABLE IF NOT EXISTS Draberex_Input (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MODELNO VARCHAR(100), CIPL VARCHAR(100), PALLET VARCHAR(100), MAWB VARCHAR(50), HAWB VARCHAR(50),
    HAWBDES VARCHAR(20), FLIGHTNO VARCHAR(20), FLIGHTDATE VARCHAR(20), FLIGHTTIME VARCHAR(20), FLIGHTDES VARCHAR(20),
    VISIBLE TINYINT NOT NULL DEFAULT 1, USERINPUT VARCHAR(50), TIMEINPUT DATETIME, REMARK VARCHAR(500)
);

DELIMITER $$

CREATE PROCEDURE IF NOT EXISTS Web_S_Draberex_Input(IN iu VARCHAR(10), IN id VARCHAR(20), IN modelno VARCHAR(100),
    IN cipl VARCHAR(100), IN pallet VARCHAR(100), IN mawb VARCHAR(50), IN hawb VARCHAR(50), IN hawbdes VARCHAR(20),
    IN flightno VARCHAR(20), IN flightdate VARCHAR(20), IN flighttime VARCHAR(20), IN flightdes VARCHAR(20),
    IN visible VARCHAR(10), IN userinput VARCHAR(50), IN timeinput VARCHAR(50), IN remark VARCHAR(500))
BEGIN
    IF iu = '0' THEN
        SELECT d.MAWB, COUNT(*) AS PCS, NULL AS GW, MAX(d.FLIGHTNO) AS FLIGHTNO, MAX(d.FLIGHTDATE) AS FLIGHTDATE,
               MAX(d.FLIGHTTIME) AS FLIGHTTIME, NULL AS CUTOT, NULL AS CUTE, NULL AS FWD, NULL AS WAREHOUSE,
               MAX(d.FLIGHTDES) AS DEST, MAX(d.REMARK) AS REMARK
        FROM Draberex_Input d WHERE d.VISIBLE = 1 GROUP BY d.MAWB ORDER BY d.MAWB;
        SELECT d.ID, d.MAWB, d.MODELNO, d.CIPL, d.HAWB, d.PALLET, NULL AS PALLETID, NULL AS GW, NULL AS KICHTHUOC,
               NULL AS NGAYNHAP, NULL AS GIONHAP
        FROM Draberex_Input d WHERE d.VISIBLE = 1 ORDER BY d.MAWB, d.ID;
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

DELIMITER ;
