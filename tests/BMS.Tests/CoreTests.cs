using System;
using System.IO;
using Xunit;

namespace BMS.Tests
{
    public class CoreTests
    {
        public CoreTests()
        {
            TestEnv.Start();
        }

        [Fact]
        public void ConfigCreatesItsFilesInTheUserFolder()
        {
            string dir = Path.Combine(TestEnv.Home, "share", "BMS");
            Assert.True(File.Exists(Path.Combine(dir, "BmsSetting.xml")));
            Assert.True(File.Exists(Path.Combine(dir, "ModelSetting.xml")));
            Assert.True(Directory.Exists(Path.Combine(dir, "ChargerSetting")));
            Assert.Contains(BmsConfig.AdapterConfigs, m => m.ProductID == 16);
        }

        [Fact]
        public void DatabaseInsertsUpdatesListsAndDeletes()
        {
            var bd = new BatteryDetail { BatteryModel = "E-7", SerialNumber = "A12345", BatteryUserId = "U1", LotNumber = "L", NumberOfCycles = 3,
                FfcDate = DateTime.Now, Cr1Date = DateTime.Now, Cr2Date = DateTime.Now, Cr3Date = DateTime.Now, Dr1Date = DateTime.Now, Dr2Date = DateTime.Now,
                Dr3Date = DateTime.Now, HighLoadDate = DateTime.Now, LowTempDate = DateTime.Now, HighTempDate = DateTime.Now, OverDischargeDate = DateTime.Now,
                DateOfRecord = DateTime.Now, DischargeDataFileName = "g1.csv" };
            long id = BmsDatabase.InertBatteryDetailRecord(bd);
            Assert.True(id > 0);
            Assert.Equal(1, BmsDatabase.UpdateRecord("NumberOfCycles=7", "Id=" + id));
            var list = BmsDatabase.GetBatteryDetailRecords("Id=" + id);
            Assert.Single(list);
            Assert.Equal(7, list[0].NumberOfCycles);
            Assert.Equal(new[] { "g1.csv" }, BmsDatabase.DeleteRecord("Id=" + id));
            Assert.Empty(BmsDatabase.GetBatteryDetailRecords("Id=" + id));
        }
    }
}
