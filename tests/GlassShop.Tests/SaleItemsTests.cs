using System.Reflection;
using Data.Models;
using Microsoft.Extensions.Logging.Abstractions;
using WebApp.Services;
using WebApp.Services.List;
using WebApp.Services.Price;
using WebApp.Support.Enums;

namespace GlassShop.Tests;

/// <summary>
/// The sale control's lines as the administrator adds them in the browser (cut-to-size pieces, glass
/// sheets, extras), priced from the stand-in's price lists, and what a saved note prints: its orders
/// as the PDF the app hands to the browser, its labels as the ZPL the label stand-in received.
/// </summary>
[Collection("shop")]
public class SaleItemsTests(Shop shop)
{
    // Helpers of these scripts: wait for a value, a field by its label, the visible grid rows, a sale
    // option, a cut-to-size piece (specs of the first glass type or the given one, 120 x 80 cm, price type)
    // in the open tab or of a tempered card, and the PDFs the app downloads.
    internal const string Js = """
        const until = async f => { for (let i = 0; i < 150; i++) { try { const v = f(); if (v) return v; } catch { } await new Promise(r => setTimeout(r, 100)); } throw new Error('timeout ' + f); };
        const field = t => document.getElementById([...document.querySelectorAll('label')].find(l => l.textContent.includes(t)).htmlFor);
        const rows = () => [...document.querySelectorAll('table tbody tr')].filter(r => r.offsetParent);
        const lines = () => rows().map(r => r.innerText.replace(/\s+/g, ' ').trim()).join('\n');
        const option = async t => { toNote(); (await until(() => buttons().find(b => b.innerText.trim() === 'Opciones de venta'))).click(); (await until(() => buttons().find(b => b.innerText.trim() === t))).click(); };
        const piece = async (priceType, glass = '0') => {
            const add = await until(() => buttons().find(b => b.innerText.trim() === 'Add'));
            set([...document.querySelectorAll('select')].find(s => s.offsetParent), priceType); add.click();
            (await until(() => rows().pop()?.querySelector('td'))).click();
            (await until(() => rows().pop().querySelectorAll('td')[1].querySelector('.btn-warning'))).click();
            await until(() => modal()?.querySelector('select'));
            set(modal().querySelector('select'), glass);
            await until(() => modal().querySelectorAll('select')[1].options.length === 2);
            set(modal().querySelectorAll('select')[1], '0'); modal().querySelector('button[type=submit]').click();
            await until(() => !modal());
            rows().pop().querySelectorAll('td')[2].querySelector('.btn-warning').click();
            await until(() => modal()?.querySelector('input'));
            set(modal().querySelectorAll('input')[0], '120'); set(modal().querySelectorAll('input')[1], '80'); modal().querySelector('button[type=submit]').click();
            await until(() => !modal());
            return await until(() => !rows().pop().innerText.includes('N/A') && lines());
        };
        const tempered = async (card, glass) => {
            await option('Templado');
            (await until(() => [...document.querySelectorAll('.card')].find(c => c.offsetParent && c.innerText.includes(card)))).querySelector('button').click();
            return await piece('0', glass);
        };
        const sheet = async quantity => {
            await option('Vidrio');
            (await until(() => modal()?.querySelector('tbody tr td'))).click();
            await until(() => modal()?.innerText.includes('Vista Rapida'));
            set(modal().querySelectorAll('input')[2], quantity); modal().querySelector('button[type=submit]').click();
            return await until(() => !modal() && lines().includes('Venta de Vidrio') && lines());
        };
        const toNote = () => [...document.querySelectorAll('.nav-link')].find(t => t.innerText.trim() === 'Nota').click();
        """;

    private async Task Open()
    {
        // In the Durango branch office: the notes saved here leave the other tests' reports as seeded.
        await shop.SignIn("admin", "1");
        // Ready once the new note has its date (lines added before go with the blank note it replaces).
        await shop.Go("sale/control", "$('button[type=submit]') && $('input[type=date]').value");
    }

    /// <summary>Saves the open note for a customer and seller under that note number (as the dialog confirms).</summary>
    private async Task Save(string number)
    {
        await shop.Run(Js + $$"""
            toNote();
            for (const picker of ['Clientes', 'Empleados']) { click(picker); (await until(() => modal()?.querySelector('tbody tr[role=button] td'))).click(); await until(() => !modal()); }
            set(field('Nota'), '{{number}}');
            const pay = field('Tipo de pago'); set(pay, [...pay.options].find(i => i.text === 'Efectivo').value);
            set(field('Ajustes'), '0'); set(field('Anticipo'), '100');
            pdfs.length = 0;
            click('Finalizar');
            click('Aceptar', await until(() => modal()));
            """);
    }

