public partial class Downtown_DowntownEdit
{
    protected global::Ui_ChooseCS ChooseCS1;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;
    protected global::System.Web.UI.WebControls.RadioButtonList rblIfTop;
    protected global::System.Web.UI.WebControls.HiddenField hfFile;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_filelist;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
