public partial class Meeting_MeetingView
{
    protected global::Ui_Top Top1;
    protected global::System.Web.UI.WebControls.Label lbName;
    protected global::System.Web.UI.WebControls.Label lbUName;
    protected global::System.Web.UI.WebControls.Label lbSTime;
    protected global::System.Web.UI.WebControls.Label lbPlace;
    protected global::System.Web.UI.WebControls.Label lbTimeL;
    protected global::System.Web.UI.WebControls.Label lbInvolved;
    protected global::System.Web.UI.WebControls.Literal ltRemark;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Attachment;
    protected global::System.Web.UI.WebControls.Label lbAttachment;
}
