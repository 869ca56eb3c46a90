public partial class Setting_PerNum
{
    protected global::System.Web.UI.WebControls.TextBox tbNum;
}
