/*
 * Backs a page with an empty load handler, so everything it shows comes from its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Refuse : System.Web.UI.Page
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
