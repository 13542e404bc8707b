/*
 * Signs in through SignIn.axd and keeps the cookie-held session in one HttpClient. Postbacks are
 * made by scraping the inputs of the last page. Sql and Landmark reach the database through the
 * psql command line to set up and check rows. Send sets Html and Path on every request, so Click,
 * Tag and Field always work on the last page fetched.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

// Drives the site that run.sh serves as a browser does: a session cookie, and the whole form posted back on a click.
public class Browser
{
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://localhost:8080/") };
    public string Html = "", Path = "";

    public static async Task<Browser> SignIn(int group)
    {
        var browser = new Browser();
        // HttpClient follows redirects by default, so Html and Path come from the page reached in
        // the end.
        await browser.Send(new HttpRequestMessage(HttpMethod.Get, $"SignIn.axd?EmpAutoID=7&userGroup_Id={group}&UserGroupName=Group{group}"));
        return browser;
    }

    public async Task Send(HttpRequestMessage request)
    {
        var response = await http.SendAsync(request);
        // After redirects the response's RequestMessage carries the final URI, which is the page
        // that later postbacks go to.
        Path = response.RequestMessage!.RequestUri!.AbsolutePath;
        Html = await response.Content.ReadAsStringAsync();
    }

    // Clicks the page's control (a postback with __EVENTTARGET), after typing the given values into the form.
    public Task Click(string control, params string[] typed)
    {
        var form = new Dictionary<string, string>();
        // Only inputs whose tag begins with a hidden or text type are copied, for example
        // __VIEWSTATE and the text boxes. Check boxes are left out, and a later input with the
        // same name wins.
        foreach (Match input in Regex.Matches(Html, "<input type=\"(?:hidden|text)\"[^>]*>"))
            form[Attribute(input.Value, "name")] = Attribute(input.Value, "value");
        // The drop-down takes the first option marked selected anywhere in the page, or empty if
        // there is none; a typed ddlType pair still overrides it.
        form["ctl00$BodyContentPH$ddlType"] = Regex.Match(Html, "selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
        // typed holds name and value pairs, so ("txtcity", "Pune") sets
        // ctl00$BodyContentPH$txtcity.
        for (int i = 0; i < typed.Length; i += 2)
            form["ctl00$BodyContentPH$" + typed[i]] = typed[i + 1];
        form["__EVENTTARGET"] = "ctl00$BodyContentPH$" + control;
        return Send(new HttpRequestMessage(HttpMethod.Post, Path) { Content = new FormUrlEncodedContent(form) });
    }

    public string Tag(string id)
    {
        // Finds the first tag whose id is the control's client id under BodyContentPH, or returns
        // an empty string when there is none.
        return Regex.Match(Html, "<[^>]* id=\"ctl00_BodyContentPH_" + id + "\"[^>]*>").Value;
    }

    public string Field(string id)
    {
        return Attribute(Tag(id), "value");
    }

    static string Attribute(string tag, string name)
    {
        // Returns the HTML-decoded value of a double-quoted attribute, or an empty string when the
        // tag does not have it.
        return WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
    }

    public static string Sql(string sql)
    {
        // The flags -q, -t and -A make psql print bare values only, so count(*) reads back as "0"
        // and several rows come back on separate lines.
        var start = new ProcessStartInfo("psql") { RedirectStandardOutput = true, ArgumentList = { "-h", "localhost", "-U", "attendance", "-qtAc", sql, "attendance" } };
        start.Environment["PGPASSWORD"] = "attendance";
        using var psql = Process.Start(start)!;
        var output = psql.StandardOutput.ReadToEnd().Trim();
        psql.WaitForExit();
        return output;
    }

    // A landmark stored straight in the database; its id.
    public static string Landmark(string name)
    {
        // Uses fixed values: type ltlng, radius 50, description Gate, latitude 12.5 and longitude
        // 77.25, which the edit test reads back. "returning id" makes Sql give back the new id.
        return Sql($"insert into landmarks (options, locationname, radius, description, address, latitude, longitude, createdby) values ('ltlng', '{name}', 50, 'Gate', '1 Main St', '12.5', '77.25', '1') returning id");
    }
}
