/*
 * Holds a fixed set of string keys in one static class, with each field's text identical to its
 * own name, so other code can name a key through a checked identifier instead of retyping the
 * literal.
 */
namespace BMS
{
    /// <summary>
    /// The fields are static readonly rather than const, so code in other assemblies reads each
    /// value at run time instead of having it copied in at compile time; being static, the class
    /// can't be instantiated.
    /// </summary>
    public static class BmsConst
    {
        public static readonly string RecordID = "RecordID";
        public static readonly string Graph = "Graph";
        public static readonly string DateOfRecord = "DateOfRecord";
        public static readonly string BatteryModel = "BatteryModel";
        public static readonly string SerialNumber = "SerialNumber";
        public static readonly string UserID = "UserID";
        public static readonly string NumberOfCycles = "NumberOfCycles";
        public static readonly string LastDischargeCapacity = "LastDischargeCapacity";
        public static readonly string LastDischargeDuration = "LastDischargeDuration";
        public static readonly string LastDischargeLoad = "LastDischargeLoad";
        public static readonly string DaysSinceFirstFullCharge = "DaysSinceFirstFullCharge";
        public static readonly string NumberOfOverDischarge = "NumberOfOverDischarge";
        public static readonly string NumberOfHighLoads = "NumberOfHighLoads";
        public static readonly string LengthOfInactivity = "LengthOfInactivity";
        public static readonly string FfcDate = "FfcDate";
        public static readonly string BatteryUserIdSetup = "BatteryUserIdSetup";
        public static readonly string DeleteBatteryRecord = "DeleteBatteryRecord";
        public static readonly string Load = "Load";
        public static readonly string Time = "Time";
        public static readonly string Capacity = "Capacity";
        public static readonly string CurrentCurve = "CurrentCurve";
        public static readonly string CurrentCurveSeparator = "CurrentCurveSeparator";
        /// <summary>
        /// Print, SavePlot and the keys after them keep the same pattern, so any new key should
        /// also keep its string equal to its field name to match the rest.
        /// </summary>
        public static readonly string Print = "Print";
        public static readonly string SavePlot = "SavePlot";
        public static readonly string SaveData = "SaveData";
        public static readonly string NewBattery = "NewBattery";
        public static readonly string EditBattery = "EditBattery";
        public static readonly string DeleteBattery = "DeleteBattery";
        public static readonly string DatabaseMainte = "DatabaseMainte";
    }
}
