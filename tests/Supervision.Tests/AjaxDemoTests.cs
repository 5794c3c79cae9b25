using Tests.Shared;
using Xunit;

namespace Supervision.Tests;

public class AjaxDemoTests
{
    [Fact]
    public async Task CallbacksOfTheButtonAndTheRepeaterEchoTheirArgument()
    {
        using var browser = await Chromium.Open(WebHost.Site("supervision") + "AjaxDemo.aspx");
        await browser.Until("document.getElementById('btnAjax')");
        // Both callbacks start in one script. The Chinese text checks that non-ASCII arguments
        // come back unchanged.
        await browser.Eval("TextBox2.value = '回声 1'; btnAjax.click(); ajaxRepeater.callback('echo 2')");
        // Waits until both targets have been filled.
        await browser.Until("AjaxRepeater1.textContent != '' && ajaxRepeater.textContent != ''");
        Assert.Equal("回声 1|echo 2", await browser.Eval("AjaxRepeater1.textContent + '|' + ajaxRepeater.textContent"));
    }
}
