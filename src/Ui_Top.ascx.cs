/*
 * Shows the text given through lc in a label on the first request.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>
/// Ui_Top 的摘要说明
/// </summary>
public class Ui_Top : System.Web.UI.UserControl
{
    protected Label lblocation;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        { 
            // This runs only on the first load, so lc must be set before Page_Load. A value set
            // later does not reach the label.
            this.lblocation.Text = this.localDesc;
        }
    }

    private string localDesc = "";
    
    public string lc
    {
        get
        {
            return localDesc;
        }
        set
        {
            localDesc = value;
        }
    }
}
