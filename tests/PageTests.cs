/*
 * Checks what the Landmarks page shows right after sign-in. Group 1 sees the form, the editing
 * controls and a stored landmark. Group 2 sees the list without editing controls. Group 3 ends on
 * MasterLandingPage.aspx, and a browser with no session ends on SignIn.axd.
 */
using Xunit;

// Issue 2: the Landmarks page opens for a signed-in user, with what the group's rights allow.
public class PageTests
{
    /// <summary>
    /// Each control name is searched as plain text in the page, so its absence means no editing
    /// control was rendered.
    /// </summary>
    static readonly string[] Editing = { "lnkbtnSave", "lnkbtnDelete", "ibEdit", "ibDelete" };

    [Fact]
    public async Task SignedInAdminSeesFormButtonsAndSavedLandmarks()
    {
        Browser.Landmark("Page Gate");
        var browser = await Browser.SignIn(1);

        Assert.Equal("/Masters_Landmarks.aspx", browser.Path);
        foreach (var text in Editing.Concat(new[] { ">Geofence Type<", ">Street Address<", ">Map Coordinates<", "&nbsp;&nbsp;Add</a>", "<td>Page Gate</td>" }))
            Assert.Contains(text, browser.Html);
    }

    [Fact]
    public async Task RightsDecideWhatEachGroupReaches()
    {
        Browser.Landmark("Rights Gate");
        Browser.Sql("insert into usergroup_rights values (2, 286, 0, 1, 0, 0) on conflict do nothing");

        var viewer = await Browser.SignIn(2);
        Assert.Equal("/Masters_Landmarks.aspx", viewer.Path);
        Assert.Contains("<td>Rights Gate</td>", viewer.Html);
        foreach (var control in Editing)
            Assert.DoesNotContain(control, viewer.Html);

        var noRights = await Browser.SignIn(3);
        Assert.Equal("/MasterLandingPage.aspx", noRights.Path);

        // This Browser never called SignIn, so it has no session and the login redirect takes it
        // to SignIn.axd.
        var stranger = new Browser();
        await stranger.Send(new HttpRequestMessage(HttpMethod.Get, "Masters_Landmarks.aspx"));
        Assert.Equal("/SignIn.axd", stranger.Path);
    }
}
