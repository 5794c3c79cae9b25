-- Inventory/billing part (MVC): tables, stored procedures and seed data, written for MariaDB.
-- The SQL Server stand-in hands the part's T-SQL and procedure calls on to this database.
-- Id columns follow the code: some tables key on sysid, some on sys_id (a few have both names).
SET SESSION sql_mode = '';

CREATE TABLE MASTER_COMPANY (sys_id INT AUTO_INCREMENT PRIMARY KEY, company_name VARCHAR(200), type VARCHAR(50) DEFAULT 'Main',
  gst_no VARCHAR(50), panno VARCHAR(50), address1 VARCHAR(200), address2 VARCHAR(200), pincode VARCHAR(20), city VARCHAR(50),
  state VARCHAR(50), telephoneno VARCHAR(50), mobileno VARCHAR(50), email VARCHAR(100), bankname VARCHAR(100), branchname VARCHAR(100),
  accountholdername VARCHAR(100), accountnumber VARCHAR(50), ifscecode VARCHAR(50), isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_CITY (sys_id INT AUTO_INCREMENT PRIMARY KEY, city_name VARCHAR(100), isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_STATE (sys_id INT AUTO_INCREMENT PRIMARY KEY, state_name VARCHAR(100), isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_SETTINGS (sys_id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(100), type VARCHAR(20), isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_USER (sys_id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(100), email VARCHAR(100), mobile VARCHAR(50),
  usertype INT, logname VARCHAR(100), pwd VARCHAR(100), company_sysid INT, img VARCHAR(200), isdeleted INT DEFAULT 0);
CREATE TABLE Role_Rights (sys_id INT AUTO_INCREMENT PRIMARY KEY, Role_SysId INT, PageName VARCHAR(100), Controler_Name VARCHAR(100),
  ActionName VARCHAR(100), isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_CATEGORY (sys_id INT AUTO_INCREMENT PRIMARY KEY, category VARCHAR(100), description VARCHAR(200), company_sysid INT,
  createdby INT, isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_PRODUCT (sys_id INT AUTO_INCREMENT PRIMARY KEY, partnumber VARCHAR(100), partdescription VARCHAR(200),
  part_category INT, binlocation VARCHAR(100), stock INT DEFAULT 0, company_sysid INT, product_name VARCHAR(100),
  description VARCHAR(200), role_sysid INT, createdby INT, isdeleted INT DEFAULT 0);
CREATE TABLE SUB_BRANCH_BINLOCATION (sys_id INT AUTO_INCREMENT PRIMARY KEY, partnumber VARCHAR(100), branch_sysid INT,
  binlocation VARCHAR(100), isdeleted INT DEFAULT 0);
CREATE TABLE MASTER_SPARE (sysid INT AUTO_INCREMENT PRIMARY KEY, sparename VARCHAR(100), description VARCHAR(200),
  purchaseprice DECIMAL(18,2) DEFAULT 0, salesprice DECIMAL(18,2) DEFAULT 0, openingstock INT DEFAULT 0, stockinhand INT DEFAULT 0,
  taxid INT, taxname VARCHAR(50), hsncode VARCHAR(50), company_sysid INT, createdby INT, created_date DATETIME, updatedby INT,
  updated_date DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE MasterCustomer (sysid INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(100), mobile VARCHAR(50), companyname VARCHAR(100),
  email VARCHAR(100), gstin VARCHAR(50), panno VARCHAR(50), type VARCHAR(20), description VARCHAR(200), state VARCHAR(50),
  statecode VARCHAR(10), address VARCHAR(200), createdby INT, company_sysid INT, isdeleted INT DEFAULT 0);
CREATE TABLE MasterExpanse (sysid INT AUTO_INCREMENT PRIMARY KEY, expansename VARCHAR(100), description VARCHAR(200),
  company_sysid INT, createdby INT, isdeleted INT DEFAULT 0);
CREATE TABLE Expenseentry (sysid INT AUTO_INCREMENT PRIMARY KEY, entrydate DATE, description VARCHAR(200), total DECIMAL(18,2) DEFAULT 0,
  companysysid INT, createdby INT, createddate DATETIME, updatedby INT, updateddate DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE ExpenseDetails (sysid INT AUTO_INCREMENT PRIMARY KEY, entrysysid INT, expenseid INT, expensedesc VARCHAR(200),
  paymode VARCHAR(50), refrense VARCHAR(100), amount DECIMAL(18,2) DEFAULT 0, isdeleted INT DEFAULT 0);
CREATE TABLE PRODUCTMAP_ENTRY (sysid INT AUTO_INCREMENT PRIMARY KEY, productname VARCHAR(100), hsn VARCHAR(50), description VARCHAR(200),
  company_sysid INT, createdby INT, created_date DATETIME, updatedby INT, updated_date DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE PRODUCTMAP_DETAILS (sysid INT AUTO_INCREMENT PRIMARY KEY, entry_sysid INT, spare_sysid INT, sparename VARCHAR(100),
  hsncode VARCHAR(50), qty INT DEFAULT 0, isdeleted INT DEFAULT 0);
CREATE TABLE BILL_ENTRY (sysid INT AUTO_INCREMENT PRIMARY KEY, invoiceno VARCHAR(50), taxtype VARCHAR(20), entrydate DATE,
  customersysid INT, total DECIMAL(18,2) DEFAULT 0, description VARCHAR(200), company_sysid INT, createdby INT, created_date DATETIME,
  modifiedby INT, modified_date DATETIME, roundoff DECIMAL(18,2) DEFAULT 0, roundoff_type VARCHAR(10), isdeleted INT DEFAULT 0);
CREATE TABLE BILL_DETAIL (sys_id INT AUTO_INCREMENT PRIMARY KEY, entry_sysid INT, type VARCHAR(20), spare_sysid INT, sparename VARCHAR(100),
  salesprice DECIMAL(18,2) DEFAULT 0, qty INT DEFAULT 0, amount DECIMAL(18,2) DEFAULT 0, hsncode VARCHAR(50), taxid INT,
  taxamount DECIMAL(18,2) DEFAULT 0, taxname VARCHAR(50), isdeleted INT DEFAULT 0);
CREATE TABLE BILL_PAYMENTS (sysid INT AUTO_INCREMENT PRIMARY KEY, billno VARCHAR(50), type VARCHAR(20), typeid INT, mode VARCHAR(20),
  description VARCHAR(200), trans_id INT, trans_no VARCHAR(50), amount DECIMAL(18,2) DEFAULT 0, createdby INT, created_date DATETIME,
  updatedby INT, updated_date DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE SALES_ENTRY (sys_id INT AUTO_INCREMENT PRIMARY KEY, sysid INT AS (sys_id) VIRTUAL, invoiceno VARCHAR(50), entrydate DATE,
  customersysid INT, total DECIMAL(18,2) DEFAULT 0, description VARCHAR(200), company_sysid INT, createdby INT, created_date DATETIME,
  modifiedby INT, modified_date DATETIME, roundoff DECIMAL(18,2) DEFAULT 0, roundoff_type VARCHAR(10), isdeleted INT DEFAULT 0);
CREATE TABLE SALES_DETAIL (sys_id INT AUTO_INCREMENT PRIMARY KEY, sysid INT AS (sys_id) VIRTUAL, entry_sysid INT, type VARCHAR(20),
  spare_sysid INT, sparename VARCHAR(100), partnumber VARCHAR(100), sales_qty INT DEFAULT 0, salesprice DECIMAL(18,2) DEFAULT 0,
  qty INT DEFAULT 0, amount DECIMAL(18,2) DEFAULT 0, hsncode VARCHAR(50), createdby INT, created_date DATETIME, isdeleted INT DEFAULT 0);
-- PURCHASE_ENTRY holds the columns of both purchase forms (Bll_Stock and the older Bll_Purchase).
CREATE TABLE PURCHASE_ENTRY (sys_id INT AUTO_INCREMENT PRIMARY KEY, purchaseno VARCHAR(50), entry_date DATE, supplier_sysid INT,
  description VARCHAR(200), company_sysid INT, created_by INT, created_date DATETIME, modified_by INT, modified_date DATETIME,
  taxtype VARCHAR(20), roundoff DECIMAL(18,2) DEFAULT 0, roundoff_type VARCHAR(10), total DECIMAL(18,2) DEFAULT 0,
  name VARCHAR(100), mobile VARCHAR(50), address VARCHAR(200), isdeleted INT DEFAULT 0);
CREATE TABLE PURCHASE_DETAIL (sys_id INT AUTO_INCREMENT PRIMARY KEY, entry_sysid INT, spare_sysid INT, sparename VARCHAR(100),
  partnumber VARCHAR(100), purchaseprice DECIMAL(18,2) DEFAULT 0, taxamount DECIMAL(18,2) DEFAULT 0, taxname VARCHAR(50),
  hsncode VARCHAR(50), taxid INT, qty INT DEFAULT 0, createdby INT, created_date DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE PURCHASE_DETAILS (sys_id INT AUTO_INCREMENT PRIMARY KEY, purchase_id INT, product_name VARCHAR(100), qty INT DEFAULT 0,
  rate DECIMAL(18,2) DEFAULT 0, total DECIMAL(18,2) DEFAULT 0, isdeleted INT DEFAULT 0);
CREATE TABLE PAYMENTS (sysid INT AUTO_INCREMENT PRIMARY KEY, billno VARCHAR(50), billdate DATE, type VARCHAR(20), typeid INT,
  mode VARCHAR(20), description VARCHAR(200), paidamount DECIMAL(18,2) DEFAULT 0, trans_id INT, trans_no VARCHAR(50), trans_date DATE,
  amount DECIMAL(18,2) DEFAULT 0, balance DECIMAL(18,2) DEFAULT 0, trans_total DECIMAL(18,2) DEFAULT 0, companysysid INT, createdby INT,
  created_date DATETIME, updatedby INT, updated_date DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE STOCKTRANSFER_ENTRY (sys_id INT AUTO_INCREMENT PRIMARY KEY, entry_date DATETIME, entrydate DATETIME, description VARCHAR(200),
  transfer_status VARCHAR(10), to_company_sysid INT, company_sysid INT, created_by INT, created_date DATETIME, isdeleted INT DEFAULT 0);
CREATE TABLE STOCKTRANSFER_DETAIL (sys_id INT AUTO_INCREMENT PRIMARY KEY, entry_sysid INT, partnumber VARCHAR(100),
  partdescription VARCHAR(200), binlocation VARCHAR(100), qty INT DEFAULT 0, isdeleted INT DEFAULT 0);

-- Seed: one company, a user per role (passwords admin123 / staff123, stored as EncryptPassword gives them), settings, parts, parties.
INSERT INTO MASTER_COMPANY (company_name, gst_no, city, state, mobileno, email) VALUES ('Sample Motors', '33AAAAA0000A1Z5', '1', '1', '9000000001', 'office@example.com');
INSERT INTO MASTER_CITY (city_name) VALUES ('Chennai'), ('Madurai');
INSERT INTO MASTER_STATE (state_name) VALUES ('Tamil Nadu'), ('Kerala');
INSERT INTO MASTER_SETTINGS (sys_id, name, type) VALUES (1, 'Admin', 'user'), (2, 'Staff', 'user'), (3, 'GST 18%', 'tax'), (4, 'GST 12%', 'tax');
INSERT INTO MASTER_USER (name, mobile, usertype, logname, pwd, company_sysid, img) VALUES
  ('Administrator', '9000000002', 1, 'admin', '0192023a7bbd73250516f069df18b500', 1, '~/App_Files/Images/default.png'),
  ('Counter Staff', '9000000003', 2, 'staff', 'de9bf5643eabf80f4a56fda3bbb84483', 1, '~/App_Files/Images/default.png');
INSERT INTO Role_Rights (Role_SysId, PageName, Controler_Name, ActionName) VALUES
  (1, 'Company', 'Company', 'Index'), (1, 'Dashboard', 'Dashboard', 'Dashboard'), (1, 'Customer', 'Customer', 'Index'),
  (1, 'Expense Type', 'Expensemasster', 'Index'), (1, 'Expense', 'Expense', 'Expanse'), (1, 'Product Map', 'ProductMap', 'Entry'),
  (1, 'Spare Part', 'Sparepart', 'Sparepart'), (1, 'Bill', 'Bill', 'Index'), (1, 'Payment', 'Payment', 'PaymentIndex'),
  (1, 'Customer Balance', 'CustomerBalance', 'Index'), (1, 'Supplier Balance', 'SupplierBalance', 'Index'),
  (1, 'Sales Report', 'SalesReport', 'Index'), (1, 'Purchase Report', 'PurchaseReport', 'Index'), (1, 'Day Book', 'DayBookReport', 'Index'),
  (1, 'Spare Stock', 'Spare_Purchase_Sales', 'Index'), (1, 'Spare Sales', 'Sparesale', 'Index'), (1, 'Stock Report', 'StockReport', 'StockReport'),
  (1, 'Barcode', 'Barcode', 'GenarateBarcode'),
  (2, 'Bill', 'Bill', 'Index'), (2, 'Customer', 'Customer', 'Index'), (2, 'Payment', 'Payment', 'PaymentIndex');
INSERT INTO MASTER_CATEGORY (category, company_sysid) VALUES ('Engine', 1), ('Brake', 1);
INSERT INTO MASTER_PRODUCT (partnumber, partdescription, part_category, binlocation, stock, company_sysid) VALUES
  ('PN-1001', 'Oil filter', 1, 'A1', 25, 1), ('PN-2001', 'Brake pad', 2, 'B4', 4, 1);
INSERT INTO SUB_BRANCH_BINLOCATION (partnumber, branch_sysid, binlocation) VALUES ('PN-1001', 1, 'A1'), ('PN-2001', 1, 'B4');
INSERT INTO MASTER_SPARE (sparename, description, purchaseprice, salesprice, openingstock, stockinhand, taxid, taxname, hsncode, company_sysid) VALUES
  ('Oil filter', 'Engine oil filter', 80, 120, 20, 0, 3, 'GST 18%', '8421', 1),
  ('Brake pad', 'Front brake pad', 300, 450, 5, 0, 3, 'GST 18%', '8708', 1);
INSERT INTO MasterCustomer (Name, mobile, companyname, type, state, statecode, address, company_sysid) VALUES
  ('Ravi Kumar', '9800000001', 'Ravi Garage', 'Customer', 'Tamil Nadu', '33', 'Chennai', 1),
  ('Anitha', '9800000002', '', 'Customer', 'Tamil Nadu', '33', 'Madurai', 1),
  ('Parts Depot', '9800000003', 'Parts Depot Ltd', 'Supplier', 'Kerala', '32', 'Kochi', 1);
INSERT INTO MasterExpanse (expansename, description, company_sysid) VALUES ('Rent', 'Shop rent', 1), ('Power', 'Electricity', 1);
INSERT INTO PURCHASE_ENTRY (purchaseno, entry_date, supplier_sysid, company_sysid, total) VALUES ('PUR1', '2024-01-10', 3, 1, 2000);
INSERT INTO PURCHASE_DETAIL (entry_sysid, spare_sysid, sparename, purchaseprice, hsncode, qty) VALUES (1, 1, 'Oil filter', 80, '8421', 25);

DELIMITER //
-- 1 when d lies in [f, t]; an empty bound is open.
CREATE FUNCTION in_range(d DATE, f VARCHAR(30), t VARCHAR(30)) RETURNS INT DETERMINISTIC
  RETURN (IFNULL(f, '') = '' OR d >= f) AND (IFNULL(t, '') = '' OR d <= t)//

-- Paged lists (data tables): page rows, then the count as c. Search text matches the list's name column.
CREATE PROCEDURE GetCompanyentry_List(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY c.sys_id) SNo, c.sys_id, c.company_name, c.mobileno, ci.city_name CITY_NAME, st.state_name STATE_NAME, c.email
  FROM MASTER_COMPANY c LEFT JOIN MASTER_CITY ci ON ci.sys_id = c.city LEFT JOIN MASTER_STATE st ON st.sys_id = c.state
  WHERE c.isdeleted = 0 AND c.company_name LIKE CONCAT('%', IFNULL(strSearchText, ''), '%')
  ORDER BY c.sys_id LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_COMPANY c WHERE c.isdeleted = 0 AND c.company_name LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE list_customerlist(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10), IN Param1 VARCHAR(50), IN Param2 VARCHAR(50))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY m.sysid) SNo, m.sysid, m.Name, m.mobile, m.companyname, m.email, m.gstin, m.panno, m.type, m.state, m.address, m.description
  FROM MasterCustomer m WHERE m.isdeleted = 0 AND (IFNULL(Param1, '') = '' OR m.type = Param1) AND m.Name LIKE CONCAT('%', IFNULL(strSearchText, ''), '%')
  ORDER BY m.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MasterCustomer m WHERE m.isdeleted = 0 AND (IFNULL(Param1, '') = '' OR m.type = Param1) AND m.Name LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE list_expenselist(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY m.sysid) SNo, m.sysid, m.expansename, m.description FROM MasterExpanse m
  WHERE m.isdeleted = 0 AND m.expansename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY m.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MasterExpanse m WHERE m.isdeleted = 0 AND m.expansename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE list_expensemain(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY e.sysid) sno, e.sysid, DATE_FORMAT(e.entrydate, '%m/%d/%Y') entrydate, e.description, e.total FROM Expenseentry e
  WHERE e.isdeleted = 0 AND IFNULL(e.description, '') LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY e.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM Expenseentry e WHERE e.isdeleted = 0 AND IFNULL(e.description, '') LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE USP_GET_PRODUCTMAPLIST(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY p.sysid) sno, p.sysid, p.productname, p.hsn, u.name, DATE_FORMAT(p.created_date, '%m/%d/%Y') created_date
  FROM PRODUCTMAP_ENTRY p LEFT JOIN MASTER_USER u ON u.sys_id = p.createdby
  WHERE p.isdeleted = 0 AND p.productname LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY p.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM PRODUCTMAP_ENTRY p WHERE p.isdeleted = 0 AND p.productname LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE USP_Getsparelist(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY s.sysid) sno, s.sysid, s.sparename, s.description, s.purchaseprice, s.salesprice FROM MASTER_SPARE s
  WHERE s.isdeleted = 0 AND s.sparename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY s.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_SPARE s WHERE s.isdeleted = 0 AND s.sparename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE USP_GET_STOCKREPORT(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY s.sysid) sno, s.sparename, s.hsncode, s.taxname, s.openingstock, IFNULL(s.openingstock, 0) + IFNULL(s.stockinhand, 0) availbleqty
  FROM MASTER_SPARE s WHERE s.isdeleted = 0 AND s.sparename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY s.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_SPARE s WHERE s.isdeleted = 0 AND s.sparename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

-- Bills with what is still owed on each (bill total less its payments).
CREATE PROCEDURE USP_GET_BILLLIST(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY b.sysid) sno, b.sysid, b.invoiceno, DATE_FORMAT(b.entrydate, '%m/%d/%Y') entrydate, m.Name, b.total,
    b.total - (SELECT IFNULL(SUM(p.amount), 0) FROM BILL_PAYMENTS p WHERE p.trans_id = b.sysid AND p.isdeleted = 0) balance
  FROM BILL_ENTRY b LEFT JOIN MasterCustomer m ON m.sysid = b.customersysid
  WHERE b.isdeleted = 0 AND b.invoiceno LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY b.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM BILL_ENTRY b WHERE b.isdeleted = 0 AND b.invoiceno LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

-- Payment vouchers (one per bill number) of one party type.
CREATE PROCEDURE USP_GET_BILLPAYMENT_CUSTOMER_LIST(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10), IN type VARCHAR(20))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY MIN(p.sysid)) sno, p.billno, DATE_FORMAT(MIN(p.billdate), '%m/%d/%Y') billdate, MIN(m.Name) Name,
    SUM(p.amount) paidamount, MIN(p.mode) mode
  FROM PAYMENTS p LEFT JOIN MasterCustomer m ON m.sysid = p.typeid
  WHERE p.isdeleted = 0 AND (IFNULL(type, '') = '' OR p.type = type) AND p.billno LIKE CONCAT('%', IFNULL(strSearchText, ''), '%')
  GROUP BY p.billno ORDER BY MIN(p.sysid) LIMIT intPageSize OFFSET skip;
  SELECT COUNT(DISTINCT p.billno) c FROM PAYMENTS p WHERE p.isdeleted = 0 AND (IFNULL(type, '') = '' OR p.type = type) AND p.billno LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

-- Parts whose stock is below 10 (also called unpaged, with the company only, as COMPANY_SYSID).
CREATE PROCEDURE USP_LEAST_STOCK(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10), IN companysysid INT, IN COMPANY_SYSID INT)
BEGIN
  DECLARE company INT DEFAULT IFNULL(companysysid, COMPANY_SYSID);
  DECLARE lim INT DEFAULT IFNULL(intPageSize, 2147483647);
  DECLARE skip INT DEFAULT (IFNULL(intPageNo, 1) - 1) * lim;
  SELECT ROW_NUMBER() OVER (ORDER BY p.sys_id) SNo, p.sys_id, c.category, c.category PART_CATEGORY, p.partnumber, p.partdescription, p.binlocation, p.stock AVAILABLE_QTY
  FROM MASTER_PRODUCT p LEFT JOIN MASTER_CATEGORY c ON c.sys_id = p.part_category
  WHERE p.isdeleted = 0 AND p.company_sysid = company AND p.stock < 10 ORDER BY p.sys_id LIMIT lim OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_PRODUCT p WHERE p.isdeleted = 0 AND p.company_sysid = company AND p.stock < 10;
END//

-- Per spare: quantity sold on bills in the date range, with its prices.
CREATE PROCEDURE USP_GET_PURCHASE_SALES_PROFIT_LOSS(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10), IN Param1 VARCHAR(30), IN Param2 VARCHAR(30))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY s.sysid) sno, s.sysid, s.sparename, s.purchaseprice, s.salesprice, CAST(SUM(d.qty) AS SIGNED) salesqty
  FROM BILL_DETAIL d JOIN BILL_ENTRY b ON b.sysid = d.entry_sysid AND b.isdeleted = 0 JOIN MASTER_SPARE s ON s.sysid = d.spare_sysid
  WHERE d.isdeleted = 0 AND in_range(b.entrydate, Param1, Param2) GROUP BY s.sysid, s.sparename, s.purchaseprice, s.salesprice
  ORDER BY s.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(DISTINCT d.spare_sysid) c FROM BILL_DETAIL d JOIN BILL_ENTRY b ON b.sysid = d.entry_sysid AND b.isdeleted = 0
  WHERE d.isdeleted = 0 AND in_range(b.entrydate, Param1, Param2);
END//

-- Per spare: bought (purchases) and sold (bills) quantities in the date range.
CREATE PROCEDURE USP_GET_PURCHASE_SALES_STOCK_DETAILS(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10), IN Param1 VARCHAR(30), IN Param2 VARCHAR(30))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY s.sysid) sno, s.sysid, s.sparename,
    CAST((SELECT IFNULL(SUM(pd.qty), 0) FROM PURCHASE_DETAIL pd JOIN PURCHASE_ENTRY pe ON pe.sys_id = pd.entry_sysid AND pe.isdeleted = 0
      WHERE pd.spare_sysid = s.sysid AND pd.isdeleted = 0 AND in_range(pe.entry_date, Param1, Param2)) AS SIGNED) purchaseqty,
    CAST((SELECT IFNULL(SUM(d.qty), 0) FROM BILL_DETAIL d JOIN BILL_ENTRY b ON b.sysid = d.entry_sysid AND b.isdeleted = 0
      WHERE d.spare_sysid = s.sysid AND d.isdeleted = 0 AND in_range(b.entrydate, Param1, Param2)) AS SIGNED) salesqty
  FROM MASTER_SPARE s WHERE s.isdeleted = 0 AND s.sparename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%')
  ORDER BY s.sysid LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_SPARE s WHERE s.isdeleted = 0 AND s.sparename LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

-- Dashboard figures for the date range: sales, expenses and party counts, then the cost of each sold line.
CREATE PROCEDURE dashboard_totals_and_profit(IN fdate VARCHAR(30), IN tdate VARCHAR(30))
BEGIN
  SELECT (SELECT IFNULL(SUM(b.total), 0) FROM BILL_ENTRY b WHERE b.isdeleted = 0 AND in_range(b.entrydate, fdate, tdate)) totalsales,
    (SELECT IFNULL(SUM(e.total), 0) FROM Expenseentry e WHERE e.isdeleted = 0 AND in_range(e.entrydate, fdate, tdate)) totalexpense,
    (SELECT COUNT(*) FROM MasterCustomer m WHERE m.isdeleted = 0 AND m.type = 'Supplier') suppliercount,
    (SELECT COUNT(*) FROM MasterCustomer m WHERE m.isdeleted = 0 AND m.type = 'Customer') dealercount;
  SELECT d.qty * s.purchaseprice purchaseprice FROM BILL_DETAIL d JOIN BILL_ENTRY b ON b.sysid = d.entry_sysid AND b.isdeleted = 0
    JOIN MASTER_SPARE s ON s.sysid = d.spare_sysid WHERE d.isdeleted = 0 AND in_range(b.entrydate, fdate, tdate);
END//

-- Masters: an empty sysid inserts, any other updates that row.
CREATE PROCEDURE insert_customer(IN sysid VARCHAR(20), IN name VARCHAR(100), IN mobile VARCHAR(50), IN companyname VARCHAR(100), IN email VARCHAR(100),
  IN gstno VARCHAR(50), IN panno VARCHAR(50), IN type VARCHAR(20), IN `desc` VARCHAR(200), IN state VARCHAR(50), IN statecode VARCHAR(10),
  IN address VARCHAR(200), IN usersysid INT, IN companisysid INT)
BEGIN
  IF IFNULL(sysid, '') = '' THEN
    INSERT INTO MasterCustomer (Name, mobile, companyname, email, gstin, panno, type, description, state, statecode, address, createdby, company_sysid)
    VALUES (name, mobile, companyname, email, gstno, panno, type, `desc`, state, statecode, address, usersysid, companisysid);
  ELSE
    UPDATE MasterCustomer m SET m.Name = name, m.mobile = mobile, m.companyname = companyname, m.email = email, m.gstin = gstno, m.panno = panno,
      m.type = type, m.description = `desc`, m.state = state, m.statecode = statecode, m.address = address WHERE m.sysid = sysid;
  END IF;
END//

CREATE PROCEDURE insert_masterexpanse(IN expansename VARCHAR(100), IN description VARCHAR(200), IN companisysid INT, IN usersysid INT, IN sysid VARCHAR(20))
BEGIN
  IF IFNULL(sysid, '') = '' THEN
    INSERT INTO MasterExpanse (expansename, description, company_sysid, createdby) VALUES (expansename, description, companisysid, usersysid);
  ELSE
    UPDATE MasterExpanse m SET m.expansename = expansename, m.description = description WHERE m.sysid = sysid;
  END IF;
END//

CREATE PROCEDURE USP_MaterCategoryInsertUpdate(IN Category VARCHAR(100), IN `Desc` VARCHAR(200), IN company_sysid INT, IN Usersysid INT, IN sys_id VARCHAR(20))
BEGIN
  IF IFNULL(sys_id, '') = '' THEN
    INSERT INTO MASTER_CATEGORY (category, description, company_sysid, createdby) VALUES (Category, `Desc`, company_sysid, Usersysid);
  ELSE
    UPDATE MASTER_CATEGORY c SET c.category = Category, c.description = `Desc` WHERE c.sys_id = sys_id;
  END IF;
END//

-- Edit forms: the header row, then its live lines (and payments).
CREATE PROCEDURE edit_expense(IN Sys_Id INT, IN Companysysid INT)
BEGIN
  SELECT e.sysid, DATE_FORMAT(e.entrydate, '%Y-%m-%d') entrydate, e.total, e.description FROM Expenseentry e WHERE e.sysid = Sys_Id;
  SELECT d.sysid, d.expenseid, d.expensedesc, d.paymode, d.refrense, d.amount FROM ExpenseDetails d WHERE d.entrysysid = Sys_Id AND d.isdeleted = 0;
END//

CREATE PROCEDURE USP_PRODUCTMAP_EDIT(IN SYSID INT)
BEGIN
  SELECT p.sysid, p.productname, p.hsn, p.description FROM PRODUCTMAP_ENTRY p WHERE p.sysid = SYSID;
  SELECT d.sysid, d.spare_sysid, d.hsncode, s.taxname, s.taxid, s.salesprice, d.qty, d.qty * s.salesprice amount
  FROM PRODUCTMAP_DETAILS d LEFT JOIN MASTER_SPARE s ON s.sysid = d.spare_sysid WHERE d.entry_sysid = SYSID AND d.isdeleted = 0;
END//

CREATE PROCEDURE Edit_BILL_List(IN Sys_Id INT)
BEGIN
  SELECT b.sysid, DATE_FORMAT(b.entrydate, '%Y-%m-%d') entrydate, b.description, b.total, b.invoiceno, b.customersysid, b.taxtype, b.roundoff, b.roundoff_type
  FROM BILL_ENTRY b WHERE b.sysid = Sys_Id;
  SELECT d.sys_id, d.entry_sysid, d.type, d.spare_sysid, d.sparename, d.hsncode, d.salesprice, d.amount, d.taxname, d.taxid, d.qty
  FROM BILL_DETAIL d WHERE d.entry_sysid = Sys_Id AND d.isdeleted = 0;
  SELECT p.sysid, p.mode, p.amount, p.description, p.billno FROM BILL_PAYMENTS p WHERE p.trans_id = Sys_Id AND p.isdeleted = 0;
END//

-- Reports.
CREATE PROCEDURE USP_GET_BALANCE_DETAILS(IN fdate VARCHAR(30), IN tdate VARCHAR(30), IN sysid VARCHAR(20), IN type VARCHAR(20))
BEGIN
  IF type = 'customer' THEN
    SELECT ROW_NUMBER() OVER (ORDER BY m.sysid) sno, m.Name, m.mobile, SUM(b.total) total,
      SUM(b.total) - IFNULL((SELECT SUM(p.amount) FROM BILL_PAYMENTS p JOIN BILL_ENTRY x ON x.sysid = p.trans_id AND x.isdeleted = 0
        WHERE p.isdeleted = 0 AND x.customersysid = m.sysid AND in_range(x.entrydate, fdate, tdate)), 0) balance, COUNT(*) TotalInvoice
    FROM BILL_ENTRY b JOIN MasterCustomer m ON m.sysid = b.customersysid
    WHERE b.isdeleted = 0 AND in_range(b.entrydate, fdate, tdate) AND (IFNULL(sysid, '0') IN ('', '0') OR m.sysid = sysid)
    GROUP BY m.sysid, m.Name, m.mobile;
  ELSE
    SELECT ROW_NUMBER() OVER (ORDER BY m.sysid) sno, m.Name, m.mobile, SUM(e.total) total,
      SUM(e.total) - IFNULL((SELECT SUM(p.amount) FROM PAYMENTS p JOIN PURCHASE_ENTRY x ON x.sys_id = p.trans_id AND x.isdeleted = 0
        WHERE p.isdeleted = 0 AND p.type = 'supplier' AND x.supplier_sysid = m.sysid AND in_range(x.entry_date, fdate, tdate)), 0) balance, COUNT(*) TotalInvoice
    FROM PURCHASE_ENTRY e JOIN MasterCustomer m ON m.sysid = e.supplier_sysid
    WHERE e.isdeleted = 0 AND in_range(e.entry_date, fdate, tdate) AND (IFNULL(sysid, '0') IN ('', '0') OR m.sysid = sysid)
    GROUP BY m.sysid, m.Name, m.mobile;
  END IF;
END//

CREATE PROCEDURE USP_GET_OVERALL_SALES_REPORT(IN FROM_DATE VARCHAR(30), IN TO_DATE VARCHAR(30), IN CUSTOMER_SYSID VARCHAR(20), IN COMPANY_SYS_ID INT)
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY b.sysid) sno, b.invoiceno, DATE_FORMAT(b.entrydate, '%m/%d/%Y') entrydate, m.Name, b.total, b.sysid
  FROM BILL_ENTRY b LEFT JOIN MasterCustomer m ON m.sysid = b.customersysid
  WHERE b.isdeleted = 0 AND b.company_sysid = COMPANY_SYS_ID AND in_range(b.entrydate, FROM_DATE, TO_DATE)
    AND (IFNULL(CUSTOMER_SYSID, '0') IN ('', '0') OR b.customersysid = CUSTOMER_SYSID);
END//

CREATE PROCEDURE USP_GET_OVERALL_PURCHASE_REPORT(IN FROM_DATE VARCHAR(30), IN TO_DATE VARCHAR(30), IN CUSTOMER_SYSID VARCHAR(20), IN COMPANY_SYS_ID INT)
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY e.sys_id) sno, e.purchaseno, DATE_FORMAT(e.entry_date, '%m/%d/%Y') entrydate, m.Name, e.total, e.sys_id
  FROM PURCHASE_ENTRY e LEFT JOIN MasterCustomer m ON m.sysid = e.supplier_sysid
  WHERE e.isdeleted = 0 AND e.company_sysid = COMPANY_SYS_ID AND in_range(e.entry_date, FROM_DATE, TO_DATE)
    AND (IFNULL(CUSTOMER_SYSID, '0') IN ('', '0') OR e.supplier_sysid = CUSTOMER_SYSID);
END//

-- Day book: bills (S), purchases (P) and expenses (E) of the date range.
CREATE PROCEDURE USP_GET_DAYREPORT(IN FROM_DATE VARCHAR(30), IN TO_DATE VARCHAR(30), IN COMPANY_SYS_ID INT)
BEGIN
  SELECT b.sysid, b.invoiceno transaction_no, DATE_FORMAT(b.entrydate, '%m/%d/%Y') entrydate, m.Name, b.total, 'S' type
  FROM BILL_ENTRY b LEFT JOIN MasterCustomer m ON m.sysid = b.customersysid
  WHERE b.isdeleted = 0 AND b.company_sysid = COMPANY_SYS_ID AND in_range(b.entrydate, FROM_DATE, TO_DATE);
  SELECT e.sys_id, e.purchaseno transaction_no, DATE_FORMAT(e.entry_date, '%m/%d/%Y') entrydate, m.Name, e.total, 'P' type
  FROM PURCHASE_ENTRY e LEFT JOIN MasterCustomer m ON m.sysid = e.supplier_sysid
  WHERE e.isdeleted = 0 AND e.company_sysid = COMPANY_SYS_ID AND in_range(e.entry_date, FROM_DATE, TO_DATE);
  SELECT x.sysid, CONCAT('EXP', x.sysid) transaction_no, DATE_FORMAT(x.entrydate, '%m/%d/%Y') entrydate, x.description Name, x.total, 'E' type
  FROM Expenseentry x WHERE x.isdeleted = 0 AND x.companysysid = COMPANY_SYS_ID AND in_range(x.entrydate, FROM_DATE, TO_DATE);
END//

CREATE PROCEDURE USP_GET_SPARES_SALEDETAILS_REPORT(IN FROM_DATE VARCHAR(30), IN TO_DATE VARCHAR(30), IN TYPE VARCHAR(20), IN COMPANY_SYS_ID INT)
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY d.spare_sysid) sno, d.spare_sysid, MIN(d.sparename) sparename, MIN(d.hsncode) hsncode, CAST(SUM(d.qty) AS SIGNED) salescount
  FROM BILL_DETAIL d JOIN BILL_ENTRY b ON b.sysid = d.entry_sysid AND b.isdeleted = 0
  WHERE d.isdeleted = 0 AND b.company_sysid = COMPANY_SYS_ID AND in_range(b.entrydate, FROM_DATE, TO_DATE) AND (IFNULL(TYPE, '') = '' OR d.type = TYPE)
  GROUP BY d.spare_sysid;
