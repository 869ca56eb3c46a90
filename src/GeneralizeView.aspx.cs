/*
 * Shows one DMP_PM_Generalize record read-only. Page_Load decrypts the id from the query string,
 * and on the first load only it sets Top1's lc and calls Reload, which fills the labels and text
 * boxes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using MyDll;
using AjaxPro;

public partial class Generalize_GeneralizeView :BasePage
{
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Generalize_GeneralizeView));
        // This runs on postbacks too, so id is set on every request.
        id = BaseBN.Decrypt(Request.QueryString["id"]);
        if (!IsPostBack)
        {
            Top1.lc = "PM_Generalize";
            Reload();
        }
    }
    private void Reload()
    {
        // The left join keeps the record even when no theme matches, and Uname is looked up in
        // DMP_Users after trimming leading spaces from both ids.
        string sql = "select b.tname,Uname=(select Uname from DMP_Users where ltrim(Uid)=ltrim(a.Uid)),* from DMP_PM_Generalize as a left join DMP_Themes as b on a.Tid=b.Tid where Pk_GID='" + (id ?? "").Replace("'", "''") + "'";
        DataTable table = Func.GetDataTable(sql);
        // When no row matches, the controls keep their markup values.
        if (table.Rows.Count > 0)
        {
            lbTName.Text = table.Rows[0]["tname"].ToString();
            tbSubstance.Text = table.Rows[0]["substance"].ToString();
            tbShare.Text = table.Rows[0]["share"].ToString();
            tbProblem.Text = table.Rows[0]["Problem"].ToString();
            tbSolution.Text = table.Rows[0]["solution"].ToString();
            tbPlans.Text = table.Rows[0]["Plans"].ToString();
            tbComments.Text = table.Rows[0]["Comments"].ToString();
           
            // Only the date part of RTime is shown, in yyyy-MM-dd form.
            lbRTime.Text = Convert.ToDateTime(table.Rows[0]["RTime"].ToString()).ToString("yyyy-MM-dd");
            lbUName.Text = table.Rows[0]["Uname"].ToString();
           
        }

    }
}
