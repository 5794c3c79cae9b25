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

    [Fact]
    public async Task Icon_page_shows_listed_icons_at_their_size()
    {
        await shop.SignIn("admin");
        // The first name that does not show (an svg as wide as the size in the name), if any, of one listed icon in 40.
        Assert.Equal("", await shop.Run($$"""
            for (const name of {{System.Text.Json.JsonSerializer.Serialize(WebApp.Shared.Icons.All.Where((_, i) => i % 40 == 0))}}) {
                Blazor.navigateTo('/v/Icon/' + name);
                let svg = null;
                for (let i = 0; i < 50 && !svg; i++) { await new Promise(r => setTimeout(r, 60)); svg = $('#usage')?.innerText.trim() === name && $('.w-3 svg'); }
                if (!svg || svg.getAttribute('width') !== name.match(/\d+$/)[0]) return name;
            }
            return '';
            """));
    }
}
