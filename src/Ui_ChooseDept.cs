/*
 * Fills a drop-down with departments from LgFBaseDept as a tree, and exposes the selected DeptID
 * through ChooseValue.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


using MyDll;

public class Ui_ChooseDept : System.Web.UI.UserControl
{
    protected DropDownList ddlDept;
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The count check stops a second fill when the ChooseValue setter has already filled
            // the list.
            if (ddlDept.Items.Count == 0)
            {
                ShowDept();
            }
        }
    }
    /// <summary>
    /// 显示部门信息
    /// </summary>
    private void ShowDept()
    {
        // Root departments have SuperID '0'. A placeholder item whose value is the int of
        // DataWithAll.无 is then placed first.
        SubDept("0");//无上级
        ddlDept.Items.Insert(0, new ListItem("×"+FuncTypes.GetParValue("LgFBaseDeptName")+"数据", ((int)DataWithAll.无).ToString()));
    }

    //显示该部门下的子部门
    private void SubDept(string superID)
    {
        string sql = "SELECT [DeptID],[DeptName],[SuperID] FROM [LgFBaseDept] WHERE [SuperID]='" + superID + "'" + " ORDER BY [Order]";

        DataTable dt = Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            BaseTool tool = new BaseTool();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Depth-first recursion puts each department's children right after it. Each label
                // is prefixed by GetPStrLast's result for the DeptID. The SuperID links must form
                // a tree, or the recursion never ends.
                ddlDept.Items.Add(new ListItem(tool.GetPStrLast("　", dt.Rows[i]["DeptID"].ToString())+
                    dt.Rows[i]["DeptName"].ToString(), dt.Rows[i]["DeptID"].ToString()));

                SubDept(dt.Rows[i]["DeptID"].ToString());
            }
        }
    }

    public string ChooseValue
    {
        get
        {
            return ddlDept.SelectedValue;
        }
        set
        {
            if (ddlDept.Items.Count == 0)
            {
                ShowDept();
            }
            // When no item has the value, FindByValue gives null, IndexOf returns -1, and the
            // selection is cleared.
            ddlDept.SelectedIndex = ddlDept.Items.IndexOf(ddlDept.Items.FindByValue(value));
        }
    }
}
