public partial class Downtown_DowntownView
{
    protected global::Ui_Top Top1;
    protected global::System.Web.UI.WebControls.Label lbName;
    protected global::System.Web.UI.WebControls.Label lbTName;
    protected global::System.Web.UI.WebControls.Label lbClickRate;
    protected global::System.Web.UI.WebControls.Label lbUName;
    protected global::System.Web.UI.WebControls.Label lbRTime;
    protected global::System.Web.UI.WebControls.Literal ltRemark;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Attachment;
    protected global::System.Web.UI.WebControls.Label lbAttachment;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
