/*
 * Adds a meeting record. On the first request the page fills a participant checkbox list from a
 * query and stores all participant IDs, joined into one string, in an attribute on that list.
 * Client script then calls two AjaxPro methods. One deletes an uploaded file, but only if its name
 * appears in the session's "upload" list. The other builds an insert statement by concatenating
 * the formatted field values and runs it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

using MyDll;

public class Meeting_MeetingAdd : BasePage
{
    protected HtmlHead Head1;
    protected TextBox tbName;
    protected CheckBoxList cbInvolved;
    protected Ui_ChooseDatetime ChooseDatetime1;
    protected TextBox tbPlace;
    protected TextBox tbTimeL;
    protected HtmlTextArea content1;
    protected HiddenField hfFile;
    protected Label lbError;
    protected ImageButton btnSave;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, including postbacks, so the client proxies for the
        // AjaxMethod members are always emitted.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Meeting_MeetingAdd));

        if (!IsPostBack)
        {
            Page_first();
        }
    }

    private void Page_first()
    {
		//加载常参;
		string sql = ConstV.Involved_sql;
		DataTable dt = Func.GetDataTable(sql);
		cbInvolved.DataSource = dt;
		cbInvolved.DataBind();

		string values = "";
		// Each row's ID is appended with a trailing separator; with a comma separator, IDs 3 and 7
		// give "3,7," and then "3,7" after the trim.
		for (int i = 0; i < dt.Rows.Count; i++)
		{
			values = values + dt.Rows[i][ConstV.Field_ID].ToString() + ConstV.comma;
		}
		if (values.Length > 0)
		{
			values = values.TrimEnd(',');
		}
		cbInvolved.Attributes[ConstV.Attribute_Values] = values;
    }

    [AjaxPro.AjaxMethod]
    public string ClearFile(string name)
    {
        // Wrapping the session list in leading and trailing commas lets only whole entries match:
        // a session value of "a.doc,b.doc," matches "b.doc" but not "b.do". A name with path
        // characters, or made only of dots, is refused before any deletion.
        if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Trim('.').Length == 0 || !("," + Session["upload"]).Contains("," + name + ","))
        {
            // Both exits return "", so the caller cannot tell whether a file was deleted.
            return "";
        }
        File.Delete(Server.MapPath(ConstV.UploadPath + name));
        return "";
    }

    [AjaxPro.AjaxMethod]
    public string Save(string name, string involved, string stime, string place, string timel, string remark, string attachment)
    {
        // An empty start time becomes ConstV.NOW, inserted without quotes; a given time is
        // formatted and quoted like the other values.
        stime = stime == "" ? ConstV.NOW : ConstV.quotation + BaseBN.Format(stime) + ConstV.quotation;
        // The values are appended in the order name, participants, start, place, duration,
        // content, attachment, user, and must match the columns in this statement prefix.
        string sql = ConstV.Meeting_Insert_sql;
        sql = sql + ConstV.quotation + BaseBN.Format(name) + ConstV.quotation;//会议名称
        sql = sql + ConstV.comma;
        sql = sql + ConstV.quotation + BaseBN.Format(involved) + ConstV.quotation;//与会人员
        sql = sql + ConstV.comma;
        sql = sql + stime;//开始时间
        sql = sql + ConstV.comma;
        sql = sql + ConstV.quotation + BaseBN.Format(place) + ConstV.quotation;//会议地点
        sql = sql + ConstV.comma;
        sql = sql + ConstV.quotation + BaseBN.Format(timel) + ConstV.quotation;//会议时长
        sql = sql + ConstV.comma;
        sql = sql + ConstV.quotation + BaseBN.Format(remark) + ConstV.quotation;//会议内容
        sql = sql + ConstV.comma;
        sql = sql + ConstV.quotation + BaseBN.Format(attachment) + ConstV.quotation;//会议附件
        sql = sql + ConstV.comma;
        // The user ID is decrypted from its cookie and appended without quotes; if the cookie is
        // missing, the indexer returns null and this line throws.
        sql = sql + BaseBN.Decrypt(HttpContext.Current.Request.Cookies[ConstV.UserID].Value);
        sql = sql + ConstV.End;
        return Func.RunSql(sql).ToString();
    }
}
