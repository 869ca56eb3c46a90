public partial class Schedule_ScheduleView
{
    protected global::Ui_Top Top1;
    protected global::System.Web.UI.WebControls.Label lbName;
    protected global::System.Web.UI.WebControls.Label lbExeTime;
    protected global::System.Web.UI.WebControls.Label lbGrade;
    protected global::System.Web.UI.WebControls.Label lbUName;
}
