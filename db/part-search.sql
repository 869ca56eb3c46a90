USE program;
SET NAMES utf8mb4;

-- 全文搜索（Search/DoSearch）的数据来源：本程序有这些数据的，是其本表上的视图；没有的，是空的普通表。

-- 通知公告 = 新闻（LgFBaseNews，见 part-news.sql）：Txtname = 新闻编号，Txttitle = 标题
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

-- 流程 = 工作流程（WF_Workflow，见 part-workflow.sql）：cid = 编号，ctitle = 名称，cuid/ccreateman = 创建人，
-- cinfo = 类别名，ccontent = 内容，cbumen = 创建人部门；wfsort 按类别名取搜索页的流程代码，其余为 0101（公文签报）
DROP TABLE IF EXISTS wf_main;
CREATE OR REPLACE VIEW wf_main AS
  SELECT w.ID AS cid, w.Name AS ctitle,
         CASE w.TName WHEN '加班申请' THEN '1401' WHEN '费用报销' THEN '1503' WHEN '出差申请' THEN '1101' ELSE '0101' END AS wfsort,
         w.CreateUser AS cuid, w.CreateUser AS ccreateman, w.TName AS cinfo, w.Remark AS ccontent, d.Name AS cbumen
  FROM WF_Workflow w
  LEFT JOIN DcUser u ON u.ID = w.CreateUser
  LEFT JOIN department d ON d.ID = u.DepID;

-- 人事 = 用户（DcUser）：xm = 姓名，cjdw = 部门，uid = 用户编号
DROP TABLE IF EXISTS Hr_rsgl_info;
CREATE OR REPLACE VIEW Hr_rsgl_info AS
  SELECT u.ID AS uid, u.RealName AS xm, d.Name AS cjdw
  FROM DcUser u
  LEFT JOIN department d ON d.ID = u.DepID
  WHERE u.Status = 0;
