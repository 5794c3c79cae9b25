/*
 * Tests an MVC shop site over HTTP and, for a few flows, through a headless Chromium driven like a
 * user. AdminSession is the class fixture: one MvcSite whose shared Http client is logged in as
 * admin, so every site.Get and site.Post in these tests runs as admin against the same data. Tests
 * that need another user or must end a session build their own client with NewClient. Most tests
 * create records under random names or invoice numbers and then search by that key, so Single()
 * finds only their own row among what other tests wrote. The asserted figures rest on seeded
 * records such as spare 1 bought at 80, part PN-2001 low on stock and supplier 3's purchase PUR1.
 */
using System.Text.Json;
using Tests.Shared;
using Xunit;
using static Mvc.Tests.MvcSite;

namespace Mvc.Tests;

/// <summary>
/// The login runs in the constructor and blocks on Result, since a constructor cannot await; a
/// refused login fails the fixture, and with it every test in the class.
/// </summary>
public class AdminSession : MvcSite
{
    public AdminSession() => Assert.True(Login(Http, "admin", "admin123").Result.GetProperty("Status").GetBoolean());
}

/// <summary>
/// xUnit builds one AdminSession for the whole class, so all tests share its logged-in client and
/// its cookies.
/// </summary>
public class InventoryJobsTests(AdminSession site) : IClassFixture<AdminSession>
{
    /// <summary>Saves a bill of one Oil filter line (seeded spare 1, bought at 80) with the given payments.</summary>
    async Task<string> SaveBill(string day, int qty, decimal price, params decimal[] payments)
    {
        // "T" plus the first 10 hex digits of a new Guid, e.g. "T3f9a0c12b4": a key no other bill
        // shares, which later searches by invoice rely on.
        string invoice = "T" + Guid.NewGuid().ToString("N")[..10];
        // Amounts go as strings, with total and line amount both qty × price, e.g. 2 × 120 = 240.
        // Each payment becomes one cash line that names the invoice as both billno and trans_no;
        // with no payments the array is empty and the whole total stays owed.
        var result = await site.Post("/Bill/save", new
        {
            invoiceno = invoice, entrydate = day, customersysid = "1", total = (qty * price).ToString(), taxtype = "GST", roundoff = "0", roundoff_type = "+",
            SalesDeatils = new[] { new { type = "Spare", spare_sysid = "1", sparename = "Oil filter", hsncode = "8421", salesprice = price.ToString(), qty = qty.ToString(), amount = (qty * price).ToString(), taxid = "3", taxamount = "0", taxname = "GST 18%", isdeleted = "Delete" } },
            PaymentDetails = payments.Select(p => new { billno = invoice, type = "customer", typeid = "1", mode = "cash", amount = p.ToString(), trans_no = invoice }).ToArray()
        });
        // The whole response is the failure message, so a refused save shows the server's reason.
        Assert.True(result.GetProperty("Status").GetBoolean(), result.ToString());
        return invoice;
    }

    /// <summary>A browser signed in as admin, on the given page.</summary>
    static async Task<Chromium> Browser(string path)
    {
        // The form is reached as login.pwd and login.requestSubmit through the browser's access to
        // named elements.
        var browser = await Chromium.Open(WebHost.Site("mvc") + "Login/Index");
        // Waiting for the password field makes sure the form exists before its values are set.
        await browser.Until("login.pwd");
        await browser.Eval("document.querySelector('[name=name]').value = 'admin'; login.pwd.value = 'admin123'; login.requestSubmit()");
        // Reaching the dashboard is the sign that the login went through; a refused login leaves
        // the path elsewhere and this wait is never met.
        await browser.Until("location.pathname == '/Login/Dashboard'");
        // Navigation is an assignment to location, so the wait on the pathname that follows is
        // what holds the caller back until the new page is current.
        await browser.Eval($"location = '{path}'");
        await browser.Until($"location.pathname == '{path}'");
        return browser;
    }

    [Fact]
    public async Task Login_RefusesAWrongPasswordAndAcceptsTheRightOne()
    {
        // A fresh client, not the fixture's, so the refused login at the end cannot end the shared
        // admin session.
        using var http = NewClient();
        var wrong = await Login(http, "admin", "nope");
        Assert.False(wrong.GetProperty("Status").GetBoolean());
        Assert.Equal("Invalid Username 0r Password", S(wrong, "Message"));
        Assert.True((await Login(http, "admin", "admin123")).GetProperty("Status").GetBoolean());
        // PN-2001 in the low-stock list shows that company data is served once the login succeeds;
        // the same check after the refused login must fail.
        Assert.Contains("PN-2001", await http.GetStringAsync("/Dashboard/Getlessqtylist1"));
        // a refused login ends the session: the company's data is no longer served, though the browser keeps the login's cookies
        await Login(http, "admin", "nope");
        Assert.DoesNotContain("PN-2001", await http.GetStringAsync("/Dashboard/Getlessqtylist1"));
    }

