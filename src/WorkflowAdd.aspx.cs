/*
 * Creates workflow records from AjaxPro callbacks and deletes uploaded files on request. Save
 * inserts the workflow row and, when review is requested, a review row that points at it.
 * ClearFile deletes a named file only if its path resolves inside the upload folder.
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

public partial class Workflow_WorkflowAdd : BasePage
{
  
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Workflow_WorkflowAdd));
    }
    [AjaxPro.AjaxMethod]
    public string ClearFile(string name)
    {
        // The trailing separator stops a sibling folder such as "upload2" from passing the prefix
        // test for "upload".
        string baseDir = Path.GetFullPath(Server.MapPath(BaseTool.TAG_UploadFile)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string target = Path.GetFullPath(Server.MapPath(BaseTool.TAG_UploadFile + name + ""));
        if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            return "";
        }
        // File.Delete does nothing when the file is absent, and both outcomes return an empty
        // string.
        System.IO.File.Delete(target);
        return "";
    }
    [AjaxPro.AjaxMethod]
    public string Save(string tid, string name, string remark, string attachment, bool checkflow, string flowto)
    {
        string strText = "";
       
        string enable = "true";
        // A record sent for review to a user other than "0" starts out disabled.
        if (checkflow && flowto!="0")
        {
            enable = "false";
        }
        string strSql = "insert into " + TableName.TB_Workflow + "(T_ID,Name,Remark,Attachment,CreateUser,CreateTime,Enable)values(" + ToSqlNumber(tid) + ",'" + BaseBN.Format(name) + "','" + BaseBN.Format(remark) + "','" + BaseBN.Format(attachment) + "'," + ToSqlNumber(BaseBN.Decrypt(HttpContext.Current.Request.Cookies[BaseTool.CK_User].Value)) + ",getdate(),"+enable+")";
       
        int good = Func.RunSql(strSql);
        
        strText = good.ToString();
        if (good > 0 && checkflow && flowto!="0")
        {
            // This runs only after the insert succeeds, so max(ID) for this creator picks the row
            // just added.
            string strSql1 = "INSERT INTO "+TableName.TB_WorkReview+"(WID,[UserID],[RUserID],[Enable],[CreateUser],[CreateTime])VALUES((select max(ID) from "+TableName.TB_Workflow+" where CreateUser="+ToSqlNumber(BaseBN.Decrypt(HttpContext.Current.Request.Cookies[BaseTool.CK_User].Value))+"),"+ToSqlNumber(flowto)+",0,0,0,getdate())";
            Func.RunSql(strSql1);
        }
        // Only the first insert's row count is returned.
        return strText;
    }

    private static string ToSqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "0";
    }
}
