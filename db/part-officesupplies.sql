USE program;

-- 办公用品：OfficeSupplies 是物品本表，OS_list 是同一物品
DROP VIEW IF EXISTS OS_list;
DROP VIEW IF EXISTS OfficeSupplies_Use;
DROP VIEW IF EXISTS PR_pick;
DROP TABLE IF EXISTS OfficeSupplies;
CREATE TABLE OfficeSupplies (
  Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(100) NOT NULL DEFAULT '',
  Inventory int NOT NULL DEFAULT 0,
  Remark text
) DEFAULT CHARSET=utf8mb4;

CREATE OR REPLACE VIEW OS_list AS
  SELECT Id AS id, Name AS name, Inventory AS inventory, Remark AS remark FROM OfficeSupplies;

-- 入库记录
DROP TABLE IF EXISTS OS_set;
CREATE TABLE OS_set (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  listid int NOT NULL DEFAULT 0,
  num int NOT NULL DEFAULT 0,
  remark text,
  settime datetime DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- 领用申请；PR_pick 是同一申请（recpurid = 物品），OfficeSupplies_Use 是已通过的申请（使用记录）
DROP TABLE IF EXISTS OfficeSupplies_Out;
CREATE TABLE OfficeSupplies_Out (
  Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OId int NOT NULL DEFAULT 0,
  Num int NOT NULL DEFAULT 0,
  Remark text,
  UId int NOT NULL DEFAULT 0,
  UName varchar(50) NOT NULL DEFAULT '',
  `DateTime` datetime DEFAULT NULL,
  Approval varchar(20) NOT NULL DEFAULT '待审批'
) DEFAULT CHARSET=utf8mb4;

DROP TRIGGER IF EXISTS OfficeSupplies_Out_UName;
CREATE TRIGGER OfficeSupplies_Out_UName BEFORE INSERT ON OfficeSupplies_Out FOR EACH ROW
  SET NEW.UName = IFNULL((SELECT RealName FROM DcUser WHERE ID = NEW.UId), '');

CREATE OR REPLACE VIEW PR_pick AS
  SELECT Id AS id, OId AS recpurid, Num AS num, UId AS uid, Approval AS approval FROM OfficeSupplies_Out;

CREATE OR REPLACE VIEW OfficeSupplies_Use AS
  SELECT Id, OId, Num, Remark, UId, UName, `DateTime` FROM OfficeSupplies_Out WHERE Approval = '通过';
