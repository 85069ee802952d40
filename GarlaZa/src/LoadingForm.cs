/*
 * Shows a modal busy overlay while work runs on a background task. ShowDialog starts a Task that
 * asks the UI thread to open the single shared instance from Entity as a dialog over a control.
 * The task then runs the work and calls Close, which sets IsClose and closes the instance on the
 * control's thread. The FormClosing handler cancels every close while IsClose is false, so the
 * overlay stays until Close(true, …) runs. With an owner, the overlay covers the owner's bounds,
 * and dragging it moves the owner along.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GarlaZa
{
    public class LoadingForm : GarlaZa.BaseForm
    {
        private bool IsMouseDown = false;   //鼠标按下标识
        /// <summary>
        /// This flag is static so that the static ShowDialog and Close can set it and the static
        /// FormClosing handler can read it.
        /// </summary>
        private static bool IsClose = false;    //窗体关闭标识
        private static LoadingForm entity;

        private IContainer components = null;
        private DSkin.Controls.DSkinProgressIndicator dSkProgressIndicator;


        //实例化窗体
        private LoadingForm()
        {
            InitializeComponent();

            MouseDown += LoadingForm_MouseDown;
            MouseUp += LoadingForm_MouseUp;
            LocationChanged += LoadingForm_LocationChanged;
            dSkProgressIndicator.MouseDown += DSkProgressIndicator_MouseDown;
        }

        /// <summary>
        /// A press on the spinner can start the drag too; MoveForm is called only when there is an
        /// owner and it is not maximised.
        /// </summary>
        private void DSkProgressIndicator_MouseDown(object sender, MouseEventArgs e)
        {
            LoadingForm_MouseDown(sender,e);
            if (IsMouseDown)
            {
                MoveForm();
            }
           
        }

        private void LoadingForm_Load(object sender, EventArgs e)
        {
            //如果在show之前赋值，根据onload方法  说明窗口加载之后会根据组件的值指定为正确的位置
            if (this.Owner != null)
            {
                this.Size = this.Owner.Size;
                this.Location = this.Owner.Location;
            }
            else
            {
                // Without an owner, the overlay keeps its designer size and gets rounded corners
                // of radius 30.
                this.Radius = 30;
                
            }
            this.BackColor = ColorTranslator.FromHtml("100,64,64,64");
            // Centres the spinner in the size that may have just changed: a form 387 wide with a
            // 93 px spinner gives X = 193 - 46 = 147.
            dSkProgressIndicator.Location = new Point(this.Width / 2 - dSkProgressIndicator.Width / 2, this.Height / 2 - dSkProgressIndicator.Height / 2);
        }

        /// <summary>
        /// 窗体位置变化后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadingForm_LocationChanged(object sender, System.EventArgs e)
        {
            // Because of the IsMouseDown check, the Load step that copies the owner's location
            // onto this form does not write back to the owner.
            if (IsMouseDown && this.Owner != null)
            {
                //当前窗体位置发生改变时  主窗体也会随着移动
                this.Owner.Location = this.Location;
            }
        }

        /// <summary>
        /// 鼠标松开停止移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadingForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IsMouseDown = false;
        }

        /// <summary>
        /// 鼠标按下加载窗体位置随着主窗体变化而变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadingForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.Owner != null)
            {
                if (this.Owner.WindowState == FormWindowState.Maximized)
                {//当主窗体为最大化时  加载窗体不移动
                    this.MoveMode = DSkin.Forms.MoveModes.None;
                    IsMouseDown = false;
                }
                else
                {
                    this.MoveMode = DSkin.Forms.MoveModes.Form;
                    IsMouseDown = true;
                }
            }
            else
            {
                this.MoveMode = DSkin.Forms.MoveModes.None;
                IsMouseDown = false;
            }
        }


        /// <summary>
        /// 静态属性
        /// </summary>
        public static LoadingForm Entity
        {
            get
            {
                //如果Loading窗体为null或者Loading窗体以被释放 从新实例化一个LoadingForm窗体 以此来保证LoadingForm窗体的唯一性
                if (entity == null || entity.IsDisposed)
                {
                    // Each new instance hooks the static closing guard.
                    entity = new LoadingForm();
                    entity.FormClosing += Entity_FormClosing;
                }
                return entity;
            }
        }

        private static void Entity_FormClosing(object sender, FormClosingEventArgs e)
        {
            //如果e.Cancle为true时窗口不关闭 为false时窗口关闭
            e.Cancel = IsClose == false;
        }

        /// <summary>
        /// 开启新线程模态窗口 模拟转圈窗口
        /// </summary>
        /// <param name="act">委托信息</param>
        /// <param name="control">打开的控件</param>
        public static void ShowDialog(Action act, System.Windows.Forms.Control control = null)
        {
            //判断是否有控件传入 若没有则获取主窗体
            if (control == null)
            {
                // Falls back to the process's main window, then to the first open form.
                control = System.Windows.Forms.Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle) ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null);
            }
            // A new overlay can only be closed once its work is done, so the guard is set again
            // after the last overlay's Close(true, …).
            IsClose = false;
            // The dialog is queued to the UI thread with BeginInvoke, so this task does not wait
            // on the modal loop and goes straight on to run act.
            new Task(() =>
            {
                try
                {
                    control.BeginInvoke(new Action(() =>
                    {
                        Entity.ShowDialog(control);
                    }));
                    act?.Invoke();
                }
                catch (Exception ex)
                {
                    // The error is shown synchronously on the UI thread before the finally block
                    // closes the overlay.
                    control.Invoke(new Action(() =>
                   {
                       MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                   }));
                }
                finally
                {
                    // The overlay is closed whether act finished or threw. Close reaches the
                    // form on the UI thread, so no form is made on this worker thread.
                    Close(true, control);
                }
            }).Start();
        }

        /// <summary>
        /// 返回之类按下还是关掉窗口 “×”按下 false 关闭true
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="control"></param>
        public static void Close(bool flag, System.Windows.Forms.Control control = null)
        {
            //点击关闭弹出窗体
            IsClose = flag;
            if (control == null)
            {
                control = System.Windows.Forms.Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle) ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null);
            }
            // Invoke blocks until the UI thread has run Close; with IsClose now true, the closing
            // guard lets it through.
            control.Invoke(new Action(() =>
            {
                Entity.Close();
            }));
            // A form closed after ShowDialog is hidden rather than disposed, so clearing the field
            // makes the next Entity access build a fresh form.
            entity = null;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dSkProgressIndicator = new DSkin.Controls.DSkinProgressIndicator();
            this.SuspendLayout();
            // 
            // dSkProgressIndicator
            // 
            this.dSkProgressIndicator.AutoStart = true;
            this.dSkProgressIndicator.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dSkProgressIndicator.Location = new System.Drawing.Point(147, 80);
            this.dSkProgressIndicator.Name = "dSkinProgressIndicator1";
            this.dSkProgressIndicator.Percentage = 0F;
            this.dSkProgressIndicator.Size = new System.Drawing.Size(93, 93);
            this.dSkProgressIndicator.TabIndex = 0;
            this.dSkProgressIndicator.Text = "加载中，请稍后……";
            // 
            // FrmLoading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionBackColors = new System.Drawing.Color[0];
            this.ClientSize = new System.Drawing.Size(387, 252);
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.dSkProgressIndicator);
            this.MaxBox.NormalColor = System.Drawing.Color.White;
            this.MinBox.NormalColor = System.Drawing.Color.White;
            this.Name = "FrmLoading";
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LoadingForm_Load);
            this.ResumeLayout(false);

        }
    }
}
