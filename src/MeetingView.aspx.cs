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

public partial class Meeting_MeetingView : BasePage
{	
	public string id;

	#region 初始加载
	protected void Page_Load(object sender, EventArgs e)
	{
		Utility.RegisterTypeForAjax(typeof(Meeting_MeetingView));
		// Decrypted on every request and reused by Binding to select the meeting.
		id = BaseBN.Decrypt(Request.QueryString["id"]);
		if (!IsPostBack)
		{
			Top1.lc = "view";
			Binding();
		}
	}

	/// <summary>
	/// 绑定数据
	/// </summary>
	private void Binding()
	{
		// Any row found is shown read-only; this page makes no applicant or department check.
		string sql = "SELECT * FROM SMeeting WHERE ID=" + id;
		DataTable dt = Func.GetDataTable(sql);
		if (dt.Rows.Count > 0)
		{
			BaseTool bt = new BaseTool();
			// Name, place and duration are HTML-encoded. UName, STime and Remark are written as
			// stored. Involved IDs are turned into names by BaseTool.GetUserNameArr.
			lbName.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Name"].ToString());
			lbUName.Text = dt.Rows[0]["UName"].ToString();
			lbSTime.Text = dt.Rows[0]["STime"].ToString();
			lbPlace.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Place"].ToString());
			lbTimeL.Text = HttpUtility.HtmlEncode(dt.Rows[0]["TimeL"].ToString());
			lbInvolved.Text = bt.GetUserNameArr(dt.Rows[0]["Involved"].ToString());
			ltRemark.Text = dt.Rows[0]["Remark"].ToString(); 
			BangFileName(dt.Rows[0]["Attachment"].ToString());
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
			string[] arr = attachment.Split(',');
			if (arr.Length > 0)
			{
				// The attachment panel is shown for any non-empty list, even if every entry turns
				// out empty.
				div_Attachment.Visible = true;
				for (int i = 0; i < arr.Length; i++)
				{
					if (arr[i] != "")
						lbAttachment.Text += "<a href=\"" + HttpUtility.HtmlAttributeEncode(arr[i].Split('~')[0]) + "\">" + HttpUtility.HtmlEncode(arr[i].Split('~')[1]) + "</a>";
				}
			}
		}
	}
	#endregion
}
