/*
 * Fills a company drop-down list from sys_CompanyInfo on the first request and exposes the chosen
 * company as an integer. The PName filter must be set before Page_Load runs, because it is only
 * read while the list is being built.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_ChooseCS 的摘要说明
/// </summary>
public class Ui_ChooseCS : System.Web.UI.UserControl
{
    protected DropDownList ddlCS;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // PName is appended word for word after "state=1 ", so it must be empty, null or a
            // further SQL condition such as an "and ..." clause. A null value adds nothing.
            string strSql = "select CompanyID,CompanyName from sys_CompanyInfo where state=1 " + PName + "";
            System.Data.DataTable dt = MyDll.Func.GetDataTable(strSql);
            if (dt.Rows.Count > 0)
            {
                this.ddlCS.DataSource = dt;

                try
                {
                    this.ddlCS.DataBind();
                }
                catch (Exception ex)
                {
                    // A binding failure is caught and discarded, so the "无单位" entry below is still
                    // inserted.
                    ex.ToString();
                }
            }
            // The "无单位" entry is inserted after binding so it is always first, even when no
            // company rows came back. Its value "0" matches what CSID returns on failure.
            this.ddlCS.Items.Insert(0, new ListItem("无单位", "0"));
        }
    }
    private string fPName;
    public string PName
    {
        get
        {
            return fPName;
        }
        set
        {
            fPName = value;
        }
    }
    /// <summary>
    /// 公司选择控件的属性
    /// </summary>
    public int CSID
    {
        get
        {
            int number;
            try
            {
                // A null SelectedItem or a non-numeric value throws here, and the catch turns it
                // into 0.
                number = Convert.ToInt32(ddlCS.SelectedItem.Value);
            }
            catch
            {
                number = 0;
            }
            return number;
        }
        set
        {
            // The old selection is cleared first. If the new value is not in the list, the
            // exception is swallowed and the list shows its first entry.
            ddlCS.SelectedIndex = -1;
            try
            {
                ddlCS.SelectedValue = value.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }

    public bool ddlState
    {
        set 
        {
            this.ddlCS.Enabled = value;
        }
    }
}
