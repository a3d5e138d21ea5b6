/*
 * A plain data holder for one battery's details: identity strings, usage counters and capacities,
 * three numbered Cr groups of date, current, duration and temperature, three numbered Dr groups
 * with load in place of current, a high-load event, the low and high temperature extremes, an
 * over-discharge event, and a record date with a discharge data file name. It has no behaviour of
 * its own. Every property is an automatic get/set, and the empty constructor leaves ints at 0,
 * strings null and dates at DateTime.MinValue until a caller fills them.
 */
using System;
using System.Windows.Forms;

namespace BMS 
{
    public class BatteryDetail
    {

        public BatteryDetail()
        {
        }

        public int Id
        { get; set; }
        public string BatteryModel
        { get; set; }
        public string SerialNumber
        { get; set; }
        public string BatteryUserId
        { get; set; }
        public string LotNumber
        { get; set; }
        public int NumberOfCycles
        { get; set; }
        public int LastDischargeCapacity
        { get; set; }
        public int LastDischargeDuration
        { get; set; }
        public int LastDischargeLoad
        { get; set; }
        public int DaysSinceFirstFullCharge
        { get; set; }
        public int DaysSinceLastFullCharge
        { get; set; }
        public int NumberOfOverDischarge
        { get; set; }
        public int NumberOfHighLoads
        { get; set; }
        public int LengthOfInactivity
        { get; set; }
        public int NominalCapacity
        { get; set; }
        public int InitialCapacity
        { get; set; }
        public DateTime FfcDate
        { get; set; }
        /*CR*/
        public DateTime Cr1Date
        { get; set; }
        /// <summary>
        /// Each numbered Cr group, like each Dr group below, is four separate properties rather
        /// than an array element, so code that fills or reads all three groups has to name every
        /// property.
        /// </summary>
        public int Cr1Current
        { get; set; }
        public int Cr1Duration
        { get; set; }
        public int Cr1Temperature
        { get; set; }
        public DateTime Cr2Date
        { get; set; }
        public int Cr2Current
        { get; set; }
        public int Cr2Duration
        { get; set; }
        public int Cr2Temperature
        { get; set; }
        public DateTime Cr3Date
        { get; set; }
        public int Cr3Current
        { get; set; }
        public int Cr3Duration
        { get; set; }
        public int Cr3Temperature
        { get; set; }
        /*DR*/
        public DateTime Dr1Date
        { get; set; }
        public int Dr1Load
        { get; set; }
        public int Dr1Duration
        { get; set; }
        public int Dr1Temperature
        { get; set; }
        public DateTime Dr2Date
        { get; set; }
        public int Dr2Load
        { get; set; }
        public int Dr2Duration
        { get; set; }
        public int Dr2Temperature
        { get; set; }
        public DateTime Dr3Date
        { get; set; }
        public int Dr3Load
        { get; set; }
        public int Dr3Duration
        { get; set; }
        public int Dr3Temperature
        { get; set; }

        public DateTime HighLoadDate
        { get; set; }
        public int HighLoadLoad
        { get; set; }
        public int HighLoadVoltage
        { get; set; }
        public int HighLoadCurrent
        { get; set; }
        public int HighLoadTemperature
        { get; set; }


        public int LowTempTemperature
        { get; set; }
        public DateTime LowTempDate
        { get; set; }

        public int HighTempTemperature
        { get; set; }
        public DateTime HighTempDate
        { get; set; }


        public int OverDischargeCount
        { get; set; }
        public DateTime OverDischargeDate
        { get; set; }
        public int OverDischargeVoltage
        { get; set; }

        public DateTime DateOfRecord
        { get; set; }
        public string DischargeDataFileName
        { get; set; }
    }
}
