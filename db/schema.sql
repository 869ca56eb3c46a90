CREATE DATABASE IF NOT EXISTS program CHARACTER SET utf8mb4; USE program;
SET NAMES utf8mb4;

-- Program: core schema (users, departments, roles, category lists) and seed.
-- Re-runnable: base tables are dropped and made again, views are replaced.
-- One base table per thing; every other name the code uses is a view onto it (DESIGN.md "One whole: data").

-- ---------------------------------------------------------------------------
-- Functions the T-SQL of the program calls
-- ---------------------------------------------------------------------------
DROP FUNCTION IF EXISTS getdate;
CREATE FUNCTION getdate() RETURNS DATETIME NOT DETERMINISTIC NO SQL RETURN NOW();

-- to_date(text, Oracle-style mask such as 'yyyy-mm-dd hh24:mi:ss'); the text taken as a datetime when the mask does not fit
DROP FUNCTION IF EXISTS to_date;
CREATE FUNCTION to_date(s VARCHAR(100), fmt VARCHAR(100)) RETURNS DATETIME DETERMINISTIC NO SQL
RETURN IFNULL(STR_TO_DATE(s,
  REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(LOWER(fmt),
    'yyyy', '%Y'), 'yy', '%y'), 'hh24', '%H'), 'hh', '%h'), 'mi', '%i'), 'ss', '%s'), 'mm', '%m'), 'dd', '%d')),
  CAST(s AS DATETIME));

