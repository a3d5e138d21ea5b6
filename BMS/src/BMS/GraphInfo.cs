/*
 * Holds one recorded graph of voltage and current samples with its header values, and moves it to
 * and from CSV text. WriteCsvFile writes the "R2" layout. ReadCsvFile reads the first record and
 * hands the rest of the file to ReadCsvFileR2 for that layout, or to ReadCsvFileDef for a layout
 * that opens with "Model". Load, time and capacity are exposed as one-decimal values, as strings
 * and as integers in tenths. Compare checks the header fields and then the first recmax samples of
 * two graphs.
 */
using System;
using System.Text;
using Microsoft.VisualBasic.FileIO;
using System.IO;

namespace BMS
{
    public class GraphInfo : ProductInfo
    {
        public bool readComplete;
        public string dateOfRecord;
        public string hostName;
        public int channel;
        public ValnorixDate ffcdate;
        /// <summary>
        /// Spacing between samples, as used by Time; as a byte it ranges from 0 to 255.
        /// </summary>
        public byte interval;
        /// <summary>
        /// グラフ個数
        /// </summary>
        public ushort rec_count;
        public double load;
        /// <summary>
        /// Stored in tenths: Capacity turns 1234 into 123.4.
        /// </summary>
        public int capacity;
        public int initialCap;


        public GraphRecInfo gRec;

        /// <summary>
        /// Leaves ffcdate, gRec and hostName null, so WriteCsvFile and Compare need a successful
        /// read or assignment first; ReadCsvFileR2 creates ffcdate when it is still null.
        /// </summary>
        public GraphInfo()
        {
            dateOfRecord = "";
            readComplete = false;
            ffcdate = null;
            interval = 0;
            rec_count = 0;
            load = 0;
            capacity = 0;
            initialCap = 0;
            gRec = null;
        }
        /// <summary>
        /// Allocates a sample buffer of count entries and a fresh date, so the object can be filled
        /// and written without a read.
        /// </summary>
        public GraphInfo(ushort count, string hn, int ch)
        {
            dateOfRecord = "";
            readComplete = false;
            hostName = hn;
            channel = ch;
            ffcdate = new ValnorixDate();
            interval = 0;
            rec_count = count;
            load = 0;
            capacity = 0;
            initialCap = 0;
            gRec = new GraphRecInfo(count);
        }
			    
        public double Load
        {
            get
            {
                return load;
            }
        }
        public string LoadToStr(string s="")
        {
            return string.Format("{0:0.0}{1}", load, s);
        }
        /// <summary>
        /// Goes through the formatted string so the load is first rounded to one decimal and then
        /// scaled to tenths, e.g. 12.34 becomes "12.3" and then 123; both steps use the current
        /// culture, so they agree.
        /// </summary>
        public int LoadToInt()
        {
            return (int)(double.Parse(LoadToStr("")) * 10);
        }

        public double Time
        {
            get
            {
                // interval times rec_count over 60, rounded to one decimal: interval 10 and
                // rec_count 90 give 900 / 60 = 15.0.
                return System.Math.Round((double)interval * rec_count / 60.0,1);
            }
        }
        public string TimeToStr(string s="")
        {
            return string.Format("{0:0.0}{1}", Time, s);
        }
        public int TimeToInt()
        {
            return (int)(double.Parse(TimeToStr("")) * 10);
        }

        public double Capacity
        {
            get
            {
                return capacity / 10.0;
            }
        }
        public string CapacityToStr(string s="" )
        {
            return string.Format("{0:0.0}{1}", Capacity,s);
        }
        /// <summary>
        /// For a stored capacity of 1234 this gives "123.4" and then 1234 again.
        /// </summary>
        public int CapacityToInt()
        {
            return (int)(double.Parse(CapacityToStr("")) * 10);
        }


