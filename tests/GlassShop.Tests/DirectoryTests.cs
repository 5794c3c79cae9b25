namespace GlassShop.Tests;

/// <summary>The directory grids as a signed-in administrator uses them in the browser.</summary>
[Collection("shop")]
public class DirectoryTests(Shop shop)
{
    private const string Row = "[...document.querySelectorAll('table tbody tr')]";

    [Fact]
    public async Task Employee_is_refused_empty_then_added_edited_deleted_and_restored()
    {
        await shop.SignIn("admin");
        await shop.Go("directory/employees");

        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        await shop.Run("modal().querySelector('button[type=submit]').click();");
        Assert.Contains("The Name field is required.", await shop.Until("modal().innerText.includes('required') && modal().innerText"));

        await shop.Run("const f = modal().querySelectorAll('input.form-control'); set(f[1], 'Zoe Campos'); set(modal().querySelector('select'), '1'); modal().querySelector('button[type=submit]').click();");
        Assert.Contains("Agregado", await shop.Until("$('.toast')?.innerText"));
        await shop.Until($"{Row}.find(r => r.innerText.includes('Zoe Campos'))");

        await shop.Run($"{Row}.find(r => r.innerText.includes('Zoe Campos')).querySelector('button[title=Actualizar]').click();");
        await shop.Until("modal()");
        await shop.Run("set(modal().querySelectorAll('input.form-control')[2], '4497778899'); modal().querySelector('button[type=submit]').click();");
        Assert.Contains("Ventas", await shop.Until($"{Row}.find(r => r.innerText.includes('4497778899'))?.innerText"));
        // The edit form stays in the page while it fades out (as Bootstrap's modal does); a user deletes after that.
        await shop.Until("!document.querySelector('.modal')");

        await shop.Run($"{Row}.find(r => r.innerText.includes('Zoe Campos')).querySelector('button[title=Eliminar]').click();");
        Assert.Contains("¿Está seguro de eliminar este empleado?", await shop.Until("modal()?.innerText.includes('?') && modal().innerText"));
        await shop.Run("click('Aceptar', modal());");
        // A deleted row stays, inactive, until it is restored.
        await shop.Until($"{Row}.find(r => r.innerText.includes('Zoe Campos')).innerText.includes('Inactivo')");

        await shop.Run($"{Row}.find(r => r.innerText.includes('Zoe Campos')).querySelector('button[title=Restaurar]').click();");
        await shop.Until("modal()");
        await shop.Run("click('Aceptar', modal());");
        await shop.Until($"!{Row}.find(r => r.innerText.includes('Zoe Campos')).innerText.includes('Inactivo')");
        Assert.Equal("", await shop.Errors());
    }

    [Fact]
    public async Task Customers_are_searched_sorted_and_restored()
    {
        await shop.SignIn("admin");
        await shop.Go("directory/customers");

        await shop.Run("search('Laura');");
        await shop.Until($"{Row}.length === 1 && {Row}[0].innerText.includes('Laura')");
        await shop.Run("search('');");
        await shop.Until($"{Row}.length === 3");

        await shop.Run("[...document.querySelectorAll('th')].find(h => h.innerText.includes('Razón social')).click();");
        Assert.Contains("Constructora Norte", await shop.Until($"{Row}[0].innerText.includes('Constructora') && {Row}[0].innerText"));

        await shop.Run($"{Row}[0].querySelector('button[title=Restaurar]').click();");
        Assert.Contains("¿Está seguro de restaurar el cliente?", await shop.Until("modal()?.innerText.includes('?') && modal().innerText"));
        await shop.Run("click('Aceptar', modal());");
        Assert.Contains("Activo", await shop.Until($"!{Row}[0].innerText.includes('Inactivo') && {Row}[0].innerText"));
        Assert.Contains("Cliente: se ha restablecido correctamente.", await shop.Until("$('.toast')?.innerText"));

        // Print the list: the PDF the app hands to the browser as a download; the page, then every row (the dialog's other option).
        await shop.Run("pdfs.length = 0; click('Imprimir');");
        await shop.Until("modal()");
        await shop.Run("click('Aceptar', modal());");
        // Each value under its header.
        var pdf = await shop.Pdf(0);
        Assert.Contains("\nId\tNombre\tTipo de persona\tRFC\tCorreo\tTeléfono\n", pdf);
        Assert.Contains("\n3\tConstructora Norte\tMoral\tCNO990101CD3\tobra@cnorte.example\t4491112233\n", pdf);
        await shop.Until("!document.querySelector('.modal')");
        await shop.Run("click('Imprimir');");
        await shop.Until("modal()");
        await shop.Run("const s = modal().querySelector('select'); set(s, [...s.options].find(o => !o.selected).value); click('Aceptar', modal());");
        Assert.Equal("%PDF", await shop.Until("pdfs[1] && pdfs[1].slice(0, 4).text()"));
    }

    [Fact]
    public async Task User_needs_matching_passwords_and_a_free_username()
    {
        await shop.SignIn("admin");
        await shop.Go("directory/users");
        await shop.Run("click('Añadir');");
        await shop.Until("modal()");
        await shop.Run("const f = modal().querySelectorAll('input'); set(f[0], 'admin'); set(modal().querySelector('select'), '4'); set(f[1], 'abc'); set(f[2], 'abd'); modal().querySelector('button[type=submit]').click();");
        await shop.Until("modal().innerText.includes('do not match')");

        // The stand-in refuses a taken username; the app says so in a red toast.
        await shop.Run("set(modal().querySelectorAll('input')[2], 'abc'); modal().querySelector('button[type=submit]').click();");
        await shop.Until("$('.toast.text-bg-danger')");
        Assert.Equal(5, int.Parse(await shop.Run($"return {Row}.length;")));
    }
}
