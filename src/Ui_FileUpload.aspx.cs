/*
 * Saves an uploaded file of an allowed type under /upload with a time prefix, records the stored
 * name in the session, and calls the parent window's down function with escaped values.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_FileUpload 的摘要说明
/// </summary>
public class Ui_FileUpload : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected FileUpload FileUpload1;
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string file = FileUpload1.PostedFile.FileName;
        if (file != "")
        {
            // Path is removed after the last backslash, and then GetFileName also removes anything
            // up to a forward slash.
            string filename = System.IO.Path.GetFileName(file.Substring(file.LastIndexOf("\\") + 1));
            string oldname = filename;
            // If the name has no dot, LastIndexOf gives -1, so the whole name becomes the
            // extension. For example, "readme" is rejected.
            string ext = filename.Substring(filename.LastIndexOf(".") + 1).ToLower();
            if (filename != "" && (ext == "txt" || ext == "doc" || ext == "xls" || ext == "rar" || ext == "pdf" || ext == "wps" || ext == "jpg" || ext == "png" || ext == "gif"))
            {
                // The stored name is the current time to the second, a hyphen, then the original
                // name.
                filename = DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + filename;
                FileUpload1.PostedFile.SaveAs(Server.MapPath("/upload/") + "/" + filename);
                //本次会话上传的文件，会议页面只删除这些或自己会议的附件
                Session["upload"] = Session["upload"] + filename + ",";
                Page.RegisterStartupScript("false", "<script language='javascript'>parent.down('" + DateTime.Now.ToString() + "','" + JsEncode(oldname) + "','" + JsEncode("/upload/" + filename) + "');</script> ");
            }
            else
            {
                Page.RegisterStartupScript("false", "<script>alert('文件格式不符合要求!');</Script>");
            }
        }

    }

    private static string JsEncode(string s)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in s)
        {
            if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == '-' || c == '_' || c == '/')
                sb.Append(c);
            else
                sb.AppendFormat("\\u{0:x4}", (int)c);
        }
        return sb.ToString();
    }
}
