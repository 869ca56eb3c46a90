public partial class Generalize_GeneralizeView
{
    protected global::Ui_Top Top1;
    protected global::System.Web.UI.WebControls.Label lbTName;
    protected global::System.Web.UI.WebControls.Label lbUName;
    protected global::System.Web.UI.WebControls.Label lbRTime;
    protected global::System.Web.UI.WebControls.TextBox tbSubstance;
    protected global::System.Web.UI.WebControls.TextBox tbShare;
    protected global::System.Web.UI.WebControls.TextBox tbProblem;
    protected global::System.Web.UI.WebControls.TextBox tbSolution;
    protected global::System.Web.UI.WebControls.TextBox tbPlans;
    protected global::System.Web.UI.WebControls.TextBox tbComments;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
