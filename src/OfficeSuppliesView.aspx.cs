/*
 * Shows one office supply item with its use history and its take-out requests, and lets users
 * holding the "procurement" right approve or reject pending requests. The decrypted id is read on
 * every load, but the pur flag and the bound data are set only on the first request. Approve and
 * reject arrive as Repeater2 commands. Each ends by reloading the page through a script, which
 * binds everything again from fresh data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using AjaxPro;

using MyDll;

public partial class OfficeSupplies_OfficeSuppliesView : BasePage
{
    public string id;
    public bool pur;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(OfficeSupplies_OfficeSuppliesView));

        id = BaseBN.Decrypt(Request.QueryString["id"]);
        if (!IsPostBack)
        {
            pur = MyPurview.Contains("procurement");
            div_In.Visible = pur;

            BindDetail();
            BindUseList();
            BindOutList();
        }
    }

    /// <summary>
    /// 详细
    /// </summary>
    private void BindDetail()
    {
        string SqlStr = "SELECT * FROM OfficeSupplies WHERE Id=" + ToSqlId(id);
        DataTable tb = Func.GetDataTable(SqlStr);
        if (tb.Rows.Count > 0)
        {
            lbName.Text = tb.Rows[0]["Name"].ToString();
            lbInventory.Text = tb.Rows[0]["Inventory"].ToString();
            ltRemark.Text = tb.Rows[0]["Remark"].ToString();
        }
    }

    /// <summary>
    /// 使用记录
    /// </summary>
    private void BindUseList()
    {
        string SqlStr = "SELECT * FROM OfficeSupplies_Use WHERE OId=" + ToSqlId(id);
        DataTable tb = Func.GetDataTable(SqlStr);
        Repeater1.DataSource = tb;
        Repeater1.DataBind();
    }

    /// <summary>
    /// 领用申请
    /// </summary>
    private void BindOutList()
    {
        string SqlStr = "SELECT * FROM OfficeSupplies_Out WHERE OId=" + ToSqlId(id);
        DataTable tb = Func.GetDataTable(SqlStr);
        Repeater2.DataSource = tb;
        Repeater2.DataBind();
    }

    protected void Repeater2_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        DataRowView dr = (DataRowView)e.Item.DataItem;

        // Header, footer and separator items carry no data row, so only Item and AlternatingItem
        // rows are checked.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            //操作权限
            if (pur)
            {
                // The approve and reject buttons are made visible only for procurement users on
                // rows still at '待审批'. For any other row, this method leaves the buttons
                // unchanged.
                if (dr["Approval"].ToString() == "待审批")
                {
                    ((ImageButton)e.Item.FindControl("btn1")).Visible = pur;
                    ((ImageButton)e.Item.FindControl("btn2")).Visible = pur;
                }
            }
        }
    }

    protected void Repeater2_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        //通过
        if (e.CommandName == "btn1")
        {
            // CommandArgument holds the request's Id; a value that isn't an integer becomes 0 and
            // matches no usual row.
            string SqlStr = "SELECT * FROM OfficeSupplies_Out WHERE Id=" + ToSqlId(e.CommandArgument.ToString());
            DataTable tb = Func.GetDataTable(SqlStr);
            if (tb.Rows.Count > 0)
            {
                //原物品的库存
                string SqlStr2 = "SELECT * FROM  OfficeSupplies WHERE Id=" + tb.Rows[0]["OId"].ToString();
                DataTable tb2 = Func.GetDataTable(SqlStr2);
                if (tb2.Rows.Count > 0)
                {
                    // Stock is compared with the requested amount. With Inventory 5, a Num of 6
                    // shows the alert and changes nothing, while a Num of 5 or less goes on to
                    // approval.
                    if (int.Parse(tb2.Rows[0]["Inventory"].ToString()) < int.Parse(tb.Rows[0]["Num"].ToString()))
                    {
                        Page.RegisterStartupScript("", "<script>alert('物品数量不足，申请失败！');</script>");
                    }
                    else
                    {
                        //仍待审批时才通过（只成功一次），再扣库存
                        string SqlStr1 = "Update OfficeSupplies_Out set Approval='通过' where Approval='待审批' and id=" + ToSqlId(e.CommandArgument.ToString());
                        // The update matches only a row that is still pending. A repeated click,
                        // or a request already handled, affects no row, so stock is deducted at
                        // most once per request. With Inventory 5 and Num 3, the item ends at 2.
                        if (Func.RunSql(SqlStr1) > 0)
                        {
                            string SqlStr3 = "Update OfficeSupplies set Inventory=Inventory-" + tb.Rows[0]["Num"].ToString() + " where id=" + tb.Rows[0]["OId"].ToString() + "";
                            Func.RunSql(SqlStr3);
                        }
                    }
                }
            }
        }

        //驳回
        if (e.CommandName == "btn2")
        {
            // Rejecting changes only a pending request and leaves the item's stock untouched.
            string SqlStr1 = "Update OfficeSupplies_Out set Approval='驳回' where Approval='待审批' and id=" + ToSqlId(e.CommandArgument.ToString());
            Func.RunSql(SqlStr1);
        }

        // Runs after either command and reloads the page with the original encrypted id,
        // URL-encoded, so both lists and the stock figure show the new state.
        Page.RegisterStartupScript("", "<script>window.location.href='OfficeSuppliesView.aspx?id=" + Server.UrlEncode(Request.QueryString["id"].ToString()) + "'</script>");
    }

    private static string ToSqlId(string value)
    {
        int n;
        return int.TryParse(value, out n) ? n.ToString() : "0";
    }
}
