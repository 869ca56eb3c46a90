/*
 * Lists news rows from LgFBaseNews in a paged GridView, filtered by the search controls, and lets
 * the user jump between pages and delete rows along with their attachment files. GridViewBind
 * counts matching rows, works out the last zero-based page index and clamps CurPage to it, then
 * calls GridView1_Bind. GridView1_Bind fetches one page of rows. The page index lives in the
 * hidden fields CurPage and hidTotalPage, so it survives postbacks. The
 * first/previous/next/last/goto handlers only change CurPage and rebind. Search and delete go back
 * through GridViewBind so the totals are counted again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;




using AjaxPro;
using System.IO;
using MyDll;

public class News_NewsList : BasePage
{
    protected HtmlHead Head1;
    protected HtmlImage btnAdd;
    protected Ui_ChooseCS ChooseCS1;
    protected TextBox tbName;
    protected Ui_ChooseDate ChooseDate1;
    protected Ui_ChooseDate ChooseDate2;
    protected ImageButton btnSearch;
    protected HtmlInputHidden SearchShowState;
    protected HtmlGenericControl Common_TableSearch;
    protected GridView GridView1;
    protected HiddenField CurPage;
    protected HiddenField hidTotalPage;
    protected LinkButton btnD;
    protected LinkButton btnS;
    protected LinkButton btnX;
    protected LinkButton btnZ;
    protected Label lbTotalCount;
    protected Label lbNumpp;
    protected Label lbCurPage;
    protected Label lbTotalPage;
    protected TextBox tbTurnPage;
    protected ImageButton btnGoto;
    protected HtmlForm form1;

    #region 页面载入
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(News_NewsList));

        if (!IsPostBack)
        {
            // The add button is shown only when the user's purview string contains this code; it
            // is set once, on the first request.
            btnAdd.Visible = MyPurview.Contains("001100010008");

            GridViewBind();
        }

        // This runs on every request, so the search panel keeps the display value held in
        // SearchShowState across postbacks.
        Common_TableSearch.Style.Add(HtmlTextWriterStyle.Display, SearchShowState.Value);
    }
    #endregion
    #region 显示---绑定
    private void GridView1_Bind()
    {
        ShowImg();
        // Columns 0 and 1 are made visible while binding so their cells carry text that
        // GridView1_RowDataBound reads as the id and the hide flag; they are hidden again right
        // after.
        this.GridView1.Columns[0].Visible = true;
        this.GridView1.Columns[1].Visible = true;
        this.GridView1.DataSource = GridView1_GetData();
        this.GridView1.DataBind();
        this.GridView1.Columns[0].Visible = false;
        this.GridView1.Columns[1].Visible = false;
        // Column 7 is shown only for users whose purview contains this code.
        this.GridView1.Columns[7].Visible = MyPurview.Contains("001100010010");
    }

    //绑定GridView1准备数据
    private DataTable GridView1_GetData()
    {
        #region 搜索条件处理
        //获取搜索的条件
        string TaskSearch = "";
        
        // A CSID of 0 means no filter on csid.
        if (ChooseCS1.CSID != 0)
        {
            TaskSearch += " And csid=" + ChooseCS1.CSID.ToString();
        }
        if (tbName.Text.Trim() != "")
        {
            TaskSearch += " And Name like '%" + BaseBN.Format( tbName.Text.Trim()) + "%'";
        }
        if (ChooseDate1.DateDetail != "")
        {
            TaskSearch += " And RTime >='" + SqlText(ChooseDate1.DateDetail) +"'";
        }
        if (ChooseDate2.DateDetail != "")
        {
            TaskSearch += " And RTime <='" + SqlText(ChooseDate2.DateDetail) + "'";
        }
        #endregion

        // Paging takes the TOP PageSize rows whose id is not among the first PageSize*CurPage ids
        // in the same filter and order. For example, PageSize 10 and CurPage 2 skip the 20 newest
        // ids and return ids 21st to 30th by descending id.
        string sql = "SELECT TOP "
           + PageSize.ToString() + " [id],[Hide],[Name],[UName],[RTime],[ClickRate],[Attachment] FROM [LgFBaseNews]" + " Where 1=1"
           + TaskSearch
           + " And (id Not In (SELECT Top "
           + (PageSize * System.Convert.ToInt32(CurPage.Value)).ToString()
           + " id  From LgFBaseNews Where 1=1"
           + TaskSearch
           + " Order By id Desc))"
           + " Order By id Desc";

        DataTable dt = MyDll.Func.GetDataTable(sql);
   
        return dt;
    }

    //获取不分页时,记录总数
    private int GetRecordCount()
    {  
        // The filters must match those in GridView1_GetData, or the page count will not match the
        // rows that paging returns.
        string sql = "SELECT Count(id) as total FROM [LgFBaseNews]  where 1=1 ";

        #region 搜索条件处理
        //获取搜索的条件
        if (ChooseCS1.CSID != 0)
        {
            sql += " And csid=" + ChooseCS1.CSID.ToString();
        }
        if (tbName.Text.Trim() != "")
        {
            sql += " And Name like '%" + BaseBN.Format(tbName.Text.Trim()) + "%'";
        }
        if (ChooseDate1.DateDetail != "")
        {
            sql += " And RTime >='" + SqlText(ChooseDate1.DateDetail) + "'";
        }
        if (ChooseDate2.DateDetail != "")
        {
            sql += " And RTime <='" + SqlText(ChooseDate2.DateDetail) + "'";
        }
        #endregion

        DataTable dt = MyDll.Func.GetDataTable(sql);

        return  System.Convert.ToInt32( dt.Rows[0]["total"].ToString());
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        // A null value becomes an empty string, and each single quote is doubled.
        return (value ?? "").Replace("'", "''");
    }
    #endregion
    #region 分页
    //分页---分页条数.级数,上一页下一页参数重写
    private void GridViewBind()  ////设置分页信息
    {
        int RecordCount = GetRecordCount();  //获得总的记录数

        int page = 0;

        lbNumpp.Text = PageSize.ToString();
        lbTotalCount.Text = RecordCount.ToString();            //显示总记录数

        // The result is the last zero-based page index. For example, 25 records with PageSize 10
        // give 2 + 1 - 1 = 2, shown as 3 pages. 20 records give 2 + 0 - 1 = 1. 0 records give -1,
        // which is then raised to 0. PageSize must be non-zero here.
        page = RecordCount / PageSize + RepairMod(RecordCount, PageSize) - 1; //总的分页数

        if (page == -1)
        {
            page = 0;
        }

        hidTotalPage.Value = page.ToString();

        // When deletes or a narrower search shrink the result, the current page is moved back to
        // the last page that exists.
        if (System.Convert.ToInt32(CurPage.Value) > page ) //如果当前页大于总的分页数时
        {
            this.CurPage.Value = this.hidTotalPage.Value;  //当前页 = 总的分页数
        }

        lbCurPage.Text = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) + 1);//显示当前页数
        lbTotalPage.Text = System.Convert.ToString(page + 1);//显示总的分页数

        GridView1_Bind();     //绑定数据
    }

    private int RepairMod(int RecordCount, int PageSize)
    {
        int mod = 0;
        // Returns 1 when a partial last page exists. Zero records give 0.
        if (RecordCount % PageSize != 0 && RecordCount != 0)
        {
            mod = 1;
        }
        else
        {
            mod = 0;
        }

        return mod;
    }

    //显示页面参数
    private void ShowImg()
    {
        // Disables previous on the first page and disables next on the last page. hidTotalPage
        // holds the value set by the latest GridViewBind.
        if (CurPage.Value=="0")
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }
        if (System.Convert.ToInt32(hidTotalPage.Value) > System.Convert.ToInt32(CurPage.Value))
        {
            btnX.Enabled = true;
        }
        else
        {
            btnX.Enabled = false;
        }

        lbCurPage.Text = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) + 1);//显示当前页数
    }

    protected void btnD_Click(object sender, EventArgs e)
    {
        CurPage.Value = "0";

        GridView1_Bind();     //绑定数据
    }
    protected void btnS_Click(object sender, EventArgs e)
    {
        // No lower bound is checked here; ShowImg disables this button on page 0.
        CurPage.Value = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) - 1);

        GridView1_Bind();     //绑定数据
    }
    protected void btnX_Click(object sender, EventArgs e)
    {
        CurPage.Value = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) + 1);

        GridView1_Bind();     //绑定数据
    }
    protected void btnZ_Click(object sender, EventArgs e)
    {
        CurPage.Value = this.hidTotalPage.Value;

        GridView1_Bind();     //绑定数据
    }
    protected void btnGoto_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // The user enters a 1-based page, so 1 is subtracted. Non-numeric text throws and is
            // reported by the catch block below.
            int temp = System.Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;

            if (temp > System.Convert.ToInt32(hidTotalPage.Value) || temp < 0)
            {
                Response.Write("<script lanage='javascript'>alert('你输入的页数小于1或大于总页数，请重新输入！')</script>");
            }
            else
            {
                CurPage.Value = temp.ToString();//载入时显示的页数=temp
                tbTurnPage.Text = "";

                GridView1_Bind();     //绑定数据
            }
        }
        catch (Exception ex)
        {
            Response.Write("<script lanage='javascript'>alert('你输入的页数有错误！【" + ex.Message + "】信息');</script>");
        }
    }
    #endregion
    #region 查询
    public int PageSize
    {
        get
        {
            // The page size comes from a cookie, which is decrypted and parsed on each read.
            return System.Convert.ToInt32( BaseBN.Decrypt(Request.Cookies.Get(WebSite.CookiesFlag + "m8Kv").Value));
        }
    }

    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search starts at the first page, and GridViewBind recounts the totals.
        CurPage.Value = "0";
        GridViewBind();
    }
    #endregion

    #region 表格
    //标记行
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // A RowIndex of -1 marks header and footer rows, which are skipped.
        if (e.Row.RowIndex != -1)
        {
            string iStr = "";

            if (e.Row.Cells[1].Text == ((int)DtbHide.是).ToString())
            {
                iStr += "，停用";
            }

            // Rows whose cell 5 date is less than one day old get the red new marker.
            if (System.Convert.ToDateTime(e.Row.Cells[5].Text).AddDays(1) > System.DateTime.Now)
            {
                iStr += "，<font color='red'>新</font>";
            }

            // Cell 3 becomes a link to the view page. The link carries the encrypted id from cell
            // 0, followed by any markers.
            e.Row.Cells[3].Text = "<a href='NewsView.aspx?id=" + BaseBN.Encrypt(e.Row.Cells[0].Text)
                + "'>" + e.Row.Cells[3].Text + "</a>" + iStr;

            ((HyperLink)e.Row.FindControl("LinkButton3")).Attributes["onClick"]
                = "javascript:window.location.href='NewsEdit.aspx?id=" + BaseBN.Encrypt(e.Row.Cells[0].Text) + "';return false;";
        }
    }
    /// <summary>
    /// The attachment files are deleted before the row, because DelFile reads their paths from that
    /// row. GridViewBind then recounts and clamps the page.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Del")
        {
            int newsId = System.Convert.ToInt32(e.CommandArgument);

            DelFile(newsId.ToString());

            string sql = "Delete from LgFBaseNews where id=" + newsId.ToString();
            Func.RunSql(sql);
            GridViewBind();
        }
    }
    //删除文件
    private void DelFile(string RealValue)
    {
        string strNO = "SELECT Attachment FROM LgFBaseNews where id=" + System.Convert.ToInt32(RealValue).ToString();
        DataTable dt = Func.GetDataTable(strNO);
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["Attachment"].ToString().Length > 0)
            {
                string Att = dt.Rows[0]["Attachment"].ToString();
                // Attachment is a comma-separated list of path~name entries. Only the path before
                // '~' is mapped. For example, "/up/a.doc~a.doc," maps "~/up/a.doc", and the empty
                // entry left by the trailing comma is skipped.
                string[] strPath = Att.Split(',');

                foreach (string fn in strPath)
                {
                    if (fn != "")
                    {
                        File.Delete(Server.MapPath("~" + fn.Split('~')[0] + ""));
                    }
                }
            }
        }
    }
    #endregion
}
