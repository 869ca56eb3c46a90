/*
 * Builds a department list and a user list that depend on each other, and exposes both selections
 * as strings. On the first load, Page_Load fills the public DepDT table, either from the direct
 * children of topDept or from the whole department tree. It then binds DepDT and wires client-side
 * onchange handlers using the control's client-ID prefix. The user list is filled in the browser
 * through the AjaxPro method GetUserList. The chosen user travels back in the hidden uvalue field,
 * which DUuvalue reads.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_ChooseDU 的摘要说明
/// </summary>
public class Ui_ChooseDU : System.Web.UI.UserControl
{
    protected DropDownList ddlDept;
    protected HtmlSelect ddlUser;
    protected HtmlInputHidden uvalue;

    /// <summary>
    /// DepDT is filled only on the first load. Each row holds a department id and a display name
    /// with its indent prefix.
    /// </summary>
    public System.Data.DataTable DepDT = new System.Data.DataTable();
    private string fTopDept = "";

    /// <summary>
    /// topDept is kept in ViewState so it survives postbacks. The setter writes only to ViewState,
    /// and the getter falls back to the field's empty default.
    /// </summary>
    public string topDept
    {
        get
        {
            if (ViewState["topDept"] != null) fTopDept = ViewState["topDept"].ToString();
            return fTopDept;
        }
        set
        {
            ViewState["topDept"] = value;
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        //注册AJAX类
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Ui_ChooseDU));
        //取得控件的名称
        string ClientID = this.ddlDept.ClientID;
        // This keeps everything up to and including the underscore before "_ddlDept". For example,
        // "ctl00_du1_ddlDept" becomes "ctl00_du1_". If the marker is missing, IndexOf gives -1, so
        // the prefix becomes an empty string.
        ClientID = ClientID.Substring(0, ClientID.IndexOf("_ddlDept") + 1);
        if (!IsPostBack)
        {
            DepDT.Columns.Add(new DataColumn("DepID", typeof(int)));
            DepDT.Columns.Add(new DataColumn("DepName", typeof(string)));
            this.ddlDept.DataTextField = "DepName";
            this.ddlDept.DataValueField = "DepID";
            //添加部门
            if (topDept != "")
            {
                // With topDept set, only its direct children are listed, because ListChildDep does
                // not recurse.
                ListChildDep(topDept);
            }
            else
            {
                // An empty topDept parses to 0, so the tree then starts at departments with ParentID 0.
                ListDepDT(topDept);
            }
            this.ddlDept.DataSource = DepDT;
            this.ddlDept.DataBind();
            this.ddlDept.Items.Insert(0, new ListItem("--请选择--", "0"));
            // When the department changes, the value of the element named prefix + "tbPid" is
            // passed to the client function reloaduser.
            this.ddlDept.Attributes.Add("onchange", "reloaduser(document.getElementById('" + ClientID + "tbPid').value);");
            // The chosen user's option value is copied into the hidden uvalue field, so DUuvalue
            // can read it on postback.
            this.ddlUser.Attributes.Add("onchange", "document.getElementById('" + ClientID + "uvalue').value=this.options[this.selectedIndex].value");
        }

        // This is registered on every request, including postbacks, so the client-side table is
        // set up again each time the page renders.
        Page.RegisterStartupScript("ui_ChooseDU", "<script language='javaScript'>generate_DepUser_DataTable('" + ClientID + "','','');</script>");//初始化datatable
    }

    /// <summary>
    /// 列出部门下所有的子部门，写入Table表中
    /// </summary>
    /// <param name="pid">父部门ID</param>
    private void ListChildDep(string pid)
    {
        int parentId;
        // A topDept that does not parse becomes 0.
        int.TryParse(pid, out parentId);
        string strSql = "SELECT DepID, DepName, ParentID FROM sys_Department WHERE ParentID= " + parentId + "";
        System.Data.DataTable dt = MyDll.Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {
            BaseTool BaseStr = new BaseTool();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = DepDT.NewRow();
                dr["DepID"] = dt.Rows[i]["DepID"].ToString();//第一列为ID（隐藏）
                // Each name is prefixed with the result of GetPStrLast, which is given the padding
                // string and the department id.
                dr["DepName"] = BaseStr.GetPStrLast("　　　　", dt.Rows[i]["DepID"].ToString()) + dt.Rows[i]["DepName"].ToString(); //第二列为名称 
                DepDT.Rows.Add(dr);
            }

        }

    }

    /// <summary>
    /// 列出部门下所有的子部门，写入Table表中
    /// </summary>
    /// <param name="pid">父部门ID</param>
    private void ListDepDT(string pid)
    {
        int parentId;
        int.TryParse(pid, out parentId);
        string strSql = "SELECT DepID, DepName, ParentID FROM sys_Department WHERE ParentID= " + parentId + "";
        System.Data.DataTable dt = MyDll.Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {
            BaseTool BaseStr = new BaseTool();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = DepDT.NewRow();
                dr["DepID"] = dt.Rows[i]["DepID"].ToString();//第一列为ID（隐藏）
                dr["DepName"] = BaseStr.GetPStrLast("　　　　", dt.Rows[i]["DepID"].ToString()) + dt.Rows[i]["DepName"].ToString(); //第二列为名称 
                DepDT.Rows.Add(dr);

                // The recursion runs right after a row is added, so each department is followed by
                // all of its descendants, depth first.
                ListDepDT(dt.Rows[i]["DepID"].ToString());
            }
        }
    }

    /// <summary>
    /// Ajax调用的方法 - 部门对应的员工列表
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethodAttribute()]
    public System.Data.DataTable GetUserList(int pid)
    {
        // pid is an int, so only a number is placed in the query. Only users with State=0 in that
        // department are returned.
        string strSql = "SELECT UserID, U_ZName, E_Mail, Tel FROM sys_UserInfo WHERE State=0 And DepID=" + pid + "";
        System.Data.DataTable dt = MyDll.Func.GetDataTable(strSql);
        return dt;
    }
    /// <summary>
    /// 请选择部门--请选择员工 属性
    /// </summary>
    public string DUdvalue
    {
        get
        {
            return this.ddlDept.SelectedValue;
        }
        set
        {
            // Setting the department also registers a startup script that reloads the user list
            // for the value in tbPid.
            this.ddlDept.SelectedValue = value;
            string ClientID = this.ddlDept.ClientID;
            ClientID = ClientID.Substring(0, ClientID.IndexOf("_ddlDept") + 1);
            Page.RegisterStartupScript("_ddlDept", "<script language='javaScript'>reloaduser_user(document.getElementById('" + ClientID + "tbPid').value,'');</script>");
        }
    }

    public string DUuvalue
    {
        get
        {
            // The hidden value is trimmed, so a blank entry reads as an empty string.
            return this.uvalue.Value.Trim();
        }
        set
        {
            this.uvalue.Value = value;
        }
    }
}
