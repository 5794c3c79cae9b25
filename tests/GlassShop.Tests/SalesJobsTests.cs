using System.Text.RegularExpressions;

namespace GlassShop.Tests;

/// <summary>The sales and order jobs as the administrator does them in the browser, on the seeded stand-in.</summary>
[Collection("shop")]
public class SalesJobsTests(Shop shop)
{
    private const string Rows = "[...document.querySelectorAll('tbody tr')]";

    // Signed in at Torreón: the notes saved here leave the other branches' seeded totals as they are.
    // button(text, scope): the first button holding the text or title; field(label): the last such label's input;
    // rows(): the table rows' text.
    private async Task Open(string path, string ready)
    {
        await shop.SignIn("admin", "3");
        await shop.Run("""
            window.button = (t, s = '') => [...document.querySelectorAll(s + ' button')].find(b => b.textContent.includes(t) || b.title.includes(t));
            window.field = t => document.getElementById([...document.querySelectorAll('label')].filter(l => l.textContent.includes(t)).pop().htmlFor);
            window.choose = (t, o) => set(field(t), [...field(t).options].find(i => i.text === o).value);
            window.rows = () => [...document.querySelectorAll('tbody tr')].map(r => r.textContent).join('|');
            """);
        await shop.Run($"Blazor.navigateTo('/v/{path}');");
        await shop.Until($"location.href.includes('{path}') && {ready}");
    }

    private async Task Accept()
    {
        await shop.Until("button('Aceptar', '.modal.d-block')");
        await shop.Run("button('Aceptar', '.modal.d-block').click();");
    }

    /// <summary>Opens a picker (by the script, or already open) and takes its first row.</summary>
    private async Task Pick(string opener = "")
    {
        await shop.Run(opener);
        await shop.Until("modal()?.querySelector('tbody tr[role=button] td')");
        await shop.Run("modal().querySelector('tbody tr[role=button] td').click();");
        await shop.Until("!modal()?.querySelector('tbody tr[role=button]')");
    }

    /// <summary>A sale option from the side panel.</summary>
    private async Task Option(string name)
    {
        await shop.Run("click('Opciones de venta');");
        await shop.Until($"button('{name}', '.offcanvas')?.offsetParent");
        await shop.Run($"click('{name}');");
    }

    [Fact]
    public async Task Sale_control_refuses_an_empty_note_then_saves_one_with_a_fitting()
    {
        await Open("sale/control", "$('button[type=submit]')");
        await shop.Run("$('button[type=submit]').click();");
        Assert.Contains("Campo obligatorio", await shop.Until("[...document.querySelectorAll('.validation-message, .invalid-feedback')].map(e => e.textContent).join()"));

        await Pick("click('Clientes');");
        await Pick("click('Empleados');");
        await Option("Herrajes de cristalería");
        await Pick();
        await shop.Until("modal()?.querySelector('button[type=submit]')");
        await shop.Run("modal().querySelector('button[type=submit]').click();");
        await shop.Until("rows().includes('D-0')");
        await shop.Run("choose('Tipo de pago', 'Efectivo'); choose('Tipo de entrega', 'Inmediato'); set(field('Ajustes'), '0'); set(field('Anticipo'), '100');");
        await shop.Until("field('Saldo').value == '320'");

        await shop.Run("click('Finalizar');");
        await Accept();
        await shop.Until("text().includes('Nota agregada')");
        await shop.Go("sale/all", "$('tbody tr[role=button]')");
        await shop.Until("rows().includes('$420.00')");
        Assert.Equal("", await shop.Errors());

        // A sales user's seller picker lists the sales employees, sorted again too.
        await shop.SignIn("sales", "3");
        await shop.Go("sale/control", "$('button[type=submit]')");
        await shop.Run("click('Empleados');");
        await shop.Until("modal()?.querySelector('tbody tr[role=button] td')");
        await shop.Run("modal().querySelector('th').click();");
        await Task.Delay(1000);
        Assert.Equal("Luis Pérez", await shop.Until("modal().querySelector('tbody tr[role=button]')?.innerText.match(/Luis Pérez/)?.[0]"));
    }

