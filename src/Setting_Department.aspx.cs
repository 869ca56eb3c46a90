/*
 * Shows the department tree and edits it through AjaxPro calls. On first load it checks the page
 * permission and builds the tree as raw HTML inside one table cell. CreateDep queries the children
 * of a parent id and recurses into each child right after writing that child's row, so every
 * subtree follows its parent in depth-first order. Each row's edit, add-child and delete links go
 * to client script, which leads to Add, Edit and Del. Each of those methods checks the same
 * permission again and returns RunSql's result as text.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Setting_Department : BasePage
{
    protected Table DepTable;
    protected TextBox tbName;
    protected Label lbPName;
    protected HiddenField hidPid;
    protected ImageButton btnSave;
    protected Label lbError;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_Department));
        
        if (!IsPostBack)
        {
            // This runs only on the first request; the AJAX methods carry their own
            // CheckAjaxPurview call.
            CheckPurview(ProSet.cST_Dep);
            
            
            CreateTable();
            
        }
    }
    
    private void CreateTable()
    {
        TableRow oTableRow = new TableRow();
        
        TableCell oTableCell = new TableCell();
        // The recursion starts from DBCommon.cPID as the parent id of the top level. The header
        // row and all department rows become this single cell's text.
        oTableCell.Text = "<tr class=firstTr><td>部门名称</td><td align='center' width='120'>操作</td></tr>" + CreateDep(DBCommon.cPID) + "</table>";
        
        oTableRow.Cells.Add(oTableCell);
        DepTable.Rows.Add(oTableRow);
    }
    
    private string CreateDep(string pid)
    {
        string strDep = "";
        
        // pid is compared as text. Siblings are sorted by orderno, then by newest id first.
        string strsql = " select * from [department] where pid = '" + pid + "' order by orderno, id desc";
        
        DataTable dtDep = MyDll.Func.GetDataTable(strsql);
        int rows = dtDep.Rows.Count;
        
        if (rows > 0)
        {
            BaseTool oBaseTool = new BaseTool();
            
            for (int i = 0; i < dtDep.Rows.Count; i++)
            {
                // The indent comes from BaseTool.GetPStrLast, given a full-width space and the row
                // id. The name is HTML-encoded for display and passed through BaseTool.JsAttr
                // inside the javascript: calls. The delete link carries the id in a data attribute
                // for client script instead of calling a function in its href.
                strDep = strDep + "<tr><td>" +
                         oBaseTool.GetPStrLast("　　", dtDep.Rows[i]["id"].ToString()) +
                         "<img src=\"" + ProSet.cImage_BaseUrl + "Setting/Image/icon2.gif\" align=\"texttop\"/> " +
                         HttpUtility.HtmlEncode(dtDep.Rows[i]["name"].ToString()) + "</td><td nowrap align=\"center\"><a href=\"Javascript:ShowPage('Edit','" + 
                         dtDep.Rows[i]["id"].ToString() + "','" + BaseTool.JsAttr(dtDep.Rows[i]["name"].ToString()) + "')\">" + 
                         "<img src=\"" + ProSet.cImage_BaseUrl + "Show/Image/b_edit.png\" title=\"修改\" style=\"border:0\" border=\"0\" align=\"texttop\"/>" + 
                         "</a>&nbsp;&nbsp;&nbsp;<a href=\"Javascript:ShowPage('Add','" + dtDep.Rows[i]["id"].ToString() + "','" + 
                         BaseTool.JsAttr(dtDep.Rows[i]["name"].ToString()) + "')\">" + 
                         "<img src=\"" + ProSet.cImage_BaseUrl + "Show/Image/bf_addbacsh.png\" title=\"添加下级部门\" style=\"border:0\" border=\"0\" align=\"texttop\"/>" + 
                         "</a>&nbsp;&nbsp;&nbsp;<a do='del' data='" + dtDep.Rows[i]["id"].ToString() + "' href='javascript:;' title=\"删除\" >" +
                         "<img src=\"" + ProSet.cImage_BaseUrl + "Show/Image/b_drop.png\" style=\"border:0\" border=\"0\" align=\"texttop\"/>" + 
                         "</a> </td></tr>";
                         
                //递归
                strDep = strDep + CreateDep(dtDep.Rows[i]["id"].ToString());
            }
        }
        
        // A parent with no children returns an empty string, which ends that branch of the
        // recursion.
        return strDep;
    }
    
    #region AJAX
    
    #region 添加部门
    /// <summary>
    /// 添加部门
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Add(string pid, string name)
    {        
        CheckAjaxPurview(ProSet.cST_Dep);
        // pid is stored as the given text, not parsed, which matches the text comparison in
        // CreateDep.
        string strsql = " insert into [department] (pid, name) values ('" + BaseBN.Format(pid) + "','" + BaseBN.Format(name) + "')";
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #region 修改部门
    /// <summary>
    /// 修改部门
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Edit(string id, string name)
    {        
        CheckAjaxPurview(ProSet.cST_Dep);
        int nId;
        // A non-numeric id becomes 0, so the statement targets id 0.
        int.TryParse(id, out nId);
        
        string strsql = " update [department] set name = '" + BaseBN.Format(name) + "' where id = " + nId;
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #region 删除部门
    /// <summary>
    /// 删除部门
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Del(string id)
    {        
        CheckAjaxPurview(ProSet.cST_Dep);
        int nId;
        int.TryParse(id, out nId);
        
        // Only this row is deleted; nothing here changes child rows whose pid points to it.
        string strsql = " delete from [department] where id = " + nId;
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #endregion
    
}
