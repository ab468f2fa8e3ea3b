/*
 * Drives the running banner admin page end to end: Db inserts each test's pages, categories and
 * banners, Browser signs in, picks dropdowns and clicks row controls, and the assertions read back
 * rendered rows, dropdown options and redirects. Most tests make a fresh page so their rows stay
 * apart from other data. Open picks the page first and the category second, since the category
 * list is only filled after a page is chosen.
 */
using System.Net;
using Xunit;

public class BannerMasterTests
{
    const string NoRecords = "Sorry..!! No Records Found..!!";

    /// <summary>
    /// A productId of 0 skips the category step, so callers pass category ?? 0 for page mode.
    /// </summary>
    static Browser Open(int pageId, int productId = 0)
    {
        var browser = Browser.SignedIn();
        browser.Choose("ddlPageType", pageId);
        if (productId != 0)
        {
            browser.Choose("ddlCategory", productId);
        }
        return browser;
    }

    /// <summary>
    /// A new page; when inCategory, also a category of it for the test's banners, beside a banner of
    /// the page outside that category, which the category's list must leave out.
    /// </summary>
    static (int Page, int? Category) NewList(bool inCategory)
    {
        int page = Db.Page();
        if (!inCategory)
        {
            return (page, null);
        }
        // Order 0 sorts ahead of the test's banners, which start at 1, so if the category filter
        // failed, this page-level banner would show up as the first row.
        Db.Banner(page, null, 0);
        return (page, Db.Category(page, "Only"));
    }

    // Sign-in and first load

    [Fact]
    public void WithoutSessionThePageSendsToSignIn()
    {
        // A fresh Browser has no session cookie and follows no redirects, so the 302 and its
        // Location can be checked directly.
        var response = new Browser().Get("AdminBannerMaster.aspx");
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.Equal("/AdminLogin.aspx", response.Headers.Location.OriginalString);
    }

