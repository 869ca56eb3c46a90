/*
 * Exercises the Downtown pages end to end. Add saves an item through the DowntownAdd Save ajax
 * call, searches the list for its title and pulls the item's id from the row, and the tests then
 * check the list, edit and view pages. Attachments come from NewsTests.Upload as a path~name
 * string, and NewsTests.Fetch checks whether a path is still served: it gives 404 after ClearFile
 * or a delete. Titles carry a random suffix, so a title search finds only the test's own items.
 */
using System.Net;
using System.Text.RegularExpressions;

public class DowntownTests
{
    static string Uid() => Guid.NewGuid().ToString("N")[..8];

    // adds an item through DowntownAdd's Save, finds it on the list; returns the list page and the item's id
    static async Task<(Page, string)> Add(Site s, string title, string files = "", string cs = "3")
    {
        // The arguments run category, title, body with markup, files and top flag; the edit test
        // reads these back through ChooseCS1$ddlCS, tbName, hfFile and rblIfTop.
        Assert.Equal("1", await s.Ajax("Downtown_DowntownAdd", "Save", cs, title, "内容<i>y</i>", files, "1"));
        var p = await s.PostBackImage(await s.Get("Downtown/DowntownList.aspx"), "btnSearch", new() { ["tbName"] = title });
        // The id comes from the showdlg link wrapped around the title; an empty string means the
        // search missed the item.
        return (p, Regex.Match(p.Html, "showdlg\\('save','(\\w+)'\\)\">" + title + "<").Groups[1].Value);
    }

    [Fact]
    public async Task AddStoresItemAndClearsFiles()
    {
        var s = await Site.Login();
        Assert.Contains("Ui/FileUpload.aspx", (await s.Get("Downtown/DowntownAdd.aspx")).Html);
        // This upload is never saved with an item. ClearFile takes the path without /upload/, and
        // the file must then give 404.
        var drop = (await NewsTests.Upload(s, "dd.txt")).Split('~')[0];
        await s.Ajax("Downtown_DowntownAdd", "ClearFile", drop.Replace("/upload/", ""));
        Assert.Equal(HttpStatusCode.NotFound, await NewsTests.Fetch(drop));
        var (p, id) = await Add(s, "A" + Uid(), await NewsTests.Upload(s, "da.txt"));
        Assert.Contains("<td>意见建议</td>", p.Html);
        Assert.Contains("title='已完结'", p.Html);
        Assert.Contains("title='新添'", p.Html);
        Assert.Contains(">da.txt</a>", (await s.Get("Downtown/DowntownView.aspx?id=" + id)).Html);
    }

