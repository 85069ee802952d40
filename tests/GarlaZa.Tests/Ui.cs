using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Drives real windows from a test: pumps messages, acts on a dialog once it shows, finds and
    /// clicks controls.
    /// </summary>
    static class Ui
    {
        public static bool WaitFor(Func<bool> done, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Once a visible form of type T is open and usable (no modal form above it, e.g. inside
        /// a modal loop), acts on it once.
        /// </summary>
        public static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Enabled && (match == null || match(f)));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with the button captioned button (its first button when
        /// null), handing its text to seen.
        /// </summary>
        public static void Answer(Action<string> seen = null, string button = null)
        {
            WhenShown<MessageBoxForm>(box =>
            {
                seen?.Invoke(Find<Label>(box).Text);
                if (button == null) box.AcceptButton.PerformClick();
                else Click(box, button);
            });
        }

        /// <summary>
        /// Picks path in the next open-file dialog, or cancels it when path is null.
        /// </summary>
        public static void PickFile(string path)
        {
            WhenShown<Form>(dialog =>
            {
                if (path == null) { Click(dialog, "Cancel"); return; }
                Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                Click(dialog, "Open");
            }, f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
        }

        public static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T found && (match == null || match(found))) return found;
                var inner = Find(child, match);
                if (inner != null) return inner;
            }
            return null;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Click(Form form, string text)
        {
            Find<Button>(form, b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Raises a mouse event on a control as a real click would.
        /// </summary>
        public static void Mouse(Control control, string name, int clicks = 1)
        {
            typeof(Control).GetMethod("On" + name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, 1, 1, 0) });
        }
    }
}
