using System;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_ChooseDate 的摘要说明
/// </summary>
public class Ui_ChooseDate : System.Web.UI.UserControl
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
            // Blank or unparseable text reads as an empty string; other text is reparsed and
            // returned in the current culture's short date form.
            DateTime date;
            if (DateTime.TryParse(this.tbDate.Text.Trim(), out date))
                return date.ToShortDateString();
            else
                return "";
        }
        set
        {
            // A value that cannot be parsed clears the box.
            try
            {
                this.tbDate.Text = Convert.ToDateTime(value).ToShortDateString();
            }
            catch (System.Exception ex)
            {
                this.tbDate.Text = "";
                ex.ToString();
            }
        }
    }
}
