using System.Net;
using System.Text.RegularExpressions;

public class StartTests
{
    static string Tag() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public async Task StartPageListsOwnItemsLinkedToViewsAndPopCloseIsRemembered()
    {
        var tag = Tag();
        Assert.Equal("1", await (await Site.Login()).Ajax("Setting_UserAdd", "Save", "u" + tag, "pw", "首页", "0", "1", "1", "", "", ""));
        var s = await Site.Login("u" + tag, "pw");
        Assert.Equal("1", await s.Ajax("Schedule_ScheduleAdd", "Save", "日程" + tag, DateTime.Now.ToString("yyyy-MM-dd HH:mm"), "1"));
        Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "新闻" + tag, "x", "", "1"));
        var p = await s.Get("Platform/FirstShow.aspx");
        Assert.Contains("id=\"Common_Pop\" style=\"visibility:visible;\"", p.Html);
        Assert.Contains("<br />日程" + tag + "（", p.Html);
        Assert.Contains("id=\"div_OSout\"", p.Html);
        var view = Regex.Match(p.Html, "href=\"\\.\\./(News/NewsView\\.aspx\\?id=[0-9A-F]+)\">新闻" + tag).Groups[1].Value;
        Assert.Contains("新闻" + tag, (await s.Get(view)).Html);
        view = Regex.Match(p.Html, "href=\"\\.\\./(Schedule/ScheduleView\\.aspx\\?id=[0-9A-F]+)\">日程" + tag).Groups[1].Value;
        Assert.Contains("日程" + tag, (await s.Get(view)).Html);
        // 关闭时勾选“今日不再提示”：当天不再弹出
        await s.Ajax("Platform_FirstShow", "ShowPop", true);
        p = await s.Get("Platform/FirstShow.aspx");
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
        Assert.DoesNotContain("div_OSout", p.Html);
    }

    [Fact]
    public async Task SearchListsTenAPageWithTypeAndPagerAndZeroForNoMatch()
    {
        var s = await Site.Login();
        var tag = Tag();
        for (int i = 0; i < 11; i++)
            Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "找" + tag + i, "x", "", "0"));
        var p = await s.Get("Search/DoSearch.aspx?key=" + await s.Ajax("Tool", "GetKey", "找" + tag));
        Assert.Contains("<span id=\"lbcount\">11</span>", p.Html);
        Assert.Equal(10, Regex.Matches(p.Html, "\\[通知公告\\] <span[^>]*><a href=[^>]*>找" + tag).Count);
        var next = Regex.Match(p.Html, "id=\"lbn_Next\"[^>]*href=\"([^\"]+)\"").Groups[1].Value;
        p = await s.Get(WebUtility.HtmlDecode(next));
        Assert.Single(Regex.Matches(p.Html, "\\[通知公告\\]"));
        Assert.Contains("第 2 / 2 页", p.Html);
        p = await s.Get("Search/DoSearch.aspx?key=" + await s.Ajax("Tool", "GetKey", "无" + tag));
        Assert.Contains("<span id=\"lbcount\">0</span>", p.Html);
        // 结果链接打开本程序的新闻与工作流程查看页
        Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "1", "查" + tag + "闻", "x", "", "0"));
        Assert.Equal("1", await s.Ajax("Workflow_WorkflowAdd", "Save", "0", "查" + tag + "流", "", "", false, "0"));
        p = await s.Get("Search/DoSearch.aspx?key=" + await s.Ajax("Tool", "GetKey", "查" + tag));
        foreach (var (type, title) in new[] { ("通知公告", "查" + tag + "闻"), ("公文签报", "查" + tag + "流") })
        {
            var link = Regex.Match(p.Html, "\\[" + type + "\\] <span[^>]*><a href=\\.\\./([^ ]+) [^>]*>" + title).Groups[1].Value;
            Assert.Contains(title, (await s.Get(link)).Html);
        }
    }
}
