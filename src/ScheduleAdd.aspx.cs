/*
 * Adds a schedule entry for the current user through the AjaxPro Save method. Save inserts the
 * name, execution time and grade after BaseBN.Format, and takes UserId from the decrypted sapZh1b
 * cookie, which becomes 0 if it isn't an integer. AddTime is stamped with the database's
 * getdate().
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using AjaxPro;

using MyDll;

public partial class Schedule_ScheduleAdd : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Schedule_ScheduleAdd));
    }

    [AjaxMethod]
    public string Save(string name, string exetime, string grade)
    {
        string SqlStr = "insert into Schedule(Name,ExeTime,Grade,UserId,AddTime) values('" + BaseBN.Format(name) + "','" + BaseBN.Format(exetime) + "','" + BaseBN.Format(grade) + "'," + ToSqlId(BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value)) + ",getdate())";
        return Func.RunSql(SqlStr).ToString();
    }

    private static string ToSqlId(string value)
    {
        int n;
        return int.TryParse(value, out n) ? n.ToString() : "0";
    }
}
