/*
 * Edits one LIMS_BOOK contact record. On first load the form is filled from the row whose ID is
 * the decrypted "code" query value. Client script then calls Save through AjaxPro, which inserts a
 * new row when the id is empty and otherwise updates the row whose key it decrypts from id. Each
 * text value passes through BaseBN.Format before it is quoted into the SQL, and the RunSql result
 * goes back to the caller as text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Web.UI.WebControls.Expressions;

public partial class Book_BookEdit : BasePage
{
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so that client script can call
        // methods marked AjaxMethod, such as Save.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Book_BookEdit));
        // Fields are filled only on the first GET so that values the user typed are not
        // overwritten on postback.
        if (!IsPostBack)
        {
            LoadData();
        }
    }
    void LoadData()
    {
        id = Request.QueryString["id"];
        // A non-empty "id" query value selects edit mode, but the row key comes from the decrypted
        // "code" value, and Convert.ToInt64 throws if that text is not a number.
        if (id!=null && id != "")
        {
            string sql = "select * from LIMS_BOOK where ID=" + Convert.ToInt64(BaseBN.Decrypt(Request.QueryString["code"]));
            DataTable dt = MyDll.Func.GetDataTable(sql);
            // When no row matches, the boxes stay empty and the form behaves as if blank.
            if (dt.Rows.Count > 0)
            {
                tbName.Text = dt.Rows[0]["Name"].ToString();
                tbDuty.Text = dt.Rows[0]["Duty"].ToString();
                tbEmail.Text = dt.Rows[0]["Email"].ToString();
                tbMob.Text = dt.Rows[0]["Mob"].ToString();
                tbTel.Text = dt.Rows[0]["Tel"].ToString();
                tbFax.Text = dt.Rows[0]["Fax"].ToString();
                tbCompany.Text = dt.Rows[0]["Company"].ToString();
                tbAddr.Text = dt.Rows[0]["Addr"].ToString();
                tbHomepage.Text = dt.Rows[0]["Homepage"].ToString();
            }
        }


    }

    /// <summary>
    /// Called from client script; it reads the request through HttpContext.Current instead of page
    /// controls.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string Save(string id, string name, string duty, string email, string mob, string tel, string fax, string company, string addr, string homepage)
    {
        string sql = "";
        // An empty id means a new record; any other value is treated as an encrypted key.
        if (id=="")
        {
            // DepID is taken from a decrypted cookie; if that cookie is absent, reading Value
            // throws before any SQL runs.
            sql = "insert into LIMS_BOOK(Name,Duty,Email,Mob,Tel,Fax,Company,Addr,Homepage,DepID)values("
                + "'" + BaseBN.Format(name) + "'"
                + ",'" + BaseBN.Format(duty) + "'"
                + ",'" + BaseBN.Format(email) + "'"
                + ",'" + BaseBN.Format(mob) + "'"
                + ",'" + BaseBN.Format(tel) + "'"
                + ",'" + BaseBN.Format(fax) + "'"
                + ",'" + BaseBN.Format(company) + "'"
                + ",'" + BaseBN.Format(addr) + "'"
                + ",'" + BaseBN.Format(homepage) + "'"
                + ",'" + BaseBN.Format(BaseBN.Decrypt(System.Web.HttpContext.Current.Request.Cookies["sapZh1b"].Value)) + "'"
                + ")";
        }
        else
        {
            // Updates also stamp ReOpeDate with the database server's current time.
            sql = "update LIMS_BOOK set "
                + "Name='" + BaseBN.Format(name) + "'"
                + ",Duty='" + BaseBN.Format(duty) + "'"
                + ",Email='" + BaseBN.Format(email) + "'"
                + ",Mob='" + BaseBN.Format(mob) + "'"
                + ",Tel='" + BaseBN.Format(tel) + "'"
                + ",Fax='" + BaseBN.Format(fax) + "'"
                + ",Company='" + BaseBN.Format(company) + "'"
                + ",Addr='" + BaseBN.Format(addr) + "'"
                + ",Homepage='" + BaseBN.Format(homepage) + "'"
                + ",ReOpeDate=getdate()"
                + " where id=" + Convert.ToInt64(BaseBN.Decrypt(id)) + " ";
        }
        // Whatever RunSql returns is sent back as a string, so a null result would throw here.
        object o = MyDll.Func.RunSql(sql);
        return o.ToString();
    }

}
