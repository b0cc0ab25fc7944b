/*
 * A fixed, topmost, taskbar-less dialog showing one centred message while records are erased; it
 * has no control box, so the caller must close it.
 */
using System.Windows.Forms;

namespace SimpleErectricPowerChecker
{
    /// <summary>
    /// 記録全消去の実行中に表示する待機ダイアログ
    /// </summary>
    public class WaitDialog : Form
    {
        private System.Windows.Forms.Label LblWaitMessage;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WaitDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面部品の生成と配置
        /// </summary>
        private void InitializeComponent()
        {
            this.LblWaitMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblWaitMessage
            // 
            this.LblWaitMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblWaitMessage.Name = "LblWaitMessage";
            this.LblWaitMessage.TabIndex = 0;
            this.LblWaitMessage.Text = "記録を消去しています。しばらくお待ちください。";
            this.LblWaitMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.ControlBox = false;
            this.Controls.Add(this.LblWaitMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitDialog";
            this.ShowInTaskbar = false;
            this.Text = "記録全消去";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
