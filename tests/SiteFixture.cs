/*
 * Gives the xUnit tests one running copy of the site per collection, a way to run SQL on its
 * database, and a browser that posts forms back. Tests call Reset, seed rows with Sql, and then
 * drive pages through a Browser, usually one from SignedIn. The Browser keeps its cookies, so the
 * session survives between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Copies the built site to a temporary folder, starts it with run.sh on free ports and ends it afterwards.
public sealed class SiteFixture : IDisposable
{
    public readonly string Site = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));
    public readonly string BaseUrl;
    readonly Process server;

    public SiteFixture()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "run.sh"))) root = Path.GetDirectoryName(root);
        string src = Path.Combine(root, "src");
        foreach (string dir in Directory.GetDirectories(src, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(src, Site));
        foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith("shop.db")))
            File.Copy(file, file.Replace(src, Site));
        int port = FreePort();
        // The trailing slash makes relative paths such as order/order.aspx resolve under priretra/
        // instead of replacing its last segment.
        BaseUrl = "http://127.0.0.1:" + port + "/priretra/";
        var start = new ProcessStartInfo("bash", Path.Combine(root, "run.sh")) { RedirectStandardOutput = true };
        start.Environment["SITE"] = Site;
        start.Environment["PORT"] = port.ToString();
        start.Environment["FASTCGI_PORT"] = FreePort().ToString();
        server = Process.Start(start);
        using var http = new HttpClient();
        for (int i = 0; ; i++)
        {
            // Polls every 500 ms. Connection failures are swallowed only while i is below 120,
            // about a minute; after that the exception escapes and the fixture fails to start.
            try { if (http.GetAsync(BaseUrl + "login.aspx").Result.StatusCode == HttpStatusCode.OK) break; }
            catch (AggregateException) when (i < 120) { }
            Thread.Sleep(500);
        }
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // Runs SQL on the site's database with sqlite3 and returns what it prints.
    public string Sql(string sql)
    {
        var start = new ProcessStartInfo("sqlite3", Path.Combine(Site, "App_Data", "shop.db")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var p = Process.Start(start);
        // Closing standard input lets sqlite3 run the statements and exit. Output is read to the
        // end before WaitForExit, so a full pipe cannot block the tool.
        p.StandardInput.Write(sql);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return output;
    }

    // Empties every table but the shop's settings row, so that each test sees only its own rows.
    public void Reset()
    {
        string tables = Sql("select name from sqlite_master where type='table' and name<>'DB_Shopconfig';");
        // sqlite_master also lists sqlite_sequence when a table uses AUTOINCREMENT. Emptying it
        // restarts ids at 1 along with the tables, which the tests' fixed ids expect.
        Sql(string.Concat(tables.Split('\n').Select(t => "delete from " + t + ";")));
    }

    // A browser signed in as admin.
    public Browser SignedIn()
    {
        var browser = new Browser(BaseUrl);
        string page = browser.Get("login.aspx");
        browser.Post("login.aspx", page, ("adminname", "admin"), ("adminpass", "admin"), ("ImageButton1.x", "1"), ("ImageButton1.y", "1"));
        return browser;
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree, so children of run.sh stop too.
        server.Kill(true);
        server.WaitForExit();
        Directory.Delete(Site, true);
    }
}

/// <summary>
/// Every class in the "site" collection shares one SiteFixture, and xUnit runs a collection's tests
/// one at a time, so each test's Reset is what keeps them apart.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

// Gets pages and posts their forms back as a browser does: every field with its current value, then the given ones.
public sealed class Browser
{
    readonly HttpClient http;
    public Browser(string baseUrl)
    {
        // The cookie container keeps the session cookie across requests, so one Browser stays
        // signed in.
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
    }

    // The address of the last page, after redirects.
    public Uri Url { get; private set; }

    public string Get(string path) => Read(http.GetAsync(path).Result);

    string Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri;
        return response.Content.ReadAsStringAsync().Result;
    }

    // Goes where a page's script sends the browser (window.location.href='…').
    public string Follow(string page) => Get(new Uri(Url, Regex.Match(page, "location.href='([^']+)'").Groups[1].Value).ToString());

    public string Post(string path, string page, params (string name, string value)[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(page, "<input[^>]*>"))
        {
            var attrs = Regex.Matches(input.Value, "([\\w:-]+)(?:=(?:\"([^\"]*)\"|'([^']*)'))?").GroupBy(a => a.Groups[1].Value)
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value + g.First().Groups[3].Value));
            attrs.TryGetValue("type", out string type);
            // Attributes may be double-quoted, single-quoted or bare, as with checked, and a
            // repeated attribute keeps its first value. Image and submit inputs are dropped, so
            // only a button named through fields counts as pressed.
            if (!attrs.ContainsKey("name") || type == "image" || type == "submit") continue;
            if ((type == "checkbox" || type == "radio") && !attrs.ContainsKey("checked")) continue;
            // A checked checkbox without a value posts "on", as browsers do; any other input
            // without a value posts an empty string.
            form[attrs["name"]] = attrs.TryGetValue("value", out string value) || type != "checkbox" ? value ?? "" : "on";
        }
        foreach (Match select in Regex.Matches(page, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Groups[2].Value, "<option([^>]*)>");
            // The first option containing "selected" wins, otherwise the first option. Only a
            // double-quoted value is read, so value='…' posts an empty string.
            var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) form[select.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(chosen.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        foreach (Match area in Regex.Matches(page, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
        foreach (var (name, value) in fields) form[name] = value;
        return Read(http.PostAsync(path, new FormUrlEncodedContent(form)).Result);
    }

    // Posts the form back with an ImageButton clicked.
    public string Click(string path, string page, string button, params (string, string)[] fields) =>
        Post(path, page, fields.Concat(new[] { (button + ".x", "1"), (button + ".y", "1") }).ToArray());
}
