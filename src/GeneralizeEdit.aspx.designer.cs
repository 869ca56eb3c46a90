public partial class Generalize_GeneralizeEdit
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Common_ActTitle;
    protected global::Ui_ChooseCS ChooseCS1;
    protected global::System.Web.UI.WebControls.TextBox tbSubstance;
    protected global::System.Web.UI.WebControls.TextBox tbShare;
    protected global::System.Web.UI.WebControls.TextBox tbProblem;
    protected global::System.Web.UI.WebControls.TextBox tbSolution;
    protected global::System.Web.UI.WebControls.TextBox tbPlans;
    protected global::System.Web.UI.WebControls.TextBox tbComments;
    protected global::System.Web.UI.WebControls.ImageButton btnSave;
}
