/*
 * Imports code files through `BarcodeStorage`'s file-dialog path, using the `Ui` helper to pick
 * the file and capture the message-box text, then hands the codes out and marks them used. Each
 * test first shows a host `Form` and closes it in `finally`. Each import waits until no
 * `LoadingForm` is open, and stored counts are polled with `Ui.WaitFor` rather than read once.
 * Batch and store names carry a random suffix, so a rerun never meets an earlier batch.
 */
using GarlaZa.Reference;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 7: the code-package store, imported through its file dialog.
    /// </summary>
    public class StorageTests
    {
        private static string CodeFile(string name, params string[] codes)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            // One header line comes first, then one line per code with its two content fields,
            // comma-separated to match the `','` passed to `ImportData`.
            File.WriteAllLines(path, new[] { "code,c1,c2" }.Concat(codes));
            return path;
        }

        private static bool Import(Func<bool> import, string path, List<string> messages)
        {
            // The file choice and the message handler are queued before `import` runs, so they are
            // ready when the dialog and the message box open. A null path makes the dialog come
            // back cancelled.
            Ui.PickFile(path);
            Ui.Answer(messages.Add);
            bool result = import();
            // Returning only once the loading form is gone keeps the next import from starting
            // while this one is still running.
            Assert.True(Ui.WaitFor(() => !Application.OpenForms.OfType<LoadingForm>().Any()));
            return result;
        }

        [Fact]
        public void ImportedCodesAreHandedOutAndMarkedUsed()
        {
            var host = new Form();
            host.Show();
            var messages = new List<string>();
            string batch = "BOX" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string path = CodeFile(batch + "_1.txt", "http://t.cn/?12345x0001,A,B", "http://t.cn/?12345x0002,C,D", "http://t.cn/?12345x0003,E,F");
            try
            {
                Assert.True(Import(() => BarcodeStorage.ImportData(','), path, messages));
                Assert.True(Ui.WaitFor(() => BarcodeStorage.Exist(batch, out int count) && count == 3));
                // Importing the same file again is refused as already imported. The file with the
                // single code 12345a0009 is refused with the not-a-box-code message, and the
                // messages arrive in that order.
                Assert.False(Import(() => BarcodeStorage.ImportData(','), path, messages));
                Assert.False(Import(() => BarcodeStorage.ImportData(','), CodeFile(batch + "_2.txt", "12345a0009"), messages));
                Assert.Equal(new[] { "导入完成！", "导入失败,该批数据已经导入！", "导入失败,导入的码包不为箱码！" }, messages);

                // `OpenDataServices` returns 0 while codes remain and -10 once none are left.
                Assert.Equal(0, BarcodeStorage.OpenDataServices(batch));
                Assert.Equal(3, BarcodeStorage.TotalQuantity);
                // Taking the first code with `true` leaves 2 in `Exist`. Reading the second with
                // `GetCodeData(false)` does not lower that count, and its fields are padded with
                // empty strings to five entries.
                var first = BarcodeStorage.GetCodeInfo(true);
                Assert.Equal("http://t.cn/?12345x0001", first.DataCode);
                Assert.Equal("A", first.Content1);
                Assert.Equal(new[] { "http://t.cn/?12345x0002", "C", "D", "", "" }, BarcodeStorage.GetCodeData(false));
                BarcodeStorage.Exist(batch, out int left);
                Assert.Equal(2, left);
                // Marking the second code used succeeds, and an unknown code returns false.
                // `PrintQuantity` then reads 1.
                Assert.True(BarcodeStorage.SetCodeState("http://t.cn/?12345x0002"));
                Assert.False(BarcodeStorage.SetCodeState("unknown"));
                Assert.Equal(0, BarcodeStorage.OpenDataServices(batch));
                Assert.Equal(1, BarcodeStorage.PrintQuantity);
                // Taking the third code empties the store, so the next take is null and
                // `OpenDataServices` returns -10.
                BarcodeStorage.GetCodeInfo(true);
                Assert.Null(BarcodeStorage.GetCodeInfo(true));
                Assert.Equal(-10, BarcodeStorage.OpenDataServices(batch));

                Assert.True(BarcodeStorage.DeleteData(batch));
                Assert.False(BarcodeStorage.Exist(batch, out _));
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void NamedStoreRefusesACancelledChoiceAndTheSameBatchTwice()
        {
            var host = new Form();
            host.Show();
            var messages = new List<string>();
            string store = "Named" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string path = CodeFile(store + ".txt", "ABCDEx0001", "ABCDEx0002");
            try
            {
                // A null path cancels the file choice, so the import fails with the cancel
                // message.
                Assert.False(Import(() => BarcodeStorage.ImportData(store, ','), null, messages));
                Assert.True(Import(() => BarcodeStorage.ImportData(store, ','), path, messages));
                Assert.True(Ui.WaitFor(() => BarcodeStorage.Exist(store, out int count) && count == 2));
                // A second import of the same file into the named store is refused as already
                // imported.
                Assert.False(Import(() => BarcodeStorage.ImportData(store, ','), path, messages));
                Assert.Equal(new[] { "取消选择码包文件,导入失败！", "导入完成！", "导入失败,该批数据已经导入！" }, messages);
                BarcodeStorage.DeleteData(store);
            }
            finally
            {
                host.Close();
            }
        }
    }
}
