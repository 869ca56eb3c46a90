USE program;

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