END//

CREATE PROCEDURE USP_GET_SPARES_ID_SALESDETAILS(IN FROM_DATE VARCHAR(30), IN TO_DATE VARCHAR(30), IN TYPE VARCHAR(20), IN spare_sysid VARCHAR(20), IN COMPANY_SYS_ID INT)
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY d.sys_id) sno, d.spare_sysid, d.sparename, d.hsncode, d.qty salescount, m.Name,
    DATE_FORMAT(b.entrydate, '%m/%d/%Y') entrydate, b.invoiceno
  FROM BILL_DETAIL d JOIN BILL_ENTRY b ON b.sysid = d.entry_sysid AND b.isdeleted = 0 LEFT JOIN MasterCustomer m ON m.sysid = b.customersysid
  WHERE d.isdeleted = 0 AND d.spare_sysid = spare_sysid AND b.company_sysid = COMPANY_SYS_ID AND in_range(b.entrydate, FROM_DATE, TO_DATE)
    AND (IFNULL(TYPE, '') = '' OR d.type = TYPE);
END//

CREATE PROCEDURE USP_GET_SPARES_ID_PURCHASEDETAILS(IN FROM_DATE VARCHAR(30), IN TO_DATE VARCHAR(30), IN spare_sysid VARCHAR(20))
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY d.sys_id) sno, d.spare_sysid, d.sparename, d.hsncode, d.qty purchasecount, m.Name,
    DATE_FORMAT(e.entry_date, '%m/%d/%Y') entrydate, e.purchaseno
  FROM PURCHASE_DETAIL d JOIN PURCHASE_ENTRY e ON e.sys_id = d.entry_sysid AND e.isdeleted = 0 LEFT JOIN MasterCustomer m ON m.sysid = e.supplier_sysid
  WHERE d.isdeleted = 0 AND d.spare_sysid = spare_sysid AND in_range(e.entry_date, FROM_DATE, TO_DATE);
