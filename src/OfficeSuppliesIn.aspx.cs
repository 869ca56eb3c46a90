/*
 * Records incoming stock for one office supply item. On first load Page_Load checks the register
 * privilege, and Init shows the item's name, found by decrypting the query-string id. Save is
 * called through AjaxPro; it writes a row to OS_set and raises the item's inventory by the same
 * amount.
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

public partial class OfficeSupplies_OfficeSuppliesIn : BasePage
{
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        //注册ajax对象
        Utility.RegisterTypeForAjax(typeof(OfficeSupplies_OfficeSuppliesIn));
        if (!IsPostBack)
        {            
            //权限验证
            CheckPurview(Privilege.办公用品登记);
            Init();
        }
    }
    private void Init()
    {
        id = Request.QueryString["id"];
        string strSql = "select * from OS_list where id=" + BaseBN.Decrypt(id);
        DataTable bind = Func.GetDataTable(strSql);
        if (bind.Rows.Count > 0)
        {
            lbName.Text = bind.Rows[0]["name"].ToString();
        }
    }
    [AjaxMethod]
    public string Save(string id, string num,string remark)
    {
        CheckAjaxPurview(Privilege.办公用品登记);
        // The decrypted id serves both as the new row's listid and as the key of the OS_list row
        // to update.
        string listid = BaseBN.Decrypt(id);
        //执行sql
        string sql = "insert into OS_set(listid,num,remark)values (" +
                    listid +
                    "," + BaseBN.Format(num) +
                    ",'" + BaseBN.Format(remark) +
                    "')";
        // Both statements go to the database in one RunSql call, joined by a semicolon; for
        // example, num 5 adds an OS_set row with num 5 and takes inventory from 12 to 17.
        string sql2 = sql +
                    ";" +
                    "update OS_list set inventory=inventory+" + BaseBN.Format(num) +
                    " where id=" + listid;
        return Func.RunSql(sql2).ToString();
    }
}
