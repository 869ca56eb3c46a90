public partial class Schedule_ScheduleEdit
{
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::Ui_ChooseDate ChooseDate1;
    protected global::System.Web.UI.WebControls.DropDownList ddlGrade;
}
