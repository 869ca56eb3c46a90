/// <summary>
/// Covers login and the pages around it through Site sessions: the IfCanLogin ajax check, the login
/// postback and its cookies, the Tool menu and search key, logout, and the Error and Refuse pages,
/// including a refusal for a freshly created plain user.
/// </summary>
public class LoginTests
{
    [Fact]
    public async Task WrongPasswordIsToldApartAndLoginSetsCookies()
    {
        var s = new Site();
        // IfCanLogin answers with the strings Off and On, so a wrong password is told apart from a
        // right one by the reply text alone.
        Assert.Equal("Off", await s.Ajax("Index", "IfCanLogin", "admin", "wrong"));
        Assert.Equal("On", await s.Ajax("Index", "IfCanLogin", "admin", "admin"));
        var p = await s.Get("Index.aspx");
        // Sending cbRemember as on is what the later revisit relies on to find tbUserName filled.
        p = await s.PostBackImage(p, "btnLogin", new() { ["tbUserName"] = "admin", ["tbPassword"] = "admin", ["cbRemember"] = "on" });
        Assert.Contains("update/MainFrame.aspx", p.Url);
        var names = s.Cookies.GetCookies(new Uri(Site.Root)).Select(c => c.Name).ToList();
        foreach (var name in new[] { "sapZh1b", "sap8y6", "sapV5h", "sap62VnrQ", "sapm8Kv", "DepID", "ApTaoZhuang" })
            Assert.Contains(name, names);
        // remember: the next visit fills the user name
        p = await s.Get("Index.aspx");
        Assert.Equal("admin", p.Fields["tbUserName"]);
    }

    [Fact]
    public async Task ToolShowsUserMenuAndSearchKey()
    {
        var s = await Site.Login();
        await s.Ajax("Tool", "SetMenu", "News/NewsList.aspx");
        var p = await s.Get("Tool.aspx");
        Assert.Contains("管理员", p.Html);
        // SetMenu with a News page must mark the M_News icon active, while M_Setting is still
        // rendered.
        Assert.Matches("id=\"M_News\" class=\"icon active\"", p.Html);
        Assert.Contains("id=\"M_Setting\"", p.Html);
        Assert.Contains("Search/DoSearch.aspx?key=", p.Html);
        var key = await s.Ajax("Tool", "GetKey", "报告");
        Assert.Matches("^[0-9A-F]+$", key);
        // the search key is no login cookie
        Assert.NotEqual(s.Cookies.GetCookies(new Uri(Site.Root))["sapZh1b"].Value, await s.Ajax("Tool", "GetKey", "1"));
        await s.Ajax("Tool", "SetMenu", "UserCenter/x.aspx");
        Assert.Contains("管理员", (await s.Get("Tool.aspx")).Html);
        // A session with no login must be able to request Tool.aspx without Get throwing; nothing
        // in the reply is checked.
        await new Site().Get("Tool.aspx");
    }

    [Fact]
    public async Task LogoutReturnsToLogin()
    {
        var s = await Site.Login();
        var p = await s.Get("Logout.aspx");
        Assert.EndsWith("Index.aspx", p.Url);
        // Passes if no sapZh1b cookie is left that is unexpired and non-empty after logout.
        Assert.DoesNotContain(s.Cookies.GetCookies(new Uri(Site.Root)), c => c.Name == "sapZh1b" && !c.Expired && c.Value != "");
    }

    [Fact]
    public async Task ErrorAndRefuseShowMessagesAndMissingPermissionIsRefused()
    {
        var s = await Site.Login();
        Assert.Contains("操作出错", (await s.Get("Error.aspx")).Html);
        var name = "u" + Guid.NewGuid().ToString("N")[..8];
        // The new user is saved through positional ajax arguments; the Refuse asserts below rely
        // on it lacking the right to Setting/User.aspx.
        Assert.Equal("1", await s.Ajax("Setting_UserAdd", "Save", name, "pw", "普通", "0", "1", "2", "", "", ""));
        var plain = await Site.Login(name, "pw");
        var p = await plain.Get("Setting/User.aspx");
        Assert.EndsWith("Refuse.aspx", p.Url);
        Assert.Contains("没有访问此页面的权限", p.Html);
        // An anonymous session is sent to Refuse.aspx too, not to the login page.
        Assert.EndsWith("Refuse.aspx", (await new Site().Get("Setting/User.aspx")).Url);
    }
}
