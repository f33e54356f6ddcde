/*
 * Dialog that lists the connection layout as numbered hub and analog unit lines. Callers fill
 * HUnit_Value and AUnit_Value before showing it. On Shown, the form walks the
 * DataConfig.ComposiArray positions and matches each one against the next unit of each kind. Every
 * resulting label is echoed through DataConfig.WriteLineFunc and into the text box.
 */
using System;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public class FormConnectionInfo : Form
    {   
        private DataConfig.Dc_Probe[] Probe_Type = new DataConfig.Dc_Probe[DataConfig.MAX_BTNHUB_NUM];  
        private DataConfig.Dc_Conn[]  HUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];
        private DataConfig.Dc_Conn[]  AUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];

        /// <summary>
        /// The setters store the caller's array reference, so later edits to that array are seen by
        /// the form.
        /// </summary>
        public DataConfig.Dc_Probe[] Probe_Value
        {
            get { return this.Probe_Type; }
            set { this.Probe_Type = value; }
        }
        public DataConfig.Dc_Conn[] HUnit_Value
        {
            get { return this.HUnit_Type; }
            set { this.HUnit_Type = value; }
        }
        public DataConfig.Dc_Conn[] AUnit_Value
        {
            get { return this.AUnit_Type; }
            set { this.AUnit_Type = value; }
        }

        private System.ComponentModel.IContainer components = null;
        private TextBox txb_Info;
        public FormConnectionInfo()
        {
            InitializeComponent();
            this.Icon = global::MultiChannelAnemomaster.Properties.Resources.MultiAnemo;
        }

        private void FormConnectionInfo_Shown (object sender,EventArgs e)
        {
            int h_num = 0;
            int a_num = 0;
            // Each kind keeps its own cursor (h_num, a_num) that advances only on a match, so
            // units must be stored in ascending position order. Example: hub IDs 3 and 5 with
            // analog ID 4 give i=0 hub 1, i=1 analog 1 (4-3), i=2 hub 2 (5-3).
            for (int i = 0; i < DataConfig.ComposiArray.Count; i++)
            {
		        // The hub test runs first, so if a hub and an analog entry map to the same
		        // position, only the hub is listed.
		        if (this.HUnit_Type[h_num].ID - 3 == i)
                {
                    h_num++;
                    String outp = "ハブユニット" + h_num.ToString();
                    DataConfig.WriteLineFunc(outp);
                    this.txb_Info.Text += outp + "\r\n";
                }
                else if (this.AUnit_Type[a_num].ID - 3 == i)
                {
                    a_num++;
                    
                    String outp = "アナログユニット" + a_num.ToString();
                    DataConfig.WriteLineFunc(outp);
                    this.txb_Info.Text += outp + "\r\n";
                }
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナーで生成されたコード
                 
        /// <summary>
        ///デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        ///コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.txb_Info = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txb_Info
            // 
            this.txb_Info.Location = new System.Drawing.Point(12, 12);
            this.txb_Info.Multiline = true;
            this.txb_Info.Name = "txb_Info";
            this.txb_Info.Size = new System.Drawing.Size(292, 162);
            this.txb_Info.TabIndex = 0;
            // 
            // FormConnectionInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 186);
            this.Controls.Add(this.txb_Info);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnectionInfo";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "接続構成";
            this.Shown += new System.EventHandler(FormConnectionInfo_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion        

    }
}
