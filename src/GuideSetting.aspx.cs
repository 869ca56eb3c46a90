/*
 * Settings page for guides; its load only checks that the current user holds the permission for
 * the guide-setting page path.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class Setting_GuideSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckPurview("/Pages/Setting/GuideSetting.aspx");
    }
}
