public partial class Meeting_MeetingEdit
{
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.CheckBoxList cbInvolved;
    protected global::Ui_ChooseDatetime ChooseDatetime1;
    protected global::System.Web.UI.WebControls.TextBox tbPlace;
    protected global::System.Web.UI.WebControls.TextBox tbTimeL;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_filelist;
    protected global::System.Web.UI.WebControls.HiddenField hfFile;
}