END//
-- Procedures of the BAL classes that no controller calls (purchase, sales entry, users, products, bill print).
CREATE PROCEDURE GetUser_List(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY u.sys_id) SNo, u.sys_id, u.name, u.email, u.mobile, u.logname, s.name usertype FROM MASTER_USER u
  LEFT JOIN MASTER_SETTINGS s ON s.sys_id = u.usertype WHERE u.isdeleted = 0 AND u.name LIKE CONCAT('%', IFNULL(strSearchText, ''), '%')
  ORDER BY u.sys_id LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_USER u WHERE u.isdeleted = 0 AND u.name LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE GetProduct(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY p.sys_id) SNo, p.sys_id, p.product_name, p.description FROM MASTER_PRODUCT p
  WHERE p.isdeleted = 0 AND IFNULL(p.product_name, '') LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY p.sys_id LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM MASTER_PRODUCT p WHERE p.isdeleted = 0 AND IFNULL(p.product_name, '') LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

CREATE PROCEDURE Getpurchase_List(IN intPageNo INT, IN intPageSize INT, IN strSearchBy VARCHAR(100), IN strSearchText VARCHAR(200), IN strOrderBy VARCHAR(100), IN strOrderdir VARCHAR(10))
BEGIN
  DECLARE skip INT DEFAULT (intPageNo - 1) * intPageSize;
  SELECT ROW_NUMBER() OVER (ORDER BY e.sys_id) SNo, e.sys_id, e.name, e.mobile, e.address FROM PURCHASE_ENTRY e
  WHERE e.isdeleted = 0 AND IFNULL(e.name, '') LIKE CONCAT('%', IFNULL(strSearchText, ''), '%') ORDER BY e.sys_id LIMIT intPageSize OFFSET skip;
  SELECT COUNT(*) c FROM PURCHASE_ENTRY e WHERE e.isdeleted = 0 AND IFNULL(e.name, '') LIKE CONCAT('%', IFNULL(strSearchText, ''), '%');
