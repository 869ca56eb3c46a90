/*
 * Lists office supply items twenty per page, with an optional name search, paging buttons and a
 * delete command. Bind counts the matching rows, stores the last page index in hidTotalPage, pulls
 * CurPage back to it if needed and then calls BindData, which sets the paging buttons and loads
 * the current page. CurPage and hidTotalPage hold zero-based page indexes in hidden fields, so
 * they survive postbacks; the labels show them plus one. The paging buttons only move CurPage and
 * rebind, while search and delete go through Bind so the total is recomputed first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using MyDll;
using AjaxPro;

public partial class OfficeSupplies_OfficeSuppliesList : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ////注册ajax对象
        Utility.RegisterTypeForAjax(typeof(OfficeSupplies_OfficeSuppliesList));
        // btnAdd is shown only to users with the register privilege; the list is bound here only
        // on first load, and later requests rebind through the button handlers.
        if (!IsPostBack)
        {
            //权限按钮显示
            btnAdd.Visible = MyPurview.Contains(Privilege.办公用品登记);
            //绑定数据
            Bind();
        }
        //控制搜索框隐藏显示状态
        Common_TableSearch.Style.Add("display", SearchShowState.Value);
    }   
    /// <summary>
    /// 自定义方法BindData()，作用主要用于绑定列表数据
    /// </summary>
    private void BindData()
    {
        GoCurPage();
        Repeater1.DataSource = GetDataTable();
        Repeater1.DataBind();
    }
    /// <summary>
    /// 自定义方法GetDataTable()，作用主要用于查询数据，并分页显示
    /// </summary>
    /// <returns></returns>
    private DataTable GetDataTable()
    {
        string listsearchsql = "";
        if (tbName.Text.Trim() != "")
        {
            listsearchsql += " and name like N'%" + BaseBN.Format(tbName.Text.Trim()) + "%'";
        }
        // Skips the first PageSize*CurPage matching ids in descending id order and takes the next
        // PageSize; for example, CurPage 2 skips the 40 newest ids and returns the ones ranked 41
        // to 60. The name filter is applied in both the subquery and the outer query, so both work
        // on the same set.
        string sqlCmd = "select top " + PageSize + " * from OS_list where " +
                      " id not in(select top " + PageSize * System.Convert.ToInt32(CurPage.Value) + " id from OS_list" +
                      " where 1=1" + listsearchsql + " order by id desc) " + listsearchsql + " order by id desc";
        DataTable bind = Func.GetDataTable(sqlCmd);
        return bind;
    }
    /// <summary>
    /// 自定义GetTotalCount()方法，主要用于返回列表总记录数量
    /// </summary>
    /// <returns></returns>
    private int GetTotalCount()
    {
        string sqlCmd = "select count(*) from OS_list where 1=1";
        if (tbName.Text.Trim() != "")
        {
            sqlCmd += " and name like N'%" + BaseBN.Format(tbName.Text.Trim()) + "%'";
        }        
        DataTable mydt = Func.GetDataTable(sqlCmd);
        // count(*) always returns exactly one row, so Rows[0][0] is present.
        return System.Convert.ToInt32(mydt.Rows[0][0].ToString());
    }
    /// <summary>
    /// 自定义过程Bind()，作用主要用于翻页祥示
    /// </summary>
    private void Bind()
    {
        //总行数
        int iRecord = GetTotalCount();
        //页总数初始化
        int iPages = 0;
        lbNumpp.Text = PageSize.ToString();//页行数
        lbTotalCount.Text = iRecord.ToString();//总行数

        //具体算法 写的可能有点不规范
        iPages = iRecord / PageSize + intHasPage(iRecord, PageSize) - 1;
        if (iPages == -1)
        {
            iPages = 0;
        }
        hidTotalPage.Value = iPages.ToString();
        // When a search or a delete shrinks the list, a CurPage past the end is pulled back to the
        // last page.
        if (System.Convert.ToInt32(CurPage.Value) > iPages) CurPage.Value = hidTotalPage.Value;
        lbCurPage.Text = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = System.Convert.ToString(iPages + 1); //总页数
        BindData();
    }
    /// <summary>
    /// 自定义intHasPage()，用于判断是否存在余数
    /// </summary>
    /// <param name="iRecord"></param>
    /// <param name="iPages"></param>
    /// <returns></returns>
    private int intHasPage(int iRecord, int iPages)
    {
        int temp = 0;
        // Returns 1 when the records do not fill whole pages: 45 records and 20 per page give 1,
        // while 40 records or 0 records give 0.
        if (iRecord % iPages != 0 && iRecord != 0) temp = 1;
        else temp = 0;
        return temp;
    }
    /// <summary>
    /// 自定义GoCurPage()方法，主要用于翻页
    /// </summary>
    private void GoCurPage()
    {
        // The previous button is disabled on the first page, and the next button is disabled once
        // CurPage has reached hidTotalPage.
        if (CurPage.Value == "0")//首页
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }
        if (System.Convert.ToInt32(hidTotalPage.Value) > System.Convert.ToInt32(CurPage.Value))//末页
        {
            btnX.Enabled = true;
        }
        else
        {
            btnX.Enabled = false;
        }
        //这是最主要的部分
        //把当前页号显示到表示层
        lbCurPage.Text = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) + 1);
    }
    /// <summary>
    /// The paging handlers call BindData, not Bind, so they reuse the hidTotalPage value from the
    /// last Bind and do not recount rows.
    /// </summary>
    protected void btnD_Click(object sender, EventArgs e)
    {//首页
        CurPage.Value = "0";
        BindData();
    }
    protected void btnS_Click(object sender, EventArgs e)
    {//前页
        // GoCurPage disables this button on the first page, which keeps the page's buttons from
        // taking the decrement to -1.
        CurPage.Value = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) - 1);
        BindData();
    }
    protected void btnX_Click(object sender, EventArgs e)
    {//后页
        CurPage.Value = System.Convert.ToString(System.Convert.ToInt32(CurPage.Value) + 1);
        BindData();
    }
    protected void btnZ_Click(object sender, EventArgs e)
    {//末页
        CurPage.Value = hidTotalPage.Value;
        BindData();
    }
    protected void btnGoto_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        try
        {
            // The box takes a one-based page number, which is turned into the zero-based index and
            // must lie between 0 and hidTotalPage. Non-numeric input throws in Convert.ToInt32 and
            // is reported by the catch below.
            int Page_number = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;
            if (Page_number > Convert.ToInt32(hidTotalPage.Value) || Page_number < 0)
            {
                Response.Write("你要查看的页码超过总页码数，请重写设定数值！");//请重写设定数值
            }
            else
            {
                CurPage.Value = Page_number.ToString();
                tbTurnPage.Text = "";                
                BindData();
            }

        }
        catch (Exception ex)
        {
            Response.Write("数据输入有误：" + ex.Message + "请重新输入！");
        }
    }
    //每页显示记录条数
    public int PageSize
    {
        get
        {
            return 20;//设置每页显示20条记录
        }
    }
    protected void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // A new search starts at the first page and goes through Bind, so the total and the last
        // page follow the new filter.
        CurPage.Value = "0";
        Bind();
    }    
    //加载编辑链接
    public string GetEdit(string id)
    {
        // Ids are encrypted with BaseBN.Encrypt for links; the edit and stock-in pages pass their
        // query-string id through BaseBN.Decrypt.
        return BaseBN.Encrypt(id);
    }
    //根据权限显示是否可编辑
    public bool GetVisiable()
    {
        return MyPurview.Contains(Privilege.办公用品登记);
    }
    protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        //删除事件
        if (e.CommandName == "del")
        {
            // Deletes the item together with its OS_set stock rows and the PR_pick rows whose
            // recpurid matches, all in one RunSql call. Bind then recounts, so a page left past
            // the end is moved back to the last page.
            string sql = "delete from OS_list where id=" + e.CommandArgument.ToString() + ";" +
                        "delete from OS_set where listid=" + e.CommandArgument.ToString() + ";" +
                        "delete from PR_pick where recpurid=" + e.CommandArgument.ToString();
            Func.RunSql(sql);
            //重新绑定
            Bind();
        }
    }
}
