public partial class OfficeSupplies_OfficeSuppliesIn
{
    protected global::System.Web.UI.WebControls.Label lbName;
}
