-- wellaNex schema and seed rows (SQL Server syntax; the start loads it into a new stand-in database).
CREATE TABLE tsbPayee (
    tsbPayeeNo NVARCHAR(15) NOT NULL,
    tsbPayeeKind NVARCHAR(1) NOT NULL,
    tsbYear INT NULL,
    tsbPayeeName NVARCHAR(100) NULL,
    tsbPayeeRoleNo NVARCHAR(10) NULL,
    tsbPayeePropertyNo NVARCHAR(10) NULL,
    tsbCityID NVARCHAR(10) NULL,
    tsbCityAreaNo NVARCHAR(10) NULL,
    CreateDate DATETIME NULL,
    StopFlag NVARCHAR(1) NULL,
    StopDate DATETIME NULL,
    PRIMARY KEY (tsbPayeeNo, tsbPayeeKind)
);
CREATE TABLE tsbCity (tsbCityID NVARCHAR(10) NOT NULL PRIMARY KEY, tsbCityName NVARCHAR(50) NOT NULL);
CREATE TABLE tsbCityArea (
    tsbCityID NVARCHAR(10) NOT NULL,
    tsbCityAreaNo NVARCHAR(10) NOT NULL,
    tsbCityAreaName NVARCHAR(50) NOT NULL,
    PRIMARY KEY (tsbCityID, tsbCityAreaNo)
);
CREATE TABLE tsbPayeeRole (tsbPayeeRoleNo NVARCHAR(10) NOT NULL PRIMARY KEY, tsbPayeeRoleName NVARCHAR(50) NOT NULL);
CREATE TABLE tsbPayeeProperty (tsbPayeePropertyNo NVARCHAR(10) NOT NULL PRIMARY KEY, tsbPayeePropertyName NVARCHAR(50) NOT NULL);
CREATE TABLE actWay (acwYear INT NOT NULL PRIMARY KEY, acwNo INT NOT NULL);

INSERT INTO tsbCity (tsbCityID, tsbCityName) VALUES ('1', '臺北市');
INSERT INTO tsbCity (tsbCityID, tsbCityName) VALUES ('2', '新北市');
INSERT INTO tsbCity (tsbCityID, tsbCityName) VALUES ('3', '臺中市');
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName) VALUES ('1', '100', '中正區');
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName) VALUES ('1', '106', '大安區');
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName) VALUES ('2', '220', '板橋區');
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName) VALUES ('2', '231', '新店區');
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName) VALUES ('3', '400', '中區');
INSERT INTO tsbCityArea (tsbCityID, tsbCityAreaNo, tsbCityAreaName) VALUES ('3', '407', '西屯區');
INSERT INTO tsbPayeeRole (tsbPayeeRoleNo, tsbPayeeRoleName) VALUES ('01', '機關');
INSERT INTO tsbPayeeRole (tsbPayeeRoleNo, tsbPayeeRoleName) VALUES ('02', '學校');
INSERT INTO tsbPayeeRole (tsbPayeeRoleNo, tsbPayeeRoleName) VALUES ('03', '廠商');
INSERT INTO tsbPayeeProperty (tsbPayeePropertyNo, tsbPayeePropertyName) VALUES ('1', '公營');
INSERT INTO tsbPayeeProperty (tsbPayeePropertyNo, tsbPayeePropertyName) VALUES ('2', '民營');
INSERT INTO actWay (acwYear, acwNo) VALUES (2026, 0);
