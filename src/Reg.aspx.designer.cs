public partial class Setting_Reg
{
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.ImageButton btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
