/*
 * Saves a new DMP_PM_Generalize record from client script. Page_Load registers the page with
 * AjaxPro, and Save takes the six field values, adds the user id from the decrypted sapZh1b
 * cookie, and returns RunSql's result as a string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxPro;


public partial class Generalize_GeneralizeAdd :BasePage
{
   

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Generalize_GeneralizeAdd));
        
    }
    [AjaxMethod]
   public string Save(string tid, string substance, string share, string problem, string solution, string plans)
   {
       // If the sapZh1b cookie is absent, reading .Value throws before any SQL is built.
       string uid = BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value);
       // Single quotes in tid and uid are doubled (a null becomes an empty string), while the
       // other fields go through BaseBN.Format.
       string sql = "insert into DMP_PM_Generalize(Tid,substance,share,problem,solution,plans,Uid) values('" + (tid ?? "").Replace("'", "''") + "'," + "'" + BaseBN.Format(substance) + "'," + "'" + BaseBN.Format(share) + "'," + "'" + BaseBN.Format(problem) + "'," + "'" + BaseBN.Format(solution) + "'," + "'" + BaseBN.Format(plans) + "'," + "'" + (uid ?? "").Replace("'", "''") + "')";
       return MyDll.Func.RunSql(sql).ToString(); 
   }
}
