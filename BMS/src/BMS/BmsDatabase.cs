/*
 * Keeps battery detail records in a single-table SQLite file under the user's application-data
 * folder, and manages the discharge data files stored next to it in a DischargeData folder.
 * Initialize must run first: it sets the static path fields that every other method reads through
 * connectString, creates both folders and creates the table when the file is absent. Each public
 * method opens its own connection, runs one or a few statements and closes it, so the only state
 * shared between calls is the path fields. Reads turn each row into a BatteryDetail through
 * readBatteryDetail. Deletion takes two steps: DeleteRecord removes rows and returns their
 * discharge file names, and removeGraphData deletes those files from disk once no remaining row
 * names them. Filter and set arguments are SQL fragments appended directly to the statement text.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace BMS
{
    static class BmsDatabase
    {
        /// <summary>
        /// File name only; Initialize sets it to bms.db and combines it with databaseDirectory to
        /// form databaseFile.
        /// </summary>
        public static string databaseFileName;
        /// <summary>
        /// Per-product folder under the application-data folder; Initialize creates it when absent,
        /// and Clear leaves it in place.
        /// </summary>
        public static string databaseDirectory;

        /// <summary>
        /// Full path of the SQLite file that every connection string is built from, so it stays
        /// null until Initialize has run.
        /// </summary>
        public static string databaseFile;
        /// <summary>
        /// Folder holding the discharge data files; removeGraphData joins the names stored in
        /// DischargeDataFileName to this path, and Clear deletes it with everything inside.
        /// </summary>
        public static string discharageGraphDataDirectory;

        /// <summary>
        /// Rebuilt on each read, so a later change to databaseFile takes effect from the next
        /// connection opened.
        /// </summary>
        static string connectString
        {
            get { return "Data Source=" + databaseFile; }
        }

        /// <summary>
        /// Must run before any other member. ProductName becomes the folder name, so ProductName X
        /// gives a database at &lt;AppData&gt;\X\bms.db and discharge files under
        /// &lt;AppData&gt;\X\DischargeData.
        /// </summary>
        public static void Initialize(string ProductName)
        {
            // Any failure here, such as a folder that cannot be created or a SQLite error, is
            // logged and swallowed, so the caller is not told and the error appears only in the
            // log.
            try
            {
                databaseFileName = "bms.db";
                // ApplicationData is the per-user application data folder returned by the .NET
                // environment API, and databaseFile is formed inside the product folder.
                databaseDirectory = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName);
                databaseFile = Path.Combine(databaseDirectory, databaseFileName);
                // DischargeData sits inside the same product folder as the database file.
                discharageGraphDataDirectory = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName, "DischargeData");

                if (!Directory.Exists(databaseDirectory))
                {
                    Directory.CreateDirectory(databaseDirectory);
                }

                if (!Directory.Exists(discharageGraphDataDirectory))
                {
                    Directory.CreateDirectory(discharageGraphDataDirectory);
                }

                // データベース無ければ作る
                CreateDataBase();
            }
            catch (Exception ex)
            {
                TraceLog.Error("BmsDatabase", ex);
            }
        }

        /// <summary>
        /// 存在しない場合にデータベースを作る
        /// </summary>
        private static void CreateDataBase()
        {
            // ファイルが既に存在する場合は処理を飛ばす
            if (File.Exists(databaseFile))
            {
                // Only the file's presence is checked: an existing file that lacks the
                // BatteryDetail table is left as it is, and later queries against the table then
                // throw.
                return;
            }

            // Every column is NOT NULL, which is why InsertBatteryDetailRecord replaces null
            // strings with empty ones and readBatteryDetail converts each column without a null
            // check. Date columns hold text in the yyyy-MM-dd HH:mm:ss form produced by
            // convertDateTimeString.
            string createTable = @"CREATE TABLE BatteryDetail
                      (
                         Id                      integer primary key AUTOINCREMENT,
                         BatteryModel            varchar(100) not null,
                         SerialNumber            varchar(100) not null,
                         BatteryUserId           varchar(100) not null,
                         LotNumber               varchar(100) not null,
                         NumberOfCycles          integer not null,
                         LastDischargeCapacity   integer not null,
                         LastDischargeDuration   integer not null,
                         LastDischargeLoad       integer not null,
                         DaysSinceFirstFullCharge integer not null,
                         DaysSinceLastFullCharge integer not null,
                         NumberOfOverDischarge   integer not null,
                         NumberOfHighLoads       integer not null,
                         LengthOfInactivity      integer not null,
                         NominalCapacity         integer not null,
                         InitialCapacity         integer not null,
                         FfcDate                 datetime not null,
                         Cr1Date                 datetime not null,
                         Cr1Current              integer not null,
                         Cr1Duration             integer not null,
                         Cr1Temperature          integer not null,
                         Cr2Date                 datetime not null,
                         Cr2Current              integer not null,
                         Cr2Duration             integer not null,
                         Cr2Temperature          integer not null,
                         Cr3Date                 datetime not null,
                         Cr3Current              integer not null,
                         Cr3Duration             integer not null,
                         Cr3Temperature          integer not null,
                         Dr1Date                 datetime not null,
                         Dr1Load                 integer not null,
                         Dr1Duration             integer not null,
                         Dr1Temperature          integer not null,
                         Dr2Date                 datetime not null,
                         Dr2Load                 integer not null,
                         Dr2Duration             integer not null,
                         Dr2Temperature          integer not null,
                         Dr3Date                 datetime not null,
                         Dr3Load                 integer not null,
                         Dr3Duration             integer not null,
                         Dr3Temperature          integer not null,
                         HighLoadDate            datetime not null,
                         HighLoadLoad            integer not null,
                         HighLoadVoltage         integer not null,
                         HighLoadCurrent         integer not null,
                         HighLoadTemperature     integer not null,
                         LowTempTemperature      integer not null,
                         LowTempDate             datetime not null,
                         HighTempTemperature     integer not null,
                         HighTempDate            datetime not null,
                         OverDischargeCount      integer not null,
                         OverDischargeDate       datetime not null,
                         OverDischargeVoltage    integer not null,
                         DateOfRecord            datetime not null,
                         DischargeDataFileName   varchar(100) not null
                      )";
            // Opening the connection creates the empty database file, and the CREATE TABLE below
            // then adds the table to it.
            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    // テーブルを新規作成
                    cmd.CommandText = createTable;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// レコード数取得
        /// </summary>
        public static long batteryDetailRecordCount()
        {
            long ans = 0;
            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    // SQLite matches table names without regard to case, so batteryDetail reaches
                    // the BatteryDetail table created above.
                    cmd.CommandText = "SELECT COUNT(*) FROM batteryDetail";
                    // COUNT(*) comes back from SQLite as a 64-bit integer, which is what this cast
                    // to long expects; an empty table gives 0.
                    ans = (long)cmd.ExecuteScalar();
                }
            }

            return ans;
        }

        /// <summary>
        /// Vacuum
        /// </summary>
        public static void Vacuum()
        {
            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    // VACUUM rewrites the whole file to return the space left by deleted rows;
                    // SQLite refuses it inside an open transaction, and this fresh connection has
                    // none.
                    cmd.CommandText = "VACUUM";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the database file and the discharge data folder with all its files. With create
        /// true, both are made again and the table is recreated empty. With false, they stay absent
        /// until Initialize or Clear(true) runs again.
        /// </summary>
        public static void Clear(bool create)
        {
            // db fileと放電グラフデータディレクトリを削除してdb作り直す
            if (File.Exists(databaseFile))
            {
                File.Delete(databaseFile);
            }

            if (Directory.Exists(discharageGraphDataDirectory))
            {
                Directory.Delete(discharageGraphDataDirectory, true);
            }

            if (create)
            {
                Directory.CreateDirectory(discharageGraphDataDirectory);
                CreateDataBase();
            }
        }

        /// <summary>
        /// 日付の形式を変換する
        /// </summary>
        /// <param name="str">「yyyy/MM/dd HH:mm:ss」形式</param>
        /// <returns>「yyyy-MM-dd HH:mm:ss」形式</returns>
        private static string convertDateTimeString(string str)
        {
            // The caller's DateTime text is parsed back in the current culture and written in a
            // fixed form with whole seconds, so any fraction of a second is dropped. Because the
            // fixed form sorts as text in time order, ORDER BY DateOfRecord in
            // GetLatestBatteryDetailRecords puts the latest record first.
            return DateTime.Parse(str).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// レコードを挿入する 挿入したレコードのIDを返す
        /// 排他制御を考えていない(誰かが挿入したレコードのIDを返してしまう可能性もあり)
        /// </summary>
        /// <param name="batteryDetail">挿入するレコードを表すBatteryDetailオブジェクト</param>
        /// <returns>挿入したレコードのIDを返す</returns>
        public static long InsertBatteryDetailRecord(BatteryDetail batteryDetail)
        {
            // The column list and the VALUES list are matched by position, so a new column must go
            // at the same place in both lists and in CreateDataBase. The five text columns are
            // bound as parameters; integer and date values are written directly into the statement
            // text.
            string insertCmd = @"INSERT INTO BatteryDetail(BatteryModel, SerialNumber, BatteryUserId, LotNumber, NumberOfCycles, LastDischargeCapacity, LastDischargeDuration, LastDischargeLoad, DaysSinceFirstFullCharge, DaysSinceLastFullCharge,NumberOfOverDischarge, NumberOfHighLoads, LengthOfInactivity, NominalCapacity, InitialCapacity, FfcDate, Cr1Date, Cr1Current, Cr1Duration, Cr1Temperature, Cr2Date, Cr2Current, Cr2Duration, Cr2Temperature, Cr3Date, Cr3Current, Cr3Duration, Cr3Temperature, Dr1Date, Dr1Load, Dr1Duration, Dr1Temperature, Dr2Date, Dr2Load, Dr2Duration, Dr2Temperature, Dr3Date, Dr3Load, Dr3Duration, Dr3Temperature, HighLoadDate, HighLoadLoad, HighLoadVoltage, HighLoadCurrent, HighLoadTemperature, LowTempTemperature, LowTempDate, HighTempTemperature, HighTempDate,OverDischargeCount, OverDischargeDate, OverDischargeVoltage, DateOfRecord, DischargeDataFileName) VALUES(";
            insertCmd += "@BatteryModel, ";
            insertCmd += "@SerialNumber, ";
            insertCmd += "@BatteryUserId, ";
            insertCmd += "@LotNumber, ";
            insertCmd += batteryDetail.NumberOfCycles.ToString() + ", ";
            insertCmd += batteryDetail.LastDischargeCapacity.ToString() + ", ";
            insertCmd += batteryDetail.LastDischargeDuration.ToString() + ", ";
            insertCmd += batteryDetail.LastDischargeLoad.ToString() + ", ";
            insertCmd += batteryDetail.DaysSinceFirstFullCharge.ToString() + ", ";
            insertCmd += batteryDetail.DaysSinceLastFullCharge.ToString() + ", ";
            insertCmd += batteryDetail.NumberOfOverDischarge.ToString() + ", ";
            insertCmd += batteryDetail.NumberOfHighLoads.ToString() + ", ";
            insertCmd += batteryDetail.LengthOfInactivity.ToString() + ", ";
            insertCmd += batteryDetail.NominalCapacity.ToString() + ", ";
            insertCmd += batteryDetail.InitialCapacity.ToString() + ", ";
            // Each date is quoted as a text literal in the fixed yyyy-MM-dd HH:mm:ss form,
            // matching what readBatteryDetail parses back.
            insertCmd += "'" + convertDateTimeString(batteryDetail.FfcDate.ToString()) + "', ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.Cr1Date.ToString()) + "', ";
            insertCmd += batteryDetail.Cr1Current.ToString() + ", ";
            insertCmd += batteryDetail.Cr1Duration.ToString() + ", ";
            insertCmd += batteryDetail.Cr1Temperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.Cr2Date.ToString()) + "', ";
            insertCmd += batteryDetail.Cr2Current.ToString() + ", ";
            insertCmd += batteryDetail.Cr2Duration.ToString() + ", ";
            insertCmd += batteryDetail.Cr2Temperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.Cr3Date.ToString()) + "', ";
            insertCmd += batteryDetail.Cr3Current.ToString() + ", ";
            insertCmd += batteryDetail.Cr3Duration.ToString() + ", ";
            insertCmd += batteryDetail.Cr3Temperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.Dr1Date.ToString()) + "', ";
            insertCmd += batteryDetail.Dr1Load.ToString() + ", ";
            insertCmd += batteryDetail.Dr1Duration.ToString() + ", ";
            insertCmd += batteryDetail.Dr1Temperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.Dr2Date.ToString()) + "', ";
            insertCmd += batteryDetail.Dr2Load.ToString() + ", ";
            insertCmd += batteryDetail.Dr2Duration.ToString() + ", ";
            insertCmd += batteryDetail.Dr2Temperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.Dr3Date.ToString()) + "', ";
            insertCmd += batteryDetail.Dr3Load.ToString() + ", ";
            insertCmd += batteryDetail.Dr3Duration.ToString() + ", ";
            insertCmd += batteryDetail.Dr3Temperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.HighLoadDate.ToString()) + "', ";
            insertCmd += batteryDetail.HighLoadLoad.ToString() + ", ";
            insertCmd += batteryDetail.HighLoadVoltage.ToString() + ", ";
            insertCmd += batteryDetail.HighLoadCurrent.ToString() + ", ";
            insertCmd += batteryDetail.HighLoadTemperature.ToString() + ", ";
            insertCmd += batteryDetail.LowTempTemperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.LowTempDate.ToString()) + "', ";
            insertCmd += batteryDetail.HighTempTemperature.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.HighTempDate.ToString()) + "', ";
            insertCmd += batteryDetail.OverDischargeCount.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.OverDischargeDate.ToString()) + "', ";
            insertCmd += batteryDetail.OverDischargeVoltage.ToString() + ", ";
            insertCmd += "'" + convertDateTimeString(batteryDetail.DateOfRecord.ToString()) + "', ";
            insertCmd += "@DischargeDataFileName";
            insertCmd += ")";

            long kRet = 0;

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    cmd.CommandText = insertCmd;
                    // Null strings become empty strings so that the NOT NULL text columns accept
                    // the row; such values read back as empty strings, not null.
                    cmd.Parameters.AddWithValue("@BatteryModel", batteryDetail.BatteryModel ?? "");
                    cmd.Parameters.AddWithValue("@SerialNumber", batteryDetail.SerialNumber ?? "");
                    cmd.Parameters.AddWithValue("@BatteryUserId", batteryDetail.BatteryUserId ?? "");
                    cmd.Parameters.AddWithValue("@LotNumber", batteryDetail.LotNumber ?? "");
                    cmd.Parameters.AddWithValue("@DischargeDataFileName", batteryDetail.DischargeDataFileName ?? "");

                    // kRet stays 0 when no row was inserted; AUTOINCREMENT ids start at 1, so 0
                    // never names a real row.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        //  挿入したレコードのIDを取得する。 排他制御を考えていないので、誰かが
                        // 挿入したレコードのIDを返してしまう可能性もある
                        kRet = cny.LastInsertRowId;
                    }
                }
            }

            return (kRet);
        }

        /// <summary>
        /// レコードを更新する
        /// </summary>
        /// <param name="set">コロンを含まないSET句の条件などを指定する 例) a=10, b='str'など</param>
        /// <param name="filter">コロンを含まないWEHERE句の条件などを指定する 例) Id == 22 || Date=LoveDt など</param>
        /// <returns>更新した行数</returns>
        public static int UpdateRecord(string set, string filter)
        {
            int kRet = 0; // 戻り値

            // An empty or null filter returns 0 without running anything, so one call cannot
            // update every row. The set text is not checked; an empty set yields a statement that
            // SQLite rejects with an exception.
            if (string.IsNullOrEmpty(filter))
                return kRet;

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    // Example: set "NumberOfCycles=5, LotNumber='A1'" with filter "Id=22" gives
                    // UPDATE batterydetail SET NumberOfCycles=5, LotNumber='A1' WHERE Id=22. The
                    // result is the number of rows changed, which is 0 when nothing matches.
                    cmd.CommandText = "UPDATE batterydetail SET " + set + " WHERE " + filter;
                    kRet = cmd.ExecuteNonQuery();
                }
            }

            return kRet;
        }

        /// <summary>
        /// レコードを削除する filterを指定しないで、全削除することはできない
        /// </summary>
        /// <param name="filter">コロンを含まないWEHERE句の条件を指定する 例) Id == 22 || Date=LoveDt など</param>
        /// <returns>削除したレコードの放電データファイル名のリスト</returns>
        public static List<string> DeleteRecord(string filter)
        {
            // 戻り値
            List<string> kRet = new List<string>();

            // フィルタの指定がない場合はとりあえず返す
            if (string.IsNullOrEmpty(filter))
            {
                return kRet;
            }

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();

                using (var cmd = cny.CreateCommand())
                {
                    // Counts every matching row, including rows with an empty file name, so the
                    // DELETE runs whenever the filter matched at least one row, even if no name
                    // was collected.
                    int nDeleted = 0;
                    // The names are read before deleting because the DELETE removes the rows that
                    // hold them. A name shared by several matching rows is added once per row.
                    cmd.CommandText = "SELECT DischargeDataFileName FROM batterydetail WHERE " + filter;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // 削除対象の放電データファイル名をデータベースから取得する
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                if (reader.FieldCount == 1
                                    && !string.IsNullOrEmpty(reader[0].ToString()))
                                {
                                    kRet.Add(reader[0].ToString());
                                }
                                nDeleted++;
                            }
                        }
                    }
                    // 削除
                    if (nDeleted > 0)
                    {
                        // The reader's using block has already closed it, so the same command can
                        // be reused for the DELETE. Only rows are removed; their discharge files
                        // stay on disk until the returned names are passed to removeGraphData.
                        cmd.CommandText = "DELETE FROM batterydetail WHERE " + filter;
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            return kRet;
        }

        /// <summary>
        /// 放電時制御グラフ用データを削除する
        /// </summary>
        public static int removeGraphData(List<string> graphFileList, Action<int> progres = null)
        {
            if (graphFileList.Count < 1)
            {
                return 0;
            }

            // Filled in the first pass while the connection is open; the second pass works only on
            // files after the connection has closed.
            List<string> deletedFileList = new List<string>();

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    // 削除対象のデータファイルが使われているか調べる
                    foreach (string removeFile in graphFileList)
                    {
                        // Empty names are skipped and get no progress call.
                        if (string.IsNullOrEmpty(removeFile))
                        {
                            continue;
                        }
                        // 対象ファイル名を参照するレコードが無ければ削除対象リストに入れる
                        cmd.CommandText = "SELECT Id FROM batterydetail WHERE DischargeDataFileName=@FileName";
                        // The same command is reused for every name, so the previous parameter is
                        // cleared and each query binds only the current name.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@FileName", removeFile);
                        using (var reader = cmd.ExecuteReader())
                        {
                            // Only whether any row exists matters; the Id values are never read.
                            // Example: names a, a, b, where a is unused and b is still used, give
                            // a list of a, a. The second a finds no file on disk and is skipped,
                            // yet the method returns 2.
                            if (!reader.HasRows)
                            {
                                deletedFileList.Add(removeFile);
                            }
                        }
                        // progres is called with 0 once for each checked non-empty name and again
                        // once for each unused name, so the example above makes five calls. Any
                        // exception thrown by the callback is ignored.
                        if (progres != null)
                        {
                            try
                            {
                                progres(0);
                            }
                            catch { }
                        }
                    }
                }
            }

            // DBで使われていないデータを削除する
            if (deletedFileList.Count > 0)
            {
                foreach (string delFile in deletedFileList)
                {
                    // 削除する
                    string removeFilePath = Path.Combine(BmsDatabase.discharageGraphDataDirectory, delFile);
                    if (File.Exists(removeFilePath))
                    {
                        File.Delete(removeFilePath);
                    }
                    if (progres != null)
                    {
                        try
                        {
                            progres(0);
                        }
                        catch { }
                    }
                }
            }

            return deletedFileList.Count;
        }

        /// <summary>
        /// reader にレコードを読み込ませておき、bd にレコードの内容をコードする
        /// </summary>
        private static void readBatteryDetail(SQLiteDataReader reader, BatteryDetail bd)
        {
            // 必須フィールドは NULL以外
            bd.Id = Convert.ToInt32(reader["Id"].ToString());
            bd.BatteryModel = reader["BatteryModel"].ToString();
            bd.SerialNumber = reader["SerialNumber"].ToString();
            bd.BatteryUserId = reader["BatteryUserId"].ToString();
            bd.LotNumber = reader["LotNumber"].ToString();
            bd.NumberOfCycles = Convert.ToInt32(reader["NumberOfCycles"].ToString());
            bd.LastDischargeCapacity = Convert.ToInt32(reader["LastDischargeCapacity"].ToString());
            bd.LastDischargeDuration = Convert.ToInt32(reader["LastDischargeDuration"].ToString());
            bd.LastDischargeLoad = Convert.ToInt32(reader["LastDischargeLoad"].ToString());
            bd.DaysSinceFirstFullCharge = Convert.ToInt32(reader["DaysSinceFirstFullCharge"].ToString());
            bd.DaysSinceLastFullCharge = Convert.ToInt32(reader["DaysSinceLastFullCharge"].ToString());
            bd.NumberOfOverDischarge = Convert.ToInt32(reader["NumberOfOverDischarge"].ToString());
            bd.NumberOfHighLoads = Convert.ToInt32(reader["NumberOfHighLoads"].ToString());
            bd.LengthOfInactivity = Convert.ToInt32(reader["LengthOfInactivity"].ToString());
            bd.NominalCapacity = Convert.ToInt32(reader["NominalCapacity"].ToString());
            bd.InitialCapacity = Convert.ToInt32(reader["InitialCapacity"].ToString());
            // Dates come back as the text written by convertDateTimeString, so the values carry
            // whole seconds and an unspecified DateTimeKind.
            bd.FfcDate = DateTime.Parse(reader["FfcDate"].ToString());
            bd.Cr1Date = DateTime.Parse( reader["Cr1Date"].ToString());
            bd.Cr1Current = Convert.ToInt32(reader["Cr1Current"].ToString());
            bd.Cr1Duration = Convert.ToInt32(reader["Cr1Duration"].ToString());
            bd.Cr1Temperature = Convert.ToInt32(reader["Cr1Temperature"].ToString());
            bd.Cr2Date = DateTime.Parse(reader["Cr2Date"].ToString());
            bd.Cr2Current = Convert.ToInt32(reader["Cr2Current"].ToString());
            bd.Cr2Duration = Convert.ToInt32(reader["Cr2Duration"].ToString());
            bd.Cr2Temperature = Convert.ToInt32(reader["Cr2Temperature"].ToString());
            bd.Cr3Date = DateTime.Parse(reader["Cr3Date"].ToString());
            bd.Cr3Current = Convert.ToInt32(reader["Cr3Current"].ToString());
            bd.Cr3Duration = Convert.ToInt32(reader["Cr3Duration"].ToString());
            bd.Cr3Temperature = Convert.ToInt32(reader["Cr3Temperature"].ToString());
            bd.Dr1Date = DateTime.Parse(reader["Dr1Date"].ToString());
            bd.Dr1Load = Convert.ToInt32(reader["Dr1Load"].ToString());
            bd.Dr1Duration = Convert.ToInt32(reader["Dr1Duration"].ToString());
            bd.Dr1Temperature = Convert.ToInt32(reader["Dr1Temperature"].ToString());
            bd.Dr2Date = DateTime.Parse(reader["Dr2Date"].ToString());
            bd.Dr2Load = Convert.ToInt32(reader["Dr2Load"].ToString());
            bd.Dr2Duration = Convert.ToInt32(reader["Dr2Duration"].ToString());
            bd.Dr2Temperature = Convert.ToInt32(reader["Dr2Temperature"].ToString());
            bd.Dr3Date = DateTime.Parse(reader["Dr3Date"].ToString());
            bd.Dr3Load = Convert.ToInt32(reader["Dr3Load"].ToString());
            bd.Dr3Duration = Convert.ToInt32(reader["Dr3Duration"].ToString());
            bd.Dr3Temperature = Convert.ToInt32(reader["Dr3Temperature"].ToString());
            bd.HighLoadDate = DateTime.Parse(reader["HighLoadDate"].ToString());
            bd.HighLoadLoad = Convert.ToInt32(reader["HighLoadLoad"].ToString());
            bd.HighLoadVoltage = Convert.ToInt32(reader["HighLoadVoltage"].ToString());
            bd.HighLoadCurrent = Convert.ToInt32(reader["HighLoadCurrent"].ToString());
            bd.HighLoadTemperature = Convert.ToInt32(reader["HighLoadTemperature"].ToString());
            bd.LowTempTemperature = Convert.ToInt32(reader["LowTempTemperature"].ToString());
            bd.LowTempDate = DateTime.Parse(reader["LowTempDate"].ToString());
            bd.HighTempTemperature = Convert.ToInt32(reader["HighTempTemperature"].ToString());
            bd.HighTempDate = DateTime.Parse(reader["HighTempDate"].ToString());
            bd.OverDischargeCount = Convert.ToInt32(reader["OverDischargeCount"].ToString());
            bd.OverDischargeDate = DateTime.Parse(reader["OverDischargeDate"].ToString());
            bd.OverDischargeVoltage = Convert.ToInt32(reader["OverDischargeVoltage"].ToString());
            bd.DateOfRecord = DateTime.Parse(reader["DateOfRecord"].ToString());
            bd.DischargeDataFileName = reader["DischargeDataFileName"].ToString();
        }

        /// <summary>
        /// データベースからすべてのレコードを読み込む
        /// </summary>
        /// <returns>BatteryDetailオブジェクトのリストを返す</returns>
        public static List<BatteryDetail> GetBatteryDetailRecords(string filter="")
        {
            List<BatteryDetail> kRet = new List<BatteryDetail>();

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (SQLiteCommand cmd = cny.CreateCommand())
                {
                    if (filter == "")
                        cmd.CommandText = "SELECT * FROM batterydetail";
                    else
                        cmd.CommandText = "SELECT * FROM batterydetail WHERE " + filter;

                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows == true)
                        {
                            while (reader.Read()) // １行ずつ読み込む
                            {
                                BatteryDetail bd = new BatteryDetail();
                                // A new BatteryDetail is created for each row, so the entries in
                                // the list share no object.
                                readBatteryDetail(reader, bd);
                                kRet.Add(bd); // List<BatteryDetail>
                            }
                        }
                    }
                }
            }

            return (kRet);
        }

        /// <summary>
        /// Returns at most one BatteryDetail for each distinct BatteryModel and SerialNumber pair,
        /// built from that pair's newest row by Id. With withLastDicharge, the pair's newest row
        /// with a positive LastDischargeCapacity is fetched as well and can supply last-discharge
        /// values. The filter applies only to these one or two rows, so a pair whose rows all fail
        /// it is left out. The list follows the order of the pair query, not DateOfRecord.
        /// </summary>
        public static List<BatteryDetail> GetLatestBatteryDetailRecords(string filter, bool withLastDicharge)
        {
            List<BatteryDetail> kRet = new List<BatteryDetail>();

            //グループ化できそうにないので諦めて型番、シリアルの組み合わせ毎にSQLをかけて
            //最新のMAXのビットを取得し、 それにさらにF21の条件を付ける
            //型番、シリアルの組み合わせを取得する

            List<string> models = new List<string>();
            // models[i] and serialNos[i] form one pair, so the two lists grow together and must
            // keep the same length.
            List<string> serialNos = new List<string>();
            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (SQLiteCommand cmd = cny.CreateCommand())
                {
                    cmd.CommandText = "SELECT DISTINCT BatteryModel, SerialNumber FROM BatteryDetail";
                    // This reader is closed when its block ends, which lets the loop below reuse
                    // cmd for the per-pair queries.
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                if (reader.FieldCount == 2)
                                {
                                    models.Add(reader[0].ToString());
                                    serialNos.Add(reader[1].ToString());
                                }
                            }
                        }
                    }

                    for (int modelIndex = 0; modelIndex < models.Count; modelIndex++)
                    {
                        string condition = "WHERE BatteryModel=@BatteryModel AND SerialNumber=@SerialNumber";
                        // Example for one pair with rows Id 3, 7 and 12: the inner MAX gives 12,
                        // so without the OR branch only row 12 comes back.
                        string latestQuery = "SELECT * FROM BatteryDetail WHERE Id=(SELECT MAX(Id) FROM BatteryDetail " + condition + ")";
                        if (withLastDicharge)
                        {
                            // If row 7 is the newest row with positive capacity, the OR adds it
                            // and two rows come back. If row 12 itself has positive capacity, both
                            // subqueries give 12 and one row is returned. If no row has positive
                            // capacity, the second subquery matches nothing.
                            latestQuery += "OR Id=(SELECT MAX(Id) FROM BatteryDetail " + condition + " AND LastDischargeCapacity>0)";
                        }
                        if (filter == "")
                        {
                            // Sorting on the DateOfRecord text, stored as yyyy-MM-dd HH:mm:ss,
                            // puts the latest record first. That row becomes the result, and any
                            // second row only supplies discharge values.
                            cmd.CommandText = "SELECT * FROM (" + latestQuery + ") ORDER BY DateOfRecord DESC";
                        }
                        else
                        {
                            // Column names in filter refer to the subquery's columns, which are
                            // all BatteryDetail columns because it selects *.
                            cmd.CommandText = "SELECT * FROM (" + latestQuery + ") WHERE " + filter + " ORDER BY DateOfRecord DESC";
                        }
                        // Cleared on each pass because the parameter names repeat; each pair binds
                        // its own model and serial number.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@BatteryModel", models[modelIndex]);
                        cmd.Parameters.AddWithValue("@SerialNumber", serialNos[modelIndex]);

                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                BatteryDetail lastDetail = null;
                                while (reader.Read())
                                {
                                    if (lastDetail == null)
                                    {
                                        lastDetail = new BatteryDetail();
                                        readBatteryDetail(reader, lastDetail);
                                    }
                                    else
                                    {
                                        // 最終の情報がない場合は上書きされる
                                        int lastCapacity = Convert.ToInt32(reader["LastDischargeCapacity"].ToString());
                                        int lastDuration = Convert.ToInt32(reader["LastDischargeDuration"].ToString());
                                        int lastLoad = Convert.ToInt32(reader["LastDischargeLoad"].ToString());
                                        // Only a negative capacity on the first row is replaced; a
                                        // zero is kept. Example: first row Id 12 with capacity -1
                                        // and second row Id 7 with capacity 1500, duration 3600
                                        // and load 20 give Id 12's values with those three taken
                                        // from row 7.
                                        if (lastDetail.LastDischargeCapacity < 0 && lastCapacity > 0)
                                        {
                                            lastDetail.LastDischargeCapacity = lastCapacity;
                                            lastDetail.LastDischargeDuration = lastDuration;
                                            lastDetail.LastDischargeLoad = lastLoad;
                                        }
                                    }
                                }
                                if (lastDetail != null)
                                {
                                    kRet.Add(lastDetail);
                                }
                            }
                        }
                    }
                }
            }

            return (kRet);
        }

        /// <summary>
        /// Returns each model name once, optionally narrowed by a WHERE filter over the whole
        /// table. Only the exact empty string means no filter, and the order is whatever SQLite
        /// returns.
        /// </summary>
        public static List<string> GetDistinctBatteryModel(string filter="")
        {
            List<string> kRet = new List<string>();

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    if (filter == "")
                        cmd.CommandText = "SELECT DISTINCT BatteryModel FROM BatteryDetail";
                    else
                        cmd.CommandText = "SELECT DISTINCT BatteryModel FROM BatteryDetail WHERE " + filter;

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                if (reader.FieldCount == 1)
                                {
                                    kRet.Add(reader[0].ToString());
                                }
                            }
                        }
                    }
                }
            }

            return kRet;
        }

        /// <summary>
        /// Serial numbers are made distinct on their own, so a serial used under two models appears
        /// once, and this list does not line up index by index with GetDistinctBatteryModel's.
        /// </summary>
        public static List<string> GetDistinctSerialNos(string filter = "")
        {
            List<string> kRet = new List<string>();

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    if (filter == "")
                        cmd.CommandText = "SELECT DISTINCT SerialNumber FROM BatteryDetail";
                    else
                        cmd.CommandText = "SELECT DISTINCT SerialNumber FROM BatteryDetail WHERE " + filter;

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                if (reader.FieldCount == 1)
                                {
                                    kRet.Add(reader[0].ToString());
                                }
                            }
                        }
                    }
                }
            }

            return kRet;
        }

        /// <summary>
        /// Uses the same pattern for BatteryUserId. Rows inserted with a null user id were stored
        /// as an empty string, so an empty entry can appear in the result.
        /// </summary>
        public static List<string> GetDistinctUserIds(string filter = "")
        {
            List<string> kRet = new List<string>();

            using (var cny = new SQLiteConnection(connectString))
            {
                cny.Open();
                using (var cmd = cny.CreateCommand())
                {
                    if (filter == "")
                        cmd.CommandText = "SELECT DISTINCT BatteryUserId FROM BatteryDetail";
                    else
                        cmd.CommandText = "SELECT DISTINCT BatteryUserId FROM BatteryDetail WHERE " + filter;

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                if (reader.FieldCount == 1)
                                {
                                    kRet.Add(reader[0].ToString());
                                }
                            }
                        }
                    }
                }
            }

            return kRet;
        }

    }
}
