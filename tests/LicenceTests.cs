/*
 * Checks the licence gate: an anonymous request with redirects off must get a 302 to
 * Setting/Reg.aspx, and the registration page must answer its machine-id ajax calls and, on save,
 * show the refusal alert.
 */
using System.Net;

public class LicenceTests
{
    [Fact]
    public async Task RemoteAccessWithoutKeyIsSentToRegistration()
    {
        // AllowAutoRedirect is off so the 302 and its Location header reach the asserts instead of
        // being followed.
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var res = await http.GetAsync("http://127.0.0.1:8080/Platform/FirstShow.aspx");
        Assert.Equal(HttpStatusCode.Found, res.StatusCode);
        Assert.EndsWith("/Setting/Reg.aspx", res.Headers.Location.OriginalString);
    }

    [Fact]
    public async Task RegistrationReadsMachineAndShowsServerRefusal()
    {
        var s = new Site();
        Assert.NotEqual("", await s.Ajax("Setting_Reg", "GetHDid"));
        await s.Ajax("Setting_Reg", "GetMoAddress");
        var p = await s.Get("Setting/Reg.aspx");
        p = await s.PostBackImage(p, "btnSave", new() { ["tbName"] = "Acme" });
        Assert.Contains("alert('授权失败：授权服务器拒绝注册')", p.Html);
    }
}
