/*
 * Edits one office supply item. On first load Page_Load checks the manage privilege, and Init
 * reads the id from the query string, passes it through BaseBN.Decrypt and fills the form from the
 * matching OS_list row. The browser then calls ChkName and Save through AjaxPro, passing the same
 * encrypted id, which both decrypt again to address the row.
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

public partial class OfficeSupplies_OfficeSuppliesEdit : BasePage
{
    /// <summary>
    /// Holds the query-string id as received, before decryption; it is set only in Init, so on a
    /// postback it stays null.
    /// </summary>
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        //注册ajax对象
        Utility.RegisterTypeForAjax(typeof(OfficeSupplies_OfficeSuppliesEdit));
        if (!IsPostBack)
        {            
            //权限验证
            CheckPurview(Privilege.办公用品管理);
            Init();
        }
    }
    private void Init()
    {
        id = Request.QueryString["id"];
        string strSql = "select * from OS_list where id=" + BaseBN.Decrypt(id);
        DataTable bind = Func.GetDataTable(strSql);
        // If no row matches the id, the form controls keep whatever values they already had.
        if (bind.Rows.Count > 0)
        {
            tbName.Text = bind.Rows[0]["name"].ToString();
            tbInventory.Text = bind.Rows[0]["inventory"].ToString();
            content1.Value = bind.Rows[0]["remark"].ToString();
        }
    }
    [AjaxMethod]
    public string ChkName(string id,string name)
    { 
        //检查名称是否重复
        string strSql = "select id from OS_list where name='" + (name ?? "").Replace("'", "''") + "' and id<>" + BaseBN.Decrypt(id);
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
    public string Save(string id,string name,string inventory,string remark)
    {
        // The privilege is checked again here, inside the AJAX call, apart from the check in
        // Page_Load.
        CheckAjaxPurview(Privilege.办公用品管理);
        //执行sql
        string sql = "update OS_list set" +
                    " name='" + BaseBN.Format(name) + "'" +
                    ",inventory=" + BaseBN.Format(inventory) +
                    ",remark='" + BaseBN.Format(remark) + "'" +
                    " where id=" + BaseBN.Decrypt(id);
        return Func.RunSql(sql).ToString();
    }
}
