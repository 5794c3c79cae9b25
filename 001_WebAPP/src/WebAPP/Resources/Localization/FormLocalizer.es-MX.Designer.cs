namespace WebApp.Resources.Localization {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FormLocalizer_es_MX {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FormLocalizer_es_MX() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WebApp.Resources.Localization.FormLocalizer.es-MX", typeof(FormLocalizer_es_MX).Assembly);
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
        
        internal static string ButtonClearStorage_Text {
            get {
                return ResourceManager.GetString("ButtonClearStorage_Text", resourceCulture);
            }
        }
        
        internal static string ButtonDelete_Tooltip {
            get {
                return ResourceManager.GetString("ButtonDelete_Tooltip", resourceCulture);
            }
        }
        
        internal static string ButtonEditMeasures_Tooltip {
            get {
                return ResourceManager.GetString("ButtonEditMeasures_Tooltip", resourceCulture);
            }
        }
        
        internal static string ButtonFinalize_Text {
            get {
                return ResourceManager.GetString("ButtonFinalize_Text", resourceCulture);
            }
        }
        
        internal static string ButtonFinalize_Tooltip {
            get {
                return ResourceManager.GetString("ButtonFinalize_Tooltip", resourceCulture);
            }
        }
        
        internal static string ButtonFinishedMeasure_Text {
            get {
                return ResourceManager.GetString("ButtonFinishedMeasure_Text", resourceCulture);
            }
        }
        
        internal static string ButtonGapMeasure_Text {
            get {
                return ResourceManager.GetString("ButtonGapMeasure_Text", resourceCulture);
            }
        }
        
        internal static string ButtonGuide_Text {
            get {
                return ResourceManager.GetString("ButtonGuide_Text", resourceCulture);
            }
        }
        
        internal static string ButtonPriority_Tooltip {
            get {
                return ResourceManager.GetString("ButtonPriority_Tooltip", resourceCulture);
            }
        }
        
        internal static string ButtonSaleOptions_Text {
            get {
                return ResourceManager.GetString("ButtonSaleOptions_Text", resourceCulture);
            }
        }
        
        internal static string ButtonSaleOptions_Tooltip {
            get {
                return ResourceManager.GetString("ButtonSaleOptions_Tooltip", resourceCulture);
            }
        }
        
        internal static string ButtonUpdateNote_Text {
            get {
                return ResourceManager.GetString("ButtonUpdateNote_Text", resourceCulture);
            }
        }
        
        internal static string ButtonUpdateNote_Tooltip {
            get {
                return ResourceManager.GetString("ButtonUpdateNote_Tooltip", resourceCulture);
            }
        }
        
        internal static string Header_DisaggregatedMeasures {
            get {
                return ResourceManager.GetString("Header_DisaggregatedMeasures", resourceCulture);
            }
        }
        
        internal static string Header_ExtraSpecs {
            get {
                return ResourceManager.GetString("Header_ExtraSpecs", resourceCulture);
            }
        }
        
        internal static string Header_GlassSpecs {
            get {
                return ResourceManager.GetString("Header_GlassSpecs", resourceCulture);
            }
        }
        
        internal static string Header_Measures {
            get {
                return ResourceManager.GetString("Header_Measures", resourceCulture);
            }
        }
        
        internal static string Header_Order {
            get {
                return ResourceManager.GetString("Header_Order", resourceCulture);
            }
        }
        
        internal static string Header_Orders {
            get {
                return ResourceManager.GetString("Header_Orders", resourceCulture);
            }
        }
        
        internal static string Header_Price {
            get {
                return ResourceManager.GetString("Header_Price", resourceCulture);
            }
        }
        
        internal static string HeaderShapePrice_Title {
            get {
                return ResourceManager.GetString("HeaderShapePrice_Title", resourceCulture);
            }
        }
        
        internal static string Info_ProcessDevice {
            get {
                return ResourceManager.GetString("Info_ProcessDevice", resourceCulture);
            }
        }
        
        internal static string Label_Adjustments {
            get {
                return ResourceManager.GetString("Label_Adjustments", resourceCulture);
            }
        }
        
        internal static string Label_Advance {
            get {
                return ResourceManager.GetString("Label_Advance", resourceCulture);
            }
        }
        
        internal static string Label_Annotations {
            get {
                return ResourceManager.GetString("Label_Annotations", resourceCulture);
            }
        }
        
        internal static string Label_Apartment {
            get {
                return ResourceManager.GetString("Label_Apartment", resourceCulture);
            }
        }
        
        internal static string Label_AssistanceBonus {
            get {
                return ResourceManager.GetString("Label_AssistanceBonus", resourceCulture);
            }
        }
        
        internal static string Label_AttitudeBonus {
            get {
                return ResourceManager.GetString("Label_AttitudeBonus", resourceCulture);
            }
        }
        
        internal static string Label_AutoPeriod {
            get {
                return ResourceManager.GetString("Label_AutoPeriod", resourceCulture);
            }
        }
        
        internal static string Label_Balance {
            get {
                return ResourceManager.GetString("Label_Balance", resourceCulture);
            }
        }
        
        internal static string Label_BevelEdge {
            get {
                return ResourceManager.GetString("Label_BevelEdge", resourceCulture);
            }
        }
        
        internal static string Label_BranchOffice {
            get {
                return ResourceManager.GetString("Label_BranchOffice", resourceCulture);
            }
        }
        
        internal static string Label_BranchOfficeSIgnIn {
            get {
                return ResourceManager.GetString("Label_BranchOfficeSIgnIn", resourceCulture);
            }
        }
        
        internal static string Label_BusinessName {
            get {
                return ResourceManager.GetString("Label_BusinessName", resourceCulture);
            }
        }
        
        internal static string Label_CardPayment {
            get {
                return ResourceManager.GetString("Label_CardPayment", resourceCulture);
            }
        }
        
        internal static string Label_CashPayment {
            get {
                return ResourceManager.GetString("Label_CashPayment", resourceCulture);
            }
        }
        
        internal static string Label_Concept {
            get {
                return ResourceManager.GetString("Label_Concept", resourceCulture);
            }
        }
        
        internal static string Label_Concepts {
            get {
                return ResourceManager.GetString("Label_Concepts", resourceCulture);
            }
        }
        
        internal static string Label_ConfirmPassword {
            get {
                return ResourceManager.GetString("Label_ConfirmPassword", resourceCulture);
            }
        }
        
        internal static string Label_Country {
            get {
                return ResourceManager.GetString("Label_Country", resourceCulture);
            }
        }
        
        internal static string Label_Customer {
            get {
                return ResourceManager.GetString("Label_Customer", resourceCulture);
            }
        }
        
        internal static string Label_Database {
            get {
                return ResourceManager.GetString("Label_Database", resourceCulture);
            }
        }
        
        internal static string Label_Date {
            get {
                return ResourceManager.GetString("Label_Date", resourceCulture);
            }
        }
        
        internal static string Label_Debts {
            get {
                return ResourceManager.GetString("Label_Debts", resourceCulture);
            }
        }
        
        internal static string Label_DebtsConcept {
            get {
                return ResourceManager.GetString("Label_DebtsConcept", resourceCulture);
            }
        }
        
        internal static string Label_DeliveryStatus {
            get {
                return ResourceManager.GetString("Label_DeliveryStatus", resourceCulture);
            }
        }
        
        internal static string Label_DeliveryType {
            get {
                return ResourceManager.GetString("Label_DeliveryType", resourceCulture);
            }
        }
        
        internal static string Label_Design {
            get {
                return ResourceManager.GetString("Label_Design", resourceCulture);
            }
        }
        
        internal static string Label_DesignSide {
            get {
                return ResourceManager.GetString("Label_DesignSide", resourceCulture);
            }
        }
        
        internal static string Label_Dimensions {
            get {
                return ResourceManager.GetString("Label_Dimensions", resourceCulture);
            }
        }
        
        internal static string Label_DisaggregatedData {
            get {
                return ResourceManager.GetString("Label_DisaggregatedData", resourceCulture);
            }
        }
        
        internal static string Label_Drilling {
            get {
                return ResourceManager.GetString("Label_Drilling", resourceCulture);
            }
        }
        
        internal static string Label_DrillingNumber {
            get {
                return ResourceManager.GetString("Label_DrillingNumber", resourceCulture);
            }
        }
        
        internal static string Label_DrillingPrice {
            get {
                return ResourceManager.GetString("Label_DrillingPrice", resourceCulture);
            }
        }
        
        internal static string Label_DrillingType {
            get {
                return ResourceManager.GetString("Label_DrillingType", resourceCulture);
            }
        }
        
        internal static string Label_Email {
            get {
                return ResourceManager.GetString("Label_Email", resourceCulture);
            }
        }
        
        internal static string Label_Employee {
            get {
                return ResourceManager.GetString("Label_Employee", resourceCulture);
            }
        }
        
        internal static string Label_ExtraBonus {
            get {
                return ResourceManager.GetString("Label_ExtraBonus", resourceCulture);
            }
        }
        
        internal static string Label_ExtraHours {
            get {
                return ResourceManager.GetString("Label_ExtraHours", resourceCulture);
            }
        }
        
        internal static string Label_ExtraHoursPayment {
            get {
                return ResourceManager.GetString("Label_ExtraHoursPayment", resourceCulture);
            }
        }
        
        internal static string Label_Freight {
            get {
                return ResourceManager.GetString("Label_Freight", resourceCulture);
            }
        }
        
        internal static string Label_FrostedGlass {
            get {
                return ResourceManager.GetString("Label_FrostedGlass", resourceCulture);
            }
        }
        
        internal static string Label_FrostedGlassSide {
            get {
                return ResourceManager.GetString("Label_FrostedGlassSide", resourceCulture);
            }
        }
        
        internal static string Label_GlassFitting {
            get {
                return ResourceManager.GetString("Label_GlassFitting", resourceCulture);
            }
        }
        
        internal static string Label_GlassFittingBrand {
            get {
                return ResourceManager.GetString("Label_GlassFittingBrand", resourceCulture);
            }
        }
        
        internal static string Label_GlassFittingColor {
            get {
                return ResourceManager.GetString("Label_GlassFittingColor", resourceCulture);
            }
        }
        
        internal static string Label_GlassType {
            get {
                return ResourceManager.GetString("Label_GlassType", resourceCulture);
            }
        }
        
        internal static string Label_Height {
            get {
                return ResourceManager.GetString("Label_Height", resourceCulture);
            }
        }
        
        internal static string Label_HighlighterColor {
            get {
                return ResourceManager.GetString("Label_HighlighterColor", resourceCulture);
            }
        }
        
        internal static string Label_Id {
            get {
                return ResourceManager.GetString("Label_Id", resourceCulture);
            }
        }
        
        internal static string Label_Key {
            get {
                return ResourceManager.GetString("Label_Key", resourceCulture);
            }
        }
        
        internal static string Label_LaminatedType {
            get {
                return ResourceManager.GetString("Label_LaminatedType", resourceCulture);
            }
        }
        
        internal static string Label_Language {
            get {
                return ResourceManager.GetString("Label_Language", resourceCulture);
            }
        }
        
        internal static string Label_LinearMeasure {
            get {
                return ResourceManager.GetString("Label_LinearMeasure", resourceCulture);
            }
        }
        
        internal static string Label_MeasuresValid {
            get {
                return ResourceManager.GetString("Label_MeasuresValid", resourceCulture);
            }
        }
        
        internal static string Label_MeasureType {
            get {
                return ResourceManager.GetString("Label_MeasureType", resourceCulture);
            }
        }
        
        internal static string Label_MeterPrice {
            get {
                return ResourceManager.GetString("Label_MeterPrice", resourceCulture);
            }
        }
        
        internal static string Label_Minimum {
            get {
                return ResourceManager.GetString("Label_Minimum", resourceCulture);
            }
        }
        
        internal static string Label_Municipality {
            get {
                return ResourceManager.GetString("Label_Municipality", resourceCulture);
            }
        }
        
        internal static string Label_Name {
            get {
                return ResourceManager.GetString("Label_Name", resourceCulture);
            }
        }
        
        internal static string Label_NormalFactoryPrice {
            get {
                return ResourceManager.GetString("Label_NormalFactoryPrice", resourceCulture);
            }
        }
        
        internal static string Label_NormalForeignPrice {
            get {
                return ResourceManager.GetString("Label_NormalForeignPrice", resourceCulture);
            }
        }
        
        internal static string Label_NormalPublicPrice {
            get {
                return ResourceManager.GetString("Label_NormalPublicPrice", resourceCulture);
            }
        }
        
        internal static string Label_Note {
            get {
                return ResourceManager.GetString("Label_Note", resourceCulture);
            }
        }
        
        internal static string Label_NoteData {
            get {
                return ResourceManager.GetString("Label_NoteData", resourceCulture);
            }
        }
        
        internal static string Label_NotePlaceholder {
            get {
                return ResourceManager.GetString("Label_NotePlaceholder", resourceCulture);
            }
        }
        
        internal static string Label_Number {
            get {
                return ResourceManager.GetString("Label_Number", resourceCulture);
            }
        }
        
        internal static string Label_Order {
            get {
                return ResourceManager.GetString("Label_Order", resourceCulture);
            }
        }
        
        internal static string Label_OutOfStock {
            get {
                return ResourceManager.GetString("Label_OutOfStock", resourceCulture);
            }
        }
        
        internal static string Label_Overlap {
            get {
                return ResourceManager.GetString("Label_Overlap", resourceCulture);
            }
        }
        
        internal static string Label_Password {
            get {
                return ResourceManager.GetString("Label_Password", resourceCulture);
            }
        }
        
        internal static string Label_PaymentType {
            get {
                return ResourceManager.GetString("Label_PaymentType", resourceCulture);
            }
        }
        
        internal static string Label_Perforation {
            get {
                return ResourceManager.GetString("Label_Perforation", resourceCulture);
            }
        }
        
        internal static string Label_PerforationNumber {
            get {
                return ResourceManager.GetString("Label_PerforationNumber", resourceCulture);
            }
        }
        
        internal static string Label_PerforationPrice {
            get {
                return ResourceManager.GetString("Label_PerforationPrice", resourceCulture);
            }
        }
        
        internal static string Label_PerforationType {
            get {
                return ResourceManager.GetString("Label_PerforationType", resourceCulture);
            }
        }
        
        internal static string Label_Period {
            get {
                return ResourceManager.GetString("Label_Period", resourceCulture);
            }
        }
        
        internal static string Label_PersonType {
            get {
                return ResourceManager.GetString("Label_PersonType", resourceCulture);
            }
        }
        
        internal static string Label_Phone {
            get {
                return ResourceManager.GetString("Label_Phone", resourceCulture);
            }
        }
        
        internal static string Label_Picture {
            get {
                return ResourceManager.GetString("Label_Picture", resourceCulture);
            }
        }
        
        internal static string Label_PostalCode {
            get {
                return ResourceManager.GetString("Label_PostalCode", resourceCulture);
            }
        }
        
        internal static string Label_Price {
            get {
                return ResourceManager.GetString("Label_Price", resourceCulture);
            }
        }
        
        internal static string Label_PriceType {
            get {
                return ResourceManager.GetString("Label_PriceType", resourceCulture);
            }
        }
        
        internal static string Label_PriceWithGlass {
            get {
                return ResourceManager.GetString("Label_PriceWithGlass", resourceCulture);
            }
        }
        
        internal static string Label_PriceWithoutGlass {
            get {
                return ResourceManager.GetString("Label_PriceWithoutGlass", resourceCulture);
            }
        }
        
        internal static string Label_PrintMode {
            get {
                return ResourceManager.GetString("Label_PrintMode", resourceCulture);
            }
        }
        
        internal static string Label_Priority {
            get {
                return ResourceManager.GetString("Label_Priority", resourceCulture);
            }
        }
        
        internal static string Label_PriorityAnnotations {
            get {
                return ResourceManager.GetString("Label_PriorityAnnotations", resourceCulture);
            }
        }
        
        internal static string Label_PriorityDate {
            get {
                return ResourceManager.GetString("Label_PriorityDate", resourceCulture);
            }
        }
        
        internal static string Label_PriorityHour {
            get {
                return ResourceManager.GetString("Label_PriorityHour", resourceCulture);
            }
        }
        
        internal static string Label_PriorityPayment {
            get {
                return ResourceManager.GetString("Label_PriorityPayment", resourceCulture);
            }
        }
        
        internal static string Label_Process {
            get {
                return ResourceManager.GetString("Label_Process", resourceCulture);
            }
        }
        
        internal static string Label_ProcessDevice {
            get {
                return ResourceManager.GetString("Label_ProcessDevice", resourceCulture);
            }
        }
        
        internal static string Label_PunctualityBonus {
            get {
                return ResourceManager.GetString("Label_PunctualityBonus", resourceCulture);
            }
        }
        
        internal static string Label_Quantity {
            get {
                return ResourceManager.GetString("Label_Quantity", resourceCulture);
            }
        }
        
        internal static string Label_RFC {
            get {
                return ResourceManager.GetString("Label_RFC", resourceCulture);
            }
        }
        
        internal static string Label_RoleType {
            get {
                return ResourceManager.GetString("Label_RoleType", resourceCulture);
            }
        }
        
        internal static string Label_RoundedCorner {
            get {
                return ResourceManager.GetString("Label_RoundedCorner", resourceCulture);
            }
        }
        
        internal static string Label_RoundedType {
            get {
                return ResourceManager.GetString("Label_RoundedType", resourceCulture);
            }
        }
        
        internal static string Label_Salary {
            get {
                return ResourceManager.GetString("Label_Salary", resourceCulture);
            }
        }
        
        internal static string Label_Saving {
            get {
                return ResourceManager.GetString("Label_Saving", resourceCulture);
            }
        }
        
        internal static string Label_SeamedEdge {
            get {
                return ResourceManager.GetString("Label_SeamedEdge", resourceCulture);
            }
        }
        
        internal static string Label_Seller {
            get {
                return ResourceManager.GetString("Label_Seller", resourceCulture);
            }
        }
        
        internal static string Label_ShapePrice {
            get {
                return ResourceManager.GetString("Label_ShapePrice", resourceCulture);
            }
        }
        
        internal static string Label_Signature {
            get {
                return ResourceManager.GetString("Label_Signature", resourceCulture);
            }
        }
        
        internal static string Label_SpecificationsData {
            get {
                return ResourceManager.GetString("Label_SpecificationsData", resourceCulture);
            }
        }
        
        internal static string Label_Specs {
            get {
                return ResourceManager.GetString("Label_Specs", resourceCulture);
            }
        }
        
        internal static string Label_State {
            get {
                return ResourceManager.GetString("Label_State", resourceCulture);
            }
        }
        
        internal static string Label_Status {
            get {
                return ResourceManager.GetString("Label_Status", resourceCulture);
            }
        }
        
        internal static string Label_Stock {
            get {
                return ResourceManager.GetString("Label_Stock", resourceCulture);
            }
        }
        
        internal static string Label_Storage {
            get {
                return ResourceManager.GetString("Label_Storage", resourceCulture);
            }
        }
        
        internal static string Label_Street {
            get {
                return ResourceManager.GetString("Label_Street", resourceCulture);
            }
        }
        
        internal static string Label_Subtotal {
            get {
                return ResourceManager.GetString("Label_Subtotal", resourceCulture);
            }
        }
        
        internal static string Label_Suburb {
            get {
                return ResourceManager.GetString("Label_Suburb", resourceCulture);
            }
        }
        
        internal static string Label_Supplier {
            get {
                return ResourceManager.GetString("Label_Supplier", resourceCulture);
            }
        }
        
        internal static string Label_TemplateFactoryPrice {
            get {
                return ResourceManager.GetString("Label_TemplateFactoryPrice", resourceCulture);
            }
        }
        
        internal static string Label_TemplateForeignPrice {
            get {
                return ResourceManager.GetString("Label_TemplateForeignPrice", resourceCulture);
            }
        }
        
        internal static string Label_TemplatePublicPrice {
            get {
                return ResourceManager.GetString("Label_TemplatePublicPrice", resourceCulture);
            }
        }
        
        internal static string Label_Theme {
            get {
                return ResourceManager.GetString("Label_Theme", resourceCulture);
            }
        }
        
        internal static string Label_Thickness {
            get {
                return ResourceManager.GetString("Label_Thickness", resourceCulture);
            }
        }
        
        internal static string Label_Total {
            get {
                return ResourceManager.GetString("Label_Total", resourceCulture);
            }
        }
        
        internal static string Label_TotalDesignPrice {
            get {
                return ResourceManager.GetString("Label_TotalDesignPrice", resourceCulture);
            }
        }
        
        internal static string Label_UpdateMode {
            get {
                return ResourceManager.GetString("Label_UpdateMode", resourceCulture);
            }
        }
        
        internal static string Label_Username {
            get {
                return ResourceManager.GetString("Label_Username", resourceCulture);
            }
        }
        
        internal static string Label_Width {
            get {
                return ResourceManager.GetString("Label_Width", resourceCulture);
            }
        }
        
        internal static string Modal_DoorHeight {
            get {
                return ResourceManager.GetString("Modal_DoorHeight", resourceCulture);
            }
        }
        
        internal static string Modal_DoorHeight2 {
            get {
                return ResourceManager.GetString("Modal_DoorHeight2", resourceCulture);
            }
        }
        
        internal static string Modal_DoorsHeight {
            get {
                return ResourceManager.GetString("Modal_DoorsHeight", resourceCulture);
            }
        }
        
        internal static string Modal_DoorsWidth {
            get {
                return ResourceManager.GetString("Modal_DoorsWidth", resourceCulture);
            }
        }
        
        internal static string Modal_DoorWidth {
            get {
                return ResourceManager.GetString("Modal_DoorWidth", resourceCulture);
            }
        }
        
        internal static string Modal_DoorWidth2 {
            get {
                return ResourceManager.GetString("Modal_DoorWidth2", resourceCulture);
            }
        }
        
        internal static string Modal_ExtraHeight {
            get {
                return ResourceManager.GetString("Modal_ExtraHeight", resourceCulture);
            }
        }
        
        internal static string Modal_ExtraWidth {
            get {
                return ResourceManager.GetString("Modal_ExtraWidth", resourceCulture);
            }
        }
        
        internal static string Modal_FixedHeight {
            get {
                return ResourceManager.GetString("Modal_FixedHeight", resourceCulture);
            }
        }
        
        internal static string Modal_FIxedHeight2 {
            get {
                return ResourceManager.GetString("Modal_FIxedHeight2", resourceCulture);
            }
        }
        
        internal static string Modal_FixedWidth {
            get {
                return ResourceManager.GetString("Modal_FixedWidth", resourceCulture);
            }
        }
        
        internal static string Modal_FixedWidth2 {
            get {
                return ResourceManager.GetString("Modal_FixedWidth2", resourceCulture);
            }
        }
        
        internal static string Modal_Height {
            get {
                return ResourceManager.GetString("Modal_Height", resourceCulture);
            }
        }
        
        internal static string Modal_Height2 {
            get {
                return ResourceManager.GetString("Modal_Height2", resourceCulture);
            }
        }
        
        internal static string Modal_LedgeHeight {
            get {
                return ResourceManager.GetString("Modal_LedgeHeight", resourceCulture);
            }
        }
        
        internal static string Modal_LedgeWidth {
            get {
                return ResourceManager.GetString("Modal_LedgeWidth", resourceCulture);
            }
        }
        
        internal static string Modal_TapeHeight {
            get {
                return ResourceManager.GetString("Modal_TapeHeight", resourceCulture);
            }
        }
        
        internal static string Modal_TapeWidth {
            get {
                return ResourceManager.GetString("Modal_TapeWidth", resourceCulture);
            }
        }
        
        internal static string Modal_TopHeight {
            get {
                return ResourceManager.GetString("Modal_TopHeight", resourceCulture);
            }
        }
        
        internal static string Modal_TopWidth {
            get {
                return ResourceManager.GetString("Modal_TopWidth", resourceCulture);
            }
        }
        
        internal static string Modal_TotalHeight {
            get {
                return ResourceManager.GetString("Modal_TotalHeight", resourceCulture);
            }
        }
        
        internal static string Modal_TotalHeight2 {
            get {
                return ResourceManager.GetString("Modal_TotalHeight2", resourceCulture);
            }
        }
        
        internal static string Modal_TotalWidth {
            get {
                return ResourceManager.GetString("Modal_TotalWidth", resourceCulture);
            }
        }
        
        internal static string Modal_TotalWidth2 {
            get {
                return ResourceManager.GetString("Modal_TotalWidth2", resourceCulture);
            }
        }
        
        internal static string Modal_Width {
            get {
                return ResourceManager.GetString("Modal_Width", resourceCulture);
            }
        }
        
        internal static string OrderInvalid_Tooltip {
            get {
                return ResourceManager.GetString("OrderInvalid_Tooltip", resourceCulture);
            }
        }
        
        internal static string OrderValid_Tooltip {
            get {
                return ResourceManager.GetString("OrderValid_Tooltip", resourceCulture);
            }
        }
        
        internal static string Select_NullData {
            get {
                return ResourceManager.GetString("Select_NullData", resourceCulture);
            }
        }
        
        internal static string Select_NullItem {
            get {
                return ResourceManager.GetString("Select_NullItem", resourceCulture);
            }
        }
        
        internal static string Tape_left {
            get {
                return ResourceManager.GetString("Tape_left", resourceCulture);
            }
        }
        
        internal static string Tape_right {
            get {
                return ResourceManager.GetString("Tape_right", resourceCulture);
            }
        }
        
        internal static string Text_CriticalKey {
            get {
                return ResourceManager.GetString("Text_CriticalKey", resourceCulture);
            }
        }
        
        internal static string Title_StatementAll {
            get {
                return ResourceManager.GetString("Title_StatementAll", resourceCulture);
            }
        }
        
        internal static string Title_StatementGeneral {
            get {
                return ResourceManager.GetString("Title_StatementGeneral", resourceCulture);
            }
        }
        
        internal static string Title_StatementSales {
            get {
                return ResourceManager.GetString("Title_StatementSales", resourceCulture);
            }
        }
        
        internal static string Title_StatementsExpenses {
            get {
                return ResourceManager.GetString("Title_StatementsExpenses", resourceCulture);
            }
        }
        
        internal static string Title_StatementsIncome {
            get {
                return ResourceManager.GetString("Title_StatementsIncome", resourceCulture);
            }
        }
        
        internal static string Tooltip_InvalidOrder {
            get {
                return ResourceManager.GetString("Tooltip_InvalidOrder", resourceCulture);
            }
        }
    }
}
