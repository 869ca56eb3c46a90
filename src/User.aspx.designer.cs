public partial class Setting_User
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden SearchShowState;
    protected global::System.Web.UI.HtmlControls.HtmlTable Common_TableSearch;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::Ui_ChooseDept ChooseDept1;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label lbNumpp;
    protected global::System.Web.UI.WebControls.Label lbTotalCount;
    protected global::System.Web.UI.WebControls.Label lbCurPage;
    protected global::System.Web.UI.WebControls.Label lbTotalPage;
    protected global::System.Web.UI.WebControls.Button btnS;
    protected global::System.Web.UI.WebControls.Button btnX;
    protected global::System.Web.UI.WebControls.TextBox tbTurnPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden CurPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidTotalPage;
}
