/*
 * Lists schedule records from OA_Emergency, filtered by finished state, grade, title, date range
 * and whose records are shown, and pages through them. A full rebuild goes through RowCount: it
 * counts the matching rows, stores the zero-based last page index in hidTotalPage, clamps CurPage,
 * and then BindDataToGrid fetches one page through SqlOfTable. Paging state lives in the CurPage
 * and hidTotalPage hidden fields, so the navigation buttons rebind without recounting.
 * GetTotalCount and SqlOfTable build the same filter from the same controls, so a filter change
 * must go into both to keep the count and the rows in step.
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

public partial class Schedule_ScheduleList : BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so the page's AjaxPro methods
        // stay callable from the client.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Schedule_ScheduleList));
        
        if (!IsPostBack)
        {
            // Only users with the all-data or department-data permission see the user/department
            // chooser; everyone else is limited by the filter in SqlOfTable and GetTotalCount to
            // the user id read from a cookie.
            if (MyPurview.Contains("日程管理权限_日程管理_数据权限_全部"))
            {
                this.ul_ChooseDU.Visible = true;
            }
            else if (MyPurview.Contains("日程管理权限_日程管理_数据权限_部门"))
            {
                this.ul_ChooseDU.Visible = true;
                // topDept is the fallback scope for department-level users who pick neither a user
                // nor a department in the chooser.
                ChooseDU1.topDept = BaseBN.Decrypt(Request.Cookies.Get("DepID").Value);
            }
            RowCount();
        }
        // SearchShowState is posted back with the form, so the search panel keeps its shown or
        // hidden state across postbacks.
        Common_TableSearch.Style.Add("display", SearchShowState.Value);
        // The whose-records row is shown only while the "Down" option is selected.
        if (rbl_whose.SelectedValue == SelWho.Down)
        {
            li_whose.Style.Add("display", "");
        }
        else
        {
            li_whose.Style.Add("display", "none");
        }
    }
   
    
    #region 数据绑定
    private void BindDataToGrid()
    {
        FirOrLastPage();
        // A hidden BoundField leaves its cells empty during binding, so column 0 is made visible
        // while binding; GridView1_RowDataBound reads the record id from Cells[0] to build the
        // view link.
        GridView1.Columns[0].Visible = true;//显示ID栏
        GridView1.DataSource = SqlOfTable();
        GridView1.DataBind();
        GridView1.Columns[0].Visible = false;//隐藏ID栏
    }

    /// <summary>
    /// Builds the filter text and returns only the rows of the page in CurPage; the conditions must
    /// match those in GetTotalCount.
    /// </summary>
    private DataTable SqlOfTable()
    {
        string sqlstr = "";
        // Selected value "2" lists finished records; any other value lists unfinished ones.
        if (rblflag.SelectedValue == "2")
        {
            sqlstr += " and t0.F_FinishTime is not null";
        }
        else
        {
            sqlstr += " and t0.F_FinishTime is null";
        }
        if (ddlGrade.SelectedValue != "")
        {
            sqlstr += " and t0.F_GradeId=" + SqlId(ddlGrade.SelectedValue);
        }
        if (tbName.Text.Trim() != "")
        {
            sqlstr += " and t0.F_Title like '%" + BaseBN.Format(tbName.Text.Trim()) + "%' ";
        }
        if (ChooseDate1.DateDetail != "")
        {
            sqlstr += " and t0.F_StartTime>='" + SqlDate(ChooseDate1.DateDetail) + " 00:00:00.000'";
        }
        if (ChooseDate2.DateDetail != "")
        {
            sqlstr += " and t0.F_EndTime<'" + SqlDate(ChooseDate2.DateDetail) + " 23:59:59.999'";
        }
        // In "Down" mode a chosen user takes precedence over a chosen department; the department
        // branch uses the id list from GetDeptChild inside an in (...) clause.
        if (rbl_whose.SelectedValue == SelWho.Down)
        {
            if (MyPurview.Contains("日程管理权限_日程管理_数据权限_全部"))
            {
                if (ChooseDU1.DUuvalue != "")
                {
                    sqlstr += " and t1.F_UserId=" + SqlId(ChooseDU1.DUuvalue);
                }
                else if (ChooseDU1.DUdvalue != "" && ChooseDU1.DUdvalue != "")
                {
                    BaseTool bt = new BaseTool();
                    sqlstr += " and t1.F_UserId in (select F_UserId from tf_User t where t.F_DepartmentId in (" + bt.GetDeptChild(ChooseDU1.DUdvalue) + "))";

                    
                }
            }
            else if (MyPurview.Contains("日程管理权限_日程管理_数据权限_部门"))
            {
                if (ChooseDU1.DUuvalue != "")
                {
                    sqlstr += " and t1.F_UserId=" + SqlId(ChooseDU1.DUuvalue);
                }
                else if (ChooseDU1.DUdvalue != "" && ChooseDU1.DUdvalue != "")
                {
                    BaseTool bt = new BaseTool();
                    sqlstr += " and t1.F_UserId in (select F_UserId from tf_User t where t.F_DepartmentId in (" + bt.GetDeptChild(ChooseDU1.DUdvalue) + "))";


                }
                else
                {
                    BaseTool bt = new BaseTool();
                    sqlstr +=" and t1.F_UserId in (select F_UserId from tf_User t where t.F_DepartmentId in (" + bt.GetDeptChild(ChooseDU1.topDept) + "))";
                }
                
            }
        }
        else
        {
            // Outside "Down" mode only records linked to the user id decrypted from a cookie are
            // listed.
            sqlstr += " and t1.F_UserId=" + SqlId(BaseBN.Decrypt(Request.Cookies.Get("sapZh1b").Value));
        }
        // Sorting: finished lists use descending order on F_Start and F_EmergencyID, unfinished
        // lists use the default ascending order.
        string orderstr = rblflag.SelectedValue == "2" ? "desc" : "";
        // distinct collapses the left join with OA_Emprecord to one row per record; row_number
        // then numbers the rows, and top PageSize with rownum > PageSize*CurPage picks one page.
        // With PageSize 10 and CurPage 2 this yields rownum 21 to 30.
        string sql = "select top " +PageSize +" * from (select row_number()over(order by t2.F_Start desc,t2.F_EmergencyID desc) as rownum, t2.*,t3.F_Name from (" +
                     "select distinct t0.F_EmergencyID,F_Title,F_Start,F_EmergencyGradeId,case when t0.F_FinishTime is null then '' else '1' end as flag from OA_Emergency t0 left join OA_Emprecord t1 on t0.F_EmergencyID=t1.F_EmergencyID"+
                     " where t0.F_IsDelete=0" + sqlstr + ") t2 left join OA_EmergencyGrade t3 on t2.F_EmergencyGradeId=t3.F_EmergencyGradeId) b where rownum>" + PageSize * Convert.ToInt32(CurPage.Value) +
                     " order by rownum,F_Start " + orderstr+ " ,F_EmergencyID " + orderstr + "";
        DataTable dt = MyDll.Func.GetDataTable(sql);
        return dt;
    }

    #region 计算总行数
    /// <summary>
    /// Counts the distinct records that match the same filter as SqlOfTable; the count(*) comes
    /// back in an unnamed column read as "column1".
    /// </summary>
    private int GetTotalCount()
    {
        string sql = "select count(*) from (select distinct t0.F_EmergencyID,F_Title,F_Start,case when t0.F_FinishTime is null then '' else '1' end as flag from OA_Emergency t0 left join OA_Emprecord t1 on t0.F_EmergencyID=t1.F_EmergencyID"+
                     " where t0.F_IsDelete=0 ";
        if (rblflag.SelectedValue=="2")
        {
            sql += "and t0.F_FinishTime is not null";
        }
        else
        {
            sql += "and t0.F_FinishTime is null";
        }
        if (ddlGrade.SelectedValue!="")
        {
            sql += " and t0.F_GradeId=" + SqlId(ddlGrade.SelectedValue);
        }
        if (tbName.Text.Trim() != "")
        {
            sql += " and t0.F_Title like '%" + BaseBN.Format(tbName.Text.Trim()) + "%' ";
        }
        if (ChooseDate1.DateDetail != "")
        {
            sql += " and t0.F_StartTime>='" + SqlDate(ChooseDate1.DateDetail) + " 00:00:00.000'";
        }
        if (ChooseDate2.DateDetail != "")
        {
            sql += " and t0.F_EndTime<'" + SqlDate(ChooseDate2.DateDetail) + " 23:59:59.999'";
        }
        if (rbl_whose.SelectedValue == SelWho.Down)
        {
            if (this.MyPurview.Contains("日程管理权限_日程管理_数据权限_全部"))
            {
                if (ChooseDU1.DUuvalue != "")
                {
                    sql += " and t1.F_UserId=" + SqlId(ChooseDU1.DUuvalue);
                }
                else if (ChooseDU1.DUdvalue != "" && ChooseDU1.DUdvalue != "")
                {
                    BaseTool bt = new BaseTool();
                    sql += " and t1.F_UserId in (select F_UserId from tf_User t where t.F_DepartmentId in (" + bt.GetDeptChild(ChooseDU1.DUdvalue) + "))";


                }
            }
            else if (this.MyPurview.Contains("日程管理权限_日程管理_数据权限_部门"))
            {
                if (ChooseDU1.DUuvalue != "")
                {
                    sql += " and t1.F_UserId=" + SqlId(ChooseDU1.DUuvalue);
                }
                else if (ChooseDU1.DUdvalue != "" && ChooseDU1.DUdvalue != "")
                {
                    BaseTool bt = new BaseTool();
                    sql += " and t1.F_UserId in (select F_UserId from tf_User t where t.F_DepartmentId in (" + bt.GetDeptChild(ChooseDU1.DUdvalue) + "))";


                }
                else
                {
                    BaseTool bt = new BaseTool();
                    sql += " and t1.F_UserId in (select F_UserId from tf_User t where t.F_DepartmentId in (" + bt.GetDeptChild(ChooseDU1.topDept) + "))";
                }
            }
        }
        else
        {
            sql += " and t1.F_UserId=" + SqlId(BaseBN.Decrypt(Request.Cookies.Get("sapZh1b").Value));
        }
        sql += ")" + " t2 ";
        DataTable dt = MyDll.Func.GetDataTable(sql);
        return Convert.ToInt32(dt.Rows[0]["column1"].ToString());
    }
    #endregion
    /// <summary>
    /// Recomputes the totals and then binds. With 25 rows and a page size of 10: 25/10 + 1 - 1 = 2,
    /// so pages 0 to 2 exist and the label shows 3. With 20 rows the result is 1, and with 0 rows
    /// it is -1, which is raised to 0.
    /// </summary>
    private void RowCount()
    {
        int iAllRows = GetTotalCount();
        int iToltalPage = 0;
        lbNumpp.Text = this.PageSize.ToString();
        lbTotalCount.Text = iAllRows.ToString();
        iToltalPage = iAllRows / PageSize + GetExtraPage(iAllRows, PageSize) - 1;
        if (iToltalPage == -1) { iToltalPage = 0; }
        hidTotalPage.Value = iToltalPage.ToString();
        //以下防止无记录时当前页和总页数显示出现混乱（因为行数 / 每页记录数即是0）
        if (Convert.ToInt32(CurPage.Value) > iToltalPage) CurPage.Value = hidTotalPage.Value;
        // Page labels are one-based, while CurPage and hidTotalPage hold zero-based indexes.
        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = Convert.ToString(iToltalPage + 1);
        BindDataToGrid();
    }

    //计算总页数中的余数
    private int GetExtraPage(int count, int size)
    {
        int result = 0;
        if (count % size != 0 && count != 0) result = 1; else result = 0;
        return result;
    }
    #endregion
    #region 上一页下一页，首页末页等
    /// <summary>
    /// Disables Previous on the first page and enables Next only while the current index is below
    /// the last page index held in hidTotalPage.
    /// </summary>
    private void FirOrLastPage()
    {
        if (CurPage.Value == "0")
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }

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
    #region 首页/上页/下页/末页 LinkButton事件
    /// <summary>
    /// 首页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnD_Click(object sender, EventArgs e)
    {
        CurPage.Value = "0";
        BindDataToGrid();
    }

    /// <summary>
    /// 上页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnS_Click(object sender, EventArgs e)
    {
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) - 1);
        BindDataToGrid();
    }

    /// <summary>
    /// 下页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnX_Click(object sender, EventArgs e)
    {
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        BindDataToGrid();
    }

    /// <summary>
    /// 末页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnZ_Click(object sender, EventArgs e)
    {
        CurPage.Value = hidTotalPage.Value;
        BindDataToGrid();
    }
    #endregion

    /// <summary>
    /// 跳页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoto_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Input is one-based; a non-numeric entry throws here and the catch shows the message
            // in an alert.
            int iTempValue = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;

            // Valid zero-based targets run from 0 through hidTotalPage inclusive.
            if (iTempValue > Convert.ToInt32(hidTotalPage.Value) || iTempValue < 0)//判断临时值是否大于总页数，或者等于0的时候
            {
                Response.Write("<script>alert('请在输入页数后，并大于0小于最大总页数！');</script>");
            }
            else
            {//否则进行转页
                CurPage.Value = iTempValue.ToString();
                tbTurnPage.Text = "";
                BindDataToGrid();
            }
        }
        catch (Exception E)
        {
            Response.Write("<script>alert('" + E.Message + "');</script>");
        }
    }
    #endregion

    /// <summary>
    /// The page size is decrypted from a cookie on every read, not cached; RowCount and SqlOfTable
    /// both depend on it.
    /// </summary>
    public int PageSize
    {
        get
        {
            return Convert.ToInt32(BaseBN.Decrypt(Request.Cookies.Get("sapm8Kv").Value));
        }
    }

    /// <summary>
    /// 日期转为SQL安全格式
    /// </summary>
    private static string SqlDate(string value)
    {
        DateTime date;
        // A value that does not parse becomes an empty string, which the caller still joins with a
        // time suffix.
        return DateTime.TryParse(value, out date) ? date.ToString("yyyy-MM-dd") : "";
    }

    /// <summary>
    /// 编号转为SQL安全格式
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        // Non-numeric input becomes "0", so the number placed in the SQL text is always a long.
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }

    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search restarts at the first page before recounting, so an old page index cannot
        // point past the new result set.
        CurPage.Value = "0";
        RowCount();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // RowIndex is -1 for header and footer rows, which have no data cells.
        if (e.Row.RowIndex != -1)
        {
            BaseTool bt = new BaseTool();
            // Cells[2] holds the start date and Cells[3] holds the flag ("1" finished, ""
            // unfinished). Only rows dated today or later get a background set, one colour per
            // flag value.
            if (DateTime.Compare(Convert.ToDateTime(e.Row.Cells[2].Text),DateTime.Now.Date) >= 0)
            {
                if (e.Row.Cells[3].Text == "1")
                {
                    e.Row.Style.Add("background", "#f6ffe8");
                }
                else if (e.Row.Cells[3].Text == "")
                {
                    e.Row.Style.Add("background", "#fff");
                }
            }
            // The date description is appended after the comparison above, because
            // Convert.ToDateTime parses the cell text and needs the plain date.
            e.Row.Cells[2].Text = e.Row.Cells[2].Text + bt.GetDateDescribe(e.Row.Cells[2].Text);
            (e.Row.FindControl("HyperLink1") as  HyperLink).Attributes["href"] = "ScheduleView.aspx?iscontinue=0&FormType=SearchShceduleDetails&id=" + BaseBN.Encrypt(e.Row.Cells[0].Text) + "&ProType=0";
        }
    }
    /// <summary>
    /// 设置完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "FinishValue")
        {
            // F_FinishTime is set from the database clock; the record then no longer matches the
            // unfinished filter.
            string sql = "update OA_Emergency set F_FinishTime=getdate() where F_EmergencyID=" + SqlId(e.CommandArgument.ToString());
            MyDll.Func.RunSql(sql);
            // A full recount follows because the row count and page count can shrink after a
            // record is marked finished.
            RowCount();
        }
    }
    protected void rblflag_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Switching between finished and unfinished lists clears the grade, title and date filters
        // and returns to the first page.
        this.ddlGrade.SelectedValue = "";
        tbName.Text = "";
        ChooseDate1.DateDetail = "";
        ChooseDate2.DateDetail = "";
        CurPage.Value = "0";
        RowCount();
    }
}
