public partial class Setting_UserEdit
{
    protected global::System.Web.UI.WebControls.TextBox tbUsername;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.RadioButtonList rblSex;
    protected global::Ui_ChooseDept ChooseDept1;
    protected global::Ui_ChooseRole ChooseRole1;
    protected global::System.Web.UI.WebControls.TextBox tbTel;
    protected global::System.Web.UI.WebControls.TextBox tbMob;
    protected global::System.Web.UI.WebControls.TextBox tbEmail;
}
