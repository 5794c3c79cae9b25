namespace WebApp.Resources.Localization {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Tato třída byla automaticky generována třídou StronglyTypedResourceBuilder,
    // automaticky prostřednictvím nástroje jako je ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a spusťte ResGen
    // s parametrem /str, nebo přestavte sadu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ComponentLocalizer_en_US {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ComponentLocalizer_en_US() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WebApp.Resources.Localization.ComponentLocalizer_en_US", typeof(ComponentLocalizer_en_US).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Customers_Singular {
            get {
                return ResourceManager.GetString("Customers_Singular", resourceCulture);
            }
        }
        
        internal static string Customers_Plural {
            get {
                return ResourceManager.GetString("Customers_Plural", resourceCulture);
            }
        }
        
        internal static string Employees_Plural {
            get {
                return ResourceManager.GetString("Employees_Plural", resourceCulture);
            }
        }
        
        internal static string Employees_Singular {
            get {
                return ResourceManager.GetString("Employees_Singular", resourceCulture);
            }
        }

        internal static string Suppliers_Singular {
            get {
                return ResourceManager.GetString("Suppliers_Singular", resourceCulture);
            }
        }
        
        internal static string Suppliers_Plural {
            get {
                return ResourceManager.GetString("Suppliers_Plural", resourceCulture);
            }
        }
        
        internal static string Users_Plural {
            get {
                return ResourceManager.GetString("Users_Plural", resourceCulture);
            }
        }
        
        internal static string Users_Singular {
            get {
                return ResourceManager.GetString("Users_Singular", resourceCulture);
            }
        }
        
        internal static string GlassSheets_Plural {
            get {
                return ResourceManager.GetString("GlassSheets_Plural", resourceCulture);
            }
        }
        
        internal static string GlassSheets_Singular {
            get {
                return ResourceManager.GetString("GlassSheets_Singular", resourceCulture);
            }
        }
        
        internal static string Authorization_Authorizing {
            get {
                return ResourceManager.GetString("Authorization_Authorizing", resourceCulture);
            }
        }
        
        internal static string Authorization_Authorized {
            get {
                return ResourceManager.GetString("Authorization_Authorized", resourceCulture);
            }
        }
        
        internal static string Authorization_Unauthorized {
            get {
                return ResourceManager.GetString("Authorization_Unauthorized", resourceCulture);
            }
        }
        
        internal static string GlassFittingBrands_Plural {
            get {
                return ResourceManager.GetString("GlassFittingBrands_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittingBrands_Singular {
            get {
                return ResourceManager.GetString("GlassFittingBrands_Singular", resourceCulture);
            }
        }
        
        internal static string GlassFittings_Plural {
            get {
                return ResourceManager.GetString("GlassFittings_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittings_Singular {
            get {
                return ResourceManager.GetString("GlassFittings_Singular", resourceCulture);
            }
        }
        
        internal static string MissingGlassFittings_Plural {
            get {
                return ResourceManager.GetString("MissingGlassFittings_Plural", resourceCulture);
            }
        }
        
        internal static string MissingGlassFittings_Singular {
            get {
                return ResourceManager.GetString("MissingGlassFittings_Singular", resourceCulture);
            }
        }
        
        internal static string GlassFittingPrices_Singular {
            get {
                return ResourceManager.GetString("GlassFittingPrices_Singular", resourceCulture);
            }
        }
        
        internal static string GlassFittingPrices_Plural {
            get {
                return ResourceManager.GetString("GlassFittingPrices_Plural", resourceCulture);
            }
        }
        
        internal static string TemperedPrices_Singular {
            get {
                return ResourceManager.GetString("TemperedPrices_Singular", resourceCulture);
            }
        }
        
        internal static string TemperedPrices_Plural {
            get {
                return ResourceManager.GetString("TemperedPrices_Plural", resourceCulture);
            }
        }
        
        internal static string PayrollPeriods_Plural {
            get {
                return ResourceManager.GetString("PayrollPeriods_Plural", resourceCulture);
            }
        }
        
        internal static string PayrollPeriods_Singular {
            get {
                return ResourceManager.GetString("PayrollPeriods_Singular", resourceCulture);
            }
        }
        
        internal static string Payrolls_Plural {
            get {
                return ResourceManager.GetString("Payrolls_Plural", resourceCulture);
            }
        }
        
        internal static string Payrolls_Singular {
            get {
                return ResourceManager.GetString("Payrolls_Singular", resourceCulture);
            }
        }
        
        internal static string PayrollDetails_Singular {
            get {
                return ResourceManager.GetString("PayrollDetails_Singular", resourceCulture);
            }
        }
        
        internal static string PayrollDetails_Plural {
            get {
                return ResourceManager.GetString("PayrollDetails_Plural", resourceCulture);
            }
        }
        
        internal static string SaleNote_Singular {
            get {
                return ResourceManager.GetString("SaleNote_Singular", resourceCulture);
            }
        }
        
        internal static string SaleNote_Plural {
            get {
                return ResourceManager.GetString("SaleNote_Plural", resourceCulture);
            }
        }
        
        internal static string CutToSize_Singular {
            get {
                return ResourceManager.GetString("CutToSize_Singular", resourceCulture);
            }
        }
        
        internal static string CutToSize_Plural {
            get {
                return ResourceManager.GetString("CutToSize_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittingReport_Singular {
            get {
                return ResourceManager.GetString("GlassFittingReport_Singular", resourceCulture);
            }
        }
        
        internal static string GlassFittingReport_Plural {
            get {
                return ResourceManager.GetString("GlassFittingReport_Plural", resourceCulture);
            }
        }
        
        internal static string CustomerReport_Singular {
            get {
                return ResourceManager.GetString("CustomerReport_Singular", resourceCulture);
            }
        }
        
        internal static string CustomerReport_Plural {
            get {
                return ResourceManager.GetString("CustomerReport_Plural", resourceCulture);
            }
        }
        
        internal static string ProcessErrorReport_Singular {
            get {
                return ResourceManager.GetString("ProcessErrorReport_Singular", resourceCulture);
            }
        }
        
        internal static string ProcessErrorReport_Plural {
            get {
                return ResourceManager.GetString("ProcessErrorReport_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrders_Plural {
            get {
                return ResourceManager.GetString("GlassFittingOrders_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrders_Singular {
            get {
                return ResourceManager.GetString("GlassFittingOrders_Singular", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrdersAll_Plural {
            get {
                return ResourceManager.GetString("GlassFittingOrdersAll_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrdersAll_Singular {
            get {
                return ResourceManager.GetString("GlassFittingOrdersAll_Singular", resourceCulture);
            }
        }
        
        internal static string ProcessOrders_Plural {
            get {
                return ResourceManager.GetString("ProcessOrders_Plural", resourceCulture);
            }
        }
        
        internal static string ProcessOrders_Singular {
            get {
                return ResourceManager.GetString("ProcessOrders_Singular", resourceCulture);
            }
        }
        
        internal static string SaleNote_PdfFilename {
            get {
                return ResourceManager.GetString("SaleNote_PdfFilename", resourceCulture);
            }
        }
        
        internal static string SaleNote_PdfTitle {
            get {
                return ResourceManager.GetString("SaleNote_PdfTitle", resourceCulture);
            }
        }
        
        internal static string SaleNoteQuotation_PdfFilename {
            get {
                return ResourceManager.GetString("SaleNoteQuotation_PdfFilename", resourceCulture);
            }
        }
        
        internal static string SaleNoteQuotation_PdfTitle {
            get {
                return ResourceManager.GetString("SaleNoteQuotation_PdfTitle", resourceCulture);
            }
        }
        
        internal static string SaleNoteOrder_PdfTitle {
            get {
                return ResourceManager.GetString("SaleNoteOrder_PdfTitle", resourceCulture);
            }
        }
        
        internal static string SaleNoteOrder_PdfFilename {
            get {
                return ResourceManager.GetString("SaleNoteOrder_PdfFilename", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrdersDetails_Plural {
            get {
                return ResourceManager.GetString("GlassFittingOrdersDetails_Plural", resourceCulture);
            }
        }
        
        internal static string IncomeStatementDate_Plural {
            get {
                return ResourceManager.GetString("IncomeStatementDate_Plural", resourceCulture);
            }
        }
        
        internal static string IncomeStatementDate_Singular {
            get {
                return ResourceManager.GetString("IncomeStatementDate_Singular", resourceCulture);
            }
        }
        
        internal static string GlassFittings_Info {
            get {
                return ResourceManager.GetString("GlassFittings_Info", resourceCulture);
            }
        }
        
        internal static string Sales_Info {
            get {
                return ResourceManager.GetString("Sales_Info", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrdersAll_Info {
            get {
                return ResourceManager.GetString("GlassFittingOrdersAll_Info", resourceCulture);
            }
        }
        
        internal static string GlassFittingOrdersDetails_Info {
            get {
                return ResourceManager.GetString("GlassFittingOrdersDetails_Info", resourceCulture);
            }
        }
        
        internal static string Sales_Plural {
            get {
                return ResourceManager.GetString("Sales_Plural", resourceCulture);
            }
        }
        
        internal static string Sales_Singular {
            get {
                return ResourceManager.GetString("Sales_Singular", resourceCulture);
            }
        }
        
        internal static string SalesControl_Plural {
            get {
                return ResourceManager.GetString("SalesControl_Plural", resourceCulture);
            }
        }
        
        internal static string NoteView_DocumentTitle {
            get {
                return ResourceManager.GetString("NoteView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string NoteView_DocumentFilename {
            get {
                return ResourceManager.GetString("NoteView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string CustomerView_DocumentTitle {
            get {
                return ResourceManager.GetString("CustomerView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string CustomerView_DocumentFilename {
            get {
                return ResourceManager.GetString("CustomerView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string EmployeeView_DocumentTitle {
            get {
                return ResourceManager.GetString("EmployeeView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string EmployeeView_DocumentFilename {
            get {
                return ResourceManager.GetString("EmployeeView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string SupplierView_DocumentFilename {
            get {
                return ResourceManager.GetString("SupplierView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string SupplierView_DocumentTitle {
            get {
                return ResourceManager.GetString("SupplierView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string UserView_DocumentFilename {
            get {
                return ResourceManager.GetString("UserView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string UserView_DocumentTitle {
            get {
                return ResourceManager.GetString("UserView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string GlassSheetView_DocumentFilename {
            get {
                return ResourceManager.GetString("GlassSheetView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string GlassSheetView_DocumentTitle {
            get {
                return ResourceManager.GetString("GlassSheetView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string GlassFittingView_DocumentFilename {
            get {
                return ResourceManager.GetString("GlassFittingView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string GlassFittingView_DocumentTitle {
            get {
                return ResourceManager.GetString("GlassFittingView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string GlassFittingBrandView_DocumentFilename {
            get {
                return ResourceManager.GetString("GlassFittingBrandView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string GlassFittingBrandView_DocumentTitle {
            get {
                return ResourceManager.GetString("GlassFittingBrandView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string TemperedPriceView_DocumentFilename {
            get {
                return ResourceManager.GetString("TemperedPriceView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string TemperedPriceView_DocumentTitle {
            get {
                return ResourceManager.GetString("TemperedPriceView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string GlassFittingReportView_DocumentFilename {
            get {
                return ResourceManager.GetString("GlassFittingReportView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string GlassFittingReportView_DocumentTitle {
            get {
                return ResourceManager.GetString("GlassFittingReportView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string CustomerReportView_DocumentFilename {
            get {
                return ResourceManager.GetString("CustomerReportView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string CustomerReportView_DocumentTitle {
            get {
                return ResourceManager.GetString("CustomerReportView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string NoteGlassFittingView_DocumentFilename {
            get {
                return ResourceManager.GetString("NoteGlassFittingView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string NoteGlassFittingView_DocumentTitle {
            get {
                return ResourceManager.GetString("NoteGlassFittingView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string StatementDateView_DocumentTitle {
            get {
                return ResourceManager.GetString("StatementDateView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string StatementDateView_DocumentFilename {
            get {
                return ResourceManager.GetString("StatementDateView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string ProcessErrorReportView_DocumentFilename {
            get {
                return ResourceManager.GetString("ProcessErrorReportView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string ProcessErrorReportView_DocumentTitle {
            get {
                return ResourceManager.GetString("ProcessErrorReportView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string NotePrinter_DocumentTitle {
            get {
                return ResourceManager.GetString("NotePrinter_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string NotePrinter_DocumentFilename {
            get {
                return ResourceManager.GetString("NotePrinter_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string QuotationPrinter_DocumentTitle {
            get {
                return ResourceManager.GetString("QuotationPrinter_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string QuotationPrinter_DocumentFilename {
            get {
                return ResourceManager.GetString("QuotationPrinter_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string OrderPrinter_DocumentFilename {
            get {
                return ResourceManager.GetString("OrderPrinter_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string OrderPrinter_DocumentTitle {
            get {
                return ResourceManager.GetString("OrderPrinter_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string LabelPrinter_DocumentFilename {
            get {
                return ResourceManager.GetString("LabelPrinter_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string OrderGlassFittingView_DocumentTitle {
            get {
                return ResourceManager.GetString("OrderGlassFittingView_DocumentTitle", resourceCulture);
            }
        }
        
        internal static string OrderGlassFittingView_DocumentFilename {
            get {
                return ResourceManager.GetString("OrderGlassFittingView_DocumentFilename", resourceCulture);
            }
        }
        
        internal static string GlassFittingPrice_Plural {
            get {
                return ResourceManager.GetString("GlassFittingPrice_Plural", resourceCulture);
            }
        }
        
        internal static string CutToSizePrices_Plural {
            get {
                return ResourceManager.GetString("CutToSizePrices_Plural", resourceCulture);
            }
        }
        
        internal static string ExtraPrices_Plural {
            get {
                return ResourceManager.GetString("ExtraPrices_Plural", resourceCulture);
            }
        }
        
        internal static string FrostedGlassPrices_Plural {
            get {
                return ResourceManager.GetString("FrostedGlassPrices_Plural", resourceCulture);
            }
        }
        
        internal static string DisaggregatedMeasureValues_Plural {
            get {
                return ResourceManager.GetString("DisaggregatedMeasureValues_Plural", resourceCulture);
            }
        }
        
        internal static string GlassFittingPriceView_DocumentTitle {
            get {
                return ResourceManager.GetString("GlassFittingPriceView_DocumentTitle", resourceCulture);
            }
        }
    }
}
