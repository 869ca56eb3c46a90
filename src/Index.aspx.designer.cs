public partial class Index
{
    protected global::System.Web.UI.WebControls.TextBox tbUserName;
    protected global::System.Web.UI.WebControls.TextBox tbPassword;
    protected global::System.Web.UI.WebControls.CheckBox cbRemember;
    protected global::System.Web.UI.WebControls.ImageButton btnLogin;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
