namespace MultiChannelAnemomaster
{
    partial class FormRangeSetup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRangeSetup));
            this.cmb_Xaxis = new System.Windows.Forms.ComboBox();
            this.cmb_T = new System.Windows.Forms.ComboBox();
            this.cmb_V = new System.Windows.Forms.ComboBox();
            this.lbl_T = new System.Windows.Forms.Label();
            this.lbl_V = new System.Windows.Forms.Label();
            this.rbtn_Manual = new System.Windows.Forms.RadioButton();
            this.rbtn_Auto = new System.Windows.Forms.RadioButton();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.gpb_Xaxis = new System.Windows.Forms.GroupBox();
            this.lbl_Number = new System.Windows.Forms.Label();
            this.txb_Maximum = new System.Windows.Forms.TextBox();
            this.txb_Minimum = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbtn_minmax = new System.Windows.Forms.RadioButton();
            this.rbtn_Number = new System.Windows.Forms.RadioButton();
            this.gpb_Yaxis = new System.Windows.Forms.GroupBox();
            this.gpb_Xaxis.SuspendLayout();
            this.gpb_Yaxis.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmb_Xaxis
            // 
            this.cmb_Xaxis.FormattingEnabled = true;
            this.cmb_Xaxis.Items.AddRange(new object[] {
            resources.GetString("cmb_Xaxis.Items"),
            resources.GetString("cmb_Xaxis.Items1"),
            resources.GetString("cmb_Xaxis.Items2"),
            resources.GetString("cmb_Xaxis.Items3"),
            resources.GetString("cmb_Xaxis.Items4"),
            resources.GetString("cmb_Xaxis.Items5"),
            resources.GetString("cmb_Xaxis.Items6"),
            resources.GetString("cmb_Xaxis.Items7"),
            resources.GetString("cmb_Xaxis.Items8"),
            resources.GetString("cmb_Xaxis.Items9")});
            resources.ApplyResources(this.cmb_Xaxis, "cmb_Xaxis");
            this.cmb_Xaxis.Name = "cmb_Xaxis";
            this.cmb_Xaxis.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.cmb_Xaxis.Leave += new System.EventHandler(this.cmb_Xaxis_Leave);
            // 
            // cmb_T
            // 
            this.cmb_T.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_T.FormattingEnabled = true;
            resources.ApplyResources(this.cmb_T, "cmb_T");
            this.cmb_T.Name = "cmb_T";
            // 
            // cmb_V
            // 
            this.cmb_V.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_V.FormattingEnabled = true;
            resources.ApplyResources(this.cmb_V, "cmb_V");
            this.cmb_V.Name = "cmb_V";
            // 
            // lbl_T
            // 
            resources.ApplyResources(this.lbl_T, "lbl_T");
            this.lbl_T.Name = "lbl_T";
            // 
            // lbl_V
            // 
            resources.ApplyResources(this.lbl_V, "lbl_V");
            this.lbl_V.Name = "lbl_V";
            // 
            // rbtn_Manual
            // 
            resources.ApplyResources(this.rbtn_Manual, "rbtn_Manual");
            this.rbtn_Manual.Name = "rbtn_Manual";
            this.rbtn_Manual.TabStop = true;
            this.rbtn_Manual.UseVisualStyleBackColor = true;
            // 
            // rbtn_Auto
            // 
            resources.ApplyResources(this.rbtn_Auto, "rbtn_Auto");
            this.rbtn_Auto.Name = "rbtn_Auto";
            this.rbtn_Auto.TabStop = true;
            this.rbtn_Auto.UseVisualStyleBackColor = true;
            this.rbtn_Auto.CheckedChanged += new System.EventHandler(this.Rbtn_Auto_CheckedChanged);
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
            // gpb_Xaxis
            // 
            this.gpb_Xaxis.Controls.Add(this.lbl_Number);
            this.gpb_Xaxis.Controls.Add(this.txb_Maximum);
            this.gpb_Xaxis.Controls.Add(this.txb_Minimum);
            this.gpb_Xaxis.Controls.Add(this.label1);
            this.gpb_Xaxis.Controls.Add(this.rbtn_minmax);
            this.gpb_Xaxis.Controls.Add(this.rbtn_Number);
            this.gpb_Xaxis.Controls.Add(this.cmb_Xaxis);
            resources.ApplyResources(this.gpb_Xaxis, "gpb_Xaxis");
            this.gpb_Xaxis.Name = "gpb_Xaxis";
            this.gpb_Xaxis.TabStop = false;
            // 
            // lbl_Number
            // 
            resources.ApplyResources(this.lbl_Number, "lbl_Number");
            this.lbl_Number.Name = "lbl_Number";
            // 
            // txb_Maximum
            // 
            resources.ApplyResources(this.txb_Maximum, "txb_Maximum");
            this.txb_Maximum.Name = "txb_Maximum";
            this.txb_Maximum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txb_Maximum.Leave += new System.EventHandler(this.txb_Maximum_Leave);
            // 
            // txb_Minimum
            // 
            resources.ApplyResources(this.txb_Minimum, "txb_Minimum");
            this.txb_Minimum.Name = "txb_Minimum";
            this.txb_Minimum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txb_Minimum.Leave += new System.EventHandler(this.txb_Minimum_Leave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rbtn_minmax
            // 
            resources.ApplyResources(this.rbtn_minmax, "rbtn_minmax");
            this.rbtn_minmax.Name = "rbtn_minmax";
            this.rbtn_minmax.TabStop = true;
            this.rbtn_minmax.UseVisualStyleBackColor = true;
            this.rbtn_minmax.CheckedChanged += new System.EventHandler(this.rbtn_minmax_CheckedChanged);
            // 
            // rbtn_Number
            // 
            resources.ApplyResources(this.rbtn_Number, "rbtn_Number");
            this.rbtn_Number.Name = "rbtn_Number";
            this.rbtn_Number.TabStop = true;
            this.rbtn_Number.UseVisualStyleBackColor = true;
            this.rbtn_Number.CheckedChanged += new System.EventHandler(this.rbtn_Number_CheckedChanged);
            // 
            // gpb_Yaxis
            // 
            this.gpb_Yaxis.Controls.Add(this.rbtn_Manual);
            this.gpb_Yaxis.Controls.Add(this.rbtn_Auto);
            this.gpb_Yaxis.Controls.Add(this.cmb_T);
            this.gpb_Yaxis.Controls.Add(this.lbl_V);
            this.gpb_Yaxis.Controls.Add(this.cmb_V);
            this.gpb_Yaxis.Controls.Add(this.lbl_T);
            resources.ApplyResources(this.gpb_Yaxis, "gpb_Yaxis");
            this.gpb_Yaxis.Name = "gpb_Yaxis";
            this.gpb_Yaxis.TabStop = false;
            // 
            // FormRangeSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpb_Yaxis);
            this.Controls.Add(this.gpb_Xaxis);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRangeSetup";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRangeSetup_FormClosing);
            this.gpb_Xaxis.ResumeLayout(false);
            this.gpb_Xaxis.PerformLayout();
            this.gpb_Yaxis.ResumeLayout(false);
            this.gpb_Yaxis.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cmb_T;
        private System.Windows.Forms.ComboBox cmb_V;
        private System.Windows.Forms.Label lbl_T;
        private System.Windows.Forms.Label lbl_V;
        private System.Windows.Forms.RadioButton rbtn_Manual;
        private System.Windows.Forms.RadioButton rbtn_Auto;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.ComboBox cmb_Xaxis;
        private System.Windows.Forms.GroupBox gpb_Xaxis;
        private System.Windows.Forms.GroupBox gpb_Yaxis;
        private System.Windows.Forms.TextBox txb_Maximum;
        private System.Windows.Forms.TextBox txb_Minimum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbtn_minmax;
        private System.Windows.Forms.RadioButton rbtn_Number;
        private System.Windows.Forms.Label lbl_Number;
    }
}
