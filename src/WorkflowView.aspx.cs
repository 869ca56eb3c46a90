/*
 * Displays one workflow record read-only, with its attachments and review entries. Page_Load
 * decrypts the ID on every request. On the first request, ShowInfo fills the labels, ShowFile
 * builds the attachment links, and LoadOrderSize binds the reviews joined with each reviewer's
 * icon and name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MyDll;
using AjaxPro;

public partial class Workflow_WorkflowView : BasePage
{
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Workflow_WorkflowView));
        // Because this is set outside the IsPostBack check, it also holds on postbacks.
        id = BaseBN.Decrypt(Request.QueryString[BaseTool.ID]);
        if (!IsPostBack)
        {
            Top1.lc = "p_3";
            ShowInfo();

        }
    }
    private void ShowInfo()
    {
        string strSqlD = "select * from " + TableName.TB_Workflow + " where ID=" + ToSqlNumber(id);
        DataTable dtD = Func.GetDataTable(strSqlD);
        if (dtD.Rows.Count > 0)
        {
            lbName.Text = dtD.Rows[0]["Name"].ToString();
            lbTName.Text = dtD.Rows[0]["TName"].ToString();
            lbUName.Text = dtD.Rows[0]["UName"].ToString();
            lbRTime.Text = dtD.Rows[0]["CreateTime"].ToString();
            // Remark HTML passes through HtmlSanitizer before it reaches the literal.
            ltRemark.Text =new Ganss.Xss.HtmlSanitizer().Sanitize(dtD.Rows[0]["Remark"].ToString());
            ShowFile(dtD.Rows[0]["Attachment"].ToString());
            if (dtD.Rows[0]["Rstate"].ToString() == "1")
            {
                imgRstate.ImageUrl = BaseTool.TAG_ImageRest;
            }
            // Reviews load only when the workflow row exists.
            LoadOrderSize();
        }
    }
    private void ShowFile( string files)
    {
        if (files != "")
        {
            // Attachments are stored as comma-separated "url~name" pairs, so
            // "a.pdf~Plan,b.doc~Notes" yields two links. Empty entries are skipped, and an entry
            // without '~' makes the [1] index throw.
            string[] list = files.Split(',');
            if (list.Length > 0)
            {
                div_Attachment.Visible = true;
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i] != "")
                    {
                        lbAttachment.Text = lbAttachment.Text + "<div class=\"attach-div\"><a href=\"" + list[i].Split('~')[0] + "\">" + list[i].Split('~')[1] + "</a></div>";
                    }
                }
            }
        }
    }
    private void LoadOrderSize()
    {
        string strSql = "select a.*,b.HeadIco,c.Name as UserName from " + TableName.TB_WorkReview + " a left join "
                    + TableName.TB_Users + " b on a.UserID=b.ID left join " + TableName.TB_User_Details + " c on b.ID=c.ID where a.WID=" + ToSqlNumber(id);


        DataTable dt = Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {

            // The review section stays hidden when the workflow has no review rows.
            divReview.Visible = true;
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
           
        }
    }

    /// <summary>
    /// Turns "15" into "15" and any null or non-numeric ID into "0".
    /// </summary>
    private static string ToSqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "0";
    }
}
