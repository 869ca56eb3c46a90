/*
 * Runs a keyword search across several tables and shows the merged hits as a paged list of links.
 * Page_Load decrypts the "key" query value into ViewState, then calls Getdt, which runs eight
 * queries (some built by the Get…Sql helpers, which read that ViewState value). Getdt appends the
 * hits into one three-column table, pages it ten per page into Repeater1 and builds
 * first/previous/next/last links that carry the key and a CurrentPage number.
 * Repeater1_ItemDataBound then turns each row into a link whose target page depends on the row's
 * category label.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MyDll;
using System.Web.SessionState;
using System.Web.Profile;

public partial class Search_DoSearch : BasePage
{
    /// <summary>
    /// 加载页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load( object sender, System.EventArgs e )
    {
        // Paging links are plain GET requests, so every page change is a first load and reruns all
        // eight queries.
        if ( !IsPostBack )
        {
            // With a missing or empty key nothing is bound and the count and pager controls keep
            // their markup values.
            if ( Request.QueryString["key"] != null && Request.QueryString["key"].ToString()!="")
            {
                try
                {
                    // Single quotes are doubled because every query splices this value into a
                    // quoted SQL literal, e.g. O'Neil becomes O''Neil.
                    ViewState["key"] = BaseBN.Decrypt( Request.QueryString["key"].ToString(), "DoSearch" ).Replace( "'", "''" );
                    
                    // Must follow the ViewState assignment, since Getdt and all its SQL builders
                    // read ViewState["key"].
                    Getdt();
                    
                }
                catch ( Exception ex )
                {
                    // Any failure from decryption, a query or page-number parsing ends up here and
                    // writes the exception text into the response.
                    Response.Write( ex.ToString() );
                }
            }
        }

    }
    /// <summary>
    /// The eight result sets are appended in a fixed order: notices, news, overtime, documents,
    /// recruitment, personnel, expenses, travel. Each query is capped at 50 rows, so the table
    /// holds at most 400 rows, which is 40 pages.
    /// </summary>
    private void Getdt()
    {
        // "name" becomes the encrypted id in the row's link, "title" is the visible text, and
        // "mytype" picks the target page in Repeater1_ItemDataBound.
        DataTable dtall = new DataTable();
        dtall.Columns.Add( "name", typeof( string ) );
        dtall.Columns.Add( "title", typeof( string ) );
        dtall.Columns.Add( "mytype", typeof( string ) );
        int i = 0;
        string strsql = "Select top 50 * from pagenotice where Txttitle like '%" + ViewState["key"] + "%' ";
        DataTable dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["Txtname"].ToString();
            dr["title"] = dt.Rows[i]["Txttitle"].ToString();
            dr["mytype"] = "通知公告";
            dtall.Rows.Add( dr );
        }
        // For news, Ltitle goes into "name", so it is Ltitle that becomes the link id, while
        // Sfirst is what gets displayed.
        strsql = "Select top 50 * from zqing_news where Ltitle like '%" + ViewState["key"] + "%' ";
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["Ltitle"].ToString();
            dr["title"] = dt.Rows[i]["Sfirst"].ToString();
            dr["mytype"] = "新闻租迁";
            dtall.Rows.Add( dr );
        }
        // Code '1401' is the one getInfotypeStr maps to the overtime label. Rows match when the
        // current user is either cuid or ccreateman.
        strsql = "Select top 50 cid,ctitle from wf_main where wfsort='1401' and (cuid=" + GetUserIdNumber() + " or ccreateman=" + GetUserIdNumber() + ") and ctitle like '%" + ViewState["key"] + "%' ";
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["cid"].ToString();
            dr["title"] = dt.Rows[i]["ctitle"].ToString();
            dr["mytype"] = "加班申请";
            dtall.Rows.Add( dr );
        }
        // Document, personnel and expense queries choose their row scope from the user's MyPurview
        // permissions.
        strsql = GetDocumentSql();
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["cid"].ToString();
            dr["title"] = dt.Rows[i]["ctitle"].ToString();
            dr["mytype"] = "公文签报";
            dtall.Rows.Add( dr );
        }
        strsql = "Select top 50 * from person_join where Pname like '%" + ViewState["key"] + "%' ";
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["Pname"].ToString();
            dr["title"] = dt.Rows[i]["Pdetail"].ToString();
            dr["mytype"] = "人才招聘";
            dtall.Rows.Add( dr );
        }
        strsql = GetPersonnelSql();
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["xm"].ToString();
            dr["title"] = dt.Rows[i]["cjdw"].ToString();
            dr["mytype"] = "人事管理";
            dtall.Rows.Add( dr );
        }
        strsql = GetExpenseSql();
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["cid"].ToString();
            dr["title"] = dt.Rows[i]["ctitle"].ToString();
            dr["mytype"] = "费用报销";
            dtall.Rows.Add( dr );
        }
        strsql = GetTravelSql();
        dt = Func.GetDataTable( strsql );
        for ( i = 0; i < dt.Rows.Count; i++ )
        {
            DataRow dr = dtall.NewRow();
            dr["name"] = dt.Rows[i]["cid"].ToString();
            dr["title"] = dt.Rows[i]["ctitle"].ToString();
            dr["mytype"] = "出差申请";
            dtall.Rows.Add( dr );
        }
        // Counts every merged row across all pages, not just the current page.
        lbcount.Text = dtall.Rows.Count.ToString();

        //第2步：实例化pagedatasource 
        PagedDataSource ps = new PagedDataSource();

        //第3步：把数据源交给pagedatasource的实例，记住是dataTable的DefualtView属性 
        ps.DataSource = dtall.DefaultView;

        //第4步：设置属性 
        ps.AllowPaging = true;   //设置允许分页

        ps.PageSize = 10;		//设置每页显示的项数

        int intCurrent = 0;

        //判断是否为首次加载页面，如果网页第一次加载则CurrentPage=1，否则 
        //CurrentPage为传递参数值     
        if ( Request[ "CurrentPage" ] != null )
        {
            // A non-numeric CurrentPage makes Convert.ToInt32 throw, which Page_Load catches.
            intCurrent = System.Convert.ToInt32( Request[ "CurrentPage" ] );
        }
        // Zero or negative values fall back to page 1. Larger values are not clamped here, but the
        // check further down still disables next and last.
        if ( intCurrent < 1 )

            intCurrent = 1;

        // PagedDataSource uses a zero-based index, so page 3 becomes index 2.
        ps.CurrentPageIndex = intCurrent - 1;

        Repeater1.DataSource = ps;//使用pagedatasource的实例作为repeater的数据源
        Repeater1.DataBind();//把Repeater绑定数据


        ltl_PageCount.Text = ps.PageCount.ToString();//取得页数

        ltl_Pageindex.Text = intCurrent.ToString();//取得当前页数

        //取得首页
        lbn_First.ToolTip = "首页";
        // Request["key"] is the still-encrypted value from the URL, so the links reuse it
        // unchanged.
        lbn_First.NavigateUrl = Request.CurrentExecutionFilePath + "?key=" + Request[ "key" ] + "&CurrentPage=1";

        //取得上一页
        lbn_Prev.ToolTip = "上一页";
        // On page 1 this gives CurrentPage=0, but the link is cleared below, and 0 would fall back
        // to 1 anyway.
        lbn_Prev.NavigateUrl = Request.CurrentExecutionFilePath + "?key=" + Request[ "key" ] + "&CurrentPage=" + ( intCurrent - 1 );

        //取得下一页
        lbn_Next.ToolTip = "下一页";
        lbn_Next.NavigateUrl = Request.CurrentExecutionFilePath + "?key=" + Request[ "key" ] + "&CurrentPage=" + ( intCurrent + 1 );

        //取得尾页
        lbn_Last.ToolTip = "尾页";
        lbn_Last.NavigateUrl = Request.CurrentExecutionFilePath + "?key=" + Request[ "key" ] + "&CurrentPage=" + ps.PageCount.ToString();

        //页数控制 
        if ( intCurrent <= 1 && ps.PageCount <= 1 )
        {
            //如果当前页是首页则不显示首页和上一页的链接
            lbn_First.NavigateUrl = "";
            lbn_Prev.NavigateUrl = "";

            //如果当前页是尾页则不显示尾页和下一页的链接
            lbn_Next.NavigateUrl = "";
            lbn_Last.NavigateUrl = "";


            //首、末页颜色
            lbn_First.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
            // The same colour is applied to every link whose URL was cleared.
            lbn_Prev.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
            lbn_Next.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
            lbn_Last.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
        }
        // Example: 25 rows make 3 pages. On page 1 only this block runs and clears first/previous;
        // on page 3 only the block below runs.
        if ( intCurrent <= 1 && ps.PageCount > 1 )
        {
            //如果当前页是首页则不显示首页和上一页的链接
            lbn_First.NavigateUrl = "";
            lbn_Prev.NavigateUrl = "";
            //首、末页颜色
            lbn_First.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
            lbn_Prev.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
        }
        // Using >= also covers a CurrentPage past the end; e.g. CurrentPage=9 with 3 pages clears
        // next and last. With a single page, this block repeats what the first block already did.
        if ( intCurrent >= ps.PageCount )
        {
            //如果当前页是尾页则不显示尾页和下一页的链接
            lbn_Next.NavigateUrl = "";
            lbn_Last.NavigateUrl = "";

            //首、末页颜色
            lbn_Next.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
            lbn_Last.ForeColor = System.Drawing.Color.FromName( "#9AADD1" );
        }
    }
    /// <summary>
    /// 返回公文签报的查询语句
    /// </summary>
    /// <returns></returns>
    private string GetDocumentSql()
    {
        string strWhere = "";
        // The keyword's OR conditions are wrapped in parentheses so the permission condition
        // appended later applies to the whole group.
        strWhere = strWhere + " (ctitle like '%" + ViewState["key"] + "%'";
        strWhere = strWhere + " or cid like '%" + ViewState["key"] + "%'";
        strWhere = strWhere + " or cinfo like '%" + ViewState["key"] + "%'";
        strWhere = strWhere + " or ccontent like '%" + ViewState["key"] + "%') ";
        BaseTool bt;
        // There are three scopes: the "view all" permission adds no filter, "view subordinates"
        // limits to users in the departments returned by GetDeptChild, and otherwise only the
        // user's own records match.
        if ( MyPurview.Contains( "公文签报|查阅全部" ) )
        {
            //查询所有公文
        }
        else if ( MyPurview.Contains( "公文签报|查阅下属" ) )
        {
            // The department value comes from the LbCookie.UserDU cookie after decryption.
            // GetDeptChild's result is placed verbatim inside an IN (...) list.
            bt = new BaseTool();
            //递归查询所有下属主管
            strWhere = strWhere + " and cuid in (select F_UserId from tf_User where F_DepartmentId in (" + bt.GetDeptChild( BaseBN.Decrypt( Request.Cookies.Get( LbCookie.UserDU ).Value ) ) + "))";
        }
        else
        {
            // Only cuid is checked here, unlike the overtime and travel queries, which also match
            // ccreateman.
            strWhere = strWhere + " and cuid=" + GetUserIdNumber();
        }
        // '0101' is the code getInfotypeStr maps to the document label.
        string sql = "Select top 50 cid,ctitle from wf_main where wfsort='0101' and " + strWhere + " ";

        return sql;
    }
    /// <summary>
    /// 返回人事管理的查询语句
    /// </summary>
    /// <returns></returns>
    private string GetPersonnelSql()
    {
        string strWhere = "";
        // Only the name column xm is searched. isnull turns a NULL name into an empty string
        // before the LIKE.
        strWhere = strWhere + " (isnull(xm,'') like '%" + ViewState["key"] + "%') ";
        BaseTool bt;
        if ( MyPurview.Contains( "人事管理|查阅全部" ) )
        {
        }
        else if ( MyPurview.Contains( "人事管理|查阅下属" ) )
        {
            bt = new BaseTool();
            // This table filters on uid rather than cuid, with the same department subquery as the
            // other builders.
            strWhere = strWhere + " and uid in (select F_UserId from tf_User where F_DepartmentId in (" + bt.GetDeptChild( BaseBN.Decrypt( Request.Cookies.Get( LbCookie.UserDU ).Value ) ) + "))";
        }
        else
        {
            strWhere = strWhere + " and uid=" + GetUserIdNumber();
        }
        // Selects every column because Getdt reads both xm and cjdw.
        string sql = "Select top 50 * from Hr_rsgl_info where " + strWhere + " ";

        return sql;
    }
    /// <summary>
    /// 返回费用报销的查询语句
    /// </summary>
    /// <returns></returns>
    private string GetExpenseSql()
    {
        string strWhere = "";
        strWhere = strWhere + " (ctitle like '%" + ViewState["key"] + "%'";
        strWhere = strWhere + " or cid like '%" + ViewState["key"] + "%'";
        strWhere = strWhere + " or cinfo like '%" + ViewState["key"] + "%'";
        strWhere = strWhere + " or ccontent like '%" + ViewState["key"] + "%'";
        // Expenses also match on cbumen, so five columns are searched.
        strWhere = strWhere + " or cbumen like '%" + ViewState["key"] + "%') ";
        BaseTool bt;
        if ( MyPurview.Contains( "费用报销|查阅全部" ) )
        {
        }
        else if ( MyPurview.Contains( "费用报销|查阅下属" ) )
        {
            bt = new BaseTool();
            strWhere = strWhere + " and cuid in (select F_UserId from tf_User where F_DepartmentId in (" + bt.GetDeptChild( BaseBN.Decrypt( Request.Cookies.Get( LbCookie.UserDU ).Value ) ) + "))";
        }
        else
        {
            strWhere = strWhere + " and cuid=" + GetUserIdNumber();
        }
        // '1503' is the code getInfotypeStr maps to the expense label.
        string sql = "Select top 50 cid,ctitle from wf_main where wfsort='1503' and " + strWhere + " ";

        return sql;
    }
    /// <summary>
    /// 返回出差申请的查询语句
    /// </summary>
    /// <returns></returns>
    private string GetTravelSql()
    {
        // There is no permission branch here: travel records ('1101') are limited to the user's
        // own rows, in the same way as the overtime query.
        return "Select top 50 cid,ctitle from wf_main where wfsort='1101' and ctitle like '%" + ViewState["key"] + "%' and (cuid=" + GetUserIdNumber() + " or ccreateman=" + GetUserIdNumber() + ") ";
    }

    /// <summary>
    /// 返回当前用户编号（数字形式）
    /// </summary>
    /// <returns></returns>
    private string GetUserIdNumber()
    {
        // Called several times per search, and each call decrypts the cookie again.
        string raw = BaseBN.Decrypt( Request.Cookies.Get( "sapZh1b" ).Value );
        // Parsing to long and re-formatting yields a plain integer string for splicing into SQL,
        // e.g. " 0042 " becomes "42". Non-numeric or out-of-range text throws, and Page_Load
        // catches it.
        return long.Parse( raw.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture ).ToString( CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// 加密编号
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string CG( string id )
    {
        // Returns an empty string instead of throwing when encryption fails.
        string strid = "";
        try
        {
            strid = BaseBN.Encrypt( id );

        }
        catch ( Exception errid )
        {
            errid.ToString();
        }
        return strid;
    }
    public string getInfotypeStr( string t )
    {
        // Maps a wfsort code to its category label; an unknown code gives an empty string. Four of
        // the codes match the labels Getdt assigns.
        switch ( t )
        {
            case "0101":
                return "公文签报";
            case "1401":
                return "加班申请";
            case "1503":
                return "费用报销";
            case "2601":
                return "用印申请";
            case "1501":
                return "培训课程报名";
            case "2502":
                return "资产管理";
            case "1102":
                return "外部相关人变更";
            case "1101":
                return "出差申请";
            default:
                return "";
        }
    }
    protected void Repeater1_ItemDataBound( object sender, RepeaterItemEventArgs e )
    {
        // The cast happens before the item-type check. For header and footer items DataItem is
        // null, and that null is only used in the branch that is skipped.
        DataRowView pv = ( DataRowView )e.Item.DataItem;
        if ( ( e.Item.ItemType != ListItemType.Item ) && ( e.Item.ItemType != ListItemType.AlternatingItem ) )
        {
        }
        else
        {
            string mylink = "";
            string mytarget = "_blank";
            // The row's "name" value is encrypted and used as the id parameter of the link.
            string getmyid = BaseBN.Encrypt( pv[ "name" ].ToString() );
            switch ( pv[ "mytype" ].ToString() )
            {

                case "通知公告":
                    mylink = "../News/NewsView.aspx?id=" + getmyid;
                    break;
                case "新闻租迁":
                    mylink = "../read.aspx?type=1&id=" + getmyid;
                    break;
                case "人才招聘":
                    mylink = "../read.aspx?type=0&id=" + getmyid;
                    break;
                case "人事管理":
                    mylink = "../Personnel/rsglread.aspx?id=" + getmyid;
                    break;
                case "公文签报":
                    mylink = "../Workflow/WorkflowView.aspx?id=" + getmyid;
                    // Only document links open in the same window; every other category keeps
                    // "_blank".
                    mytarget = "";
                    break;
                case "加班申请":
                    mylink = "../Workflow/WorkflowView.aspx?id=" + getmyid;
                    break;
                case "出差申请":
                    mylink = "../Workflow/WorkflowView.aspx?id=" + getmyid;
                    break;
                case "费用报销":
                    mylink = "../Workflow/WorkflowView.aspx?id=" + getmyid;
                    break;
                // Every label Getdt assigns has a case above, so this applies only to other
                // labels.
                default:
                    mylink = "";
                    break;
            }
            Label ltlname = ( Label )e.Item.FindControl( "ltlname" );
            // The title is HTML-encoded so its text shows literally; the href and target values
            // are inserted as built.
            ltlname.Text = "<a href=" + mylink + " target=" + mytarget + ">" + HttpUtility.HtmlEncode( pv[ "title" ].ToString() ) + "</a>";
        }

    }
}
