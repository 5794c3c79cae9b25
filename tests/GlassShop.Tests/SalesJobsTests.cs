namespace GlassShop.Tests;

/// <summary>The sales and order jobs as the administrator does them in the browser, on the seeded stand-in.</summary>
// In the browser collection: its sessions run one after another.
[Collection("shop")]
public class SalesJobsTests(SignedInApp app) : IClassFixture<SignedInApp>
{
    private Browser Page => app.Page;

    private async Task Accept()
    {
        await Page.WaitAsync("!!button('Aceptar', '.modal.d-block')");
        await Page.EvalAsync("button('Aceptar', '.modal.d-block').click()");
    }

    private async Task Pick(string picker)
    {
        await Page.EvalAsync(picker);
        await Page.WaitAsync("!!document.querySelector('.modal.d-block tbody tr[role=button] td')");
        await Page.EvalAsync("document.querySelector('.modal.d-block tbody tr[role=button] td').click()");
        await Page.WaitAsync("!document.querySelector('.modal.d-block tbody tr[role=button]')");
    }

    [Fact]
    public async Task Sale_control_refuses_an_empty_note_then_saves_one_with_a_fitting()
    {
        await app.Open("sale/control", "button[type=submit]");
        await Page.EvalAsync("document.querySelector('button[type=submit]').click()");
        Assert.Contains("Campo obligatorio", (string)await Page.WaitAsync("text('.validation-message, .invalid-feedback')"));

        await Pick("button('Clientes').click()");
        await Pick("button('Empleados').click()");
        await Pick("button('Opciones de venta').click(); setTimeout(() => item('Herrajes de cristalería').click(), 500)");
        await Page.WaitAsync("!!document.querySelector('.modal.d-block button[type=submit]')");
        await Page.EvalAsync("document.querySelector('.modal.d-block button[type=submit]').click()");
        await Page.WaitAsync("text('tbody tr').includes('D-0')");
        await Page.EvalAsync("choose('Tipo de pago', 'Efectivo'); choose('Tipo de entrega', 'Inmediato')");
        await Page.EvalAsync("type(field('Ajustes'), '0'); type(field('Anticipo'), '100')");
        Assert.Equal("320", (string)await Page.WaitAsync("field('Saldo').value == '320' && field('Saldo').value"));

        await Page.EvalAsync("button('Finalizar').click()");
        await Accept();
        await Page.WaitAsync("document.body.textContent.includes('Nota agregada')");
        await app.Open("sale/all", "tbody tr[role=button]");
        Assert.Contains("$420.00", (string)await Page.WaitAsync("text('tbody tr').includes('$420.00') && text('tbody tr')"));
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Sale_viewer_opens_a_saved_note_with_its_line_options_and_updates_it()
    {
        await app.Open("sale/viewer?id=1", "tbody tr td");
        await Page.WaitAsync("text('tbody tr').includes('A-1')");

        // Each saved line offers its delete option.
        Assert.Equal(2, (int)await Page.EvalAsync("[...document.querySelectorAll('tbody tr')].filter(r => r.querySelector('button.btn-danger')).length"));

        // A line is marked deleted, then restored, without opening the row's quick view.
        await Page.EvalAsync("document.querySelector('tbody tr button.btn-danger').click()");
        await Accept();
        await Page.WaitAsync("!!document.querySelector('tbody tr button.btn-success') && !document.querySelector('.modal.d-block')");
        await Page.EvalAsync("document.querySelector('tbody tr button.btn-success').click()");
        await Accept();
        await Page.WaitAsync("[...document.querySelectorAll('tbody tr')].filter(r => r.querySelector('button.btn-danger')).length == 2 && !document.querySelector('.modal.d-block')");
        await Page.EvalAsync("button('Actualizar nota').click()");
        await Accept();
        await Page.WaitAsync("document.body.textContent.includes('Nota actualizada')");
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Sales_list_is_searched()
    {
        await app.Open("sale/all", "tbody tr[role=button]");
        Assert.Contains("Laura", (string)await Page.EvalAsync("text('tbody tr')"));
        await Page.EvalAsync("{ const s = document.querySelector('.grid-search-box-input-with-search-icon'); type(s, 'Laura'); s.form.requestSubmit() }");
        await Page.WaitAsync("!text('tbody tr').includes('Vidrios del Centro')");
        Assert.Contains("Laura", (string)await Page.EvalAsync("text('tbody tr')"));

        // Sorted by total, ascending then descending: the stand-in answers the other order.
        await Page.EvalAsync("{ const s = document.querySelector('.grid-search-box-input-with-search-icon'); type(s, ''); s.form.requestSubmit() }");
        await Page.WaitAsync("text('tbody tr').includes('Vidrios del Centro')");
        var rows = "[...document.querySelectorAll('tbody tr')].map(r => r.textContent).join('|')";
        var before = (string)await Page.EvalAsync(rows);
        var sort = "[...document.querySelectorAll('th')].find(t => t.textContent.includes('Total')).click()";
        await Page.EvalAsync(sort);
        await Task.Delay(1000);
        await Page.EvalAsync(sort);
        await Page.WaitAsync($"{rows} != {System.Text.Json.JsonSerializer.Serialize(before)}");
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Process_orders_show_details_change_a_status_and_report_an_error()
    {
        await app.Open("order/process", ".card");
        await Page.EvalAsync("button('Detalles', '.card').click()");
        await Page.WaitAsync("!!document.querySelector('.modal.d-block')");
        await Page.EvalAsync("button('Cerrar', '.modal.d-block')?.click() ?? document.querySelector('.modal.d-block .btn-close').click()");
        await Page.WaitAsync("!document.querySelector('.modal.d-block')");

        var first = (string)await Page.EvalAsync("document.querySelector('.card-header').textContent");
        await Page.EvalAsync("button('Manual', '.card').click()");
        await Page.WaitAsync("!!document.querySelector('.modal.d-block select')");
        await Page.EvalAsync("{ const s = document.querySelector('.modal.d-block select'); s.value = s.options[s.options.length - 1].value; s.dispatchEvent(new Event('change', {bubbles: true})) }");
        await Page.EvalAsync("document.querySelector('.modal.d-block .modal-footer .btn-primary, .modal.d-block button[type=submit]').click()");
        await Page.WaitAsync($"!document.querySelector('.modal.d-block') && document.querySelector('.card-header').textContent != {System.Text.Json.JsonSerializer.Serialize(first)}");

        await Page.EvalAsync("button('Error', '.card').click()");
        await Page.WaitAsync("!!document.querySelector('.modal.d-block select')");
        await Page.EvalAsync("choose('Empleado', 'Pedro Gómez'); type(field('Anotaciones'), 'Chipped edge')");
        await Page.EvalAsync("button('Guardar', '.modal.d-block').click()");
        await Page.WaitAsync("!document.querySelector('.modal.d-block')");
        Assert.Contains("Chipped edge", await app.ApiGet("processerror"));
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Glass_fitting_orders_show_a_note_fittings()
    {
        await app.Open("order/glass-fittings", "tbody tr[role=button]");
        await Page.EvalAsync("document.querySelector('tbody tr[role=button] td').click()");
        // The details tab shows the note's fittings (four at $350.00).
        await Page.WaitAsync("text('tbody tr').includes('$350.00')");
        app.AssertNoErrors();
    }

    [Fact]
    public async Task Measure_values_are_listed_per_system()
    {
        await app.Open("measure/disaggregated", "select");
        await Page.EvalAsync("{ const s = document.querySelector('select'); s.value = [...s.options].find(i => i.value == '0').value; s.dispatchEvent(new Event('change', {bubbles: true})) }");
        Assert.Contains("1.9", (string)await Page.WaitAsync("text('tbody tr').includes('1.9') && text('tbody tr')"));
        app.AssertNoErrors();
    }
}
