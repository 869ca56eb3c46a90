USE program;
SET NAMES utf8mb4;

-- Address book (Book): LIMS_BOOK is the table; XTBook and V_Book are its other names (DESIGN.md "One whole: data").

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
