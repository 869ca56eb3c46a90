/*
 * Tests the schedule pages with a fresh user per test, so that user's own list holds only what the
 * test adds. NewUser creates the user through the default login, finds its UserID in the
 * Ui_ChooseDU user list and logs in as it; Add saves an item dated some days from today with a
 * grade code, and Id reads an item's encrypted id from its title link.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

public class ScheduleTests
{
    static string U() => Guid.NewGuid().ToString("N")[..8];
    static string Day(int d) => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");

    // a new user of department 1 with no schedule codes: its own list holds only what the test adds
    static async Task<(Site s, string name, string id)> NewUser()
    {
        var admin = await Site.Login();
        var u = "u" + U();
        // The third argument is given the login name too; the lookup below matches it on U_ZName,
        // and the view test expects it as the owner.
        Assert.Equal("1", await admin.Ajax("Setting_UserAdd", "Save", u, "pw", u, "0", "1", "2", "", "", ""));
        var id = JsonDocument.Parse(await admin.Ajax("Ui_ChooseDU", "GetUserList", 1)).RootElement.EnumerateArray()
            .First(r => r.GetProperty("U_ZName").GetString() == u).GetProperty("UserID").ToString();
        return (await Site.Login(u, "pw"), u, id);
    }

    static async Task Add(Site s, string name, int day, string grade) =>
        Assert.Equal("1", await s.Ajax("Schedule_ScheduleAdd", "Save", name, Day(day), grade));

    // the encrypted id of the schedule titled name, from its title link
    static string Id(Page list, string name) =>
        Regex.Match(list.Html, @"ScheduleView.aspx\?[^""]*&amp;id=(\w+)[^""]*"">" + name + "<").Groups[1].Value;

    [Fact]
    public async Task AddStoresItForTheUser()
    {
        var (s, _, _) = await NewUser();
        await Add(s, "a1", 0, "2");
        var p = await s.Get("Schedule/ScheduleList.aspx");
        Assert.Matches(">a1</a></td><td>" + Day(0) + "今天</td><td>&nbsp;</td><td>重要</td>", p.Html);
    }

    [Fact]
    public async Task ListSearchesPagesFinishesAndShowsOthers()
    {
        var (s, _, uid) = await NewUser();
        // Item i is dated i days ahead; only t1 gets grade 3, the rest grade 1.
        for (int i = 0; i <= 10; i++) await Add(s, "t" + i, i, i == 1 ? "3" : "1");
        var p = await s.Get("Schedule/ScheduleList.aspx");   // newest first, 10 a page (the user's tbNum)
        Assert.Equal("10", Regex.Match(p.Html, "id=\"lbNumpp\">(\\d+)<").Groups[1].Value);
        // Eleven items at ten a page: t10 down to t1 fill the first page and t0 sits on the
        // second, reached through btnX.
        Assert.Matches(">t10<[\\s\\S]*>t1<", p.Html);
        Assert.DoesNotContain(">t0<", p.Html);
        Assert.Contains(">t0<", (await s.PostBack(p, "btnX")).Html);

        p = await s.PostBackImage(p, "btnSearch", new() { ["ddlGrade"] = "3" });
        Assert.Contains(">t1<", p.Html);
        Assert.DoesNotContain(">t2<", p.Html);
        // Dates from day 2 to day 3 keep only t2 and t3, newest first; ddlGrade is reset to empty
        // so the grade filter no longer applies.
        p = await s.PostBackImage(p, "btnSearch", new() { ["ddlGrade"] = "", ["tbName"] = "t", ["ChooseDate1$tbDate"] = Day(2), ["ChooseDate2$tbDate"] = Day(3) });
        Assert.Matches(">t3<[\\s\\S]*>t2<", p.Html);
        Assert.DoesNotContain(">t1<", p.Html);
        Assert.DoesNotContain(">t4<", p.Html);

        p = await s.PostBack(p, "GridView1$ctl03$btnFinish");   // t2
        Assert.DoesNotContain(">t2<", p.Html);
        p = await s.PostBack(p, "rblflag$1", new() { ["rblflag"] = "2" });
        Assert.Contains(">t2<", p.Html);
        Assert.DoesNotContain(">t3<", p.Html);

        var admin = await Site.Login();
        // With rbl_whose 1, the department and the new user's uid, the default login searches
        // another user's schedules.
        p = await admin.PostBackImage(await admin.Get("Schedule/ScheduleList.aspx"), "btnSearch",
            new() { ["rbl_whose"] = "1", ["ChooseDU1$ddlDept"] = "1", ["ChooseDU1$uvalue"] = uid, ["tbName"] = "t10" });
        Assert.Contains(">t10<", p.Html);
    }

    [Fact]
    public async Task EditShowsValuesAndSaves()
    {
        var (s, _, _) = await NewUser();
        await Add(s, "e1", 1, "3");
        var url = "Schedule/ScheduleEdit.aspx?id=" + Id(await s.Get("Schedule/ScheduleList.aspx"), "e1");
        var p = await s.Get(url);
        Assert.Equal("e1", p.Fields["tbName"]);
        Assert.Equal("3", p.Fields["ddlGrade"]);
        Assert.Equal(DateTime.Today.AddDays(1), DateTime.Parse(p.Fields["ChooseDate1$tbDate"]));
        // The id is the URL's query value, and the date is sent back exactly as the edit page
        // showed it.
        Assert.Equal("1", await s.Ajax("Schedule_ScheduleEdit", "Save", url.Split('=')[1], "e2", p.Fields["ChooseDate1$tbDate"], "1"));
        p = await s.Get(url);
        Assert.Equal("e2", p.Fields["tbName"]);
        Assert.Equal("1", p.Fields["ddlGrade"]);
        Assert.Equal(DateTime.Today.AddDays(1), DateTime.Parse(p.Fields["ChooseDate1$tbDate"]));
    }

    [Fact]
    public async Task ViewShowsNameDateGradeAndOwner()
    {
        var (s, u, _) = await NewUser();
        await Add(s, "v1", 0, "2");
        var list = await s.Get("Schedule/ScheduleList.aspx");
        // The href is HTML-decoded because its query separators appear as &amp; in the page.
        var href = WebUtility.HtmlDecode(Regex.Match(list.Html, @"href=""(ScheduleView.aspx[^""]*)"">v1<").Groups[1].Value);
        var p = await s.Get("Schedule/" + href);
        foreach (var f in new[] { ">v1<", ">" + Day(0) + "<", ">2<", ">" + u + "<" })
            Assert.Contains(f, p.Html);
    }
}
