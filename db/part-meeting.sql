USE program;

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
