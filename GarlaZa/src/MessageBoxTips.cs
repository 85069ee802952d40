/*
 * Static helpers for pop-up windows. They show one reused tips form, a picture browser that
 * replaces any earlier one, a modal message box built with a shared coefficient, and a loading
 * dialog. Tips are shown on the owner control's UI thread through Invoke. If there is no owner,
 * the tips are shown centred on the calling thread.
 */
using DSkin.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    public class MessageBoxTips
    {
        private static DisplayTipsForm entity;

        /// <summary>
        /// Creates the tips form lazily and again after it has been disposed, so closed tips are
        /// rebuilt on the next call.
        /// </summary>
        private static DisplayTipsForm Entity
        {
            get
            {
                if (entity == null || entity.IsDisposed)
                {
                    entity = new DisplayTipsForm();
                }

                return entity;
            }
        }

        public static void ShowTips(string content, Control control = null, Font font = null, Color color = new Color(), int alpha = 200, bool middle = true, bool frame = false)
        {
            if (control == null)
            {
                // With no control given, the first open form becomes the owner. When no forms are
                // open, the centred branch below runs instead.
                control = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            }

            if (control != null && control.IsDisposed)
            {
                return;
            }

            // An unset colour equals default(Color) and becomes blue.
            if (color == default(Color))
            {
                color = Color.Blue;
            }

            if (control != null)
            {
                // Invoke runs the delegate on the control's thread and waits for it to finish.
                control.Invoke(new Action(delegate
                {
                    Entity.Text = content;
                    Entity.StartPosition = FormStartPosition.Manual;
                    // The owner's bounds on the screen are passed so the tips can be placed over it
                    // by hand; a child control's Location is relative to its parent.
                    Rectangle rectangle = control.Parent?.RectangleToScreen(control.Bounds) ?? new Rectangle(control.Location, control.Size);
                    Entity.DisplayTips(content, rectangle, font, color, alpha, middle, frame);
                    // Show is skipped while the form is visible, so repeated calls only update the
                    // window that is already open.
                    if (!Entity.Visible && !Entity.IsDisposed)
                    {
                        Entity.Show(control);
                    }
                }));
            }
            else
            {
                // In this branch DisplayTips is not called; only the text and a centred start
                // position are set.
                Entity.Text = content;
                Entity.StartPosition = FormStartPosition.CenterScreen;
                if (!Entity.Visible && !Entity.IsDisposed)
                {
                    Entity.Show(control);
                }
            }
        }

        public static DSkin.Controls.PictureBrowseForm BorwsePictrue = null;
        public static void ShowPictrues(List<Image> images, int index)
        {
            if (!(BorwsePictrue == null) && !BorwsePictrue.IsDisposed)
            {
                BorwsePictrue.Close();
            }

            // Only the upper bound is clamped: with 3 images and index 5, the browser opens at
            // index 2.
            BorwsePictrue = new DSkin.Controls.PictureBrowseForm(images, index > images.Count - 1 ? images.Count - 1 : index);
            BorwsePictrue.Show();
        }

        /// <summary>
        /// Passed to each MessageBoxForm that Show opens, so a change affects only dialogs opened
        /// later.
        /// </summary>
        public static double coefficient = 1d;
        private static DialogResult ZoomShowDialog(string content, string title = "消 息", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk)
        {
            return new MessageBoxForm(content, title, buttons, icon, coefficient).ShowDialog();
        }

        /// <summary>
        /// Modal: blocks until the box closes and returns the button result.
        /// </summary>
        public static DialogResult Show(string content, string title = "消 息", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk)
        {
            return ZoomShowDialog(content, title, buttons, icon);
        }

        /// <summary>
        /// 提示正在加载
        /// </summary>
        /// <param name="action"></param>
        public static void Processing(Action action)
        {
            LoadingForm.ShowDialog(action, null);
        }
    }
}
