-- Tables and procedures of FATCA_Return, for MariaDB with lower_case_table_names=1.
-- Safe to load again: existing rows stay.

CREATE TABLE IF NOT EXISTS RETURNDTL (
  ReturnID INT PRIMARY KEY,
  ReturnName VARCHAR(100),
  ACTIVE INT
);
INSERT IGNORE INTO RETURNDTL VALUES (1001, 'FATCA IRS', 1), (1002, 'FATCA CRS', 1);

CREATE TABLE IF NOT EXISTS TBLLOG (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  USER VARCHAR(100) NULL,
  DATE_TIME DATETIME,
  ERROR_MESSAGE TEXT,
  FUNCTION_NAME VARCHAR(255),
  FUNCTION_DESCRIPTION TEXT
);

CREATE TABLE IF NOT EXISTS TBL_MASTERTABLES (
  ID INT PRIMARY KEY,
  TABLE_NAME VARCHAR(100),
  DESCRIPTION VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS TBL_USER_AUDIT_ACTIVITY (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  User_ID INT,
  Module_Name VARCHAR(100),
  Return_Name VARCHAR(100),
  Action VARCHAR(255),
  Audit_DateTime DATETIME,
  Remark TEXT
);

DELIMITER //
DROP PROCEDURE IF EXISTS SP_INSERT_USER_AUDIT_ACTIVITY //
CREATE PROCEDURE SP_INSERT_USER_AUDIT_ACTIVITY (usr_User_ID INT, usr_Module_Name VARCHAR(100), usr_Return_Name VARCHAR(100), usr_Action VARCHAR(255), usr_Audit_DateTime DATETIME, usr_Remark TEXT)
BEGIN
  INSERT INTO TBL_USER_AUDIT_ACTIVITY (User_ID, Module_Name, Return_Name, Action, Audit_DateTime, Remark)
  VALUES (usr_User_ID, usr_Module_Name, usr_Return_Name, usr_Action, usr_Audit_DateTime, usr_Remark);
END //
DELIMITER ;

-- Generation of the returns (FrmGenerateInstance): one table of reporting data per query of
-- src/Data/<ReturnID>/XML_Query.xml, the key procedures that the generators call through
-- FrmFetchMapping, and TBL_HISTORY, where each generated file is recorded.
CREATE TABLE IF NOT EXISTS FATCA_MESSAGE_HEADER (
  SendingCompanyIN TEXT, TransmittingCountry TEXT, ReceivingCountry TEXT, MessageType TEXT,
  Warning TEXT, Contact TEXT, MessageRefId TEXT, CorrMessageRefId TEXT, ReportingPeriod TEXT,
  Timestamp TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_REPORTING_FI (
  FATCASrNo TEXT, FilerCategory TEXT, DocTypeIndic TEXT, DocRefId TEXT, CorrMessageRefId TEXT,
  CorrDocRefId TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_REPORTING_FI_DTL (
  FATCASrNo TEXT, ResCountryCode TEXT, TIN TEXT, TINIssuingCountry TEXT, NameType TEXT,
  Name TEXT, CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT, Street TEXT,
  BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT,
  POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_SPONSOR_GROUP (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, FilerCategory TEXT, DocTypeIndic TEXT, DocRefId TEXT,
  CorrMessageRefId TEXT, CorrDocRefId TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_SPONSOR (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ResCountryCode TEXT, TIN TEXT, TINIssuingCountry TEXT,
  NameType TEXT, Name TEXT, CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT,
  Street TEXT, BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT,
  DistrictName TEXT, POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_INTERMEDIARY_GROUP (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, DocTypeIndic TEXT, DocRefId TEXT,
  CorrMessageRefId TEXT, CorrDocRefId TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_INTERMEDIARY (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ResCountryCode TEXT, TIN TEXT, TINIssuingCountry TEXT,
  NameType TEXT, Name TEXT, CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT,
  Street TEXT, BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT,
  DistrictName TEXT, POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_NIL_REPORT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, DocTypeIndic TEXT, DocRefId TEXT,
  CorrMessageRefId TEXT, CorrDocRefId TEXT, NoAccToReport TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_ACCOUNT_REPORT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, DocTypeIndic TEXT,
  DocRefId TEXT, CorrMessageRefId TEXT, CorrDocRefId TEXT, AccountNumber TEXT,
  AccountNumberType TEXT, AccountClosed TEXT, AcctHolderType TEXT, AccountBalance TEXT,
  AccountBalanceCurrCode TEXT, PoolReportReportingFIGIIN TEXT, PoolReportMessageRef TEXT,
  PoolReportDocRef TEXT, ItemName TEXT, ItemContent TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_AR_PAYMENT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, PaymentType TEXT,
  PaymentTypeDesc TEXT, PaymentAmount TEXT, PaymentCurrCode TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_AR_INDIVIDUAL (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, ResCountryCode TEXT,
  TIN TEXT, TINIssuingCountry TEXT, PrecedingTitle TEXT, Title TEXT, NameType TEXT,
  FirstNameType TEXT, FirstName TEXT, MiddleNameType TEXT, MiddleName TEXT, NamePrefix TEXT,
  LastNameType TEXT, LastName TEXT, GenerationIdentifier TEXT, Suffix TEXT, GeneralSuffix TEXT,
  CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT, Street TEXT,
  BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT,
  POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT, Nationality TEXT, BirthDate TEXT,
  CityBIR TEXT, CitySubentity TEXT, CountryCodeBIR TEXT, FormerCountryName TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_AR_ORGANISATION (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, ResCountryCode TEXT,
  TIN TEXT, TINIssuingCountry TEXT, NameType TEXT, Name TEXT, CountryCode TEXT,
  LegalAddressType TEXT, AddressFree TEXT, Street TEXT, BuildingIdentifier TEXT,
  SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT, POB TEXT, PostCode TEXT,
  City TEXT, CountrySubentity TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_SO_INDIVIDUAL (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, ReportingGroupSOSrNo TEXT,
  ResCountryCode TEXT, TIN TEXT, TINIssuingCountry TEXT, PrecedingTitle TEXT, Title TEXT,
  NameType TEXT, FirstNameType TEXT, FirstName TEXT, MiddleNameType TEXT, MiddleName TEXT,
  NamePrefix TEXT, LastNameType TEXT, LastName TEXT, GenerationIdentifier TEXT, Suffix TEXT,
  GeneralSuffix TEXT, CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT, Street TEXT,
  BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT,
  POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT, Nationality TEXT, BirthDate TEXT,
  CityBIR TEXT, CitySubentity TEXT, CountryCodeBIR TEXT, FormerCountryName TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_SO_ORGANISATION (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, ReportingGroupSOSrNo TEXT,
  ResCountryCode TEXT, TIN TEXT, TINIssuingCountry TEXT, NameType TEXT, Name TEXT,
  CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT, Street TEXT,
  BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT,
  POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT
);
CREATE TABLE IF NOT EXISTS FATCA_POOL_REPORT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, DocTypeIndic TEXT, DocRefId TEXT,
  CorrMessageRefId TEXT, CorrDocRefId TEXT, AccountCount TEXT, AccountPoolReportType TEXT,
  PoolBalance TEXT, currCode TEXT
);
CREATE TABLE IF NOT EXISTS CRS_MESSAGE_HEADER (
  AeoiId TEXT, FIName TEXT, AttentionNote TEXT, Contact TEXT, MessageRefId TEXT,
  MessageTypeIndic TEXT, ReturnYear TEXT, Timestamp TEXT
);
CREATE TABLE IF NOT EXISTS CRS_ACCOUNT_REPORT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, DocTypeIndic TEXT,
  DocRefId TEXT, CorrFileSerialNumber TEXT, CorrDocRefId TEXT, CorrAccountNumber TEXT,
  AccountNumber TEXT, AccountNumberType TEXT, UndocumentedAccount TEXT, ClosedAccount TEXT,
  DormantAccount TEXT, AcctHolderType TEXT, CtrlgPersonType TEXT, AccountBalance TEXT,
  AccountBalanceCurrCode TEXT
);
CREATE TABLE IF NOT EXISTS CRS_AR_PAYMENT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, PaymentType TEXT,
  PaymentAmount TEXT, PaymentCurrCode TEXT
);
CREATE TABLE IF NOT EXISTS CRS_AR_INDIVIDUAL (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, ResCountryCode TEXT,
  TIN TEXT, TINIssuingCountry TEXT, PrecedingTitle TEXT, Title TEXT, NameType TEXT,
  FirstName TEXT, MiddleName TEXT, NamePrefix TEXT, LastName TEXT, GenerationIdentifier TEXT,
  Suffix TEXT, GeneralSuffix TEXT, CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT,
  Street TEXT, BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT,
  DistrictName TEXT, POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT, BirthDate TEXT,
  CityBIR TEXT, CitySubentity TEXT, CountryCodeBIR TEXT, FormerCountryName TEXT
);
CREATE TABLE IF NOT EXISTS CRS_AR_ORGANISATION (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT, ResCountryCode TEXT,
  ID_NO TEXT, INIssuingCountry TEXT, INTYPE TEXT, NameType TEXT, Name TEXT, CountryCode TEXT,
  LegalAddressType TEXT, AddressFree TEXT, Street TEXT, BuildingIdentifier TEXT,
  SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT, POB TEXT, PostCode TEXT,
  City TEXT, CountrySubentity TEXT
);
CREATE TABLE IF NOT EXISTS CRS_POOL_REPORT (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, DocTypeIndic TEXT, DocRefId TEXT,
  CorrMessageRefId TEXT, CorrDocRefId TEXT, AccountCount TEXT, AccountPoolReportType TEXT,
  PoolBalance TEXT, currCode TEXT
);
CREATE TABLE IF NOT EXISTS CRS_CONTROLLING_PERSON (
  FATCASrNo TEXT, ReportingGroupSrNo TEXT, ReportingGroupARSrNo TEXT,
  ReportingGroupCTRLSrNo TEXT, ResCountryCode TEXT, TIN TEXT, TINIssuingCountry TEXT,
  PrecedingTitle TEXT, Title TEXT, NameType TEXT, FirstName TEXT, MiddleName TEXT,
  NamePrefix TEXT, LastName TEXT, GenerationIdentifier TEXT, Suffix TEXT, GeneralSuffix TEXT,
  CountryCode TEXT, LegalAddressType TEXT, AddressFree TEXT, Street TEXT,
  BuildingIdentifier TEXT, SuiteIdentifier TEXT, FloorIdentifier TEXT, DistrictName TEXT,
  POB TEXT, PostCode TEXT, City TEXT, CountrySubentity TEXT, BirthDate TEXT, CityBIR TEXT,
  CitySubentity TEXT, CountryCodeBIR TEXT, FormerCountryName TEXT
);
INSERT IGNORE INTO TBL_MASTERTABLES (ID, TABLE_NAME, DESCRIPTION) VALUES
  (1, 'FATCA_MESSAGE_HEADER', 'FATCA message header'),
  (2, 'FATCA_REPORTING_FI', 'FATCA reporting FI: filer category and doc spec'),
  (3, 'FATCA_REPORTING_FI_DTL', 'FATCA reporting FI: country, TIN, name and address'),
  (4, 'FATCA_SPONSOR_GROUP', 'FATCA reporting group sponsor: filer category and doc spec'),
  (5, 'FATCA_SPONSOR', 'FATCA reporting group sponsor: country, TIN, name and address'),
  (6, 'FATCA_INTERMEDIARY_GROUP', 'FATCA reporting group intermediary: doc spec'),
  (7, 'FATCA_INTERMEDIARY', 'FATCA reporting group intermediary: country, TIN, name and address'),
  (8, 'FATCA_NIL_REPORT', 'FATCA nil report'),
  (9, 'FATCA_ACCOUNT_REPORT', 'FATCA account report'),
  (10, 'FATCA_AR_PAYMENT', 'FATCA account report payment'),
  (11, 'FATCA_AR_INDIVIDUAL', 'FATCA account holder, individual'),
  (12, 'FATCA_AR_ORGANISATION', 'FATCA account holder, organisation'),
  (13, 'FATCA_SO_INDIVIDUAL', 'FATCA substantial owner, individual'),
  (14, 'FATCA_SO_ORGANISATION', 'FATCA substantial owner, organisation'),
  (15, 'FATCA_POOL_REPORT', 'FATCA pool report'),
  (16, 'CRS_MESSAGE_HEADER', 'CRS message header'),
  (17, 'CRS_ACCOUNT_REPORT', 'CRS account report'),
  (18, 'CRS_AR_PAYMENT', 'CRS account report payment'),
  (19, 'CRS_AR_INDIVIDUAL', 'CRS account holder, individual'),
  (20, 'CRS_AR_ORGANISATION', 'CRS account holder, organisation'),
  (21, 'CRS_POOL_REPORT', 'CRS pool report'),
  (22, 'CRS_CONTROLLING_PERSON', 'CRS controlling person');

CREATE TABLE IF NOT EXISTS TBL_HISTORY (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  USERID VARCHAR(100) NULL,
  REPORTING_DATE DATETIME,
  RETURN_NAME VARCHAR(100),
  STATUS VARCHAR(20),
  OUTPUT_FILE VARCHAR(255),
  File_Path TEXT
);

DELIMITER //
DROP PROCEDURE IF EXISTS Sp_Get_ReportingSrNo //
CREATE PROCEDURE Sp_Get_ReportingSrNo ()
BEGIN
  SELECT FATCASrNo, ReportingGroupSrNo FROM FATCA_SPONSOR_GROUP
  UNION SELECT FATCASrNo, ReportingGroupSrNo FROM FATCA_INTERMEDIARY_GROUP
  UNION SELECT FATCASrNo, ReportingGroupSrNo FROM FATCA_NIL_REPORT
  UNION SELECT FATCASrNo, ReportingGroupSrNo FROM FATCA_ACCOUNT_REPORT
  UNION SELECT FATCASrNo, ReportingGroupSrNo FROM FATCA_POOL_REPORT
  ORDER BY FATCASrNo, ReportingGroupSrNo;
END //
DROP PROCEDURE IF EXISTS Sp_Get_ReportingARSrNo //
CREATE PROCEDURE Sp_Get_ReportingARSrNo ()
BEGIN
  SELECT DISTINCT FATCASrNo, ReportingGroupSrNo, ReportingGroupARSrNo FROM FATCA_ACCOUNT_REPORT;
END //
DROP PROCEDURE IF EXISTS Sp_Get_ReportingSOSrNo //
CREATE PROCEDURE Sp_Get_ReportingSOSrNo ()
BEGIN
  SELECT FATCASrNo, ReportingGroupSrNo, ReportingGroupARSrNo, ReportingGroupSOSrNo FROM FATCA_SO_INDIVIDUAL
  UNION SELECT FATCASrNo, ReportingGroupSrNo, ReportingGroupARSrNo, ReportingGroupSOSrNo FROM FATCA_SO_ORGANISATION;
END //
DROP PROCEDURE IF EXISTS Sp_Get_ReportingSrNo_CRS //
CREATE PROCEDURE Sp_Get_ReportingSrNo_CRS ()
BEGIN
  SELECT FATCASrNo, ReportingGroupSrNo FROM CRS_ACCOUNT_REPORT
  UNION SELECT FATCASrNo, ReportingGroupSrNo FROM CRS_POOL_REPORT
  ORDER BY FATCASrNo, ReportingGroupSrNo;
END //
DROP PROCEDURE IF EXISTS Sp_Get_ReportingARSrNo_CRS //
CREATE PROCEDURE Sp_Get_ReportingARSrNo_CRS ()
BEGIN
  SELECT DISTINCT FATCASrNo, ReportingGroupSrNo, ReportingGroupARSrNo FROM CRS_ACCOUNT_REPORT;
END //
DROP PROCEDURE IF EXISTS Sp_Get_ReportingSR_CTRLP //
CREATE PROCEDURE Sp_Get_ReportingSR_CTRLP ()
BEGIN
  SELECT DISTINCT FATCASrNo, ReportingGroupSrNo, ReportingGroupARSrNo, ReportingGroupCTRLSrNo FROM CRS_CONTROLLING_PERSON;
END //
DELIMITER ;

-- Excel import through a column mapping (FrmFetchMapping, FrmMappingDyanamic): the sheets of a
-- table's workbook with their header and value ranges, and which sheet column fills which
-- table column (FILED_MAPP is the sheet id followed by the provider's column name, as "7F3").
CREATE TABLE IF NOT EXISTS TBL_QUERY_MASTER_TABLE (
  SHEET_ID INT AUTO_INCREMENT PRIMARY KEY,
  TBL_ID INT,
  SHEET_NAME VARCHAR(100),
  IS_PRIMARY VARCHAR(5),
  COL_STRT_INDX VARCHAR(20),
  COL_END_INDX VARCHAR(20),
  VAL_STRT_INDX VARCHAR(20),
  VAL_END_INDX VARCHAR(20),
  PRIMARY_COL VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS FETCH_MAPPING_DTL (
  TBL_ID INT,
  COL_NAME VARCHAR(100),
  FILED_MAPP VARCHAR(50),
  COLUMN_INDEX INT
);

DELIMITER //
DROP PROCEDURE IF EXISTS Sp_SaveSheetDetail //
CREATE PROCEDURE Sp_SaveSheetDetail (p_TBL_ID INT, p_SHEET_NAME VARCHAR(100), p_IS_PRIMARY VARCHAR(5), p_COL_STRT_INDX VARCHAR(20), p_COL_END_INDX VARCHAR(20), p_VAL_STRT_INDX VARCHAR(20), p_VAL_END_INDX VARCHAR(20), p_PRIMARY_COL VARCHAR(20))
BEGIN
  IF EXISTS (SELECT 1 FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = p_TBL_ID AND SHEET_NAME = p_SHEET_NAME) THEN
    UPDATE TBL_QUERY_MASTER_TABLE SET IS_PRIMARY = p_IS_PRIMARY, COL_STRT_INDX = p_COL_STRT_INDX, COL_END_INDX = p_COL_END_INDX,
      VAL_STRT_INDX = p_VAL_STRT_INDX, VAL_END_INDX = p_VAL_END_INDX, PRIMARY_COL = p_PRIMARY_COL
    WHERE TBL_ID = p_TBL_ID AND SHEET_NAME = p_SHEET_NAME;
  ELSE
    INSERT INTO TBL_QUERY_MASTER_TABLE (TBL_ID, SHEET_NAME, IS_PRIMARY, COL_STRT_INDX, COL_END_INDX, VAL_STRT_INDX, VAL_END_INDX, PRIMARY_COL)
    VALUES (p_TBL_ID, p_SHEET_NAME, p_IS_PRIMARY, p_COL_STRT_INDX, p_COL_END_INDX, p_VAL_STRT_INDX, p_VAL_END_INDX, p_PRIMARY_COL);
  END IF;
  SELECT SHEET_ID FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = p_TBL_ID AND SHEET_NAME = p_SHEET_NAME;
END //

DROP PROCEDURE IF EXISTS SP_GET_MAPPING_DTL //
CREATE PROCEDURE SP_GET_MAPPING_DTL (p_TBL_ID INT)
BEGIN
  SELECT m.ID AS TBL_ID, c.COLUMN_NAME AS COL_NAME, d.FILED_MAPP, c.ORDINAL_POSITION AS COLUMN_INDEX
  FROM TBL_MASTERTABLES m
  JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = m.TABLE_NAME
  LEFT JOIN FETCH_MAPPING_DTL d ON d.TBL_ID = m.ID AND d.COL_NAME = c.COLUMN_NAME
  WHERE m.ID = p_TBL_ID
  ORDER BY c.ORDINAL_POSITION;
END //
DELIMITER ;
