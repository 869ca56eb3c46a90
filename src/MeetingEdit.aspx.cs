/// <summary>
/// 会议申请
/// </summary>
using System;
using System.Data;
using System.Web;
using MyDll;
using AjaxPro;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Meeting_MeetingEdit : BasePage
{
	/// <summary>
	/// Filled from the query string only in Binding, on the first request. The Ajax methods take
	/// their own id argument, which hides this field.
	/// </summary>
	public string id;

	#region 初始加载
	protected void Page_Load(object sender, EventArgs e)
	{
		// Registers this class with AjaxPro so client script can call the methods marked
		// AjaxMethod. It runs on every request, postback or not.
		Utility.RegisterTypeForAjax(typeof(Meeting_MeetingEdit));
		// Fields are filled only on the first load, so values edited in the browser are not
		// overwritten on postback.
		if (!IsPostBack)
			Binding();
	}

	/// <summary>
	/// 绑定参会人
	/// </summary>
	private void BangInvolved()
	{
		// Binds every SUser row to the checkbox list. BangInvolvedVal later matches item values
		// against the comma-separated Involved text.
		string sql = "SELECT ID,Name FROM SUser";
		DataTable dt = Func.GetDataTable(sql);
		cbInvolved.DataSource = dt;
		cbInvolved.DataBind();
		// Joins all user IDs with commas into an ssql attribute on the list. For example, rows 3,
		// 7 and 9 give "3,7,9". With no users the attribute stays empty.
		string ssql = "";
		for (int i = 0; i < dt.Rows.Count; i++)
			ssql += dt.Rows[i]["ID"].ToString() + ",";
		if(ssql.Length > 0)
			ssql = ssql.TrimEnd(',');
		cbInvolved.Attributes["ssql"] = ssql;
	}

	/// <summary>
	/// 绑定数据
	/// </summary>
	private void Binding()
	{
		// The attendee items must exist before BangInvolvedVal can tick them, so the list is bound
		// first.
		BangInvolved();
		id = Request.QueryString["id"];
		string sql = "SELECT * FROM SMeeting WHERE ID=" + BaseBN.Decrypt(id);
		DataTable dt = Func.GetDataTable(sql);
		// If no meeting row is found, no access check runs and the fields stay empty.
		if (dt.Rows.Count > 0)
		{
			// The Deletor right opens any meeting. Auditor opens it only if DepHasUser accepts the
			// department from the DepID cookie and the applicant. Anyone else needs the applicant
			// to equal the decrypted sapZh1b cookie. Anything else redirects to the error page.
			// CheckApplicant applies the same rule.
			if (!MyPurview.Contains("Deletor"))
			{
				if (MyPurview.Contains("Auditor"))
				{
					BaseTool bt = new BaseTool();
					if (!bt.DepHasUser(BaseBN.Decrypt(Request.Cookies["DepID"].Value), dt.Rows[0]["Applicant"].ToString()))
						Response.Redirect("/Error.aspx");
				}
				else
				{
					if (dt.Rows[0]["Applicant"].ToString() != BaseBN.Decrypt(Request.Cookies["sapZh1b"].Value))
						Response.Redirect("/Error.aspx");
				}
			}
			tbName.Text = dt.Rows[0]["Name"].ToString();
			BangInvolvedVal(dt.Rows[0]["Involved"].ToString());
			ChooseDatetime1.DateDetail = dt.Rows[0]["STime"].ToString();
			tbPlace.Text = dt.Rows[0]["Place"].ToString();
			tbTimeL.Text = dt.Rows[0]["TimeL"].ToString();
			content1.Value = dt.Rows[0]["Remark"].ToString();
			BangFileName(dt.Rows[0]["Attachment"].ToString());
			hfFile.Value = dt.Rows[0]["Attachment"].ToString();//放到隐藏文本框里
		}
	}

	/// <summary>
	/// 绑定参会人值
	/// </summary>
	/// <param name="involved"></param>
	private void BangInvolvedVal(string involved)
	{
		if (involved != "")
		{
			// Wrapping in commas makes each ID match as a whole token. For "3,12" the search text
			// is ",3,12,", so item 1 finds no ",1," while item 12 matches.
			involved = "," + involved + ",";
			foreach (ListItem li in cbInvolved.Items)
			{
				if (involved.IndexOf("," + li.Value + ",") > -1)
					li.Selected = true;
			}
		}
	}

	/// <summary>
	/// 绑定附件文件名
	/// </summary>
	/// <param name="attachment"></param>
	private void BangFileName(string attachment)
	{
		if (attachment != "")
		{
			// Entries are separated by commas and each has the form "link~display text". Empty
			// entries, such as one after a trailing comma, are skipped.
			string[] arr = attachment.Split(',');
			if (arr.Length > 0)
			{
				for (int i = 0; i < arr.Length; i++)
				{
					if (arr[i] != "")
					{
						string aVal = arr[i].Split('~')[0];
						string aTxt = arr[i].Split('~')[1];
						string gf = arr[i];
						// Each file becomes a link plus a delete button. The button passes the
						// whole entry, run through BaseTool.JsAttr, to the client deleteObj
						// function. Its element id is "div_" followed by the link.
						div_filelist.InnerHtml += "<div class='fileList'><a href=\"" + HttpUtility.HtmlAttributeEncode(aVal) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(aTxt) + "</a><input name=\"DeleteAttachment\" id=\"div_" + HttpUtility.HtmlAttributeEncode(aVal) + "\" onclick=\"deleteObj(this, '" + BaseTool.JsAttr(gf) + "', event)\" type=\"button\" value=\"删除\" /></div>";
					}
					
				}
			}
		}
	}
	#endregion

	#region 业务
	#region 清空文件
	/// <summary>
	/// 清空文件
	/// </summary>
	/// <param name="id">会议申请ID</param>
	/// <param name="name">文件名</param>
	/// <returns></returns>
	[AjaxMethod()]
	public string ClearFile(string id, string name)
	{
		// CheckApplicant always runs first and throws if the user may not edit the meeting. A file
		// is deleted only if ",/upload/name~" appears in the stored attachment list with a comma
		// prefixed, or ",name," appears in the session's upload value. Otherwise the method
		// returns without deleting.
		if (!("," + CheckApplicant(id)).Contains(",/upload/" + name + "~") && !("," + Session["upload"]).Contains("," + name + ","))
			return "";
		// The resolved path must stay inside the upload folder. The trailing separator stops a
		// sibling folder such as "upload2" from passing the prefix test. A name like
		// "../web.config" resolves outside, so it returns early.
		string baseDir = System.IO.Path.GetFullPath(Server.MapPath("~/upload/"));
		if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			baseDir += System.IO.Path.DirectorySeparatorChar;
		string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, name + ""));
		if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
			return "";
		System.IO.File.Delete(path);
		// Returns an empty string in every case, whether or not a file was deleted.
		return "";
	}
	#endregion

	#region 更新附件
	/// <summary>
	/// 更新附件
	/// </summary>
	/// <param name="id">会议申请ID</param>
	/// <param name="attachment">附件</param>
	/// <returns></returns>
	[AjaxMethod()]
	public string SaveFile(string id, string attachment)
	{
		// Called only for its permission check, which throws UnauthorizedAccessException before
		// any update.
		CheckApplicant(id);
		// Replaces the whole stored attachment list and returns the result of Func.RunSql as text.
		string sql = "UPDATE SMeeting SET Attachment='" + BaseBN.Format(attachment) + "' WHERE ID =" + BaseBN.Decrypt(id);
		return Func.RunSql(sql).ToString();
	}
	#endregion

	#region 保存
	#region [AjaxMethod()]
	/// <summary>
	/// 保存
	/// </summary>
	/// <param name="id">ID</param>
	/// <param name="name">名称</param>
	/// <param name="involved">参会人</param>
	/// <param name="stime">召开时间</param>
	/// <param name="place">地点</param>
	/// <param name="timel">会议时长</param>
	/// <param name="remark">备注</param>
	/// <param name="attachment">附件</param>
	/// <returns></returns>
	[AjaxMethod()]
	public string Save(string id, string name, string involved, string stime, string place, string timel, string remark, string attachment)
	{
		CheckApplicant(id);
		// An empty time is stored as SQL Null. Any other value is wrapped in to_date with the
		// format yyyy-mm-dd HH24:MI:SS, so the text must follow that pattern.
		stime = stime == "" ? "Null" : "to_date('" + BaseBN.Format(stime) + "', 'yyyy-mm-dd HH24:MI:SS')";
		// Every editable column is rewritten, including Attachment, so the attachment list sent by
		// the client replaces the stored one.
		string sql = "UPDATE SMeeting SET"
				   + " Name='" + BaseBN.Format(name) + "'"
				   + ",Involved='" + BaseBN.Format(involved) + "'"
				   + ",STime=" + stime
				   + ",Place='" + BaseBN.Format(place) + "'"
				   + ",TimeL='" + BaseBN.Format(timel) + "'"
				   + ",Remark='" + BaseBN.Format(remark) + "'"
				   + ",Attachment='" + BaseBN.Format(attachment) + "'"
				   + " WHERE ID=" + BaseBN.Decrypt(id);
		return Func.RunSql(sql).ToString();
	}
	#endregion
	#endregion

	#region 检查申请人
	/// <summary>
	/// Ajax方法不经过页面加载：按加载时的规则检查当前用户能否修改会议，返回会议的附件
	/// </summary>
	/// <param name="id">会议申请ID</param>
	/// <returns></returns>
	private string CheckApplicant(string id)
	{
		// SetMyPurview fills MyPurview, which the check below reads.
		SetMyPurview();
		// An unknown id yields an empty applicant and an empty attachment list.
		DataTable dt = Func.GetDataTable("SELECT Applicant,Attachment FROM SMeeting WHERE ID=@p0", BaseBN.Decrypt(id));
		string applicant = dt.Rows.Count > 0 ? dt.Rows[0]["Applicant"].ToString() : "";
		// Applies the same rule as Binding. A missing cookie passes null into Decrypt through ?.
		// rather than failing at .Value.
		if (!MyPurview.Contains("Deletor") && (MyPurview.Contains("Auditor")
			? !new BaseTool().DepHasUser(BaseBN.Decrypt(Context.Request.Cookies["DepID"]?.Value), applicant)
			: applicant != BaseBN.Decrypt(Context.Request.Cookies["sapZh1b"]?.Value)))
			throw new UnauthorizedAccessException("无权限");
		// ClearFile matches file names against this returned list.
		return dt.Rows.Count > 0 ? dt.Rows[0]["Attachment"].ToString() : "";
	}
	#endregion
	#endregion
}
