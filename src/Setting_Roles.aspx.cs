/*
 * Lists roles and lets the client add, rename and delete them, and save a permission string for
 * each role, through AjaxPro. On first load it checks the page permission, and CreateRoles renders
 * every role with an id above 0 as HTML rows in one table cell. A click on a row calls the
 * client's SwitchPur with the role id. The row's links call ShowPage and Del in client script, and
 * these lead to the AJAX methods here. Each AJAX method first calls CheckAjaxPurview for the roles
 * permission, parses any id with TryParse, and returns RunSql's result as a string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Setting_Roles : BasePage
{
    protected HtmlHead Head1;
    protected Table DepTable;
    protected TextBox tbName;
    protected ImageButton btnSave;
    protected Label lbError;
    protected CheckBox CheckBox0;
    protected CheckBox CheckBox1;
    protected CheckBox CheckBox2;
    protected CheckBox CheckBox31;
    protected CheckBox CheckBox3;
    protected CheckBox CheckBox41;
    protected CheckBox CheckBox4;
    protected CheckBox CheckBox5;
    protected CheckBox CheckBox61;
    protected CheckBox CheckBox6;
    protected CheckBox CheckBox71;
    protected CheckBox CheckBox7;
    protected CheckBox CheckBox81;
    protected CheckBox CheckBox8;
    protected CheckBox CheckBox9;
    protected HiddenField hidid;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_Roles));
        
        if (!IsPostBack)
        {
            CheckPurview(ProSet.cST_Roles);
            
            CreateTable();
            
        }
    }
    
    #region 构建表格
    /// <summary>
    /// 构建表格，显示所有角色
    /// </summary>
    private void CreateTable()
    {
        TableRow oTableRow = new TableRow();
        
        TableCell oTableCell = new TableCell();
        // The right border on the header's first cell matches the border on each row's name cell.
        oTableCell.Text =  "<tr class=firstTr><td style='border-right:solid 1px #000'>角色名称</td><td align='center'>操作</td></tr>" + CreateRoles() + "</table>";
        
        oTableRow.Cells.Add(oTableCell);
        DepTable.Rows.Add(oTableRow);
    }
    
    private string CreateRoles()
    {
        string strRoles = "";
        
        // Roles with id 0 or below never appear in this list. The rest are shown newest first.
        string strsql = " select * from [roles] where id > 0 order by id desc";
        
        DataTable dtRoles = MyDll.Func.GetDataTable(strsql);
        int rows = dtRoles.Rows.Count;
        
        if (rows > 0)
        {
            for (int i = 0; i < dtRoles.Rows.Count; i++)
            {
            	// Each row gets the id "tr_" plus the role id, so client script can find it. A
            	// click anywhere in the row calls SwitchPur. The name is HTML-encoded for display
            	// and passed through BaseTool.JsAttr inside the script calls. The delete link asks
            	// for confirmation before calling Del.
            	strRoles = strRoles + "<tr id=\"tr_"+ dtRoles.Rows[i]["id"].ToString() +"\" style=\"cursor:pointer\" onclick=\"SwitchPur('" + dtRoles.Rows[i]["id"].ToString() + 
                         "')\"><td style='border-right:solid 1px #000'>" + HttpUtility.HtmlEncode(dtRoles.Rows[i]["name"].ToString()) + "</td><td align='center'><a href=\"Javascript:ShowPage('Edit','" + 
                         dtRoles.Rows[i]["id"].ToString() + "','" + BaseTool.JsAttr(dtRoles.Rows[i]["name"].ToString()) + "');\">" + 
                         "<img src=\"" + ProSet.cImage_BaseUrl + "Show/Image/b_edit.png\" alt=\"修改\" title=\"修改\" style=\"border:0\" border=\"0\" align=\"texttop\"/>" + 
                         "</a>&nbsp;&nbsp;&nbsp;<a onclick=\"Javascript: return confirm('确实要删除吗？');\" href=\"Javascript:Del('" + 
                         dtRoles.Rows[i]["id"].ToString() + "');\">" + 
                         "<img src=\"" + ProSet.cImage_BaseUrl + "Show/Image/b_drop.png\" alt=\"删除\" title=\"删除\" style=\"border:0\" border=\"0\" align=\"texttop\"/>" + 
                         "</a></td></tr>";
            }
        }
        
        return strRoles;
    }
    
    #endregion
    
    #region AJAX
    
    #region 添加角色
    /// <summary>
    /// 添加角色
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Add(string name)
    {        
        CheckAjaxPurview(ProSet.cST_Roles);
        // Only the name is inserted; pstr is not set here and is written later by SavePur.
        string strsql = " insert into [roles] (name) values ('" + BaseBN.Format(name) + "')";
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #region 修改角色
    /// <summary>
    /// 修改角色
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Edit(string id, string name)
    {        
        CheckAjaxPurview(ProSet.cST_Roles);
        int nId;
        // A non-numeric id becomes 0, and CreateRoles never lists id 0, so such a call targets a
        // row that is not shown.
        int.TryParse(id, out nId);
        
        string strsql = " update [roles] set name = '" + BaseBN.Format(name) + "' where id = " + nId;
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #region 删除角色
    /// <summary>
    /// 删除角色
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Del(string id)
    {        
        CheckAjaxPurview(ProSet.cST_Roles);
        int nId;
        int.TryParse(id, out nId);
        
        // Only the role row is deleted; this method changes no other table.
        string strsql = " delete from [roles] where id = " + nId;
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #region 保存权限
    /// <summary>
    /// 保存权限
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pstr"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string SavePur(string id, string pstr)
    {        
        CheckAjaxPurview(ProSet.cST_Roles);
        int nId;
        int.TryParse(id, out nId);
        
        // The whole string is stored after BaseBN.Format and replaces any earlier value; this
        // method does not parse or check its contents.
        string strsql = " update [roles] set pstr = '" + BaseBN.Format(pstr) + "' where id = " + nId;
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #endregion
    
}
