/*
 * Loads every role from sys_RoleInfo into a drop-down list on the first request, with a "--请选择--"
 * entry worth 0 at the top. RoleID reads and sets the selection as an integer.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_ChooseRole 的摘要说明
/// </summary>
public class Ui_ChooseRole : System.Web.UI.UserControl
{
    protected DropDownList ddlRole;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string strSql = "SELECT RoleID, RoleName FROM sys_RoleInfo";
            System.Data.DataTable dt = MyDll.Func.GetDataTable(strSql);
            if (dt.Rows.Count > 0)
            {
                this.ddlRole.DataSource = dt;

                try
                {
                    this.ddlRole.DataBind();
                }
                catch (Exception ex)
                {
                    // A binding failure is discarded so the placeholder below is still added.
                    ex.ToString();
                }
            }

            // The placeholder is added after binding so it stays first even when no roles exist.
            this.ddlRole.Items.Insert(0, new ListItem("--请选择--", "0"));
        }
    }
    /// <summary>
    /// 角色选择控件的属性
    /// </summary>
    public int RoleID
    {
        get
        {
            int number;
            try
            {
                // A null SelectedItem or a non-numeric value falls through to 0, the same as the
                // placeholder.
                number = Convert.ToInt32(ddlRole.SelectedItem.Value);
            }
            catch
            {
                number = 0;
            }
            return number;
        }
        set
        {
            // The selection is cleared first. If the new value is not in the list, the exception
            // is swallowed and the list shows its first entry.
            ddlRole.SelectedIndex = -1;
            try
            {
                ddlRole.SelectedValue = value.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
