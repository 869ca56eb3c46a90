/*
 * Wraps one HttpClient and its CookieContainer per Site, so each Site is one browser session.
 * Tests call Get for a page, then PostBack or PostBackImage on that Page. Both rebuild the form
 * from the fields Page parsed out of the HTML and post it back to the page's own URL. Ajax posts
 * JSON arguments straight to the AjaxPro handler. Every page response passes through Read, which
 * fails the test on any status but 200 and keeps the final URL after redirects.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

// Drives the running site over HTTP as a browser does: pages, Web Forms postbacks and [AjaxMethod] calls.
public class Site
{
    public const string Root = "http://localhost:8080/";
    /// <summary>
    /// Given to the handler so the login cookie carries over to later calls; tests also read
    /// cookies from it.
    /// </summary>
    public readonly CookieContainer Cookies = new CookieContainer();
    readonly HttpClient http;

    public Site()
    {
        // Redirects are followed, so a page that sends the user elsewhere, such as to Refuse.aspx,
        // shows up in the Page's Url.
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { BaseAddress = new Uri(Root) };
    }

    public static async Task<Site> Login(string user = "admin", string password = "admin")
    {
        var s = new Site();
        var p = await s.Get("Index.aspx");
        p = await s.PostBackImage(p, "btnLogin", new() { ["tbUserName"] = user, ["tbPassword"] = password });
        // A failed login stays on Index.aspx, so this assert stops the test at once.
        Assert.Contains("MainFrame.aspx", p.Url);
        return s;
    }

    public async Task<Page> Get(string path) => await Read(await http.GetAsync(path));

    // a Button or a __doPostBack target (LinkButton, GridView command ...)
    public Task<Page> PostBack(Page page, string target, Dictionary<string, string> fields = null, string argument = "")
    {
        var form = page.Form(fields);
        // A target that is a form field or a submit button is posted under its own name, as a
        // browser click sends it. Anything else goes through __EVENTTARGET and __EVENTARGUMENT, as
        // __doPostBack sets them. The submit check accepts the name attribute before or after
        // type.
        if (page.Fields.ContainsKey(target) || Regex.IsMatch(page.Html, "name=\"" + Regex.Escape(target) + "\"[^>]*type=\"submit\"|type=\"submit\"[^>]*name=\"" + Regex.Escape(target) + "\""))
            form[target] = page.Fields.GetValueOrDefault(target, "");
        else { form["__EVENTTARGET"] = target; form["__EVENTARGUMENT"] = argument; }
        return Post(page.Url, form);
    }

    public Task<Page> PostBackImage(Page page, string name, Dictionary<string, string> fields = null)
    {
        var form = page.Form(fields);
        // Web Forms detects an image button click by its name.x and name.y coordinates; any values
        // work.
        form[name + ".x"] = "1";
        form[name + ".y"] = "1";
        return Post(page.Url, form);
    }

    async Task<Page> Post(string url, Dictionary<string, string> form) =>
        await Read(await http.PostAsync(url, new FormUrlEncodedContent(form)));

    // as the page script calls Type.Method(arg, ..., callback): returns res.value as text (JSON for arrays and objects)
    public async Task<string> Ajax(string type, string method, params object[] args)
    {
        // The URL names the server type and the method goes in the X-AjaxPro-Method header;
        // arguments are a JSON array in call order, so bools and ints keep their JSON types.
        var req = new HttpRequestMessage(HttpMethod.Post, "ajaxpro/" + type + ",Program.ashx")
        {
            Content = new StringContent(JsonSerializer.Serialize(args), System.Text.Encoding.UTF8, "application/json")
        };
        req.Headers.Add("X-AjaxPro-Method", method);
        var res = await http.SendAsync(req);
        var json = JsonDocument.Parse(await res.Content.ReadAsStringAsync()).RootElement;
        // A server-side error comes back as an error property and is rethrown as a plain
        // Exception, the exact type Assert.ThrowsAsync<Exception> in the tests requires.
        if (json.TryGetProperty("error", out var error)) throw new Exception(error.GetString());
        var value = json.GetProperty("value");
        // Strings come back unquoted; numbers, arrays and objects come back as their JSON text,
        // e.g. 42 or [{...}].
        return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
    }

    async Task<Page> Read(HttpResponseMessage res)
    {
        var html = await res.Content.ReadAsStringAsync();
        // The message holds the URL, status and body, so a server error page shows in the test
        // output.
        Assert.True(res.StatusCode == HttpStatusCode.OK, res.RequestMessage.RequestUri + " " + res.StatusCode + "\n" + html);
        // RequestMessage.RequestUri is the last request after redirects.
        return new Page(res.RequestMessage.RequestUri.ToString(), html);
    }
}

/// <summary>
/// Holds a page's URL and HTML and the field values a browser would post from it.
/// </summary>
public class Page
{
    public readonly string Url, Html;
    /// <summary>
    /// Keyed by name; a later control with the same name overwrites an earlier one.
    /// </summary>
    public readonly Dictionary<string, string> Fields = new();

    public Page(string url, string html)
    {
        Url = url;
        Html = html;
        foreach (Match m in Regex.Matches(html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
            // Buttons and file inputs are left out, since a browser posts them only when clicked
            // or chosen.
            if (name == null || type is "submit" or "image" or "button" or "file") continue;
            // Unchecked boxes and radios are skipped, so a radio group keeps only its checked
            // value.
            if (type is "checkbox" or "radio" && !Regex.IsMatch(m.Value, @"\bchecked\b")) continue;
            // A checkbox without a value posts on, as browsers do; values are HTML-decoded back to
            // the text the user sees.
            Fields[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type is "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            Fields[Attr(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        foreach (Match m in Regex.Matches(html, @"<select\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[1].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
            // A select posts its option marked selected, else its first option; a select with no
            // options is left out.
            var selected = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (Attr(m.Value, "name") is string name && selected != null) Fields[name] = WebUtility.HtmlDecode(Attr(selected.Value, "value") ?? "");
        }
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
        // Group 2 holds a double-quoted value and group 3 a single-quoted one; null means the
        // attribute is absent, which callers turn into defaults.
        return m.Success ? m.Groups[2].Success && m.Groups[1].Value.StartsWith("\"") ? m.Groups[2].Value : m.Groups[3].Value : null;
    }

    // the form as posted, with the given fields changed (a null value drops the field, e.g. an unticked checkbox)
    public Dictionary<string, string> Form(Dictionary<string, string> fields)
    {
        var form = new Dictionary<string, string>(Fields);
        // E.g. fields {tbName: "x", cb: null} sets tbName to x and removes cb.
        foreach (var f in fields ?? new()) if (f.Value == null) form.Remove(f.Key); else form[f.Key] = f.Value;
        return form;
    }
}
