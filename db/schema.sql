CREATE DATABASE IF NOT EXISTS program CHARACTER SET utf8mb4; USE program;
SET NAMES utf8mb4;

-- Program: the database (users, departments, roles, category lists, the modules' tables) and seed.
-- Re-runnable: base tables are dropped and made again, views are replaced.
-- One base table per thing; every other name the code uses is a view onto it.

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

-- 新闻：LgFBaseNews 是本表（列表删除、查看更新点击数都用它；UName、TName 由触发器填写）
-- i_News 是同一新闻（新增、编辑所用的名字），LgFBaseNote 是新闻评论
DROP VIEW IF EXISTS i_News;
DROP TABLE IF EXISTS LgFBaseNews;
CREATE TABLE LgFBaseNews (
  id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  csid int NOT NULL DEFAULT 0,                 -- 类别（DcCustom.ID）
  Name varchar(200) NOT NULL DEFAULT '',
  Remark longtext,
  Attachment text,                             -- "path~name" 项，逗号分开
  IfTop int NOT NULL DEFAULT 0,
  UID int NOT NULL DEFAULT 0,                  -- 发布人（DcUser.ID）
  UName varchar(50) NOT NULL DEFAULT '',
  TName varchar(100) NOT NULL DEFAULT '',
  RTime datetime DEFAULT CURRENT_TIMESTAMP,
  ClickRate int NOT NULL DEFAULT 0,
  Hide int NOT NULL DEFAULT 0                  -- DtbHide：1 = 停用
) DEFAULT CHARSET=utf8mb4;

CREATE TRIGGER LgFBaseNews_names_ins BEFORE INSERT ON LgFBaseNews FOR EACH ROW
SET NEW.UName = IFNULL((SELECT RealName FROM DcUser WHERE ID = NEW.UID), ''),
    NEW.TName = IFNULL((SELECT Name FROM DcCustom WHERE ID = NEW.csid), '');

CREATE TRIGGER LgFBaseNews_names_upd BEFORE UPDATE ON LgFBaseNews FOR EACH ROW
SET NEW.UName = IFNULL((SELECT RealName FROM DcUser WHERE ID = NEW.UID), ''),
    NEW.TName = IFNULL((SELECT Name FROM DcCustom WHERE ID = NEW.csid), '');

-- 新增、编辑所用的名字
CREATE OR REPLACE VIEW i_News AS
  SELECT id AS ID, csid AS TID, Name AS Title, Remark AS Content, Attachment AS attachment,
         IfTop AS iftop, UID AS adduid, RTime AS addtime
  FROM LgFBaseNews;

DROP TABLE IF EXISTS LgFBaseNote;
CREATE TABLE LgFBaseNote (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NID int NOT NULL DEFAULT 0,                  -- LgFBaseNews.id
  Remark text,
  RegUserID int NOT NULL DEFAULT 0,
  IfHide varchar(10) NOT NULL DEFAULT 'False', -- 'True' = 匿名
  Active varchar(10) NOT NULL DEFAULT 'True'
) DEFAULT CHARSET=utf8mb4;

-- 公众交流：OA_Downtown_Body 是本表；View_OA_Downtown（带类别名、作者名）和 LimsDowntown（列表、删除）是同一交流
-- SSCS（类别）见上文
DROP VIEW IF EXISTS View_OA_Downtown;
DROP VIEW IF EXISTS LimsDowntown;
DROP TABLE IF EXISTS OA_Downtown_Body;
CREATE TABLE OA_Downtown_Body (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TID int NOT NULL DEFAULT 0,                  -- 类别（DcCustom.ID）
  Name varchar(200) NOT NULL DEFAULT '',
  Remark longtext,
  Attachment text,                             -- "path~name" 项，逗号分开
  IfTop int NOT NULL DEFAULT 0,
  Uid int NOT NULL DEFAULT 0,                  -- 发布人（DcUser.ID）
  ClickNum int NOT NULL DEFAULT 0,
  RTime datetime DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- 编辑、查看所用的名字
CREATE OR REPLACE VIEW View_OA_Downtown AS
  SELECT b.ID, b.TID, b.Name, b.Remark, b.Attachment, b.IfTop, b.Uid, b.ClickNum, b.RTime,
         c.Name AS TName, u.RealName AS UName
  FROM OA_Downtown_Body b
  LEFT JOIN DcCustom c ON c.ID = b.TID
  LEFT JOIN DcUser u ON u.ID = b.Uid;

-- 列表所用的名字（单表视图，可删除）
CREATE OR REPLACE VIEW LimsDowntown AS
  SELECT ID, TID AS CsID, Name, Remark, Attachment AS FileUrl, IfTop, Uid, ClickNum, RTime
  FROM OA_Downtown_Body;

-- 会议申请：申请人姓名 UName 由触发器按 Applicant 从 DcUser 填入
DROP TABLE IF EXISTS SMeeting;
CREATE TABLE SMeeting (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(200),
  Involved text,
  STime datetime NULL,
  Place varchar(200),
  TimeL varchar(50),
  Remark longtext,
  Attachment text,
  Applicant int,
  UName varchar(50)
) DEFAULT CHARSET=utf8mb4;

DROP TRIGGER IF EXISTS SMeeting_bi;
CREATE TRIGGER SMeeting_bi BEFORE INSERT ON SMeeting FOR EACH ROW
  SET NEW.UName = (SELECT RealName FROM DcUser WHERE ID = NEW.Applicant);

-- Address book (Book): LIMS_BOOK is the table; XTBook and V_Book are its other names.

DROP TABLE IF EXISTS LIMS_BOOK;
CREATE TABLE LIMS_BOOK (                       -- Book/BookEdit (select *, insert, update)
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(100) NOT NULL DEFAULT '',
  Duty varchar(100) NOT NULL DEFAULT '',
  Email varchar(100) NOT NULL DEFAULT '',
  Mob varchar(50) NOT NULL DEFAULT '',
  Tel varchar(50) NOT NULL DEFAULT '',
  Fax varchar(50) NOT NULL DEFAULT '',
  Company varchar(200) NOT NULL DEFAULT '',
  Addr varchar(200) NOT NULL DEFAULT '',
  Homepage varchar(200) NOT NULL DEFAULT '',
  DepID int NOT NULL DEFAULT 0,                -- the owner: BookEdit writes the user's id (cookie sapZh1b) here
  CreateTime datetime(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),  -- BookList pages by it, newest first
  ReOpeDate datetime NULL                      -- last update
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Book/BookList (select, count, delete): plain single-table view; DUB = the owner
CREATE OR REPLACE VIEW XTBook AS
  SELECT ID AS PKID, DepID AS DUB, Name, Duty, Email, Mob, Tel, Fax, Company, Addr, Homepage, CreateTime
  FROM LIMS_BOOK;

-- Book/BookView: UName = the owner's name
CREATE OR REPLACE VIEW V_Book AS
  SELECT b.ID AS PKID, b.DepID AS DUB, b.Name, b.Duty, b.Email, b.Mob, b.Tel, b.Fax, b.Company, b.Addr,
         b.Homepage, b.CreateTime, u.RealName AS UName
  FROM LIMS_BOOK b LEFT JOIN DcUser u ON u.ID = b.DepID;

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

-- Schedules: Schedule is the table; OA_Emergency, OA_Emprecord and OA_EmergencyGrade are its other names;
-- tf_User (above) names the users.

DROP TABLE IF EXISTS Schedule;
CREATE TABLE Schedule (                        -- Schedule/ScheduleAdd, ScheduleEdit, ScheduleView
  Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name varchar(200) NOT NULL DEFAULT '',
  ExeTime datetime NULL,                       -- the schedule's date
  Grade int NOT NULL DEFAULT 0,                -- a ddlGrade choice (OA_EmergencyGrade)
  UserId int NOT NULL DEFAULT 0,               -- the owner
  AddTime datetime NULL,
  FinishTime datetime NULL                     -- set when marked finished (ScheduleList FinishValue)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Schedule/ScheduleList (select, update F_FinishTime): single-table view
CREATE OR REPLACE VIEW OA_Emergency AS
  SELECT Id AS F_EmergencyID, Name AS F_Title, ExeTime AS F_Start, ExeTime AS F_StartTime, ExeTime AS F_EndTime,
         Grade AS F_GradeId, Grade AS F_EmergencyGradeId, FinishTime AS F_FinishTime, 0 AS F_IsDelete
  FROM Schedule;

-- Schedule/ScheduleList: whose schedule it is
CREATE OR REPLACE VIEW OA_Emprecord AS
  SELECT Id AS F_EmergencyID, UserId AS F_UserId FROM Schedule;

-- Schedule/ScheduleList: the grades, as the pages' ddlGrade offers them
CREATE OR REPLACE VIEW OA_EmergencyGrade AS
  SELECT 1 AS F_EmergencyGradeId, '一般' AS F_Name
  UNION ALL SELECT 2, '重要'
  UNION ALL SELECT 3, '紧急';

-- 工作总结：Generalize（TableName.TB_Generalize）是本表；DMP_PM_Generalize、DraveNor_Generalize 是同一总结
DROP VIEW IF EXISTS DMP_PM_Generalize;
DROP VIEW IF EXISTS DraveNor_Generalize;
DROP TABLE IF EXISTS Generalize;
CREATE TABLE Generalize (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CSID int NOT NULL DEFAULT 0,
  Substance text,
  Share text,
  Problem text,
  Solution text,
  Plans text,
  Comments text,
  CommentUser int NOT NULL DEFAULT 0,
  CommentTime datetime NULL,
  CreateUser int NOT NULL DEFAULT 0,
  CreateTime datetime DEFAULT CURRENT_TIMESTAMP,
  isdel int NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

-- 新增、查看所用的名字（Tid = 类别，Uid = 作者）
CREATE OR REPLACE VIEW DMP_PM_Generalize AS
  SELECT ID AS Pk_GID, CSID AS Tid, Substance AS substance, Share AS share, Problem AS problem,
         Solution AS solution, Plans AS plans, Comments, CommentUser, CommentTime AS commentTime,
         CreateUser AS Uid, CreateTime AS RTime, isdel
  FROM Generalize;

-- 列表所用的名字（ItemID = 类别，Title = 类别名，CreatMan = 作者，ThisMan/ThisDept = 作者姓名、部门）
CREATE OR REPLACE VIEW DraveNor_Generalize AS
  SELECT g.ID, g.CSID AS ItemID, c.Name AS Title, g.Substance AS Content, u.RealName AS ThisMan,
         d.Name AS ThisDept, g.Share AS Public, g.CreateTime AS CreatDateTime, g.CreateUser AS CreatMan, g.isdel
  FROM Generalize g
  LEFT JOIN DcCustom c ON c.ID = g.CSID
  LEFT JOIN DcUser u ON u.ID = g.CreateUser
  LEFT JOIN department d ON d.ID = u.DepID;

-- 工作流：类别名 TName、创建人姓名 UName 由触发器填入；Rstate 审核状态（1 = 已审核）
DROP TABLE IF EXISTS WF_Workflow;
CREATE TABLE WF_Workflow (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  T_ID int,
  Name varchar(200),
  Remark longtext,
  Attachment text,
  CreateUser int,
  CreateTime datetime,
  Enable tinyint(1) NOT NULL DEFAULT 1,
  Rstate int NOT NULL DEFAULT 0,
  TName varchar(100),
  UName varchar(50)
) DEFAULT CHARSET=utf8mb4;

DROP TRIGGER IF EXISTS WF_Workflow_bi;
CREATE TRIGGER WF_Workflow_bi BEFORE INSERT ON WF_Workflow FOR EACH ROW
  SET NEW.TName = (SELECT Name FROM DcCustom WHERE ID = NEW.T_ID),
      NEW.UName = (SELECT RealName FROM DcUser WHERE ID = NEW.CreateUser);

-- 审核：UserID 审核人
DROP TABLE IF EXISTS WF_WorkReview;
CREATE TABLE WF_WorkReview (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WID int,
  UserID int,
  RUserID int,
  Enable tinyint(1) NOT NULL DEFAULT 0,
  CreateUser int,
  CreateTime datetime
) DEFAULT CHARSET=utf8mb4;

-- 用户（TableName.TB_Users / TB_User_Details）
CREATE OR REPLACE VIEW WF_Users AS SELECT ID, UserName, CAST(NULL AS char(200)) AS HeadIco FROM DcUser;
CREATE OR REPLACE VIEW WF_UserDetails AS SELECT ID, RealName AS Name FROM DcUser;

-- 审批（BaseTool.GetReviewUserName）
CREATE OR REPLACE VIEW gk_wf_req AS SELECT WID AS req_id, UserID AS review_user FROM WF_WorkReview;

-- 全文搜索（Search/DoSearch）的数据来源：本程序有这些数据的，是其本表上的视图；没有的，是空的普通表。

-- 通知公告 = 新闻（LgFBaseNews，见上文新闻部分）：Txtname = 新闻编号，Txttitle = 标题
DROP TABLE IF EXISTS pagenotice;
CREATE OR REPLACE VIEW pagenotice AS
  SELECT CAST(id AS char) AS Txtname, Name AS Txttitle FROM LgFBaseNews;

-- 新闻租迁：本程序没有
DROP VIEW IF EXISTS zqing_news;
DROP TABLE IF EXISTS zqing_news;
CREATE TABLE zqing_news (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Ltitle varchar(200) NOT NULL DEFAULT '',
  Sfirst varchar(200) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- 人才招聘：本程序没有
DROP VIEW IF EXISTS person_join;
DROP TABLE IF EXISTS person_join;
CREATE TABLE person_join (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Pname varchar(100) NOT NULL DEFAULT '',
  Pdetail text
) DEFAULT CHARSET=utf8mb4;

-- 流程 = 工作流程（WF_Workflow，见上文工作流程部分）：cid = 编号，ctitle = 名称，cuid/ccreateman = 创建人，
-- cinfo = 类别名，ccontent = 内容，cbumen = 创建人部门；wfsort 按类别名取搜索页的流程代码，其余为 0101（公文签报）
DROP TABLE IF EXISTS wf_main;
CREATE OR REPLACE VIEW wf_main AS
  SELECT w.ID AS cid, w.Name AS ctitle,
         CASE w.TName WHEN '加班申请' THEN '1401' WHEN '费用报销' THEN '1503' WHEN '出差申请' THEN '1101' ELSE '0101' END AS wfsort,
         w.CreateUser AS cuid, w.CreateUser AS ccreateman, w.TName AS cinfo, w.Remark AS ccontent, d.Name AS cbumen
  FROM WF_Workflow w
  LEFT JOIN DcUser u ON u.ID = w.CreateUser
  LEFT JOIN department d ON d.ID = u.DepID;

-- 人事管理：本程序没有人事档案
DROP VIEW IF EXISTS Hr_rsgl_info;
DROP TABLE IF EXISTS Hr_rsgl_info;
CREATE TABLE Hr_rsgl_info (
  uid int NOT NULL DEFAULT 0,
  xm varchar(100) NOT NULL DEFAULT '',
  cjdw varchar(100) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;
