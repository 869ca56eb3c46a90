using System;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_ChooseDatetime 的摘要说明
/// </summary>
public class Ui_ChooseDatetime : System.Web.UI.UserControl
{
    protected TextBox tbDate;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 日期选择控件的属性
    /// </summary>
    public string DateDetail
    {
        get
        {
            // Blank text reads as an empty string; other text is reparsed into the yyyy-MM-dd
            // HH:mm form.
            if (!string.IsNullOrEmpty(this.tbDate.Text.Trim()))
                return Convert.ToDateTime(this.tbDate.Text.Trim()).ToString("yyyy-MM-dd HH:mm");
            else
                return "";
        }
        set
        {
            // An unparseable value leaves the current text unchanged.
            try
            {
                this.tbDate.Text = Convert.ToDateTime(value).ToString("yyyy-MM-dd HH:mm");
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
