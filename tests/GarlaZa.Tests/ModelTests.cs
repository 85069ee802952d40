/*
 * Checks the hardware and printer presets, OrderModel.ToString, the locked list types, and the
 * user file kept by UserHelper. The locked-list test also has a writer thread add and clear lists
 * while the main thread sorts them, so a sort that saw a half-changed list would show up as a null
 * entry. The user test reloads the file with GetUser after each change, so it checks what was
 * written, not what is cached.
 */
using GarlaZa.Reference;
using System;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 14 (data models and locked lists) and the user file that UserHelper keeps.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void PresetsAndModelsDescribeThemselves()
        {
            var presets = HardwarePara.GetPresetsList();
            Assert.Single(presets);
            Assert.Equal("Default", presets[0].ToString());
            // A PLC parameter prints its name, note, address, value and type separated by
            // semicolons.
            Assert.Equal("参数：剔除延迟时间;说明：单位:100ms;地址：V12;参数值：100;类型：双字", presets[0].HardwarePLCData[0].ToString());
            Assert.EndsWith("地址：E0;参数值：500", presets[0].HardwareSBCData[0].ToString());
            // Each GetPresets call builds new parameter lists, so changing one preset's lists
            // leaves others untouched.
            Assert.NotSame(HardwarePara.GetPresets("A").HardwarePLCData, HardwarePara.GetPresets("A").HardwarePLCData);
            Assert.Equal(PrinterDataType.Lv2Code, PrinterVariable.GetPreset().Type);
            Assert.Equal(16, PrinterVariable.GetPresets().Length);

            var order = new OrderModel { OrderSN = "SN1", PRODUCT_NAME = "一二三四五六七八九十甲乙丙丁", Lv1Lv2Relation = true, Lv1GradePackageNumbers = 10 };
            string text = order.ToString();
            // The 14-character product name is broken after its 12th character.
            Assert.Contains("产品名称：一二三四五六七八九十甲乙" + Environment.NewLine + "丙丁" + Environment.NewLine, text);
            Assert.Contains("包装比例：10[盒/箱]", text);
            // With only the first relation set, the text shows the 盒/箱 ratio and no 箱/垛 line.
            Assert.DoesNotContain("[箱/垛]", text);
        }

        [Fact]
        public void LockedListsKeepOrderAndFindByKey()
        {
            var barcodes = new BarcodeLockList();
            barcodes.Add(new BarcodeLockList.Param { DeviceId = 2, Barcode = "B" });
            barcodes.Add(new BarcodeLockList.Param { DeviceId = 1, Barcode = "A" });
            // SortBy orders by DeviceId, yet Get_Barcode(0) still gives "B", so SortBy returns a
            // sorted copy and leaves the list's order as it was.
            Assert.Equal(1, barcodes.SortBy()[0].DeviceId);
            Assert.Equal("B", barcodes.Get_Barcode(0));
            barcodes.Set_Barcode(0, "C");
            barcodes.RemoveAt(1);
            Assert.Equal("C", barcodes.Get_Param(0).Barcode);
            Assert.Equal(1, barcodes.Count());

            var images = new ImageLockList();
            images.Add(new ImageLockList.Param { Index = 1, Group = 1, Value = 5 });
            images.Add(new ImageLockList.Param { Index = 1, Group = 2, Value = 5 });
            images.Add(new ImageLockList.Param { Index = 2, Group = 1, Value = 5 });
            // Replaces the entry with the same Index and Group (the second one), so the entry at
            // position 1 now has Result 9.
            images.Set_Param(new ImageLockList.Param { Index = 1, Group = 2, Value = 5, Result = 9 });
            Assert.Equal(9, images.Get_Param(1).Result);
            // Get_Params gathers both entries with Index 1.
            Assert.Equal(2, images.Get_Params(1).Length);
            images.RemoveAt(new ImageLockList.Param { Index = 1, Group = 1, Value = 5 });
            Assert.Equal(2, images.Count());
            // Removing the Index 1 Group 1 entry shifts the Group 2 entry to position 0.
            Assert.Equal(2, images.Get_Param(0).Group);

            var flag = new IntLockPara { Value = 3 };
            Assert.Equal(3, flag.Value);

            // SortBy takes the lock too, so a list that another thread changes sorts whole.
            var values = new IntLockList();
            var devices = new BarcodeDataList();
            // Adds 200000 items and clears both lists every 50, while the loop below sorts until
            // this thread ends.
            var writer = new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 200000; i++)
                {
                    values.Add(new IntLockList.Param { Value = i });
                    devices.Add(new BarcodeDataList.Param { DeviceId = i });
                    if (i % 50 == 49) { values.Clear(); devices.Clear(); }
                }
            });
            writer.Start();
            while (writer.IsAlive)
            {
                Assert.DoesNotContain(null, values.SortBy());
                Assert.DoesNotContain(null, devices.SortBy());
            }
        }

        [Fact]
        public void UserFileIsWrittenAndReadBack()
        {
            UserHelper.GetUser();
            // reader is added only when CheckUserID returns true, which the test treats as the ID
            // being free.
            if (UserHelper.CheckUserID("reader")) UserHelper.AddUser("reader", "pw1", Authority.Operator);
            UserHelper.AlterUser("reader", "reader", "pw2", Authority.Admin);
            // Reloading after AlterUser shows that the new password and authority were written to
            // the file.
            UserHelper.GetUser();
            Assert.Equal(Authority.Admin, UserHelper.GetUserModel("reader").userAuthority);
            Assert.True(UserHelper.CheckUser("reader", "pw2"));
            Assert.False(UserHelper.CheckUser("reader", "pw1"));
            UserHelper.DeleteUser("reader");
            // After DeleteUser and a reload, the user is gone.
            UserHelper.GetUser();
            Assert.Null(UserHelper.GetUserModel("reader"));
        }
    }
}
