/*
 * Builds a user's start page. On the first request it decides whether the OSout section is visible
 * and may fill a popup with today's unfinished schedule items. It then binds eight repeaters, each
 * from its own query. Several of those queries embed the current user's ID, decrypted from a
 * cookie, and one also embeds the department position ID. LoadPop reads the popup cookie, and
 * ShowPop writes it with a one-day expiry, so a choice made through ShowPop affects later page
 * loads.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MyDll;

public class Platform_FirstShow : BasePage
{
    protected Repeater Repeater1;
    protected Repeater Repeater2;
    protected HyperLink hlReview;
    protected Repeater Repeater3;
    protected Repeater Repeater4;
    protected Repeater Repeater5;
    protected HtmlGenericControl div_OSout;
    protected Repeater Repeater6;
    protected Repeater Repeater7;
    protected Repeater Repeater8;
    protected HtmlGenericControl Common_Pop_Center_C_T;
    protected CheckBox cbPopShow;
    protected HtmlGenericControl Common_Pop;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Platform_FirstShow));
		
        if (!IsPostBack)
        {
            Page_first();
        }
    }

    private void Page_first()
    {
		// The section shows only when the user's purview list contains the OSout platform name.
		div_OSout.Visible = MyPurview.Contains(PubConst.Platform_Name_OSout);

        LoadPop();
        
        BindSchedule();
        BindMeeting();
        BindNews();
        BindDowntown();
        BindBook();
        BindOSout();
        worklog();
        xingzhengshenpi();
    }
	
	/// <summary>
    /// 加载弹窗提示信息;
    /// </summary>
    private void LoadPop()
    {
		// The popup is built only when the cookie decrypts to PopShow; ShowPop writes this cookie,
		// and a missing cookie makes this line throw.
		if (BaseBN.Decrypt(Request.Cookies[ConstV.PopCookie].Value) == ConstV.PopShow)
		{
			PopNotify();
		}
    }
	
    private void PopNotify()
    {
        string showText = "";

        //获取此账号的信息;
        string item = ConstV.PopSchedule_sql + BaseBN.Decrypt(Request.Cookies[ConstV.UserID].Value) + ConstV.PopUnfinished_sql;

        //更改日期为今天日期;
        item = item + ConstV.Date + "'" + DateTime.Now.ToString("yyyy-MM-dd") + "'" + ConstV.End;

        // The query combines the user ID with today's date, written as a quoted 'yyyy-MM-dd'
        // literal.
        DataTable dt = Func.GetDataTable(item);
        if (dt.Rows.Count > 0)
        {
            showText = showText + ConstV.PopNotify1 + dt.Rows.Count.ToString() + ConstV.PopNotify2;

            // At most three rows are listed: with 5 rows, the text reports 5 but details only the
            // first 3.
            int num = dt.Rows.Count > 3 ? 3 : dt.Rows.Count;
            for (int i = 0; i < num; i++)
            {
                showText = showText + ConstV.PopNotify3 + dt.Rows[i][ConstV.Field_DySpaceName].ToString() + ConstV.PopNotify4 + dt.Rows[i][ConstV.Field_Complete].ToString() + ConstV.PopNotify5;
            }
        }
        // With no rows the text stays empty, so the visibility style is never added and the popup
        // keeps its markup default.
        Common_Pop_Center_C_T.InnerHtml = showText;
        if (showText != "")
        {
            Common_Pop.Style.Add(ConstV.Visibility, ConstV.Show);
        }
    }

    private void BindSchedule()
	{
		string sql = ConstV.Schedule_sql1 + BaseBN.Decrypt(Request.Cookies.Get(ConstV.UserID).Value) + ConstV.Schedule_sql2;
		DataTable dt = Func.GetDataTable(sql);

		Repeater1.DataSource = dt;
		Repeater1.DataBind();
	}
	private void BindMeeting()
	{
		string sql = ConstV.Meeting_sql1 + BaseBN.Decrypt(Request.Cookies.Get(ConstV.UserID).Value) + ConstV.Meeting_sql2;
		DataTable dt = Func.GetDataTable(sql);

		Repeater2.DataSource = dt;
		Repeater2.DataBind();

		// The review link is only ever switched on here, never off, so with no meetings it keeps
		// its markup default.
		if (dt.Rows.Count > 0)
		{
		    hlReview.Visible = true;
		}
	}
	/// <summary>
	/// The news, downtown, book and OSout lists use fixed queries without any user ID, so every
	/// user sees the same rows.
	/// </summary>
	private void BindNews()
	{
		string sql = ConstV.News_sql;
		DataTable dt = Func.GetDataTable(sql);

		Repeater3.DataSource = dt;
		Repeater3.DataBind();
	}
	private void BindDowntown()
	{
		string sql = ConstV.Downtown_sql;
		DataTable dt = Func.GetDataTable(sql);

		Repeater4.DataSource = dt;
		Repeater4.DataBind();
	}
	private void BindBook()
	{
		string sql = ConstV.Book_sql;
		DataTable dt = Func.GetDataTable(sql);

		Repeater5.DataSource = dt;
		Repeater5.DataBind();
	}
	private void BindOSout()
	{
		string sql = ConstV.OSout_sql;
		DataTable dt = Func.GetDataTable(sql);

		Repeater6.DataSource = dt;
		Repeater6.DataBind();
	}
	private void worklog()
	{
		string sql = ConstV.WORKLOG_SQL1 + BaseBN.Decrypt(Request.Cookies.Get(ConstV.UserID).Value) + ConstV.WORKLOG_SQL2;
		DataTable dt = Func.GetDataTable(sql);

		Repeater7.DataSource = dt;
		Repeater7.DataBind();
	}
	/// <summary>
	/// 加载行政审批;
	/// </summary>
	private void xingzhengshenpi()
	{
		string sql = ConstV.CLInfo_initSQL1;

		// The query needs both the department position cookie and the user ID cookie, placed
		// between its three fragments in this order.
		sql = sql + BaseBN.Decrypt(Request.Cookies.Get(ConstV.departPositionID).Value);
		sql = sql + ConstV.CLInfo_initSQL2;
		sql = sql + BaseBN.Decrypt(Request.Cookies.Get(ConstV.UserID).Value);
		sql = sql + ConstV.CLInfo_initSQL3;
		DataTable dt = Func.GetDataTable(sql);

		Repeater8.DataSource = dt;
		Repeater8.DataBind();
	}

	/// <summary>
    /// 生成入口ID;
    /// </summary>
    public string CG(string id)
    {
        string str = "";
        // Any exception from encryption is swallowed, so a failed ID yields an empty string
        // instead of an error.
        try
        {
            str = BaseBN.Encrypt(id);
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
        return str;
    }

    [AjaxPro.AjaxMethod]
    public void ShowPop(bool choice)
    {
        string item = ConstV.PopShow;
        // Passing true stores PopClosed, which suppresses the popup on later loads; passing false
        // stores PopShow.
        if (choice)
        {
            item = ConstV.PopClosed;//手动关闭
        }
        HttpContext.Current.Response.Cookies[ConstV.PopCookie].Value = BaseBN.Encrypt(item);
        // The cookie expires one day after the call, after which the browser stops sending it.
        HttpContext.Current.Response.Cookies[ConstV.PopCookie].Expires = DateTime.Now.AddDays(1);
    }
}
