/*
 * Drives the meeting pages through their ajax Save and ClearFile methods and real multipart
 * uploads. Link scrapes an item's encrypted id from the start page, Upload posts a file through
 * Ui/FileUpload.aspx and returns the stored path, and Add saves a uniquely named meeting and looks
 * up its id. Attachments travel as "path~name" strings; the tests check viewing, downloading,
 * editing, clearing files and that only the applicant may edit.
 */
using System.Text;
using System.Text.RegularExpressions;

public class MeetingTests
{
    // 首页列表里该条目链接的 id 参数（会议列表不能运行：会议从首页"我的会议"打开）
    internal static async Task<string> Link(Site s, string page, string name)
    {
        // Add's names are an m plus eight hex digits, which hold no regex or HTML special
        // characters, so they can be spliced into the pattern as they are.
        var m = Regex.Match((await s.Get("Platform/FirstShow.aspx")).Html, "href=\"../" + page + "\\?id=([^\"]+)\">" + name + "<");
        Assert.True(m.Success, name + " is not on the start page");
        return m.Groups[1].Value;
    }

    // 经 Ui/FileUpload.aspx 上传，返回它交给 parent.down 的路径
    internal static async Task<string> Upload(Site s, string name, string text)
    {
        var form = new MultipartFormDataContent();
        // Every form field the fetched upload page exposes is echoed back, as the page's own
        // postback would send it.
        foreach (var f in (await s.Get("Ui/FileUpload.aspx")).Fields) form.Add(new StringContent(f.Value), f.Key);
        form.Add(new StringContent("上传"), "Button1");
        form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(text)), "FileUpload1", name);
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = s.Cookies });
        var html = await (await http.PostAsync(Site.Root + "Ui/FileUpload.aspx", form)).Content.ReadAsStringAsync();
        // The third argument of the parent.down call in the reply is the stored path; if no such
        // call is found the result is an empty string.
        return Regex.Match(html, @"parent\.down\('[^']*','[^']*','([^']*)'\)").Groups[1].Value;
    }

    // 全体与会人员（cbInvolved 的 values 属性）；开始时间在将来且随时刻递增（落在下午），会议排在"我的会议"最前
    static async Task<(string name, string key, string time)> Add(Site s, string attachment = "")
    {
        var name = "m" + Guid.NewGuid().ToString("N")[..8];
        var now = DateTime.Now;
        // Example: at 14:30 the time of day is 870 minutes, halved to 435, giving 19:15 five
        // hundred years ahead; at 00:00 it gives 12:00 and at 23:59 it gives 23:59, so later runs
        // get later times.
        var time = now.Date.AddYears(500).AddHours(12).AddMinutes((int)now.TimeOfDay.TotalMinutes / 2).ToString("yyyy-MM-dd HH:mm");
        // The values attribute of cbInvolved lists every selectable attendee, so passing it
        // invites everyone, the saving user included.
        var all = Regex.Match((await s.Get("Meeting/MeetingAdd.aspx")).Html, "id=\"cbInvolved\" values=\"([^\"]+)\"").Groups[1].Value;
        Assert.Equal("1", await s.Ajax("Meeting_MeetingAdd", "Save", name, all, time, "一号会议室", "2小时", "议程<b>一</b>", attachment));
        return (name, await Link(s, "Meeting/MeetingView.aspx", name), time);
    }

    [Fact]
    public async Task AddSavesWithAndWithoutStartTimeAndClearsFile()
    {
        var s = await Site.Login();
        Assert.Equal("1", await s.Ajax("Meeting_MeetingAdd", "Save", "无时间's", "", "", "", "", "", ""));
        await Add(s);
        var path = await Upload(s, "drop.txt", "drop");
        // ClearFile takes just the file name after the last slash, and answers with an empty
        // string.
        Assert.Equal("", await s.Ajax("Meeting_MeetingAdd", "ClearFile", path.Substring(path.LastIndexOf('/') + 1)));
        await Assert.ThrowsAnyAsync<Exception>(() => s.Get(path));   // 文件已删
    }

    [Fact]
    public async Task ViewShowsMeetingAndDownloadsAttachment()
    {
        var s = await Site.Login();
        var path = await Upload(s, "agenda.txt", "agenda text");
        var (name, key, time) = await Add(s, path + "~agenda.txt");
        var html = (await s.Get("Meeting/MeetingView.aspx?id=" + key)).Html;
        foreach (var text in new[] { name, "<span id=\"lbUName\">管理员</span>", "一号会议室", "2小时", "议程<b>一</b>", "href=\"" + path + "\">agenda.txt<" })
            Assert.Contains(text, html);
        Assert.Matches("id=\"lbInvolved\">[^<]*管理员", html);
        Assert.Equal("agenda text", (await s.Get(path)).Html);
    }

    [Fact]
    public async Task EditLoadsSavesAndClearsFile()
    {
        var s = await Site.Login();
        var path = await Upload(s, "old.txt", "old");
        var (name, key, time) = await Add(s, path + "~old.txt");
        var p = await s.Get("Meeting/MeetingEdit.aspx?id=" + key);
        Assert.Equal(name, p.Fields["tbName"]);
        Assert.Equal(time, p.Fields["ChooseDatetime1$tbDate"]);
        Assert.True(p.Fields.ContainsKey("cbInvolved$0"));
        // The edit page keeps the whole path~name item inside its delete handler call.
        Assert.Contains("deleteObj(this, '" + path + "~old.txt'", p.Html);
        Assert.Equal("", await s.Ajax("Meeting_MeetingEdit", "ClearFile", key, path.Substring(path.LastIndexOf('/') + 1)));
        await Assert.ThrowsAnyAsync<Exception>(() => s.Get(path));   // 文件已删
        Assert.Equal("1", await s.Ajax("Meeting_MeetingEdit", "SaveFile", key, ""));
        // The display name x<u.txt checks escaping: the edit page must not contain it raw and the
        // view must show it as x&lt;u.txt.
        Assert.Equal("1", await s.Ajax("Meeting_MeetingEdit", "Save", key, name + "改", "", "", "二号's", "1小时", "改", "/upload/none.txt~x<u.txt"));
        Assert.DoesNotContain("x<u", (await s.Get("Meeting/MeetingEdit.aspx?id=" + key)).Html);
        var html = (await s.Get("Meeting/MeetingView.aspx?id=" + key)).Html;
        Assert.Contains(name + "改", html);
        // Apostrophes in saved values come back HTML-encoded as &#39;.
        Assert.Contains("二号&#39;s", html);
        Assert.DoesNotContain("old.txt", html);
        Assert.Contains(">x&lt;u.txt</a>", html);
    }

    [Fact]
    public async Task OnlyApplicantGetsIntoEditWithoutAuditorOrDeletor()
    {
        var admin = await Site.Login();
        var path = await Upload(admin, "keep.txt", "keep");
        var (_, adminKey, _) = await Add(admin, path + "~keep.txt");
        var user = "u" + Guid.NewGuid().ToString("N")[..8];
        Assert.Equal("1", await admin.Ajax("Setting_UserAdd", "Save", user, "pw", "普通", "0", "1", "2", "", "", ""));
        var s = await Site.Login(user, "pw");
        // A user who is not the applicant is sent to Error.aspx, not Refuse.aspx.
        Assert.EndsWith("/Error.aspx", (await s.Get("Meeting/MeetingEdit.aspx?id=" + adminKey)).Url);
        // nor through the ajax methods
        await Assert.ThrowsAsync<Exception>(() => s.Ajax("Meeting_MeetingEdit", "ClearFile", adminKey, path.Substring(path.LastIndexOf('/') + 1)));
        await Assert.ThrowsAsync<Exception>(() => s.Ajax("Meeting_MeetingEdit", "SaveFile", adminKey, ""));
        await Assert.ThrowsAsync<Exception>(() => s.Ajax("Meeting_MeetingEdit", "Save", adminKey, "x", "", "", "", "", "", ""));
        await s.Ajax("Meeting_MeetingAdd", "ClearFile", path.Substring(path.LastIndexOf('/') + 1));   // 不是本人上传的
        Assert.Equal("keep", (await s.Get(path)).Html);
        var (name, key, _) = await Add(s);
        Assert.Equal(name, (await s.Get("Meeting/MeetingEdit.aspx?id=" + key)).Fields["tbName"]);
    }
}
