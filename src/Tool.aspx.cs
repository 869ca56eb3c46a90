/*
 * Builds the shared top bar. On first load it shows the Setting menu to users whose access list
 * holds 308, highlights the menu whose id is saved in session, and shows the login name. Two AJAX
 * methods let client script save the active menu and encrypt a search key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Tool : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration lets client script call the AjaxMethod members SetMenu and GetKey.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Tool));
        if (!IsPostBack)
        {
            GetSetAccess();

            if (Session["ThisPostionMenu"] != null && Session["ThisPostionMenu"].ToString() != "")
            {
                string M = Session["ThisPostionMenu"].ToString();
                // The session value is a control id stored by SetMenu; an id with no matching
                // control leaves every menu unhighlighted.
                HtmlGenericControl aO = (HtmlGenericControl)this.FindControl(M);
                if (aO != null) aO.Attributes.Add("class", "icon active");
            }
            BaseTool bT = new BaseTool();
            lbLoginName.Text = bT.GetUserName(BaseBN.Decrypt(Request.Cookies.Get("sapZh1b")?.Value));
        }
    }
    private void GetSetAccess()
    {
        long userId;
        // A value that does not parse as a number after decryption leaves M_Setting at its markup
        // default.
        if (!long.TryParse(BaseBN.Decrypt(Request.Cookies.Get("sapZh1b")?.Value), out userId))
        {
            return;
        }
        string sql = "select AccessInfo from t_workflowuser where workflowuserid=" + userId;
        System.Data.DataTable dt = MyDll.Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            string ss = dt.Rows[0]["AccessInfo"].ToString();
            // Wrapping in commas makes IndexOf match whole entries: "12,308" becomes ",12,308,"
            // and contains ",308,", while "3080" would not match.
            ss = "," + ss + ",";
            if (ss.IndexOf(",308,") != -1)
            {
                M_Setting.Visible = true;
            }
        }
    }
    [AjaxPro.AjaxMethod()]
    public void SetMenu(string url)
    {
        string order = "";
        // Checks run in order and the first substring hit wins; a URL matching none stores an
        // empty string, which Page_Load skips.
        if (url.IndexOf("News") > -1)
        {
            order = "M_News";
        }
        else if (url.IndexOf("Meeting") > -1)
        {
            order = "M_Meeting";
        }
        else if (url.IndexOf("Book") > -1)
        {
            order = "M_Book";
        }
        else if (url.IndexOf("OfficeSupplies") > -1)
        {
            order = "M_OfficeSupplies";
        }
        else if (url.IndexOf("Schedule") > -1)
        {
            order = "M_Schedule";
        }
        else if (url.IndexOf("Workflow") > -1)
        {
            order = "M_Workflow";
        }
        else if (url.IndexOf("General") > -1)
        {
            order = "M_Generalize";
        }
        else if (url.IndexOf("Setting") > -1)
        {
            order = "M_Setting";
        }
        else if(url.IndexOf("UserCenter") > -1)
        {
            order = "M_UserCenter";
        }

        Session["ThisPostionMenu"] = order;
        return;
    }
    [AjaxPro.AjaxMethod()]
    public string GetKey(string key)
    {
        return BaseBN.Encrypt(key, "DoSearch");
    }
}