END//

-- Purchase edit (both purchase forms): header, live lines, payments against it.
CREATE PROCEDURE Edit_Purchase_List(IN Sys_Id INT, IN Companysysid INT)
BEGIN
  SELECT e.*, DATE_FORMAT(e.entry_date, '%Y-%m-%d') entrydate FROM PURCHASE_ENTRY e WHERE e.sys_id = Sys_Id;
  SELECT d.sys_id, d.spare_sysid, d.sparename, d.purchaseprice, d.taxamount, d.taxname, d.hsncode, d.taxid, d.qty FROM PURCHASE_DETAIL d
  WHERE d.entry_sysid = Sys_Id AND d.isdeleted = 0
  UNION ALL SELECT o.sys_id, NULL, o.product_name, o.rate, 0, NULL, NULL, NULL, o.qty FROM PURCHASE_DETAILS o WHERE o.purchase_id = Sys_Id AND o.isdeleted = 0;
  SELECT p.sysid, p.billno, p.mode, p.amount, p.description FROM PAYMENTS p WHERE p.trans_id = Sys_Id AND p.type = 'supplier' AND p.isdeleted = 0;
END//

CREATE PROCEDURE Edit_Sales_List(IN Sys_Id INT)
BEGIN
  SELECT e.sysid, DATE_FORMAT(e.entrydate, '%Y-%m-%d') entrydate, e.invoiceno, e.customersysid, e.total, e.description, e.roundoff, e.roundoff_type
  FROM SALES_ENTRY e WHERE e.sys_id = Sys_Id;
  SELECT d.sys_id, d.entry_sysid, d.type, d.spare_sysid, d.sparename, d.hsncode, d.salesprice, d.qty, d.amount FROM SALES_DETAIL d
  WHERE d.entry_sysid = Sys_Id AND d.isdeleted = 0;
  SELECT p.sysid, p.billno, p.mode, p.amount, p.description FROM PAYMENTS p WHERE p.trans_id = Sys_Id AND p.type = 'customer' AND p.isdeleted = 0;
