namespace Fax.Tests;

public class SessionTests
{
    [Fact]
    public async Task SignInOpensTheFrameMenusAndHomePage()
    {
        using var site = await FaxSite.SignIn(2);
        Assert.Contains("src=\"TopTemp.aspx\"", site.Html);
        Assert.Contains("src=\"LeftTemp.aspx\"", site.Html);
        Assert.Contains("Menu/Left.htm", (await site.Ajax("LeftMenuAjax", "GetLeftMenu")).GetString());
        await site.Get("User/home.aspx");
        Assert.Contains("demo_user", site.Html);
        await site.Get("TopTemp.aspx");
        Assert.Contains("demo_user", site.Html);
    }

    [Fact]
    public async Task AdminGetsTheEnterpriseFrameAndMenu()
    {
        using var site = await FaxSite.SignIn(1);
        Assert.Contains("src=\"TopTempE.aspx\"", site.Html);
        Assert.Contains("Menu/LeftE.htm", (await site.Ajax("LeftMenuAjax", "GetLeftMenu")).GetString());
    }

    [Fact]
    public async Task SignOutEndsTheSession()
    {
        using var site = await FaxSite.SignIn(2);
        await site.Get("User/LoginOut.aspx");
        Assert.Contains("top.location.href = \"http://127.0.0.1:8081/logout.aspx\"", site.Html);
        await site.Get("logout.aspx");
        await site.Get("User/home.aspx");
        Assert.DoesNotContain("demo_user", site.Html);
        Assert.Equal("fail", (await site.Ajax("PublicAjax", "IsLogin")).GetString());
    }
}