    [Fact]
    public async Task Sale_control_draws_system_items_then_prints_the_note_with_them()
    {
        await Open("sale/control", "$('button[type=submit]')");
        await Pick("click('Clientes');");
        await Pick("click('Empleados');");
        await AddSystem("BACALAR", "Medida de acabado", "Medida Terminada");
        await AddSystem("COZUMEL", "Medida bruta", "Medida con Holgura");

        // A line reopened from its quick view shows its drawing again; two pieces double its price.
        await shop.Run("$('tbody tr[role=button] td').click();");
        await shop.Until("button('Actualizar', '.modal.d-block')");
        await shop.Run("button('Actualizar', '.modal.d-block').click();");
        await shop.Until("$('#canvas-container-no-card canvas') && field('Cantidad').value === '1'");
        await shop.Run("set(field('Cantidad'), '2');");
        await shop.Until("[...document.querySelectorAll('input')].some(e => e.value === '$5,600.00')");
        await shop.Run("$('button.nav-link.d-flex').click();");
        await shop.Until("rows().includes('$5,600.00')");

        // Saved, the note prints with its lines, then the orders with a drawing each.
        await shop.Run("choose('Tipo de pago', 'Efectivo'); set(field('Ajustes'), '0'); set(field('Anticipo'), '0'); click('Finalizar');");
        await Accept();
        await shop.Until("pdfs.length === 2");
        var note = await shop.Pdf(0);
        Assert.Contains("Medida Terminada", note);
        Assert.Contains("Medida con Holgura", note);
        Assert.Contains("Claro", note);
        Assert.Contains("$8,400.00", note);
        var orders = await shop.Pdf(1);
        Assert.Equal(2, Regex.Matches(orders, "/Width 1280 /Height 1280 /ColorSpace /DeviceRGB").Count);
        Assert.DoesNotContain("MeasureType_", orders);
        Assert.Equal("", await shop.Errors());
    }

    /// <summary>Whether a canvas the selector finds holds a drawing: thousands of dark pixels.</summary>
    private static string Drawn(string canvas) => $$"""
        [...document.querySelectorAll('{{canvas}}')].some(c => { const d = c.getContext('2d').getImageData(0, 0, c.width, c.height).data;
            let n = 0; for (let i = 0; i < d.length; i += 4) if (d[i + 3] && d[i] + d[i + 1] + d[i + 2] < 600) n++;
            return n > 1000; })
        """;

    /// <summary>
    /// Picks the family's system by the measure concept (the note's line names it), gives it glass and a
    /// 100 x 200 cm measure, checks it is drawn beside the form (thousands of dark pixels on the canvas)
    /// and priced, then goes back to the note.
    /// </summary>
    private async Task AddSystem(string family, string concept, string line)
    {
        await Option("Templado");
        await shop.Run($"[...document.querySelectorAll('.card')].find(c => c.innerText.includes('{family}')).querySelector('button').click();");
        await shop.Until($"buttons().find(b => b.innerText.trim() === '{concept}' && !b.disabled)");
        await shop.Run($"click('{concept}');");
        await shop.Until("field('Tipo de vidrio').options.length > 1 && field('Espesor').disabled");
        await shop.Run("set(field('Tipo de vidrio'), '0');");
        await shop.Until("!field('Espesor').disabled");
        await shop.Run("""
            set(field('Espesor'), '0');
            const measures = [...document.querySelectorAll('input')].filter(e => e.offsetParent && !e.disabled && !e.labels[0]?.textContent);
            set(measures[0], '100'); set(measures[1], '200');
            """);
        await shop.Until(Drawn("#canvas-container-no-card canvas"));
        await shop.Until("[...document.querySelectorAll('input')].some(e => e.value === '$2,800.00')");
        await shop.Run("$('button.nav-link.d-flex').click();");
        await shop.Until($"rows().includes('{line}')");
    }