    [Fact]
    public async Task RoleMenu_ShowsOnlyThePagesGrantedToTheRole()
    {
        using var http = NewClient();
        await Login(http, "staff", "staff123");
        string menu = await http.GetStringAsync("/Login/Dashboard");
        Assert.Contains("href=\"/Bill\"", menu);
        Assert.DoesNotContain("href=\"/Company\"", menu);
        Assert.Contains("Login type: Web", menu);
        // The fixture's admin session is the contrast: its menu links to Company, which the staff
        // menu lacks.
        Assert.Contains("href=\"/Company\"", await site.Http.GetStringAsync("/Login/Dashboard"));
        // without the login-type cookie (a browser that dropped it) the menu takes the type from the session
        var jar = new System.Net.CookieContainer();
        // The jar is passed in so that a cookie can be expired after login; an expired cookie is
        // no longer sent by CookieContainer.
        using var bare = NewClient(jar);
        await Login(bare, "staff", "staff123");
        jar.GetCookies(bare.BaseAddress)["LOGIN_TYPE"]!.Expired = true;
        Assert.Contains("Login type: Web", await bare.GetStringAsync("/Login/Dashboard"));
    }

    [Fact]
    public async Task Company_SavedCompanyIsListedWithItsCityAndState()
    {
        string name = "Co " + Guid.NewGuid().ToString("N")[..8];
        Assert.True((await site.Post("/Company/Save", new { CompanyName = name, Mobileno = "9111", city = "2", State = "1" })).GetProperty("Status").GetBoolean());
        // The unique name as the search term yields exactly one row. City "2" and State "1" are
        // ids that the list must resolve to names.
        var row = Rows(await site.Get("/Company/GetList?draw=1&start=0&length=10&search[value]=" + name)).Single();
        Assert.Equal(("Madurai", "Tamil Nadu"), (S(row, "city"), S(row, "State")));
        Assert.Contains((await site.Get("/Login/Getdata")).EnumerateArray(), c => S(c, "Name") == name);
    }

    [Fact]
    public async Task Dashboard_ProfitIsSalesLessPurchaseCostAndExpenses()
    {
        // The exact totals below hold only if nothing else was sold or spent on this day.
        string day = FreshDay();
        await SaveBill(day, 2, 150m);
        await site.Post("/Expense/save", new { entrydate = day, description = "rent", totalamount = "50", expenselist = new[] { new { expensesysid = "1", description = "x", paymode = "cash", refrense = "r", amount = "50", isdeleted = "Delete" } } });
        // Worked through: sales 2 × 150 = 300, purchase cost 2 × 80 = 160 for spare 1, expense 50,
        // so profit = 300 − 160 − 50 = 90.
        var totals = (await site.Get($"/Dashboard/Gettotalprofit?fdate={day}&tdate={day}"))[0];
        Assert.Equal(300m, decimal.Parse(S(totals, "totalsales")));
        Assert.Equal(160m, decimal.Parse(S(totals, "totalpurchase")));
        Assert.Equal(50m, decimal.Parse(S(totals, "totalexpense")));
        Assert.Equal(90m, decimal.Parse(S(totals, "profit")));
        Assert.Contains(Rows(await site.Get("/Dashboard/Getlessqtylist?draw=1")).ToArray(), r => S(r, "PartNumber") == "PN-2001");
        Assert.Contains((await site.Get("/Dashboard/Getlessqtylist1")).EnumerateArray(), r => S(r, "PartNumber") == "PN-2001");
    }

