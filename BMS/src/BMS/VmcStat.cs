namespace BMS
{
    /// <summary>
    /// The state of one charger channel.
    /// </summary>
    public enum _VmcStat
    {
        None,
        Wait,
        Charge,
        Discharge,
        ChargeLast,
        Complite
    }
}
