using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

// Copies the built site (src/) to a temporary folder with a fresh database, serves it there with start.sh
// on port 8190 with a user "admin" made admin, and stops it at the end. Each Client() keeps its own cookies, so its own session.
public class Site : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string Dir = Directory.CreateTempSubdirectory().FullName;
    readonly Process server;

    public Site()
    {
        Process.Start("cp", ["-r", Root + "/src/.", Dir]).WaitForExit();
        File.Delete(Dir + "/App_Data/MyDatabase.sqlite");
        if (Directory.Exists(Dir + "/Files")) Directory.Delete(Dir + "/Files", true);
        server = Process.Start(Root + "/start.sh", ["8190", Dir]);
        for (var until = DateTime.Now.AddMinutes(3); ; Thread.Sleep(1000))
        {
            try { if (Client().GetAsync("").Result.IsSuccessStatusCode) break; } catch (AggregateException) { }
            if (DateTime.Now > until) throw new TimeoutException("the site did not start");
        }
        Client().Post("Home/register", AccountTests.Fields + "admin", "photo=me.png");
        Process.Start("sqlite3", [Dir + "/App_Data/MyDatabase.sqlite", "UPDATE SignUps SET type = 'admin' WHERE uname = 'admin'"]).WaitForExit();
    }

    // A client logged in as the admin that the site was given above.
    public HttpClient Admin()
    {
        var c = Client();
        c.Post("Home/checkLogin", "uname=admin&password=pw");
        return c;
    }

    public HttpClient Client() => new(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri("http://127.0.0.1:8190/"), Timeout = TimeSpan.FromMinutes(2) };

    public void Dispose()
    {
        server.Kill(true);
        Directory.Delete(Dir, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

public static class Http
{
    // Where the request ended after redirects, and the page it got there.
    public static (string Path, string Body) Get(this HttpClient c, string url) => Read(c.GetAsync(url).Result);

    // Posts "a=1&b=2" as a multipart form, with a small file for the input named in "input=name.png".
    public static (string Path, string Body) Post(this HttpClient c, string url, string fields, string file = null)
    {
        var form = new MultipartFormDataContent();
        foreach (var kv in fields.Split('&').Select(f => f.Split('=', 2))) form.Add(new StringContent(kv[1]), kv[0]);
        if (file != null) form.Add(new ByteArrayContent("img"u8.ToArray()), file.Split('=')[0], file.Split('=')[1]);
        return Read(c.PostAsync(url, form).Result);
    }

    // The fields of the form on a page, as Post takes them.
    public static string FormOf(string page) => string.Join("&", Regex.Matches(page,
        "name=\"(\\w+)\" type=\"(?:hidden|text)\" value=\"([^\"]*)\"").Select(m => m.Groups[1] + "=" + WebUtility.HtmlDecode(m.Groups[2].Value)));

    // The photo file name that a profile or book form keeps.
    public static string PhotoOf(string page) => Regex.Match(page, "name=\"photo\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

    static (string, string) Read(HttpResponseMessage r) =>
        (r.RequestMessage!.RequestUri!.PathAndQuery, r.Content.ReadAsStringAsync().Result);
}
