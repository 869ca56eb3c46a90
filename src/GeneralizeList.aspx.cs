/*
 * Lists the non-deleted records of the DraveNor_Generalize table in a GridView, one page at a
 * time, filtered by item, a creation-date range and whose records are shown. GetTotalCount and
 * GetPageData each build the same filter from the controls, the purview codes and decrypted cookie
 * values. SetPageInfo uses the count to set the page labels and the last page index, then binds.
 * The zero-based current page lives in the CurPage hidden field and the last page index in
 * hidTotalPage. Paging buttons only change CurPage and rebind, while search and delete go through
 * SetPageInfo to recount first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Generalize_GeneralizeList : BasePage
{
    /// <summary>
    /// 初始化页面-绑定数据
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so the page's type stays
        // available to client-side AjaxPro calls.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Generalize_GeneralizeList));
        if (!IsPostBack)
        {
            if (MyPurview.Contains("10"))//部门一把手
            {
                ul_ChooseDU.Visible = true;
            }
            else if (MyPurview.Contains("20"))//公司总经理
            {
                ul_ChooseDU.Visible = true;
                // The decrypted DepID cookie becomes the root department that GetPageData and
                // GetTotalCount fall back to when no employee or department is chosen.
                ChooseDU1.topDept = BaseBN.Decrypt(Request.Cookies.Get("DepID").Value);
            }

            SetPageInfo();//绑定数据
        }
        // SearchShowState is reapplied on every request, so the search panel keeps its shown or
        // hidden state across postbacks.
        Common_TableSearch.Style.Add("display", SearchShowState.Value);//控制查询面板的显示和隐藏

        if (rbl_whose.SelectedValue == "meone")
        {//选择“个人业务”时，隐藏卡——选择部门
            li_whose.Style.Add("display", "none");
        }
        else
        {//选择“下属业务”时，显示卡——选择部门
            li_whose.Style.Add("display", "block");
        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
        SetButton();
        // The first column is made visible only while binding, so its cells get their text;
        // GridView1_RowDataBound reads Cells[0].Text as the record id for the row links, then the
        // column is hidden again.
        GridView1.Columns[0].Visible = true;
        GridView1.DataSource = GetPageData();//绑定数据
        GridView1.DataBind();
        GridView1.Columns[0].Visible = false;
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlText(string value)
    {
        // Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        // it's becomes it''s; null is passed through unchanged.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// 查询数据
    /// </summary>
    private DataTable GetPageData()
    {
        // Collects extra " and ..." conditions. They are inserted twice below, into the outer
        // query and into the skip subquery, so both see the same filter.
        string strSql = "";
        if (ChooseCS1.CSID != 0)
        {
            strSql += " and ItemID=" + ChooseCS1.CSID.ToString();
        }

        if (ChooseDate1.DateDetail != "")//查询时间段
        {
            strSql += " and CreatDateTime>'" + SqlText(ChooseDate1.DateDetail) + "'";
        }

        if (ChooseDate2.DateDetail != "")//查询时间段
        {
            strSql += " and CreatDateTime<'" + SqlText(ChooseDate2.DateDetail) + "'";
        }
        // "ones" shows subordinates' records. When neither purview code matches, no CreatMan
        // condition is added at all. Under code 10, choosing all users and all departments also
        // adds none.
        if (rbl_whose.SelectedValue == "ones")
        {//选择“下属业务”
            if (MyPurview.Contains("10"))//部门一把手
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)
                {//选择特定员工
                    strSql += " and CreatMan='" + SqlText(ChooseDU1.DUuvalue) + "'";
                }
                else if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")
                {//选择特定部门
                    BaseTool t = new BaseTool();
                    // The result of GetDeptChild is placed directly inside an SQL IN (...) list.
                    strSql += " and CreatMan in (select F_UserId from tf_User where F_DepartmentId in (" + t.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                }
            }
            else if (MyPurview.Contains("20"))//公司总经理
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)
                {//选择特定员工
                    strSql += " and CreatMan='" + SqlText(ChooseDU1.DUuvalue) + "'";
                }
                else if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")
                {//选择特定部门
                    BaseTool t = new BaseTool();
                    strSql += " and CreatMan in (select F_UserId from tf_User where F_DepartmentId in (" + t.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                }
                else
                {
                    // With no specific employee or department chosen, this branch limits results
                    // to the department subtree under topDept, which Page_Load set from the DepID
                    // cookie.
                    BaseTool t = new BaseTool();
                    strSql += " and CreatMan in (select F_UserId from tf_User where F_DepartmentId in (" + t.GetDeptChild(ChooseDU1.topDept) + "))";
                }
            }
        }
        else
        {
            // The decrypted cookie value is appended without quotes, unlike the quoted CreatMan
            // comparisons above.
            strSql += " and CreatMan=" + BaseBN.Decrypt(Request.Cookies.Get("sapZh1b").Value);
        }

        // Paging works by skipping rows. With PageSize 10 and CurPage 2, the subquery takes the 20
        // highest ids and the outer query returns the next 10, newest first. This relies on the
        // outer query and the subquery having the same filter and id ordering.
        string sql = @"SELECT TOP " + PageSize.ToString() + @"  
                              [ID] 
                              ,[ItemID] 
                              ,[Title] 
                              ,[Content] 
                              ,[ThisMan] 
                              ,[ThisDept] 
                              ,[Public] 
                              ,[CreatDateTime] 
                              ,[CreatMan] 
                        FROM [DraveNor_Generalize] 
                        where  isdel=0 "
                          + strSql + @"  and id not in 
                        (select top " + (PageSize * Convert.ToInt32(this.CurPage.Value)).ToString() + @"  id from [DraveNor_Generalize] where isdel=0  " + strSql + @" order by id desc)
                        order by id desc";
        
        DataTable dt = MyDll.Func.GetDataTable(sql);
        return dt;
    }

    /// <summary>
    /// 获取需要绑定数据的记录总数
    /// </summary>
    private int GetTotalCount()
    {
        // Repeats GetPageData's filter condition by condition. If the two disagree, the page count
        // will not match the pages that can actually be fetched.
        string sql = "select count(1) as NUM from  [DraveNor_Generalize] where 1=1 and isdel=0 ";

        if (ChooseCS1.CSID != 0)
        {
            sql += " and ItemID=" + ChooseCS1.CSID.ToString();
        }
        if (ChooseDate1.DateDetail != "")//查询时间段
        {
            sql += " and CreatDateTime>'" + SqlText(ChooseDate1.DateDetail) + "'";
        }

        if (ChooseDate2.DateDetail != "")//查询时间段
        {
            sql += " and CreatDateTime<'" + SqlText(ChooseDate2.DateDetail) + "'";
        }
        if (rbl_whose.SelectedValue == "ones")
        {//选择“下属业务”
            if (MyPurview.Contains("10"))//部门一把手
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)
                {//选择特定员工
                    sql += " and CreatMan='" + SqlText(ChooseDU1.DUuvalue) + "'";
                }
                else if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")
                {//选择特定部门
                    BaseTool t = new BaseTool();
                    sql += " and CreatMan in (select F_UserId from tf_User where F_DepartmentId in (" + t.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                }
            }
            else if (MyPurview.Contains("20"))//公司总经理
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)
                {//选择特定员工
                    sql += " and CreatMan='" + SqlText(ChooseDU1.DUuvalue) + "'";
                }
                else if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")
                {//选择特定部门
                    BaseTool t = new BaseTool();
                    sql += " and CreatMan in (select F_UserId from tf_User where F_DepartmentId in (" + t.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                }
                else
                {
                    BaseTool t = new BaseTool();
                    sql += " and CreatMan in (select F_UserId from tf_User where F_DepartmentId in (" + t.GetDeptChild(ChooseDU1.topDept) + "))";
                }
            }

        }
        else
        {
            sql += " and CreatMan=" + BaseBN.Decrypt(Request.Cookies.Get("sapZh1b").Value);
        }

        DataTable dt = MyDll.Func.GetDataTable(sql);
        // count(1) always returns one row, so Rows[0] exists even when nothing matches.
        return Convert.ToInt32(dt.Rows[0]["NUM"].ToString());
    }

    /// <summary>
    /// 设置分页信息并绑定数据
    /// </summary>
    private void SetPageInfo()
    {
        int totalCount = GetTotalCount();
        int pageCount = 0;
        lbNumpp.Text = PageSize.ToString();
        lbTotalCount.Text = totalCount.ToString();
        // Computes the zero-based index of the last page. For 25 rows and PageSize 10: 25/10 = 2,
        // plus 1 for the remainder, minus 1, gives 2, so pages 0 to 2 exist. For 20 rows it gives
        // 1.
        pageCount = totalCount / PageSize + isRemain(totalCount, PageSize) - 1;
        // With no rows the formula gives -1, so it is clamped to page 0.
        if (pageCount == -1) pageCount = 0;
        hidTotalPage.Value = pageCount.ToString();
        // Pulls CurPage back to the last page when the result set shrank, for example after
        // deleting the only row on the last page.
        if (Convert.ToInt32(this.CurPage.Value) > pageCount) CurPage.Value = hidTotalPage.Value;
        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = Convert.ToString(pageCount + 1);
        BindData();

    }

    /// <summary>
    /// 多出标志位：2,1：1,0：0
    /// </summary>
    private int isRemain(int a, int b)
    {
        int rem = 0;
        // Returns 1 when a leaves a partial page and 0 otherwise, including when a is 0. A divisor
        // b of 0 makes the modulo throw.
        if (a % b != 0 && a != 0) rem = 1;
        else rem = 0;
        return rem;
    }

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    private void SetButton()
    {
        // The previous button is disabled on page 0, which keeps btnS_Click from moving below
        // zero.
        if (CurPage.Value == "0")
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }
        // The next button stays enabled while CurPage is before the last index stored by
        // SetPageInfo.
        if (Convert.ToInt32(hidTotalPage.Value) > Convert.ToInt32(CurPage.Value))
        {
            btnX.Enabled = true;
        }
        else
        {
            btnX.Enabled = false;
        }

        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
    }

    /// <summary>
    /// 首页 
    /// </summary>
    protected void btnD_Click(object sender, EventArgs e)
    {
        CurPage.Value = "0";
        BindData();
    }

    /// <summary>
    /// 上页
    /// </summary>
    protected void btnS_Click(object sender, EventArgs e)
    {
        // Decrements without a lower bound of its own and rebinds with the existing count, without
        // recounting.
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) - 1);
        BindData();
    }

    /// <summary>
    /// 下页
    /// </summary>
    protected void btnX_Click(object sender, EventArgs e)
    {
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        BindData();
    }

    /// <summary>
    /// 尾页 
    /// </summary>
    protected void btnZ_Click(object sender, EventArgs e)
    {
        // Jumps to the last index recorded at the last SetPageInfo call. Rows added or removed
        // since then are not recounted.
        CurPage.Value = hidTotalPage.Value;
        BindData();
    }

    /// <summary>
    /// 绑定输入的页标
    /// </summary>
    protected void btnGoto_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // The user types a 1-based page number, which is converted to the zero-based index.
            // Non-numeric text throws and is handled by the catch below.
            int num = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;
            // Valid indices run from 0 to hidTotalPage inclusive.
            if (num > Convert.ToInt32(hidTotalPage.Value) || num < 0)//判断输入值是否合法
            {
                Response.Write("输入页码数超出范围");
            }
            else
            {
                CurPage.Value = num.ToString();
                tbTurnPage.Text = "";
                BindData();
            }
        }
        catch (Exception ex)//在此处捕捉异常
        {
            Response.Write("有异常" + ex.Message + "，请联系管理员");
        }
    }

    /// <summary>
    /// 每页显示数，整体写在这个属性-------------------
    /// </summary>
    public int PageSize
    {
        // Reads and decrypts the cookie on every access, and GetPageData and SetPageInfo access it
        // several times per request. A missing cookie or non-numeric text throws here.
        get { return Convert.ToInt32(BaseBN.Decrypt(Request.Cookies.Get("sapm8Kv").Value)); }
    }

    /// <summary>
    /// 查询公告
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {//点击查询按钮
        // A new search starts again at page 0, and SetPageInfo recounts under the new filter.
        CurPage.Value = "0";
        SetPageInfo();
    }

    /// <summary>
    /// 为gridview的每一行添加属性
    /// </summary>
    protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // Header and footer rows have RowIndex -1, so only data rows get links.
        if (e.Row.RowIndex != -1)
        {//防止非数据行数据绑定操作

            BaseTool t = new BaseTool();

            //批注链接只显示在他人的总结上
            if (DataBinder.Eval(e.Row.DataItem, "CreatMan", "") != BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value))
            {
                ((HyperLink)e.Row.FindControl("HyperLink6")).Visible = true;
                ((HyperLink)e.Row.FindControl("HyperLink6")).Attributes["href"] = "GeneralizeEdit.aspx?where=m&id=" + BaseBN.Encrypt(e.Row.Cells[0].Text) + "";
            }

            ((HyperLink)e.Row.FindControl("HyperLink5")).Attributes["href"] = "GeneralizeEdit.aspx?where=view&id="
                + BaseBN.Encrypt(e.Row.Cells[0].Text) + "";

            ((HyperLink)e.Row.FindControl("HyperLink2")).Attributes["href"] = "GeneralizeEdit.aspx?id="
                + BaseBN.Encrypt(e.Row.Cells[0].Text) + "";

            ((HyperLink)e.Row.FindControl("HyperLink1")).Attributes["href"] = "GeneralizeView.aspx?id="
                + BaseBN.Encrypt(e.Row.Cells[0].Text) + "";

        }
    }

    /// <summary>
    /// 用于执行gridview中按钮的自定义命令
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Deletion only sets isdel to 1, which hides the row from both queries. The record id
        // comes from CommandArgument and is passed as the @p0 parameter.
        if (e.CommandName == "mydel")
        {
            string sql = "update " + TableName.TB_Generalize + " set isdel=1 where ID=@p0";
            MyDll.Func.RunSql(sql, e.CommandArgument.ToString());
            // Recounting after the update keeps the totals current and clamps CurPage if the
            // current page no longer exists.
            SetPageInfo();
        }
    }
}
