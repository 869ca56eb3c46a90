public partial class Generalize_GeneralizeList
{
    protected global::System.Web.UI.WebControls.RadioButtonList rbl_whose;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ul_ChooseDU;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl li_whose;
    protected global::Ui_ChooseDU ChooseDU1;
    protected global::Ui_ChooseCS ChooseCS1;
    protected global::Ui_ChooseDate ChooseDate1;
    protected global::Ui_ChooseDate ChooseDate2;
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
}
