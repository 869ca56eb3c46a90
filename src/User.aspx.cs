/*
 * Paged, searchable list of active users (Status 0) with their department and role. Bind counts
 * the matching rows, stores the last zero-based page index in hidTotalPage and clamps CurPage. It
 * then calls LoadUser, which sets the navigation buttons and fills the grid. The page size comes
 * from an encrypted cookie. Row links open edit dialogs with the encrypted user ID, deleting sets
 * Status to 1, and Initpw resets a password over AjaxPro.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Setting_User : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_User));
        
        if (!IsPostBack)
        {
            this.CheckPurview("/Pages/Setting/User.aspx");
            Bind();
        }
        // Reapplied on every request so the search panel keeps the visibility stored in
        // SearchShowState across postbacks.
        Common_TableSearch.Style.Add("display", SearchShowState.Value);
    }
    
    /// <summary>
    ///加載用戶信息
    /// </summary>
    private void LoadUser()
    {
        Getcurpage();
        // Column 0 holds the user ID; it is kept visible during binding so RowDataBound can read
        // it from Cells[0], then hidden again.
        GridView1.Columns[0].Visible = true;
        GridView1.DataSource = selectuser();
        GridView1.DataBind();
        GridView1.Columns[0].Visible = false;
    }

    private DataTable selectuser()
    {
        string strSql = "";

        if (tbName.Text.Trim() != "")
        {
            strSql += " AND u.Name LIKE '%" + BaseBN.Format(tbName.Text.Trim()) + "%'";//按姓名搜索
        }
        if (ChooseDept1.ChooseValue != "" && ChooseDept1.ChooseValue != "0")
        {
            BaseTool baseTool = new BaseTool();
            strSql += " AND u.DeptID IN (" + baseTool.GetDeptChild(ChooseDept1.ChooseValue) + ")";// 按部門搜索
        }
        // Skip-based paging: the subquery takes the first PageSize × CurPage matching IDs in ID
        // order, and the outer query returns the next PageSize rows not among them. The filter
        // fragment goes into both so they see the same rows. E.g. PageSize 10 and CurPage 2 skip
        // 20 IDs and return rows 21–30.
        strSql = @"SELECT TOP " + PageSize.ToString() + @"
u.Name,
u.Username,
u.ID AS UserID,
u.Sex,
u.Tel,
u.Mob,
u.Email,
d.ID AS DeptID,
d.Name AS DeptName,
dr.RoleName
FROM demo_Users as u 
INNER JOIN demo_Depts as d ON u.DeptID = d.ID 
INNER JOIN demo_DeptRole as dr ON u.RoleID = dr.RoleID 
WHERE u.Status=0 " + strSql + @"
and u.id not in
(select top " + PageSize * Convert.ToInt32(CurPage.Value) + " u.ID from demo_Users as u where u.Status=0 " + strSql + " order by u.ID asc) order by u.ID asc";


        DataTable dt = MyDll.Func.GetDataTable(strSql);

        return dt;
    }


    private int GetRecordAmount()
    {
        #region Sql语句
        // Uses the same joins as selectuser, so users without a matching department or role are
        // left out of both the count and the list.
        string strSql = @"SELECT count(*) as rows FROM demo_Users as u 
INNER JOIN demo_Depts as d ON u.DeptID = d.ID 
INNER JOIN demo_DeptRole as dr ON u.RoleID = dr.RoleID WHERE u.Status=0";

        if (tbName.Text.Trim() != "")
        {
            strSql += " AND u.Name LIKE '%" + BaseBN.Format(tbName.Text.Trim()) + "%'";//按姓名搜索
        }
        if (ChooseDept1.ChooseValue != "" && ChooseDept1.ChooseValue != "0")
        {
            BaseTool baseTool = new BaseTool();
            strSql += " AND u.DeptID IN (" + baseTool.GetDeptChild(ChooseDept1.ChooseValue) + ")";// 按部門搜索
        }
        #endregion

        DataTable dt = MyDll.Func.GetDataTable(strSql);

        return Convert.ToInt32(dt.Rows[0]["rows"].ToString());
    }
    private void Bind()
    {
        int countNumber = GetRecordAmount();
        int totalPage = 0;

        lbNumpp.Text = PageSize.ToString();
        lbTotalCount.Text = countNumber.ToString();

        // Last zero-based page index is the whole quotient, plus one when there is a remainder,
        // minus one. E.g. 25 rows at size 10 gives 2+1-1 = 2 (three pages); 20 rows gives 1; 0
        // rows gives -1, corrected to 0.
        totalPage = countNumber / PageSize + CompDiv(countNumber, PageSize) - 1;
        if (totalPage == -1)
        {
            totalPage = 0;
        }
        hidTotalPage.Value = totalPage.ToString();

        if (Convert.ToInt32(CurPage.Value) > totalPage)
            CurPage.Value = hidTotalPage.Value;

        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = Convert.ToString(totalPage + 1);

        LoadUser();
    }

    private int CompDiv(int a, int b)
    {
        int r = 0;
        if (a % b != 0 && a != 0)
            r = 1;
        else
            r = 0;

        return r;
    }

    private void Getcurpage()
    {
        //判斷按鈕狀態
        if (CurPage.Value == "0")
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }
        // Next is enabled only while the current index is below the last page index.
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
        LoadUser();
    }

    protected void btnS_Click(object sender, EventArgs e)
    {
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) - 1);
        LoadUser();
    }

    protected void btnX_Click(object sender, EventArgs e)
    {
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        LoadUser();
    }

    protected void btnZ_Click(object sender, EventArgs e)
    {
        CurPage.Value = hidTotalPage.Value;
        LoadUser();
    }

    protected void btnGoto_Click(object sender, ImageClickEventArgs e)
    {

        try
        {
            // The typed page is one-based and is converted to the zero-based index kept in
            // CurPage; non-numeric input throws, and the catch alerts its message.
            int txtGoPage = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;
            if ((txtGoPage > Convert.ToInt32(hidTotalPage.Value) || txtGoPage < 0))
            {
                Response.Write("<script>alert('沒有指定頁！')</script>");
                return;
            }
            else
            {
                CurPage.Value = txtGoPage.ToString();
                tbTurnPage.Text = "";
                LoadUser();
            }
        }
        catch (Exception EX)
        {
            Response.Write("<script>alert('" + EX.Message + "')</script>");
            return;
        }
    }

    public int PageSize
    {
        get
        {
            // Read on every access: the cookie value is decrypted and parsed, so a missing cookie
            // or a non-numeric value throws.
            return Convert.ToInt32(BaseBN.Decrypt(Request.Cookies.Get("sapm8Kv").Value));
        }
    }

    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        CurPage.Value = "0";
        Bind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // RowIndex -1 marks header and footer rows, which carry no user data.
        if (e.Row.RowIndex == -1)
            return;
        ((HyperLink)e.Row.FindControl("RelLink2")).Attributes["onclick"] =
            "dialogSetting_UserEdit();dialogSetting_UserEdit.returnValue = function(){OpenPage('User.aspx');};dialogSetting_UserEdit.ShowDialog('edit_id=" +
            BaseBN.Encrypt(e.Row.Cells[0].Text) + "')";
        ((HyperLink)e.Row.FindControl("RelLink3")).Attributes["onclick"] =
            "dialogSetting_GuideSetting();dialogSetting_GuideSetting.returnValue = function(){OpenPage('User.aspx');};dialogSetting_GuideSetting.ShowDialog('edit_id=" +
            BaseBN.Encrypt(e.Row.Cells[0].Text) + "')";

    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Del")
        {
            // Soft delete: the row stays and Status 1 hides it from every query here, then the
            // list is recounted and rebound.
            string strSql = @"UPDATE demo_Users SET Status=1 WHERE ID =" + e.CommandArgument;
            MyDll.Func.RunSql(strSql);

            Bind();
        }
    }

    [AjaxPro.AjaxMethod]
    public string Initpw(string id)
    {
        CheckAjaxPurview("/Pages/Setting/User.aspx");
        // The ID arrives encrypted and is decrypted before being bound as @p0; the password
        // becomes the MD5 of a fixed default, and RunSql's result is returned as text.
        id = BaseBN.Decrypt(id);
        string strSql = "UPDATE demo_Users SET Password='" + BaseBN.MD5Encrypt("123456") + "' WHERE ID=@p0";
        return MyDll.Func.RunSql(strSql, id).ToString();
    }
}