    [Fact]
    public async Task ListSearchesExactTitlePagesLinksAndDeletesWithFiles()
    {
        var s = await Site.Login();
        var t = "L" + Uid();
        var file = await NewsTests.Upload(s, "dl.txt");
        await Add(s, t, file, "4");
        // Ten more items share the title and category 4, with no files and not on top, so the
        // search finds 11 and the second page holds one row.
        for (int i = 0; i < 10; i++) await s.Ajax("Downtown_DowntownAdd", "Save", "4", t, "", "", "0");
        var p = await s.PostBackImage(await s.Get("Downtown/DowntownList.aspx"), "btnSearch", new() { ["tbName"] = t, ["ChooseCS1$ddlCS"] = "4" });
        Assert.Contains("lbTotalCount\">11<", p.Html);
        Assert.Contains("function showdlg(act, id) { window.location.href = 'DowntownView.aspx?id=' + id; }", p.Html);
        Assert.Contains("function IsClose(id) { window.location.href = 'DowntownEdit.aspx?id=' + id; }", p.Html);
        p = await s.PostBack(p, "btnZ");
        Assert.Contains("lbCurPage\">2<", p.Html);
        // Both links must sit on one line of the row, with IsClose's quotes HTML-encoded as &#39;.
        Assert.Single(Regex.Matches(p.Html, "showdlg\\('save','\\w+'\\)\">" + t + "<[^\n]*IsClose\\(&#39;\\w+&#39;\\)"));
        p = await s.PostBack(p, "GridView1$ctl02$btnDel");
        Assert.Contains("lbTotalCount\">10<", p.Html);
        // Deleting the page-two row also removes the attachment, so that row is the item added
        // with the file.
        Assert.Equal(HttpStatusCode.NotFound, await NewsTests.Fetch(file.Split('~')[0]));

        var name = "u" + Uid();
        Assert.Equal("1", await s.Ajax("Setting_UserAdd", "Save", name, "pw", "普通", "0", "1", "2", "", "", ""));
        var plain = await Site.Login(name, "pw");
        p = await plain.Get("Downtown/DowntownList.aspx");
        Assert.DoesNotContain("btnAdd", p.Html);
        Assert.DoesNotContain("btnDel", p.Html);
        // Opening the add page directly lands on Refuse.aspx instead.
        Assert.EndsWith("Refuse.aspx", (await plain.Get("Downtown/DowntownAdd.aspx")).Url);
        // the ajax methods check the page's code too
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax("Downtown_DowntownAdd", "Save", "4", t, "", "", "0"));
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax("Downtown_DowntownAdd", "ClearFile", "none.txt"));
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax("Downtown_DowntownEdit", "ClearFile", "none.txt"));
    }

    [Fact]
    public async Task EditShowsValuesAndFilesAndSaves()
    {
        var s = await Site.Login();
        var t = "E" + Uid();
        var file = await NewsTests.Upload(s, "de.txt");
        // A second, missing file whose name holds < checks that file names are encoded on the edit
        // page.
        var (_, id) = await Add(s, t, file + ",/upload/none.txt~x<u.txt");
        var p = await s.Get("Downtown/DowntownEdit.aspx?id=" + id);
        Assert.DoesNotContain("x<u", p.Html);
        Assert.Contains(">x&lt;u.txt&nbsp;", p.Html);
        Assert.Equal(t, p.Fields["tbName"]);
        Assert.Equal("3", p.Fields["ChooseCS1$ddlCS"]);
        Assert.Equal("1", p.Fields["rblIfTop"]);
        Assert.Contains("wireClear('div_file" + file.Split('~')[0] + "','" + file + "')", p.Html);
        // SaveFile with an empty list, and the later Save with one, leave hfFile empty.
        Assert.Equal("1", await s.Ajax("Downtown_DowntownEdit", "SaveFile", id, ""));
        await s.Ajax("Downtown_DowntownEdit", "ClearFile", file.Split('~')[0].Replace("/upload/", ""));
        Assert.Equal(HttpStatusCode.NotFound, await NewsTests.Fetch(file.Split('~')[0]));
        Assert.Equal("1", await s.Ajax("Downtown_DowntownEdit", "Save", id, "4", t + "x", "新内容", "", "0"));
        p = await s.Get("Downtown/DowntownEdit.aspx?id=" + id);
        Assert.Equal(t + "x", p.Fields["tbName"]);
        Assert.Equal("4", p.Fields["ChooseCS1$ddlCS"]);
        Assert.Equal("0", p.Fields["rblIfTop"]);
        Assert.Equal("", p.Fields["hfFile"]);
    }

    [Fact]
    public async Task ViewShowsNamesCountsClicksAndLinksFiles()
    {
        var s = await Site.Login();
        var (_, id) = await Add(s, "V" + Uid(), await NewsTests.Upload(s, "dv.txt"));
        // Every view adds a click: the rate is 1 after the first view and 2 after the second.
        Assert.Contains("lbClickRate\">1<", (await s.Get("Downtown/DowntownView.aspx?id=" + id)).Html);
        var p = await s.Get("Downtown/DowntownView.aspx?id=" + id);
        Assert.Contains("lbClickRate\">2<", p.Html);
        Assert.Contains("lbTName\">意见建议<", p.Html);
        Assert.Contains("lbUName\">管理员<", p.Html);
        Assert.Contains("内容<i>y</i>", p.Html);
        var href = Regex.Match(p.Html, "href=\"([^\"]*)\">dv.txt<").Groups[1].Value;
        Assert.Equal(HttpStatusCode.OK, await NewsTests.Fetch(href, "Downtown/"));
    }
}
