public partial class Book_BookEdit
{
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.TextBox tbDuty;
    protected global::System.Web.UI.WebControls.TextBox tbEmail;
    protected global::System.Web.UI.WebControls.TextBox tbMob;
    protected global::System.Web.UI.WebControls.TextBox tbTel;
    protected global::System.Web.UI.WebControls.TextBox tbFax;
    protected global::System.Web.UI.WebControls.TextBox tbCompany;
    protected global::System.Web.UI.WebControls.TextBox tbAddr;
    protected global::System.Web.UI.WebControls.TextBox tbHomepage;
}