    [Fact]
    public async Task Cut_to_size_pieces_take_their_prices_from_the_glass_and_tempered_lists()
    {
        await Open();
        // The empty tab says so; a plain piece at the public price: 0.96 m² x $450 plus the public $50
        // per m², 480; with its extras, two rounded corners at $25 and drilling for $35 in all, 565.
        Assert.Equal("No hay corte de vidrio.", await shop.Run(Js + "await option('Pieza solicitada'); return await until(() => text().match(/(No hay|Sin resultados)[^.]*\\./)?.[0]);"));
        Assert.Contains("$480.00", await shop.Run(Js + "return await piece('1');"));
        var extras = await shop.Run(Js + """
            rows().pop().querySelector('button[title="Elementos extra"]').click();
            set(await until(() => modal() && field('Tipo de redondeo')), '0'); set(field('Esquina redondeada'), '1');
            const drillings = [...field('Tipo de barreno').options].map(o => o.text).join();
            set(field('Tipo de barreno'), '0'); set(field('Número de barrenos'), '3'); set(field('Precio de barreno'), '35');
            modal().querySelector('button[type=submit]').click();
            return drillings + '\n' + await until(() => !modal() && lines().includes('$565.00') && lines());
            """);
        Assert.Contains("$565.00", extras);
        Assert.Contains("Otros,Longitudinal,Transversal", extras);
        // Tempered pieces at the factory price of their rows of the tempered list, 0.96 m² rounded up to
        // five: seamed edge x $900, 865; flat edge x $1,200, 1155; processed (MAQUILA) x $1,400, 1345.
        Assert.Contains("$865.00", await shop.Run(Js + "return await tempered('CANTEADO');"));
        Assert.Contains("$1,155.00", await shop.Run(Js + "return await tempered('PLANO');"));
        Assert.Contains("$1,345.00", await shop.Run(Js + "return await tempered('MAQUILA');"));

        var note = await shop.Run(Js + "toNote(); return await until(() => lines().includes('Despachado') && lines());");
        Assert.Contains("Corte $565.00 1 $565.00", note);
        Assert.Contains("Canteado Templado $865.00 1 $865.00", note);
        Assert.Contains("Plano Templado $1,155.00 1 $1,155.00", note);
        Assert.Contains("Vidrio Despachado $1,345.00 1 $1,345.00", note);
        Assert.Equal("3930", await shop.Run(Js + "return field('Subtotal').value;"));
        // A template without tempering at the public price pays the public $50 per m² too: 480.
        Assert.Contains("$480.00", await shop.Run(Js + "await option('Plantilla'); return await piece('1');"));
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Glass_sheet_is_picked_from_the_inventory_with_its_quantity()
    {
        await Open();
        Assert.Contains("Venta de Vidrio $1,900.00 2 $3,800.00", await shop.Run(Js + "return await sheet('2');"));
        Assert.Equal("3800", await shop.Run(Js + "return field('Subtotal').value;"));
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Extras_add_the_high_priority_payment_and_the_freight_to_the_total()
    {
        await Open();
        await shop.Run(Js + "await sheet('1');");
        var total = await shop.Run(Js + """
            click('Elementos extra');
            set(await until(() => modal()?.querySelector('select')), '1');
            await until(() => !field('Pago de prioridad').disabled);
            set(field('Pago de prioridad'), '150'); set(field('Fecha de prioridad'), '2026-12-20'); set(field('Hora de prioridad'), '10:30'); set(field('Flete'), '50');
            modal().querySelector('button[type=submit]').click();
            await until(() => !modal());
            return await until(() => field('Total').value !== '1900' && field('Total').value);
            """);
        Assert.Equal("2100", total);
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Saved_note_prints_its_orders_with_their_lines()
    {
        await Open();
        await shop.Run(Js + "await option('Pieza solicitada'); await piece('0'); await sheet('1');");
        await Save("P-401");

        // The note first, then its orders (each named with the note's id): one line per piece and
        // sheet with its specs, as plain text.
        var note = await shop.Pdf(0);
        var orders = await shop.Pdf(1);
        Assert.Contains("P-401", note);
        Assert.Matches(@"^Nota de venta N°\d+\.pdf\n", note);
        Assert.Matches(@"^Reporte de Pedido N°\d+\.pdf\n", orders);
        Assert.Matches(@"A-\d+1Claro.*120.*80.*Corte", orders);
        Assert.Matches(@"B-\d+1Claro.*1\.8.*2\.6", orders);
        Assert.DoesNotContain("<div", orders);
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Saved_note_opened_in_the_viewer_drops_a_line_then_prints_its_note_orders_and_labels()
    {
        await Open();
        await shop.Run(Js + """
            await option('Pieza solicitada'); await piece('0');
            rows().pop().querySelector('button[title="Elementos extra"]').click();
            set(await until(() => modal() && field('Tipo de redondeo')), '0'); set(field('Esquina redondeada'), '1');
            modal().querySelector('button[type=submit]').click();
            await until(() => !modal());
            await sheet('1');
            """);
        await Save("L-502");
        await shop.Run(Js + "await until(() => pdfs.length === 2);");

        // Opened from the sales list in a new session: the sheet taken out, the note updated (and
        // read back), then printed as note and orders: the piece alone, with its rounded corners.
        await shop.SignIn("admin", "1");
        await shop.Go("sale/all");
        await shop.Run("search('L-502');");
        await shop.Until("$('table tbody tr').innerText.includes('L-502')");
        await shop.Run("$('table tbody tr td').click();");
        await shop.Run(Js + """
            await until(() => location.pathname.endsWith('viewer') && lines().includes('Venta de Vidrio'));
            rows().find(r => r.innerText.includes('Venta de Vidrio')).querySelector('button.btn-danger').click();
            click('Aceptar', await until(() => modal()));
            await until(() => !modal() && !lines().includes('Venta de Vidrio'));
            click('Actualizar nota'); click('Aceptar', await until(() => modal()));
            await until(() => text().includes('Nota actualizada'));
            pdfs.length = 0;
            for (const print of ['0', '1']) { click('Imprimir'); set(await until(() => modal()?.querySelector('select')), print); click('Aceptar', modal()); await until(() => pdfs.length > print); }
            """);
        var note = await shop.Pdf(0);
        Assert.Contains("Esquinas Redondeadas: Chico", note);
        Assert.Contains("Total:$485.00", note);
        Assert.DoesNotContain("Venta de Vidrio", note);
        Assert.Contains("Esquinas Redondeadas: Chico", await shop.Pdf(1));

        // Printed as labels: one per glass order, with its barcode.
        await shop.Run(Js + """
            click('Imprimir');
            set(await until(() => modal()?.querySelector('select')), '2');
            click('Aceptar', modal());
            """);
        var labels = await shop.Until("""
            (async () => {
                const zpl = (await (await fetch(document.baseURI + 'appsettings.json')).json()).zplService;
                return (await (await fetch(zpl + 'labels')).json()).map(i => i.Zpl).filter(i => i.includes('L-502')).join('\n');
            })()
            """);
        Assert.Matches(@"^\^XA.*\^FDNota: L-502\^FS.*\^FDcorte\^FS.*\^BCN,80,Y,N,N\^FDA'\d+\^FS.*\^PQ1\^XZ$", labels);
        Assert.Equal("", await shop.Errors());
    }
}

/// <summary>
/// The price rules PriceService applies to a cut-to-size piece, with the price lists the app's
/// ListService loads (here from an in-memory data service).
/// </summary>
public class PriceRulesTests
{
    /// <summary>Answers the list service's loads with these lists.</summary>
    public class Lists : DispatchProxy
    {
        private static readonly Dictionary<Type, object> Data = new()
        {
            [typeof(List<MaquilaProcess>)] = new List<MaquilaProcess>
            {
                new() { IsActive = true, Thickness = 0, Process = 0, PriceOne = 40 },
                new() { IsActive = true, Thickness = 1, Process = 1, PriceOne = 0, PriceTwo = 50 },
                new() { IsActive = true, Thickness = 6, Process = 0, PriceOne = 60 }
            },
            [typeof(List<TemperedPrice>)] = new List<TemperedPrice>
            {
                new() { IsActive = true, GlassSpecs = new GlassSpecs { Id = 1 }, Type = 0, NormalPrice1 = 900, NormalPrice2 = 950, TemplatePrice1 = 1100 },
                new() { IsActive = true, GlassSpecsId = 1, Type = 2, NormalPrice1 = 1400 }
            },
            [typeof(List<FrostedGlass>)] = new List<FrostedGlass> { new() { IsActive = true, Id = 1, Price = 150 } },
            [typeof(List<RoundedCorner>)] = new List<RoundedCorner> { new() { IsActive = true, Id = 1, Price = 25 } }
        };

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var type = method.ReturnType.GetGenericArguments()[0];
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type).Invoke(null, [Data.GetValueOrDefault(type)]);
        }
    }

    private static async Task<OrderCutToSize> Price(SaleConcept concept, Action<OrderCutToSize> change = null)
    {
        var list = new ListService();
        list.Setup(DispatchProxy.Create<IDataService, Lists>(), Component.CutToSize);
        var order = new OrderCutToSize
        {
            Concept = (int)concept, LinearMeasure = (int)LinearMeasure.CM, Width = 120, Height = 80, Quantity = 1, Adjustments = 0,
            GlassSpecs = new GlassSpecs { Id = 1, Price = 450, Thickness = new Thickness { Value = 6 } }, PriceType = 0, PriceTypeNoProcess = 0
        };
        change?.Invoke(order);
        await new PriceService(NullLogger<PriceService>.Instance, list).GetPrice(order);
        return order;
    }

    [Fact]
    public async Task Plain_piece_is_its_area_at_the_glass_price_rounded_up_to_five_and_the_public_pays_more()
    {
        // 1.2 m x 0.8 m = 0.96 m² at $450 = 432, rounded up to 435; the public adds $50 per m² (480).
        Assert.Equal(435f, (await Price(SaleConcept.CutToSize)).Price);
        Assert.Equal(480f, (await Price(SaleConcept.CutToSize, i => i.PriceType = (int)PriceType.Public)).Price);
        // The same piece measured in millimetres.
        Assert.Equal(435f, (await Price(SaleConcept.CutToSize, i => (i.LinearMeasure, i.Width, i.Height) = ((int)LinearMeasure.MM, 1200, 800))).Price);
        // Two pieces and a discount: subtotal and total of the line.
        var order = await Price(SaleConcept.CutToSize, i => (i.Quantity, i.Adjustments) = (2, -20));
        Assert.Equal((870f, 850f), (order.Subtotal, order.Total));
    }

    [Fact]
    public async Task Tempered_piece_takes_its_list_price_by_price_type_and_pays_the_risk_over_4_5_m2()
    {
        Assert.Equal(865f, (await Price(SaleConcept.SeamedEdgeTempered)).Price);
        Assert.Equal(915f, (await Price(SaleConcept.SeamedEdgeTempered, i => i.PriceTypeNoProcess = (int)PriceTypeNoProcess.Public)).Price);
        // Templates take the template column: 0.96 x 1100 = 1056, 1060.
        Assert.Equal(1060f, (await Price(SaleConcept.TemplateTempered, i => i.SeamedEdge = true)).Price);
        // 2.2 m x 2.1 m = 4.62 m²: 4158 plus the $100 risk, 4260.
        Assert.Equal(4260f, (await Price(SaleConcept.SeamedEdgeTempered, i => (i.Width, i.Height) = (220, 210))).Price);
        // No tempered price for the glass: refused rather than priced at 0.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Price(SaleConcept.FlatEdgeTempered));
    }

    [Fact]
    public async Task Edges_frosting_corners_and_drilling_add_their_own_charges()
    {
        // Seamed edge: $40 per metre of the 4 m perimeter (432 + 160 = 592, 595); flat edge: $60 per metre at 6 mm.
        Assert.Equal(595f, (await Price(SaleConcept.CutToSize, i => i.SeamedEdge = true)).Price);
        Assert.Equal(675f, (await Price(SaleConcept.CutToSize, i => (i.FlatEdge, i.FlatType) = (true, 0))).Price);
        // Frosting $150 per m² (144, kept on the line), two rounded corners at $25, drilling as one total of $35.
        var order = await Price(SaleConcept.CutToSize, i =>
            (i.FrostedGlass, i.FrostedGlassType, i.RoundedCornerType, i.RoundedCornerTotal, i.DrillingType, i.DrillingNumber, i.DrillingPrice) = (true, 1, 1, 2, 0, 3, 35));
        Assert.Equal((144f, 665f), (order.FrostedGlassPrice, order.Price));
    }

    [Fact]
    public async Task Measured_layout_16_pays_the_risk_for_each_panel_over_4_5_m2()
    {
        // Layout 16 has no area price: its two 2 m x 2.5 m panels (5 m²) pay $100 each, its 1 m doors nothing.
        var list = new ListService();
        list.Setup(DispatchProxy.Create<IDataService, Lists>(), Component.CutToSize);
        var order = new OrderMeasure { Index = 16, LinearMeasure = (int)LinearMeasure.CM, FixedWidth = 300, DoorWidth = 100, FixedHeight = 250,
            GlassSpecsId = 1, PriceType = 0, Quantity = 1, SystemModel = new() };
        await new PriceService(NullLogger<PriceService>.Instance, list).GetPrice(order);
        Assert.Equal(200f, order.Price);

        // A finished measure on model 67 with frosting: 1 m x 1 m at $1400 plus $150 per m² frosted (and 0.005), 1555.
        var frosted = new OrderMeasure { Index = 1, Concept = (int)SaleConcept.FinishedMeasure, LinearMeasure = (int)LinearMeasure.CM, FixedWidth = 100, FixedHeight = 100,
            GlassSpecsId = 1, PriceType = 0, Quantity = 1, FrostedGlassType = 1, FrostedGlassSide = 0, SystemModel = new() { Uid = 67 } };
        await new PriceService(NullLogger<PriceService>.Instance, list).GetPrice(frosted);
        Assert.Equal(1555f, frosted.Price);
    }
}
