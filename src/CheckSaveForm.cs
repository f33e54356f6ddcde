/*
 * Modal two-button dialog that reports which save choice was picked: each button's Click handler
 * stores a code in flg and closes the form, and the static ShowMiniForm builds the form, blocks on
 * ShowDialog, disposes it and returns that code.
 */
using System;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public class CheckSaveForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        public  CheckSaveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager =
                new System.ComponentModel.ComponentResourceManager(typeof(CheckSaveForm));
            this.btn_Linear        = new System.Windows.Forms.Button();
            this.btn_Statistics    = new System.Windows.Forms.Button();
            this.lbl_Message       = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Linear
            // 
            componentResourceManager.ApplyResources(this.btn_Linear, "btn_Linear");
            this.btn_Linear.Name = "btn_Linear";
            this.btn_Linear.UseVisualStyleBackColor = true;
            this.btn_Linear.Click += new System.EventHandler(this.Btn_Linear_Click);
            // 
            // btn_Statistics
            // 
            componentResourceManager.ApplyResources(this.btn_Statistics, "btn_Statistics");
            this.btn_Statistics.Name = "btn_Statistics";
            this.btn_Statistics.UseVisualStyleBackColor = true;
            this.btn_Statistics.Click += new System.EventHandler(this.Btn_Statistics_Click);
            // 
            // lbl_Message
            // 
            componentResourceManager.ApplyResources(this.lbl_Message, "lbl_Message");
            this.lbl_Message.Name = "lbl_Message";
            // 
            // CheckSaveForm
            // 
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lbl_Message);
            this.Controls.Add(this.btn_Statistics);
            this.Controls.Add(this.btn_Linear);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CheckSaveForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion

        private Button btn_Linear;
        private Button btn_Statistics;
        private Label lbl_Message;

        /// <summary>
        /// dialog result 0=? 1=linear 2=statistics
        /// </summary>
        int flg = 0;
        private void Btn_Linear_Click(object sender, EventArgs e)
        {
            this.flg = 1;
            this.Close();
        }

        private void Btn_Statistics_Click(object sender, EventArgs e)
        {
            this.flg = 2;
            this.Close();
        }

        /// <summary>
        /// static call
        /// </summary>
        /// <returns></returns>
        public static int ShowMiniForm()
        {
            CheckSaveForm mfrm = new CheckSaveForm();
            // ShowDialog blocks until a button handler calls Close; ControlBox is off, so there is
            // no title-bar close button, and flg stays 0 only if the form closes some other way.
            mfrm.ShowDialog();
            mfrm.Dispose();
            // Reading flg after Dispose still works because it is an ordinary int field that
            // Dispose does not touch.
            return mfrm.flg;
        }
    }
}
