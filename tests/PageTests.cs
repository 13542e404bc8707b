using Xunit;

// Issue 2: the Landmarks page opens for a signed-in user, with what the group's rights allow.
public class PageTests
{
    [Fact]
    public async Task SignedInAdminSeesFormButtonsAndSavedLandmarks()
    {
        Browser.Landmark("Page Gate");
        var browser = await Browser.SignIn(1);

        Assert.Equal("/Masters_Landmarks.aspx", browser.Path);
        Assert.Contains(">Geofence Type<", browser.Html);
        Assert.Contains(">Street Address<", browser.Html);
        Assert.Contains(">Map Coordinates<", browser.Html);
        Assert.Contains("&nbsp;&nbsp;Add</a>", browser.Html);
        Assert.Contains("lnkbtnDelete", browser.Html);
        Assert.Contains("ibEdit", browser.Html);
        Assert.Contains("ibDelete", browser.Html);
        Assert.Contains("<td>Page Gate</td>", browser.Html);
    }

    [Fact]
    public async Task RightsDecideWhatEachGroupReaches()
    {
        Browser.Landmark("Rights Gate");
        Browser.Sql("insert into usergroup_rights values (2, 286, 0, 1, 0, 0) on conflict do nothing");

        var viewer = await Browser.SignIn(2);
        Assert.Equal("/Masters_Landmarks.aspx", viewer.Path);
        Assert.Contains("<td>Rights Gate</td>", viewer.Html);
        Assert.DoesNotContain("lnkbtnSave", viewer.Html);
        Assert.DoesNotContain("lnkbtnDelete", viewer.Html);
        Assert.DoesNotContain("ibEdit", viewer.Html);
        Assert.DoesNotContain("ibDelete", viewer.Html);

        var noRights = await Browser.SignIn(3);
        Assert.Equal("/MasterLandingPage.aspx", noRights.Path);

        var stranger = new Browser();
        await stranger.Send(new HttpRequestMessage(HttpMethod.Get, "Masters_Landmarks.aspx"));
        Assert.Equal("/SignIn.axd", stranger.Path);
    }
}
