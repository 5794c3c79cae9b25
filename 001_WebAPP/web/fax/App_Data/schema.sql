-- Fax site database (MariaDB behind the SQL Server stand-in). Money in 1/10000 yuan.
-- Fax_Send_Bill.Sts: 111 waiting, 112 sending, 1 sent, 2 failed, 3 could not be sent.
-- IB_SerUser.UserType: 1 personal user, 3 enterprise admin (CompID = the company's number), 4 extension (CompID = its company).
CREATE TABLE IB_SerUser (SeqNo INT AUTO_INCREMENT PRIMARY KEY, CompID INT NOT NULL DEFAULT 0, UserType INT NOT NULL, UserAccount VARCHAR(50) NOT NULL UNIQUE,
  UserName VARCHAR(50), UserPassword VARCHAR(64), LineNum VARCHAR(30), Extension VARCHAR(10) NOT NULL DEFAULT '', AreaCode VARCHAR(10), BeginDate DATETIME, EndDate DATETIME,
  IAppCode VARCHAR(30), ServicePath VARCHAR(100), ParentServiceID INT NOT NULL DEFAULT 0, Theme INT NOT NULL DEFAULT 0, State INT NOT NULL DEFAULT 1, LastModifyedTime DATETIME);
CREATE TABLE IB_SerUserInfo (SeqNo INT PRIMARY KEY, IdentityCard VARCHAR(30), Email VARCHAR(100), Mobile VARCHAR(20), JobPhone VARCHAR(30), HomePhone VARCHAR(30),
  Fax VARCHAR(30), Address VARCHAR(200), PostCode VARCHAR(10), Sex INT NOT NULL DEFAULT 1, Remark VARCHAR(200));
CREATE TABLE IB_Company (CompID INT PRIMARY KEY, CompanyNo VARCHAR(30), CompanyName VARCHAR(100));
CREATE TABLE IB_CompanyInfo (CompID INT PRIMARY KEY, LicenseID VARCHAR(50), Phone VARCHAR(30), Fax VARCHAR(30), Url VARCHAR(100), Address VARCHAR(200), PostCode VARCHAR(10));
CREATE TABLE Fax_UserInfo (SeqNo INT PRIMARY KEY, Email VARCHAR(100), Sender VARCHAR(50), SenderCompany VARCHAR(100), MsgValue VARCHAR(500), EmailValue VARCHAR(500), ResendTimes INT NOT NULL DEFAULT 0);
CREATE TABLE Fax_Parameter (SeqNo INT PRIMARY KEY, AccountFlag INT NOT NULL DEFAULT 0, MaxSubFaxNum INT NOT NULL DEFAULT 0);
CREATE TABLE Fax_UserFaxNumber (LineNum VARCHAR(30), Extension VARCHAR(10), SeqNo INT, PRIMARY KEY (LineNum, Extension));
CREATE TABLE IB_Account (ID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT NOT NULL, DeviceType INT NOT NULL, AccountType INT NOT NULL, Amount BIGINT NOT NULL DEFAULT 0, FreezeAmount BIGINT NOT NULL DEFAULT 0);
CREATE TABLE IB_UserStockList (ID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, DeviceType INT, StockType INT, Amount BIGINT, Balance BIGINT, Remark VARCHAR(200), CrDate DATETIME);
CREATE TABLE IB_Product (ProductID INT PRIMARY KEY, ProductName VARCHAR(50), DeviceType INT);
CREATE TABLE IB_ClientProduct (SeqNo INT, ProductID INT, PRIMARY KEY (SeqNo, ProductID));
CREATE TABLE Sys_Fee (FeeType INT PRIMARY KEY, Fee BIGINT);
CREATE TABLE Sys_Common_App (AppCode VARCHAR(30) PRIMARY KEY, LogoFile VARCHAR(200), RechargeUrl VARCHAR(200), SessionOutUrl VARCHAR(200));
CREATE TABLE Sys_Common_Menu (ID INT AUTO_INCREMENT PRIMARY KEY, ServicePath VARCHAR(100), UserType INT, MenuName VARCHAR(200), ExField1 VARCHAR(200));
CREATE TABLE Sys_Common_Code (ClsID VARCHAR(5) PRIMARY KEY, CurValue BIGINT NOT NULL DEFAULT 0);
CREATE TABLE Sys_Notice (ID INT AUTO_INCREMENT PRIMARY KEY, ServiceID INT, Title VARCHAR(100), Content TEXT, Foot VARCHAR(100), CrDate DATETIME);
CREATE TABLE Sys_Login_Domain (DomainType INT PRIMARY KEY, Url VARCHAR(200));
CREATE TABLE Sys_Server_Tran_List (ServerIP VARCHAR(50), NodeCode VARCHAR(20) PRIMARY KEY);
CREATE TABLE Fax_Send_Bill (SysID INT AUTO_INCREMENT PRIMARY KEY, BatchNo VARCHAR(30), JobBatchNo VARCHAR(30), IAppCode VARCHAR(30), SeqNo INT, CompID INT, AreaID VARCHAR(10),
  NodeID INT, CallerNum VARCHAR(40), FaxNum VARCHAR(40), Receiver VARCHAR(60), ReceiverCompany VARCHAR(100), Sender VARCHAR(60), SenderCompany VARCHAR(100), Subject VARCHAR(200),
  CoverPage VARCHAR(600), CoverPageFlag INT, HasHeader INT, Header VARCHAR(200), Footer VARCHAR(200), FaxFile VARCHAR(1000), UserFile VARCHAR(1000), FileType INT, Priority INT,
  ResendTimes INT, ResendDelay INT, SendTime DATETIME, SubmitTime DATETIME, Sts INT, AuditingFlag INT, MobileList VARCHAR(200), EmailList VARCHAR(200), LocalCSID VARCHAR(40),
  RemoteCSID VARCHAR(40), RefID VARCHAR(40), TranServerName VARCHAR(50), Pages INT NOT NULL DEFAULT 0, Fee BIGINT NOT NULL DEFAULT 0, FinishTime DATETIME, TifFile VARCHAR(300),
  IsDelete INT NOT NULL DEFAULT 0);
CREATE TABLE Fax_Send_Preview (ID INT AUTO_INCREMENT PRIMARY KEY, BatchNo VARCHAR(30), SeqNo INT, FaxFile VARCHAR(1000), UserFile VARCHAR(1000), FileType INT, Header VARCHAR(200),
  Footer VARCHAR(200), CoverPage VARCHAR(600), CoverPageFlag INT, HasHeader INT, SubmitTime DATETIME, FaxTifUri VARCHAR(300));
CREATE TABLE Fax_Send_Job_Bill (SysID INT AUTO_INCREMENT PRIMARY KEY, BatchNo VARCHAR(30), IAppCode VARCHAR(30), SeqNo INT, CompID INT, AddID INT, isAddrText INT, addrTextPath VARCHAR(300),
  CallerNum VARCHAR(40), Subject VARCHAR(200), CoverPage VARCHAR(600), HasHeader INT, Header VARCHAR(200), Footer VARCHAR(200), FaxFile VARCHAR(1000), UserFile VARCHAR(1000),
  ResendTimes INT, ResendDelay INT, SendTime DATETIME, SubmitTime DATETIME, Sts INT, AuditingFlag INT, doflag INT NOT NULL DEFAULT 0, MobileList VARCHAR(200), EmailList VARCHAR(200),
  LocalCSID VARCHAR(40), RemoteCSID VARCHAR(40), RefID VARCHAR(40), TranServerName VARCHAR(50), IsDelete INT NOT NULL DEFAULT 0);
CREATE TABLE Fax_Recv_Bill (SysID INT AUTO_INCREMENT PRIMARY KEY, IAppCode VARCHAR(30), SeqNo INT, CallerNum VARCHAR(40), LineNum VARCHAR(30), Extension VARCHAR(10), Subject VARCHAR(200),
  Pages INT, FaxFile VARCHAR(300), RecvTime DATETIME, ViewSts INT NOT NULL DEFAULT 0, RecvType INT NOT NULL DEFAULT 0, IsDelete INT NOT NULL DEFAULT 0);
CREATE TABLE Fax_SendGroup (SendGroupID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, CompID INT NOT NULL DEFAULT 0, GroupName VARCHAR(60));
CREATE TABLE Fax_Contactor (ContactorID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, CompID INT NOT NULL DEFAULT 0, SendGroupID INT, ContactorName VARCHAR(60), Company VARCHAR(100), PhoneNo VARCHAR(40));
CREATE TABLE Fax_UserSmsList (ID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, RemindItem VARCHAR(100));
CREATE TABLE Fax_UserEmailList (ID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, RemindItem VARCHAR(100));
CREATE TABLE Fax_UserRejectNum_List (ID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, LineNum VARCHAR(30), Extension VARCHAR(10), CallerNum VARCHAR(40));
CREATE TABLE Fax_Voice_List (VoiceNo VARCHAR(30) PRIMARY KEY, SeqNo INT, FileName VARCHAR(100), SrcFileName VARCHAR(100), SrcFilePath VARCHAR(300), SrcServerName VARCHAR(50),
  VoiceType INT, VoiceState INT, IsDelete INT NOT NULL DEFAULT 0, CrDate DATETIME, DelDate DATETIME);
CREATE TABLE Fax_Voice_Set (SeqNo INT PRIMARY KEY, RecState INT, RecVoiceNo VARCHAR(30), SendState INT, SendVoiceNo VARCHAR(30));
CREATE TABLE Fax_TTS_Request (ID INT AUTO_INCREMENT PRIMARY KEY, NodeCode VARCHAR(20), VoiceType INT, VoiceText TEXT, FileName VARCHAR(100), Sts INT, CrDate DATETIME);
CREATE TABLE Fax_UserSealList (SealID INT AUTO_INCREMENT PRIMARY KEY, SeqNo INT, SealName VARCHAR(60), SrcFile VARCHAR(300), JpgFile VARCHAR(300), TifFile1 VARCHAR(300),
  TifFile2 VARCHAR(300), Remark VARCHAR(200), CrDate DATETIME, IsDelete INT NOT NULL DEFAULT 0);

-- Seed: one company (its admin, SeqNo 1), one personal user (2), one extension of the company (3).
INSERT INTO IB_SerUser (SeqNo,CompID,UserType,UserAccount,UserName,UserPassword,LineNum,Extension,AreaCode,BeginDate,EndDate,IAppCode,ServicePath,ParentServiceID,Theme,State,LastModifyedTime) VALUES
 (1,1,3,'demo_corp','Demo Admin','E10ADC3949BA59ABBE56E057F20F883E','01085550001','','010','2026-01-01','2030-12-31','renravex','0001.',1,0,1,NOW()),
 (2,0,1,'demo_user','Demo User','E10ADC3949BA59ABBE56E057F20F883E','01085550002','','010','2026-01-01','2030-12-31','renravex','0001.',1,0,1,NOW()),
 (3,1,4,'demo_ext','Demo Extension','E10ADC3949BA59ABBE56E057F20F883E','01085550001','801','010','2026-01-01','2030-12-31','renravex','0001.-1-801',1,0,1,NOW());
INSERT INTO IB_SerUserInfo (SeqNo,IdentityCard,Email,Mobile,JobPhone,HomePhone,Fax,Address,PostCode,Sex,Remark) VALUES
 (1,'','admin@corp.example','13800000001','010-85550000','','01085550001','1 Demo Road','100000',1,''),
 (2,'','user@mail.example','13800000002','','','01085550002','2 Demo Road','100000',1,''),
 (3,'','ext@corp.example','13800000003','','','','1 Demo Road','100000',2,'');
INSERT INTO IB_Company VALUES (1,'C0001','Demo Company');
INSERT INTO IB_CompanyInfo VALUES (1,'LIC-0001','010-85550000','01085550001','http://corp.example','1 Demo Road','100000');
INSERT INTO Fax_UserInfo VALUES (1,'admin@corp.example','Demo Admin','Demo Company','',' ',1),(2,'user@mail.example','Demo User','','','',1),(3,'ext@corp.example','Demo Extension','Demo Company','','',0);
INSERT INTO Fax_Parameter VALUES (1,0,5),(2,0,0),(3,0,0);
INSERT INTO Fax_UserFaxNumber VALUES ('01085550001','',1),('01085550002','',2),('01085550001','801',3);
INSERT INTO IB_Account (SeqNo,DeviceType,AccountType,Amount,FreezeAmount) VALUES (1,50,1,1000000,0),(2,50,1,500000,0),(3,50,1,100000,0);
INSERT INTO IB_UserStockList (SeqNo,DeviceType,StockType,Amount,Balance,Remark,CrDate) VALUES (1,50,1,1000000,1000000,'recharge',NOW()),(2,50,1,500000,500000,'recharge',NOW());
INSERT INTO IB_Product VALUES (71,'Fax',50),(8020,'Fax extension',50);
INSERT INTO IB_ClientProduct VALUES (1,71),(1,8020),(2,71);
INSERT INTO Sys_Fee VALUES (5,1000);
INSERT INTO Sys_Common_App VALUES ('renravex','Images/logo.gif','','');
INSERT INTO Sys_Common_Menu (ServicePath,UserType,MenuName,ExField1) VALUES
 ('0001.',0,'Menu/Left.htm','Menu/Top.htm'),('0001.',1,'Menu/LeftE.htm','Menu/Top.htm');
INSERT INTO Sys_Common_Code VALUES ('1',0),('2',0),('6',0),('7',0),('13',0);
INSERT INTO Sys_Notice (ServiceID,Title,Content,Foot,CrDate) VALUES (0,'Welcome','The fax service is open.','Service desk',NOW());
INSERT INTO Sys_Login_Domain VALUES (6,'http://127.0.0.1:8081/User/home.aspx');
INSERT INTO Sys_Server_Tran_List VALUES ('127.0.0.1','N01');
INSERT INTO Fax_SendGroup (SendGroupID,SeqNo,CompID,GroupName) VALUES (1,2,0,'Customers'),(2,1,1,'Suppliers'),(3,2,0,'Partners');
INSERT INTO Fax_Contactor (SeqNo,CompID,SendGroupID,ContactorName,Company,PhoneNo) VALUES
 (2,0,1,'Li Lei','Alpha Ltd','01066660001'),(2,0,1,'Han Mei','Beta Ltd','01066660002'),(2,0,1,'Zhang Wei','Delta Ltd','01066660004'),
 (2,0,1,'Liu Yang','Epsilon Ltd','01066660005'),(2,0,1,'Chen Jing','Zeta Ltd','01066660006'),(2,0,1,'Zhao Min','Eta Ltd','01066660007'),(1,1,2,'Wang Fang','Gamma Ltd','01066660003');
INSERT INTO Fax_Contactor (SeqNo,CompID,SendGroupID,ContactorName,Company,PhoneNo) VALUES
 (2,0,3,'Partner 01','Omega Ltd','01068880001'),(2,0,3,'Partner 02','Omega Ltd','01068880002'),(2,0,3,'Partner 03','Omega Ltd','01068880003'),(2,0,3,'Partner 04','Omega Ltd','01068880004'),
 (2,0,3,'Partner 05','Omega Ltd','01068880005'),(2,0,3,'Partner 06','Omega Ltd','01068880006'),(2,0,3,'Partner 07','Omega Ltd','01068880007'),(2,0,3,'Partner 08','Omega Ltd','01068880008'),
 (2,0,3,'Partner 09','Omega Ltd','01068880009'),(2,0,3,'Partner 10','Omega Ltd','01068880010'),(2,0,3,'Partner 11','Omega Ltd','01068880011');
INSERT INTO Fax_Recv_Bill (IAppCode,SeqNo,CallerNum,LineNum,Extension,Subject,Pages,FaxFile,RecvTime,ViewSts,RecvType,IsDelete) VALUES
 ('renravex',2,'01066660001','01085550002','','Quotation',1,'recv/2/sample.tif',NOW(),0,0,0),
 ('renravex',3,'01066660003','01085550001','801','Invoice',1,'recv/3/invoice.tif',NOW(),0,0,0),
 ('renravex',2,'01066660002','01085550002','','Catalogue',1,'recv/2/catalogue.tif',NOW(),0,0,0);
