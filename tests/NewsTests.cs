/*
 * Exercises the news module: items are added through NewsAdd's ajax Save, found on NewsList by a
 * title search, then viewed, edited, paged and deleted, with attachments uploaded through
 * Ui/FileUpload.aspx as "path~name" items, several joined by commas. Fetch checks file links with
 * a plain HttpClient that has no session cookies, resolving them against a module page. Titles
 * carry an eight-hex-digit Uid so searches and regexes find only what the test added.
 */
using System.Net;
using System.Text.RegularExpressions;

public class NewsTests
{
    // as the Ui/FileUpload.aspx iframe does; returns the "path~name" item the page script keeps in hfFile
    internal static async Task<string> Upload(Site s, string name)
    {
        var p = await s.Get("Ui/FileUpload.aspx");
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = s.Cookies });
        var form = new MultipartFormDataContent();
        foreach (var f in p.Fields) form.Add(new StringContent(f.Value), f.Key);
        form.Add(new StringContent("上传"), "Button1");
        form.Add(new StringContent("file " + name), "FileUpload1", name);
        var html = await (await http.PostAsync(Site.Root + "Ui/FileUpload.aspx", form)).Content.ReadAsStringAsync();
        // If the reply has no parent.down call, the path part is empty and the result is just a
        // tilde plus the name.
        return Regex.Match(html, @"parent\.down\('[^']*','[^']*','([^']*)'").Groups[1].Value + "~" + name;
    }

    // a link as the browser follows it from a page of the module
    internal static async Task<HttpStatusCode> Fetch(string href, string from = "News/") =>
        (await new HttpClient().GetAsync(new Uri(new Uri(Site.Root + from), href))).StatusCode;

    static string Uid() => Guid.NewGuid().ToString("N")[..8];

    // adds an item through NewsAdd's Save, finds it on the list; returns the list page and the item's id
    static async Task<(Page, string)> Add(Site s, string title, string files = "")
    {
        Assert.Equal("1", await s.Ajax("News_NewsAdd", "Save", "2", title, "正文<b>x</b>", files, "0"));
        var p = await s.PostBackImage(await s.Get("News/NewsList.aspx"), "btnSearch", new() { ["tbName"] = title });
        return (p, Regex.Match(p.Html, "NewsView.aspx\\?id=(\\w+)'>" + title + "<").Groups[1].Value);
    }

    [Fact]
    public async Task AddStoresItemWithUserCategoryAndFiles()
    {
        var s = await Site.Login();
        Assert.Contains("Ui/FileUpload.aspx", (await s.Get("News/NewsAdd.aspx")).Html);
        var keep = await Upload(s, "keep.txt");
        // Only the path part of the second upload is kept, since it is only fetched and then
        // cleared.
        var drop = (await Upload(s, "drop.txt")).Split('~')[0];
        Assert.Equal(HttpStatusCode.OK, await Fetch(drop));
        await s.Ajax("News_NewsAdd", "ClearFile", drop[1..]);
        Assert.Equal(HttpStatusCode.NotFound, await Fetch(drop));
        var (p, id) = await Add(s, "N" + Uid(), keep);
        Assert.Contains("<td>管理员</td>", p.Html);
        var v = await s.Get("News/NewsView.aspx?id=" + id);
        Assert.Contains("通知公告", v.Html);
        Assert.Contains(">keep.txt</a>", v.Html);
    }

    [Fact]
    public async Task ListSearchesPagesMarksAndDeletesWithFiles()
    {
        var s = await Site.Login();
        var t = "L" + Uid();
        var file = await Upload(s, "del.txt");
        var (p, _) = await Add(s, t + "0", file);
        // Ten more items, t+1 to t+10, have no body and no files; with t+0 that makes the 11 the
        // search counts.
        for (int i = 1; i <= 10; i++) await s.Ajax("News_NewsAdd", "Save", "2", t + i, "", "", "0");
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        p = await s.PostBackImage(p, "btnSearch", new() { ["tbName"] = t, ["ChooseCS1$ddlCS"] = "2", ["ChooseDate1$tbDate"] = today });
        Assert.Contains("lbTotalCount\">11<", p.Html);
        // The newest item comes first, flagged 新 in red, followed by an edit link before the next
        // title.
        Assert.Matches(t + "10</a>，<font color='red'>新</font>[\\s\\S]*NewsEdit.aspx\\?id=[\\s\\S]*" + t + "9<", p.Html);
        // btnX moves to the next page; with 11 hits only t+0 is left there.
        p = await s.PostBack(p, "btnX");
        Assert.Contains(">" + t + "0<", p.Html);
        Assert.DoesNotContain(">" + t + "1<", p.Html);
        // ctl02 is the grid's first data row; on this page that is t+0, the item holding the
        // uploaded file, so deleting it must also make the file answer 404.
        p = await s.PostBack(p, "GridView1$ctl02$btnDel");
        Assert.Contains("lbTotalCount\">10<", p.Html);
        Assert.Equal(HttpStatusCode.NotFound, await Fetch(file.Split('~')[0]));
        p = await s.PostBackImage(p, "btnSearch", new() { ["ChooseDate1$tbDate"] = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") });
        Assert.Contains("lbTotalCount\">0<", p.Html);

        var name = "u" + Uid();
        Assert.Equal("1", await s.Ajax("Setting_UserAdd", "Save", name, "pw", "普通", "0", "1", "2", "", "", ""));
        var plain = await Site.Login(name, "pw");
        p = await plain.Get("News/NewsList.aspx");
        Assert.DoesNotContain("btnAdd", p.Html);
        Assert.DoesNotContain("btnDel", p.Html);
        Assert.EndsWith("Refuse.aspx", (await plain.Get("News/NewsAdd.aspx")).Url);
        // the ajax methods check the page's code too
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax("News_NewsAdd", "Save", "2", t, "", "", "0"));
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax("News_NewsAdd", "ClearFile", "upload/none.txt"));
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax("News_NewsEdit", "Save", "", "1", t, "", "", "1"));
    }

    [Fact]
    public async Task EditShowsValuesAndFilesAndSaves()
    {
        var s = await Site.Login();
        var t = "E" + Uid();
        var file = await Upload(s, "ed.txt");
        // The second item points at a path with nothing behind it and has a display name
        // containing <, to check the edit page escapes it.
        var (_, id) = await Add(s, t, file + ",/upload/none.txt~x<u.txt");
        var p = await s.Get("News/NewsEdit.aspx?id=" + id);
        Assert.DoesNotContain("x<u", p.Html);
        Assert.Contains(">x&lt;u.txt</a>", p.Html);
        Assert.Equal(t, p.Fields["tbName"]);
        Assert.Equal("2", p.Fields["ChooseCS1$ddlCS"]);
        // hfFile must keep the stored attachment string exactly as saved, comma and raw <
        // included.
        Assert.Equal(file + ",/upload/none.txt~x<u.txt", p.Fields["hfFile"]);
        var href = Regex.Match(p.Html, "href='([^']*)'[^>]*>ed.txt<").Groups[1].Value;
        Assert.Equal(HttpStatusCode.OK, await Fetch(href));
        // SaveFile with an empty string clears the attachment list, which the empty hfFile below
        // confirms.
        Assert.Equal("1", await s.Ajax("News_NewsEdit", "SaveFile", id, ""));
        Assert.Equal("1", await s.Ajax("News_NewsEdit", "Save", id, "1", t + "x", "新正文", "", "1"));
        p = await s.Get("News/NewsEdit.aspx?id=" + id);
        Assert.Equal(t + "x", p.Fields["tbName"]);
        Assert.Equal("1", p.Fields["ChooseCS1$ddlCS"]);
        Assert.Equal("1", p.Fields["rblIfTop"]);
        Assert.Equal("", p.Fields["hfFile"]);
    }

    [Fact]
    public async Task ViewCountsClicksLinksFilesAndTakesNotes()
    {
        var s = await Site.Login();
        var (_, id) = await Add(s, "V" + Uid(), await Upload(s, "vw.txt"));
        // Each view of the page adds one to the click count, so two fetches give 1 then 2.
        Assert.Contains("lbClickRate\">1<", (await s.Get("News/NewsView.aspx?id=" + id)).Html);
        var p = await s.Get("News/NewsView.aspx?id=" + id);
        Assert.Contains("lbClickRate\">2<", p.Html);
        Assert.Contains("正文<b>x</b>", p.Html);
        Assert.Equal(HttpStatusCode.OK, await Fetch(Regex.Match(p.Html, "href='([^']*)'>vw.txt<").Groups[1].Value));
        Assert.Equal("1", await s.Ajax("News_NewsView", "DoNote", id, "好文", "False"));
        Assert.Equal("1", await s.Ajax("News_NewsView", "DoNote", id, "匿名评", "True"));
        var notes = await s.Ajax("News_NewsView", "GetNote", id);
        // The regex requires the later, hidden note first with IfHide True, then the earlier one
        // with the user's RealName.
        Assert.Matches("匿名评.*\"IfHide\":\"True\".*好文.*\"RealName\":\"管理员\"", notes);
    }
}
