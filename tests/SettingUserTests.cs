/*
 * Tests the user pages: the list with its department filter, search and pager, and the row links
 * to edit, guide settings, password reset and delete. It also covers adding and editing users,
 * changing one's own password, the per-page count and file upload. Users are made through the Add
 * helper with password pw and a Tag suffix in their names, then logged in as themselves with
 * Site.Login. List checks go through Search, which loads Setting/User.aspx fresh and clicks its
 * search image button with the given fields in place of the page's own values.
 */
using System.Text;
using System.Text.RegularExpressions;

public class SettingUserTests
{
    /// <summary>
    /// Eight hex digits from a new GUID keep names unique in the shared database.
    /// </summary>
    static string Tag() => Guid.NewGuid().ToString("N")[..8];

    // Setting/UserAdd's Save, as its page script calls it (password "pw")
    static Task<string> Add(Site s, string user, string name, string dept = "1", string role = "1") =>
        s.Ajax("Setting_UserAdd", "Save", user, "pw", name, "0", dept, role, "", "", "");

    /// <summary>
    /// Returns the first capture group, or an empty string when the pattern does not match.
    /// </summary>
    static string Match(Page p, string pattern) => Regex.Match(p.Html, pattern).Groups[1].Value;

    static async Task<Page> Search(Site s, Dictionary<string, string> fields) =>
        await s.PostBackImage(await s.Get("Setting/User.aspx"), "btnSearch", fields);

    [Fact]
    public async Task UserListShowsDepartmentTreeSearchesAndPages()
    {
        var t = Tag();
        var s = await Site.Login();
        await s.Ajax("Setting_Department", "Add", "1", "部" + t);
        // The new department's option is indented by one full-width space as a child of department
        // 1; its sub-department below gets two.
        var d1 = Match(await s.Get("Setting/UserAdd.aspx"), "<option value=\"(\\d+)\">　部" + t);
        await s.Ajax("Setting_Department", "Add", d1, "组" + t);
        var d2 = Match(await s.Get("Setting/UserAdd.aspx"), "<option value=\"(\\d+)\">　　组" + t);
        await Add(s, "a" + t, "甲" + t, d1);
        // b sits in the sub-department with role 2, so a search on d1 must reach down into d2 to
        // find both users.
        await Add(s, "b" + t, "乙" + t, d2, "2");
        var u = await Site.Login("a" + t, "pw");
        // One row per page splits the two matches over two pages for the pager checks.
        await u.Ajax("Setting_PerNum", "SetPerNum", "1");
        var first = "<td>甲" + t + "</td><td>a" + t + "</td><td>部" + t + "</td><td>管理员</td>";
        var second = "<td>乙" + t + "</td><td>b" + t + "</td><td>组" + t + "</td><td>普通用户</td>";
        // ChooseDept1$ddlDept is the posted name of the dropdown inside the nested control.
        var p = await Search(u, new() { ["tbName"] = t, ["ChooseDept1$ddlDept"] = d1 });
        Assert.Contains("<span id=\"lbTotalCount\">2</span>", p.Html);
        Assert.Contains(first, p.Html);
        // Each pager button is checked by the row it shows: btnX and btnZ lead to the second row,
        // btnS and btnD back to the first, and btnGoto jumps to the typed page.
        Assert.Contains(second, (p = await u.PostBack(p, "btnX")).Html);
        Assert.Contains(first, (p = await u.PostBack(p, "btnS")).Html);
        Assert.Contains(second, (p = await u.PostBack(p, "btnZ")).Html);
        Assert.Contains(first, (p = await u.PostBack(p, "btnD")).Html);
        Assert.Contains(second, (await u.PostBackImage(p, "btnGoto", new() { ["tbTurnPage"] = "2" })).Html);
        // An empty name with d2 selected narrows the list to b alone.
        p = await Search(u, new() { ["tbName"] = "", ["ChooseDept1$ddlDept"] = d2 });
        Assert.Contains("<span id=\"lbTotalCount\">1</span>", p.Html);
        Assert.Contains(second, p.Html);
    }

    [Fact]
    public async Task UserListLinksResetsPasswordAndDeletes()
    {
        var t = Tag();
        var s = await Site.Login();
        await Add(s, "c" + t, "丙" + t);
        var p = await Search(s, new() { ["tbName"] = t });
        // The row links sit in attributes, so their quotes are encoded as &#39;.
        var id = Match(p, "UserEdit.ShowDialog\\(&#39;edit_id=(\\w+)&#39;");
        Assert.Contains("GuideSetting.ShowDialog(&#39;edit_id=" + id, p.Html);
        Assert.Contains("向导设置", (await s.Get("Setting/GuideSetting.aspx?edit_id=" + id)).Html);
        // After Initpw the user can log in with 123456, as IfCanLogin reports On.
        Assert.Equal("1", await s.Ajax("Setting_User", "Initpw", Match(p, "Initpw\\('(\\w+)'\\)")));
        Assert.Equal("On", await s.Ajax("Index", "IfCanLogin", "c" + t, "123456"));
        // Delete is a GridView row command, so the postback target is read from the row's
        // __doPostBack call and sent as __EVENTTARGET.
        p = await s.PostBack(p, Match(p, "__doPostBack\\(&#39;(GridView1[^&]+btnDel)&#39;"));
        Assert.DoesNotContain("丙" + t, p.Html);
        Assert.Equal("Off", await s.Ajax("Index", "IfCanLogin", "c" + t, "123456"));
        // A bare Site is used because Site.Login asserts success; a refused login stays on
        // Index.aspx.
        var gone = new Site();
        p = await gone.PostBackImage(await gone.Get("Index.aspx"), "btnLogin", new() { ["tbUserName"] = "c" + t, ["tbPassword"] = "123456" });
        Assert.EndsWith("Index.aspx", p.Url);
    }

