/*
 * Shows and changes the logged-in user's tbNum, finding the user by decrypting the sapZh1b cookie
 * written at login. SetPerNum updates the row through AjaxPro and then refreshes the encrypted
 * sapm8Kv cookie so that it matches the database.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MyDll;
using System.Data;
using AjaxPro;
using System.Web;

public partial class Setting_PerNum : BasePage
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Setting_PerNum));
        if (!Page.IsPostBack)
        {
            tbNum.Text = GetTbNum();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    #region GetTbNum
    private string GetTbNum()
    {
        string sqltext = "select tbNum from DcUser where ID=" + BaseBN.Decrypt(Request.Cookies.Get("sapZh1b").Value);
        DataTable dt = Func.GetDataTable(sqltext);
        return dt.Rows[0]["tbNum"].ToString();
    }
    #endregion

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    #region AjaxMethod:SetPerNum
    [AjaxMethod()]
    public string SetPerNum(string num)
    {
        int perNum;
        // Input that does not parse is stored as 0.
        int.TryParse(num, out perNum);
        string sqltext = "update DcUser set tbNum=" + perNum.ToString() + " where ID=" + BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value);
        int result = Func.RunSql(sqltext);
        // The cookie is rewritten only when RunSql returns a positive result, again for one day,
        // and that result is returned as text.
        if (result > 0)
        {
        HttpContext.Current.Response.Cookies["sapm8Kv"].Value = BaseBN.Encrypt(perNum.ToString());
        HttpContext.Current.Response.Cookies["sapm8Kv"].Expires = DateTime.Now.AddDays(1);
        }
        return result.ToString();
    }
    #endregion
}
