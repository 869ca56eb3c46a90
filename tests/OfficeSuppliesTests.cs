/*
 * Tests the office supplies pages through the ajax methods of the pages named by T plus Add, Edit,
 * In or Out, and through postbacks on the list and view pages. AddItem saves a uniquely named item
 * and searches the list for it to get its encrypted id, which the later steps use. Stock goes up
 * through In, while Out only files a request that waits until it is passed or rejected on the view
 * page, and passing fails when stock is short.
 */
using System.Text.RegularExpressions;

public class OfficeSuppliesTests
{
    const string T = "OfficeSupplies_OfficeSupplies";

    // 添加一件物品，返回 (加密id, 列表页)
    static async Task<(string id, Page list)> AddItem(Site s, string name, int stock)
    {
        await s.Get("OfficeSupplies/OfficeSuppliesAdd.aspx");
        Assert.Equal("1", await s.Ajax(T + "Add", "Save", name, stock.ToString(), "备注" + name));
        var list = await s.Get("OfficeSupplies/OfficeSuppliesList.aspx");
        list = await s.PostBackImage(list, "btnSearch", new() { ["tbName"] = name });
        // The id is the query value of the first edit link; the name search above leaves only the
        // new item in the list.
        var id = Regex.Match(list.Html, @"OfficeSuppliesEdit\.aspx\?id=([^""]+)""").Groups[1].Value;
        return (id, list);
    }

    /// <summary>
    /// Ten hex digits after os keep names unique across runs, which ChkName and the name search
    /// rely on.
    /// </summary>
    static string Name() => "os" + Guid.NewGuid().ToString("N")[..10];

    [Fact]
    public async Task AddTellsUsedNameAndSaves()
    {
        var s = await Site.Login();
        var name = Name();
        // ChkName answers n for a free name and y once it is taken.
        Assert.Equal("n", await s.Ajax(T + "Add", "ChkName", name));
        var (id, list) = await AddItem(s, name, 7);
        Assert.Equal("y", await s.Ajax(T + "Add", "ChkName", name));
        Assert.Contains("备注" + name, list.Html);
        Assert.Contains("<td>7</td>", list.Html);
    }

