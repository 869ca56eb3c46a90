/*
 * Exercises the settings pages end to end through Site: departments, roles and custom-set entries
 * are created, shown, renamed and deleted by the same [AjaxMethod] calls the page scripts make.
 * Each test logs in as the default admin. It finds the new row's id by matching the row's name in
 * the page HTML, then checks later pages against that id. A change to the markup those regexes
 * match therefore breaks a test before its asserts run. Names carry a fresh suffix, so tests
 * sharing one database do not see each other's rows.
 */
using System.Text.RegularExpressions;

public class SettingTests
{
    /// <summary>
    /// The first eight hex digits of a new GUID, e.g. 3f9a0c1e, are enough to keep names apart
    /// between runs.
    /// </summary>
    static string Uid() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public async Task DepartmentAddEditDelShowInTreeAndChooser()
    {
        var s = await Site.Login();
        var name = "d" + Uid();
        Assert.Equal("1", await s.Ajax("Setting_Department", "Add", "1", name));
        var p = await s.Get("Setting/Department.aspx");
        // Takes the id from the Edit link the tree writes for the row; it is empty if the name is
        // not found.
        var id = Regex.Match(p.Html, @"ShowPage\('Edit','(\d+)','" + name + @"'\)").Groups[1].Value;
        // Two full-width spaces before the icon are the indent the tree gives a child of
        // department 1.
        Assert.Contains("<tr><td>　　<img src=\"/Setting/Image/icon2.gif\" align=\"texttop\"/> " + name, p.Html);
        Assert.Contains("ShowPage('Add','" + id + "','" + name + "')", p.Html);
        Assert.Contains("<a do='del' data='" + id + "'", p.Html);
        // Renaming to a name with markup checks that both the UserAdd chooser and the tree
        // HTML-encode it rather than write it raw.
        Assert.Equal("1", await s.Ajax("Setting_Department", "Edit", id, name + "<x>"));
        Assert.Contains(name + "&lt;x&gt;</option>", (await s.Get("Setting/UserAdd.aspx")).Html);
        Assert.DoesNotContain(name + "<x>", (p = await s.Get("Setting/Department.aspx")).Html);
        Assert.Contains(name + "&lt;x&gt;</td>", p.Html);
        Assert.Equal("1", await s.Ajax("Setting_Department", "Del", id));
        Assert.DoesNotContain(name, (await s.Get("Setting/Department.aspx")).Html);
    }

    [Fact]
    public async Task RoleCheckboxGrantsItsModuleCodes()
    {
        var s = await Site.Login();
        var role = "r" + Uid();
        Assert.Equal("1", await s.Ajax("Setting_Roles", "Add", role));
        var p = await s.Get("Setting/Roles.aspx");
        // The role's id is read from the SwitchPur call on the table row that holds its name.
        var id = Regex.Match(p.Html, @"SwitchPur\('(\d+)'\)""><td[^>]*>" + role + "<").Groups[1].Value;
        Assert.Equal("1", await s.Ajax("Setting_Roles", "Edit", id, role + "<x>"));
        Assert.Contains(role + "&lt;x&gt;</td>", (await s.Get("Setting/Roles.aspx")).Html);
        var user = "u" + Uid();
        // The new user goes in department 1 with only the new role, which at this point holds no
        // codes.
        Assert.Equal("1", await s.Ajax("Setting_UserAdd", "Save", user, "pw", user, "0", "1", id, "", "", ""));
        var u = await Site.Login(user, "pw");
        Assert.EndsWith("Refuse.aspx", (await u.Get("Setting/Department.aspx")).Url);
        Assert.DoesNotContain("id=\"M_Setting\"", (await u.Get("Tool.aspx")).Html);
        // the settings pages' ajax methods refuse a user without their codes
        await Assert.ThrowsAsync<Exception>(() => u.Ajax("Setting_Roles", "SavePur", id, "308"));
        await Assert.ThrowsAsync<Exception>(() => u.Ajax("Setting_Department", "Add", "1", "d" + Uid()));
        await Assert.ThrowsAsync<Exception>(() => u.Ajax("Setting_CustomSet", "Add", "3", "c" + Uid()));
        await Assert.ThrowsAsync<Exception>(() => u.Ajax("Setting_UserAdd", "Save", "u" + Uid(), "pw", "n", "0", "1", "1", "", "", ""));
        // The value of cookie sapZh1b goes where the edited user's id goes, so the user tries to
        // edit or reset itself.
        await Assert.ThrowsAsync<Exception>(() => u.Ajax("Setting_UserEdit", "Save", u.Cookies.GetCookies(new Uri(Site.Root))["sapZh1b"].Value, "n", "0", "1", "1", "", "", ""));
        await Assert.ThrowsAsync<Exception>(() => u.Ajax("Setting_User", "Initpw", u.Cookies.GetCookies(new Uri(Site.Root))["sapZh1b"].Value));
        // 系统设置 ticked: the codes the page script joins for CheckBox9
        var codes = Regex.Match(p.Html, @"CheckBox9: \[""(.*?)""\]").Groups[1].Value.Replace("\", \"", ",");
        Assert.Equal("1", await s.Ajax("Setting_Roles", "SavePur", id, codes));
        // The grant takes effect without logging u in again.
        Assert.EndsWith("Setting/Department.aspx", (await u.Get("Setting/Department.aspx")).Url);
        Assert.Contains("id=\"M_Setting\"", (await u.Get("Tool.aspx")).Html);
        p = await s.Get("Setting/Roles.aspx");
        // The saved codes come back in the page script's purs map, keyed by the role id.
        Assert.Contains("purs[\"" + id + "\"] = \"" + codes + "\"", p.Html);
        Assert.Equal("1", await s.Ajax("Setting_Roles", "Del", id));
        Assert.DoesNotContain(role, (await s.Get("Setting/Roles.aspx")).Html);
    }

    [Fact]
    public async Task CustomSetEntriesRankEditDelAndChooseCSOffersThem()
    {
        var s = await Site.Login();
        string a = "a" + Uid(), b = "b" + Uid();
        var ida = await s.Ajax("Setting_CustomSet", "Add", "3", a);
        var idb = await s.Ajax("Setting_CustomSet", "Add", "3", b);
        Assert.Matches(@"^\d+$", ida);
        // Moving b up puts it before a, which the order check below confirms.
        Assert.Equal("Ok", await s.Ajax("Setting_CustomSet", "ChangeRank", "Up", idb));
        var p = await s.Get("Setting/CustomSet.aspx?edge=2");
        Assert.Contains("value=\"3\" checked", p.Html);
        // IndexOf(a) > 0 also proves that a is listed at all.
        Assert.True(p.Html.IndexOf(b) < p.Html.IndexOf(a) && p.Html.IndexOf(a) > 0);
        // GetDetail returns JSON, so the entry appears as a quoted string.
        Assert.Contains("\"" + a + "\"", await s.Ajax("Setting_CustomSet", "GetDetail", 3));
        Assert.Equal("1", await s.Ajax("Setting_CustomSet", "Edit", ida, a + "x"));
        Assert.Contains(a + "x</option>", (await s.Get("Generalize/GeneralizeAdd.aspx")).Html);
        Assert.Equal("1", await s.Ajax("Setting_CustomSet", "Del", ida));
        Assert.DoesNotContain(a, await s.Ajax("Setting_CustomSet", "GetDetail", 3));
    }
}
