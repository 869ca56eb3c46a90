/*
 * Shows one OA_Downtown_Body record read-only. The encrypted "id" query-string value is decrypted
 * on every request, and on first load the record's click count is raised before its fields and
 * attachment links are rendered. No permission check appears in this page.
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

public partial class Downtown_DowntownView : BasePage
{
    /// <summary>
    /// Holds the decrypted ID, placed directly into both SQL statements.
    /// </summary>
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Downtown_DowntownView));

        id = BaseBN.Decrypt(Request.QueryString["id"]);

        if (!IsPostBack)
        {
            Top1.lc = "公众交流 - 查看";
            DataBind1();
        }
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void DataBind1()
    {
        //增加点击率
        string sql = "update OA_Downtown_Body set ClickNum=ClickNum+1,RTime=RTime where ID=" + id;
        // RTime is assigned to itself, so this update leaves the stored time as it was; running it
        // before the select makes the shown ClickNum include this view.
        Func.RunSql(sql);

        //查询数据
        sql = "select * from View_OA_Downtown where ID=" + id;
        DataTable dt = Func.GetDataTable(sql);

        if (dt.Rows.Count > 0)
        {
            lbName.Text = dt.Rows[0]["Name"].ToString();
            lbTName.Text = dt.Rows[0]["TName"].ToString();
            lbClickRate.Text = dt.Rows[0]["ClickNum"].ToString();
            lbUName.Text = dt.Rows[0]["UName"].ToString();
            lbRTime.Text = dt.Rows[0]["RTime"].ToString();
            // Remark goes into a Literal, so its stored markup is output as is.
            ltRemark.Text = dt.Rows[0]["Remark"].ToString();

            ShowWire(dt.Rows[0]["Attachment"].ToString());
        }
    }


    /// <summary>
    /// 创建附件链接
    /// </summary>
    /// <param name="s"></param>
    private void ShowWire(string s)
    {
        // Each "path~name" entry becomes a link with href from the part before '~' and text from
        // the part after; div_Attachment turns visible for any non-empty string, even when every
        // entry is empty.
        if (s != "")
        {
            String[] sList = s.Split(',');
            if (sList.Length > 0)
            {
                div_Attachment.Visible = true;
                for (int i = 0; i < sList.Length; i++)
                {
                    if (sList[i] != "")
                    {
                        lbAttachment.Text = lbAttachment.Text + "<div class=\"div_attachment\"><img src=\"/Img/Link.png\" align=\"absmiddle\" />            <a target=\"_blank\" href=\"" + sList[i].Split('~')[0] + "\">" + sList[i].Split('~')[1] + "</a></div>";
                    }

                }
            }
        }
    }  
}
