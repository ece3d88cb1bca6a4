/*
 * Checks the shop pages a visitor sees: category lists, a single book, the cart and checkout,
 * search by author and price range, and the contact page. Books are added through the admin pages
 * by WithBook, with a separate code in each test.
 */
using System.Net;

[Collection("site")]
public class ShopTests(Site site)
{
    /// <summary>
    /// Adds a book in category "etext" as the admin, then returns a new client with no login.
    /// </summary>
    HttpClient WithBook(string code, int price = 500)
    {
        site.Admin().Post("Admin/products", $"code={code}&name=Book {code}&author=Allama_Iqbal&price={price}&category=etext", "photo=cover.png");
        return site.Client();
    }

    [Fact]
    public void ACategoryListsItsBooksOnly()
    {
        var c = WithBook("cat1");
        // A book stored under "etext" is listed under Ebooks and not under Enovel.
        Assert.Contains("href=\"/Home/single?code=cat1\"", c.Get("Home/products?cat=Ebooks").Body);
        Assert.DoesNotContain("cat1", c.Get("Home/products?cat=Enovel").Body);
        Assert.DoesNotContain("single?code", c.Get("Home/products?cat=unknown").Body);
    }

    [Fact]
    public async Task SingleShowsTheBookAndAnUnknownCodeIsNotFound()
    {
        var c = WithBook("one1");
        Assert.Contains("Book one1", c.Get("Home/single?code=one1").Body);
        // Uses GetAsync because the Get helper returns no status code.
        Assert.Equal(HttpStatusCode.NotFound, (await c.GetAsync("Home/single?code=none")).StatusCode);
    }

    [Fact]
    public void TheCartNeedsALoginAndCheckoutShowsItsTotals()
    {
        var c = WithBook("crt1", 700);
        var book = Http.FormOf(c.Get("Home/single?code=crt1").Body);
        // Without a login, saving to the cart sends the visitor back to the book page, and
        // viewCart sends them to the home page.
        Assert.Equal("/Home/single?code=crt1", c.Post("Home/saveCart", book).Path);
        Assert.Equal("/", c.Get("Home/viewCart").Path);
        c.Post("Home/register", AccountTests.Fields + "buyer", "photo=b.png");
        c.Post("Home/checkLogin", "uname=buyer&password=pw");
        var (path, cart) = c.Post("Home/saveCart", book);
        Assert.Equal("/Home/viewCart", path);
        Assert.Contains("Book crt1", cart);
        Assert.Contains("1 items, total 700", c.Get("Home/checkout").Body);
    }

    [Fact]
    public void SearchFindsBooksByAuthorAndPriceRange()
    {
        var c = WithBook("srch1");
        Assert.Equal("[\"100-1000\",\"1000-5000\",\"5000-10000\"]", c.Get("Home/getItem?searchtype=Price").Body);
        Assert.Contains("srch1", c.Post("Home/search", "type=Author&value=Allama_Iqbal").Body);
        // The default price of 500 falls inside the 100-1000 range and outside 1000-5000.
        Assert.Contains("srch1", c.Post("Home/search", "type=Price&value=100-1000").Body);
        Assert.DoesNotContain("srch1", c.Post("Home/search", "type=Price&value=1000-5000").Body);
    }

    [Fact]
    public void ContactAnswers() => Assert.Contains("<h2>Contact</h2>", site.Client().Get("Home/contact").Body);
}
