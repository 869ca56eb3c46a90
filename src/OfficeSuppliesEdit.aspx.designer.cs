public partial class OfficeSupplies_OfficeSuppliesEdit
{
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.TextBox tbInventory;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;
}
