-- The program's own settings database (MySQL/MariaDB): mail protocols and setup, trading partners,
-- messages and their attachments, message rules and statuses, the message monitoring services
-- and the export filters. The queries that read and write it are in SQLQueries.Queries.

CREATE TABLE mail_protocol (
    MailProtocolID INT NOT NULL PRIMARY KEY,
    MailProtocol VARCHAR(50) NOT NULL
);

INSERT INTO mail_protocol (MailProtocolID, MailProtocol) VALUES
    (1, 'POP3/Email'), (2, 'SMTP'), (3, 'Folder'), (4, 'eBay'), (5, 'OSCommerce');

CREATE TABLE mail_setup (
    MailProtocolID INT,
    InPort INT,
    OutPort INT,
    IsSSL BOOLEAN,
    IncomingServer VARCHAR(255),
    OutgoingServer VARCHAR(255),
    UserName VARCHAR(255),
    Email VARCHAR(255),
    Password VARCHAR(255),
    IsAuto BOOLEAN,
    IsSend BOOLEAN,
    IsReceive BOOLEAN,
    ScheduleInMin INT
);

CREATE TABLE trading_partner_schema (
    TradingPartnerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    TPName VARCHAR(255) NOT NULL,
    MailProtocolID INT,
    EmailID VARCHAR(255),
    AlternateEmailID VARCHAR(255),
    ClientID VARCHAR(255),
    XSDLocation VARCHAR(255),
    UserName VARCHAR(255),
    Password VARCHAR(255),
    eBayAuthToken TEXT,
    eBayDevId VARCHAR(255),
    eBayCertID VARCHAR(255),
    eBayAppId VARCHAR(255),
    eBayItemMapping VARCHAR(255),
    eBayItemName VARCHAR(255),
    eBayDiscountItem VARCHAR(255),
    eBayType VARCHAR(50),
    OSCWebStoreUrl VARCHAR(255),
    OSCPort VARCHAR(10),
    OSCDatabase VARCHAR(255),
    ShippingItem VARCHAR(255),
    SSHHostName VARCHAR(255),
    SSHPortNo VARCHAR(10),
    SSHUserName VARCHAR(255),
    SSHPassword VARCHAR(255),
    DBPrefix VARCHAR(50),
    AccountNumber VARCHAR(50),
    AccountCode VARCHAR(50),
    AEState VARCHAR(50),
    CompanyName VARCHAR(255),
    CompanyPhone VARCHAR(50),
    AEType VARCHAR(50),
    CannoteNumber VARCHAR(50),
    LastUpdatedDate VARCHAR(50)
);

CREATE TABLE message_status (
    StatusId INT NOT NULL PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

CREATE TABLE message_schema (
    MessageID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MessageDate DATETIME,
    Status INT,
    FromAddress VARCHAR(255),
    Subject VARCHAR(255),
    ReadFlag TINYINT NOT NULL DEFAULT 0,
    TradingPartnerID INT,
    MailProtocolID INT
);

CREATE TABLE mail_attachment (
    AttachID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MessageID INT NOT NULL,
    AttachName VARCHAR(255),
    AttachFile LONGBLOB,
    Status INT
);

CREATE TABLE message_rule (
    RuleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(255) NOT NULL,
    TradingPartner VARCHAR(255),
    MsgExactMatch VARCHAR(255),
    MsgSpecificWordMatch VARCHAR(255),
    FileExactMatch VARCHAR(255),
    FileSpecificWordMatch VARCHAR(255),
    TransactionType VARCHAR(100),
    UseMapping VARCHAR(255),
    SuccessStatus VARCHAR(50),
    ErrorStatus VARCHAR(50),
    RuleStatus VARCHAR(20),
    SoundChime BOOLEAN,
    SoundAlarm BOOLEAN
);

CREATE TABLE message_monitor (
    MonitorId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(40) NOT NULL UNIQUE,
    Folder VARCHAR(255) NOT NULL,
    Period VARCHAR(20) NOT NULL,
    IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE export_filter (
    DataType VARCHAR(100) NOT NULL PRIMARY KEY,
    LastExportDate DATETIME
);
