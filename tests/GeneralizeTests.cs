/*
 * Tests the summary pages end to end. Summaries are added in category 5 through the GeneralizeAdd
 * Save ajax call and found on the list by their text, then searched, paged, deleted, edited,
 * commented on and viewed. NewUser and NewDept are internal, so other test classes can call them;
 * each creates a fresh user or department through the settings ajax calls and reads its id back
 * from the user-list reply or the department page. Other people's summaries are searched through
 * rbl_whose "ones" together with the ChooseDU1 user or department fields.
 */
using System.Text.RegularExpressions;

public class GeneralizeTests
{
    const string List = "Generalize/GeneralizeList.aspx";

    /// <summary>
    /// Ten hex characters of a new GUID keep texts, user names and department names distinct.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..10];

    // 新增一条总结（类别 5 日常工作），返回列表页与其加密 id
    static async Task<(Page list, string id)> Add(Site s, string text)
    {
        Assert.Contains("ChooseCS1$ddlCS", (await s.Get("Generalize/GeneralizeAdd.aspx")).Html);
        // The share text carries an apostrophe, which the view test reads back unchanged.
        Assert.Equal("1", await s.Ajax("Generalize_GeneralizeAdd", "Save", "5", text, "分享'" + text, "问题", "办法", "计划"));
        var list = await s.Get(List);
        // Singleline lets .*? cross line breaks from the text cell to the first view link after
        // it.
        var id = Regex.Match(list.Html, "<td>" + text + "</td>.*?GeneralizeView\\.aspx\\?id=(\\w+)", RegexOptions.Singleline).Groups[1].Value;
        return (list, id);
    }

    // 一个没有权限码的新用户（默认部门 1），返回其会话与 id
    internal static async Task<(Site s, string uid)> NewUser(Site admin, string dept = "1")
    {
        var name = "g" + U();
        Assert.Equal("1", await admin.Ajax("Setting_UserAdd", "Save", name, "pw", name, "0", dept, "2", "", "", ""));
        var users = await admin.Ajax("Ui_ChooseDU", "GetUserList", int.Parse(dept));
        // Matches UserID directly before U_ZName in the JSON, so this depends on that field order.
        var uid = Regex.Match(users, "\"UserID\":(\\d+),\"U_ZName\":\"" + name + "\"").Groups[1].Value;
        return (await Site.Login(name, "pw"), uid);
    }

    // 新部门（上级 parent），返回其 id
    internal static async Task<string> NewDept(Site admin, string parent)
    {
        var name = "d" + U();
        Assert.Equal("1", await admin.Ajax("Setting_Department", "Add", parent, name));
        // The department's id is read from its ShowPage('Edit', ...) call on the department page,
        // matched by the new name.
        return Regex.Match((await admin.Get("Setting/Department.aspx")).Html, @"ShowPage\('Edit','(\d+)','" + name + @"'\)").Groups[1].Value;
    }

    [Fact]
    public async Task AddStoresForTheUser()
    {
        var s = await Site.Login();
        var text = "内容" + U();
        var (list, id) = await Add(s, text);
        Assert.Matches("<td>日常工作</td><td>" + text + "</td><td>管理员</td>", list.Html);
        Assert.NotEqual("", id);
    }

    [Fact]
    public async Task ListShowsOwnFiltersOthersPagesAndDeletes()
    {
        var admin = await Site.Login();
        var (b, uid) = await NewUser(admin);
        var text = "他人" + U();
        var (own, _) = await Add(b, text);
        Assert.Contains(text, own.Html);
        Assert.DoesNotContain("rbl_whose", own.Html);                       // 无 10/20 权限码不能查看下属
        var p = await admin.Get(List);
        Assert.DoesNotContain(text, p.Html);                                // 默认只看自己的
        Assert.Contains("每页 <span id=\"lbNumpp\">10</span>", p.Html);     // 每页行数取自 cookie
        var ones = new Dictionary<string, string> { ["rbl_whose"] = "ones", ["ChooseDU1$uvalue"] = uid };
        Assert.Contains(text, (await admin.PostBackImage(p, "btnSearch", ones)).Html);
        // Category 6 hides the category-5 summary. With category 5 and an end date of tomorrow it
        // shows; setting the start date to tomorrow as well hides it, since it was written today.
        ones["ChooseCS1$ddlCS"] = "6";
        Assert.DoesNotContain(text, (await admin.PostBackImage(p, "btnSearch", ones)).Html);
        ones["ChooseCS1$ddlCS"] = "5";
        ones["ChooseDate2$tbDate"] = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
        Assert.Contains(text, (await admin.PostBackImage(p, "btnSearch", ones)).Html);
        ones["ChooseDate1$tbDate"] = ones["ChooseDate2$tbDate"];
        Assert.DoesNotContain(text, (await admin.PostBackImage(p, "btnSearch", ones)).Html);
        // 只选部门：该部门及其下级部门人员的总结，不含其他部门的
        var d = await NewDept(admin, "1");
        var parts = new List<string>();
        // The three departments are d, a child of d and a sibling under 1, each with one new
        // user's summary. Filtering by d counts 2 on one page and leaves out the sibling's
        // summary.
        foreach (var dept in new[] { d, await NewDept(admin, d), await NewDept(admin, "1") })
        {
            parts.Add("部门" + U());
            await Add((await NewUser(admin, dept)).s, parts[^1]);
        }
        var html = (await admin.PostBackImage(await admin.Get(List), "btnSearch", new() { ["rbl_whose"] = "ones", ["ChooseDU1$ddlDept"] = d })).Html;
        Assert.Contains(parts[0], html);
        Assert.Contains(parts[1], html);
        Assert.DoesNotContain(parts[2], html);
        Assert.Contains("共 <span id=\"lbTotalCount\">2</span> 条", html);
        Assert.Contains("<span id=\"lbTotalPage\">1</span>", html);
        // The delete button's postback target is taken from the row holding the text, with its
        // quotes HTML-encoded as &#39;.
        var target = Regex.Match(own.Html, text + "</td>.*?__doPostBack\\(&#39;([^&]+btnDel)&#39;", RegexOptions.Singleline).Groups[1].Value;
        Assert.DoesNotContain(text, (await b.PostBack(own, target)).Html);
    }

