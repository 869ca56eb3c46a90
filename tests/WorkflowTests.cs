/*
 * Tests adding workflow items and viewing them. Admin finds a reviewer id for the Save call by
 * searching each department's users in turn. The tests then check that an item appears on the
 * start page only when sent for review, and that its view page shows its fields, reviewer and
 * attachment.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

public class WorkflowTests
{
    // 审核人：在 Ui/ChooseDU 里按部门找到"管理员"
    static async Task<string> Admin(Site s, Page p)
    {
        // Only the options of the ChooseDU1_ddlDept select are scanned, in page order; the first
        // user whose U_ZName equals the literal wins.
        var depts = Regex.Match(p.Html, "id=\"ChooseDU1_ddlDept\".*?</select>", RegexOptions.Singleline).Value;
        foreach (Match d in Regex.Matches(depts, "value=\"(\\d+)\""))
            foreach (var u in JsonDocument.Parse(await s.Ajax("Ui_ChooseDU", "GetUserList", int.Parse(d.Groups[1].Value))).RootElement.EnumerateArray())
                if (u.GetProperty("U_ZName").GetString() == "管理员") return u.GetProperty("UserID").ToString();
        // Reached only when no department lists that user.
        throw new Exception("no reviewer");
    }

    [Fact]
    public async Task AddSendsForReviewOnlyWhenTicked()
    {
        var s = await Site.Login();
        var p = await s.Get("Workflow/WorkflowAdd.aspx");
        var me = await Admin(s, p);
        string kept = "w" + Guid.NewGuid().ToString("N")[..8], sent = kept + "s";
        // The bool argument decides sending for review; the same reviewer is given both times.
        Assert.Equal("1", await s.Ajax("Workflow_WorkflowAdd", "Save", "0", kept, "", "", false, me));
        Assert.Equal("1", await s.Ajax("Workflow_WorkflowAdd", "Save", "0", sent, "", "", true, me));
        var html = (await s.Get("Platform/FirstShow.aspx")).Html;
        Assert.Contains(">" + sent + "<", html);
        Assert.DoesNotContain(">" + kept + "<", html);
    }

    [Fact]
    public async Task ViewFromApprovalListShowsItemReviewerAndAttachment()
    {
        var s = await Site.Login();
        var p = await s.Get("Workflow/WorkflowAdd.aspx");
        // The first option with a nonzero value gives the category id and its shown name.
        var cs = Regex.Match(p.Html, "<option value=\"([1-9]\\d*)\">([^<]+)</option>");
        var path = await MeetingTests.Upload(s, "plan.txt", "plan text");
        var name = "w" + Guid.NewGuid().ToString("N")[..8];
        // The attachment is passed as path~filename; the content holds markup to check that it is
        // shown unencoded.
        Assert.Equal("1", await s.Ajax("Workflow_WorkflowAdd", "Save", cs.Groups[1].Value, name, "内容<b>一</b>", path + "~plan.txt", true, await Admin(s, p)));
        var html = (await s.Get("Workflow/WorkflowView.aspx?id=" + await MeetingTests.Link(s, "Workflow/WorkflowView.aspx", name))).Html;
        foreach (var text in new[] { name, ">" + cs.Groups[2].Value + "<", "<span id=\"lbUName\">管理员</span>", "内容<b>一</b>", "href=\"" + path + "\">plan.txt<" })
            Assert.Contains(text, html);
        Assert.Matches("id=\"divReview\">[^<]*管理员", html);
        // The saved file is served back with its text.
        Assert.Equal("plan text", (await s.Get(path)).Html);
    }
}
