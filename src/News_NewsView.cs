/*
 * Shows a single news item whose id comes encrypted in the query string, and adds one to its click
 * count on each first load. It also exposes AjaxPro methods that client script calls to list and
 * add notes on that item.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;




using AjaxPro;
using MyDll;

public partial class News_NewsView : BasePage
{
    public string id;
    protected Ui_Top Top1;
    protected Label lbName;
    protected Label lbTName;
    protected Label lbClickRate;
    protected Label lbUName;
    protected Label lbRTime;
    protected Literal ltRemark;
    protected Label lbAttachment;
    protected HtmlGenericControl div_Attachment;
    protected CheckBox ckHide;
    protected TextBox tbReview;
    protected HtmlGenericControl div_Note;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(News_NewsView));

        // The id is decrypted on every request, including postbacks.
        id = BaseBN.Decrypt(Request.QueryString["id"]);

        if (!IsPostBack)
        {
            Top1.lc = LocalID;

            ShowList();
        }
    }
    private void ShowList()
    {
        int newsId = System.Convert.ToInt32(id);

        // The count is incremented before the select, so the number shown includes this view.
        string sql = "Update LgFBaseNews Set ClickRate=ClickRate+1 Where id=" + newsId.ToString();
        Func.RunSql(sql);

        string strsql = @"SELECT * FROM [LgFBaseNews] WHERE [ID]=" + newsId.ToString();
        DataTable tb = Func.GetDataTable(strsql);
        // When no row matches, the labels stay empty.
        if (tb.Rows.Count > 0)
        {
            this.lbName.Text = tb.Rows[0]["Name"].ToString();
            this.lbTName.Text = tb.Rows[0]["TName"].ToString();
            this.lbClickRate.Text = tb.Rows[0]["ClickRate"].ToString();
            this.lbUName.Text =  tb.Rows[0]["UName"].ToString();
            this.lbRTime.Text = tb.Rows[0]["RTime"].ToString();
            this.ltRemark.Text = tb.Rows[0]["Remark"].ToString();

            ShowAttachment(tb.Rows[0]["Attachment"].ToString());

            Page.RegisterStartupScript("　", @"　");
        
        }
    }


    private void ShowAttachment(string strPath)
    {
        if (strPath != "")
        {
            string[] strPathArrIn = strPath.Split(',');
            if (strPathArrIn.Length > 0)
            {
                div_Attachment.Visible = true;
                for (int i = 0; i < strPathArrIn.Length; i++)
                {
                    if (strPathArrIn[i] != "")
                    {
                        // Each entry is path~name and must contain '~', because the name is read
                        // from index 1. The link href is the path prefixed with "..", and links
                        // accumulate in the label through +=.
                        this.lbAttachment.Text += @"<div><img src='../images/view.gif' /> <a target=_blank href='.."
                               + strPathArrIn[i].Split('~')[0] + "'>" + strPathArrIn[i].Split('~')[1]
                               + @"</a></div>";
                    }
                }
            }
        }
    }

    //获得层一数据
    [AjaxMethod()]
    public DataTable GetNote(string id)
    {
        // Notes for the decrypted news id come back newest first, with the author's RealName from
        // a left join and an empty att column.
        string sql = "SELECT LgFBaseNote.*,w2.RealName,Null att FROM LgFBaseNote "
        + " LEFT JOIN LgFBaseUser w2 ON LgFBaseNote.RegUserID=w2.ID WHERE NID='"
        + (BaseBN.Decrypt(id) ?? "").Replace("'", "''") + "'"
        + "ORDER BY ID DESC";

        DataTable dt = MyDll.Func.GetDataTable(sql);
        return dt;
}
    //保存
    [AjaxMethod]
    public string DoNote(string nid, string review, string ifhide)
    {
        // The note's user id is read from a cookie and decrypted. Active is always stored as
        // 'True'.
        string sql = "INSERT LgFBaseNote(NID,Remark,RegUserID,IfHide,Active) VALUES ('"
            + (BaseBN.Decrypt(nid) ?? "").Replace("'", "''") + "'"
            + ",'" + BaseBN.Format(review) + "'"
            + ",'" + (BaseBN.Decrypt(HttpContext.Current.Request.Cookies[WebSite.CookiesFlag + "Zh1b"]?.Value) ?? "").Replace("'", "''") + "'"
            + ",'" + (ifhide ?? "").Replace("'", "''") + "'"
            + ",'" + "True" + "'"
            + ")";
        // Returns whatever Func.RunSql returns, converted to a string for the client script.
        return Func.RunSql(sql).ToString();
    }
}
