/*
 * Shows one generalize record for editing, commenting or viewing, and saves changes through two
 * AjaxPro callbacks. Page_Load decrypts the record ID from the query string, fills the form from
 * that row, and uses the "where" parameter to decide which fields stay editable. Save writes the
 * main fields back only for the record's creator, while Comment writes the comment fields for
 * whoever is signed in. Every ID from the request passes through ToSqlNumber before it is joined
 * into SQL.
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

public partial class Generalize_GeneralizeEdit : BasePage
{
    /// <summary>
    /// Assigned only on the first request; on postbacks it keeps its default null.
    /// </summary>
    public string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration lets client script call the methods marked AjaxMethod below.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Generalize_GeneralizeEdit));
        if (!IsPostBack)
        {

            id = Request.QueryString[BaseTool.ID];
            string strSqlD = "select * from " + TableName.TB_Generalize + " where ID=" + ToSqlNumber(BaseBN.Decrypt(id));
            DataTable dtD = Func.GetDataTable(strSqlD);
            if (dtD.Rows.Count > 0)
            {
                // int.Parse throws when the CSID column is empty or not an integer.
                ChooseCS1.CSID =int.Parse(dtD.Rows[0]["CSID"].ToString());
                tbSubstance.Text = dtD.Rows[0]["Substance"].ToString();
                tbShare.Text = dtD.Rows[0]["Share"].ToString();
                tbProblem.Text = dtD.Rows[0]["Problem"].ToString();
                tbSolution.Text = dtD.Rows[0]["Solution"].ToString();
                tbPlans.Text = dtD.Rows[0]["Plans"].ToString();
                tbComments.Text = dtD.Rows[0]["Comments"].ToString();
                // With no "where" value, or a value other than "m" or "view", every field stays
                // editable and the save button stays visible.
                if (Request.QueryString["where"] != null && Request.QueryString["where"].ToString() != "")
                {
                   
                    if (Request.QueryString["where"].ToString() == "m")
                    {
                        // The creator is redirected away from this mode, so anyone else who opens
                        // it can only type in the comments box.
                        if (dtD.Rows[0]["CreateUser"].ToString() == BaseBN.Decrypt(Request.Cookies[BaseTool.CK_User].Value))
                        {
                            Response.Redirect(BaseTool.TAG_Main);
                        }
                        else
                        {
                            Common_ActTitle.InnerText = "访问记录";
                            tbComments.ReadOnly = false;
                            ChooseCS1.ddlState = false;
                            tbSubstance.ReadOnly = true;
                            tbShare.ReadOnly = true;
                            tbProblem.ReadOnly = true;
                            tbSolution.ReadOnly = true;
                            tbPlans.ReadOnly = true;
                        }
                    }
                    else if (Request.QueryString["where"].ToString() == "view")
                    {
                        Common_ActTitle.InnerText = "查看记录";
                        ChooseCS1.ddlState = false;
                        tbSubstance.ReadOnly = true;
                        tbShare.ReadOnly = true;
                        tbProblem.ReadOnly = true;
                        tbSolution.ReadOnly = true;
                        tbPlans.ReadOnly = true;
                        tbComments.ReadOnly = true;
                        btnSave.Visible = false;
                    }
                }

            }
        }
    }
    [AjaxPro.AjaxMethod]
    public string Save(string id, string tid,string substance, string share, string problem, string solution, string plans)
    {
        string strText = "";
        // Because of the CreateUser condition, no row changes unless the signed-in user created
        // the record.
        string strSql = "update " + TableName.TB_Generalize + " set CSID=" + ToSqlNumber(tid) + ",Substance='" + BaseBN.Format(substance) + "',Share='" + BaseBN.Format(share) + "',Problem='" + BaseBN.Format(problem) + "',Solution='" + BaseBN.Format(solution) + "',Plans='" + BaseBN.Format(plans) + "' where ID=" + ToSqlNumber(BaseBN.Decrypt(id)) + " and CreateUser=" + ToSqlNumber(BaseBN.Decrypt(HttpContext.Current.Request.Cookies[BaseTool.CK_User]?.Value));

        int good = Func.RunSql(strSql);

        // Callers get the affected row count as text, so "0" means nothing was saved.
        strText = good.ToString();

        return strText;
    }
    [AjaxPro.AjaxMethod]
    public string Comment(string id, string comments)
    {
        string strText = "";
        // There is no creator condition here, so any signed-in user's comment replaces the
        // previous one and records that user and the server time.
        string strSql = "update " + TableName.TB_Generalize + " set Comments='" + BaseBN.Format(comments) + "',CommentUser=" + ToSqlNumber(BaseBN.Decrypt(System.Web.HttpContext.Current.Request.Cookies[BaseTool.CK_User].Value)) + ",commentTime=getdate()" + " where ID=" + ToSqlNumber(BaseBN.Decrypt(id));

        int good = Func.RunSql(strSql);

        strText = good.ToString();

        return strText;
    }

    /// <summary>
    /// Normalizes numeric text for SQL: "0042" becomes "42", while null, "abc" or a number beyond
    /// the long range becomes "0".
    /// </summary>
    private static string ToSqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "0";
    }

}
