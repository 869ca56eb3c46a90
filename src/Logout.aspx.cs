/*
 * Signs the user out by expiring the sapZh1b cookie when the request carries one, then redirects
 * to Index.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        HttpCookie aCookie = Request.Cookies["sapZh1b"];
        if (aCookie != null)
        {
            // A past expiry date tells the browser to drop the cookie.
            aCookie.Expires = DateTime.Now.AddDays(-10);
            Response.Cookies.Add(aCookie);
        }
        Response.Redirect("Index.aspx");
    }
}
