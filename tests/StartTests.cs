/*
 * Tests the start page, its popup and the site search. A user is added through UserAdd's Save and
 * logged in. Schedule, news and workflow items are then created through their Save calls with a
 * tag in their titles. The pages are checked for those titles and for links that open each item's
 * view page. The search test also builds a department tree with users and a role holding the codes
 * given to SavePur, then checks which users' items the role's holder finds.
 */
using System.Net;
using System.Text.RegularExpressions;

public class StartTests
{
    static string Tag() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public async Task StartPageListsOwnItemsLinkedToViewsAndPopCloseIsRemembered()
    {
        var tag = Tag();
        // A role-1 user in department 1; the next test makes a role-2 user for comparison.
        Assert.Equal("1", await (await Site.Login()).Ajax("Setting_UserAdd", "Save", "u" + tag, "pw", "首页", "0", "1", "1", "", "", ""));
        var s = await Site.Login("u" + tag, "pw");
        // Scheduled at the current minute so that it shows in the popup.
        Assert.Equal("1", await s.Ajax("Schedule_ScheduleAdd", "Save", "日程" + tag, DateTime.Now.ToString("yyyy-MM-dd HH:mm"), "1"));
        Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "新闻" + tag, "x", "", "1"));
        var p = await s.Get("Platform/FirstShow.aspx");
        Assert.Contains("id=\"Common_Pop\" style=\"visibility:visible;\"", p.Html);
        Assert.Contains("<br />日程" + tag + "（", p.Html);
        Assert.Contains("id=\"div_OSout\"", p.Html);
        // Links are relative to Platform/, so ../ is left out to get a path from Root; ids are
        // uppercase hex.
        var view = Regex.Match(p.Html, "href=\"\\.\\./(News/NewsView\\.aspx\\?id=[0-9A-F]+)\">新闻" + tag).Groups[1].Value;
        Assert.Contains("新闻" + tag, (await s.Get(view)).Html);
        view = Regex.Match(p.Html, "href=\"\\.\\./(Schedule/ScheduleView\\.aspx\\?id=[0-9A-F]+)\">日程" + tag).Groups[1].Value;
        Assert.Contains("日程" + tag, (await s.Get(view)).Html);
        // 关闭时勾选“今日不再提示”：当天不再弹出
        await s.Ajax("Platform_FirstShow", "ShowPop", true);
        p = await s.Get("Platform/FirstShow.aspx");
        // After ShowPop(true) the popup is hidden and its schedule list is not written.
        Assert.Contains("id=\"Common_Pop\" style=\"visibility:hidden\"", p.Html);
        Assert.DoesNotContain("<br />日程" + tag + "（", p.Html);
    }

    [Fact]
    public async Task OfficeSupplyRequestsOnlyForPermissionHolder()
    {
        var admin = await Site.Login();
        var name = "u" + Tag();
        Assert.Equal("1", await admin.Ajax("Setting_UserAdd", "Save", name, "pw", "普通", "0", "1", "2", "", "", ""));
        var p = await (await Site.Login(name, "pw")).Get("Platform/FirstShow.aspx");
        Assert.Contains("我的日程", p.Html);
        // div_OSout, present for the role-1 user above, is missing for role 2.
        Assert.DoesNotContain("div_OSout", p.Html);
    }

    [Fact]
    public async Task SearchListsTenAPageWithTypeAndPagerAndZeroForNoMatch()
    {
        var s = await Site.Login();
        var tag = Tag();
        for (int i = 0; i < 11; i++)
            Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "找" + tag + i, "x", "", "0"));
        // GetKey turns the search text into the value the key query parameter carries.
        var p = await s.Get("Search/DoSearch.aspx?key=" + await s.Ajax("Tool", "GetKey", "找" + tag));
        Assert.Contains("<span id=\"lbcount\">11</span>", p.Html);
        // Ten of the eleven matches are on the first page.
        Assert.Equal(10, Regex.Matches(p.Html, "\\[通知公告\\] <span[^>]*><a href=[^>]*>找" + tag).Count);
        var next = Regex.Match(p.Html, "id=\"lbn_Next\"[^>]*href=\"([^\"]+)\"").Groups[1].Value;
        // The href is HTML-encoded in the attribute, so &amp; must be decoded before the page is
        // requested.
        p = await s.Get(WebUtility.HtmlDecode(next));
        Assert.Single(Regex.Matches(p.Html, "\\[通知公告\\]"));
        Assert.Contains("第 2 / 2 页", p.Html);
        p = await s.Get("Search/DoSearch.aspx?key=" + await s.Ajax("Tool", "GetKey", "无" + tag));
        Assert.Contains("<span id=\"lbcount\">0</span>", p.Html);
        // 结果链接打开本程序的新闻与工作流程查看页
        Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "查" + tag + "闻", "x", "", "0"));
        Assert.Equal("1", await s.Ajax("Workflow_WorkflowAdd", "Save", "0", "查" + tag + "流", "", "", false, "0"));
        Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "查" + tag + "R&D", "x", "", "0"));
        p = await s.Get("Search/DoSearch.aspx?key=" + await s.Ajax("Tool", "GetKey", "查" + tag));
        foreach (var (type, title) in new[] { ("通知公告", "查" + tag + "闻"), ("公文签报", "查" + tag + "流") })
        {
            // The result href is unquoted and ends at a space; its ../ prefix is dropped.
            var link = Regex.Match(p.Html, "\\[" + type + "\\] <span[^>]*><a href=\\.\\./([^ ]+) [^>]*>" + title).Groups[1].Value;
            Assert.Contains(title, (await s.Get(link)).Html);
        }
        // The ampersand in the title is encoded in the result link.
        Assert.Contains(">查" + tag + "R&amp;D</a>", p.Html);
        // 查阅下属：本部门及下级部门用户的公文签报、费用报销，他部门的不列
        var parent = await GeneralizeTests.NewDept(s, "1");
        var subDept = await GeneralizeTests.NewDept(s, parent);
        var (sub, _) = await GeneralizeTests.NewUser(s, subDept);
        var (other, _) = await GeneralizeTests.NewUser(s, await GeneralizeTests.NewDept(s, "1"));
        foreach (var tid in new[] { "0", "8" }) // 8：种子类别“费用报销”
        {
            Assert.Equal("1", await sub.Ajax("Workflow_WorkflowAdd", "Save", tid, "下" + tag + "属" + tid, "", "", false, "0"));
            Assert.Equal("1", await other.Ajax("Workflow_WorkflowAdd", "Save", tid, "下" + tag + "他" + tid, "", "", false, "0"));
        }
        Assert.Equal("1", await s.Ajax("Setting_Roles", "Add", "r" + tag));
        var role = Regex.Match((await s.Get("Setting/Roles.aspx")).Html, @"SwitchPur\('(\d+)'\)""><td[^>]*>r" + tag + "<").Groups[1].Value;
        // Codes are comma-separated, in the form SavePur takes.
        Assert.Equal("1", await s.Ajax("Setting_Roles", "SavePur", role, "公文签报|查阅下属,费用报销|查阅下属,20"));
        // The manager sits in the parent department, above subDept and apart from the other user's
        // department.
        Assert.Equal("1", await s.Ajax("Setting_UserAdd", "Save", "u" + tag, "pw", "u" + tag, "0", parent, role, "", "", ""));
        var boss = await Site.Login("u" + tag, "pw");
        p = await boss.Get("Search/DoSearch.aspx?key=" + await boss.Ajax("Tool", "GetKey", "下" + tag));
        Assert.Matches("\\[公文签报\\] <span[^>]*><a [^>]*>下" + tag + "属0", p.Html);
        Assert.Matches("\\[费用报销\\] <span[^>]*><a [^>]*>下" + tag + "属8", p.Html);
        Assert.DoesNotContain("下" + tag + "他", p.Html);
        // 下属部门的选择框（工作总结）：下级部门只列一次
        var du = Regex.Match((await boss.Get("Generalize/GeneralizeList.aspx")).Html, "id=\"ChooseDU1_ddlDept\".*?</select>", RegexOptions.Singleline).Value;
        // subDept must appear exactly once among the manager's department options.
        Assert.Single(Regex.Matches(du, "<option value=\"" + subDept + "\">"));
    }
}
