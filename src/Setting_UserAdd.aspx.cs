/*
 * Creates a user account from values the client posts through AjaxPro. Page_Load registers the
 * type and checks the add-user permission on every request, not only the first. CheckUsername
 * tells the client whether a login name is already taken. Save inserts the user with the MD5 of
 * the formatted password, the current time and islocked 0. Save does not call CheckUsername
 * itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Setting_UserAdd : BasePage
{
    protected HtmlHead Head1;
    protected TextBox tbUsername;
    protected TextBox tbPassword;
    protected TextBox tbName;
    protected RadioButtonList rblSex;
    protected Ui_ChooseDept ChooseDept1;
    protected Ui_ChooseRole ChooseRole1;
    protected TextBox tbTel;
    protected TextBox tbMob;
    protected TextBox tbEmail;
    protected Label lbError;
    protected ImageButton btnSave;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_UserAdd));
        
        CheckPurview(ProSet.cST_UserAdd);
    }

    #region AJAX

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="name"></param>
    /// <param name="sex"></param>
    /// <param name="department"></param>
    /// <param name="position"></param>
    /// <param name="tel"></param>
    /// <param name="mob"></param>
    /// <param name="email"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Save(string username, string password, string name, string sex, string department, string position, string tel, string mob, string email)
    {
        CheckAjaxPurview(ProSet.cST_UserAdd);
        int nSex;
        // A non-numeric sex value is stored as 0.
        int.TryParse(sex, out nSex);
        
        // The department value goes into the org column. regtime is DateTime.Now.ToString(), so
        // its text follows the server's current culture.
        string strsql = " insert into [users] (username, password, name, sex, org, position, tel, mob, email, regtime, islocked)" +
                        " values ('" + BaseBN.Format(username) + "'," +
                        " '" + BaseBN.MD5Encrypt(BaseBN.Format(password)) + "'," +
                        " '" + BaseBN.Format(name) + "'," +
                        " " + nSex + "," +
                        " '" + BaseBN.Format(department) + "'," +
                        " '" + BaseBN.Format(position) + "'," +
                        " '" + BaseBN.Format(tel) + "'," +
                        " '" + BaseBN.Format(mob) + "'," +
                        " '" + BaseBN.Format(email) + "'," +
                        " '" + DateTime.Now.ToString() + "', 0)";
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    
    /// <summary>
    /// 检查登录名
    /// </summary>
    /// <param name="username"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string CheckUsername(string username)
    {
        // Returns "OK" when no row has this name after BaseBN.Format, and otherwise the message
        // that the name exists. Unlike Save, this method makes no permission check.
        string sSuccess = "OK";
        
        string strsql = " select username from [users] where username = '" + BaseBN.Format(username) + "'";
        
        DataTable dt = MyDll.Func.GetDataTable(strsql);
        if (dt.Rows.Count > 0)
        {
            sSuccess = "此登录名已存在！";            
        }
        
        return sSuccess;
    }
    
    #endregion
    
}
