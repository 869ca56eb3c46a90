public partial class Downtown_DowntownList
{
    protected global::System.Web.UI.HtmlControls.HtmlImage btnAdd;
    protected global::Ui_ChooseCS ChooseCS1;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.ImageButton btnSearch;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden SearchShowState;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Common_TableSearch;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.HiddenField CurPage;
    protected global::System.Web.UI.WebControls.HiddenField hidTotalPage;
    protected global::System.Web.UI.WebControls.LinkButton btnD;
    protected global::System.Web.UI.WebControls.LinkButton btnS;
    protected global::System.Web.UI.WebControls.LinkButton btnX;
    protected global::System.Web.UI.WebControls.LinkButton btnZ;
    protected global::System.Web.UI.WebControls.Label lbTotalCount;
    protected global::System.Web.UI.WebControls.Label lbNumpp;
    protected global::System.Web.UI.WebControls.Label lbCurPage;
    protected global::System.Web.UI.WebControls.Label lbTotalPage;
    protected global::System.Web.UI.WebControls.TextBox tbTurnPage;
    protected global::System.Web.UI.WebControls.ImageButton btnGoto;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
