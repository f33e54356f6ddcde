namespace MultiChannelAnemomaster
{
    partial class FormAnalogSetup
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAnalogSetup));
            this.gpb_Output = new System.Windows.Forms.GroupBox();
            this.SerialNolabel = new System.Windows.Forms.Label();
            this.cmb_SelectionAnalog = new System.Windows.Forms.ComboBox();
            this.gpb_Input = new System.Windows.Forms.GroupBox();
            this.pcb_01 = new System.Windows.Forms.PictureBox();
            this.pcb_02 = new System.Windows.Forms.PictureBox();
            this.pcb_03 = new System.Windows.Forms.PictureBox();
            this.pcb_04 = new System.Windows.Forms.PictureBox();
            this.pcb_05 = new System.Windows.Forms.PictureBox();
            this.pcb_06 = new System.Windows.Forms.PictureBox();
            this.pcb_07 = new System.Windows.Forms.PictureBox();
            this.pcb_08 = new System.Windows.Forms.PictureBox();
            this.pcb_09 = new System.Windows.Forms.PictureBox();
            this.pcb_10 = new System.Windows.Forms.PictureBox();
            this.pcb_11 = new System.Windows.Forms.PictureBox();
            this.pcb_12 = new System.Windows.Forms.PictureBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.gpb_Output.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_08)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_09)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_12)).BeginInit();
            this.SuspendLayout();
            // 
            // gpb_Output
            // 
            this.gpb_Output.Controls.Add(this.SerialNolabel);
            this.gpb_Output.Controls.Add(this.cmb_SelectionAnalog);
            resources.ApplyResources(this.gpb_Output, "gpb_Output");
            this.gpb_Output.Name = "gpb_Output";
            this.gpb_Output.TabStop = false;
            // 
            // SerialNolabel
            // 
            resources.ApplyResources(this.SerialNolabel, "SerialNolabel");
            this.SerialNolabel.Name = "SerialNolabel";
            // 
            // cmb_SelectionAnalog
            // 
            this.cmb_SelectionAnalog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_SelectionAnalog.FormattingEnabled = true;
            this.cmb_SelectionAnalog.Items.AddRange(new object[] {
            resources.GetString("cmb_SelectionAnalog.Items"),
            resources.GetString("cmb_SelectionAnalog.Items1"),
            resources.GetString("cmb_SelectionAnalog.Items2"),
            resources.GetString("cmb_SelectionAnalog.Items3"),
            resources.GetString("cmb_SelectionAnalog.Items4"),
            resources.GetString("cmb_SelectionAnalog.Items5"),
            resources.GetString("cmb_SelectionAnalog.Items6"),
            resources.GetString("cmb_SelectionAnalog.Items7"),
            resources.GetString("cmb_SelectionAnalog.Items8"),
            resources.GetString("cmb_SelectionAnalog.Items9"),
            resources.GetString("cmb_SelectionAnalog.Items10"),
            resources.GetString("cmb_SelectionAnalog.Items11")});
            resources.ApplyResources(this.cmb_SelectionAnalog, "cmb_SelectionAnalog");
            this.cmb_SelectionAnalog.Name = "cmb_SelectionAnalog";
            // 
            // gpb_Input
            // 
            resources.ApplyResources(this.gpb_Input, "gpb_Input");
            this.gpb_Input.Name = "gpb_Input";
            this.gpb_Input.TabStop = false;
            // 
            // pcb_01
            // 
            this.pcb_01.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_01, "pcb_01");
            this.pcb_01.Name = "pcb_01";
            this.pcb_01.TabStop = false;
            // 
            // pcb_02
            // 
            this.pcb_02.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_02, "pcb_02");
            this.pcb_02.Name = "pcb_02";
            this.pcb_02.TabStop = false;
            // 
            // pcb_03
            // 
            this.pcb_03.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_03, "pcb_03");
            this.pcb_03.Name = "pcb_03";
            this.pcb_03.TabStop = false;
            // 
            // pcb_04
            // 
            this.pcb_04.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_04, "pcb_04");
            this.pcb_04.Name = "pcb_04";
            this.pcb_04.TabStop = false;
            // 
            // pcb_05
            // 
            this.pcb_05.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_05, "pcb_05");
            this.pcb_05.Name = "pcb_05";
            this.pcb_05.TabStop = false;
            // 
            // pcb_06
            // 
            this.pcb_06.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_06, "pcb_06");
            this.pcb_06.Name = "pcb_06";
            this.pcb_06.TabStop = false;
            // 
            // pcb_07
            // 
            this.pcb_07.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_07, "pcb_07");
            this.pcb_07.Name = "pcb_07";
            this.pcb_07.TabStop = false;
            // 
            // pcb_08
            // 
            this.pcb_08.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_08, "pcb_08");
            this.pcb_08.Name = "pcb_08";
            this.pcb_08.TabStop = false;
            // 
            // pcb_09
            // 
            this.pcb_09.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_09, "pcb_09");
            this.pcb_09.Name = "pcb_09";
            this.pcb_09.TabStop = false;
            // 
            // pcb_10
            // 
            this.pcb_10.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_10, "pcb_10");
            this.pcb_10.Name = "pcb_10";
            this.pcb_10.TabStop = false;
            // 
            // pcb_11
            // 
            this.pcb_11.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_11, "pcb_11");
            this.pcb_11.Name = "pcb_11";
            this.pcb_11.TabStop = false;
            // 
            // pcb_12
            // 
            this.pcb_12.Image = global::MultiChannelAnemomaster.Properties.Resources.Right;
            resources.ApplyResources(this.pcb_12, "pcb_12");
            this.pcb_12.Name = "pcb_12";
            this.pcb_12.TabStop = false;
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // btn_Save
            // 
            resources.ApplyResources(this.btn_Save, "btn_Save");
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
            // 
            // FormAnalogSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.pcb_12);
            this.Controls.Add(this.pcb_11);
            this.Controls.Add(this.pcb_10);
            this.Controls.Add(this.pcb_09);
            this.Controls.Add(this.pcb_08);
            this.Controls.Add(this.pcb_07);
            this.Controls.Add(this.pcb_06);
            this.Controls.Add(this.pcb_05);
            this.Controls.Add(this.pcb_04);
            this.Controls.Add(this.pcb_03);
            this.Controls.Add(this.pcb_02);
            this.Controls.Add(this.pcb_01);
            this.Controls.Add(this.gpb_Input);
            this.Controls.Add(this.gpb_Output);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAnalogSetup";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAnalogSetup_FormClosing);
            this.Load += new System.EventHandler(this.FormAnalogSetup_Load);
            this.gpb_Output.ResumeLayout(false);
            this.gpb_Output.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_08)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_09)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_12)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpb_Input;
        private System.Windows.Forms.GroupBox gpb_Output;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.CheckBox[] ckb_CH;
        private System.Windows.Forms.ComboBox[] cmb_HUBNum;
        private System.Windows.Forms.ComboBox[] cmb_ChaNum;
        private System.Windows.Forms.ComboBox[] cmb_VTH;
        private System.Windows.Forms.ComboBox[] cmb_IV;
        private System.Windows.Forms.ComboBox[] AnaRange;
        private System.Windows.Forms.ComboBox cmb_SelectionAnalog;
        private System.Windows.Forms.PictureBox pcb_04;
        private System.Windows.Forms.PictureBox pcb_05;
        private System.Windows.Forms.PictureBox pcb_06;
        private System.Windows.Forms.PictureBox pcb_07;
        private System.Windows.Forms.PictureBox pcb_08;
        private System.Windows.Forms.PictureBox pcb_09;
        private System.Windows.Forms.PictureBox pcb_10;
        private System.Windows.Forms.PictureBox pcb_11;
        private System.Windows.Forms.PictureBox pcb_12;
        private System.Windows.Forms.PictureBox pcb_01;
        private System.Windows.Forms.PictureBox pcb_02;
        private System.Windows.Forms.PictureBox pcb_03;
        private System.Windows.Forms.Label SerialNolabel;
    }
}
