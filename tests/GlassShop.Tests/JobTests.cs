/*
 * End-to-end browser tests that drive the shop app through the shared Shop fixture. Each test
 * signs in under a role, opens a page and runs short scripts in it with Shop.Run, using the page's
 * click, set, modal, $ and text helpers. Shop.Until polls a script expression until it is truthy
 * and returns its value, which the tests then assert on. Printouts are read back through
 * Shop.Print, and the app's error bar through Shop.Errors. Both classes join the xUnit "shop"
 * collection, so they share one Shop instance and do not run in parallel; rows one test adds are
 * still there for later ones.
 */
namespace GlassShop.Tests;

/// <summary>
/// Inventory, prices, payroll, reports and statements opened from the app as an administrator,
/// each showing the stand-in's seeded rows (and totals) without the app's error bar.
/// </summary>
[Collection("shop")]
public class JobTests(Shop shop)
{
    /// <summary>
    /// Opens a page and waits until each text appears in the page text. The texts go into a
    /// single-quoted script literal, so they must not contain a quote or a backslash.
    /// </summary>
    private async Task Shows(string path, params string[] texts)
    {
        // The ready condition "true" holds at once, so readiness rests on the Until waits that
        // follow.
        await shop.Go(path, "true");
        foreach (var text in texts)
            await shop.Until($"text().includes('{text}')");
        // Checked only after every text has shown, so errors raised while the page rendered are
        // caught too.
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Inventory_lists_fittings_sheets_and_the_ones_below_minimum_and_adds_a_brand()
    {
        await shop.SignIn("admin");
        await Shows("inventory/glass-fittings", "BIS-01", "Bisagra pared-vidrio", "$350.00");
        await Shows("inventory/glass-sheets", "$1,900.00");
        await Shows("inventory/missing-glass-fittings", "JAL-02");
        // Print gives the file name on its first line and the printed text after it; (?s) lets .*
        // run across lines.
        Assert.Matches("(?s)^Reporte de herrajes faltantes\\.pdf\n.*Herrajes faltantes.*JAL-02", await shop.Print(0));

        await Shows("inventory/glass-fitting-brands", "Dorma");
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        // The brand name goes into the dialog's second form-control input.
        await shop.Run("set(modal().querySelectorAll('input.form-control')[1], 'Cristalux'); modal().querySelector('button[type=submit]').click();");
        // The new brand must appear in the table without a reload.
        await shop.Until("[...document.querySelectorAll('table tbody tr')].some(r => r.innerText.includes('Cristalux'))");
    }

    [Fact]
    public async Task Warehouse_adds_a_glass_fitting_with_its_picture()
    {
        // The picture goes to the storage stand-in after the insert; the row shows its link, which serves the same bytes.
        const string png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
        // The warehouse role, not the administrator, must be able to add a fitting.
        await shop.SignIn("warehouse");
        await Shows("inventory/glass-fittings", "BIS-01");
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        // Fields are found by their exact label text. The file is built from the base64 bytes and
        // handed over through a DataTransfer, and the change event bubbles so the page's handler
        // sees it. The half-second pause lets that handler act before the form is submitted.
        await shop.Run($$"""
            const field = t => document.getElementById([...modal().querySelectorAll('label')].find(l => l.textContent === t).htmlFor);
            set(field('Clave'), 'TOP-10'); set(field('Nombre'), 'Tope de puerta'); set(field('Color de herraje'), '0'); set(field('Marca de herraje'), '0');
            set(field('Precio con vidrio'), '120'); set(field('Precio sin vidrio'), '150'); set(field('Existencia'), '1'); set(field('Mínimo'), '4');
            const files = new DataTransfer(); files.items.add(new File([Uint8Array.from(atob('{{png}}'), c => c.charCodeAt(0))], 'tope.png', { type: 'image/png' }));
            const input = field('Imagen'); input.files = files.files; input.dispatchEvent(new Event('change', { bubbles: true }));
            await new Promise(r => setTimeout(r, 500));
            modal().querySelector('button[type=submit]').click();
            """);
        // Until returns the src of the new row's image whose address carries a token, once that
        // row has rendered.
        var picture = await shop.Until("[...document.querySelectorAll('table tbody tr')].find(r => r.innerText.includes('TOP-10') && r.innerText.includes('Tope de puerta'))?.querySelector('img[src*=token]')?.src");
        // The served bytes are fetched and re-encoded to base64, so equality proves a
        // byte-for-byte round trip of the upload.
        Assert.Equal(png, await shop.Run($"const b = await (await fetch('{picture}')).arrayBuffer(); return btoa(String.fromCharCode(...new Uint8Array(b)));"));
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Price_tables_show_their_prices()
    {
        await shop.SignIn("admin");
        await Shows("price/cut-to-size", "$450.00");
        // Edited in the row: pick it, type the price, save it.
        await shop.Run("$('table tbody tr td').click();");
        await shop.Until("$('table tbody tr input')");
        await shop.Run("set($('table tbody tr input'), '475'); $('table tbody tr button[title=\"Guardar precio\"]').click();");
        // The wait needs both the success toast and the new formatted price, so the save is
        // confirmed and not just typed.
        await shop.Until("$('.toast.text-bg-success') && text().includes('$475.00')");
        // The page shows "Activo" for its rows.
        await Shows("price/Discount", "Activo");
        // A client-side grid printed: its page, then every row; the seeded discounts under their headers.
        const string discount = "\n1\tN/A\tN/A\t5\tN/A\tN/A\tN/A\tN/A\tN/A\tN/A\t10\tN/A\t5\tN/A\t0\tN/A\tN/A\tN/A\tN/A\tN/A\tN/A\tN/A\t8";
        var discounts = await shop.Print(0);
        // Title and headers come out run together, with no separator between them.
        Assert.Matches("^Reporte de descuentos\\.pdf\n(?s).*Reporte de descuentosIdTipo de vidrioEspesorCorte a medidaPlano sucursal", discounts);
        Assert.EndsWith(discount, discounts);
        // Printing with all: true still ends on the same row, so the full print holds at least the
        // seeded discount.
        Assert.EndsWith(discount, await shop.Print(1, all: true));
        await Shows("price/finishes", "Canto Pulido");
        await Shows("price/frosted-glasses", "Grano fino");
        await Shows("price/glass-fittings", "Herrajes Finos", "$210.00");
        await Shows("price/tempered", "$1,100.00");
        // Printed, each row's nine values under the nine headers: specs, process, then its six prices.
        Assert.Contains("6mm\tMaquila\t$1,400.00\t$1,450.00\t$1,500.00\t$1,600.00\t$1,650.00\t$1,700.00\n", await shop.Print(0));
        // Edited through the form; the row names its glass type.
        await shop.Run("$('table tbody tr button[title=Actualizar]').click();");
        await shop.Until("modal()");
        await shop.Run("set(modal().querySelectorAll('input')[1], '980'); modal().querySelector('button[type=submit]').click();");
        // The updated row is read once the dialog has closed, and it starts with its id and its
        // glass type.
        Assert.StartsWith("1\tClaro — 6", await shop.Until("!modal() && $('table tbody tr').innerText.includes('$980.00') && $('table tbody tr').innerText"));
        // Added with its glass type, thickness and tempered type: listed after a reload, it prices a tempered piece
        // of that glass (Espejo, second by name; 0.96 m² x $800, 770); the same glass and type again is refused.
        static string Add(string glass, string thickness) => SaleItemsTests.Js + $$"""
            click('Añadir');
            const s = await until(() => modal()?.querySelectorAll('select').length === 3 && modal().querySelectorAll('select'));
            const pick = (i, t) => set(s[i], [...s[i].options].find(o => o.text.startsWith(t)).value);
            pick(0, '{{glass}}'); await until(() => [...s[1].options].every(o => o.text.startsWith('{{thickness}}'))); pick(1, '{{thickness}}'); pick(2, 'Canteado');
            [...modal().querySelectorAll('input')].slice(1).forEach(e => set(e, '800')); modal().querySelector('button[type=submit]').click();
            """;
        await shop.Run(Add("Espejo", "3"));
        await shop.Until("[...document.querySelectorAll('.toast')].some(t => t.innerText.includes('Agregado'))");
        // Signing in again and reopening the page shows the new row was saved, not just added to
        // the grid.
        await shop.SignIn("admin");
        await shop.Go("price/tempered");
        Assert.Contains("Espejo — 3mm\tCanteado\t$800.00", await shop.Until("$('table tbody').innerText.includes('Espejo') && $('table tbody').innerText"));
        await shop.Run(Add("Claro", "6"));
        // The same glass and type a second time raise the warning toast.
        Assert.Contains("Aviso al agregar", await shop.Until("$('.toast.text-bg-warning')?.innerText"));
        // Six rows, the Espejo row included, so the refused add left the list unchanged.
        Assert.Equal("6", await shop.Run("return String(document.querySelectorAll('table tbody tr').length);"));
        // Ready once the sale form has its submit button and a date.
        await shop.Go("sale/control", "$('button[type=submit]') && $('input[type=date]').value");
        Assert.Contains("$770.00", await shop.Run(SaleItemsTests.Js + "return await tempered('CANTEADO', '1');"));
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Payroll_period_is_added_then_a_payroll_in_it()
    {
        await shop.SignIn("admin");
        // The payroll list shows the seeded employee, amount and period range in dd/MM/yyyy.
        await Shows("payroll", "Luis Pérez", "$2,900.00", "30/11/2026 - 06/12/2026");
        await shop.Run("[...document.querySelectorAll('.nav-link')].find(t => t.innerText.includes('Periodos de nómina')).click();");
        await shop.Until("text().includes('Fecha inicial')");

        // PayrollPeriodValidator: both dates, in order.
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        // The end date here lies before the start date, so the form must show a validation message
        // and stay open.
        await shop.Run("const d = modal().querySelectorAll('input[type=date]'); set(d[0], '2026-12-14'); set(d[1], '2026-12-07'); modal().querySelector('button[type=submit]').click();");
        await shop.Until("modal().querySelector('.invalid-feedback, .validation-message')");
        // With the end date moved past the start, the dialog closes and the period is listed.
        await shop.Run("set(modal().querySelectorAll('input[type=date]')[1], '2026-12-20'); modal().querySelector('button[type=submit]').click();");
        await shop.Until("!modal() && text().includes('14/12/2026 - 20/12/2026')");
        // The periods printed.
        Assert.Matches("(?s)^Reporte de periodos de nómina\\.pdf\n.*Periodos de nómina.*14/12/2026", await shop.Print(0));

        // PayrollValidator: employee and salary; then the payroll lands in the chosen period.
        await shop.Run("[...document.querySelectorAll('.vh-100 table tbody tr')].find(r => r.innerText.includes('14/12/2026')).querySelector('td').click();");
        await shop.Until("[...document.querySelectorAll('.nav-link.active')].some(t => t.innerText.includes('Detalles de nómina'))");
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        // An empty submit has to show validation before any field is filled in.
        await shop.Run("modal().querySelector('button[type=submit]').click();");
        // The message names the Salary property as it stands.
        Assert.Contains("Salary", await shop.Until("modal().querySelector('.invalid-feedback, .validation-message') && modal().innerText"));
        // The first employee option and a salary of 1200.
        await shop.Run("set(modal().querySelector('select'), '0'); set(modal().querySelectorAll('input.form-control')[0], '1200'); modal().querySelector('button[type=submit]').click();");
        // The new payroll shows under the chosen period, with its dates.
        await shop.Until("!modal() && [...document.querySelectorAll('.vh-100 table tbody tr')].some(r => r.innerText.includes('$1,200.00') && r.innerText.includes('14/12/2026'))");

        // The period's payrolls printed, under the report's title and file name.
        Assert.Matches("^Reporte de nómina\\.pdf\n(?s).*Reporte de nómina.*\\$1,200\\.00", await shop.Print(0));
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Reports_show_rows_and_totals()
    {
        await shop.SignIn("admin");
        // Each report must show its seeded row and its formatted total.
        await Shows("report/customers", "Laura Méndez", "Total: $7,700.00");
        await Shows("report/glass-fittings", "Total: $1,400.00");
        await Shows("report/process-errors", "Canto despostillado");
    }

    [Fact]
    public async Task Statements_show_summary_graph_dates_details_and_concepts()
    {
        await shop.SignIn("admin");
        await shop.Go("statement", "$('.statement-graph')");
        // The graph's own text carries the seeded income amount.
        Assert.Contains("$5,250.00", await shop.Until("$('.statement-graph').innerText"));

        await Shows("statement/income-statement", "02/12/2026", "$5,250.00");
        // Clicking the dated row opens its entries, where the seeded expense shows.
        await shop.Run("$('table tbody tr').click();");
        await shop.Until("text().includes('Renta del local')");
        await shop.Run("[...document.querySelectorAll('.nav-link')].find(t => t.innerText.includes('General')).click();");
        await shop.Until("[...document.querySelectorAll('.nav-link.active')].some(t => t.innerText.includes('General')) && text().includes('Concepto')");
        // An expense needs its concept and amount; then it is entered under its concept.
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        await shop.Run("modal().querySelector('button[type=submit]').click();");
        // An empty submit gives the required message for Concept, as the comment above says.
        Assert.Contains("The Concept field is required.", await shop.Until("modal().innerText.includes('required') && modal().innerText"));
        // The second concept option, 300 in the second input, a date and a description.
        await shop.Run("set(modal().querySelector('select'), '1'); set(modal().querySelectorAll('input.form-control')[1], '300'); set(modal().querySelector('input[type=date]'), '2026-12-03'); set(modal().querySelector('textarea'), 'Agua'); modal().querySelector('button[type=submit]').click();");
        await shop.Until("!modal() && text().includes('$300.00') && text().includes('Agua')");

        // Printed under their titles and headers: the general entries, then (back by date) the notes.
        Assert.Matches("^Reporte de estado de resultados\\.pdf\n(?s).*Reporte de estado de resultadosIdFechaConcepto", await shop.Print(0));
        await shop.Run("[...document.querySelectorAll('.nav-link')].find(t => t.innerText.trim() === 'Por fecha').click();");
        // Several links carry this text, so pop takes the last one in document order.
        await shop.Run("[...document.querySelectorAll('.nav-link')].filter(t => t.innerText.trim() === 'Estado de resultados').pop().click();");
        await shop.Until("text().includes('Sucursal')");
        var notes = await shop.Print(0);
        // The notes print under their own title and file name, with their own headers and totals.
        Assert.Matches("^Notas del estado de resultados\\.pdf\n(?s).*Notas del estado de resultadosIdFechaSucursal.*Total de prioridadTotal", notes);
        // No text containing "Header_" may reach the printed notes.
        Assert.DoesNotContain("Header_", notes);
        Assert.Equal("", await shop.Errors());
    }
}

/// <summary>The header and sidebar: menu per role, language and theme, sign-out.</summary>
[Collection("shop")]
public class HeaderTests(Shop shop)
{
    [Fact]
    public async Task Sign_in_refuses_a_wrong_password()
    {
        await shop.SignIn("admin");
        // Clearing localStorage drops the stored session. The navigation is deferred 10 ms so this
        // script can finish before the page unloads.
        await shop.Run("localStorage.clear(); setTimeout(() => location.href = document.baseURI + 'auth/sign-in', 10);");
        // Gives the navigation time to start before the sign-in form is polled.
        await Task.Delay(500);
        await shop.Until("$('#sign-in input[type=password]')");
        // The branch select takes option '0' while the password is wrong.
        await shop.Run("set('#sign-in input[type=text]', 'admin'); set('#sign-in input[type=password]', 'wrong'); set('#sign-in select', '0'); $('#sign-in button[type=submit]').click();");
        // The stand-in answers 404; the app says so in a red toast and stays on the page.
        Assert.Contains("Error al agregar", await shop.Until("$('.toast.text-bg-danger')?.innerText"));
        // The path still holds sign-in, so the failed attempt did not navigate away.
        Assert.Contains("sign-in", await shop.Run("return location.pathname;"));
    }

    [Fact]
    public async Task Sidebar_shows_each_role_its_menu()
    {
        await shop.SignIn("warehouse");
        // Each role's menu text is captured after signing in as that role.
        var warehouse = await shop.Run("return $('nav').innerText;");
        await shop.SignIn("admin");
        var admin = await shop.Run("return $('nav').innerText;");
        // Beside the content, as MainLayout places them (the sidebar, then the scrolling content).
        Assert.Equal("true", await shop.Run("const s = $('nav').getBoundingClientRect(), c = $('.vh-100.overflow-scroll').getBoundingClientRect(); return s.right <= c.left && s.top === c.top;"));

        Assert.Contains("Nómina", admin);
        Assert.All(new[] { "Estado de resultados", "Pedidos", "Reportes" }, t => Assert.Contains(t, admin));
        // Warehouse users get inventory but not payroll.
        Assert.DoesNotContain("Nómina", warehouse);
        Assert.Contains("Inventario", warehouse);
    }

    [Fact]
    public async Task Language_and_theme_switch_then_sign_out()
    {
        await shop.SignIn("admin");
        await shop.Run("$('button[title=Configuración]').click();");
        await shop.Until("modal()?.innerText.includes('Idioma')");
        // Both selects are set to option '1' in one confirmation.
        await shop.Run("const s = modal().querySelectorAll('select'); set(s[0], '1'); set(s[1], '1'); click('Aceptar', modal());");
        // Waits until both changes took effect: the dark theme attribute on the root and the
        // switched text.
        await shop.Until("document.documentElement.getAttribute('data-bs-theme') === 'dark' && text().includes('FiltersEmpty')");

        // The title is matched in both languages because the language was just changed.
        await shop.Run("$('button[title=Session], button[title=Sesión]').click();");
        await shop.Until("modal()");
        // The last button in the dialog confirms the sign-out.
        await shop.Run("[...modal().querySelectorAll('button')].pop().click();");
        await shop.Until("$('#sign-in input[type=password]')");
    }

    [Fact]
    public async Task Administrator_switches_branch_office()
    {
        // Only the user named "administrator" gets the branch choice; the new branch asks for its own sign-in.
        await shop.SignIn("administrator");
        await shop.Run("$('button[title=Configuración]').click();");
        await shop.Until("modal()?.innerText.includes('Base de datos')");
        // Branch option '1' is chosen, then a fresh sign-in is required.
        await shop.Run("set(modal().querySelector('select'), '1'); click('Aceptar', modal());");
        await shop.Until("text().includes('Iniciar sesión')");
        await shop.Run("click('Iniciar sesión');");
        // The sign-in form comes up with the new branch already chosen.
        await shop.Until("$('#sign-in select')?.value === '1'");
        await shop.Run("set('#sign-in input[type=text]', 'administrator'); set('#sign-in input[type=password]', 'administrator123'); $('#sign-in button[type=submit]').click();");
        // The sidebar names the new branch once signed in.
        await shop.Until("$('nav')?.innerText.includes('Durango')");
    }

    [Fact]
    public async Task Each_branch_office_keeps_its_own_rows()
    {
        // The second argument picks the branch office option.
        await shop.SignIn("admin", "1");
        await shop.Go("directory/suppliers");
        Assert.Contains("Durango", await shop.Run("return $('nav').innerText;"));
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        await shop.Run("set(modal().querySelectorAll('input.form-control')[1], 'Aluminios Durango'); modal().querySelector('button[type=submit]').click();");
        await shop.Until("[...document.querySelectorAll('table tbody tr')].some(r => r.innerText.includes('Aluminios Durango'))");

        await shop.SignIn("admin", "0");
        await shop.Go("directory/suppliers");
        Assert.Contains("Aguascalientes", await shop.Run("return $('nav').innerText;"));
        // Back in branch '0', the supplier added in branch '1' must be absent.
        Assert.DoesNotContain("Aluminios Durango", await shop.Text());
    }
}
