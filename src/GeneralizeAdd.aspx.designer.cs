public partial class Generalize_GeneralizeAdd
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::Ui_ChooseCS ChooseCS1;
    protected global::System.Web.UI.WebControls.TextBox tbSubstance;
    protected global::System.Web.UI.WebControls.TextBox tbShare;
    protected global::System.Web.UI.WebControls.TextBox tbProblem;
    protected global::System.Web.UI.WebControls.TextBox tbSolution;
    protected global::System.Web.UI.WebControls.TextBox tbPlans;
    protected global::System.Web.UI.WebControls.Label lbError;
    protected global::System.Web.UI.WebControls.ImageButton btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
