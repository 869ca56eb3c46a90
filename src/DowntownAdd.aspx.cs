/*
 * Backs an add page for OA_Downtown_Body records. Page load registers the class with AjaxPro so
 * client script can call its Ajax methods, and on first load checks the "Downtown_Body"
 * permission. ClearFile removes an uploaded attachment file, and Save inserts the record.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using MyDll;
using AjaxPro;

public partial class Downtown_DowntownAdd : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Downtown_DowntownAdd));

        if (!IsPostBack)
        {
            CheckPurview("Downtown_Body");

        }

    }

    /// <summary>
    /// 删除附件文件
    /// </summary>
    [AjaxPro.AjaxMethod()]
    public string ClearFile(string name)
    {
        CheckAjaxPurview("Downtown_Body");
        // The upload root gets a trailing separator so the prefix test below matches only paths
        // inside it; otherwise a sibling such as "upload2" would share the prefix.
        string baseDir = Path.GetFullPath(Server.MapPath("~/upload/"));
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string path = Path.GetFullPath(Server.MapPath("~/upload/" + name + ""));
        // Paths resolving outside the upload folder are skipped, returning the same empty string
        // as a delete.
        if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            return "";
        }
        System.IO.File.Delete(path);

        return "";
    }

    /// <summary>
    /// 保存
    /// </summary>
    [AjaxPro.AjaxMethod()]
    public string Save(string tid, string name, string remark,string attachment,string iftop)
    {
        CheckAjaxPurview("Downtown_Body");
        // Uid is the decrypted cookie value, ClickNum starts at 0 and RTime is the database
        // server's time; the affected-row count is returned as text.
        string sql = "insert into OA_Downtown_Body(TID,Name,Remark,Attachment,IfTop,Uid,ClickNum,RTime) values('" + BaseBN.Format(tid) + "','" + BaseBN.Format(name) + "','" + BaseBN.Format(remark) + "','" + BaseBN.Format(attachment) + "','" + BaseBN.Format(iftop) + "'," + BaseBN.Decrypt(HttpContext.Current.Request.Cookies["sapZh1b"].Value) + ",0,getdate())";
        int i=Func.RunSql(sql);

        return i.ToString();
    }
}
