namespace BMS.Properties {
    using System;
    
    
    /// <summary>
    ///   更改字串等資源的類別，類別為強類型。
    /// </summary>
    // 這個類別是自動產生的，方式為剖析 StronglyTypedResourceBuilder
    // 的工具，這是透過 ResGen 或 Visual Studio 之類的工具
    // 和使用 /str 選項從來源檔案 (例如 .rex 檔案) 所建立的。
    // 若要新增或移除成員，請編輯您的 .ResX 檔案，然後
    // 重新執行 ResGen (使用 /str 選項)，或者重新建置 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   已快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BMS.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對象是
        ///   所有使用這個強類型資源類別的資源查閱。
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
        
        /// <summary>
        ///   查閱類似 or above 的當地語系化字串。
        /// </summary>
        internal static string AndAbove {
            get {
                return ResourceManager.GetString("AndAbove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Battery 的當地語系化字串。
        /// </summary>
        internal static string Battery {
            get {
                return ResourceManager.GetString("Battery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Battery Model 的當地語系化字串。
        /// </summary>
        internal static string BatteryModel {
            get {
                return ResourceManager.GetString("BatteryModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Battery userID setup 的當地語系化字串。
        /// </summary>
        internal static string BatteryUserIdSetup {
            get {
                return ResourceManager.GetString("BatteryUserIdSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 or below 的當地語系化字串。
        /// </summary>
        internal static string Below {
            get {
                return ResourceManager.GetString("Below", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 BMS cancel 的當地語系化字串。
        /// </summary>
        internal static string BmsRecordingCancel {
            get {
                return ResourceManager.GetString("BmsRecordingCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 BMS recording, please waitting…… 的當地語系化字串。
        /// </summary>
        internal static string BmsRecordingStart {
            get {
                return ResourceManager.GetString("BmsRecordingStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap btn_bms {
            get {
                object obj = ResourceManager.GetObject("btn_bms", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap btn_grp {
            get {
                object obj = ResourceManager.GetObject("btn_grp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap btn_info {
            get {
                object obj = ResourceManager.GetObject("btn_info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap btn_menu {
            get {
                object obj = ResourceManager.GetObject("btn_menu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap btn_tabOff {
            get {
                object obj = ResourceManager.GetObject("btn_tabOff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap btn_tabOn {
            get {
                object obj = ResourceManager.GetObject("btn_tabOn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 check for software updates 的當地語系化字串。
        /// </summary>
        internal static string CheckForSoftwareUpdates {
            get {
                return ResourceManager.GetString("CheckForSoftwareUpdates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Check Battery_Mon prgram update information.
        ///when set as Manual update, no function。
        ///						  при установке в положение Автоматическое обновление, никакого влияния。 的當地語系化字串。
        /// </summary>
        internal static string CheckForSoftwareUpdatesInterbetConnectionMsg {
            get {
                return ResourceManager.GetString("CheckForSoftwareUpdatesInterbetConnectionMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 BMS Charging 的當地語系化字串。
        /// </summary>
        internal static string ChStatusBmsCharging {
            get {
                return ResourceManager.GetString("ChStatusBmsCharging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 BMS Dischrg 的當地語系化字串。
        /// </summary>
        internal static string ChStatusBmsDischarging {
            get {
                return ResourceManager.GetString("ChStatusBmsDischarging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 BMS Waiting 的當地語系化字串。
        /// </summary>
        internal static string ChStatusBmsWaiting {
            get {
                return ResourceManager.GetString("ChStatusBmsWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Charging 的當地語系化字串。
        /// </summary>
        internal static string ChStatusCharging {
            get {
                return ResourceManager.GetString("ChStatusCharging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Complete 的當地語系化字串。
        /// </summary>
        internal static string ChStatusComplete {
            get {
                return ResourceManager.GetString("ChStatusComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharging 的當地語系化字串。
        /// </summary>
        internal static string ChStatusDischarging {
            get {
                return ResourceManager.GetString("ChStatusDischarging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Waiting 的當地語系化字串。
        /// </summary>
        internal static string ChStatusWaiting {
            get {
                return ResourceManager.GetString("ChStatusWaiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Current Curve 的當地語系化字串。
        /// </summary>
        internal static string CurrentCurve {
            get {
                return ResourceManager.GetString("CurrentCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 DataBase mainteナンス 的當地語系化字串。
        /// </summary>
        internal static string DatabaseMainte {
            get {
                return ResourceManager.GetString("DatabaseMainte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 DataBase optimizing 的當地語系化字串。
        /// </summary>
        internal static string DatabaseOptimizing {
            get {
                return ResourceManager.GetString("DatabaseOptimizing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 DataBase record 的當地語系化字串。
        /// </summary>
        internal static string DatabaseRecord {
            get {
                return ResourceManager.GetString("DatabaseRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Data reading 的當地語系化字串。
        /// </summary>
        internal static string DataReading {
            get {
                return ResourceManager.GetString("DataReading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Date of Record 的當地語系化字串。
        /// </summary>
        internal static string DateOfRecord {
            get {
                return ResourceManager.GetString("DateOfRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Days Since Full Charge 的當地語系化字串。
        /// </summary>
        internal static string DaysSinceFFC {
            get {
                return ResourceManager.GetString("DaysSinceFFC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Days since フル式filled 的當地語系化字串。
        /// </summary>
        internal static string DaysSinceFFC_Header {
            get {
                return ResourceManager.GetString("DaysSinceFFC_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Delete Battery 的當地語系化字串。
        /// </summary>
        internal static string DeleteBattery {
            get {
                return ResourceManager.GetString("DeleteBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Delete from database 的當地語系化字串。
        /// </summary>
        internal static string DeleteFromDatabase {
            get {
                return ResourceManager.GetString("DeleteFromDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Delete Record Data 的當地語系化字串。
        /// </summary>
        internal static string DeleteRecordData {
            get {
                return ResourceManager.GetString("DeleteRecordData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Edit Battery 的當地語系化字串。
        /// </summary>
        internal static string EditBattery {
            get {
                return ResourceManager.GetString("EditBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Addres input error 的當地語系化字串。
        /// </summary>
        internal static string ErrAddressInputError {
            get {
                return ResourceManager.GetString("ErrAddressInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Auto Update range exceeded 的當地語系化字串。
        /// </summary>
        internal static string ErrAutoUpdateOutOfRange {
            get {
                return ResourceManager.GetString("ErrAutoUpdateOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Auto Update setting error 的當地語系化字串。
        /// </summary>
        internal static string ErrAutoUpdateSettingError {
            get {
                return ResourceManager.GetString("ErrAutoUpdateSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 ChannelID input error 的當地語系化字串。
        /// </summary>
        internal static string ErrChannelIDSettingError {
            get {
                return ResourceManager.GetString("ErrChannelIDSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 CHGR ID input error 的當地語系化字串。
        /// </summary>
        internal static string ErrChgrIDSettingError {
            get {
                return ResourceManager.GetString("ErrChgrIDSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Connect error. 的當地語系化字串。
        /// </summary>
        internal static string ErrConnectError {
            get {
                return ResourceManager.GetString("ErrConnectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharge Load range exceeded 的當地語系化字串。
        /// </summary>
        internal static string ErrDisLoadOutOfRange {
            get {
                return ResourceManager.GetString("ErrDisLoadOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharge Load setting error 的當地語系化字串。
        /// </summary>
        internal static string ErrDisLoadSettingError {
            get {
                return ResourceManager.GetString("ErrDisLoadSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharge Load input error 的當地語系化字串。
        /// </summary>
        internal static string ErrDisLoadValueError {
            get {
                return ResourceManager.GetString("ErrDisLoadValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharge termination voltage range exceeded 的當地語系化字串。
        /// </summary>
        internal static string ErrDisTermVolOutOfRange {
            get {
                return ResourceManager.GetString("ErrDisTermVolOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharge termination voltage setting error 的當地語系化字串。
        /// </summary>
        internal static string ErrDisTermVolSettingError {
            get {
                return ResourceManager.GetString("ErrDisTermVolSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Discharge termination voltage input error 的當地語系化字串。
        /// </summary>
        internal static string ErrDisTermVolValueError {
            get {
                return ResourceManager.GetString("ErrDisTermVolValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 ID number exceeded limit 的當地語系化字串。
        /// </summary>
        internal static string ErrIDExceedError {
            get {
                return ResourceManager.GetString("ErrIDExceedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 net communication reception error 的當地語系化字串。
        /// </summary>
        internal static string ErrNetCommRead {
            get {
                return ResourceManager.GetString("ErrNetCommRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 net communication transmission error 的當地語系化字串。
        /// </summary>
        internal static string ErrNetCommWrite {
            get {
                return ResourceManager.GetString("ErrNetCommWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Read error 的當地語系化字串。
        /// </summary>
        internal static string ErrReadError {
            get {
                return ResourceManager.GetString("ErrReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Setting error 的當地語系化字串。
        /// </summary>
        internal static string ErrSettingError {
            get {
                return ResourceManager.GetString("ErrSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 USB communication read error 的當地語系化字串。
        /// </summary>
        internal static string ErrUsbCommRead {
            get {
                return ResourceManager.GetString("ErrUsbCommRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 USB communication read error
        ///
        ///The device might have been removed, use the USB-Recognition function on the Menu. 的當地語系化字串。
        /// </summary>
        internal static string ErrUsbCommReadResult {
            get {
                return ResourceManager.GetString("ErrUsbCommReadResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 USB communication write error 的當地語系化字串。
        /// </summary>
        internal static string ErrUsbCommWrite {
            get {
                return ResourceManager.GetString("ErrUsbCommWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 USB communication write error
        ///
        ///The device might have been removed, use the USB-Recognition function on the Menu. 的當地語系化字串。
        /// </summary>
        internal static string ErrUsbCommWriteResult {
            get {
                return ResourceManager.GetString("ErrUsbCommWriteResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 The device you had been connected to had been removed.
        ///
        ///Please select one of the followings.
        ///
        ///-----For USB connection-----
        ///Restart app or MENU, USB communication, Check Connect Port  的當地語系化字串。
        /// </summary>
        internal static string ErrUsbConnectionChanged {
            get {
                return ResourceManager.GetString("ErrUsbConnectionChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 UserID input error 的當地語系化字串。
        /// </summary>
        internal static string ErrUserIDSettingError {
            get {
                return ResourceManager.GetString("ErrUserIDSettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Button select…… 的當地語系化字串。
        /// </summary>
        internal static string InfoMsgCellBalance1 {
            get {
                return ResourceManager.GetString("InfoMsgCellBalance1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Button unselect…… 的當地語系化字串。
        /// </summary>
        internal static string InfoMsgCellBalance2 {
            get {
                return ResourceManager.GetString("InfoMsgCellBalance2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Please Wait for 20S 的當地語系化字串。
        /// </summary>
        internal static string InfoMsgCellBalance3 {
            get {
                return ResourceManager.GetString("InfoMsgCellBalance3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Processing 的當地語系化字串。
        /// </summary>
        internal static string InProcessing {
            get {
                return ResourceManager.GetString("InProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Last discharged capacity 的當地語系化字串。
        /// </summary>
        internal static string LastDischargeCapacity_Header {
            get {
                return ResourceManager.GetString("LastDischargeCapacity_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Last discharged duration 的當地語系化字串。
        /// </summary>
        internal static string LastDischargeDuration {
            get {
                return ResourceManager.GetString("LastDischargeDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Last discharge duration 的當地語系化字串。
        /// </summary>
        internal static string LastDischargeDuration_Header {
            get {
                return ResourceManager.GetString("LastDischargeDuration_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Last discharge load 的當地語系化字串。
        /// </summary>
        internal static string LastDischargeLoad_Header {
            get {
                return ResourceManager.GetString("LastDischargeLoad_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Length of Inactivity 的當地語系化字串。
        /// </summary>
        internal static string LengthOfInactivity {
            get {
                return ResourceManager.GetString("LengthOfInactivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Length of Inactivity 的當地語系化字串。
        /// </summary>
        internal static string LengthOfInactivity_Header {
            get {
                return ResourceManager.GetString("LengthOfInactivity_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 red: Voltage   blue: Current 的當地語系化字串。
        /// </summary>
        internal static string LifeTitleBlueRedCurve {
            get {
                return ResourceManager.GetString("LifeTitleBlueRedCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 already exists 的當地語系化字串。
        /// </summary>
        internal static string MessageAlreadyExists {
            get {
                return ResourceManager.GetString("MessageAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 After clearing, Do you want to continue? 的當地語系化字串。
        /// </summary>
        internal static string MessageContinueClearDB {
            get {
                return ResourceManager.GetString("MessageContinueClearDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Changes can not be undone. Do you want to continue? 的當地語系化字串。
        /// </summary>
        internal static string MessageContinueEdit {
            get {
                return ResourceManager.GetString("MessageContinueEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 After recording, Do you want to continue? 的當地語系化字串。
        /// </summary>
        internal static string MessageContinueRecord {
            get {
                return ResourceManager.GetString("MessageContinueRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Database clear. 的當地語系化字串。
        /// </summary>
        internal static string MessageDatabaseClear {
            get {
                return ResourceManager.GetString("MessageDatabaseClear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 New Battery userID- 的當地語系化字串。
        /// </summary>
        internal static string MessageNewBattery {
            get {
                return ResourceManager.GetString("MessageNewBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 File is unknown. 的當地語系化字串。
        /// </summary>
        internal static string MessageUnknownFile {
            get {
                return ResourceManager.GetString("MessageUnknownFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Network Devices 的當地語系化字串。
        /// </summary>
        internal static string NetworkDevices {
            get {
                return ResourceManager.GetString("NetworkDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 New Battery 的當地語系化字串。
        /// </summary>
        internal static string NewBattery {
            get {
                return ResourceManager.GetString("NewBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Nominal Capacity 的當地語系化字串。
        /// </summary>
        internal static string NominalCapacity {
            get {
                return ResourceManager.GetString("NominalCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Number of cycles 的當地語系化字串。
        /// </summary>
        internal static string NumberOfCycle {
            get {
                return ResourceManager.GetString("NumberOfCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Number of cycles 的當地語系化字串。
        /// </summary>
        internal static string NumberOfCycle_Header {
            get {
                return ResourceManager.GetString("NumberOfCycle_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Number of High Load 的當地語系化字串。
        /// </summary>
        internal static string NumberOfHighLoads {
            get {
                return ResourceManager.GetString("NumberOfHighLoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Number of overディスチャー sg 的當地語系化字串。
        /// </summary>
        internal static string NumberOfOverDischarge {
            get {
                return ResourceManager.GetString("NumberOfOverDischarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Print 的當地語系化字串。
        /// </summary>
        internal static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Remain Capacity 的當地語系化字串。
        /// </summary>
        internal static string RemainCapacity {
            get {
                return ResourceManager.GetString("RemainCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Save Data 的當地語系化字串。
        /// </summary>
        internal static string SaveData {
            get {
                return ResourceManager.GetString("SaveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Save File 的當地語系化字串。
        /// </summary>
        internal static string SavePlot {
            get {
                return ResourceManager.GetString("SavePlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Serial Number 的當地語系化字串。
        /// </summary>
        internal static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Auto 的當地語系化字串。
        /// </summary>
        internal static string StatusAuto {
            get {
                return ResourceManager.GetString("StatusAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Initializing. 的當地語系化字串。
        /// </summary>
        internal static string StatusInitialize {
            get {
                return ResourceManager.GetString("StatusInitialize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Manual 的當地語系化字串。
        /// </summary>
        internal static string StatusManual {
            get {
                return ResourceManager.GetString("StatusManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Updating 的當地語系化字串。
        /// </summary>
        internal static string StatusUpdating {
            get {
                return ResourceManager.GetString("StatusUpdating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Version Check 的當地語系化字串。
        /// </summary>
        internal static string StatusVersionCheck {
            get {
                return ResourceManager.GetString("StatusVersionCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap stGreen {
            get {
                object obj = ResourceManager.GetObject("stGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 (Bitmap) 的 System.Drawing.Bitmap 類型當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap stNull {
            get {
                object obj = ResourceManager.GetObject("stNull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查閱類似 Time To Full 的當地語系化字串。
        /// </summary>
        internal static string TimeToFull {
            get {
                return ResourceManager.GetString("TimeToFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 Update Settings 的當地語系化字串。
        /// </summary>
        internal static string UpdateSettings {
            get {
                return ResourceManager.GetString("UpdateSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查閱類似 User ID 的當地語系化字串。
        /// </summary>
        internal static string UserID {
            get {
                return ResourceManager.GetString("UserID", resourceCulture);
            }
        }
    }
}
