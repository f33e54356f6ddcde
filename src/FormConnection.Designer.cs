using System.ComponentModel;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public partial class FormConnection : Form
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConnection));
            this.cmb_SelectionHUB = new System.Windows.Forms.ComboBox();
            this.pnl_Connection = new System.Windows.Forms.Panel();
            this.pcb_12 = new System.Windows.Forms.PictureBox();
            this.pcb_11 = new System.Windows.Forms.PictureBox();
            this.pcb_10 = new System.Windows.Forms.PictureBox();
            this.pcb_09 = new System.Windows.Forms.PictureBox();
            this.pcb_08 = new System.Windows.Forms.PictureBox();
            this.pcb_07 = new System.Windows.Forms.PictureBox();
            this.pcb_06 = new System.Windows.Forms.PictureBox();
            this.pcb_05 = new System.Windows.Forms.PictureBox();
            this.pcb_04 = new System.Windows.Forms.PictureBox();
            this.pcb_03 = new System.Windows.Forms.PictureBox();
            this.pcb_02 = new System.Windows.Forms.PictureBox();
            this.pcb_01 = new System.Windows.Forms.PictureBox();
            this.lbl_12State = new System.Windows.Forms.Label();
            this.lbl_11State = new System.Windows.Forms.Label();
            this.lbl_10State = new System.Windows.Forms.Label();
            this.lbl_09State = new System.Windows.Forms.Label();
            this.lbl_08State = new System.Windows.Forms.Label();
            this.lbl_07State = new System.Windows.Forms.Label();
            this.lbl_Ch11_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch12_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch10_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch09_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch08_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch07_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch12 = new System.Windows.Forms.Label();
            this.lbl_Ch11 = new System.Windows.Forms.Label();
            this.lbl_Ch10 = new System.Windows.Forms.Label();
            this.lbl_Ch09 = new System.Windows.Forms.Label();
            this.lbl_Ch08 = new System.Windows.Forms.Label();
            this.lbl_Ch07 = new System.Windows.Forms.Label();
            this.lbl_06State = new System.Windows.Forms.Label();
            this.lbl_05State = new System.Windows.Forms.Label();
            this.lbl_04State = new System.Windows.Forms.Label();
            this.lbl_03State = new System.Windows.Forms.Label();
            this.lbl_02State = new System.Windows.Forms.Label();
            this.lbl_01State = new System.Windows.Forms.Label();
            this.lbl_Ch05_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch06_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch04_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch03_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch02_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch01_Btn = new System.Windows.Forms.Label();
            this.lbl_Ch06 = new System.Windows.Forms.Label();
            this.lbl_Ch05 = new System.Windows.Forms.Label();
            this.lbl_Ch04 = new System.Windows.Forms.Label();
            this.lbl_Ch03 = new System.Windows.Forms.Label();
            this.lbl_Ch02 = new System.Windows.Forms.Label();
            this.lbl_Ch01 = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_detailcheck = new System.Windows.Forms.Button();
            this.SerialNolabel = new System.Windows.Forms.Label();
            this.pnl_Connection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_09)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_08)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_01)).BeginInit();
            this.SuspendLayout();
            // 
            // cmb_SelectionHUB
            // 
            this.cmb_SelectionHUB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_SelectionHUB.FormattingEnabled = true;
            this.cmb_SelectionHUB.Items.AddRange(new object[] {
            resources.GetString("cmb_SelectionHUB.Items"),
            resources.GetString("cmb_SelectionHUB.Items1"),
            resources.GetString("cmb_SelectionHUB.Items2"),
            resources.GetString("cmb_SelectionHUB.Items3"),
            resources.GetString("cmb_SelectionHUB.Items4"),
            resources.GetString("cmb_SelectionHUB.Items5"),
            resources.GetString("cmb_SelectionHUB.Items6"),
            resources.GetString("cmb_SelectionHUB.Items7"),
            resources.GetString("cmb_SelectionHUB.Items8"),
            resources.GetString("cmb_SelectionHUB.Items9"),
            resources.GetString("cmb_SelectionHUB.Items10"),
            resources.GetString("cmb_SelectionHUB.Items11")});
            resources.ApplyResources(this.cmb_SelectionHUB, "cmb_SelectionHUB");
            this.cmb_SelectionHUB.Name = "cmb_SelectionHUB";
            this.cmb_SelectionHUB.SelectedIndexChanged += new System.EventHandler(this.Cmb_SelectionHUB_SelectedIndexChanged);
            // 
            // pnl_Connection
            // 
            this.pnl_Connection.Controls.Add(this.pcb_12);
            this.pnl_Connection.Controls.Add(this.pcb_11);
            this.pnl_Connection.Controls.Add(this.pcb_10);
            this.pnl_Connection.Controls.Add(this.pcb_09);
            this.pnl_Connection.Controls.Add(this.pcb_08);
            this.pnl_Connection.Controls.Add(this.pcb_07);
            this.pnl_Connection.Controls.Add(this.pcb_06);
            this.pnl_Connection.Controls.Add(this.pcb_05);
            this.pnl_Connection.Controls.Add(this.pcb_04);
            this.pnl_Connection.Controls.Add(this.pcb_03);
            this.pnl_Connection.Controls.Add(this.pcb_02);
            this.pnl_Connection.Controls.Add(this.pcb_01);
            this.pnl_Connection.Controls.Add(this.lbl_12State);
            this.pnl_Connection.Controls.Add(this.lbl_11State);
            this.pnl_Connection.Controls.Add(this.lbl_10State);
            this.pnl_Connection.Controls.Add(this.lbl_09State);
            this.pnl_Connection.Controls.Add(this.lbl_08State);
            this.pnl_Connection.Controls.Add(this.lbl_07State);
            this.pnl_Connection.Controls.Add(this.lbl_Ch11_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch12_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch10_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch09_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch08_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch07_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch12);
            this.pnl_Connection.Controls.Add(this.lbl_Ch11);
            this.pnl_Connection.Controls.Add(this.lbl_Ch10);
            this.pnl_Connection.Controls.Add(this.lbl_Ch09);
            this.pnl_Connection.Controls.Add(this.lbl_Ch08);
            this.pnl_Connection.Controls.Add(this.lbl_Ch07);
            this.pnl_Connection.Controls.Add(this.lbl_06State);
            this.pnl_Connection.Controls.Add(this.lbl_05State);
            this.pnl_Connection.Controls.Add(this.lbl_04State);
            this.pnl_Connection.Controls.Add(this.lbl_03State);
            this.pnl_Connection.Controls.Add(this.lbl_02State);
            this.pnl_Connection.Controls.Add(this.lbl_01State);
            this.pnl_Connection.Controls.Add(this.lbl_Ch05_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch06_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch04_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch03_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch02_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch01_Btn);
            this.pnl_Connection.Controls.Add(this.lbl_Ch06);
            this.pnl_Connection.Controls.Add(this.lbl_Ch05);
            this.pnl_Connection.Controls.Add(this.lbl_Ch04);
            this.pnl_Connection.Controls.Add(this.lbl_Ch03);
            this.pnl_Connection.Controls.Add(this.lbl_Ch02);
            this.pnl_Connection.Controls.Add(this.lbl_Ch01);
            resources.ApplyResources(this.pnl_Connection, "pnl_Connection");
            this.pnl_Connection.Name = "pnl_Connection";
            // 
            // pcb_12
            // 
            this.pcb_12.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_12, "pcb_12");
            this.pcb_12.Name = "pcb_12";
            this.pcb_12.TabStop = false;
            // 
            // pcb_11
            // 
            this.pcb_11.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_11, "pcb_11");
            this.pcb_11.Name = "pcb_11";
            this.pcb_11.TabStop = false;
            // 
            // pcb_10
            // 
            this.pcb_10.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_10, "pcb_10");
            this.pcb_10.Name = "pcb_10";
            this.pcb_10.TabStop = false;
            // 
            // pcb_09
            // 
            this.pcb_09.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_09, "pcb_09");
            this.pcb_09.Name = "pcb_09";
            this.pcb_09.TabStop = false;
            // 
            // pcb_08
            // 
            this.pcb_08.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_08, "pcb_08");
            this.pcb_08.Name = "pcb_08";
            this.pcb_08.TabStop = false;
            // 
            // pcb_07
            // 
            this.pcb_07.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_07, "pcb_07");
            this.pcb_07.Name = "pcb_07";
            this.pcb_07.TabStop = false;
            // 
            // pcb_06
            // 
            this.pcb_06.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_06, "pcb_06");
            this.pcb_06.Name = "pcb_06";
            this.pcb_06.TabStop = false;
            // 
            // pcb_05
            // 
            this.pcb_05.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_05, "pcb_05");
            this.pcb_05.Name = "pcb_05";
            this.pcb_05.TabStop = false;
            // 
            // pcb_04
            // 
            this.pcb_04.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_04, "pcb_04");
            this.pcb_04.Name = "pcb_04";
            this.pcb_04.TabStop = false;
            // 
            // pcb_03
            // 
            this.pcb_03.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionNA;
            resources.ApplyResources(this.pcb_03, "pcb_03");
            this.pcb_03.Name = "pcb_03";
            this.pcb_03.TabStop = false;
            // 
            // pcb_02
            // 
            this.pcb_02.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionNG;
            resources.ApplyResources(this.pcb_02, "pcb_02");
            this.pcb_02.Name = "pcb_02";
            this.pcb_02.TabStop = false;
            // 
            // pcb_01
            // 
            this.pcb_01.Image = global::MultiChannelAnemomaster.Properties.Resources.ConnectionOK;
            resources.ApplyResources(this.pcb_01, "pcb_01");
            this.pcb_01.Name = "pcb_01";
            this.pcb_01.TabStop = false;
            // 
            // lbl_12State
            // 
            resources.ApplyResources(this.lbl_12State, "lbl_12State");
            this.lbl_12State.Name = "lbl_12State";
            // 
            // lbl_11State
            // 
            resources.ApplyResources(this.lbl_11State, "lbl_11State");
            this.lbl_11State.Name = "lbl_11State";
            // 
            // lbl_10State
            // 
            resources.ApplyResources(this.lbl_10State, "lbl_10State");
            this.lbl_10State.Name = "lbl_10State";
            // 
            // lbl_09State
            // 
            resources.ApplyResources(this.lbl_09State, "lbl_09State");
            this.lbl_09State.Name = "lbl_09State";
            // 
            // lbl_08State
            // 
            resources.ApplyResources(this.lbl_08State, "lbl_08State");
            this.lbl_08State.Name = "lbl_08State";
            // 
            // lbl_07State
            // 
            resources.ApplyResources(this.lbl_07State, "lbl_07State");
            this.lbl_07State.Name = "lbl_07State";
            // 
            // lbl_Ch11_Btn
            // 
            this.lbl_Ch11_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch11_Btn, "lbl_Ch11_Btn");
            this.lbl_Ch11_Btn.Name = "lbl_Ch11_Btn";
            this.lbl_Ch11_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch12_Btn
            // 
            this.lbl_Ch12_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch12_Btn, "lbl_Ch12_Btn");
            this.lbl_Ch12_Btn.Name = "lbl_Ch12_Btn";
            this.lbl_Ch12_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch10_Btn
            // 
            this.lbl_Ch10_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch10_Btn, "lbl_Ch10_Btn");
            this.lbl_Ch10_Btn.Name = "lbl_Ch10_Btn";
            this.lbl_Ch10_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch09_Btn
            // 
            this.lbl_Ch09_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch09_Btn, "lbl_Ch09_Btn");
            this.lbl_Ch09_Btn.Name = "lbl_Ch09_Btn";
            this.lbl_Ch09_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch08_Btn
            // 
            this.lbl_Ch08_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch08_Btn, "lbl_Ch08_Btn");
            this.lbl_Ch08_Btn.Name = "lbl_Ch08_Btn";
            this.lbl_Ch08_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch07_Btn
            // 
            this.lbl_Ch07_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch07_Btn, "lbl_Ch07_Btn");
            this.lbl_Ch07_Btn.Name = "lbl_Ch07_Btn";
            this.lbl_Ch07_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch12
            // 
            resources.ApplyResources(this.lbl_Ch12, "lbl_Ch12");
            this.lbl_Ch12.Name = "lbl_Ch12";
            // 
            // lbl_Ch11
            // 
            resources.ApplyResources(this.lbl_Ch11, "lbl_Ch11");
            this.lbl_Ch11.Name = "lbl_Ch11";
            // 
            // lbl_Ch10
            // 
            resources.ApplyResources(this.lbl_Ch10, "lbl_Ch10");
            this.lbl_Ch10.Name = "lbl_Ch10";
            // 
            // lbl_Ch09
            // 
            resources.ApplyResources(this.lbl_Ch09, "lbl_Ch09");
            this.lbl_Ch09.Name = "lbl_Ch09";
            // 
            // lbl_Ch08
            // 
            resources.ApplyResources(this.lbl_Ch08, "lbl_Ch08");
            this.lbl_Ch08.Name = "lbl_Ch08";
            // 
            // lbl_Ch07
            // 
            resources.ApplyResources(this.lbl_Ch07, "lbl_Ch07");
            this.lbl_Ch07.Name = "lbl_Ch07";
            // 
            // lbl_06State
            // 
            resources.ApplyResources(this.lbl_06State, "lbl_06State");
            this.lbl_06State.Name = "lbl_06State";
            // 
            // lbl_05State
            // 
            resources.ApplyResources(this.lbl_05State, "lbl_05State");
            this.lbl_05State.Name = "lbl_05State";
            // 
            // lbl_04State
            // 
            resources.ApplyResources(this.lbl_04State, "lbl_04State");
            this.lbl_04State.Name = "lbl_04State";
            // 
            // lbl_03State
            // 
            resources.ApplyResources(this.lbl_03State, "lbl_03State");
            this.lbl_03State.Name = "lbl_03State";
            // 
            // lbl_02State
            // 
            resources.ApplyResources(this.lbl_02State, "lbl_02State");
            this.lbl_02State.Name = "lbl_02State";
            // 
            // lbl_01State
            // 
            resources.ApplyResources(this.lbl_01State, "lbl_01State");
            this.lbl_01State.Name = "lbl_01State";
            // 
            // lbl_Ch05_Btn
            // 
            this.lbl_Ch05_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch05_Btn, "lbl_Ch05_Btn");
            this.lbl_Ch05_Btn.Name = "lbl_Ch05_Btn";
            this.lbl_Ch05_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch06_Btn
            // 
            this.lbl_Ch06_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch06_Btn, "lbl_Ch06_Btn");
            this.lbl_Ch06_Btn.Name = "lbl_Ch06_Btn";
            this.lbl_Ch06_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch04_Btn
            // 
            this.lbl_Ch04_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch04_Btn, "lbl_Ch04_Btn");
            this.lbl_Ch04_Btn.Name = "lbl_Ch04_Btn";
            this.lbl_Ch04_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch03_Btn
            // 
            this.lbl_Ch03_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch03_Btn, "lbl_Ch03_Btn");
            this.lbl_Ch03_Btn.Name = "lbl_Ch03_Btn";
            this.lbl_Ch03_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch02_Btn
            // 
            this.lbl_Ch02_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch02_Btn, "lbl_Ch02_Btn");
            this.lbl_Ch02_Btn.Name = "lbl_Ch02_Btn";
            this.lbl_Ch02_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch01_Btn
            // 
            this.lbl_Ch01_Btn.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_Ch01_Btn, "lbl_Ch01_Btn");
            this.lbl_Ch01_Btn.Name = "lbl_Ch01_Btn";
            this.lbl_Ch01_Btn.Click += new System.EventHandler(this.LabelClick);
            // 
            // lbl_Ch06
            // 
            resources.ApplyResources(this.lbl_Ch06, "lbl_Ch06");
            this.lbl_Ch06.Name = "lbl_Ch06";
            // 
            // lbl_Ch05
            // 
            resources.ApplyResources(this.lbl_Ch05, "lbl_Ch05");
            this.lbl_Ch05.Name = "lbl_Ch05";
            // 
            // lbl_Ch04
            // 
            resources.ApplyResources(this.lbl_Ch04, "lbl_Ch04");
            this.lbl_Ch04.Name = "lbl_Ch04";
            // 
            // lbl_Ch03
            // 
            resources.ApplyResources(this.lbl_Ch03, "lbl_Ch03");
            this.lbl_Ch03.Name = "lbl_Ch03";
            // 
            // lbl_Ch02
            // 
            resources.ApplyResources(this.lbl_Ch02, "lbl_Ch02");
            this.lbl_Ch02.Name = "lbl_Ch02";
            // 
            // lbl_Ch01
            // 
            resources.ApplyResources(this.lbl_Ch01, "lbl_Ch01");
            this.lbl_Ch01.Name = "lbl_Ch01";
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // btn_detailcheck
            // 
            resources.ApplyResources(this.btn_detailcheck, "btn_detailcheck");
            this.btn_detailcheck.Name = "btn_detailcheck";
            this.btn_detailcheck.UseVisualStyleBackColor = true;
            this.btn_detailcheck.Click += new System.EventHandler(this.Btn_detailcheck_Click);
            // 
            // SerialNolabel
            // 
            resources.ApplyResources(this.SerialNolabel, "SerialNolabel");
            this.SerialNolabel.Name = "SerialNolabel";
            // 
            // FormConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SerialNolabel);
            this.Controls.Add(this.btn_detailcheck);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.pnl_Connection);
            this.Controls.Add(this.cmb_SelectionHUB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnection";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormConnection_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormConnection_KeyDown);
            this.pnl_Connection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcb_12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_09)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_08)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcb_01)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows フォーム デザイナーで生成されたコード

        private System.Windows.Forms.ComboBox cmb_SelectionHUB;
        private System.Windows.Forms.Panel pnl_Connection;
        private System.Windows.Forms.Label lbl_Ch05_Btn;
        private System.Windows.Forms.Label lbl_Ch06_Btn;
        private System.Windows.Forms.Label lbl_Ch04_Btn;
        private System.Windows.Forms.Label lbl_Ch03_Btn;
        private System.Windows.Forms.Label lbl_Ch02_Btn;
        private System.Windows.Forms.Label lbl_Ch01_Btn;
        private System.Windows.Forms.Label lbl_Ch06;
        private System.Windows.Forms.Label lbl_Ch05;
        private System.Windows.Forms.Label lbl_Ch04;
        private System.Windows.Forms.Label lbl_Ch03;
        private System.Windows.Forms.Label lbl_Ch02;
        private System.Windows.Forms.Label lbl_Ch01;
        private System.Windows.Forms.Label lbl_12State;
        private System.Windows.Forms.Label lbl_11State;
        private System.Windows.Forms.Label lbl_10State;
        private System.Windows.Forms.Label lbl_09State;
        private System.Windows.Forms.Label lbl_08State;
        private System.Windows.Forms.Label lbl_07State;
        private System.Windows.Forms.Label lbl_Ch11_Btn;
        private System.Windows.Forms.Label lbl_Ch12_Btn;
        private System.Windows.Forms.Label lbl_Ch10_Btn;
        private System.Windows.Forms.Label lbl_Ch09_Btn;
        private System.Windows.Forms.Label lbl_Ch08_Btn;
        private System.Windows.Forms.Label lbl_Ch07_Btn;
        private System.Windows.Forms.Label lbl_Ch12;
        private System.Windows.Forms.Label lbl_Ch11;
        private System.Windows.Forms.Label lbl_Ch10;
        private System.Windows.Forms.Label lbl_Ch09;
        private System.Windows.Forms.Label lbl_Ch08;
        private System.Windows.Forms.Label lbl_Ch07;
        private System.Windows.Forms.Label lbl_06State;
        private System.Windows.Forms.Label lbl_05State;
        private System.Windows.Forms.Label lbl_04State;
        private System.Windows.Forms.Label lbl_03State;
        private System.Windows.Forms.Label lbl_02State;
        private System.Windows.Forms.Label lbl_01State;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.PictureBox pcb_12;
        private System.Windows.Forms.PictureBox pcb_11;
        private System.Windows.Forms.PictureBox pcb_10;
        private System.Windows.Forms.PictureBox pcb_09;
        private System.Windows.Forms.PictureBox pcb_08;
        private System.Windows.Forms.PictureBox pcb_07;
        private System.Windows.Forms.PictureBox pcb_06;
        private System.Windows.Forms.PictureBox pcb_05;
        private System.Windows.Forms.PictureBox pcb_04;
        private System.Windows.Forms.PictureBox pcb_03;
        private System.Windows.Forms.PictureBox pcb_02;
        private System.Windows.Forms.PictureBox pcb_01;
        private System.Windows.Forms.Button btn_detailcheck;
        private System.Windows.Forms.Label SerialNolabel;
    }
}
