/*
 * Runs end-to-end tests of the Landmarks page. Each test signs in with a new Browser, clicks
 * through postbacks, then checks the alert text, the form fields and the landmarks rows through
 * psql. Names get a random suffix so runs sharing one database do not collide. Rows made by
 * Browser.Landmark skip the page, giving ready-made rows to edit or delete.
 */
using Xunit;

// Issue 3: each landmark job from its button, through the page's handler and the database, as group 1 sees it.
public class LandmarkTests
{
    /// <summary>
    /// Eight hex digits of a new Guid, for example "Gate 3f9a01bc", keep names from clashing with
    /// earlier rows that the duplicate-name check would refuse.
    /// </summary>
    static string NewName() => "Gate " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// The where text is pasted into the SQL, and the result is psql's text, so assertions compare
    /// strings such as "0".
    /// </summary>
    static string Count(string where) => Browser.Sql("select count(*) from landmarks where " + where);

    [Fact]
    public async Task AddStoresTheLandmarkListsItAndEmptiesTheForm()
    {
        var name = NewName();
        var browser = await Browser.SignIn(1);
        // Only the name, street and city are typed; every other field keeps what the loaded form
        // held.
        await browser.Click("lnkbtnSave", "txtLocationName", name, "txtstreet", "1 Main St", "txtcity", "Pune");

        Assert.Contains("alert('Location Details Saved Successfully')", browser.Html);
        Assert.Contains($"<td>{name}</td>", browser.Html);
        Assert.Equal("", browser.Field("txtLocationName"));
        // The stored row shows the page's values for a street address: type addr, radius 0, and
        // createdby 7, the EmpAutoID given at sign-in.
        Assert.Equal("addr|0|1 Main St|Pune|7", Browser.Sql($"select concat_ws('|', options, radius, address, city, createdby) from landmarks where locationname = '{name}'"));
    }

    [Fact]
    public async Task EditFillsTheFormFromTheRowAndSaveUpdatesIt()
    {
        var name = NewName();
        var id = Browser.Landmark(name);
        var browser = await Browser.SignIn(1);
        // The link's name is grid$row$control, where the row ID is "r" plus the landmark id, as
        // ASPxGridView.DataBind names its rows.
        await browser.Click($"grvLandmarks$r{id}$ibEdit");

        Assert.Equal(name, browser.Field("txtLocationName"));
        Assert.Equal("12.5", browser.Field("txtlat"));
        // Edit also selects the row's type in the drop-down, so the next Click posts ltlng.
        Assert.Contains("selected=\"selected\" value=\"ltlng\"", browser.Html);
        // Only the name changes; the check below shows radius, description and latitude kept from
        // the row.
        await browser.Click("lnkbtnSave", "txtLocationName", name + " B");
        Assert.Contains("alert('Location Details Modified Successfully')", browser.Html);
        Assert.Equal(name + " B|50|Gate|12.5", Browser.Sql($"select concat_ws('|', locationname, radius, description, latitude) from landmarks where id = {id}"));
    }

    [Fact]
    public async Task DeleteLinkRemovesItsLandmark()
    {
        // The new landmark's id is moved up by 40000, for example from 12 to 40012, and that is
        // the id the grid must show and then lose.
        var id = Browser.Sql($"update landmarks set id = id + 40000 where id = {Browser.Landmark(NewName())} returning id");
        var browser = await Browser.SignIn(1);
        await browser.Click($"grvLandmarks$r{id}$ibDelete");

        Assert.Contains("alert('Location Details Deleted Successfully')", browser.Html);
        // The page after the delete no longer holds that row's delete link.
        Assert.DoesNotContain($"r{id}$ibDelete", browser.Html);
        Assert.Equal("0", Count("id = " + id));
    }

    [Fact]
    public async Task DeleteRemovesEveryTickedLandmark()
    {
        string first = Browser.Landmark(NewName()), second = Browser.Landmark(NewName());
        var browser = await Browser.SignIn(1);
        // hdnSelectRow carries the ticked ids as "first,second", the comma-separated form that
        // DeleteGEOLocationDetails takes.
        await browser.Click("lnkbtnDelete", "hdnSelectRow", first + "," + second);

        Assert.Contains("alert('Location details was deleted Successfully')", browser.Html);
        Assert.Equal("0", Count($"id in ({first}, {second})"));
    }

    [Fact]
    public async Task CancelEmptiesTheFormAndLeavesEditMode()
    {
        // "Kept" is a fixed name that several rows may share, so the final check looks at this id
        // only.
        var id = Browser.Landmark("Kept");
        var browser = await Browser.SignIn(1);
        await browser.Click($"grvLandmarks$r{id}$ibEdit");
        await browser.Click("btnCancel");
        Assert.Equal("", browser.Field("txtLocationName"));

        // Saving after Cancel must insert a new row and leave the row that was being edited
        // unchanged.
        await browser.Click("lnkbtnSave", "txtLocationName", NewName(), "txtstreet", "2 Side St");
        Assert.Contains("alert('Location Details Saved Successfully')", browser.Html);
        Assert.Equal("1", Count($"id = {id} and locationname = 'Kept'"));
    }