    [Fact]
    public async Task UserAddRefusesTakenNameAndAddsUserWhoLogsIn()
    {
        var t = Tag();
        var s = await Site.Login();
        // CheckUsername returns a message for a taken name and OK for a free one.
        Assert.Equal("此登录名已存在！", await s.Ajax("Setting_UserAdd", "CheckUsername", "admin"));
        Assert.Equal("OK", await s.Ajax("Setting_UserAdd", "CheckUsername", "d" + t));
        Assert.Equal("1", await Add(s, "d" + t, "丁" + t, "1", "2"));
        await Site.Login("d" + t, "pw");
        // Department 1 and role 2 show by their names in the list row.
        Assert.Contains("<td>丁" + t + "</td><td>d" + t + "</td><td>总部</td><td>普通用户</td>", (await Search(s, new() { ["tbName"] = t })).Html);
    }

    [Fact]
    public async Task UserEditShowsAndSavesValues()
    {
        var t = Tag();
        var s = await Site.Login();
        await Add(s, "e" + t, "戊" + t, "1", "2");
        // The edit id comes from the first edit_id link in the search results; Split('=')[1] takes
        // it back out of the URL.
        var url = "Setting/UserEdit.aspx?edit_id=" + Match(await Search(s, new() { ["tbName"] = t }), "edit_id=(\\w+)");
        var p = await s.Get(url);
        Assert.Equal(("戊" + t, "1", "2"), (p.Fields["tbName"], p.Fields["ChooseDept1$ddlDept"], p.Fields["ChooseRole1$ddlRole"]));
        // After the id come name, sex, department, role and telephone; the readback below shows
        // where each value lands.
        Assert.Equal("1", await s.Ajax("Setting_UserEdit", "Save", url.Split('=')[1], "己" + t, "1", "1", "1", "tel", "", ""));
        p = await s.Get(url);
        Assert.Equal(("己" + t, "1", "1", "tel"), (p.Fields["tbName"], p.Fields["rblSex"], p.Fields["ChooseRole1$ddlRole"], p.Fields["tbTel"]));
    }

    [Fact]
    public async Task ChangePWTellsWrongOldPasswordAndChangesIt()
    {
        var t = Tag();
        await Add(await Site.Login(), "f" + t, "庚" + t, "1", "2");
        var u = await Site.Login("f" + t, "pw");
        Assert.Equal("原密码不正确！", await u.Ajax("Setting_ChangePW", "CheckPW", "bad"));
        Assert.Equal("OK", await u.Ajax("Setting_ChangePW", "CheckPW", "pw"));
        // Save answers 0 when the old password is wrong and leaves it unchanged, as the next call
        // with pw still succeeds.
        Assert.Equal("0", await u.Ajax("Setting_ChangePW", "Save", "bad", "new"));
        Assert.Equal("1", await u.Ajax("Setting_ChangePW", "Save", "pw", "new"));
        await Site.Login("f" + t, "new");
    }

    [Fact]
    public async Task PerNumIsSavedAndSurvivesNewLogin()
    {
        var t = Tag();
        await Add(await Site.Login(), "g" + t, "辛" + t);
        var u = await Site.Login("g" + t, "pw");
        // A new user starts at 10 rows a page.
        Assert.Equal("10", (await u.Get("Setting/PerNum.aspx")).Fields["tbNum"]);
        Assert.Equal("1", await u.Ajax("Setting_PerNum", "SetPerNum", "3"));
        // Logging in again shows the count outlives the session it was set in.
        u = await Site.Login("g" + t, "pw");
        Assert.Equal("3", (await u.Get("Setting/PerNum.aspx")).Fields["tbNum"]);
        Assert.Contains("<span id=\"lbNumpp\">3</span>", (await u.Get("Setting/User.aspx")).Html);
    }

    [Fact]
    public async Task GuideSettingOpensOnlyWithItsCode()
    {
        var t = Tag();
        var s = await Site.Login();
        Assert.Contains("向导设置", (await s.Get("Setting/GuideSetting.aspx")).Html);
        await Add(s, "h" + t, "壬" + t, "1", "2");
        // The role-2 user is redirected to Refuse.aspx.
        Assert.EndsWith("Refuse.aspx", (await (await Site.Login("h" + t, "pw")).Get("Setting/GuideSetting.aspx")).Url);
    }

    /// <summary>
    /// Uploads a two-byte file as an anonymous client with no login cookies. The page's own fields
    /// are copied into the multipart form so the postback carries the page's state, Button1 fires
    /// the upload, and the response HTML is returned.
    /// </summary>
    static async Task<string> Upload(string name)
    {
        var http = new HttpClient { BaseAddress = new Uri(Site.Root) };
        var form = new MultipartFormDataContent();
        // The Page is built with no URL because only its Fields are used.
        foreach (var f in new Page("", await http.GetStringAsync("Ui/FileUpload.aspx")).Fields) form.Add(new StringContent(f.Value), f.Key);
        form.Add(new StringContent("上传"), "Button1");
        form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("hi")), "FileUpload1", name);
        return await (await http.PostAsync("Ui/FileUpload.aspx", form)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task FileUploadSavesUnderUploadAndRefusesOtherTypes()
    {
        var t = Tag();
        // The response script hands the saved path, under /upload/, to parent.down.
        var path = Regex.Match(await Upload(t + ".txt"), "parent.down\\('[^']+','" + t + ".txt','(/upload/[^']+)'\\)").Groups[1].Value;
        // The leading slash is trimmed because Root already ends in one.
        Assert.Equal("hi", await new HttpClient().GetStringAsync(Site.Root + path.TrimStart('/')));
        Assert.Contains("文件格式不符合要求", await Upload(t + ".exe"));
    }
}
