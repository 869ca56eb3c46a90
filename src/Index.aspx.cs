/*
 * Handles login. The first load fills in the user name from the remember cookie, and IfCanLogin
 * lets the browser test credentials through AjaxPro, returning On or Off without changing any
 * state. The login button repeats the same query, replaces the login cookies with encrypted user
 * fields that expire in one day, stores a session marker and redirects to the main frame.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MyDll;
using System.Data;
using System.Web;
using AjaxPro;

public partial class Index : System.Web.UI.Page
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Index));
        if (!Page.IsPostBack)
        {
            SetValueFromCookie();
        }
    }

    /*Set Remember User From Cookie*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetValueFromCookie()
    {
        if (Request.Cookies["ApTaoZhuang"] != null)
        {
            // A cookie value that fails to decrypt is treated as no remembered user, so the page
            // still loads.
            try
            {
                tbUserName.Text = BaseBN.Decrypt(Request.Cookies.Get("ApTaoZhuang").Value);
                cbRemember.Checked = true;
            }
            catch
            {
                tbUserName.Text = "";
                cbRemember.Checked = false;
            }
        }
    }
    /*Login*/
    #region AjaxMethod:IfCanLogin
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [AjaxPro.AjaxMethod()]
    public string IfCanLogin(string username, string password)
    {
        string info = "Off";
        // The password is matched as MD5Encrypt of the formatted input, so stored values must be
        // in that form, and only rows with status 0 can log in.
        string sqltext = "select * from DcUser where UserName='" + BaseBN.Format(username) + "' and password='" + BaseBN.MD5Encrypt(BaseBN.Format(password)) + "' and status=0";
        DataTable dt = Func.GetDataTable(sqltext);
        if (dt.Rows.Count > 0)
        {
            info = "On";
        }
        return info;
    }
    #endregion
    /*Clear Cookie*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ClearCookies()
    {
        // Sending a request cookie back with a past expiry makes the browser drop it. The other
        // three login cookies are not listed here, but btnLogin_Click overwrites them right after
        // this call.
        if (Request.Cookies["ApTaoZhuang"] != null)
        {
            HttpCookie myCookie = Request.Cookies["ApTaoZhuang"];
            myCookie.Expires = DateTime.Now.AddDays(-10);
            Response.Cookies.Add(myCookie);
        }
        if (Request.Cookies["sap8y6"] != null)
        {
            HttpCookie myCookie = Request.Cookies["sap8y6"];
            myCookie.Expires = DateTime.Now.AddDays(-10);
            Response.Cookies.Add(myCookie);
        }
        if (Request.Cookies["sapZh1b"] != null)
        {
            HttpCookie myCookie = Request.Cookies["sapZh1b"];
            myCookie.Expires = DateTime.Now.AddDays(-10);
            Response.Cookies.Add(myCookie);
        }
        if (Request.Cookies["sapV5h"] != null)
        {
            HttpCookie myCookie = Request.Cookies["sapV5h"];
            myCookie.Expires = DateTime.Now.AddDays(-10);
            Response.Cookies.Add(myCookie);
        }

    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void btnLogin_Click(object sender, ImageClickEventArgs e)
    {
        // This is the same check as IfCanLogin. With no matching row, the handler ends without a
        // message or redirect and leaves the page as it was.
        string sqltext = "select ID,UserName,RealName,Status,tbNum,DepID from DcUser where UserName='" + BaseBN.Format(tbUserName.Text) + "' and password='" + BaseBN.MD5Encrypt(BaseBN.Format(tbPassword.Text)) + "' and status=0";
        DataTable dt = Func.GetDataTable(sqltext);
        if (dt.Rows.Count > 0)
        {
            // ClearCookies put these cookies into Response.Cookies, so each indexer below returns
            // that same object, and its new value and one-day expiry replace the past expiry.
            ClearCookies();
            Response.Cookies["sapZh1b"].Value = BaseBN.Encrypt(dt.Rows[0]["ID"].ToString());
            Response.Cookies["sapZh1b"].Expires = DateTime.Now.AddDays(1);

            Response.Cookies["sap8y6"].Value = BaseBN.Encrypt(dt.Rows[0]["UserName"].ToString());
            Response.Cookies["sap8y6"].Expires = DateTime.Now.AddDays(1);

            Response.Cookies["sapV5h"].Value = BaseBN.Encrypt(dt.Rows[0]["RealName"].ToString());
            Response.Cookies["sapV5h"].Expires = DateTime.Now.AddDays(1);
            Response.Cookies["sap62VnrQ"].Value = BaseBN.Encrypt(dt.Rows[0]["Status"].ToString());
            Response.Cookies["sap62VnrQ"].Expires = DateTime.Now.AddDays(1);
            Response.Cookies["sapm8Kv"].Value = BaseBN.Encrypt(dt.Rows[0]["tbNum"].ToString());
            Response.Cookies["sapm8Kv"].Expires = DateTime.Now.AddDays(1);
            Response.Cookies["DepID"].Value = BaseBN.Encrypt(dt.Rows[0]["DepID"].ToString());
            Response.Cookies["DepID"].Expires = DateTime.Now.AddDays(1);
            // The session holds a fixed marker that is the same for every user, not any user
            // field.
            Session["Identify"] = "AbC";
            if (cbRemember.Checked)
            {   //remember user
                // This cookie is kept for 365 days and is read back by SetValueFromCookie on the
                // next first load.
                Response.Cookies["ApTaoZhuang"].Value = BaseBN.Encrypt(tbUserName.Text);
                Response.Cookies["ApTaoZhuang"].Expires = DateTime.Now.AddDays(365);
            }
            else
            {
                // Unchecking the box expires any earlier remember cookie. The redirect that
                // follows ends the response, and the cookies set above go out with it.
                if (Request.Cookies["ApTaoZhuang"] != null)
                {
                    HttpCookie myCookie = Request.Cookies["ApTaoZhuang"];
                    myCookie.Expires = DateTime.Now.AddDays(-10);
                    Response.Cookies.Add(myCookie);
                }
            }
            /*跳去home页面*/
            Response.Redirect("update/MainFrame.aspx");
        }
    }
}
