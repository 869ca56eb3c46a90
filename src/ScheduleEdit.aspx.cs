/*
 * Edits one schedule entry. The first load fills the name box, the ChooseDate1 control and the
 * grade list from the row whose Id is the decrypted query value. The AjaxPro Save method then
 * writes the three fields back to that row.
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

public partial class Schedule_ScheduleEdit : BasePage
{
    public string id;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Schedule_ScheduleEdit));
        // Filling runs only on the first request, so a postback doesn't overwrite what the user
        // has changed in the form.
        if (!IsPostBack)
        {
            BindInfo();
        }
    }

    private void BindInfo()
    {
        id = Request.QueryString["id"];
        string SqlStr = "SELECT * FROM Schedule WHERE Id=" + ToSqlId(BaseBN.Decrypt(id));
        DataTable tb = Func.GetDataTable(SqlStr);
        if (tb.Rows.Count > 0)
        {
            tbName.Text = tb.Rows[0]["Name"].ToString();
            ChooseDate1.DateDetail = tb.Rows[0]["ExeTime"].ToString();
            ddlGrade.SelectedValue = tb.Rows[0]["Grade"].ToString();
        }
    }

    [AjaxMethod]
    public string Save(string id, string name, string exetime, string grade)
    {
        // The id argument arrives still encrypted and is decrypted here. If the result isn't an
        // integer, the update targets Id 0. All three text fields pass through BaseBN.Format.
        string SqlStr = "update Schedule set Name='" + BaseBN.Format(name) + "', ExeTime='" + BaseBN.Format(exetime) + "', Grade='" + BaseBN.Format(grade) + "' where Id=" + ToSqlId(BaseBN.Decrypt(id));
        return Func.RunSql(SqlStr).ToString();
    }

    private static string ToSqlId(string value)
    {
        int n;
        return int.TryParse(value, out n) ? n.ToString() : "0";
    }
}
