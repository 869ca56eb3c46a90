/*
 * Lists LimsDowntown rows with their SSCS CsName one page at a time, filtered by the chosen CsID
 * and an exact Name. LoadData counts matching rows, stores the last zero-based page index in
 * hidTotalPage and clamps CurPage. SetData then sets the navigation buttons and binds the page
 * that GetDataTable returns. Paging buttons change CurPage and rebind, while Search resets to page
 * 0 and recounts. Page size comes from an encrypted cookie, and MyPurview codes decide whether the
 * Add button and column 7 are shown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Net.Mail;

using System.Data.SqlClient;
using System.Web.UI.WebControls.Expressions;

public partial class Downtown_DowntownList : BasePage
{
    /// <summary>
    /// Decrypted from the cookie on every read; a missing cookie throws, and a value of 0 would
    /// divide by zero in LoadData and estPagePara.
    /// </summary>
    public int PageSize
    {
        get { return Convert.ToInt32(BaseBN.Decrypt(Request.Cookies.Get("sapm8Kv").Value)); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Downtown_DowntownList));
        if (!IsPostBack)
        {
            btnAdd.Visible = MyPurview.Contains("10000004");
            LoadData();
        }
        // Reapplies the search panel's display state from a hidden field on each request, so that
        // the panel keeps its state across postbacks.
        Common_TableSearch.Style.Add("display", SearchShowState.Value);

    }
    private void SetData()
    {
        ctlGridPage1();
        // Columns 0 and 1 are shown only while binding so RowDataBound can read their cell text
        // (ID and state flag), then hidden again.
        GridView1.Columns[0].Visible = true;
        GridView1.Columns[1].Visible = true;
        GridView1.DataSource = GetDataTable();
        GridView1.DataBind();
        GridView1.Columns[0].Visible = false;
        GridView1.Columns[1].Visible = false;
        // The column at index 7 is shown only to users holding permission 10000005.
        GridView1.Columns[7].Visible = MyPurview.Contains("10000005");
    }

    private DataTable GetDataTable()
    {
        string strWhere = "";
        // A CSID of 0 means no filter on CsID.
        if (ChooseCS1.CSID != 0)
        {
            strWhere = strWhere + " and LimsDowntown.CsID=" + ChooseCS1.CSID.ToString();
        }
        if (tbName.Text.Trim() != "")
        {
            strWhere = strWhere + " and LimsDowntown.Name='" + BaseBN.Format(tbName.Text.Trim()) + "'";
        }

        // ROW_NUMBER over ID descending numbers rows from 1; keeping rows above PageSize*CurPage
        // and taking the top PageSize gives one page, e.g. PageSize 20 and CurPage 2 yield rows
        // 41–60.
        string sqlCommand = " select top " + PageSize.ToString() + " * from ("
            + " select row_number() OVER(order by LimsDowntown.ID desc) OrderNumber, LimsDowntown.*,SSCS.CsName from LimsDowntown"
            + " left join SSCS on LimsDowntown.CsID=SSCS.ID"
            + " where 1=1 " + strWhere + " ) t where OrderNumber>" + PageSize * Convert.ToInt32(CurPage.Value) + ""
            + " order by OrderNumber ";
        DataTable dt = MyDll.Func.GetDataTable(sqlCommand);
        return dt;
    }

    private int Count()
    {
        // The always-true ID>0 lets filters be appended with "and"; the filters match
        // GetDataTable's so the count agrees with the listing.
        string sqlCommand = "select count(*) counts from LimsDowntown where ID>0";
        if (ChooseCS1.CSID != 0)
        {
            sqlCommand = sqlCommand + " and CsID=" + ChooseCS1.CSID.ToString();
        }
        if (tbName.Text.Trim() != "")
        {
            sqlCommand = sqlCommand + " and LimsDowntown.Name='" + BaseBN.Format(tbName.Text.Trim()) + "'";
        }
        DataTable dt = MyDll.Func.GetDataTable(sqlCommand);
        return Convert.ToInt32(dt.Rows[0]["counts"].ToString());
    }

    private void LoadData()
    {
        int intData = Count() ;
        int intPage = 0;

        lbNumpp.Text = PageSize.ToString();
        lbTotalCount.Text = intData.ToString();
        // Last zero-based page index: 45 rows at 20 per page give 2+1-1 = 2; 40 rows give 2+0-1 =
        // 1; 0 rows give -1, which the next line turns into 0.
        intPage = intData / PageSize + estPagePara(intData, PageSize) - 1;
        if (intPage == -1) { intPage = 0; }
        hidTotalPage.Value = intPage.ToString();
        // Pulls CurPage back to the last page when a narrower filter leaves fewer pages.
        if (Convert.ToInt32(CurPage.Value) > intPage) CurPage.Value = hidTotalPage.Value;
        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = Convert.ToString(intPage + 1);
        SetData();
    }

    /// <summary>
    /// Returns 1 only when a partial last page exists.
    /// </summary>
    private int estPagePara(int totalCounts, int pagecounts)
    {
        int iRvalue = 0;
        if ((totalCounts % pagecounts) != 0 && totalCounts != 0)
            iRvalue = 1;
        else iRvalue = 0;
        return iRvalue;
    }
    private void ctlGridPage1()
    {
        // Previous is disabled on page "0"; Next is enabled only while CurPage is below the last
        // index.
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
    protected void btnD_Click(object sender, EventArgs e)
    {
        CurPage.Value = "0";
        SetData();
    }
    protected void btnS_Click(object sender, EventArgs e)
    {
        // Does not check for going below 0 and relies on btnS being disabled on the first page.
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) - 1);
        SetData();
    }
    protected void btnX_Click(object sender, EventArgs e)
    {
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        SetData();
    }
    protected void btnZ_Click(object sender, EventArgs e)
    {
        CurPage.Value = hidTotalPage.Value;
        SetData();
    }
    protected void btnGoto_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        try
        {
            // The user types a 1-based page number; non-numeric text throws and the catch below
            // shows the exception message in an alert.
            int iCurPage = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;
            // Valid zero-based range is 0 through hidTotalPage.
            if (iCurPage > Convert.ToInt32(hidTotalPage.Value) || iCurPage < 0)
            {
                Response.Write("<script language='javascript'>alert('请输入正确的页数');</script>");
            }
            else
            {
                CurPage.Value = iCurPage.ToString();
                tbTurnPage.Text = "";
                SetData();
            }
        }
        catch (Exception ee)
        {
            Response.Write("<script language='javascript'>alert('" + ee.Message + "');</script>");
        }
    }

    protected void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        CurPage.Value = "0";
        // Calls LoadData instead of SetData because new filters change the total count and page
        // count.
        LoadData();
    }







    #region GridView
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have RowIndex -1 and are skipped.
        if (e.Row.RowIndex != -1)
        {
            BaseTool tool = new BaseTool();

            //状态
            string state = "";

            if (e.Row.Cells[1].Text == "1")
            {
                state += " <img src='\\image\\I-report\\fire.png' style='border: 0px; vertical-align: middle;' title='已完结'>";
            }

            // Rows whose cell 5 date is less than a day old get the second icon; non-date text in
            // that cell makes Convert.ToDateTime throw.
            if (Convert.ToDateTime(e.Row.Cells[5].Text).AddDays(1) > DateTime.Now)
            {
                state += " <img src='\\image\\I-report\\new.png' style='border: 0px; vertical-align: middle;' title='新添'>";
            }

            // The name cell becomes a link that opens the dialog with the encrypted ID; on the
            // download link, cancelBubble stops the click from reaching enclosing elements.
            e.Row.Cells[3].Text = "<a href=\"javascript:showdlg('save','" + BaseBN.Encrypt(e.Row.Cells[0].Text) + "')\">" + e.Row.Cells[3].Text + "</a>" + state;
            ((HyperLink)e.Row.FindControl("hylDown")).Attributes["onclick"] = "event.cancelBubble=true;IsClose('" + BaseBN.Encrypt(e.Row.Cells[0].Text) + "')";
        }

    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "del")
        {
            // CommandArgument carries the row's ID.
            int rowId = Convert.ToInt32(e.CommandArgument.ToString());
            //删除上传的文件
            GetFileDel(rowId.ToString());
            //删除数据
            string sqlCommand = "delete LimsDowntown where ID=" + rowId.ToString();
            // Files are removed first because GetFileDel reads FileUrl from the row that this
            // delete removes; LoadData then recounts and rebinds.
            MyDll.Func.RunSql(sqlCommand);
            LoadData();
        }
    }
    private void GetFileDel(string id)
    {
        string strSql = "select LimsDowntown.*"
        + " from LimsDowntown"
        + " where LimsDowntown.ID=" + id;
        DataTable dt = MyDll.Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["FileUrl"].ToString().Length > 0)
            {
                // FileUrl holds a comma-separated list; for each entry only the text before the
                // first '~' is mapped as an app-relative path, e.g. "/f/a.doc~x" deletes
                // ~/f/a.doc.
                string[] fileUrls = dt.Rows[0]["FileUrl"].ToString().Split(new char[] { ',' });
                foreach (string fileUrl in fileUrls)
                {
                    // Skips empty entries, such as those left by a trailing comma.
                    if (fileUrl != "")
                    {
                        System.IO.File.Delete(Server.MapPath("~" +fileUrl.Split('~')[0]  + ""));
                    }
                }
            }
        }
    }

    #endregion

 
}
