namespace GlassShop.Tests;

[Collection("shop")]
public class AppStartTests(Shop shop)
{
    [Fact]
    public async Task App_starts_and_shows_the_sign_in_page()
    {
        await shop.Until("location.protocol === 'http:' && document.readyState === 'complete'");
        await shop.Run("localStorage.clear(); setTimeout(() => location.href = document.baseURI + 'auth/sign-in', 10);");
        await Task.Delay(500);

        await shop.Until("$('#sign-in input[type=password]')");
        Assert.Equal("none", await shop.Run("return getComputedStyle($('#blazor-error-ui')).display;"));
    }
}
