/*
 * Backs the news-editing page. On first load it checks the NewsEdit permission, reads the row
 * named by the encrypted id query value and fills the form, rebuilding the attachment list as
 * HTML. Its Ajax methods each recheck the permission and then delete an uploaded file under the
 * upload folder, rewrite only the attachment column, or update every edited column. Each method
 * takes the id still encrypted and decrypts it before building SQL.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MyDll;


public partial class News_NewsEdit : BasePage
{
    /// <summary>
    /// Holds the id query value exactly as received, still encrypted.
    /// </summary>
    public string id;
    

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(News_NewsEdit));
        if (!IsPostBack)
        {
            CheckPurview((int)Flag.Purview.NewsEdit);
            SearchData();
        }
    }
    private void SearchData()
    {
        this.id = Request.QueryString["id"];
        string sql = "select * from i_News where ID = " + BaseBN.Decrypt(Request.QueryString["id"]);
        DataTable dt = Func.GetDataTable(sql);
        // With no matching row, the controls keep their markup defaults.
        if (dt.Rows.Count > 0)
        {
            ChooseCS1.CSID = int.Parse(dt.Rows[0]["TID"].ToString());
            tbName.Text = dt.Rows[0]["Title"].ToString();
            content1.Value = dt.Rows[0]["Content"].ToString();
            rblIfTop.SelectedValue = dt.Rows[0]["iftop"].ToString();
            RestoreFile(dt.Rows[0]["attachment"].ToString());
            // The raw attachment string also goes into hfFile, alongside the list rendered from
            // it.
            hfFile.Value = dt.Rows[0]["attachment"].ToString();
        }
    }
   
    /// <summary>
    /// Attachment values are comma-separated entries of the form path~displayname, and each
    /// non-empty entry needs a '~', else index [1] throws. Example:
    /// "upload/a1.doc~Report.doc,,upload/b.pdf~Plan.pdf" yields two divs, the first linking
    /// ../upload/a1.doc with the text Report.doc, while the empty middle entry is skipped.
    /// </summary>
    private void RestoreFile(string value)
    {
        if (value != "")
        {
            string[] files = value.Split(',');
            if (files.Length > 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i] != "")
                    {
                        string filename = "../"+files[i].Split('~')[0];
                        string oldname = files[i].Split('~')[1];
                        string orginalname = files[i];
                        div_filelist.InnerHtml = div_filelist.InnerHtml + "<div>";
                        div_filelist.InnerHtml = div_filelist.InnerHtml + "<a href='" + HttpUtility.HtmlAttributeEncode(filename) + "' target='_blank' style='text-decoration: underline'>" + HttpUtility.HtmlEncode(oldname) + "</a>";
                        // The delete link passes the ../-prefixed path to the client deleteFile
                        // function, and the hidden input keeps the whole original entry.
                        div_filelist.InnerHtml = div_filelist.InnerHtml + "<a href='javascript:void(0)' onclick='deleteFile(this,\"" + BaseTool.JsAttr(filename) + "\");'><img src='../res/images/delfile.png' border='0'/></a>";
                        div_filelist.InnerHtml = div_filelist.InnerHtml + "<input type='hidden' value='" + HttpUtility.HtmlAttributeEncode(orginalname) + "' />";
                        div_filelist.InnerHtml = div_filelist.InnerHtml + "</div>";
                    }
                }
            }
        }
    }

    #region 清除文件
    [AjaxPro.AjaxMethod]
    public string ClearFile(string name)
    {
        CheckAjaxPurview(((int)Flag.Purview.NewsEdit).ToString());
        string baseDir = Path.GetFullPath(Server.MapPath("~/upload/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        // The same containment rule as on the add page applies: only files whose full path starts
        // with the upload folder plus a separator are deleted.
        string path = Path.GetFullPath(Server.MapPath("../" + name + ""));
        if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            return "";
        System.IO.File.Delete(path);
        return "";
    }
    #endregion

    [AjaxPro.AjaxMethod]
    public string SaveFile(string id,string attachment)
    {
        CheckAjaxPurview(((int)Flag.Purview.NewsEdit).ToString());
        // Rewrites the attachment column only, leaving the title, content and other fields as
        // stored.
        string sql = "update i_news set attachment='" + BaseBN.Format(attachment) + "' where id = " + BaseBN.Decrypt(id) ;
        return Func.RunSql(sql).ToString();
    }

    #region 保存记录
    [AjaxPro.AjaxMethod]
    public string Save(string id,string tid, string name, string remark,string attachment,string iftop)
    {
        CheckAjaxPurview(((int)Flag.Purview.NewsEdit).ToString());
        int tidValue, iftopValue;
        // An unparsable tid or iftop becomes 0.
        int.TryParse(tid, out tidValue);
        int.TryParse(iftop, out iftopValue);
        string sql = "update i_News set TID=" + tidValue + ", Title='" + BaseBN.Format(name) + "', Content='" + BaseBN.Format(remark) + "',attachment='" + BaseBN.Format(attachment) + "',iftop=" + iftopValue + " where id =" + BaseBN.Decrypt(id);
        return Func.RunSql(sql).ToString();
    }
    #endregion
}
