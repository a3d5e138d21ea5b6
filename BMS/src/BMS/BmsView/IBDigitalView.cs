/*
 * A WinForms user control that shows battery record values as plain label text. Callers format
 * every value themselves and push it through write-only string properties, each of which replaces
 * the text of one label that InitializeComponent built. The labels sit in two panels: a basic
 * panel with identity, discharge, charge, over-discharge, high-load and temperature fields, and an
 * optional panel with version, cell and temperature fields whose visibility OptionVisible
 * controls. UserIdText is the only text property that can also be read back.
 */
using System.Windows.Forms;

namespace BMS.BmsView
{
    public partial class IBDigitalView : UserControl
    {
        /// <summary>
        /// Every label used by the properties below is created inside InitializeComponent, and its
        /// starting text comes from the resource file until a setter replaces it.
        /// </summary>
        public IBDigitalView()
        {
            InitializeComponent();
        }

        public string UserIdText
        {
            // Returns whatever the label currently shows, so before any set this is the resource
            // default rather than a value supplied by a caller.
            get => lblUserId.Text;
            set => lblUserId.Text = value;
        }

        public string LotNoText
        {
            // Write-only like most properties here: the string is shown exactly as given, with no
            // parsing or trimming.
            set => lblLotNo.Text = value;
        }

        public string NumberOfCyclesText
        {
            set => lblNumberOfCycles.Text = value;
        }

        public string NominalCapacityText
        {
            set => lblNominalCapacity.Text = value;
        }

        public string FfcDateText
        {
            set => lblFfcDate.Text = value;
        }

        /// <summary>
        /// The Dr1 to Dr3 properties fill three rows of four labels each (date, load, time,
        /// temperature), with the digit selecting the row in the basic panel.
        /// </summary>
        public string Dr1DateText
        {
            set => lblDr1Date.Text = value;
        }

        public string Dr1LoadText
        {
            set => lblDr1Load.Text = value;
        }

        public string Dr1TimeText
        {
            set => lblDr1Time.Text = value;
        }

        public string Dr1TempText
        {
            set => lblDr1Temp.Text = value;
        }

        public string Dr2DateText
        {
            set => lblDr2Date.Text = value;
        }

        public string Dr2LoadText
        {
            set => lblDr2Load.Text = value;
        }

        public string Dr2TimeText
        {
            set => lblDr2Time.Text = value;
        }

        public string Dr2TempText
        {
            set => lblDr2Temp.Text = value;
        }

        public string Dr3DateText
        {
            set => lblDr3Date.Text = value;
        }

        public string Dr3LoadText
        {
            set => lblDr3Load.Text = value;
        }

        public string Dr3TimeText
        {
            set => lblDr3Time.Text = value;
        }

        public string Dr3TempText
        {
            set => lblDr3Temp.Text = value;
        }

        /// <summary>
        /// The Cr1 to Cr3 properties mirror the Dr rows, but each row's second field is a current
        /// label instead of a load label.
        /// </summary>
        public string Cr1DateText
        {
            set => lblCr1Date.Text = value;
        }

        public string Cr1CurrentText
        {
            set => lblCr1Current.Text = value;
        }

        public string Cr1TimeText
        {
            set => lblCr1Time.Text = value;
        }

        public string Cr1TempText
        {
            set => lblCr1Temp.Text = value;
        }

        public string Cr2DateText
        {
            set => lblCr2Date.Text = value;
        }

        public string Cr2CurrentText
        {
            set => lblCr2Current.Text = value;
        }

        public string Cr2TimeText
        {
            set => lblCr2Time.Text = value;
        }

        public string Cr2TempText
        {
            set => lblCr2Temp.Text = value;
        }

        public string Cr3DateText
        {
            set => lblCr3Date.Text = value;
        }

        public string Cr3CurrentText
        {
            set => lblCr3Current.Text = value;
        }

        public string Cr3TimeText
        {
            set => lblCr3Time.Text = value;
        }

        public string Cr3TempText
        {
            set => lblCr3Temp.Text = value;
        }

        /// <summary>
        /// Count, date and voltage of the over-discharge group; each setter touches only its own
        /// label, so a partial update leaves the others stale.
        /// </summary>
        public string OverDisCountText
        {
            set => lblOverDisCount.Text = value;
        }

        public string OverDisDateText
        {
            set => lblOverDisDate.Text = value;
        }

        public string OverDisVolText
        {
            set => lblOverDisVol.Text = value;
        }

        /// <summary>
        /// The high-load group takes a count plus date, watt, voltage, current and temperature for
        /// a single record.
        /// </summary>
        public string HiLoadsCountText
        {
            set => lblHiLoadsCount.Text = value;
        }

        public string HiLoadDateText
        {
            set => lblHiLoadDate.Text = value;
        }

        public string HiLoadWattText
        {
            set => lblHiLoadWatt.Text = value;
        }

        public string HiLoadVolText
        {
            set => lblHiLoadVol.Text = value;
        }

        public string HiLoadCurrentText
        {
            set => lblHiLoadCurrent.Text = value;
        }

        public string HiLoadTempText
        {
            set => lblHiLoadTemp.Text = value;
        }

        public string LoTempDateText
        {
            set => lblLoTempDate.Text = value;
        }

        public string LoTempText
        {
            set => lblLoTemp.Text = value;
        }

        public string HiTempDateText
        {
            set => lblHiTempDate.Text = value;
        }

        public string HiTempText
        {
            set => lblHiTemp.Text = value;
        }

        public bool OptionVisible
        {
            // Shows or hides the whole optional panel, including its separator labels; hiding it
            // does not clear any text.
            get => pnlBatteryDataOpt.Visible;
            set => pnlBatteryDataOpt.Visible = value;
        }

        /// <summary>
        /// This setter and the Cell and Temp setters below still update their labels while the
        /// optional panel is hidden, and those values appear as soon as OptionVisible becomes true.
        /// </summary>
        public string VersionText
        {
            set => lblVersion.Text = value;
        }

        public string Cell1Text
        {
            set => lblCell1.Text = value;
        }

        public string Cell2Text
        {
            set => lblCell2.Text = value;
        }

        public string Cell3Text
        {
            set => lblCell3.Text = value;
        }

        public string Cell4Text
        {
            set => lblCell4.Text = value;
        }

        public string TempText
        {
            set => lblTemp.Text = value;
        }
    }
}