    [Fact]
    public async Task EditSavesCommentsAndShowsReadOnly()
    {
        var admin = await Site.Login();
        var text = "编辑" + U();
        var (list, id) = await Add(admin, text);
        Assert.Contains("GeneralizeEdit.aspx?id=" + id, list.Html);
        var p = await admin.Get("Generalize/GeneralizeEdit.aspx?id=" + id);
        Assert.Equal(text, p.Fields["tbSubstance"]);
        Assert.Equal("5", p.Fields["ChooseCS1$ddlCS"]);
        Assert.Equal("1", await admin.Ajax("Generalize_GeneralizeEdit", "Save", id, "6", text + "改'", "s", "p", "so", "pl"));
        p = await admin.Get("Generalize/GeneralizeEdit.aspx?where=view&id=" + id);
        Assert.Equal(text + "改'", p.Fields["tbSubstance"]);
        Assert.Equal("6", p.Fields["ChooseCS1$ddlCS"]);
        Assert.DoesNotContain("btnSave", p.Html);
        // For the author, where=m redirects to /Platform/FirstShow.aspx.
        Assert.EndsWith("/Platform/FirstShow.aspx", (await admin.Get("Generalize/GeneralizeEdit.aspx?where=m&id=" + id)).Url);
        var (b, _) = await NewUser(admin);
        p = await b.Get("Generalize/GeneralizeEdit.aspx?where=m&id=" + id);
        // Another user with where=m sees the content read-only but may fill in comments.
        Assert.Matches("readonly=\"ReadOnly\" name=\"tbSubstance\"", p.Html);
        Assert.DoesNotMatch("readonly=\"ReadOnly\" name=\"tbComments\"", p.Html);
        Assert.Contains("访问记录", p.Html);
        Assert.Equal("1", await b.Ajax("Generalize_GeneralizeEdit", "Comment", id, "批'注"));
        // That user's comment is saved (1) while their Save returns 0; the admin's reread shows
        // the comment with the content unchanged.
        Assert.Equal("0", await b.Ajax("Generalize_GeneralizeEdit", "Save", id, "6", "他改", "s", "p", "so", "pl"));
        p = await admin.Get("Generalize/GeneralizeEdit.aspx?id=" + id);
        Assert.Equal("批'注", p.Fields["tbComments"]);
        Assert.Equal(text + "改'", p.Fields["tbSubstance"]);
    }

    [Fact]
    public async Task ViewShowsAllFieldsWithNames()
    {
        var admin = await Site.Login();
        var text = "查看" + U();
        var (_, id) = await Add(admin, text);
        await admin.Ajax("Generalize_GeneralizeEdit", "Comment", id, "好");
        var p = await admin.Get("Generalize/GeneralizeView.aspx?id=" + id);
        Assert.Contains("<span id=\"lbTName\">日常工作</span>", p.Html);
        Assert.Contains("<span id=\"lbUName\">管理员</span>", p.Html);
        // Only the start of the label is matched, which is today's date.
        Assert.Contains("<span id=\"lbRTime\">" + DateTime.Today.ToString("yyyy-MM-dd"), p.Html);
        Assert.Equal(text, p.Fields["tbSubstance"]);
        Assert.Equal("分享'" + text, p.Fields["tbShare"]);
        Assert.Equal("计划", p.Fields["tbPlans"]);
        Assert.Equal("好", p.Fields["tbComments"]);
    }
}
