/*
 * Shows one address-book entry from V_Book, chosen by the PKID passed encrypted in the query
 * string. Page_Load decrypts that id into the public id field on every request. On first load it
 * sets Top1's lc to Menu.BookList and fills the labels through getBookView.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MyDll;

public partial class Book_BookView : BasePage
{
    /// <summary>
    /// Public so the page markup can read it; filled at the start of each Page_Load.
    /// </summary>
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Book_BookView));//注册ajaxPro后台函数
        id = BaseBN.Decrypt(Request.QueryString[Prm.id]);
        if (!IsPostBack)
        {
            Top1.lc = Menu.BookList;
            getBookView();
        }
    }    

    /// <summary>
    /// 显示通讯录详细信息
    /// </summary>
    private void getBookView()
    {
        string sql = "select * from V_Book where PKID=@p0";
        // The id is passed as the @p0 parameter rather than pasted into the SQL.
        DataTable dt = Func.GetDataTable(sql, id);
        // When no row matches, every label keeps its markup value.
        if (dt.Rows.Count > 0)
        {
            lbName.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Name"].ToString());
            lbCompany.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Company"].ToString());
            lbDuty.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Duty"].ToString());
            lbMob.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Mob"].ToString());
            lbTel.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Tel"].ToString());
            lbEmail.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Email"].ToString());
            lbAddr.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Addr"].ToString());
            lbFax.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Fax"].ToString());
            // The Homepage value is encoded separately for the href attribute and for the link
            // text.
            lbHomepage.Text = "<a href='" + HttpUtility.HtmlAttributeEncode(dt.Rows[0]["Homepage"].ToString()) + "' target='_blank'>" + HttpUtility.HtmlEncode(dt.Rows[0]["Homepage"].ToString()) + "</a>";
            lbUName.Text = dt.Rows[0]["UName"].ToString();
        }
        
    }
}