    [Fact]
    public async Task Sale_viewer_opens_a_saved_note_with_its_line_options_and_updates_it()
    {
        await Open("sale/viewer?id=1", "rows().includes('A-1')");
        var options = $"{Rows}.filter(r => r.querySelector('button.btn-danger')).length";
        Assert.Equal("2", await shop.Run($"return String({options});"));

        // A line is marked deleted, then restored, without opening the row's quick view.
        await shop.Run("$('tbody tr button.btn-danger').click();");
        await Accept();
        await shop.Until("$('tbody tr button.btn-success') && !$('.modal.d-block')");
        await shop.Run("$('tbody tr button.btn-success').click();");
        await Accept();
        await shop.Until($"{options} == 2 && !$('.modal.d-block')");
        await shop.Run("button('Actualizar nota').click();");
        await Accept();
        await shop.Until("text().includes('Nota actualizada')");
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Sales_list_is_paged_searched_and_sorted()
    {
        await Open("sale/all", "$('tbody tr[role=button]')");
        // Printed, the page of notes under its own title, each value under its header.
        Assert.Contains("\nNotas de venta\nId\tNúmero de nota\tFecha\tRazón social\tProceso\tTotal\tSaldo\n1\t1001\t02/12/2026\tVidrios del Centro\tNo Aplica\t$2,450.00\t$1,450.00\n", await shop.Print(0));
        await shop.Run("search('Laura');");
        await shop.Until("!rows().includes('Vidrios del Centro') && rows().includes('Laura')");

        // Sorted by total, ascending then descending: the stand-in answers the other order.
        await shop.Run("search('');");
        var before = await shop.Until("rows().includes('Vidrios del Centro') && rows()");
        var sort = "[...document.querySelectorAll('th')].find(t => t.textContent.includes('Total')).click();";
        await shop.Run(sort);
        await Task.Delay(1000);
        await shop.Run(sort);
        await shop.Until($"rows() != {System.Text.Json.JsonSerializer.Serialize(before)}");

        // One note a page (the page size the app keeps per grid and role): the pager shows the next one.
        await shop.Run("localStorage.setItem('sales_items_per_page_administration', '1');");
        await shop.Go("report/process-errors", "$('nav')");
        await shop.Go("sale/all", "$('.pagination')");
        var page = System.Text.Json.JsonSerializer.Serialize(await shop.Run("return rows();"));
        await shop.Run("$('.pagination li:last-child button').click();");
        await shop.Until($"$('.pagination .active').textContent == '2' && rows() != {page}");
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Process_orders_show_details_change_a_status_and_report_an_error()
    {
        await Open("order/process", "$('.card-header')");
        // Each card names its note and customer.
        Assert.Matches(@"Nota\s+2\s+Prioridad\s+Alta\s+Cliente\s+Laura Méndez", await shop.Text());
        await shop.Run("button('Detalles', '.card').click();");
        await shop.Until("$('.modal.d-block')");
        await Close();

        // Found by its label's barcode (A'1, the cut-to-size order): its details open.
        await Scan("A'1");
        var details = await shop.Until("!$('.modal.d-block.barcode') && $('.modal.d-block')?.innerText");
        Assert.Contains("0.8cm × 1.2cm", details);
        // Not started yet ("No Aplica" is none of its steps), its progress line shows no fill.
        Assert.Equal("0%", await shop.Run("return $('.modal.d-block .progress-wrapper > div > div').style.width;"));
        // Its note, customer and quantity.
        Assert.Matches(@"Nota\s+1\s+Cliente\s+Vidrios del Centro\s[\s\S]*Cantidad\s+2\s", details);
        await Close();

        var first = await shop.Run("return $('.card-header').textContent;");
        await shop.Run("button('Manual', '.card').click();");
        await shop.Until("$('.modal.d-block select')");
        await shop.Run("const s = $('.modal.d-block select'); set(s, s.options[s.options.length - 1].value); $('.modal.d-block .modal-footer .btn-primary, .modal.d-block button[type=submit]').click();");
        await shop.Until($"!$('.modal.d-block') && $('.card-header').textContent != {System.Text.Json.JsonSerializer.Serialize(first)}");

        // B-1, now delivered, is past "No Aplica" and past "Corte": its card menu still opens its details, and
        // its manual change moves it back to "Corte". A scan of it on "Corte" is refused.
        const string card = "[...document.querySelectorAll('.card')].find(c => c.innerText.includes('B-1'))";
        foreach (var stage in new[] { "No Aplica", "Corte" })
        {
            await shop.Run($"const s = [...document.querySelectorAll('select')].find(s => s.options[0].text === 'No Aplica'); set(s, [...s.options].find(o => o.text === '{stage}').value);");
            await shop.Run($"[...{card}.querySelectorAll('button')].find(b => b.textContent.includes('Detalles')).click();");
            Assert.Matches(@"Nota\s+2\s+Cliente\s+Laura Méndez\s[\s\S]*Cantidad\s+1\s", await shop.Until("$('.modal.d-block')?.innerText"));
            await Close();
        }
        await Scan("B'1");
        await shop.Until("!$('.modal.d-block.barcode') && $('.toast.text-bg-danger')");
        Assert.Null(await shop.Run("return $('.modal.d-block')?.innerText ?? null;"));
        await shop.Run($"[...{card}.querySelectorAll('button')].find(b => b.textContent.includes('Manual')).click();");
        await shop.Until("$('.modal.d-block select')");
        await shop.Run("const s = $('.modal.d-block select'); set(s, [...s.options].find(o => o.text === 'Corte').value); $('.modal.d-block .modal-footer .btn-primary, .modal.d-block button[type=submit]').click();");
        await shop.Until($"!$('.modal.d-block') && {card}.innerText.includes('B-1 | Corte')");

        // The measure order (C'1, on the seeded "Cancel corredizo" model) opens drawn.
        await Scan("C'1");
        await shop.Until(Drawn(".modal.d-block canvas"));
        Assert.Equal("", await shop.Errors());
        await Close();

        await shop.Run("button('Error', '.card').click();");
        await shop.Until("$('.modal.d-block select')");
        await shop.Run("choose('Empleado', 'Pedro Gómez'); set(field('Anotaciones'), 'Chipped edge'); button('Guardar', '.modal.d-block').click();");
        await shop.Until("!$('.modal.d-block')");
        await shop.Go("report/process-errors", "text().includes('Chipped edge')");

        // Filtered to the glass sheet concept, then the same filter applied again: the cards stay filtered.
        const string sheets = "document.querySelectorAll('.card-header').length == 1 && $('.card-header').innerText.includes('B-1')";
        const string pick = "[...document.querySelectorAll('.offcanvas .form-check')].find(l => l.innerText.trim() === 'Venta de Vidrio').querySelector('input').click();";
        const string apply = "$('.offcanvas button[type=submit]').click();";
        await shop.Go("order/process", "$('.card-header')");
        await shop.Run(pick + apply);
        await shop.Until(sheets);
        await shop.Run(apply);
        await Task.Delay(1000);
        Assert.Equal("true", await shop.Run($"return String({sheets});"));
        await shop.Run(pick + apply);
        await shop.Until("document.querySelectorAll('.card-header').length > 1");

        // A label scanned twice (an error report) while the list shows its second page: the report is for that order.
        await shop.Run("localStorage.setItem('processorders_items_per_page_administration', '1');");
        await shop.Go("report/process-errors", "$('nav')");
        await shop.Go("order/process", "$('.pagination')");
        await shop.Run("$('.pagination li:last-child button').click();");
        await shop.Until("$('.pagination .active').textContent == '2'");
        await Scan("A'1");
        await shop.Run("for (const key of [...\"A'1\", 'Shift', '-', 'Enter']) document.dispatchEvent(new KeyboardEvent('keydown', { key }));");
        var report = await shop.Until("!$('.modal.d-block.barcode') && $('.modal.d-block')?.innerText");
        Assert.Matches(@"Pedido\s+A-1\s", report);
        Assert.Equal("", await shop.Errors());
    }

    /// <summary>Closes the open dialog by its close button.</summary>
    private async Task Close()
    {
        await shop.Run("(button('Cerrar', '.modal.d-block') ?? $('.modal.d-block .btn-close')).click();");
        await shop.Until("!$('.modal.d-block')");
    }

    /// <summary>A label's barcode as the scanner types it: its keys, then Shift and one key, as the dialog's pattern reads a scan.</summary>
    private async Task Scan(string code)
    {
        await shop.Run("button('Código de barras').click();");
        await shop.Until("$('.modal.d-block.barcode')");
        Assert.Equal("0", await shop.Run("return $('.modal.d-block.barcode').querySelectorAll('barcodeanim').length;"));
        await shop.Run($"for (const key of [...\"{code}\", 'Shift', '-', 'Enter']) document.dispatchEvent(new KeyboardEvent('keydown', {{ key }}));");
    }

    [Fact]
    public async Task Glass_fitting_orders_show_a_note_fittings()
    {
        await Open("order/glass-fittings", "$('tbody tr[role=button]')");
        await shop.Run("$('tbody tr[role=button] td').click();");
        // The details tab shows the note's fittings (four at $350.00).
        await shop.Until("rows().includes('$350.00')");
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Measure_values_are_listed_per_system()
    {
        await Open("measure/disaggregated", "$('select')");
        await shop.Run("set('select', '0');");
        await shop.Until("rows().includes('1.9')");
        // A row picked (picked again while the grid reloads) is saved from its options.
        await shop.Until("($('tbody tr:not(.table-active) td')?.click(), $('tbody tr.table-active button[title=\"Guardar precio\"]'))");
        await shop.Run("$('tbody tr button[title=\"Guardar precio\"]').click();");
        await shop.Until("$('.toast.text-bg-success')");
        Assert.Equal("", await shop.Errors());
    }
}
