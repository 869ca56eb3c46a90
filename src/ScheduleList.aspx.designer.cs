public partial class Schedule_ScheduleList
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.RadioButtonList rblflag;
    protected System.Web.UI.HtmlControls.HtmlImage btnAdd;
    protected System.Web.UI.WebControls.RadioButtonList rbl_whose;
    protected Ui_ChooseDU ChooseDU1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl li_whose;
    protected System.Web.UI.HtmlControls.HtmlGenericControl ul_ChooseDU;
    protected System.Web.UI.WebControls.DropDownList ddlGrade;
    protected System.Web.UI.WebControls.TextBox tbName;
    protected Ui_ChooseDate ChooseDate1;
    protected Ui_ChooseDate ChooseDate2;
    protected System.Web.UI.WebControls.ImageButton btnSearch;
    protected System.Web.UI.HtmlControls.HtmlInputHidden SearchShowState;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Common_TableSearch;
    protected System.Web.UI.WebControls.GridView GridView1;
    protected System.Web.UI.WebControls.HiddenField CurPage;
    protected System.Web.UI.WebControls.HiddenField hidTotalPage;
    protected System.Web.UI.WebControls.LinkButton btnD;
    protected System.Web.UI.WebControls.LinkButton btnS;
    protected System.Web.UI.WebControls.LinkButton btnX;
    protected System.Web.UI.WebControls.LinkButton btnZ;
    protected System.Web.UI.WebControls.Label lbTotalCount;
    protected System.Web.UI.WebControls.Label lbNumpp;
    protected System.Web.UI.WebControls.Label lbCurPage;
    protected System.Web.UI.WebControls.Label lbTotalPage;
    protected System.Web.UI.WebControls.TextBox tbTurnPage;
    protected System.Web.UI.WebControls.ImageButton btnGoto;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