-- ---------------------------------------------------------------------------
-- Base tables
-- ---------------------------------------------------------------------------
DROP TABLE IF EXISTS DcUser;
CREATE TABLE DcUser (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName varchar(50) NOT NULL DEFAULT '',
  Password varchar(50) NOT NULL DEFAULT '',   -- upper-case hex MD5
  RealName varchar(50) NOT NULL DEFAULT '',
  Status int NOT NULL DEFAULT 0,               -- 0 = active, 1 = deleted (User.aspx)
  tbNum int NOT NULL DEFAULT 10,               -- rows per list page
  DepID int NOT NULL DEFAULT 0,
  RoleID int NOT NULL DEFAULT 0,
  Sex int NOT NULL DEFAULT 0,
  Tel varchar(50) NOT NULL DEFAULT '',
  Mob varchar(50) NOT NULL DEFAULT '',
  Email varchar(100) NOT NULL DEFAULT '',
  RegTime datetime NULL                        -- [users].regtime (Setting/UserAdd)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS department;
CREATE TABLE department (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(100) NOT NULL DEFAULT '',
  PID int NOT NULL DEFAULT 0,                  -- parent, 0 = top
  Sort int NOT NULL DEFAULT 0,
  orderno int AS (Sort) VIRTUAL,               -- Setting/Department: order by orderno
  level int NOT NULL DEFAULT 1                 -- Setting/Department: depth, 1 = top (set by the trigger below)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TRIGGER department_level BEFORE INSERT ON department FOR EACH ROW
SET NEW.level = IFNULL((SELECT d.level FROM department d WHERE d.ID = NEW.PID), 0) + 1;

DROP TABLE IF EXISTS roles;
CREATE TABLE roles (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(100) NOT NULL DEFAULT '',
  pstr text                                    -- the role's permission codes, comma separated
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS ApTaoZhuang;
CREATE TABLE ApTaoZhuang (                     -- category list types
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(100) NOT NULL DEFAULT ''
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS DcCustom;
CREATE TABLE DcCustom (                        -- category list entries
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Type int NOT NULL DEFAULT 0,                 -- ApTaoZhuang.ID
  Name varchar(100) NOT NULL DEFAULT '',
  Rank int NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------
-- Users: views onto DcUser
-- ---------------------------------------------------------------------------
-- Setting/UserAdd (insert), Setting/ChangePW (select, update): plain single-table view
CREATE OR REPLACE VIEW users AS
  SELECT ID AS id, UserName AS username, Password AS password, RealName AS name, Sex AS sex,
         DepID AS org, RoleID AS position, Tel AS tel, Mob AS mob, Email AS email,
         RegTime AS regtime, Status AS islocked
  FROM DcUser;

-- Setting/User (select, update Status/Password), Setting/UserEdit (select *, update): plain single-table view
CREATE OR REPLACE VIEW demo_Users AS
  SELECT ID, UserName AS Username, Password, RealName AS Name, Sex, DepID AS DeptID, RoleID,
         Tel, Mob, Email, Status
  FROM DcUser;

-- BaseTool.GetDeptIdByUid/GetUserName/GetUserNameArr
CREATE OR REPLACE VIEW gk_sys_user AS
  SELECT ID AS uid, DepID AS dept, RealName AS uname FROM DcUser;

-- Generalize/GeneralizeView
CREATE OR REPLACE VIEW DMP_Users AS
  SELECT ID AS Uid, RealName AS Uname FROM DcUser;

-- Schedule/ScheduleView
CREATE OR REPLACE VIEW Formal_User AS
  SELECT ID AS Id, RealName AS Name FROM DcUser;

-- Meeting/MeetingEdit
CREATE OR REPLACE VIEW SUser AS
  SELECT ID, RealName AS Name FROM DcUser;

-- News/NewsView
CREATE OR REPLACE VIEW LgFBaseUser AS
  SELECT ID, RealName FROM DcUser;

-- Ui/ChooseDU: State=0 = active, as Status
CREATE OR REPLACE VIEW sys_UserInfo AS
  SELECT ID AS UserID, RealName AS U_ZName, Email AS E_Mail, Tel, Status AS State, DepID
  FROM DcUser;

-- BasePage.SetMyPurview: rid = the user's role
CREATE OR REPLACE VIEW Sys_Member AS
  SELECT ID AS id, RoleID AS rid FROM DcUser;

-- Schedule/ScheduleList
CREATE OR REPLACE VIEW tf_User AS
  SELECT ID AS F_UserId, DepID AS F_DepartmentId FROM DcUser;

-- Tool: AccessInfo = the user's role's codes
CREATE OR REPLACE VIEW t_workflowuser AS
  SELECT u.ID AS workflowuserid, r.pstr AS AccessInfo
  FROM DcUser u LEFT JOIN roles r ON r.ID = u.RoleID;

-- ---------------------------------------------------------------------------
-- Departments: views onto department
-- ---------------------------------------------------------------------------
-- BaseTool.GetDeptChild/GetDeptName/GetPStr: sid and topid = parent
CREATE OR REPLACE VIEW gk_sys_dept AS
  SELECT ID AS id, PID AS sid, PID AS topid, Name AS dname, Sort AS sort FROM department;

-- Ui/ChooseDept
CREATE OR REPLACE VIEW LgFBaseDept AS
  SELECT ID AS DeptID, Name AS DeptName, PID AS SuperID, Sort AS `Order` FROM department;

-- Ui/ChooseDU
CREATE OR REPLACE VIEW sys_Department AS
  SELECT ID AS DepID, Name AS DepName, PID AS ParentID FROM department;

-- Setting/User
CREATE OR REPLACE VIEW demo_Depts AS
  SELECT ID, Name FROM department;

-- ---------------------------------------------------------------------------
-- Roles: views onto roles
-- ---------------------------------------------------------------------------
-- BasePage.SetMyPurview
CREATE OR REPLACE VIEW Sys_Role AS
  SELECT ID AS id, pstr AS purview FROM roles;

-- Ui/ChooseRole
CREATE OR REPLACE VIEW sys_RoleInfo AS
  SELECT ID AS RoleID, Name AS RoleName FROM roles;

-- Setting/User
CREATE OR REPLACE VIEW demo_DeptRole AS
  SELECT ID AS RoleID, Name AS RoleName FROM roles;

-- ---------------------------------------------------------------------------
-- Category lists: views onto DcCustom (entries kept on Setting/CustomSet)
-- ---------------------------------------------------------------------------
-- Ui/ChooseCS: every entry is offered (state=1); Type lets a page's PName (" and Type=n") pick one list
CREATE OR REPLACE VIEW sys_CompanyInfo AS
  SELECT ID AS CompanyID, Name AS CompanyName, 1 AS state, Type FROM DcCustom;

-- Downtown/DowntownList
CREATE OR REPLACE VIEW SSCS AS
  SELECT ID, Name AS CsName FROM DcCustom;

-- Generalize/GeneralizeView
CREATE OR REPLACE VIEW DMP_Themes AS
  SELECT ID AS Tid, Name AS tname FROM DcCustom;

-- ---------------------------------------------------------------------------
-- Seed
-- ---------------------------------------------------------------------------
INSERT INTO department (ID, Name, PID, Sort) VALUES (1, '总部', 0, 0);

INSERT INTO roles (ID, Name, pstr) VALUES
(1, '管理员', CONCAT_WS(',',
  -- Setting
  '/Pages/Setting/GuideSetting.aspx', '/Pages/Setting/User.aspx',
  '/Pages/Setting/UserAdd.aspx', '/Pages/Setting/Department.aspx', '/Pages/Setting/Roles.aspx',  -- ProSet.cST_UserAdd/cST_Dep/cST_Roles
  'Purpose/ApTaoZhuang',
  -- News
  '70001', '70002',                                  -- Flag.Purview.NewsAdd/NewsEdit
  '001100010008', '001100010010',
  -- Downtown
  'Downtown_Body', '10000004', '10000005',
  -- Meeting
  'Deletor', 'Auditor',
  -- Book
  'p5821', 'p5831', 'p47201', 'p47211', 'p47501', 'p47511',   -- _p.*
  -- Office supplies
  'OS_Add', 'OS_Register', 'OS_Manage',              -- Privilege.办公用品添加/办公用品登记/办公用品管理
  'procurement',
  'Platform_OSout',                                  -- PubConst.Platform_Name_OSout
  -- Generalize
  '10', '20',
  -- Schedule
  '日程管理权限_日程管理_数据权限_全部', '日程管理权限_日程管理_数据权限_部门',
  -- Search
  '公文签报|查阅全部', '公文签报|查阅下属', '人事管理|查阅全部', '人事管理|查阅下属',
  '费用报销|查阅全部', '费用报销|查阅下属',
  -- Tool: M_Setting
  '308')),
(2, '普通用户', '');

INSERT INTO DcUser (ID, UserName, Password, RealName, Status, tbNum, DepID, RoleID, Sex, RegTime)
VALUES (1, 'admin', '21232F297A57A5A743894A0E4A801FC3', '管理员', 0, 10, 1, 1, 0, NOW());

INSERT INTO ApTaoZhuang (ID, Name) VALUES
(1, '新闻类别'),
(2, '交流类别'),
(3, '工作总结主题'),
(4, '工作流程类别');

INSERT INTO DcCustom (Type, Name, Rank) VALUES
(1, '公司新闻', 1),
(1, '通知公告', 2),
(2, '意见建议', 1),
(2, '经验交流', 2),
(3, '日常工作', 1),
(3, '项目工作', 2),
(4, '请假申请', 1),
(4, '费用报销', 2);
