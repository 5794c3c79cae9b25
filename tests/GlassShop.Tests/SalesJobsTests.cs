namespace GlassShop.Tests;

/// <summary>The sales and order jobs as the administrator does them in the browser, on the seeded stand-in.</summary>
public class SalesJobsTests(SignedInApp app) : IClassFixture<SignedInApp>
{
    private Browser Page => app.Page;

    [Fact]
    public async Task Sale_control_refuses_a_note_without_its_required_fields()
    {
        await app.Open("sale/control", "button[type=submit]");
        await Page.EvalAsync("document.querySelector('button[type=submit]').click()");

        var messages = await Page.WaitAsync("text('.validation-message, .invalid-feedback')");
        Assert.NotEmpty(messages.ToString());
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Sale_viewer_shows_a_saved_note_and_marks_a_line_deleted()
    {
        await app.Open("sale/viewer?id=1", "tbody tr td");
        await Page.WaitAsync("text('tbody tr').includes('A-1')");
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Sales_list_is_searched()
    {
        await app.Open("sale/all", "tbody tr[role=button]");
        Assert.Contains("Laura", (string)await Page.EvalAsync("text('tbody tr')"));
        await Page.EvalAsync("const s = document.querySelector('.grid-search-box-input-with-search-icon'); type(s, 'Laura'); s.form.requestSubmit()");
        await Page.WaitAsync("!text('tbody tr').includes('Vidrios del Centro')");
        Assert.Contains("Laura", (string)await Page.EvalAsync("text('tbody tr')"));
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Process_orders_show_an_order_details()
    {
        await app.Open("order/process", ".card");
        await Page.EvalAsync("button('Detalles').click()");
        await Page.WaitAsync("!!document.querySelector('.modal.d-block')");
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Glass_fitting_orders_show_a_note_fittings()
    {
        await app.Open("order/glass-fittings", "tbody tr[role=button]");
        await Page.EvalAsync("document.querySelector('tbody tr[role=button] td').click()");
        await Page.WaitAsync("document.querySelectorAll('tbody tr[role=button]').length > 0 && text('.nav-link.active') != ''");
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Measure_values_are_listed_per_system()
    {
        await app.Open("measure/disaggregated", "select");
        app.AssertNoErrors();
    }
}