        /// <summary>
        /// Lines must stay in this order, because ReadCsvFileR2 reads the header records by
        /// position and ignores their names. Serial needs at least four entries, ffcdate must be
        /// set, and gRec must hold at least rec_count samples.
        /// </summary>
        public void WriteCsvFile(string filePath)
        {
            // Written as Shift-JIS, the encoding ReadCsvFile reads.
            using (StreamWriter file = new StreamWriter(filePath, false, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                file.WriteLine("R2");
                file.WriteLine("Adapter, " + hostName);
                file.WriteLine(string.Format("Channel, {0}", channel));
                file.WriteLine(string.Format("Pid, {0}",  Pid));
                file.WriteLine("ModelString, " + ModelName);
                file.WriteLine(string.Format("Serial[], {0}, {1}, {2}, {3}", Serial[0], Serial[1], Serial[2], Serial[3]));
                file.WriteLine("SerialString, " + SerialString);
                file.WriteLine(string.Format("FFCdate, {0}", ffcdate.date));
                file.WriteLine(string.Format("InitialCap, {0}", initialCap));
                file.WriteLine(string.Format("Version, {0}, {1}", VersionH,VersionL));
                // The load is written with a decimal point whatever the culture, so a decimal comma
                // does not split it into two fields.
                file.WriteLine("Load, " + load.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                file.WriteLine(string.Format("Capacity, {0}", capacity));
                file.WriteLine(string.Format("DataCount, {0}", rec_count));
                file.WriteLine(string.Format("Interval, {0}", interval));
                // Column header line, which ReadCsvFileR2 skips with ReadLine before reading
                // samples.
                file.Write("voltage(mV)");
                file.Write(",current(mA)");
                file.WriteLine("");
                for (int i = 0; i < rec_count; ++i)
                {
                    double volt = gRec.vol[i];
                    double curr = gRec.cur[i];
                    file.WriteLine(string.Format("{0}, {1}",volt,curr));
                }
            }
        }

        /// <summary>
        /// Reads the header records in the order WriteCsvFile writes them. Serial and the version
        /// bytes are only assigned when their record has enough fields, so shorter records keep the
        /// previous values.
        /// </summary>
        private void ReadCsvFileR2(TextFieldParser csvParser)
        {
            string[] fields = csvParser.ReadFields();
            hostName = fields[1];
            fields = csvParser.ReadFields();
            channel = int.Parse(fields[1]);
            fields = csvParser.ReadFields();
            Pid = UInt16.Parse(fields[1]);
            fields = csvParser.ReadFields();
            ModelName = fields[1];
            fields = csvParser.ReadFields();
            if (fields.Length >= 5)
            {
                Serial[0] = byte.Parse(fields[1]);
                Serial[1] = byte.Parse(fields[2]);
                Serial[2] = byte.Parse(fields[3]);
                Serial[3] = byte.Parse(fields[4]);
            }
            fields = csvParser.ReadFields();
            SerialString = fields[1];
            fields = csvParser.ReadFields();
            if (ffcdate == null) ffcdate = new ValnorixDate();
            ffcdate.date = UInt16.Parse(fields[1]);
            fields = csvParser.ReadFields();
            initialCap = Int32.Parse(fields[1]);
            fields = csvParser.ReadFields();
            if (fields.Length >= 3)
            {
                VersionH = byte.Parse(fields[1]);
                VersionL = byte.Parse(fields[2]);
            }
            fields = csvParser.ReadFields();
            load = Double.Parse(fields[1], System.Globalization.CultureInfo.InvariantCulture);
            fields = csvParser.ReadFields();
            capacity = Int32.Parse(fields[1]);
            fields = csvParser.ReadFields();
            rec_count = UInt16.Parse(fields[1]);
            fields = csvParser.ReadFields();
            interval = byte.Parse(fields[1]);
            // With no samples, gRec is not replaced and keeps whatever it held before.
            if (rec_count == 0)
                return;
            gRec = new GraphRecInfo(rec_count);
            csvParser.ReadLine();
            int ct = 0;
            // Sample rows are read until the end of the data, one per slot, with ana set to 0
            // because this layout has no such column.
            while (!csvParser.EndOfData)
            {
                fields = csvParser.ReadFields();
                int volt = int.Parse(fields[0], System.Globalization.CultureInfo.InvariantCulture);
                int curt = int.Parse(fields[1], System.Globalization.CultureInfo.InvariantCulture);
                gRec.vol[ct] = volt;
                gRec.cur[ct] = curt;
                gRec.ana[ct] = 0;
                ct += 1;
            }
        }

        /// <summary>
        /// Each value in this layout carries trailing characters that are cut off before parsing:
        /// one from the load, three from the time and two from the capacity.
        /// </summary>
        private void ReadCsvFileDef(TextFieldParser csvParser)
        {
            string[] fields = csvParser.ReadFields();
            SerialString = fields[1];
            fields = csvParser.ReadFields();
            // Parsed with the current culture, unlike the sample values below.
            load = double.Parse(fields[1].Substring(0, fields[1].Length - 1));
            fields = csvParser.ReadFields();
            double tm = double.Parse(fields[1].Substring(0, fields[1].Length - 3));
            fields = csvParser.ReadFields();
            double cap = double.Parse(fields[1].Substring(0, fields[1].Length - 2));
            // Capacity is kept in tenths: a value of 12.3 is stored as 123.
            capacity = (int)(cap * 10);
            fields = csvParser.ReadFields();
            ffcdate = new ValnorixDate(fields[1]);
            fields = csvParser.ReadFields();
            rec_count = UInt16.Parse(fields[1]);
            if (rec_count == 0)
                return;
            // The interval is derived from the total time and the sample count, rounded to the
            // nearest whole number by adding 0.5 and truncating: time 15.0 and 90 samples give 15
            // / 90 * 60 = 10, plus 0.5 is 10.5, stored as 10.
            double iv = tm / rec_count * 60 + 0.5;
            interval = (byte)iv;
            gRec = new GraphRecInfo(rec_count);
            csvParser.ReadLine();
            int ct = 0;
            while (!csvParser.EndOfData)
            {
                fields = csvParser.ReadFields();
                // Column 0 is not used; columns 1 and 2 are read as floats.
                double volt = float.Parse(fields[1], System.Globalization.CultureInfo.InvariantCulture);
                double curt = float.Parse(fields[2], System.Globalization.CultureInfo.InvariantCulture);
                // Scaled by 1000 and truncated toward zero, e.g. 0.5 becomes 500.
                gRec.vol[ct] = (int)(volt * 1000);
                gRec.cur[ct] = (int)(curt * 1000);
                gRec.ana[ct] = 0;
                ct += 1;
            }
        }
        /// <summary>
        /// Lines starting with "#" are skipped, and fields are split on commas with no quote
        /// handling. Returns true only when the first record names a known layout and parsing
        /// throws nothing. Any exception, such as a missing file, a short record or a bad number,
        /// is logged and gives false, but fields assigned before the failure stay changed.
        /// </summary>
        public bool ReadCsvFile(string filePath)
        {
            bool ret = false;
            try
            {
                using (TextFieldParser csvParser = new TextFieldParser(filePath, System.Text.Encoding.GetEncoding("shift_jis")))
                {
                    csvParser.CommentTokens = new string[] { "#" };
                    csvParser.SetDelimiters(new string[] { "," });
                    csvParser.HasFieldsEnclosedInQuotes = false;

                    string[] fields = csvParser.ReadFields();
                    // In this layout the model name sits on the first record itself, next to the
                    // layout marker.
                    if (fields[0] == "Model")
                    {
                        ModelName = fields[1];
                        ReadCsvFileDef(csvParser);
                        ret = true;
                    }
                    else if (fields[0] == "R2")
                    {
                        ReadCsvFileR2(csvParser);
                        ret = true;
                    }
                }
            }
            catch (Exception e)
            {
                TraceLog.Error("GraphInfo.ReadCsvFile", e);
            }
            return ret;
        }

        /// <summary>
        /// Returns 0 when the graphs match and 1 otherwise; it gives no ordering. Load, capacity,
        /// hostName, channel and ModelName are not compared. Both objects need ffcdate set, and
        /// recmax must not exceed either sample buffer.
        /// </summary>
        public int Compare(GraphInfo gi, int recmax)
        {
            if (gi == null)
                return 1;
            if (gi.rec_count != rec_count)
                return 1;
            if (gi.interval != interval)
                return 1;
            if (gi.Serial[0] != Serial[0])
                return 1;
            if (gi.Serial[1] != Serial[1])
                return 1;
            if (gi.Serial[2] != Serial[2])
                return 1;
            if (gi.Serial[3] != Serial[3])
                return 1;
            if (gi.SerialString != SerialString)
                return 1;
            if (gi.ffcdate.date != ffcdate.date)
                return 1;
            if (gi.Pid != Pid)
                return 1;
            if (gi.VersionH != VersionH)
                return 1;
            if (gi.VersionL != VersionL)
                return 1;
            if (gi.initialCap != initialCap)
                return 1;
            // Only the first recmax samples are compared, and ana is included.
            for (int i = 0; i < recmax; ++i)
            {
                if (gi.gRec.ana[i] != gRec.ana[i])
                    return 1;
                if (gi.gRec.cur[i] != gRec.cur[i])
                    return 1;
                if (gi.gRec.vol[i] != gRec.vol[i])
                    return 1;
            }
            return 0;
        }
    }

}
