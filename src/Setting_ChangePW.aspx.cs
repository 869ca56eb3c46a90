/*
 * Lets the signed-in user change their own password through two AjaxPro methods that Page_Load
 * registers. The user id comes from decrypting a request cookie. CheckPW matches the MD5 of the
 * formatted old password against that user's row. Save calls CheckPW first and writes the new hash
 * only when it returns "OK".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Setting_ChangePW : BasePage
{
    protected HtmlHead Head1;
    protected TextBox tbPWO;
    protected TextBox tbPWN;
    protected TextBox tbPWC;
    protected Label lbError;
    protected ImageButton btnSave;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_ChangePW));
    }
    
    #region AJAX
    
    #region 检查原密码
    /// <summary>
    /// 检查原密码
    /// </summary>
    /// <param name="pwo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string CheckPW(string pwo)
    {
        string sSuccess = "原密码不正确！";
        
        int nUserId;
        // If TryParse fails on the decrypted text, nUserId stays 0 and the lookup is for id 0.
        int.TryParse(BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"]?.Value), out nUserId);
        
        // Stored passwords are the MD5 of BaseBN.Format's output, so the same format-then-hash
        // order must be used here, in Save and in Setting_UserAdd.Save for the hashes to match.
        string strsql = " select username from [users]" + 
                        " where id = " + nUserId + 
                        " and password = '" + BaseBN.MD5Encrypt(BaseBN.Format(pwo)) + "'";
        
        DataTable dt = MyDll.Func.GetDataTable(strsql);
        if (dt.Rows.Count > 0)
        {
            // Any matching row is enough, and Save compares against this literal "OK", so changing
            // it would break Save.
            sSuccess = "OK";            
        }
        
        return sSuccess;
    }
    #endregion
    
    #region 保存操作
    /// <summary>
    /// 保存操作
    /// </summary>
    /// <param name="pwo"></param>
    /// <param name="pwn"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod()]
    public string Save(string pwo, string pwn)
    {
        // Returns "0" without running the update when the old password does not match; otherwise
        // it returns RunSql's result as text.
        if (CheckPW(pwo) != "OK") return "0";

        int nUserId;
        int.TryParse(BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"]?.Value), out nUserId);
        
        string strsql = " update [users] set " + 
                        " password = '" + BaseBN.MD5Encrypt(BaseBN.Format(pwn)) + "'" + 
                        " where id = " + nUserId;
        
        return MyDll.Func.RunSql(strsql).ToString();
    }
    #endregion
    
    #endregion
    
    
}
