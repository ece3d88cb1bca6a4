/*
 * Checks the admin pages: adding a book with its cover, then listing, editing and deleting it;
 * rejecting an empty field; and limiting Admin/viewAll to a logged-in admin. Each book code and
 * user name is used by one test only, since the site and its database are shared.
 */
using System.Text.RegularExpressions;

[Collection("site")]
public class AdminTests(Site site)
{
    const string Book = "name=Poems&author=Wasi_shah&price=500&category=upoetry";

    [Fact]
    public void AnAddedBookIsListedEditedAndDeleted()
    {
        var c = site.Admin();
        Assert.Equal("/", c.Post("Admin/products", "code=adm1&" + Book, "photo=cover.png").Path);
        Assert.Contains("adm1: Poems by Wasi_shah, price 500", c.Get("Admin/viewProducts").Body);
        var photo = Http.PhotoOf(c.Get("Admin/edit?code=adm1").Body);
        Assert.True(File.Exists(site.Dir + "/Files/" + photo));
        Assert.Equal("true", c.Get("Admin/checkUser?code=adm1").Body);
        c.Post("Admin/products", "code=adm3&" + Book, "photo=cover.png");
        // Both books upload "cover.png", yet their stored photo names differ, so one upload does
        // not replace the other.
        Assert.NotEqual(photo, Http.PhotoOf(c.Get("Admin/edit?code=adm3").Body));

        var form = Http.FormOf(c.Get("Admin/edit?code=adm1").Body).Replace("price=500", "price=900");
        // FormOf picks up only hidden and text inputs, so the category is appended by hand.
        Assert.Contains("adm1: Poems by Wasi_shah, price 900, upoetry", c.Post("Admin/edit", form + "&category=upoetry").Body);
        Assert.Equal(photo, Http.PhotoOf(c.Get("Admin/edit?code=adm1").Body));

        Assert.Equal("/Admin/viewProducts", c.Get("Admin/DeleteProduct?code=adm1").Path);
        Assert.Equal("false", c.Get("Admin/checkUser?code=adm1").Body);
    }

    [Fact]
    public void AddingABookWithAnEmptyFieldShowsTheFormAgain()
    {
        var c = site.Admin();
        Assert.Contains("This field is required", c.Post("Admin/products", "code=adm2&" + Book.Replace("Poems", "")).Body);
        Assert.Equal("false", c.Get("Admin/checkUser?code=adm2").Body);
    }

    [Fact]
    public void OnlyAnAdminSeesTheUsersAndDeletesOne()
    {
        var c = site.Client();
        c.Post("Home/register", AccountTests.Fields + "gone", "photo=me.png");
        Assert.Equal("/Home/login", c.Get("Admin/viewAll").Path);
        var admin = site.Admin();
        // Posting the admin's own profile back unchanged must keep the admin rights: a fresh login
        // afterwards still gets the viewAll link.
        admin.Post("Home/edit", Http.FormOf(admin.Get("Home/editProfile").Body));
        Assert.Contains("href=\"/Admin/viewAll\"", site.Admin().Get("").Body);
        // Takes the digits of the first Delete link after the "gone: " entry; an empty match fails
        // the next assertion.
        var id = Regex.Match(admin.Get("Admin/viewAll").Body, "gone: .*?/Admin/Delete/(\\d+)").Groups[1].Value;
        Assert.NotEmpty(id);
        Assert.Equal("/Admin/viewAll", admin.Get("Admin/Delete/" + id).Path);
        Assert.Equal("false", c.Get("Home/checkUser?uname=gone").Body);
        admin.Get("Home/logout");
        Assert.Equal("/Home/login", admin.Get("Admin/viewAll").Path);
    }
}
