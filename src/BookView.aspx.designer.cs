public partial class Book_BookView
{
    protected global::Ui_Top Top1;
    protected global::System.Web.UI.WebControls.Label lbName;
    protected global::System.Web.UI.WebControls.Label lbDuty;
    protected global::System.Web.UI.WebControls.Label lbEmail;
    protected global::System.Web.UI.WebControls.Label lbMob;
    protected global::System.Web.UI.WebControls.Label lbTel;
    protected global::System.Web.UI.WebControls.Label lbFax;
    protected global::System.Web.UI.WebControls.Label lbCompany;
    protected global::System.Web.UI.WebControls.Label lbAddr;
    protected global::System.Web.UI.WebControls.Label lbHomepage;
    protected global::System.Web.UI.WebControls.Label lbUName;
}
