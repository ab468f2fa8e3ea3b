using System.Net;
using Xunit;

public class BannerMasterTests
{
    // Sign-in and first load

    [Fact]
    public void WithoutSessionThePageSendsToSignIn()
    {
        var response = new Browser().Get("AdminBannerMaster.aspx");
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.Equal("/AdminLogin.aspx", response.Headers.Location.OriginalString);
    }

    [Fact]
    public void SignedInAdminSeesHeadingAndPagesFromDatabase()
    {
        string name = "Page " + Guid.NewGuid();
        int first = Db.Page(name + " a"), second = Db.Page(name + " b");
        var browser = Browser.SignedIn();
        Assert.Contains(">Banner Master</span>", browser.Html);
        var pages = browser.List("ddlPageType").Options;
        Assert.Equal("0:-Select-", pages[0]);
        int at = pages.IndexOf(first + ":" + name + " a");
        Assert.True(at > 0);
        Assert.Equal(second + ":" + name + " b", pages[at + 1]);
        Assert.True(browser.List("ddlCategory").Disabled);
    }
}
