/*
 * Lists XTBook rows six to a page in Repeater1, filtered by the Name, Mob, Tel and Company boxes
 * and by the choice in rbl_whose. On first load Page_Load sets up the ChooseDU1 picker by purview,
 * then calls PageInit. PageInit counts matching rows through GetTotal, stores the last zero-based
 * page index in hidTotalPage, clamps CurPage and calls InitData, which sets the pager buttons and
 * binds GetDt's page of rows. The pager, jump box, search and delete handlers all change CurPage
 * and reload through InitData or PageInit. GetDt and GetTotal build the same filter and must be
 * changed together, or the count will not match the listed rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MyDll;
public partial class Book_BookList : BasePage
{
    #region 页面载入事件
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Book_BookList));//注册ajaxPro后台函数//用到ajaxPro时才需要注册
        if (!IsPostBack)
        {
            //绑定下载部门
            if (MyPurview.Contains(_p.p5821))
            {
                // With p5821 the picker is shown with no topDept set here.
                ul_ChooseDU.Visible = true;
            }
            else if (MyPurview.Contains(_p.p5831))
            {
                ul_ChooseDU.Visible = true;//设置节点
                // With p5831 the picker is rooted at the department decrypted from the UserDU
                // cookie; in GetDt's p47211 branch this topDept is the fallback when no department
                // is picked.
                ChooseDU1.topDept = BaseBN.Decrypt(Request.Cookies.Get(LbCookie.UserDU).Value);//绑定下属部门的节点
            }
            // Runs only on the first request; postbacks rely on the CurPage and hidTotalPage
            // values kept from earlier rendering.
            PageInit();//初始化列表页
        }
        Common_TableSearch.Style.Add(_css.display, SearchShowState.Value);//保证页面刷新时考察是否显示高级表单
        // Re-evaluated on every request, so li_whose is shown only while the subordinate option is
        // selected.
        if (rbl_whose.SelectedValue == SelWho.Down)
        {
            li_whose.Style.Add(_css.display, _css.block);
        }
        else
        {
            li_whose.Style.Add(_css.display, _css.none);
        }
    }
    #endregion

    #region 报表统计列表
    /// <summary>
    /// Does not recount rows, so hidTotalPage stays as the last PageInit left it.
    /// </summary>
    private void InitData()
    {
        SetPage();
        Repeater1.DataSource = GetDt();//数据源
        Repeater1.DataBind();//repeater1把数据源绑定
    }
    /// <summary>
    /// 取列表DataTable
    /// </summary>
    /// <returns>DataTable</returns>
    private DataTable GetDt()
    {
        // Every clause starts with " and " so the string can follow "WHERE 1=1"; each non-empty
        // box adds a substring LIKE match on its trimmed text, passed through BaseBN.Format.
        string str_where = "";
        if (tbName.Text.Trim() != "")
        {
            str_where = str_where + " and Name like '%" + BaseBN.Format(tbName.Text.Trim()) + "%' ";
        }
        if (tbMob.Text.Trim() != "")
        {
            str_where = str_where + " and Mob like '%" + BaseBN.Format(tbMob.Text.Trim()) + "%' ";
        }
        if (tbTel.Text.Trim() != "")
        {
            str_where = str_where + " and Tel like '%" + BaseBN.Format(tbTel.Text.Trim()) + "%' ";
        }
        if (tbCompany.Text.Trim() != "")
        {
            str_where = str_where + " and Company like '%" + BaseBN.Format(tbCompany.Text.Trim()) + "%' ";
        }
        // p47201 is checked before p47211. With p47201 and neither a person nor a department
        // picked, no DUB clause is added, and the same holds when the user has neither purview.
        if (rbl_whose.SelectedValue == SelWho.Down)//下属
        {
            if (MyPurview.Contains(_p.p47201))//全部导航的  全部下属
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)//选择了一个人员
                {
                    str_where = str_where + " and DUB = " + ChooseDU1.DUuvalue;
                }
                else
                {
                    if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")//选择了一个部门
                    {
                        BaseTool obj = new BaseTool();
                        // The value from GetDeptChild is placed inside an IN list, limiting DUB to
                        // users whose F_DepartmentId is in it.
                        str_where = str_where + " and DUB in (select F_UserId from tf_User where F_DepartmentId in (" + obj.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                    }
                }
            }
            else if (MyPurview.Contains(_p.p47211))//部分导航 全部下属
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)//选择了一个人员
                {
                    str_where = str_where + " and DUB = " + ChooseDU1.DUuvalue;
                }
                else
                {
                    if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")//选择了一个部门
                    {
                        BaseTool obj = new BaseTool();
                        str_where = str_where + " and DUB in (select F_UserId from tf_User where F_DepartmentId in (" + obj.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                    }
                    else//未选择,，就默认查找当前导航的全下级
                    {
                        BaseTool obj = new BaseTool();
                        // With p47211 and nothing picked, the search is bounded by the picker's
                        // topDept.
                        str_where = str_where + " and DUB in (select F_UserId from tf_User where F_DepartmentId in (" + obj.GetDeptChild(ChooseDU1.topDept) + "))";
                    }
                }
            }
        }
        else//本人
        {
            // The "own" option matches DUB against the user id decrypted from the UserID cookie.
            str_where = str_where + " and DUB = " + BaseBN.Decrypt(Request.Cookies.Get(LbCookie.UserID).Value);//默认绑定本人的
        }
        // Pages by CreateTime, newest first. The inner query takes the first PageSize*CurPage
        // rows, and the outer query returns the next PageSize rows older than the oldest of them.
        // Example: CurPage 2 gives inner TOP 12, so rows 13 to 18 are returned. On page 0 the
        // inner TOP 0 yields no rows, MIN is NULL, and isnull substitutes '9999-12-31' so every
        // row qualifies.
        string sql = "SELECT TOP " + this.PageSize.ToString() + " * FROM dbo.XTBook WHERE 1=1 " + str_where +
                     " and CreateTime < (SELECT isnull(MIN(CreateTime),'9999-12-31') FROM (SELECT TOP " + (PageSize * Convert.ToInt32(CurPage.Value))
                     + " CreateTime FROM dbo.XTBook WHERE 1=1  " + str_where + " ORDER BY CreateTime DESC) AS T) ORDER BY CreateTime DESC ";
        DataTable dt = Func.GetDataTable(sql);
        return dt;
    }
    /// <summary>
    /// 取列表总记录数
    /// </summary>
    /// <returns></returns>
    private int GetTotal()
    {
        // Repeats GetDt's filter branch by branch so the total matches the listed rows.
        string sql = "select count(1) from XTBook where 1=1 ";
        if (tbName.Text.Trim() != "")
        {
            sql = sql + " and Name like '%" + BaseBN.Format(tbName.Text.Trim()) + "%'";
        }
        if (tbMob.Text.Trim() != "")
        {
            sql = sql + " and Mob like '%" + BaseBN.Format(tbMob.Text.Trim()) + "%'";
        }
        if (tbTel.Text.Trim() != "")
        {
            sql = sql + " and Tel like '%" + BaseBN.Format(tbTel.Text.Trim()) + "%'";
        }
        if (tbCompany.Text.Trim() != "")
        {
            sql = sql + " and Company like '%" + BaseBN.Format(tbCompany.Text.Trim()) + "%'";
        }
        if (rbl_whose.SelectedValue == SelWho.Down)//下属
        {
            if (MyPurview.Contains(_p.p47201))//全部导航的  全部下属
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)//选择了一个人员
                {
                    sql = sql + " and DUB = " + ChooseDU1.DUuvalue;
                }
                else
                {
                    if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")//选择了一个部门
                    {
                        BaseTool obj = new BaseTool();
                        sql = sql + " and DUB in (select F_UserId from tf_User where F_DepartmentId in (" + obj.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                    }
                }
            }
            else if (MyPurview.Contains(_p.p47211))//部分导航 全部下属
            {
                if (ChooseDU1.DUuvalue != BtnObject.AllUser)//选择了一个人员
                {
                    sql = sql + " and DUB = " + ChooseDU1.DUuvalue;
                }
                else
                {
                    if (ChooseDU1.DUdvalue != BtnObject.AllDU && ChooseDU1.DUdvalue != "")//选择了一个部门
                    {
                        BaseTool obj = new BaseTool();
                        sql = sql + " and DUB in (select F_UserId from tf_User where F_DepartmentId in (" + obj.GetDeptChild(ChooseDU1.DUdvalue) + "))";
                    }
                    else//未选择,，就默认查找当前导航的全下级
                    {
                        BaseTool obj = new BaseTool();
                        sql = sql + " and DUB in (select F_UserId from tf_User where F_DepartmentId in (" + obj.GetDeptChild(ChooseDU1.topDept) + "))";
                    }
                }
            }
        }
        else//本人
        {
            sql = sql + " and DUB = " + BaseBN.Decrypt(Request.Cookies.Get(LbCookie.UserID).Value);//默认绑定本人的
        }
        DataTable dt = Func.GetDataTable(sql);
        // count(1) has no column name, and the DataTable names such a column "Column1".
        return Convert.ToInt32(dt.Rows[0]["Column1"].ToString());
    }
    /// <summary>
    /// 初始化表格页,共用函数
    /// </summary>
    private void PageInit()
    {
        int totalCount = GetTotal();
        int totalPage = 0;//总页  
        lbNumpp.Text = PageSize.ToString();
        lbTotalCount.Text = totalCount.ToString();
        // Gives the last zero-based page index. Example: 13 rows gives 13/6=2, plus 1 for the
        // remainder, minus 1, so 2 (pages 0 to 2); 12 rows gives 2+0-1=1; 0 rows gives -1, which
        // the next line turns into 0.
        totalPage = totalCount / PageSize + IfCanDevideNoBalance(totalCount, PageSize) - 1;
        if (totalPage == -1) totalPage = 0;//总页码

        hidTotalPage.Value = totalPage.ToString();
        // Pulls CurPage back when a search or delete leaves fewer pages than before.
        if (Convert.ToInt32(CurPage.Value) > totalPage) CurPage.Value = hidTotalPage.Value;
        // CurPage is zero-based, while the labels show one-based numbers.
        lbCurPage.Text = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        lbTotalPage.Text = Convert.ToString(totalPage + 1);
        InitData();//加载报表列表
    }
    /// <summary>
    /// 判断一个数除以另一个数是否余数有值。有余数返回 1，无余数返回 0
    /// </summary>
    /// <param name="iNum1">int 型整数</param>
    /// <param name="iNum2">int 型出数</param>
    /// <returns></returns>
    private int IfCanDevideNoBalance(int iNum1, int iNum2)
    {
        int iReturn = 0;
        // Returns 1 only for a non-zero remainder; iNum2 must be non-zero, and PageSize is always
        // 6.
        if (iNum1 % iNum2 != 0 && iNum1 != 0)
            iReturn = 1;
        else
            iReturn = 0;
        return iReturn;
    }
    /// <summary>
    /// 上一页下一页按钮的显示与隐藏,共用函数
    /// </summary>
    private void SetPage()
    {
        // The string compare on "0" disables Previous on the first page.
        if (CurPage.Value == "0")
        {
            btnS.Enabled = false;
        }
        else
        {
            btnS.Enabled = true;
        }
        // Next stays enabled only while CurPage is below the last index in hidTotalPage.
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
    /// 回到首页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnD_Click(object sender, EventArgs e)
    {
        CurPage.Value = "0";
        InitData();//加载报表列表
    }
    /// <summary>
    /// 上一页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnS_Click(object sender, EventArgs e)
    {
        // Kept from going below 0 only because SetPage disables btnS on page 0.
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) - 1);
        InitData();//加载报表列表
    }
    /// <summary>
    /// 下一页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnX_Click(object sender, EventArgs e)
    {
        // Kept from passing the last page only because SetPage disables btnX there.
        CurPage.Value = Convert.ToString(Convert.ToInt32(CurPage.Value) + 1);
        InitData();//加载报表列表
    }
    /// <summary>
    /// 尾页按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnZ_Click(object sender, EventArgs e)
    {
        // hidTotalPage already holds the zero-based index of the last page.
        CurPage.Value = hidTotalPage.Value;
        InitData();//加载报表列表
    }
    /// <summary>
    /// 文本框跳转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoto_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // The box holds a one-based page number; text that is not a number throws, and the
            // catch below reports it.
            int TurnPage = Convert.ToInt32(tbTurnPage.Text.Trim()) - 1;  //判断文本框中的数字如果大与总页数
            // Valid indexes run from 0 to hidTotalPage inclusive.
            if (TurnPage > Convert.ToInt32(hidTotalPage.Value) || TurnPage < 0) //或小于0则提示错误信息
            {
                Response.Write("<script>alert('输入的值大于总页数或小于0，输入无效!')</script>");
                return;
            }
            else    //否则跳转
            {
                CurPage.Value = TurnPage.ToString();
                tbTurnPage.Text = "";
                InitData();//加载报表列表
            }
        }
        catch (Exception ex)
        {
            // Any conversion error is shown to the user as an alert holding the exception message.
            Response.Write("<script>alert('" + ex.Message + "')</script>");
        }
    }
    /// <summary>
    /// 每页显示
    /// </summary>
    public int PageSize//每页显示列数
    {
        get
        {
            // Used both in the SQL TOP clauses and in the page arithmetic in PageInit.
            return 6;
        }
    }
    #endregion

    #region 搜索按钮事件
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Returns to the first page and recounts through PageInit, since new filters change the
        // total.
        CurPage.Value = "0";
        PageInit();
    }
    #endregion

    #region 创建页面列表链接
    public string GetEdit(string id)
    {
        // Encrypts with BaseBN.Encrypt, the counterpart of the BaseBN.Decrypt the view page
        // applies to its query id.
        return BaseBN.Encrypt(id);
    }
    #endregion
    #region 列表项 删除、编辑
    protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "del")
        {
            // Deletes by the PKID carried in CommandArgument, then PageInit recounts and clamps
            // CurPage; any other command name does nothing.
            string sql = "delete from XTBook where PKID=" + e.CommandArgument.ToString();
             //执行sql
            Func.RunSql(sql);

            //添加显示刷新//成功之后的操作
            PageInit();
        }
    }
    #endregion
}
