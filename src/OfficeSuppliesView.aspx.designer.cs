public partial class OfficeSupplies_OfficeSuppliesView
{
    protected global::System.Web.UI.WebControls.Label lbName;
    protected global::System.Web.UI.WebControls.Label lbInventory;
    protected global::System.Web.UI.WebControls.Literal ltRemark;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_In;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::System.Web.UI.WebControls.Repeater Repeater2;
}
