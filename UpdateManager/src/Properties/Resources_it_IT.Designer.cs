namespace UpdateManager.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources_it_IT {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources_it_IT() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UpdateManager.Properties.Resources.it-IT", typeof(Resources_it_IT).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AcceptFormatDrive {
            get {
                return ResourceManager.GetString("AcceptFormatDrive", resourceCulture);
            }
        }

        public static string B2040MainboardDescription1 {
            get {
                return ResourceManager.GetString("B2040MainboardDescription1", resourceCulture);
            }
        }
        
        public static string B2040MainboardDescription2 {
            get {
                return ResourceManager.GetString("B2040MainboardDescription2", resourceCulture);
            }
        }
        
        public static string B2040MainboardDescription3 {
            get {
                return ResourceManager.GetString("B2040MainboardDescription3", resourceCulture);
            }
        }
        
        public static string CalibrationGuidance {
            get {
                return ResourceManager.GetString("CalibrationGuidance", resourceCulture);
            }
        }
        
        public static string CalibrationVideoGuidance {
            get {
                return ResourceManager.GetString("CalibrationVideoGuidance", resourceCulture);
            }
        }
        
        public static string CommonBackButtonText {
            get {
                return ResourceManager.GetString("CommonBackButtonText", resourceCulture);
            }
        }
        
        public static string CommonNextButtonText {
            get {
                return ResourceManager.GetString("CommonNextButtonText", resourceCulture);
            }
        }
        
        public static string CommonUpdateCompletedText {
            get {
                return ResourceManager.GetString("CommonUpdateCompletedText", resourceCulture);
            }
        }
        
        public static string CommonUpdateNotificationText {
            get {
                return ResourceManager.GetString("CommonUpdateNotificationText", resourceCulture);
            }
        }
        
        public static string CommonUpdateNotificationTitle {
            get {
                return ResourceManager.GetString("CommonUpdateNotificationTitle", resourceCulture);
            }
        }
        
        public static string ContactAddressHeader {
            get {
                return ResourceManager.GetString("ContactAddressHeader", resourceCulture);
            }
        }
        
        public static string ContactOpenFaqButtonText {
            get {
                return ResourceManager.GetString("ContactOpenFaqButtonText", resourceCulture);
            }
        }
        
        public static string ContactOpenSupportButtonText {
            get {
                return ResourceManager.GetString("ContactOpenSupportButtonText", resourceCulture);
            }
        }
        
        public static string ContactVersionDetailsHeader {
            get {
                return ResourceManager.GetString("ContactVersionDetailsHeader", resourceCulture);
            }
        }
        
        public static string ContactVersionHeader {
            get {
                return ResourceManager.GetString("ContactVersionHeader", resourceCulture);
            }
        }
        
        public static string CurrencyProfil {
            get {
                return ResourceManager.GetString("CurrencyProfil", resourceCulture);
            }
        }
        
        public static string DemoBankingDevice {
            get {
                return ResourceManager.GetString("DemoBankingDevice", resourceCulture);
            }
        }
        
        public static string DemoDevice {
            get {
                return ResourceManager.GetString("DemoDevice", resourceCulture);
            }
        }
        
        public static string DemoIrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("DemoIrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string DemoIrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("DemoIrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string DemoIrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("DemoIrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string DemoLcdPanelDescription1 {
            get {
                return ResourceManager.GetString("DemoLcdPanelDescription1", resourceCulture);
            }
        }
        
        public static string DemoLcdPanelDescription2 {
            get {
                return ResourceManager.GetString("DemoLcdPanelDescription2", resourceCulture);
            }
        }
        
        public static string DemoLcdPanelDescription3 {
            get {
                return ResourceManager.GetString("DemoLcdPanelDescription3", resourceCulture);
            }
        }
        
        public static string DemoLicenseFreeDevice {
            get {
                return ResourceManager.GetString("DemoLicenseFreeDevice", resourceCulture);
            }
        }
        
        public static string DemoMainboardDescription1 {
            get {
                return ResourceManager.GetString("DemoMainboardDescription1", resourceCulture);
            }
        }
        
        public static string DemoMainboardDescription2 {
            get {
                return ResourceManager.GetString("DemoMainboardDescription2", resourceCulture);
            }
        }
        
        public static string DemoMainboardDescription3 {
            get {
                return ResourceManager.GetString("DemoMainboardDescription3", resourceCulture);
            }
        }
        
        public static string FirmwareDetailContainedCurrenciesHeader {
            get {
                return ResourceManager.GetString("FirmwareDetailContainedCurrenciesHeader", resourceCulture);
            }
        }
        
        public static string FirmwareDetailCurrencyTag {
            get {
                return ResourceManager.GetString("FirmwareDetailCurrencyTag", resourceCulture);
            }
        }
        
        public static string FirmwareDetailDescription {
            get {
                return ResourceManager.GetString("FirmwareDetailDescription", resourceCulture);
            }
        }
        
        public static string FirmwareDetailFeatureTag {
            get {
                return ResourceManager.GetString("FirmwareDetailFeatureTag", resourceCulture);
            }
        }
        
        public static string FirmwareDetailOverviewHeader {
            get {
                return ResourceManager.GetString("FirmwareDetailOverviewHeader", resourceCulture);
            }
        }
        
        public static string FirmwareDetailSecurityTag {
            get {
                return ResourceManager.GetString("FirmwareDetailSecurityTag", resourceCulture);
            }
        }
        
        public static string FirmwareDetailTypeHeader {
            get {
                return ResourceManager.GetString("FirmwareDetailTypeHeader", resourceCulture);
            }
        }
        
        public static string FirmwareDetailVersionHeader {
            get {
                return ResourceManager.GetString("FirmwareDetailVersionHeader", resourceCulture);
            }
        }
        
        public static string FirmwareFilesUpdated {
            get {
                return ResourceManager.GetString("FirmwareFilesUpdated", resourceCulture);
            }
        }
        
        public static string FirmwareSelectionOverviewHeader {
            get {
                return ResourceManager.GetString("FirmwareSelectionOverviewHeader", resourceCulture);
            }
        }
        
        public static string HomeAlertNoInternet {
            get {
                return ResourceManager.GetString("HomeAlertNoInternet", resourceCulture);
            }
        }
        
        public static string HomeCheckForUpdates {
            get {
                return ResourceManager.GetString("HomeCheckForUpdates", resourceCulture);
            }
        }
        
        public static string HomeContactAndSupport {
            get {
                return ResourceManager.GetString("HomeContactAndSupport", resourceCulture);
            }
        }
        
        public static string HomeEnableInternet {
            get {
                return ResourceManager.GetString("HomeEnableInternet", resourceCulture);
            }
        }
        
        public static string HomeExit {
            get {
                return ResourceManager.GetString("HomeExit", resourceCulture);
            }
        }
        
        public static string HomeFirmwareLogHeader {
            get {
                return ResourceManager.GetString("HomeFirmwareLogHeader", resourceCulture);
            }
        }
        
        public static string HomeGuidanceButtonText {
            get {
                return ResourceManager.GetString("HomeGuidanceButtonText", resourceCulture);
            }
        }
        
        public static string HomeNewFirmwarePackages {
            get {
                return ResourceManager.GetString("HomeNewFirmwarePackages", resourceCulture);
            }
        }
        
        public static string HomeNoInternetConnection {
            get {
                return ResourceManager.GetString("HomeNoInternetConnection", resourceCulture);
            }
        }
        
        public static string HomeNoNewFirmwarePackages {
            get {
                return ResourceManager.GetString("HomeNoNewFirmwarePackages", resourceCulture);
            }
        }
        
        public static string HomeSettingsButtonText {
            get {
                return ResourceManager.GetString("HomeSettingsButtonText", resourceCulture);
            }
        }
        
        public static string HomeUpdateButtonText {
            get {
                return ResourceManager.GetString("HomeUpdateButtonText", resourceCulture);
            }
        }
        
        public static string LastStepsGuidance {
            get {
                return ResourceManager.GetString("LastStepsGuidance", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string PleaseDontShowMeThisInstructionAgain {
            get {
                return ResourceManager.GetString("PleaseDontShowMeThisInstructionAgain", resourceCulture);
            }
        }
        
        public static string PleaseTestYourDevice {
            get {
                return ResourceManager.GetString("PleaseTestYourDevice", resourceCulture);
            }
        }
        
        public static string PowerOnDevice {
            get {
                return ResourceManager.GetString("PowerOnDevice", resourceCulture);
            }
        }
        
        public static string PrepareComponentUpdateAcceptancePromptHeader {
            get {
                return ResourceManager.GetString("PrepareComponentUpdateAcceptancePromptHeader", resourceCulture);
            }
        }
        
        public static string PrepareComponentUpdateIndicator {
            get {
                return ResourceManager.GetString("PrepareComponentUpdateIndicator", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummaryFailHeader {
            get {
                return ResourceManager.GetString("ProcessComponentSummaryFailHeader", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummaryFailText {
            get {
                return ResourceManager.GetString("ProcessComponentSummaryFailText", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummaryFinishButtonText {
            get {
                return ResourceManager.GetString("ProcessComponentSummaryFinishButtonText", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummarySuccessHeader {
            get {
                return ResourceManager.GetString("ProcessComponentSummarySuccessHeader", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummarySuccessText {
            get {
                return ResourceManager.GetString("ProcessComponentSummarySuccessText", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummaryUpToDateHeader {
            get {
                return ResourceManager.GetString("ProcessComponentSummaryUpToDateHeader", resourceCulture);
            }
        }
        
        public static string ProcessComponentSummaryUpToDateText {
            get {
                return ResourceManager.GetString("ProcessComponentSummaryUpToDateText", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateAbortButtonText {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateAbortButtonText", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateConnectingState {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateConnectingState", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateErrorState {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateErrorState", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateProlificDriverMissing {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateProlificDriverMissing", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateRetryButtonText {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateRetryButtonText", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateTSeriesCableError {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateTSeriesCableError", resourceCulture);
            }
        }
        
        public static string ProcessComponentUpdateUpdatingState {
            get {
                return ResourceManager.GetString("ProcessComponentUpdateUpdatingState", resourceCulture);
            }
        }
        
        public static string RapidcountB20DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountB20DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountB20Device {
            get {
                return ResourceManager.GetString("RapidcountB20Device", resourceCulture);
            }
        }
        
        public static string RapidcountB40DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountB40DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountB40Device {
            get {
                return ResourceManager.GetString("RapidcountB40Device", resourceCulture);
            }
        }
        
        public static string RapidcountBc1000DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountBc1000DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountBc1000Device {
            get {
                return ResourceManager.GetString("RapidcountBc1000Device", resourceCulture);
            }
        }
        
        public static string RapidcountBc1000MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountBc1000MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountBc1000MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountBc1000MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountCompactDemoDevice {
            get {
                return ResourceManager.GetString("RapidcountCompactDemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountCompactDemoFailDevice {
            get {
                return ResourceManager.GetString("RapidcountCompactDemoFailDevice", resourceCulture);
            }
        }
        
        public static string RapidcountCompactDevice {
            get {
                return ResourceManager.GetString("RapidcountCompactDevice", resourceCulture);
            }
        }
        
        public static string RapidcountCompactMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountCompactMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountCompactMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountCompactMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountCompactMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountCompactMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountCompactMainboardDescription4 {
            get {
                return ResourceManager.GetString("RapidcountCompactMainboardDescription4", resourceCulture);
            }
        }
        
        public static string RapidcountS225R1DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountS225R1DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountS225R1Device {
            get {
                return ResourceManager.GetString("RapidcountS225R1Device", resourceCulture);
            }
        }
        
        public static string RapidcountS275R1DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountS275R1DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountS275R1Device {
            get {
                return ResourceManager.GetString("RapidcountS275R1Device", resourceCulture);
            }
        }
        
        public static string RapidcountS2xxMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountS2xxMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountS2xxMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountS2xxMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountS2xxMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountS2xxMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountS85MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountS85MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountS85MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountS85MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountS85MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountS85MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountS85MainboardDescription4 {
            get {
                return ResourceManager.GetString("RapidcountS85MainboardDescription4", resourceCulture);
            }
        }
        
        public static string RapidcountS85R2DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountS85R2DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountS85R2Device {
            get {
                return ResourceManager.GetString("RapidcountS85R2Device", resourceCulture);
            }
        }
        
        public static string RapidcountT100Device {
            get {
                return ResourceManager.GetString("RapidcountT100Device", resourceCulture);
            }
        }
        
        public static string RapidcountT100LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT100LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT100LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT100LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT100LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT100LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT100MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT100MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT100MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT100MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT100MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT100MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountT200R1DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1Device {
            get {
                return ResourceManager.GetString("RapidcountT200R1Device", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1IrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200R1IrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1IrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200R1IrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1IrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200R1IrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200R1LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200R1LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200R1LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200R1MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200R1MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200R1MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200R1MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountT200R2DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2Device {
            get {
                return ResourceManager.GetString("RapidcountT200R2Device", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2IrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200R2IrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2IrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200R2IrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2IrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200R2IrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200R2LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200R2LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200R2LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200R2MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200R2MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200R2MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200R2MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdDevice {
            get {
                return ResourceManager.GetString("RapidcountT200VdDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdIrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200VdIrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdIrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200VdIrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdIrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200VdIrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdLcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200VdLcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdLcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200VdLcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdLcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200VdLcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT200VdMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT200VdMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT200VdMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT200VdMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountT225R1DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1Device {
            get {
                return ResourceManager.GetString("RapidcountT225R1Device", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1IrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT225R1IrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1IrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT225R1IrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1IrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT225R1IrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT225R1LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT225R1LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT225R1LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT225R1MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT225R1MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT225R1MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT225R1MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1BankingDevice {
            get {
                return ResourceManager.GetString("RapidcountT250R1BankingDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountT250R1DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1Device {
            get {
                return ResourceManager.GetString("RapidcountT250R1Device", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1IrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT250R1IrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1IrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT250R1IrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1IrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT250R1IrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT250R1LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT250R1LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT250R1LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT250R1MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT250R1MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT250R1MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT250R1MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2BankingDevice {
            get {
                return ResourceManager.GetString("RapidcountT250R2BankingDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountT250R2DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2Device {
            get {
                return ResourceManager.GetString("RapidcountT250R2Device", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2IrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT250R2IrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2IrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT250R2IrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2IrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT250R2IrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT250R2LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT250R2LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT250R2LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT250R2MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT250R2MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT250R2MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT250R2MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1BankingDevice {
            get {
                return ResourceManager.GetString("RapidcountT275R1BankingDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1DemoDevice {
            get {
                return ResourceManager.GetString("RapidcountT275R1DemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1Device {
            get {
                return ResourceManager.GetString("RapidcountT275R1Device", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1IrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT275R1IrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1IrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT275R1IrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1IrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT275R1IrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1LcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT275R1LcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1LcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT275R1LcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1LcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT275R1LcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1MainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT275R1MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1MainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT275R1MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT275R1MainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT275R1MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdBankingDevice {
            get {
                return ResourceManager.GetString("RapidcountT275VdBankingDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdDevice {
            get {
                return ResourceManager.GetString("RapidcountT275VdDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdIrReceiverBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT275VdIrReceiverBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdIrReceiverBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT275VdIrReceiverBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdIrReceiverBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT275VdIrReceiverBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdLcdBoardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT275VdLcdBoardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdLcdBoardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT275VdLcdBoardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdLcdBoardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT275VdLcdBoardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT275VdMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT275VdMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT275VdMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT275VdMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountT575RemovableDevice {
            get {
                return ResourceManager.GetString("RapidcountT575RemovableDevice", resourceCulture);
            }
        }
        
        public static string RapidcountT575RemovableMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountT575RemovableMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountT575RemovableMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountT575RemovableMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountT575RemovableMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountT575RemovableMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountX300PRemovableDemoDevice {
            get {
                return ResourceManager.GetString("RapidcountX300PRemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX300PRemovableDevice {
            get {
                return ResourceManager.GetString("RapidcountX300PRemovableDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX300PRemovableMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountX300PRemovableMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountX300PRemovableMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountX300PRemovableMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountX300PRemovableMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountX300PRemovableMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RapidcountX300PVbRemovableDevice {
            get {
                return ResourceManager.GetString("RapidcountX300PVbRemovableDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX400RemovableDemoDevice {
            get {
                return ResourceManager.GetString("RapidcountX400RemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX400RemovableDevice {
            get {
                return ResourceManager.GetString("RapidcountX400RemovableDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX500R1RemovableDemoDevice {
            get {
                return ResourceManager.GetString("RapidcountX500R1RemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX500R1RemovableDevice {
            get {
                return ResourceManager.GetString("RapidcountX500R1RemovableDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX500R2RemovableDevice {
            get {
                return ResourceManager.GetString("RapidcountX500R2RemovableDevice", resourceCulture);
            }
        }
        
        public static string RapidcountX500RemovableMainboardDescription1 {
            get {
                return ResourceManager.GetString("RapidcountX500RemovableMainboardDescription1", resourceCulture);
            }
        }
        
        public static string RapidcountX500RemovableMainboardDescription2 {
            get {
                return ResourceManager.GetString("RapidcountX500RemovableMainboardDescription2", resourceCulture);
            }
        }
        
        public static string RapidcountX500RemovableMainboardDescription3 {
            get {
                return ResourceManager.GetString("RapidcountX500RemovableMainboardDescription3", resourceCulture);
            }
        }
        
        public static string ReloadDrives {
            get {
                return ResourceManager.GetString("ReloadDrives", resourceCulture);
            }
        }
        
        public static string RsScaleR1DemoDevice {
            get {
                return ResourceManager.GetString("RsScaleR1DemoDevice", resourceCulture);
            }
        }
        
        public static string RsScaleR1DemoMainboardDescription3 {
            get {
                return ResourceManager.GetString("RsScaleR1DemoMainboardDescription3", resourceCulture);
            }
        }
        
        public static string RsScaleR1Device {
            get {
                return ResourceManager.GetString("RsScaleR1Device", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropDescription1 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropDescription1", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropDescription2 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropDescription2", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxA1 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxA1", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxA2 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxA2", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxA3 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxA3", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxB1 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxB1", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxB2 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxB2", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxB3 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxB3", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxB4 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxB4", resourceCulture);
            }
        }
        
        public static string RsScaleR1DragAndDropTutorialBoxB5 {
            get {
                return ResourceManager.GetString("RsScaleR1DragAndDropTutorialBoxB5", resourceCulture);
            }
        }
        
        public static string RsScaleR1MainboardDescription1 {
            get {
                return ResourceManager.GetString("RsScaleR1MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RsScaleR1MainboardDescription2 {
            get {
                return ResourceManager.GetString("RsScaleR1MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RsScaleR1MainboardDescription3 {
            get {
                return ResourceManager.GetString("RsScaleR1MainboardDescription3", resourceCulture);
            }
        }
        
        public static string RsScaleR1MainboardDescriptionRetry {
            get {
                return ResourceManager.GetString("RsScaleR1MainboardDescriptionRetry", resourceCulture);
            }
        }
        
        public static string RenroraSt150DemoDevice {
            get {
                return ResourceManager.GetString("RenroraSt150DemoDevice", resourceCulture);
            }
        }
        
        public static string RenroraSt150Device {
            get {
                return ResourceManager.GetString("RenroraSt150Device", resourceCulture);
            }
        }
        
        public static string RenroraSt150MainboardDescription1 {
            get {
                return ResourceManager.GetString("RenroraSt150MainboardDescription1", resourceCulture);
            }
        }
        
        public static string RenroraSt150MainboardDescription2 {
            get {
                return ResourceManager.GetString("RenroraSt150MainboardDescription2", resourceCulture);
            }
        }
        
        public static string RenroraSt150MainboardDescription3 {
            get {
                return ResourceManager.GetString("RenroraSt150MainboardDescription3", resourceCulture);
            }
        }
        
        public static string SelectionOfCurrencies {
            get {
                return ResourceManager.GetString("SelectionOfCurrencies", resourceCulture);
            }
        }
        
        public static string SerialPortSelectionHeader {
            get {
                return ResourceManager.GetString("SerialPortSelectionHeader", resourceCulture);
            }
        }
        
        public static string SettingsAutoUpdateCheckboxText {
            get {
                return ResourceManager.GetString("SettingsAutoUpdateCheckboxText", resourceCulture);
            }
        }
        
        public static string SettingsAutoUpdateHeader {
            get {
                return ResourceManager.GetString("SettingsAutoUpdateHeader", resourceCulture);
            }
        }
        
        public static string SettingsLanguageHeader {
            get {
                return ResourceManager.GetString("SettingsLanguageHeader", resourceCulture);
            }
        }
        
        public static string SettingsLicenseAddButtonText {
            get {
                return ResourceManager.GetString("SettingsLicenseAddButtonText", resourceCulture);
            }
        }
        
        public static string SettingsLicensePromptAcceptButtomText {
            get {
                return ResourceManager.GetString("SettingsLicensePromptAcceptButtomText", resourceCulture);
            }
        }
        
        public static string SettingsLicensePromptText {
            get {
                return ResourceManager.GetString("SettingsLicensePromptText", resourceCulture);
            }
        }
        
        public static string SettingsLicensesFirmwareName {
            get {
                return ResourceManager.GetString("SettingsLicensesFirmwareName", resourceCulture);
            }
        }
        
        public static string SettingsLicensesFirmwareVersion {
            get {
                return ResourceManager.GetString("SettingsLicensesFirmwareVersion", resourceCulture);
            }
        }
        
        public static string SettingsLicensesKeyHeader {
            get {
                return ResourceManager.GetString("SettingsLicensesKeyHeader", resourceCulture);
            }
        }
        
        public static string SettingsLicensesUsedDateHeader {
            get {
                return ResourceManager.GetString("SettingsLicensesUsedDateHeader", resourceCulture);
            }
        }
        
        public static string SettingsLicensesVolumeLicenseNotifier {
            get {
                return ResourceManager.GetString("SettingsLicensesVolumeLicenseNotifier", resourceCulture);
            }
        }
        
        public static string SettingsLicenseTextboxHeader {
            get {
                return ResourceManager.GetString("SettingsLicenseTextboxHeader", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string Oblatra460UpdateDemoDevice {
            get {
                return ResourceManager.GetString("Oblatra460UpdateDemoDevice", resourceCulture);
            }
        }
        
        public static string Oblatra460UpdateDevice {
            get {
                return ResourceManager.GetString("Oblatra460UpdateDevice", resourceCulture);
            }
        }
        
        public static string Oblatra460UpdateMainboardDescription1 {
            get {
                return ResourceManager.GetString("Oblatra460UpdateMainboardDescription1", resourceCulture);
            }
        }
        
        public static string Oblatra460UpdateMainboardDescription2 {
            get {
                return ResourceManager.GetString("Oblatra460UpdateMainboardDescription2", resourceCulture);
            }
        }
        
        public static string Oblatra460UpdateMainboardDescription3 {
            get {
                return ResourceManager.GetString("Oblatra460UpdateMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartDevice {
            get {
                return ResourceManager.GetString("OblatraSmartDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartPlusDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusDevice {
            get {
                return ResourceManager.GetString("OblatraSmartPlusDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartPlusMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartPlusMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartPlusMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusSdDevice {
            get {
                return ResourceManager.GetString("OblatraSmartPlusSdDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusSdRemovableDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartPlusSdRemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusSdRemovableDevice {
            get {
                return ResourceManager.GetString("OblatraSmartPlusSdRemovableDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusSdRemovableMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartPlusSdRemovableMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusSdRemovableMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartPlusSdRemovableMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartPlusSdRemovableMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartPlusSdRemovableMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartProDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartProMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartProMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartProMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartProMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartProMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartProSdDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProSdDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProSdRemovableDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProSdRemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProSdRemovableDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProSdRemovableDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartProtectMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartProtectMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartProtectMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectPlusMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartProtectPlusMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectPlusMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartProtectPlusMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectPlusMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartProtectPlusMainboardDescription3", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectPlusRemovableDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProtectPlusRemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectPlusRemovableDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProtectPlusRemovableDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectRemovableDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProtectRemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProtectRemovableDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProtectRemovableDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProUsdDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProUsdDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartProUsdDevice {
            get {
                return ResourceManager.GetString("OblatraSmartProUsdDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartSdDevice {
            get {
                return ResourceManager.GetString("OblatraSmartSdDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartSdRemovableDemoDevice {
            get {
                return ResourceManager.GetString("OblatraSmartSdRemovableDemoDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartSdRemovableDevice {
            get {
                return ResourceManager.GetString("OblatraSmartSdRemovableDevice", resourceCulture);
            }
        }
        
        public static string OblatraSmartSdRemovableMainboardDescription1 {
            get {
                return ResourceManager.GetString("OblatraSmartSdRemovableMainboardDescription1", resourceCulture);
            }
        }
        
        public static string OblatraSmartSdRemovableMainboardDescription2 {
            get {
                return ResourceManager.GetString("OblatraSmartSdRemovableMainboardDescription2", resourceCulture);
            }
        }
        
        public static string OblatraSmartSdRemovableMainboardDescription3 {
            get {
                return ResourceManager.GetString("OblatraSmartSdRemovableMainboardDescription3", resourceCulture);
            }
        }
        
        public static string UpdateBoxDevice {
            get {
                return ResourceManager.GetString("UpdateBoxDevice", resourceCulture);
            }
        }
        
        public static string UpdateBoxDeviceMainboardDescription1 {
            get {
                return ResourceManager.GetString("UpdateBoxDeviceMainboardDescription1", resourceCulture);
            }
        }
        
        public static string UpdateBoxDeviceMainboardDescription2 {
            get {
                return ResourceManager.GetString("UpdateBoxDeviceMainboardDescription2", resourceCulture);
            }
        }
        
        public static string VerifySerialChooseDeviceHeader {
            get {
                return ResourceManager.GetString("VerifySerialChooseDeviceHeader", resourceCulture);
            }
        }
        
        public static string VerifySerialComponentsHeader {
            get {
                return ResourceManager.GetString("VerifySerialComponentsHeader", resourceCulture);
            }
        }
        
        public static string VerifySerialDeviceHeader {
            get {
                return ResourceManager.GetString("VerifySerialDeviceHeader", resourceCulture);
            }
        }
        
        public static string VerifySerialDeviceUnsupportedDiscountCode {
            get {
                return ResourceManager.GetString("VerifySerialDeviceUnsupportedDiscountCode", resourceCulture);
            }
        }
        
        public static string VerifySerialDeviceUnsupportedGotoShop {
            get {
                return ResourceManager.GetString("VerifySerialDeviceUnsupportedGotoShop", resourceCulture);
            }
        }
        
        public static string VerifySerialDeviceUnsupportedText {
            get {
                return ResourceManager.GetString("VerifySerialDeviceUnsupportedText", resourceCulture);
            }
        }
        
        public static string VerifySerialDeviceUnsupportedWithOfferText {
            get {
                return ResourceManager.GetString("VerifySerialDeviceUnsupportedWithOfferText", resourceCulture);
            }
        }
        
        public static string VerifySerialHelpAccuUndergroundHeader {
            get {
                return ResourceManager.GetString("VerifySerialHelpAccuUndergroundHeader", resourceCulture);
            }
        }
        
        public static string VerifySerialHelpAccuUndergroundText {
            get {
                return ResourceManager.GetString("VerifySerialHelpAccuUndergroundText", resourceCulture);
            }
        }
        
        public static string VerifySerialHelpHeader {
            get {
                return ResourceManager.GetString("VerifySerialHelpHeader", resourceCulture);
            }
        }
        
        public static string VerifySerialHelpRearHeader {
            get {
                return ResourceManager.GetString("VerifySerialHelpRearHeader", resourceCulture);
            }
        }
        
        public static string VerifySerialHelpRearText {
            get {
                return ResourceManager.GetString("VerifySerialHelpRearText", resourceCulture);
            }
        }
        
        public static string VerifySerialLicenseEnteredText {
            get {
                return ResourceManager.GetString("VerifySerialLicenseEnteredText", resourceCulture);
            }
        }
        
        public static string VerifySerialSelectDeviceButtonText {
            get {
                return ResourceManager.GetString("VerifySerialSelectDeviceButtonText", resourceCulture);
            }
        }
        
        public static string VerifySerialSerialInputHeader {
            get {
                return ResourceManager.GetString("VerifySerialSerialInputHeader", resourceCulture);
            }
        }
        
        public static string WarningEraseRemovableData {
            get {
                return ResourceManager.GetString("WarningEraseRemovableData", resourceCulture);
            }
        }
        
        public static string WarningFormatDrive {
            get {
                return ResourceManager.GetString("WarningFormatDrive", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
