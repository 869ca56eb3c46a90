/*
 * Holds string constants shared by the pages: page paths, table names, cookie names, permission
 * codes, CSS values and SQL fragments, plus a few enums. Nothing here runs. The SQL pieces come in
 * numbered sets that a caller joins around its own values, for example Schedule_sql1 + user id +
 * Schedule_sql2. Each piece assumes the next one follows directly, so the pieces must stay in
 * order and keep their leading spaces and quotes.
 */
using System;

/// <summary>
/// 系统设置：权限码、图片路径
/// </summary>
public class ProSet
{
    public const string cST_UserAdd = "/Pages/Setting/UserAdd.aspx";
    public const string cST_Dep = "/Pages/Setting/Department.aspx";
    public const string cST_Roles = "/Pages/Setting/Roles.aspx";
    public const string cImage_BaseUrl = "/";
}

/// <summary>
/// 表名
/// </summary>
public class TableName
{
    public const string TB_Generalize = "Generalize";
    public const string TB_Workflow = "WF_Workflow";
    public const string TB_WorkReview = "WF_WorkReview";
    public const string TB_Users = "WF_Users";
    public const string TB_User_Details = "WF_UserDetails";
}

/// <summary>
/// 常量：Cookie名、SQL片段
/// </summary>
public class ConstV
{
    /// <summary>
    /// Same string as LbCookie.UserID, and departPositionID equals LbCookie.UserDU. If both pairs
    /// name one cookie, they must change together.
    /// </summary>
    public const string UserID = "sapZh1b";
    public const string departPositionID = "DepID";
    // 会议
    public const string Involved_sql = "SELECT ID,RealName AS Name FROM DcUser";
    public const string Field_ID = "ID";
    public const string Attribute_Values = "values";
    public const string UploadPath = "~/upload/";
    public const string NOW = "getdate()";
    public const string quotation = "'";
    /// <summary>
    /// Opens an insert over eight columns. The caller appends eight values joined by comma and
    /// quoted with quotation where they are text, then closes with End. For example, the name goes
    /// in as 'a', and NOW supplies getdate() unquoted.
    /// </summary>
    public const string Meeting_Insert_sql = "INSERT INTO SMeeting(Name,Involved,STime,Place,TimeL,Remark,Attachment,Applicant) VALUES(";
    public const string comma = ",";
    public const string End = ")";
    // 首页
    // 弹窗提示：登录写入的 Cookie sap62VnrQ 为 "0" 时显示；“今日不再提示”关闭后写入 "2"，一天内不再显示
    public const string PopCookie = "sap62VnrQ";
    public const string PopShow = "0";
    // 弹窗提示：本人今天未完成的日程（Schedule）
    public const string PopSchedule_sql = "select Name as DySpaceName,ExeTime as Complete from Schedule where UserId=";
    public const string PopUnfinished_sql = " and FinishTime is null";
    public const string Date = " and cast(ExeTime as date)=(";
    /// <summary>
    /// PopNotify1, a count and PopNotify2 give a heading such as 您今天有 3 项未完成的日程：. PopNotify3 is an
    /// HTML line break, and PopNotify4 and PopNotify5 are full-width brackets.
    /// </summary>
    public const string PopNotify1 = "您今天有 ";
    public const string PopNotify2 = " 项未完成的日程：";
    public const string PopNotify3 = "<br />";
    public const string PopNotify4 = "（";
    public const string PopNotify5 = "）";
    public const string PopClosed = "2";
    public const string Field_DySpaceName = "DySpaceName";
    public const string Field_Complete = "Complete";
    public const string Visibility = "visibility";
    public const string Show = "visible";
    // 首页列表：本人日程
    public const string Schedule_sql1 = "select top 8 Id,Name,ExeTime from Schedule where UserId=";
    public const string Schedule_sql2 = " order by ExeTime desc";
    // 本人参加的会议（Involved：与会人编号，逗号分开）
    public const string Meeting_sql1 = "select top 8 ID,Name,STime from SMeeting where concat(',',Involved,',') like '%,";
    public const string Meeting_sql2 = ",%' order by STime desc";
    // 新闻
    public const string News_sql = "select top 8 id,Name,RTime from LgFBaseNews where Hide=0 order by IfTop desc,id desc";
    // 公众交流
    public const string Downtown_sql = "select top 8 ID,Name,RTime from OA_Downtown_Body order by IfTop desc,ID desc";
    // 通讯录
    public const string Book_sql = "select top 8 ID,Name,Company,CreateTime from LIMS_BOOK order by CreateTime desc";
    // 待审批的办公用品领用申请
    public const string OSout_sql = "select top 8 o.Id,o.OId,s.Name,o.Num,o.UName,o.[DateTime] from OfficeSupplies_Out o inner join OfficeSupplies s on s.Id=o.OId where o.Approval='待审批' order by o.Id desc";
    // 本人工作总结
    public const string WORKLOG_SQL1 = "select top 8 g.ID,isnull(c.Name,'') as Title,g.CreateTime from Generalize g left join DcCustom c on c.ID=g.CSID where g.isdel=0 and g.CreateUser=";
    public const string WORKLOG_SQL2 = " order by g.ID desc";
    // 等本人（本部门）审核的工作流程
    public const string CLInfo_initSQL1 = "select top 8 w.ID,w.Name,w.UName,w.CreateTime from WF_Workflow w inner join WF_WorkReview r on r.WID=w.ID inner join DcUser u on u.ID=r.UserID where r.Enable=0 and u.DepID='";
    public const string CLInfo_initSQL2 = "' and r.UserID=";
    public const string CLInfo_initSQL3 = " order by w.ID desc";
}

/// <summary>
/// 办公用品权限码
/// </summary>
public class Privilege
{
    public const string 办公用品添加 = "OS_Add";
    public const string 办公用品登记 = "OS_Register";
    public const string 办公用品管理 = "OS_Manage";
}

public class PubConst
{
    public const string Platform_Name_OSout = "Platform_OSout";
}

public class Flag
{
    /// <summary>
    /// 新闻权限码
    /// </summary>
    public enum Purview
    {
        NewsAdd = 70001,
        NewsEdit = 70002
    }
}

/// <summary>
/// 通讯录权限码
/// </summary>
public class _p
{
    public const string p5821 = "p5821";
    public const string p5831 = "p5831";
    public const string p47201 = "p47201";
    public const string p47211 = "p47211";
    public const string p47501 = "p47501";
    public const string p47511 = "p47511";
}

public class _css
{
    public const string display = "display";
    public const string block = "block";
    public const string none = "none";
}

/// <summary>
/// 查看谁的：rbl_whose 的值
/// </summary>
public class SelWho
{
    public const string Down = "1";
}

/// <summary>
/// ChooseDU 未选择时的值
/// </summary>
public class BtnObject
{
    public const string AllUser = "";
    public const string AllDU = "0";
}

public class LbCookie
{
    public const string UserID = "sapZh1b";
    public const string UserDU = "DepID";
}

public class WebSite
{
    public const string CookiesFlag = "sap";
}

public class DBCommon
{
    public const string cPID = "0";
}

public enum DataWithAll
{
    无 = 0
}

public enum DtbHide
{
    否 = 0,
    是 = 1
}

public class Prm
{
    public const string id = "id";
}

public class Menu
{
    public const string BookList = "通讯录";
}