    [Fact]
    public async Task AddIsRefusedWithoutPermission()
    {
        var s = await Site.Login();
        var user = "u" + Guid.NewGuid().ToString("N")[..8];
        Assert.Equal("1", await s.Ajax("Setting_UserAdd", "Save", user, "pw", "普通", "0", "1", "2", "", "", ""));
        var plain = await Site.Login(user, "pw");
        Assert.EndsWith("Refuse.aspx", (await plain.Get("OfficeSupplies/OfficeSuppliesAdd.aspx")).Url);
        // nor through the pages' ajax methods
        var (id, _) = await AddItem(s, Name(), 4);
        // Each forbidden call must throw, and the stock must still read 4 afterwards, so none of
        // them changed it.
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax(T + "Add", "Save", Name(), "1", ""));
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax(T + "In", "Save", id, "5", ""));
        await Assert.ThrowsAsync<Exception>(() => plain.Ajax(T + "Edit", "Save", id, Name(), "9", ""));
        Assert.Contains("<span id=\"lbInventory\">4</span>", (await s.Get("OfficeSupplies/OfficeSuppliesView.aspx?id=" + id)).Html);
    }

    [Fact]
    public async Task ListSearchesAndDeletesWithStockInAndRequests()
    {
        var s = await Site.Login();
        var name = Name();
        var (id, list) = await AddItem(s, name, 3);
        Assert.Contains("id=\"btnAdd\"", list.Html);
        Assert.Contains("每页 <span id=\"lbNumpp\">20</span>", list.Html);
        Assert.Equal("2", await s.Ajax(T + "In", "Save", id, "2", "in"));
        Assert.Equal("1", await s.Ajax(T + "Out", "Save", id, "1", "out"));
        // The delete button's postback target is read from the rendered __doPostBack call, whose
        // quotes the page emits as &#39;.
        var target = Regex.Match(list.Html, @"__doPostBack\(&#39;([^&]+btnDel)&#39;").Groups[1].Value;
        list = await s.PostBack(list, target);
        Assert.DoesNotContain("备注" + name, list.Html);
        // The total drops to 0 because the list is still filtered to this one name from AddItem's
        // search.
        Assert.Contains("<span id=\"lbTotalCount\">0</span>", list.Html);
    }

    [Fact]
    public async Task EditShowsValuesChecksOtherNamesAndSaves()
    {
        var s = await Site.Login();
        string name = Name(), other = Name();
        var (id, _) = await AddItem(s, name, 4);
        await AddItem(s, other, 1);
        var p = await s.Get("OfficeSupplies/OfficeSuppliesEdit.aspx?id=" + id);
        Assert.Equal(name, p.Fields["tbName"]);
        Assert.Equal("4", p.Fields["tbInventory"]);
        // Edit's ChkName takes the item's id, so the item's own name counts as free (n) while
        // another item's name is taken (y).
        Assert.Equal("n", await s.Ajax(T + "Edit", "ChkName", id, name));
        Assert.Equal("y", await s.Ajax(T + "Edit", "ChkName", id, other));
        Assert.Equal("1", await s.Ajax(T + "Edit", "Save", id, name + "x", "9", "改'过"));
        p = await s.Get("OfficeSupplies/OfficeSuppliesEdit.aspx?id=" + id);
        Assert.Equal(name + "x", p.Fields["tbName"]);
        Assert.Equal("改'过", p.Fields["content1"]);
    }

    [Fact]
    public async Task StockInRaisesStock()
    {
        var s = await Site.Login();
        var (id, _) = await AddItem(s, Name(), 4);
        Assert.Contains("<span id=\"lbName\">", (await s.Get("OfficeSupplies/OfficeSuppliesIn.aspx?id=" + id)).Html);
        // Example: 4 in stock plus 5 taken in gives 9 on the view page.
        Assert.Equal("2", await s.Ajax(T + "In", "Save", id, "5", "入库'"));
        Assert.Contains("<span id=\"lbInventory\">9</span>", (await s.Get("OfficeSupplies/OfficeSuppliesView.aspx?id=" + id)).Html);
    }

    [Fact]
    public async Task RequestWaitsForApproval()
    {
        var s = await Site.Login();
        var name = Name();
        var (id, _) = await AddItem(s, name, 4);
        var p = await s.Get("OfficeSupplies/OfficeSuppliesOut.aspx?id=" + id);
        Assert.Contains("<span id=\"lbName\">" + name + "</span>", p.Html);
        Assert.Contains("<span id=\"lbInventory\">4</span>", p.Html);
        // Out's Save only files the request, which the view then lists as 待审批.
        Assert.Equal("1", await s.Ajax(T + "Out", "Save", id, "3", "要'用"));
        p = await s.Get("OfficeSupplies/OfficeSuppliesView.aspx?id=" + id);
        Assert.Matches("管理员</td><td>3</td><td>要'用</td><td>[^<]+</td><td>待审批</td>", p.Html);
    }

    [Fact]
    public async Task ViewApprovesRefusesShortStockAndRejects()
    {
        var s = await Site.Login();
        var (id, _) = await AddItem(s, Name(), 4);
        // Requests of 3, 2 and 1 are filed in that order, and Repeater2's rows ctl00, ctl01 and
        // ctl02 follow it, as the asserts below show.
        foreach (var n in new[] { "3", "2", "1" }) await s.Ajax(T + "Out", "Save", id, n, "r" + n);
        var view = "OfficeSupplies/OfficeSuppliesView.aspx?id=" + id;
        // Passing the request for 3 takes stock from 4 to 1 and adds it to the usage records.
        var p = await s.PostBackImage(await s.Get(view), "Repeater2$ctl00$btn1");      // 通过 3
        p = await s.Get(view);
        Assert.Contains("<span id=\"lbInventory\">1</span>", p.Html);
        Assert.Matches("<td>r3</td><td>[^<]+</td><td>通过</td>", p.Html);
        Assert.Matches("使用记录.*<td>3</td><td>r3</td>.*领用申请", p.Html.Replace("\n", ""));
        // Passing the request for 2 needs more than the 1 left, so it shows the shortage alert and
        // stays pending.
        p = await s.PostBackImage(p, "Repeater2$ctl01$btn1");                            // 2 > 1: 库存不足
        Assert.Contains("物品数量不足，申请失败！", p.Html);
        p = await s.Get(view);
        Assert.Contains("<span id=\"lbInventory\">1</span>", p.Html);
        Assert.Matches("<td>r2</td><td>[^<]+</td><td>待审批</td>", p.Html);
        await s.PostBackImage(p, "Repeater2$ctl02$btn2");                                // 驳回
        await s.PostBackImage(p, "Repeater2$ctl02$btn1");                                // 旧页面再点通过：已驳回，不变
        p = await s.Get(view);
        Assert.Matches("<td>r1</td><td>[^<]+</td><td>驳回</td>", p.Html);
        Assert.Contains("<span id=\"lbInventory\">1</span>", p.Html);
    }
}
