using System.Net;
using System.Text.RegularExpressions;
using Npgsql;

/// <summary>
/// Uses the running site as a browser does: keeps the session cookie, posts a page back with its
/// hidden fields and the fields the admin has set, and leaves redirects unfollowed.
/// </summary>
public class Browser
{
    public const string Content = "ctl00$ContentPlaceHolder1$";
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    readonly Dictionary<string, string> form = new Dictionary<string, string>();
    string path;
    public string Html = "";

    public HttpResponseMessage Get(string path)
    {
        this.path = path;
        return Keep(client.GetAsync(path).Result);
    }

    /// <summary>Posts the page back as its control named target would; fields are name, value pairs.</summary>
    public HttpResponseMessage Post(string target, params string[] fields)
    {
        // A browser leaves a disabled list out of the post.
        var post = new Dictionary<string, string>(form.Where(field => !List(field.Key.Substring(Content.Length)).Disabled));
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
        {
            post[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        }
        post["__EVENTTARGET"] = target;
        for (int i = 0; i < fields.Length; i += 2)
        {
            post[fields[i]] = fields[i + 1];
        }
        return Keep(client.PostAsync(path, new FormUrlEncodedContent(post)).Result);
    }

    HttpResponseMessage Keep(HttpResponseMessage response)
    {
        if (response.StatusCode == HttpStatusCode.OK)
        {
            Html = response.Content.ReadAsStringAsync().Result;
        }
        return response;
    }

    /// <summary>Signs in through the stand-in and opens the banner page.</summary>
    public static Browser SignedIn()
    {
        var browser = new Browser();
        browser.Get("AdminLogin.aspx");
        browser.Post("", "txtName", "admin", "btnSignIn", "Sign in");
        browser.Get("AdminBannerMaster.aspx");
        return browser;
    }

    /// <summary>Picks a value in the page's dropdown, as its change does.</summary>
    public void Choose(string list, int value)
    {
        form[Content + list] = value.ToString();
        Post(Content + list);
    }

    /// <summary>Clicks the control of the banner's row: an image button when value is null.</summary>
    public HttpResponseMessage Click(string control, int bannerId, string value = null)
    {
        string name = Regex.Match(Html, "name=\"([^\"]*\\$" + control + ")\"[^>]*BannerID=\"" + bannerId + "\"").Groups[1].Value;
        return value == null ? Post("", name + ".x", "1", name + ".y", "1") : Post("", name, value);
    }

    /// <summary>The banners whose rows show the control, top to bottom.</summary>
    public List<int> Rows(string control = "ImgBanner")
    {
        return Regex.Matches(Html, "\\$" + control + "\"[^>]*BannerID=\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToList();
    }

    /// <summary>The dropdown's options as "value:text", and whether it is disabled.</summary>
    public (List<string> Options, bool Disabled) List(string list)
    {
        string select = Regex.Match(Html, "<select name=\"[^\"]*\\$" + list + "\".*?</select>", RegexOptions.Singleline).Value;
        var options = Regex.Matches(select, "value=\"([^\"]*)\">([^<]*)<").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).ToList();
        return (options, select.Contains("disabled=\"disabled\""));
    }
}

/// <summary>Puts each test's own rows into the site's database.</summary>
public static class Db
{
    static readonly NpgsqlDataSource source = NpgsqlDataSource.Create("Host=localhost;Database=bannermaster;Username=bannermaster;Password=bannermaster");

    public static int Scalar(string sql, params object[] values)
    {
        using var command = source.CreateCommand(sql);
        foreach (object value in values)
        {
            command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
        }
        return Convert.ToInt32(command.ExecuteScalar());
    }

    public static int Page(string name = null)
    {
        return Scalar("INSERT INTO WebsitePageMaster (Page) VALUES ($1) RETURNING WebsitePageMasterId", name ?? "Page " + Guid.NewGuid());
    }

    public static int Category(int pageId, string name)
    {
        return Scalar("INSERT INTO CategoryMaster (Category, WebsitePageMasterId) VALUES ($1, $2) RETURNING ProductId", name, pageId);
    }

    public static int Banner(int pageId, int? productId, int displayOrder, bool active = true)
    {
        return Scalar("INSERT INTO BannerMaster (WebsitePageMasterId, ProductId, BannerImage1, IsActive, DisplayOrder) VALUES ($1, $2, $3, $4, $5) RETURNING BannerID",
            pageId, productId, "banner" + displayOrder + ".jpg", active, displayOrder);
    }
}
