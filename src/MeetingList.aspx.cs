/*
 * Shows a paged, filtered list of meeting records in a GridView and lets the user step through
 * pages, jump to a page, search and delete rows. On the first request Page_Load applies permission
 * checks and calls BindPageInfo. BindPageInfo gets the row count from GetTableRowCount, works out
 * the zero-based last page, clamps CurPage, and then calls Refresh_GridView, which binds the rows
 * built by CreateSearchTable. Paging state lives in two hidden fields, CurPage and hidTotalPage,
 * which every navigation handler reads or writes before rebinding. CreateSearchTable and
 * GetTableRowCount append the same filter clauses in the same order, so any change to one must be
 * made in the other too.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using AjaxPro;
using MyDll;

public class Meeting_MeetingList : BasePage
{
    protected HtmlHead Head1;
    protected HtmlImage btnAdd;
    protected RadioButtonList rbl_whose;
    protected Ui_ChooseDU ChooseDU1;
    protected HtmlGenericControl li_whose;
    protected HtmlGenericControl ul_ChooseDU;
    protected TextBox tbName;
    protected Ui_ChooseDate ChooseDate1;
    protected Ui_ChooseDate ChooseDate2;
    protected ImageButton btnSearch;
    /// <summary>
    /// Its value is reapplied as a style value on Common_TableSearch on every load (see Page_Load),
    /// so the search panel keeps its state across postbacks.
    /// </summary>
    protected HtmlInputHidden SearchShowState;
    protected HtmlGenericControl Common_TableSearch;
    protected GridView GridView1;
    /// <summary>
    /// Zero-based page index stored as a string; it is parsed with Convert.ToInt32 in several
    /// places, so a non-numeric value throws there.
    /// </summary>
    protected HiddenField CurPage;
    /// <summary>
    /// Zero-based index of the last page, written by BindPageInfo; the navigation buttons and the
    /// goto range check read it without recounting.
    /// </summary>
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

    #region 属性定义
    /// <summary>
    /// 设定每页显示的数量大小
    /// </summary>
    public int PageSize 
    {       
        // Read afresh on every access: a cookie value is passed through BaseBN.Decrypt and parsed
        // as an int. A missing cookie makes .Value throw, and a value of 0 makes the divisions in
        // BindPageInfo throw DivideByZeroException.
        get{ return Convert.ToInt32(BaseBN.Decrypt(this.Request.Cookies.Get(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9688)).Value));}        
    }


    #endregion

    #region 页面load事件
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before any branching.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Meeting_MeetingList));

        // Permission setup and the first count and bind happen only on the first request; on
        // postbacks the grid is rebound by the event handlers.
        if (!IsPostBack)
        {
            /*当登陆用户拥有所有会议的权限时才可以看他人的会议*/
            if (MyPurview.Contains(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6708)))
            {
                // Holders of this first permission code get the chooser with no top department
                // set, so the query builders add no scope when nothing is chosen.
                ul_ChooseDU.Visible = true;
            }
            else if (MyPurview.Contains(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6718)))
            {
                ul_ChooseDU.Visible = true;                
                // Holders of the second code also get a top department taken from a decrypted
                // cookie; the query builders fall back to that department's subtree.
                ChooseDU1.topDept = BaseBN.Decrypt(Request.Cookies.Get(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6730)).Value);
            }


            // Called after the chooser is configured, so the first count and page query can use
            // topDept.
            BindPageInfo();
        }
        // Runs on every request so the hidden field's value is reapplied after each postback.
        Common_TableSearch.Style.Add(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6754), SearchShowState.Value);


        // Picks one of two style pairs for li_whose from the current radio selection; it runs on
        // every load so it follows each change of selection.
        if (rbl_whose.SelectedValue == lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6772))
        {
            li_whose.Style.Add(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6778), lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6796));
        }
        else
        {
            li_whose.Style.Add(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6810), lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6828));
        }
      

    }
    #endregion

    #region 自定义方法
    /// <summary>
    /// 显示数据
    /// </summary>
    private void Refresh_GridView()
    {
        //上一页下一页按钮可用性控制
        SetPreviousNextButtonStatus();

        // Column 0 is shown during DataBind so its cells hold the bound value that RowDataBound
        // reads from Cells[0], and it is hidden again afterwards.
        GridView1.Columns[0].Visible = true;
        GridView1.DataSource = CreateSearchTable();
        GridView1.DataBind();
        GridView1.Columns[0].Visible = false;

    }

    /// <summary>
    /// 从数据库获取数据
    /// </summary>
    private DataTable CreateSearchTable()
    {

        #region 获取显示内容的sql语句

        // Filter fragments are appended one by one; each input adds its fragment only when it is
        // non-empty, so with no inputs the fragment stays "".
        string sqlSelectStr = "";

        if (tbName.Text.Trim() != "")
        {
            // The trimmed name text goes through BaseBN.Format before it is spliced between the
            // two fixed fragments.
            sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6840) + BaseBN.Format(tbName.Text.Trim()) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6894);
        }

        if (ChooseDate1.DateDetail != "")
        {
            sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6902) + ChooseDate1.DateDetail + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6972);
        }
        if (ChooseDate2.DateDetail != "")
        {
            sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(6990) + ChooseDate2.DateDetail + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7060);
        }

        // The radio value chooses between the department or user scope and the cookie-based scope
        // in the else branch.
        if (rbl_whose.SelectedValue == lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7078))
        {

            // The first permission code is tested first, so a user holding both codes follows this
            // branch and gets no fallback scope.
            if (MyPurview.Contains(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7084)))
            {
                // A chosen user takes precedence over a chosen department; the department value is
                // expanded through BaseTool.GetDeptChild.
                if (ChooseDU1.DUuvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7094))
                {
                    sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7100) + ChooseDU1.DUuvalue;
                  
                }
                else if (ChooseDU1.DUdvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7142) && ChooseDU1.DUdvalue != "")
                {
                    BaseTool MyBaseTool = new BaseTool();
                    sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7148) + MyBaseTool.GetDeptChild(ChooseDU1.DUdvalue) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7274);
                }


            }
            else if (MyPurview.Contains(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7282)))
            {
                if (ChooseDU1.DUuvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7294))
                {
                    sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7300) + ChooseDU1.DUuvalue;
                }
                else if (ChooseDU1.DUdvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7342)&&ChooseDU1.DUdvalue!="")
                {
                    BaseTool MyBaseTool = new BaseTool();
                    sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7348) + MyBaseTool.GetDeptChild(ChooseDU1.DUdvalue) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7474);
                }
                else
                {
                    // With neither a user nor a department chosen, this branch falls back to the
                    // topDept subtree, so these users always get a department scope.
                    BaseTool MyBaseTool = new BaseTool();
                    sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7482) + MyBaseTool.GetDeptChild(ChooseDU1.topDept) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7608);
                }


            }
        }
        else 
        {
            // Two cookie values are decrypted and spliced in; a missing cookie makes .Value throw.
            sqlSelectStr = sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7616) + BaseBN.Decrypt(Request.Cookies.Get(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7660)).Value) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7682) + BaseBN.Decrypt(Request.Cookies.Get(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7718)).Value) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7740);

        
        }
        #endregion

        // The filter fragment appears twice, with PageSize and an offset of PageSize * CurPage
        // between them. For example, with PageSize 20 and CurPage "2" the offset is 40, which
        // selects the third page.
        string sql = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7794) + PageSize.ToString() + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(7820) + sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8186) + PageSize * Convert.ToInt32(CurPage.Value) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8258) + sqlSelectStr + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8316);


            DataTable dt = MyDll.Func.GetDataTable(sql);

        return dt;

    }

    /// <summary>
    /// 获得搜索的数据总行数
    /// </summary>
    /// <returns></returns>
    private int GetTableRowCount()
    {
        // Starts from its own fixed prefix; the clauses below mirror CreateSearchTable clause for
        // clause but use separate string entries.
        string strSql = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8406);


        #region 获取显示内容的sql语句
        if (tbName.Text.Trim() != "")
        {
            strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8506) + BaseBN.Format(tbName.Text.Trim()) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8560);
       
        }

        if (ChooseDate1.DateDetail != "")
        {
            strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8568) + ChooseDate1.DateDetail + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8638);
        }
        if (ChooseDate2.DateDetail != "")
        {
            strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8656) + ChooseDate2.DateDetail + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8726);
        }


        // Same scope rules as CreateSearchTable: a user before a department, and the topDept
        // fallback only under the second permission code.
        if (rbl_whose.SelectedValue == lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8744))
        {
            if (MyPurview.Contains(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8750)))
            {
                if (ChooseDU1.DUuvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8760))
                {
                    strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8766) + ChooseDU1.DUuvalue;
                }
                else if (ChooseDU1.DUdvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8808) && ChooseDU1.DUdvalue != "")
                {
                    BaseTool MyBaseTool = new BaseTool();
                    strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8814) + MyBaseTool.GetDeptChild(ChooseDU1.DUdvalue) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8940);
                }
               
              
            }
            else if (MyPurview.Contains(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8948)))
            {
                if (ChooseDU1.DUuvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8960))
                {
                    strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(8966) + ChooseDU1.DUuvalue;
                }
                else if (ChooseDU1.DUdvalue != lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9008) && ChooseDU1.DUdvalue != "")
                {
                    BaseTool MyBaseTool = new BaseTool();
                    strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9014) + MyBaseTool.GetDeptChild(ChooseDU1.DUdvalue) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9140);
                }
                else
                {
                    BaseTool MyBaseTool = new BaseTool();
                    strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9148) + MyBaseTool.GetDeptChild(ChooseDU1.topDept) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9274);
                }
              
                
            }
        }       
        else
        {
            strSql = strSql + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9282) + BaseBN.Decrypt(Request.Cookies.Get(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9326)).Value) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9348) + BaseBN.Decrypt(Request.Cookies.Get(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9384)).Value) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9406);
        }

       
        #endregion

        DataTable dt = MyDll.Func.GetDataTable(strSql);
        

        // Assumes the count query returns at least one row and reads the count by column name from
        // row 0.
        return Convert.ToInt32(dt.Rows[0][lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9460)].ToString());

    }



    /// <summary>
    /// 计算分页信息并显示数据
    /// </summary>
    private void BindPageInfo()
    {
        // The count comes first because the last page index and the CurPage clamp depend on it.
        int row_Count = GetTableRowCount();
        int TotalPage = 0;

        lbNumpp.Text = PageSize.ToString();


        lbTotalCount.Text = row_Count.ToString();
        // Ceiling division. For example, 45 rows at 20 per page gives 45/20 = 2 plus 1 for the
        // remainder, so 3 pages.
        TotalPage = row_Count / PageSize + GetExtraPage(row_Count, PageSize);


        // Turned into a zero-based last index, so 3 pages becomes 2; zero rows gives 0 - 1 = -1,
        // which is clamped to 0 so an empty result still shows page 1 of 1.
        TotalPage = TotalPage - 1;
        if (TotalPage == -1)
        {
            TotalPage = 0;
        }

        hidTotalPage.Value = TotalPage.ToString();

        // Pulls CurPage back when a new count shrinks the result. For example, page index 5 with a
        // new last index of 2 becomes 2.
        if (Convert.ToInt32(CurPage.Value) > TotalPage)
            CurPage.Value = hidTotalPage.Value;

        // Labels are one-based while the hidden fields stay zero-based.
        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = Convert.ToString(TotalPage + 1);

        Refresh_GridView();

    }





    /// <summary>
    /// 有余数且分子不为0时返回1，否则返回0
    /// </summary>
    /// <param name="FenZi"></param>
    /// <param name="FenMu"></param>
    /// <returns></returns>
    private int GetExtraPage(int FenZi, int FenMu)
    {
        int count = 0;
        // Returns 1 when a partial page remains; a zero denominator throws here before
        // BindPageInfo's own division could.
        if ((FenZi % FenMu != 0) && (FenZi != 0))
            count = 1;
        else
            count = 0;

        return count;


    }


    /// <summary>
    /// 控制上一页下一页按钮的可用性
    /// </summary>
    private void SetPreviousNextButtonStatus()
    {
        // Previous is disabled when CurPage equals this fixed string, which is compared as text
        // rather than as a number.
        if (CurPage.Value == lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9474))
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }

        // Next stays enabled while the last page index is greater than the current one.
        if (Convert.ToInt32(hidTotalPage.Value) > Convert.ToInt32(CurPage.Value))
        {
            btnX.Enabled = true;
        }
        else
        {
            btnX.Enabled = false;
        }

        // Refreshes the page label because the navigation handlers call Refresh_GridView without
        // BindPageInfo.
        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
    }
    #endregion

    #region 按钮
    /// <summary>
    /// 第一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnD_Click(object sender, EventArgs e)
    {
        // Resets CurPage and rebinds without recounting, so hidTotalPage keeps the value from the
        // last BindPageInfo.
        CurPage.Value = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9480);
        Refresh_GridView();
    }

    /// <summary>
    /// 前一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnS_Click(object sender, EventArgs e)
    {
        // Decrements without a bounds check; the button is disabled on the first page by
        // SetPreviousNextButtonStatus.
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) - 1);
        Refresh_GridView();
    }

    /// <summary>
    /// 后一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnX_Click(object sender, EventArgs e)
    {
        // Increments without a bounds check; Next is disabled once CurPage reaches hidTotalPage.
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        Refresh_GridView();
    }

    /// <summary>
    /// 最后一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnZ_Click(object sender, EventArgs e)
    {
        // Jumps to the stored zero-based last index.
        CurPage.Value = hidTotalPage.Value;
        Refresh_GridView();
    }

    /// <summary>
    /// 跳转页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoto_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // The user types a one-based number, so "3" becomes index 2; valid indexes run from 0
            // to hidTotalPage.
            int intGotoPage = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;
            if (intGotoPage > Convert.ToInt32(hidTotalPage.Value) || intGotoPage < 0)
            {
                // Out-of-range input writes a fixed string to the response and leaves CurPage
                // unchanged.
                Response.Write(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9486));
            }
            else
            {
                CurPage.Value = intGotoPage.ToString();
                // The box is cleared only after a successful jump.
                tbTurnPage.Text = "";
                Refresh_GridView();
            }
        }
        catch (Exception ex)
        {
            // Non-numeric or overflowing input throws in Convert.ToInt32 and lands here; the
            // exception message is written between two fixed strings.
            Response.Write(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9592) + ex.Message + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9626));
        }
    }

    /// <summary>
    /// 搜索数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Resets CurPage and calls BindPageInfo rather than Refresh_GridView, so the count and
        // last index are recomputed for the new filters.
        CurPage.Value = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9716);
        BindPageInfo();
    }
    #endregion

    #region datagrid方法
    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have RowIndex -1 and are skipped.
        if (e.Row.RowIndex != -1)
        {
            //主持人赋值
            BaseTool MyTool = new BaseTool();

            // The visible cell 1 text is placed between fixed strings together with the encrypted
            // cell 0 value; this needs column 0 to be visible during the bind.
            e.Row.Cells[1].Text = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9722) + BaseBN.Encrypt(e.Row.Cells[0].Text) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9784) + e.Row.Cells[1].Text + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9824);

          

            // Cell 2's raw text is replaced by whatever BaseTool.GetUserNameArr returns for it.
            e.Row.Cells[2].Text = MyTool.GetUserNameArr(e.Row.Cells[2].Text);


            ((HyperLink)e.Row.FindControl(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9836))).Attributes[lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9854)] = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9872) + BaseBN.Encrypt(e.Row.Cells[0].Text) + lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9936);

            // When the radio holds this value and the row's data field differs from the decrypted
            // cookie value, the row's hyperlink and image button are hidden.
            if (rbl_whose.SelectedValue == lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9968)&&DataBinder.Eval(e.Row.DataItem, lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9974), "")!=BaseBN.Decrypt(System.Web.HttpContext.Current.Request.Cookies[lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(9984)].Value))
            {
                ((HyperLink)e.Row.FindControl(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10006))).Visible = false;
                ((ImageButton)e.Row.FindControl(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10024))).Visible = false;
            }

        }

    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        #region
        // DelFile runs first because it reads the file list from the record, and that lookup would
        // find nothing once the delete statement has run.
        if (e.CommandName == lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10040))
        {
            //删除会议
            DelFile(e.CommandArgument.ToString());
            // The command argument is appended directly to a fixed statement prefix.
            string BugId = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10050) + e.CommandArgument.ToString();
            MyDll.Func.RunSql(BugId);
        
            // A full recount, so CurPage is clamped if the delete emptied the last page.
            BindPageInfo();
        }
        #endregion
    }


    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="titleguid"></param>
    private void DelFile(string titleguid)
    {

        // Looks up the record by its id; when no row comes back, nothing is deleted.
        string strSrc = lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10116) + titleguid;
        DataTable dt = MyDll.Func.GetDataTable(strSrc);
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0][lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10204)].ToString().Length > 0)
            {
                // The field holds a comma-separated list; for example "a.doc,b.doc," splits into
                // "a.doc", "b.doc" and "".
                string[] str = dt.Rows[0][lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10228)].ToString().Split(',');
                foreach (string s in str)
                {
                    // Empty entries from stray commas are skipped; each name is mapped under a
                    // fixed virtual prefix, and File.Delete does not throw when the file is
                    // already gone.
                    if (s != "")
                        File.Delete(Server.MapPath(lPKAEkJWCENOfkQyeh.DXfbkJaU3bfRWFtfSN.JKQVLawQ2H(10252) + s + ""));
                }
            }
        }

    }
    #endregion
}
