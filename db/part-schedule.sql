USE program;
SET NAMES utf8mb4;

-- Schedules: Schedule is the table; OA_Emergency, OA_Emprecord and OA_EmergencyGrade are its other names
-- (DESIGN.md "One whole: data"); tf_User (the core schema) names the users.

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