    [Fact]
    public async Task Customer_SavedListedDeletedAndADuplicateMobileRefused()
    {
        // A random ten-digit mobile; the name embeds it, so the search below matches this customer
        // only.
        string mobile = Random.Shared.NextInt64(1_000_000_000, 9_999_999_999).ToString(), name = "Cust " + mobile;
        Assert.True((await site.Post("/Customer/Save", new { name, mobile, type = "Supplier", statecode = "33" })).GetProperty("Status").GetBoolean());
        // Same mobile with a different name and type: the duplicate is judged by mobile alone and
        // refused with this message.
        var dup = await site.Post("/Customer/Save", new { name = "Other", mobile, type = "Customer", statecode = "33" });
        Assert.Equal("Mobile already exists", S(dup, "Message"));
        var row = Rows(await site.Get("/Customer/Getlist?draw=1&type=Supplier&search[value]=" + name)).Single();
        Assert.Contains((await site.Get("/Customer/GetSupplierdropdown")).EnumerateArray(), s => S(s, "name") == name);
        // The row's sysid goes back as the ID; after deletion a search by the same name must
        // return no rows.
        await site.Post("/Customer/Delete", new { ID = S(row, "sysid") });
        Assert.Empty(Rows(await site.Get("/Customer/Getlist?draw=1&type=Supplier&search[value]=" + name)));
    }

    [Fact]
    public async Task Expense_TypeAndEntryWithLinesRoundTrip()
    {
        string type = "Type " + Guid.NewGuid().ToString("N")[..8];
        await site.Post("/Expensemasster/Save", new { Expanse = type, Description = "d" });
        // Single() throws unless the new type appears exactly once in the dropdown, which also
        // checks that the save above worked.
        string typeId = S((await site.Get("/Expense/getexpanse")).EnumerateArray().Single(t => S(t, "name") == type), "sysid");
        string desc = "Entry " + type;
        await site.Post("/Expense/save", new { entrydate = "2024-02-01", description = desc, totalamount = "75", expenselist = new[] { new { expensesysid = typeId, description = "line", paymode = "cash", refrense = "r1", amount = "75", isdeleted = "Delete" } } });
        var entry = Rows(await site.Get("/Expense/Getlist?draw=1&search[value]=" + desc)).Single();
        var edit = (await site.Get("/Expense/GetbyID?sysid=" + S(entry, "sysid"))).GetProperty("Datas");
        // The edit view keeps the type id of the line, and the report resolves that id back to the
        // type's name.
        Assert.Equal(typeId, S(edit.GetProperty("expenselist")[0], "expensesysid"));
        Assert.Equal(type, S((await site.Get("/Expense/GetReportDetailsID?sysid=" + S(entry, "sysid")))[0], "expansename"));
    }

    [Fact]
    public async Task ProductMap_PriceIsTheSumOfItsSparesAndItCanBeEdited()
    {
        string product = "Kit " + Guid.NewGuid().ToString("N")[..8];
        await site.Post("/ProductMap/save", new { productname = product, hsn = "8708", SpareDetails = new[] { new { spare_sysid = "1", sparename = "Oil filter", hsncode = "8421", qty = "2" }, new { spare_sysid = "2", sparename = "Brake pad", hsncode = "8708", qty = "1" } } });
        string id = S((await site.Get("/ProductMap/Getdropdown_System")).EnumerateArray().Single(p => S(p, "name") == product), "sysid");
        // 690 is what two of spare 1 plus one of spare 2 cost at their seeded sales prices; the
        // product's price is summed from its spare lines.
        Assert.Equal(690m, decimal.Parse(S((await site.Get("/ProductMap/GetProductdetails?sysid=" + id))[0], "salesprice")));
        // Both spare lines come back for editing.
        Assert.Equal(2, (await site.Get("/ProductMap/Get_ProductMap_Edit?sysid=" + id)).GetProperty("aData").GetProperty("SpareDetails").GetArrayLength());
    }

    [Fact]
    public async Task Sparepart_SavedPartIsListedAndANamelessOneRefused()
    {
        string name = "Spare " + Guid.NewGuid().ToString("N")[..8];
        Assert.True((await site.Post("/Sparepart/Save", new { sparename = name, purchaseprice = "10", salesprice = "15", openingstock = "3", taxid = "3", taxname = "GST 18%", hsncode = "1" })).GetProperty("Status").GetBoolean());
        // The price entered as "15" is listed with two decimals.
        Assert.Equal("15.00", S(Rows(await site.Get("/Sparepart/Getlist?draw=1&search[value]=" + name)).Single(), "salesprice"));
        Assert.Contains((await site.Get("/Sparepart/gettax")).EnumerateArray(), t => S(t, "name") == "GST 18%");
        // A save without a sparename is refused, and the first ErrorList entry names the missing
        // field.
        var refused = await site.Post("/Sparepart/Save", new { description = "no name" });
        Assert.Equal("Sparename is Required", refused.GetProperty("ErrorList")[0].GetString());
    }

