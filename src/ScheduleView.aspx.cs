/*
 * Shows one schedule entry read-only: the decrypted query id selects the row, and the name of the
 * user who added it is looked up in the same query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using AjaxPro;

using MyDll;

public partial class Schedule_ScheduleView : BasePage
{
    public string id;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Schedule_ScheduleView));

        id = BaseBN.Decrypt(Request.QueryString["id"]);
        if (!IsPostBack)
        {
            Top1.lc = "";

            BindDetail();
        }
    }

    /// <summary>
    /// 详细
    /// </summary>
    private void BindDetail()
    {
        // The correlated subquery matches Formal_User.Id against the schedule's UserId and takes
        // one name as UName. When no user matches, UName is null and the label shows empty.
        string SqlStr = "SELECT *,(select top 1 Name from Formal_User where Id=UserId) as UName FROM Schedule WHERE Id=" + ToSqlId(id);
        DataTable tb = Func.GetDataTable(SqlStr);
        if(tb.Rows.Count>0)
        {
            lbName.Text = tb.Rows[0]["Name"].ToString();
            // ExeTime is parsed back into a DateTime and shown as year-month-day only, dropping
            // any time part.
            lbExeTime.Text = Convert.ToDateTime(tb.Rows[0]["ExeTime"].ToString()).ToString("yyyy-MM-dd");
            lbGrade.Text = tb.Rows[0]["Grade"].ToString();
            lbUName.Text = tb.Rows[0]["UName"].ToString();
        }
    }

    private static string ToSqlId(string value)
    {
        int n;
        return int.TryParse(value, out n) ? n.ToString() : "0";
    }
}
