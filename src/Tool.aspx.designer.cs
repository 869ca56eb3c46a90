public partial class Tool
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.Label lbLoginName;
    protected global::System.Web.UI.WebControls.TextBox tbTopSearchName;
    protected global::System.Web.UI.WebControls.Button btnTopSearch;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Index;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_News;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Downtown;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Meeting;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Book;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_OfficeSupplies;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Schedule;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Generalize;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Workflow;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl M_Setting;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