    [Fact]
    public async Task Bill_LinesAndPaymentsAreSavedAndTheBalanceIsWhatIsOwed()
    {
        // Bill of 2 × 120 = 240 with payments 100 and 40; the list's description column holds what
        // is owed, 240 − 140 = 100.
        string invoice = await SaveBill("2024-03-01", 2, 120m, 100m, 40m);
        var row = Rows(await site.Get("/Bill/Getlist?draw=1&search[value]=" + invoice)).Single();
        Assert.Equal(100m, decimal.Parse(S(row, "description")));
        var bill = (await site.Get("/Bill/Get_Edit?sysid=" + S(row, "sysid"))).GetProperty("aData");
        Assert.Equal("Oil filter", S(bill.GetProperty("SalesDeatils")[0], "sparename"));
        Assert.Equal(2, bill.GetProperty("PaymentDetails").GetArrayLength());
        await site.Post("/Bill/Delete", new { ID = int.Parse(S(row, "sysid")) });
        Assert.Empty(Rows(await site.Get("/Bill/Getlist?draw=1&search[value]=" + invoice)));
        // The same invoice number is then typed by hand into the form; the Single() at the end
        // only works because the earlier bill is already deleted.
        using var browser = await Browser("/Bill/Index");
        // The customer dropdown fills after load; setting '#customer' before then would find no
        // option with value 1.
        await browser.Until("customer.options.length > 1");
        // Each entry is a selector and its value. The fields are filled directly and the form
        // named entry is submitted; msg gaining text signals that the server answered.
        await browser.Eval($"Object.entries({{ '#customer': '1', 'label [name=invoiceno]': '{invoice}', 'label [name=entrydate]': '2024-03-01', 'label [name=total]': '240', 'label [name=description]': 'by hand', '#lines [name=spare_sysid]': '1',"
            + " '#lines [name=salesprice]': '120', '#lines [name=qty]': '2', '#lines [name=amount]': '240', '#payments [name=amount]': '40', '#payments [name=description]': 'cash paid' }).forEach(f => document.querySelector(f[0]).value = f[1]);"
            + " entry.requestSubmit()");
        await browser.Until("msg.textContent");
        var typed = (await site.Get("/Bill/Get_Edit?sysid=" + S(Rows(await site.Get("/Bill/Getlist?draw=1&search[value]=" + invoice)).Single(), "sysid"))).GetProperty("aData");
        // The typed total comes back as "240.00", and the payment keeps its description.
        Assert.Equal(("by hand", "240.00", "cash paid"), (S(typed, "description"), S(typed, "total"), S(typed.GetProperty("PaymentDetails")[0], "description")));
    }

    [Fact]
    public async Task Payment_ToASupplierLowersWhatIsOwedOnThePurchase()
    {
        // Picks supplier 3's outstanding line for PUR1; Single() throws if it is missing or
        // repeated.
        decimal Owed(JsonElement d) => decimal.Parse(S(d.GetProperty("Datas").GetProperty("PaymentDetails").EnumerateArray().Single(p => S(p, "billno") == "PUR1"), "amount"));
        decimal before = Owed(await site.Get("/Payment/Get_SupplierDeatils?sysid=3"));
        string voucher = "BPE" + Guid.NewGuid().ToString("N")[..8];
        // One payment of 1 against PUR1, so what is owed must drop by exactly 1.
        await site.Post("/Payment/save", new { PaymentDetails = new[] { new { billno = voucher, billdate = "2024-03-05", type = "supplier", typeid = "3", mode = "bank", paidamount = "1", trans_id = "1", trans_no = "PUR1", trans_date = "2024-01-10", amount = "1", trans_total = "2000", balance = "0" } } });
        Assert.Equal(before - 1, Owed(await site.Get("/Payment/Get_SupplierDeatils?sysid=3")));
        // The list's type column shows the supplier's name, not the "supplier" sent.
        Assert.Equal("Parts Depot", S(Rows(await site.Get("/Payment/Getlist?draw=1&type=supplier&search[value]=" + voucher)).Single(), "type"));
        Assert.Equal("1.00", S((await site.Get("/Payment/GetbyID?billno=" + voucher)).GetProperty("Datas").GetProperty("PaymentDetails")[0], "paidamount"));
        Assert.StartsWith("BPE", S(await site.Get("/Payment/GetBillNo"), "Id"));
    }

