using System.Diagnostics;
using System.Text.RegularExpressions;

[Collection("site")]
public class AdminTests(Site site)
{
    const string Book = "name=Poems&author=Wasi_shah&price=500&category=upoetry";

    [Fact]
    public void AnAddedBookIsListedEditedAndDeleted()
    {
        var c = site.Client();
        Assert.Equal("/", c.Post("Admin/products", "code=adm1&" + Book, "photo=adm1.png").Path);
        Assert.Contains("adm1: Poems by Wasi_shah, price 500", c.Get("Admin/viewProducts").Body);
        Assert.True(File.Exists(site.Dir + "/Files/adm1.png"));
        Assert.Equal("true", c.Get("Admin/checkUser?code=adm1").Body);

        var form = Http.FormOf(c.Get("Admin/edit?code=adm1").Body).Replace("price=500", "price=900");
        Assert.Contains("adm1: Poems by Wasi_shah, price 900, upoetry", c.Post("Admin/edit", form + "&category=upoetry").Body);
        Assert.Contains("value=\"adm1.png\"", c.Get("Admin/edit?code=adm1").Body);

        Assert.Equal("/Admin/viewProducts", c.Get("Admin/DeleteProduct?code=adm1").Path);
        Assert.Equal("false", c.Get("Admin/checkUser?code=adm1").Body);
    }

    [Fact]
    public void AddingABookWithAnEmptyFieldShowsTheFormAgain()
    {
        var c = site.Client();
        Assert.Contains("This field is required", c.Post("Admin/products", "code=adm2&" + Book.Replace("Poems", "")).Body);
        Assert.Equal("false", c.Get("Admin/checkUser?code=adm2").Body);
    }

    [Fact]
    public void AnAdminSeesTheUsersAndDeletesOne()
    {
        var c = site.Client();
        c.Post("Home/register", AccountTests.Fields + "boss", "photo=b.png");
        Process.Start("sqlite3", [site.Dir + "/App_Data/MyDatabase.sqlite", "UPDATE SignUps SET type = 'admin' WHERE uname = 'boss'"]).WaitForExit();
        Assert.Contains("href=\"/Admin/viewAll\"", c.Post("Home/checkLogin", "uname=boss&password=pw").Body);
        var id = Regex.Match(c.Get("Admin/viewAll").Body, "boss: .*?/Admin/Delete/(\\d+)").Groups[1].Value;
        Assert.NotEmpty(id);
        Assert.Equal("/Admin/viewAll", c.Get("Admin/Delete/" + id).Path);
        Assert.Equal("false", c.Get("Home/checkUser?uname=boss").Body);
    }
}
