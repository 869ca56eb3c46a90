/*
 * Handles a request to take out one office supply item: the first load shows the item's name and
 * stock for the query-string id, and the AjaxPro Save method records the request in
 * OfficeSupplies_Out. Both paths decrypt the id and pass it through ToSqlId before it goes into
 * SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using AjaxPro;

using MyDll;

public partial class OfficeSupplies_OfficeSuppliesOut : BasePage
{
    public string id;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(OfficeSupplies_OfficeSuppliesOut));
        if (!IsPostBack)
        {
            BindInfo();
        }
    }

    private void BindInfo()
    {
        //物品id
        id = Request.QueryString["id"];
        string SqlStr = "SELECT * FROM OfficeSupplies WHERE Id=" + ToSqlId(BaseBN.Decrypt(id));
        DataTable tb = Func.GetDataTable(SqlStr);
        if (tb.Rows.Count > 0)
        {
            lbName.Text = tb.Rows[0]["Name"].ToString();
            lbInventory.Text = tb.Rows[0]["Inventory"].ToString();
        }
    }

    [AjaxMethod]
    public string Save(string id, string num, string remark)
    {
        string OId = ToSqlId(BaseBN.Decrypt(id));
        // Num and Remark pass through BaseBN.Format, and UId comes from the decrypted sapZh1b
        // cookie. DateTime is the database server's getdate(), and Approval is not set here.
        string SqlStr = "insert into OfficeSupplies_Out(OId,Num,Remark,UId,DateTime) values(" + OId + "," + BaseBN.Format(num) + ",'" + BaseBN.Format(remark) + "'," + ToSqlId(BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value)) + ",getdate())";
        return Func.RunSql(SqlStr).ToString();
    }

    /// <summary>
    /// Re-renders a parsed integer as text, or returns "0" when parsing fails: " 12" becomes "12",
    /// while null, "abc" or a value beyond int range becomes "0".
    /// </summary>
    private static string ToSqlId(string value)
    {
        int n;
        return int.TryParse(value, out n) ? n.ToString() : "0";
    }
}
