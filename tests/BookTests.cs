/*
 * Drives the address-book pages over HTTP. Entries are added through the BookEdit Save ajax call,
 * with names made unique by U, and the list, edit and view pages are then read back and checked in
 * their HTML. Search loads a fresh list page on every call, so no earlier filter carries over. The
 * list test relies on six rows per page with the newest entry first.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

public class BookTests
{
    /// <summary>
    /// Eight hex characters from a new GUID, so names from separate tests and runs differ.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];

    // adds through BookEdit's Save (no id: the user's own book)
    static async Task Add(Site s, string name, string company) =>
        Assert.Equal("1", await s.Ajax("Book_BookEdit", "Save", "", name, "经理", "e@x.cn", "139", "010", "011", company, "路1号", "http://x.cn"));

    // the encrypted id of the entry named name, from the list's view link
    static string Id(Page list, string name) => Regex.Match(list.Html, @"BookView.aspx\?id=(\w+)'>" + name + "<").Groups[1].Value;

    static async Task<Page> Search(Site s, Dictionary<string, string> fields) =>
        await s.PostBackImage(await s.Get("Book/BookList.aspx"), "btnSearch", fields);

    /// <summary>
    /// Gives an empty string when the label is missing, so a missing label fails the count check
    /// instead of throwing.
    /// </summary>
    static string Count(Page p) => Regex.Match(p.Html, "id=\"lbTotalCount\">(\\d+)<").Groups[1].Value;

    [Fact]
    public async Task AddThenEditThroughListLink()
    {
        var s = await Site.Login();
        var n = "b" + U();
        await Add(s, n, "C" + n);
        var id = Id(await s.Get("Book/BookList.aspx"), n);   // newest first: on the first page
        var e = await s.Get($"Book/BookEdit.aspx?id={id}&code={id}");
        Assert.Equal(n, e.Fields["tbName"]);
        Assert.Equal("C" + n, e.Fields["tbCompany"]);
        Assert.Contains($"Book_BookEdit.Save('{id}'", e.Html);
        // Passing the id makes Save update that entry instead of adding one; rereading the page
        // shows the new name and homepage.
        Assert.Equal("1", await s.Ajax("Book_BookEdit", "Save", id, n + "x", "d", "m", "1", "2", "3", "c", "a", "h"));
        e = await s.Get($"Book/BookEdit.aspx?id={id}&code={id}");
        Assert.Equal(n + "x", e.Fields["tbName"]);
        Assert.Equal("h", e.Fields["tbHomepage"]);
    }

    [Fact]
    public async Task ListPagesBySixSearchesSubordinatesAndDeletes()
    {
        var admin = await Site.Login();
        string c = "c" + U(), u = "u" + U();
        Assert.Equal("1", await admin.Ajax("Setting_UserAdd", "Save", u, "pw", u, "0", "1", "2", "", "", ""));
        var uid = JsonDocument.Parse(await admin.Ajax("Ui_ChooseDU", "GetUserList", 1)).RootElement.EnumerateArray()
            .First(r => r.GetProperty("U_ZName").GetString() == u).GetProperty("UserID").ToString();
        // The other user's entry shares company c, so the mine-only search counts 7 and the
        // searches over everyone count 8.
        await Add(await Site.Login(u, "pw"), "other", c);
        for (int i = 0; i < 7; i++) await Add(admin, "n" + i, c);

        var p = await Search(admin, new() { ["tbCompany"] = c });   // mine only
        Assert.Equal("7", Count(p));
        Assert.Contains(">n6<", p.Html);
        // Seven rows split into six on the first page, with n6 the newest, and one on the page
        // btnX leads to, which is n0, the oldest.
        Assert.Equal(6, Regex.Matches(p.Html, "BookView.aspx").Count);
        p = await admin.PostBack(p, "btnX");
        Assert.Single(Regex.Matches(p.Html, "BookView.aspx"));
        Assert.Contains(">n0<", p.Html);

        // Department 1 holds both owners, giving 8; choosing the other user's id instead leaves
        // only that user's entry.
        p = await Search(admin, new() { ["tbCompany"] = c, ["rbl_whose"] = "1", ["ChooseDU1$ddlDept"] = "1" });
        Assert.Equal("8", Count(p));
        p = await Search(admin, new() { ["tbCompany"] = c, ["rbl_whose"] = "1", ["ChooseDU1$uvalue"] = uid });
        Assert.Equal("1", Count(p));
        Assert.Contains(">other<", p.Html);
        // a role holding the list's codes only: the count agrees with the rows
        var role = "r" + U();
        Assert.Equal("1", await admin.Ajax("Setting_Roles", "Add", role));
        var rid = Regex.Match((await admin.Get("Setting/Roles.aspx")).Html, @"SwitchPur\('(\d+)'\)""><td[^>]*>" + role + "<").Groups[1].Value;
        Assert.Equal("1", await admin.Ajax("Setting_Roles", "SavePur", rid, "p5821,p47201"));
        Assert.Equal("1", await admin.Ajax("Setting_UserAdd", "Save", role, "pw", role, "0", "1", rid, "", "", ""));
        // Logged in under the new role, the same search must also count that one entry.
        Assert.Equal("1", Count(await Search(await Site.Login(role, "pw"), new() { ["tbCompany"] = c, ["rbl_whose"] = "1", ["ChooseDU1$uvalue"] = uid })));

        p = await Search(admin, new() { ["tbCompany"] = c });
        // Deletes the first row, the newest entry n6, leaving 6.
        p = await admin.PostBack(p, "Repeater1$ctl00$btnDel");
        Assert.Equal("6", Count(p));
        Assert.DoesNotContain(">n6<", p.Html);
    }

    [Fact]
    public async Task ViewShowsFieldsHomepageLinkAndOwner()
    {
        var s = await Site.Login();
        var n = "v" + U();
        await Add(s, n, "C&" + n);
        var v = await s.Get("Book/BookView.aspx?id=" + Id(await s.Get("Book/BookList.aspx"), n));
        // The & in the company must come out HTML-encoded, and the homepage must appear as a link
        // that opens a new window.
        foreach (var f in new[] { n, "经理", "e@x.cn", "139", "010", "011", "C&amp;" + n, "路1号", "<a href='http://x.cn' target='_blank'>", "管理员" })
            Assert.Contains(f, v.Html);
    }
}
