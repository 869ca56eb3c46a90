/*
 * Adds an office supply item through AJAX. Page_Load registers the page type so the browser can
 * call its AjaxMethod members, and checks the add privilege on first load. ChkName tests for a
 * duplicate name and Save inserts the row.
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
using AjaxPro;

public partial class OfficeSupplies_OfficeSuppliesAdd : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //注册ajax对象
        Utility.RegisterTypeForAjax(typeof(OfficeSupplies_OfficeSuppliesAdd));
        if (!IsPostBack)
        {            
            //权限验证
            CheckPurview(Privilege.办公用品添加);
        }
    }
    [AjaxMethod]
    public string ChkName(string name)
    {
        //检查名称是否重复
        string strSql = "select id from OS_list where name='"+(name ?? "").Replace("'", "''")+"'";
        DataTable dt = Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {
            return "y";
        }
        else
        {
            return "n";
        }
    }
    [AjaxMethod]
    public string Save(string name,string inventory,string remark)
    {
        CheckAjaxPurview(Privilege.办公用品添加);
        // Inventory is written without quotes, so it goes in as a numeric literal; the result of
        // RunSql is returned to the caller as text.
        string sql = "insert into OS_list(name,inventory,remark)values ('" +
                    BaseBN.Format(name) + "'" +
                    "," + BaseBN.Format(inventory) +
                    ",'" + BaseBN.Format(remark) + "')";
        return Func.RunSql(sql).ToString();
    }
}