    [Fact]
    public void SignedInAdminSeesHeadingAndPagesFromDatabase()
    {
        // The Guid keeps the names unique, so IndexOf finds just these pages; the list is ordered
        // by id and second is inserted after first, so it sits directly below.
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

    // Browsing

    [Fact]
    public void PageModeListsBannersByDisplayOrder()
    {
        int page = Db.Page();
        // Inserted out of order so the list must follow DisplayOrder, not insertion order; the
        // middle one is inactive.
        int third = Db.Banner(page, null, 3), first = Db.Banner(page, null, 1), second = Db.Banner(page, null, 2, active: false);
        var browser = Open(page);
        Assert.Equal(new[] { first, second, third }, browser.Rows());
        Assert.Equal(new[] { second, third }, browser.Rows("btnup"));
        Assert.Equal(new[] { first, second }, browser.Rows("btndown"));
        Assert.Contains("src=\"banner1.jpg\"", browser.Html);
        // Each row's checkbox is disabled; group 1 succeeds when it is checked, so true, false,
        // true follows IsActive in display order.
        Assert.Equal(new[] { true, false, true }, System.Text.RegularExpressions.Regex.Matches(browser.Html, "\\$ckAct\" disabled=\"disabled\"( checked)?").Select(m => m.Groups[1].Success));
        Assert.True(browser.List("ddlCategory").Disabled);
    }

    [Fact]
    public void PageWithoutBannersShowsNoRecords()
    {
        var browser = Open(Db.Page());
        Assert.Contains(NoRecords, browser.Html);
        Assert.DoesNotContain("GrdBanner", browser.Html);
    }

    [Fact]
    public void CategoryModeFillsCategoriesThenListsTheChosenOne()
    {
        int page = Db.Page();
        // A page-level banner; because the page has categories, it must not be listed before a
        // category is chosen.
        Db.Banner(page, null, 1);
        int shoes = Db.Category(page, "Shoes"), hats = Db.Category(page, "Hats");
        int shoe2 = Db.Banner(page, shoes, 2), shoe1 = Db.Banner(page, shoes, 1);
        Db.Banner(page, hats, 3);
        var browser = Open(page);
        var categories = browser.List("ddlCategory");
        // Options are sorted by name, so Hats comes before Shoes even though it was inserted
        // after.
        Assert.Equal(new[] { "0:-Select-", hats + ":Hats", shoes + ":Shoes" }, categories.Options);
        Assert.False(categories.Disabled);
        Assert.DoesNotContain("GrdBanner", browser.Html);

        browser.Choose("ddlCategory", shoes);
        Assert.Equal(new[] { shoe1, shoe2 }, browser.Rows());
        Assert.Equal(new[] { shoe2 }, browser.Rows("btnup"));

        browser.Choose("ddlCategory", 0);
        Assert.Contains(NoRecords, browser.Html);
        Assert.DoesNotContain("GrdBanner", browser.Html);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PagerShowsTheEleventhBannerOnPageTwo(bool inCategory)
    {
        var (page, category) = NewList(inCategory);
        // Orders 1 to 11: the first grid page holds ten, so only the eleventh moves to page two.
        var banners = Enumerable.Range(1, 11).Select(order => Db.Banner(page, category, order)).ToList();
        var browser = Open(page, category ?? 0);
        Assert.Equal(banners.Take(10), browser.Rows());

        // Posts the GridView's own pager event, as its page 2 link would.
        browser.Post(Browser.Content + "GrdBanner", "__EVENTARGUMENT", "Page$2");
        Assert.Equal(new[] { banners[10] }, browser.Rows());
    }

    // Deleting and moving

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DeleteRemovesTheBannerAndShowsTheListAgain(bool inCategory)
    {
        var (page, category) = NewList(inCategory);
        int first = Db.Banner(page, category, 1), second = Db.Banner(page, category, 2), third = Db.Banner(page, category, 3);
        var browser = Open(page, category ?? 0);

        // With no value, Click posts the image button's .x and .y, as a click on the delete image
        // does.
        browser.Click("imgbtn1", second);
        Assert.Equal(0, Db.Scalar("SELECT count(*) FROM BannerMaster WHERE BannerID = $1", second));
        Assert.Equal(new[] { first, third }, browser.Rows());
    }

    [Fact]
    public void UpAndDownSwapWithTheNeighbourInPageMode()
    {
        int page = Db.Page();
        int a = Db.Banner(page, null, 1), b = Db.Banner(page, null, 2), c = Db.Banner(page, null, 3);
        var browser = Open(page);

        // c (3) swaps with b (2), giving a, c, b; then a (1) swaps down with c, which now holds 2.
        browser.Click("btnup", c, "Up");
        Assert.Equal(new[] { a, c, b }, browser.Rows());
        browser.Click("btndown", a, "Down");
        Assert.Equal(new[] { c, a, b }, browser.Rows());
        Assert.Equal(new[] { a, b }, browser.Rows("btnup"));
        Assert.Equal(new[] { c, a }, browser.Rows("btndown"));
    }

    [Fact]
    public void MoveInCategoryModeLeavesOtherCategoryAsItWas()
    {
        int page = Db.Page();
        int mine = Db.Category(page, "Mine"), other = Db.Category(page, "Other");
        // The orders interleave the two categories: within the page, a2's upper neighbour is b1
        // (2), but within Mine it is a1 (1), so a correct swap leaves b1 and b2 at 2 and 4.
        int a1 = Db.Banner(page, mine, 1), b1 = Db.Banner(page, other, 2), a2 = Db.Banner(page, mine, 3), b2 = Db.Banner(page, other, 4);
        var browser = Open(page, mine);

        browser.Click("btnup", a2, "Up");
        Assert.Equal(new[] { a2, a1 }, browser.Rows());
        Assert.Equal(new[] { 2, 4 }, new[] { b1, b2 }.Select(id => Db.Scalar("SELECT DisplayOrder FROM BannerMaster WHERE BannerID = $1", id)));
    }

    // Leaving the list

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BannerImageOpensTheEditorForThatList(bool inCategory)
    {
        var (page, category) = NewList(inCategory);
        int banner = Db.Banner(page, category, 1);
        // Without categories, the list is reached from another page's category, which must not reach the link.
        var (other, otherCategory) = NewList(true);
        var browser = category == null ? Open(other, otherCategory.Value) : Open(page, category.Value);
        if (category == null)
        {
            browser.Choose("ddlPageType", page);
        }

        var response = browser.Click("ImgBanner", banner);
        // Page mode expects ProdID -1 rather than 0; category mode expects the category's own id.
        Assert.Equal("/AddBanner.aspx?BannerID=" + banner + "&WebPageID=" + page + "&ProdID=" + (category ?? -1), response.Headers.Location.OriginalString);
    }

    [Fact]
    public void ToolbarAddAndCancelLeaveTheList()
    {
        var browser = Browser.SignedIn();
        // The master page's toolbar buttons post under ctl00; Add opens the editor with every id
        // at 0, and Cancel goes back to the admin home.
        Assert.Equal("/AddBanner.aspx?BannerID=0&WebPageID=0&ProdID=0", browser.Post("", "ctl00$btnAdd", "Add").Headers.Location.OriginalString);
        Assert.Equal("/Admin/Default.aspx", browser.Post("", "ctl00$btnCancel", "Cancel").Headers.Location.OriginalString);
    }
}
