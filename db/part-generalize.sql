USE program;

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
