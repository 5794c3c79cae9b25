namespace GlassShop.Tests;

public class AppStartTests(AppHost host) : IClassFixture<AppHost>
{
    [Fact]
    public async Task App_starts_and_shows_the_sign_in_page()
    {
        var dom = await host.RenderAsync("auth/sign-in");

        Assert.Contains("id=\"sign-in\"", dom);
        Assert.Contains("type=\"password\"", dom);
        Assert.DoesNotContain("display: block", dom.Split("blazor-error-ui")[1][..80]);
    }
}
