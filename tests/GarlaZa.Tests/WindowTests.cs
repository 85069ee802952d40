/*
 * Drives the message, tip, notification, list-view and grid helpers inside real, shown Windows
 * Forms windows, and asserts on the controls, colours, positions and results they produce. Most
 * tests place the control under test in a host form from ShowHost and close that host in a finally
 * block, so a failed assertion does not leave a window open. The dialog tests set up their handler
 * before the call that opens the dialog, because that call returns only once a button has closed
 * it.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 12 (messages and tips) and job 13 (list views and grid rows), in real windows.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Builds a 600x500 form and fills it with the optional content. It shows the form and
        /// pumps pending messages once, so the controls are created and laid out before a test
        /// reads them. The caller owns the returned form and must close it.
        /// </summary>
        private static Form ShowHost(Control content = null)
        {
            var host = new Form { Size = new Size(600, 500) };
            if (content != null)
            {
                content.Dock = DockStyle.Fill;
                host.Controls.Add(content);
            }
            host.Show();
            Application.DoEvents();
            return host;
        }

        [Fact]
        public void MessageBoxReturnsThePressedButton()
        {
            string[] captions = null;
            Ui.WhenShown<MessageBoxForm>(box =>
            {
                // Captions are sorted here and at the final comparison, so the test does not
                // depend on the order the buttons were added in.
                captions = box.Controls.OfType<Button>().Select(b => b.Text).OrderBy(t => t).ToArray();
                Assert.Equal("删除?", box.Text);
                Assert.NotNull(Ui.Find<PictureBox>(box).Image);
                using (var shot = new Bitmap(box.Width, box.Height))
                {
                    box.DrawToBitmap(shot, new Rectangle(Point.Empty, box.Size));
                    // Scans the top 20 pixel rows of the rendered dialog for at least one pixel
                    // below half brightness. Index i maps to x = i % Width and y = i / Width. For
                    // example, with a width of 300, i = 650 checks pixel (50, 2).
                    Assert.Contains(Enumerable.Range(0, box.Width * 20), i => shot.GetPixel(i % box.Width, i / box.Width).GetBrightness() < 0.5f);
                }
                Ui.Click(box, "否");
            });
            // Pressing the button captioned 否 must come back as DialogResult.No. The second
            // argument is the dialog title that was asserted above.
            Assert.Equal(DialogResult.No, MessageBoxTips.Show("确定删除?", "删除?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));
            Assert.Equal(new[] { "取消", "否", "是" }.OrderBy(t => t), captions);

            // With the one-argument overload, the accept button must produce DialogResult.OK.
            Ui.WhenShown<MessageBoxForm>(box => box.AcceptButton.PerformClick());
            Assert.Equal(DialogResult.OK, MessageBoxTips.Show("好"));
        }

        [Fact]
        public void TipsCloseThemselvesAndProcessingCoversTheOwnerWhileItRuns()
        {
            var host = ShowHost();
            try
            {
                MessageBoxTips.ShowTips("保存成功", host);
                var tips = Application.OpenForms.OfType<DisplayTipsForm>().Single();
                Assert.True(tips.Visible);
                // The tip must close and dispose itself within 4000 ms without any click.
                Assert.True(Ui.WaitFor(() => tips.IsDisposed, 4000));

                bool coveredWhileRunning = false;
                bool ran = false;
                // The check runs inside the action after a 300 ms sleep, so it sees the loading
                // overlay while the work is still in progress. The wait that follows also requires
                // that overlay to be gone once the work ends.
                MessageBoxTips.Processing(() =>
                {
                    Thread.Sleep(300);
                    coveredWhileRunning = Application.OpenForms.OfType<LoadingForm>().Any(f => f.Visible);
                    ran = true;
                });
                Assert.True(Ui.WaitFor(() => ran && !Application.OpenForms.OfType<LoadingForm>().Any()));
                Assert.True(coveredWhileRunning);

                // A later overlay cannot be closed by hand before its work is done either.
                coveredWhileRunning = ran = false;
                // Tries to close the overlay as soon as it appears. The action checks 800 ms later
                // that it is still visible.
                Ui.WhenShown<LoadingForm>(overlay => overlay.Close());
                MessageBoxTips.Processing(() =>
                {
                    Thread.Sleep(800);
                    coveredWhileRunning = Application.OpenForms.OfType<LoadingForm>().Any(f => f.Visible);
                    ran = true;
                });
                Assert.True(Ui.WaitFor(() => ran && !Application.OpenForms.OfType<LoadingForm>().Any()));
                Assert.True(coveredWhileRunning);

                MessageBoxTips.ShowPictrues(new List<Image> { new Bitmap(4, 4), new Bitmap(8, 8) }, 5);
                // The 8x8 size matches only the second bitmap in the list, not the 4x4 first one.
                Assert.Equal(new Size(8, 8), Ui.Find<PictureBox>(MessageBoxTips.BorwsePictrue).Image.Size);
                MessageBoxTips.BorwsePictrue.Close();
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void NotificationSlidesInAndOutOnItsButton()
        {
            var note = new NotificationForm("新工单");
            note.Show();
            // The note must settle flush with the bottom and right edges of the working area and
            // be fully opaque. For example, with a working height of 1040 and a note height of
            // 200, Top must reach 840.
            int endTop = Screen.PrimaryScreen.WorkingArea.Height - note.Height;
            Assert.True(Ui.WaitFor(() => note.Top == endTop && note.Opacity == 1d, 5000));
            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Width - note.Width, note.Left);
            Ui.Click(note, "我知道了");
            Assert.True(Ui.WaitFor(() => note.IsDisposed, 5000));
        }

        [Fact]
        public void GroupHeaderFoldsAndUnfoldsItsRows()
        {
            var listBox = new DSkinListBox();
            var host = ShowHost(listBox);
            try
            {
                var group = new ListBoxGroup(listBox);
                // The header text carries the two numbers as "(2/5)". This builds rows 0 Line1
                // header, 1 total, 2 ok, 3 Line2 header and 4 ng. SetSubItems then changes the
                // value of the row keyed "ok" to 7.
                group.AddChatGroup("Line1", "open", 2, 5);
                group.AddSubItems("total", 3, "总数", 0);
                group.AddSubItems("ok", 2, "合格", 1);
                group.AddChatGroup("Line2", "open", 1, 5);
                group.AddSubItems("ng", 1, "不合格", 2);
                group.SetSubItems("ok", 7);

                var header = Ui.Find<Label>(listBox, l => l.Text.Contains("Line1(2/5)"));
                Assert.Equal("7", Ui.Find<Label>(listBox.Items[2].Host, l => l.Text == "7").Text);
                // A MouseUp on the header hides only that group's rows 1 and 2, while row 4 under
                // Line2 stays visible. The Line2 header moves up to sit directly below the Line1
                // header. A second MouseUp shows the rows again.
                Ui.Mouse(header, "MouseUp");
                Assert.False(listBox.Items[1].Visible);
                Assert.False(listBox.Items[2].Visible);
                Assert.True(listBox.Items[4].Visible);
                Assert.Equal(listBox.Items[0].Location.Y + listBox.Items[0].Height, listBox.Items[3].Location.Y);
                Ui.Mouse(header, "MouseUp");
                Assert.True(listBox.Items[2].Visible);
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void LogsKeepTheNewestThousandRowsAndShowThem()
        {
            var listBox = new DSkinListBox();
            var host = ShowHost(listBox);
            var errors = new List<Exception>();
            // Errors thrown while painting on the UI thread reach ThreadException rather than this
            // test, so they are collected here and asserted empty.
            ThreadExceptionEventHandler seen = (sender, e) => errors.Add(e.Exception);
            Application.ThreadException += seen;
            try
            {
                var logs = new ListBoxLogs(listBox);
                // Adds 1001 rows, i = 0 to 1000. The level is i % 4, except the last row, which
                // gets 4. The oldest row, 10:00:0, must be dropped, leaving tags 10:00:1 at index
                // 0 through 10:00:1000 at index 999.
                for (int i = 0; i <= 1000; i++)
                    logs.AddSubItems("10:00:" + i, "开始生产 WO-2024-01 第" + i + "条", i == 1000 ? 4 : i % 4);
                host.Refresh();
                Application.DoEvents();
                Assert.Empty(errors);
                Assert.Equal(1000, listBox.Items.Count);
                Assert.Equal("10:00:1", listBox.Items[0].Tag);
                var box = (DuiTextBox)listBox.Items[999].Controls[1];
                Assert.Equal(Color.FromArgb(253, 92, 63), box.ForeColor);
                // The newest row's height is its text box height plus 25, and level 4 text is
                // drawn in (253, 92, 63).
                Assert.Equal(25 + box.Height, listBox.Items[999].Height);
                // A Value of 1 means scrolled fully to the end. The next assertion checks that the
                // newest row's bottom pixel lies inside the visible client area.
                Assert.Equal(1d, listBox.Value, 2);
                var newest = listBox.Items[999].Host;
                Assert.True(newest.Visible && listBox.ClientRectangle.Contains(listBox.PointToClient(newest.PointToScreen(new Point(0, newest.Height - 1)))));
                foreach (var row in new[] { listBox.Items[0], listBox.Items[999] })
                {
                    var text = (TextBox)row.Controls[1].Host;
                    // Each row's text must fit on one line: the first and last characters report
                    // the same line.
                    Assert.Equal(text.GetLineFromCharIndex(0), text.GetLineFromCharIndex(text.TextLength - 1));
                }

                // Key 10:00:999 sits at index 998, because index = i - 1 once the first row is
                // dropped.
                logs.SetSubItems("10:00:999", "已改");
                Assert.Equal("已改", listBox.Items[998].Controls[1].Text);
                // Only the repaint after a new row goes back to the end; a later one, such as a
                // hover's, keeps where the user scrolled to.
                listBox.Invalidate();
                listBox.Value = 0;
                listBox.Invalidate();
                Assert.Equal(0d, listBox.Value);
            }
            finally
            {
                Application.ThreadException -= seen;
                host.Close();
            }
        }

        [Fact]
        public void ResultListColoursAFoundValueAndCopiesOnDoubleClick()
        {
            var listBox = new DSkinListBox();
            var host = ShowHost(listBox);
            try
            {
                var result = new ListBoxResult(listBox);
                result.AddSubItems(new[] { "C1", "C2" });
                // Two codes give three items, one more than the codes. The found code C2 turns
                // blue, C1 stays black, and double-clicking C1's row copies its text to the
                // clipboard.
                Assert.Equal(3, listBox.Items.Count);
                Assert.True(result.FindSubItems("C2"));
                Assert.False(result.FindSubItems("C9"));
                Assert.Equal(Color.FromArgb(34, 132, 255), ((DuiTextBox)listBox.Items[2].Controls[0]).ForeColor);
                Assert.Equal(Color.Black, ((DuiTextBox)listBox.Items[1].Controls[0]).ForeColor);
                Ui.Mouse(listBox.Items[1].Host, "MouseDoubleClick", 2);
                Assert.Equal("C1", Clipboard.GetText());
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void GridRowsGoOnTopAndStopAtAThousand()
        {
            var grid = new DSkinGridList();
            grid.Columns.Add(new DSkinGridListColumn { Name = "码", Width = 200 });
            var host = ShowHost(grid);
            try
            {
                for (int i = 0; i <= 1000; i++)
                    grid.InvokeData(new[] { "R" + i }, i == 1000 ? (object)Color.Red : null);
                Assert.Equal(1000, grid.Rows.Count);
                Assert.Equal("R1000", grid.Rows[0].Cells[0].Text);
                Assert.Equal(Color.Red, grid.Rows[0].Cells[0].ForeColor);
                Assert.Equal("R1", grid.Rows[999].Cells[0].Text);
            }
            finally
            {
                host.Close();
            }
            string text = "箱码A1";
            // The four-character text maps to sixteen characters, four per character, and
            // GetStringByUnicode must turn them back into the same text.
            Assert.Equal("B17B017841003100", text.GetUnicodeByString());
            Assert.Equal(text, text.GetUnicodeByString().GetStringByUnicode());
        }

        [Fact]
        public void TabItemPaintsTheLookOfItsState()
        {
            var selectedImage = new Bitmap(30, 30);
            var tab = new CustomTabItem { SelectedImage = selectedImage, NormaledImage = new Bitmap(30, 30) };
            var host = ShowHost();
            host.Controls.Add(tab);
            try
            {
                // Refresh forces a repaint before the state-specific image and colours are read.
                tab.Selected = true;
                tab.Refresh();
                Assert.Same(selectedImage, tab.Image);
                Assert.Equal(tab.SelectedBackColor, tab.BackColor);
                Assert.Equal(tab.SelectedForeColor, tab.ForeColor);
                tab.Selected = false;
                tab.Refresh();
                Assert.Equal(tab.NormaledBackColor, tab.BackColor);
                Assert.Same(tab.NormaledImage, tab.Image);
            }
            finally
            {
                host.Close();
            }
        }
    }
}