    [Fact]
    public async Task Dashboard_BankReceiptsNameTheCustomerWhoPaid()
    {
        // Today in MM/dd/yyyy, the date format this endpoint's filter is given here.
        string voucher = "BPE" + Guid.NewGuid().ToString("N")[..8], today = DateTime.Now.ToString("MM/dd/yyyy");
        await site.Post("/Payment/save", new { PaymentDetails = new[] { new { billno = voucher, billdate = "2024-03-05", type = "customer", typeid = "1", mode = "bank", paidamount = "7", trans_id = "0", trans_no = voucher, trans_date = "2024-03-05", amount = "7", trans_total = "7", balance = "0" } } });
        var receipts = await site.Get($"/Dashboard/GetBanktransactions?fromdate={today}&todate={today}");
        Assert.Equal("Ravi Kumar", S(receipts.EnumerateArray().Single(r => S(r, "invoiceno") == voucher), "name"));
        // With the current year Y the range runs from 12/31/(Y−1) to 01/01/(Y+1), crossing two
        // year ends; the receipt must still be found.
        var acrossYears = await site.Get($"/Dashboard/GetBanktransactions?fromdate=12/31/{DateTime.Now.Year - 1}&todate=01/01/{DateTime.Now.Year + 1}");
        Assert.Contains(acrossYears.EnumerateArray(), r => S(r, "invoiceno") == voucher);
    }

