public partial class Search_DoSearch
{
    protected global::System.Web.UI.WebControls.Label lbcount;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::System.Web.UI.WebControls.HyperLink lbn_First;
    protected global::System.Web.UI.WebControls.HyperLink lbn_Prev;
    protected global::System.Web.UI.WebControls.HyperLink lbn_Next;
    protected global::System.Web.UI.WebControls.HyperLink lbn_Last;
    protected global::System.Web.UI.WebControls.Literal ltl_Pageindex;
    protected global::System.Web.UI.WebControls.Literal ltl_PageCount;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