    [Fact]
    public async Task LocateCallsTheMapWithTheTypedPlace()
    {
        var browser = await Browser.SignIn(1);
        // With type ltlng and typed coordinates, the reply must call showAddress() and keep the
        // typed latitude.
        await browser.Click("btnAddress", "ddlType", "ltlng", "txtlat", "12.5", "txtlong", "77.25");

        Assert.Contains("showAddress(); ", browser.Html);
        Assert.Equal("12.5", browser.Field("txtlat"));
    }

    [Fact]
    public async Task AddRefusesAnIncompleteOrRepeatedLandmark()
    {
        var taken = NewName();
        Browser.Landmark(taken);
        var name = NewName();
        var browser = await Browser.SignIn(1);

        // Each Click posts the form as the last reply left it, plus the typed values. The steps
        // break one thing each: no name, a taken name, no street, then for ltlng no latitude, no
        // longitude, and a radius that is not a number.
        await browser.Click("lnkbtnSave", "txtstreet", "1 Main St");
        Assert.Contains("alert('Enter Location Name')", browser.Html);
        await browser.Click("lnkbtnSave", "txtLocationName", taken);
        Assert.Contains("alert('Given Location Name is already available", browser.Html);
        await browser.Click("lnkbtnSave", "txtLocationName", name, "txtstreet", "");
        Assert.Contains("alert('Enter Address')", browser.Html);
        await browser.Click("lnkbtnSave", "ddlType", "ltlng", "txtlat", "", "txtlong", "77.25");
        Assert.Contains("alert('Enter Address')", browser.Html);
        await browser.Click("lnkbtnSave", "txtlat", "12.5", "txtlong", "");
        Assert.Contains("alert('Enter Address')", browser.Html);
        await browser.Click("lnkbtnSave", "txtlong", "77.25", "txtRadius", "ten");
        Assert.Contains("alert('Enter valid Radius')", browser.Html);
        // None of the refused saves stored the fresh name.
        Assert.Equal("0", Count($"locationname = '{name}'"));
    }

    [Fact]
    public async Task SavedStreetAddressReopensAsStreetAddressAndTheNextAddIsNew()
    {
        var name = NewName();
        var browser = await Browser.SignIn(1);
        await browser.Click("lnkbtnSave", "txtLocationName", name, "txtstreet", "1 Main St");
        var id = Browser.Sql($"select id from landmarks where locationname = '{name}'");
        await browser.Click($"grvLandmarks$r{id}$ibEdit");
        Assert.Contains("selected=\"selected\" value=\"addr\"", browser.Html);
        // This save runs in edit mode, so it sets radius 40000 on the existing row.
        await browser.Click("lnkbtnSave", "txtRadius", "40000");

        var next = NewName();
        // With no edit clicked since the last save, this one must insert a new row and not update
        // id again.
        await browser.Click("lnkbtnSave", "txtLocationName", next, "txtstreet", "3 Hill Rd");
        Assert.Contains("alert('Location Details Saved Successfully')", browser.Html);
        Assert.Equal("1", Count($"id = {id} and locationname = '{name}' and radius = 40000"));
        Assert.Equal("1", Count($"locationname = '{next}'"));
    }

    [Fact]
    public async Task LandmarkInUseOrNothingTickedIsNotDeleted()
    {
        string free = Browser.Landmark(NewName()), used = Browser.Landmark(NewName());
        // The employee_landmarks row ties the used landmark to employee 7.
        Browser.Sql($"insert into employee_landmarks values (7, {used})");
        var browser = await Browser.SignIn(1);
        // The used row's check box is disabled and it has no delete link, while the free row keeps
        // its link.
        Assert.Contains("disabled", browser.Tag($"grvLandmarks_r{used}_chkSelect"));
        Assert.DoesNotContain($"r{used}$ibDelete", browser.Html);
        Assert.Contains($"r{free}$ibDelete", browser.Html);

        // With one used id among those ticked, nothing is deleted and both rows stay.
        await browser.Click("lnkbtnDelete", "hdnSelectRow", free + "," + used);
        Assert.Contains("alert('Location cant be deleted')", browser.Html);
        Assert.Equal("2", Count($"id in ({free}, {used})"));
        await browser.Click("lnkbtnDelete", "hdnSelectRow", "");
        Assert.Contains("alert('Select at least one location to delete')", browser.Html);
    }

    [Fact]
    public async Task CancelDisablesTheFormForAGroupWithoutTheAddRight()
    {
        // "on conflict do nothing" lets every test that inserts this rights row share one
        // database.
        Browser.Sql("insert into usergroup_rights values (2, 286, 0, 1, 0, 0) on conflict do nothing");
        var browser = await Browser.SignIn(2);
        await browser.Click("btnCancel");

        // After Cancel, the form comes back disabled for a group without the add right.
        Assert.Contains("disabled", browser.Tag("txtLocationName"));
    }
}
