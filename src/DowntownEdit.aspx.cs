/*
 * Backs an edit page for one OA_Downtown_Body record whose encrypted ID arrives in the "id" query
 * string. First load checks the permission and fills the form from View_OA_Downtown, rendering
 * stored attachments as a list with delete buttons. The Ajax methods then delete an attachment
 * file, save only the attachment list, or save every field. Each Ajax method checks the
 * "Downtown_Body" permission first and, apart from ClearFile, returns the affected-row count as
 * text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using MyDll;
using AjaxPro;

public partial class Downtown_DowntownEdit : BasePage
{
    /// <summary>
    /// Holds the still-encrypted id as read from the query string; the query decrypts its own copy.
    /// </summary>
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Downtown_DowntownEdit));

        if (!IsPostBack)
        {
            CheckPurview("Downtown_Body");
            DataBind1();
        }
    }

    /// <summary>
    /// 查询数据
    /// </summary>
    private void DataBind1()
    {
        id = Request.QueryString["id"];
        string sql = "select * from View_OA_Downtown where ID=" + BaseBN.Decrypt(Request.QueryString["id"]);

        DataTable dt = Func.GetDataTable(sql);

        // When no row matches, the form stays empty.
        if (dt.Rows.Count > 0)
        {
            ChooseCS1.CSID = int.Parse(dt.Rows[0]["TID"].ToString());
            tbName.Text = dt.Rows[0]["Name"].ToString();
            content1.Value = dt.Rows[0]["Remark"].ToString();
            rblIfTop.SelectedValue = dt.Rows[0]["IfTop"].ToString();
            ShowWire(dt.Rows[0]["Attachment"].ToString());
            // hfFile keeps the raw attachment string beside the rendered list.
            hfFile.Value = dt.Rows[0]["Attachment"].ToString();
        }
    }

    /// <summary>
    /// 查看附件
    /// </summary>
    /// <param name="s"></param>
    private void ShowWire(string s)
    {
        // The string holds comma-separated "key~fileName" entries; empty entries, such as one left
        // by a trailing comma, are skipped.
        if (s != "")
        {
            String[] sList = s.Split(',');
            if (sList.Length > 0)
            {
                for (int i = 0; i < sList.Length; i++)
                {
                    if (sList[i] != "")
                    {
                        //显示文件名和删除按钮
                        string id = "div_file" + sList[i].Split('~')[0];
                        string fileName = sList[i].Split('~')[1];
                        string path = sList[i];

                        // For "a.doc~Report.doc" this yields div id "div_filea.doc", label
                        // "Report.doc", and wireClear receives the whole entry; each value is
                        // encoded for the context it lands in.
                        div_filelist.InnerHtml = div_filelist.InnerHtml + "<div id=\"" + HttpUtility.HtmlAttributeEncode(id) + "\">" + HttpUtility.HtmlEncode(fileName) + "&nbsp;&nbsp;<img src=\"/Img/Del.gif\"  onclick=\"wireClear('" + BaseTool.JsAttr(id) + "','" + BaseTool.JsAttr(path) + "')\" alt='删除' style=\"cursor:pointer\" align=\"absmiddle\"/></div>";
                    }

                }
            }
        }
    }

    /// <summary>
    /// 删除附件文件
    /// </summary>
    [AjaxPro.AjaxMethod()]
    public string ClearFile(string name)
    {
        CheckAjaxPurview("Downtown_Body");
        // Same containment check as in the add page: names resolving outside the upload folder
        // delete nothing.
        string baseDir = Path.GetFullPath(Server.MapPath("~/upload/"));
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string path = Path.GetFullPath(Server.MapPath("~/upload/" + name + ""));
        if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            return "";
        }
        System.IO.File.Delete(path);

        return "";
    }

    /// <summary>
    /// 保存相关的附件
    /// </summary>
    [AjaxPro.AjaxMethod()]
    public string SaveFile(string id, string attachment)
    {
        CheckAjaxPurview("Downtown_Body");
        // Unlike Save, touches only the Attachment column of the record.
        string sql = "update OA_Downtown_Body set Attachment='" + BaseBN.Format(attachment) + "' where ID=" + BaseBN.Decrypt(id);
        int i = Func.RunSql(sql);

        return i.ToString();
    }

    /// <summary>
    /// 保存
    /// </summary>
    [AjaxPro.AjaxMethod()]
    public string Save(string id, string tid, string name, string remark, string attachment, string iftop)
    {
        CheckAjaxPurview("Downtown_Body");
        // The id argument is the encrypted form and is decrypted here; every editable column is
        // overwritten.
        string sql = "update OA_Downtown_Body set TID='" + BaseBN.Format(tid) + "' ,Name='" + BaseBN.Format(name) + "',Remark='" + BaseBN.Format(remark) + "',Attachment='" + BaseBN.Format(attachment) + "',IfTop='" + BaseBN.Format(iftop) + "' where ID=" + BaseBN.Decrypt(id);
        int i = Func.RunSql(sql);

        return i.ToString();
    }
}