    [Fact]
    public async Task Reports_ListTheDaysBillAndExportItToExcel()
    {
        // 3 × 100 = 300 billed with 50 paid, so the customer balance row must show 300 and 250
        // owed; q limits every report to that day.
        string day = FreshDay(), invoice = await SaveBill(day, 3, 100m, 50m), q = $"?draw=1&FROM_DATE={day}&TO_DATE={day}";
        Assert.Equal(invoice, S(Rows(await site.Get("/SalesReport/Getlist" + q)).Single(), "invoiceno"));
        var balance = Rows(await site.Get("/CustomerBalance/Getlist" + q)).Single();
        Assert.Equal((300m, 250m), (decimal.Parse(S(balance, "total")), decimal.Parse(S(balance, "description"))));
        // In the day book, sales rows carry sysids that start with "S-".
        Assert.Contains(Rows(await site.Get("/DayBookReport/Getlist" + q)).ToArray(), r => S(r, "sysid").StartsWith("S-") && S(r, "invoiceno") == invoice);
        Assert.Equal("3", S(Rows(await site.Get("/Sparesale/Getlist" + q)).Single(), "qty"));
        Assert.Equal(invoice, S(Rows(await site.Get("/Sparesale/Getspares_salesdetails" + q + "&sysid=1")).Single(), "invoiceno"));
        // First(), as the stock movement list can hold rows for other spares; only Oil filter's
        // sold quantity is checked.
        Assert.Equal("3", S(Rows(await site.Get("/Spare_Purchase_Sales/Getlist" + q)).First(r => S(r, "sparename") == "Oil filter"), "salesqty"));
        foreach (var report in new[] { "SalesReport", "CustomerBalance" })
            AssertWorkbook(await site.Get($"/{report}/Downloadex" + q));
        // A new temp folder per run, so only this test's downloads land in it.
        string dir = Directory.CreateTempSubdirectory("xlsx-").FullName;
        using var browser = await Browser("/SalesReport/Index");
        // Through DevTools the browser saves downloads into that folder without asking.
        await browser.Send("Page.setDownloadBehavior", new() { ["behavior"] = "allow", ["downloadPath"] = dir });
        await browser.Eval($"filter.FROM_DATE.value = filter.TO_DATE.value = '{day}'; [...document.links].find(a => a.text == 'Excel').click()");
        // Polls up to 80 × 250 ms = 20 s for the file to appear.
        for (int i = 0; i < 80 && !Directory.EnumerateFiles(dir, "Sales Report*.xlsx").Any(); i++) await Task.Delay(250);
        // An xlsx is a zip; cell text is stored in xl/sharedStrings.xml, where the invoice number
        // must appear.
        using var sheet = System.IO.Compression.ZipFile.OpenRead(Directory.EnumerateFiles(dir, "Sales Report*.xlsx").Single());
        Assert.Contains(invoice, new StreamReader(sheet.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd());
        // A day with no bills must show the message and save nothing, so the folder still holds
        // one file.
        await browser.Eval($"filter.FROM_DATE.value = filter.TO_DATE.value = '{FreshDay()}'; [...document.links].find(a => a.text == 'Excel').click()");
        await browser.Until("msg.textContent == 'Nothing to export'");
        Assert.Single(Directory.EnumerateFiles(dir));
    }

    [Fact]
    public async Task Reports_PurchaseSupplierAndStockListAndExport()
    {
        Assert.Contains(Rows(await site.Get("/PurchaseReport/Getlist?draw=1")).ToArray(), r => S(r, "invoiceno") == "PUR1");
        Assert.Contains(Rows(await site.Get("/SupplierBalance/Getlist?draw=1")).ToArray(), r => S(r, "customersysid") == "Parts Depot");
        Assert.Contains(Rows(await site.Get("/Sparesale/Getspares_purchasedetails?draw=1&sysid=1")).ToArray(), r => S(r, "invoiceno") == "PUR1");
        // The seeded Brake pad is expected with 5 in hand; no test here sells it.
        Assert.Contains(Rows(await site.Get("/StockReport/Getlist?draw=1")).ToArray(), r => S(r, "sparename") == "Brake pad" && S(r, "stockinhand") == "5");
        foreach (var report in new[] { "PurchaseReport", "SupplierBalance", "StockReport" })
            AssertWorkbook(await site.Get($"/{report}/Downloadex"));
    }

    /// <summary>
    /// The file result arrives as JSON with its content type and its bytes as an array of numbers.
    /// </summary>
    static void AssertWorkbook(JsonElement file)
    {
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", S(file, "ContentType"));
        var bytes = file.GetProperty("FileContents").EnumerateArray().Take(2).Select(b => b.GetInt32()).ToArray();
        // "PK" is the zip signature that every xlsx starts with.
        Assert.Equal(new[] { 'P', 'K' }, bytes.Select(b => (char)b));
    }

    [Fact]
    public async Task Barcode_PartLookupAndAllLabelsAsPdf()
    {
        // The lookup of part PN-1001 returns its bin location.
        Assert.Equal("A1", S((await site.Get("/Barcode/Getbarcodevalues?Data=PN-1001"))[0], "binlocation"));
        string form = await site.Http.GetStringAsync("/BarCode/BarcodeOthersItemGen.aspx");
        // Reads a hidden field's value by id from the page; __VIEWSTATE and __EVENTVALIDATION must
        // go back with the postback for ASP.NET Web Forms to accept it.
        string Field(string id) => System.Text.RegularExpressions.Regex.Match(form, $"id=\"{id}\" value=\"([^\"]*)\"").Groups[1].Value;
        // __EVENTTARGET btnsave posts the form as a click on that button would, with "All" chosen
        // so labels come out for every part.
        var post = await site.Http.PostAsync("/BarCode/BarcodeOthersItemGen.aspx", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["__VIEWSTATE"] = Field("__VIEWSTATE"), ["__EVENTVALIDATION"] = Field("__EVENTVALIDATION"),
            ["__EVENTTARGET"] = "btnsave", ["__EVENTARGUMENT"] = "", ["ddlbarcode"] = "All", ["hfjqdatas"] = ""
        }));
        Assert.Equal("application/pdf", post.Content.Headers.ContentType?.MediaType);
        // ASCII is enough for the header and for text operands stored as literal strings in the
        // PDF.
        string pdf = System.Text.Encoding.ASCII.GetString(await post.Content.ReadAsByteArrayAsync());
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains("(PartNumber: PN-2001)", pdf);
    }

    [Fact]
    public async Task Pages_EveryViewRenders()
    {
        // Each page must answer with success and contain an h2; a failing page is named by its
        // path in the assertion message.
        foreach (var path in new[] { "/Home/Index", "/Home/About", "/Home/Contact", "/Login/Index", "/Company/Index", "/Dashboard/Dashboard", "/Customer/Index",
            "/Expensemasster/Index", "/Expense/Expanse", "/ProductMap/Entry", "/Sparepart/Sparepart", "/Bill/Index", "/Payment/PaymentIndex", "/CustomerBalance/Index",
            "/SupplierBalance/Index", "/SalesReport/Index", "/PurchaseReport/Index", "/DayBookReport/Index", "/Spare_Purchase_Sales/Index", "/Sparesale/Index",
            "/StockReport/StockReport", "/Barcode/GenarateBarcode" })
        {
            var response = await site.Http.GetAsync(path);
            Assert.True(response.IsSuccessStatusCode, path);
            Assert.Contains("<h2>", await response.Content.ReadAsStringAsync());
        }
    }
}
