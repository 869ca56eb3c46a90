public partial class Setting_CustomSet
{
    protected global::System.Web.UI.WebControls.RadioButtonList rblType;
    protected global::System.Web.UI.WebControls.ListBox Box;
}