END//

-- Part master: an empty Sysid inserts the part (category by name) and its bin location; else updates them.
CREATE PROCEDURE USP_ADDEDIT_MASTER_PRODUCT(IN Sysid VARCHAR(20), IN PartyNumber VARCHAR(100), IN Category VARCHAR(100), IN Partdesc VARCHAR(200),
  IN BinLocation VARCHAR(100), IN Stock INT, IN CompanySysid INT, IN UserSysid INT)
BEGIN
  DECLARE cat INT DEFAULT (SELECT MIN(c.sys_id) FROM MASTER_CATEGORY c WHERE c.category = Category AND c.isdeleted = 0);
  IF IFNULL(Sysid, '') = '' THEN
    INSERT INTO MASTER_PRODUCT (partnumber, partdescription, part_category, binlocation, stock, company_sysid, createdby)
    VALUES (PartyNumber, Partdesc, cat, BinLocation, Stock, CompanySysid, UserSysid);
    INSERT INTO SUB_BRANCH_BINLOCATION (partnumber, branch_sysid, binlocation) VALUES (PartyNumber, CompanySysid, BinLocation);
  ELSE
    UPDATE MASTER_PRODUCT p SET p.partnumber = PartyNumber, p.partdescription = Partdesc, p.part_category = cat, p.binlocation = BinLocation, p.stock = Stock
    WHERE p.sys_id = Sysid;
    UPDATE SUB_BRANCH_BINLOCATION b SET b.binlocation = BinLocation WHERE b.partnumber = PartyNumber AND b.branch_sysid = CompanySysid;
  END IF;
END//

-- Invoice print data: the bill with its company and customer, then its lines.
CREATE PROCEDURE USP_GET_BILL_REPORT(IN SYSID INT)
BEGIN
  SELECT b.*, c.company_name, c.gst_no, m.Name, m.address, m.gstin FROM BILL_ENTRY b LEFT JOIN MASTER_COMPANY c ON c.sys_id = b.company_sysid
  LEFT JOIN MasterCustomer m ON m.sysid = b.customersysid WHERE b.sysid = SYSID;
  SELECT d.* FROM BILL_DETAIL d WHERE d.entry_sysid = SYSID AND d.isdeleted = 0;
END//

CREATE PROCEDURE USP_GET_SALES_REPORT(IN SYSID INT)
BEGIN
  SELECT e.*, c.company_name, c.gst_no, m.Name, m.address, m.gstin FROM SALES_ENTRY e LEFT JOIN MASTER_COMPANY c ON c.sys_id = e.company_sysid
  LEFT JOIN MasterCustomer m ON m.sysid = e.customersysid WHERE e.sys_id = SYSID;
  SELECT d.* FROM SALES_DETAIL d WHERE d.entry_sysid = SYSID AND d.isdeleted = 0;
END//
DELIMITER ;
