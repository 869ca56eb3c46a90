/*
 * Backs the news-creation page: the load handler registers the class for AjaxPro calls and checks
 * the NewsAdd permission on first load, and two Ajax methods, each rechecking that permission,
 * delete an uploaded file or insert the news row.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MyDll;

public partial class News_NewsAdd : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(News_NewsAdd));
        if (!IsPostBack)
        {
            CheckPurview((int)Flag.Purview.NewsAdd);
        }
    }

    #region 清除文件
    [AjaxPro.AjaxMethod]
    public string ClearFile(string name)
    {
        CheckAjaxPurview(((int)Flag.Purview.NewsAdd).ToString());
        // A trailing separator is forced so that a sibling folder such as uploads cannot pass the
        // prefix test against upload.
        string baseDir = Path.GetFullPath(Server.MapPath("~/upload/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string path = Path.GetFullPath(Server.MapPath("../" + name + ""));
        // Paths that resolve outside the upload folder are ignored, and the method returns an
        // empty string whether or not it deletes.
        if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            return "";
        System.IO.File.Delete(path);
        return "";
    }
    #endregion

    #region 保存记录
    [AjaxPro.AjaxMethod]
    public string Save(string tid,string name, string remark, string attachment,string iftop)
    {
        CheckAjaxPurview(((int)Flag.Purview.NewsAdd).ToString());
        int tidValue, iftopValue;
        // A tid or iftop that fails to parse is left at 0, and 0 is what gets written.
        int.TryParse(tid, out tidValue);
        int.TryParse(iftop, out iftopValue);
        string sql = "insert into i_News(TID,Title,Content,attachment,iftop,adduid,addtime) values (" + tidValue + ",'" + BaseBN.Format(name) + "','" + BaseBN.Format(remark)+"','"+BaseBN.Format(attachment)+"',"+iftopValue+"," + BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value) + ",getdate())";
        return Func.RunSql(sql).ToString();
    }
    #endregion
    
}
