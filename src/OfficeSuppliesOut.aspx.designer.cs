public partial class OfficeSupplies_OfficeSuppliesOut
{
    protected global::System.Web.UI.WebControls.Label lbName;
    protected global::System.Web.UI.WebControls.Label lbInventory;
}
