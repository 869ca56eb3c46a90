/*
 * Edit form for one user. On first load it checks permission and fills the fields from the row
 * whose ID is decrypted from the edit_id query value. Save, called over AjaxPro, rechecks
 * permission and updates that user's name, sex, department, role and contact fields.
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

public partial class Setting_UserEdit : BasePage
{
    public string id;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_UserEdit));

        if (!IsPostBack)
        {
            this.CheckPurview("/Pages/Setting/User.aspx");

            getuser();
        }
    }

    private void getuser()
    {
        // The id field is taken from the id query value, while the lookup below uses edit_id.
        id = Request.QueryString["id"];

        string strSQL = "SELECT * FROM demo_Users WHERE ID=@p0";

        DataTable dt = MyDll.Func.GetDataTable(strSQL, BaseBN.Decrypt(Request.QueryString["edit_id"]));

        if (dt.Rows.Count > 0)
        {
            tbUsername.Text = dt.Rows[0]["Username"].ToString();//用戶名
            tbName.Text = dt.Rows[0]["Name"].ToString();//姓名
            rblSex.SelectedValue = dt.Rows[0]["Sex"].ToString();//性別
            // Any exception while setting department or role is ignored, leaving that control
            // unchanged so the rest of the form still fills.
            try
            {
                ChooseDept1.ChooseValue = dt.Rows[0]["DeptID"].ToString();// 部門
            }
            catch { }
            try
            {
                ChooseRole1.RoleID = Convert.ToInt32(dt.Rows[0]["RoleID"].ToString());//角色
            }
            catch { }
            tbTel.Text = dt.Rows[0]["Tel"].ToString();//電話
            tbMob.Text = dt.Rows[0]["Mob"].ToString();//手機
            tbEmail.Text = dt.Rows[0]["Email"].ToString(); //郵箱
        }
    }

    [AjaxPro.AjaxMethod]
    public string Save(string id, string name, string sex, string department, 
                       string position, string tel, string mob, string email)
    {
        CheckAjaxPurview("/Pages/Setting/User.aspx");
        int deptID;
        // Unparsable department or position text leaves the ID at 0, which is written to the row
        // as-is.
        int.TryParse(department, out deptID);
        int roleID;
        int.TryParse(position, out roleID);

        string strSql = "UPDATE demo_Users SET ";

        strSql += " Name = '" + BaseBN.Format(name) + "' ,";//姓名
        strSql += " Sex = '" + BaseBN.Format(sex) + "',";//性別
        strSql += " DeptID = " + deptID + ",";//部門
        strSql += " RoleID = " + roleID + ",";//崗位
        strSql += " Tel = '" + BaseBN.Format(tel) + "',";//電話
        strSql += " Mob = '" + BaseBN.Format(mob) + "',";//手機
        strSql += " Email = '" + BaseBN.Format(email) + "'";//郵箱

        strSql += " WHERE id=@p0";

        // The user ID is the only bound parameter; it is decrypted before being passed as @p0.
        return MyDll.Func.RunSql(strSql, BaseBN.Decrypt(id)).ToString();
    }
}
