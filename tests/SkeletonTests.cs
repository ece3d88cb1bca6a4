/// <summary>
/// Checks that the home page carries the layout's navigation links and search form, and that
/// checkUser answers "false" for a name never registered.
/// </summary>
[Collection("site")]
public class SkeletonTests(Site site)
{
    [Fact]
    public void HomePageShowsTheLayoutNavigation()
    {
        var (_, body) = site.Client().Get("");
        Assert.Contains("href=\"/Home/contact\"", body);
        Assert.Contains("href=\"/Home/products?cat=Ebooks\"", body);
        Assert.Contains("href=\"/Home/login\"", body);
        Assert.Contains("action=\"/Home/search\"", body);
    }

    [Fact]
    public void CheckUserAsksTheDatabase() => Assert.Equal("false", site.Client().Get("Home/checkUser?uname=someone-unknown").Body);
}
