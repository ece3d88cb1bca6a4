/// <summary>
/// Drives the account pages of the shared Site end to end: registration and its validation, login
/// and logout, password recovery and profile editing. Each test registers under its own user name,
/// because all tests in the collection share one database. Results are checked through later
/// requests, such as Home/checkUser, whose body is "true" or "false".
/// </summary>
[Collection("site")]
public class AccountTests(Site site)
{
    /// <summary>
    /// Ends with "uname=" so that appending a name completes the form; Post splits it on "&amp;"
    /// and then on the first "=" only.
    /// </summary>
    public const string Fields = "fname=Ann&lname=Lee&password=pw&age=30&secretQuiz=Pet?&secretAns=cat&email=a@b.c&uname=";

    /// <summary>
    /// Asserts that the redirect ends at "/", so a failed registration stops the calling test here.
    /// </summary>
    HttpClient Registered(string uname)
    {
        var c = site.Client();
        Assert.Equal("/", c.Post("Home/register", Fields + uname, "photo=me.png").Path);
        return c;
    }

    [Fact]
    public void RegisterSavesTheUserAndTheirPhoto()
    {
        var c = Registered("reg");
        Assert.Equal("true", c.Get("Home/checkUser?uname=reg").Body);
        c.Post("Home/checkLogin", "uname=reg&password=pw");
        // The stored file name is read from the hidden photo field of the profile form, which
        // needs the login above.
        Assert.True(File.Exists(site.Dir + "/Files/" + Http.PhotoOf(c.Get("Home/editProfile").Body)));
    }

    [Fact]
    public void RegisterWithAnEmptyFieldOrNoImageShowsTheFormAgain()
    {
        var c = site.Client();
        // Replacing "Ann" empties fname; the checkUser calls below prove that none of the three
        // rejected posts saved a user.
        Assert.Contains("This field is required", c.Post("Home/register", Fields.Replace("Ann", "") + "nofname", "photo=n.png").Body);
        Assert.Contains("This field is required", c.Post("Home/register", Fields + "nophoto").Body);
        Assert.Equal("false", c.Get("Home/checkUser?uname=nofname").Body);
        Assert.Contains("Choose a jpg, png or gif image", c.Post("Home/register", Fields + "notes", "photo=notes.txt").Body);
        Assert.Equal("false", c.Get("Home/checkUser?uname=nophoto").Body);
        Assert.Equal("false", c.Get("Home/checkUser?uname=notes").Body);
    }

    [Fact]
    public void LoginChecksThePasswordAndLogoutEndsTheSession()
    {
        var c = Registered("log");
        Assert.Equal("/Home/login", c.Post("Home/checkLogin", "uname=log&password=wrong").Path);
        Assert.Contains("<b>log</b>", c.Post("Home/checkLogin", "uname=log&password=pw").Body);
        Assert.DoesNotContain("<b>log</b>", c.Get("Home/logout").Body);
    }

    [Fact]
    public void ForgottenPasswordIsShownForTheRightAnswerAndCanBeReset()
    {
        var c = Registered("fgt");
        Assert.Equal("{\"secretQuiz\":\"Pet?\"}", c.Get("Home/forgetpass?uname=fgt").Body);
        Assert.Equal("/Home/login", c.Post("Home/showPass", "uname=fgt&secretQuiz=Pet?&secretAns=dog").Path);
        var page = c.Post("Home/showPass", "uname=fgt&secretQuiz=Pet?&secretAns=cat").Body;
        Assert.Contains("Your password is pw", page);
        // FormOf carries over the hidden and text fields of the shown form, with only the password
        // swapped.
        Assert.Equal("/Home/login", c.Post("Home/resetPass", Http.FormOf(page).Replace("password=pw", "password=new")).Path);
        Assert.Contains("<b>fgt</b>", c.Post("Home/checkLogin", "uname=fgt&password=new").Body);
    }

    [Fact]
    public void EditProfileChangesANameAndKeepsThePhoto()
    {
        var c = Registered("edt");
        c.Post("Home/checkLogin", "uname=edt&password=pw");
        var before = c.Get("Home/editProfile").Body;
        // No file is posted here, so the later comparison shows that the hidden photo field alone
        // keeps the photo.
        c.Post("Home/edit", Http.FormOf(before).Replace("fname=Ann", "fname=Bob"));
        var page = c.Get("Home/editProfile").Body;
        Assert.Contains("value=\"Bob\"", page);
        Assert.Equal(Http.PhotoOf(before), Http.PhotoOf(page));
    }
}
