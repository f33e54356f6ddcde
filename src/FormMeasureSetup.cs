/*
 * Shows the measurement settings dialog. On construction it copies the static DataConfig values
 * into the text boxes, radio buttons, check boxes and numeric box, and on OK it parses them back
 * into DataConfig before closing. The three sampling boxes are kept consistent as focus leaves
 * each one: the interval is clamped to 0.1–6553.5 and cut to one decimal, the count is clamped to
 * 1–65535, and the time is either recomputed as interval times count or used to derive the count.
 * Every close goes through FormClosing, whether it comes from a button or the window frame. That
 * handler compares the controls against DataConfig and asks DC_NonSaveDialog before any difference
 * is discarded.
 */
using System;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// 計測設定画面
    /// </summary>
    public class FormMeasureSetup : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lbl_SamplingInterval;
        private System.Windows.Forms.Label lbl_SamplingTime;
        private System.Windows.Forms.Label lbl_SamplingNum;
        private System.Windows.Forms.GroupBox gpb_WindUnit;
        private System.Windows.Forms.RadioButton rbtn_WindUnitFPM;
        private System.Windows.Forms.RadioButton rbtn_WindUnitMS;
        private System.Windows.Forms.GroupBox gpb_TempUnit;
        private System.Windows.Forms.RadioButton rbtn_TempUnitF;
        private System.Windows.Forms.RadioButton rbtn_TempUnitC;
        private System.Windows.Forms.CheckBox ckb_AverageMode;
        private System.Windows.Forms.CheckBox ckb_ExternalTrigger;
        private System.Windows.Forms.CheckBox ckb_DataSave;
        /// <summary>
        /// Range 1–99, closed to typing and starting at 1, as set in InitializeComponent. It is
        /// enabled only while ckb_AverageMode is checked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nud_AverageMode;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// The interval, count and time boxes are linked through their Leave handlers, so leaving
        /// one of them may rewrite the others.
        /// </summary>
        private System.Windows.Forms.TextBox txb_SamplingInterval;
        private System.Windows.Forms.TextBox txb_SamplingNum;
        private System.Windows.Forms.TextBox txb_SamplingTime;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 計測設定コンストラクタ
        /// </summary>
        public FormMeasureSetup()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            this.InitializeComponent();
            // Runs after InitializeComponent, so it replaces any icon the resource file applied
            // there.
            this.Icon = Properties.Resources.MultiAnemo;
            // Parses the hexadecimal code point in hexValue into a single character and makes it
            // the whole label of the Fahrenheit button, replacing the text set from resources in
            // InitializeComponent.
            string hexValue = "2109";
            int intValue = Convert.ToInt32(hexValue, 16);
            char charValue = Convert.ToChar(intValue);
            rbtn_TempUnitF.Text = charValue.ToString();

            //設定値をコントロールへ
            DataConfigSetup();
            //平均件数を表示状態へ
            AverageModeChecked();
        }
        //[OK]ボタンクリックイベント
        private void Btn_Save_Click(object sender, EventArgs e)
        {
            //コントロールの値に不整合がないか
            if (!txb_ValueCheck())
            {
                // If any box fails to parse as a decimal, the dialog stays open and DataConfig is
                // left untouched. Range limits are not rechecked here; only the Leave handlers
                // apply them.
                DialogResult result = MessageBox.Show(
                Properties.Resources.MSG_DIFFERENT_VALUE,
                Properties.Resources.MSG_ERROR_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
            else
            {
                //値をデータ格納用フィールドへセット
                DataConfig.dc_SamplingInterval = decimal.Parse(txb_SamplingInterval.Text);
                // The count is stored as parsed, as a decimal. The count box's key filter limits
                // typed input to digits.
                DataConfig.dc_SamplingNumber = decimal.Parse(txb_SamplingNum.Text);
                DataConfig.dc_SamplingTime = decimal.Parse(txb_SamplingTime.Text);
                // Saved even when the average check box is cleared, because the disabled box still
                // holds its last value.
                DataConfig.dc_AverageMode = nud_AverageMode.Value;
                if (rbtn_WindUnitMS.Checked)
                {
                    // 0 stands for the m/s button and 1 for the other one. DataConfigSetup and
                    // FormClosing read the same encoding.
                    DataConfig.dc_WindSpeedUnit = 0;
                }
                else
                {
                    DataConfig.dc_WindSpeedUnit = 1;
                }
                if (rbtn_TempUnitC.Checked)
                {
                    // 0 stands for the Celsius button and 1 for Fahrenheit, matching
                    // DataConfigSetup and FormClosing.
                    DataConfig.dc_TempratureUnit = 0;
                }
                else
                {
                    DataConfig.dc_TempratureUnit = 1;
                }
                if (ckb_AverageMode.Checked)
                {
                    // Each check box is stored as 1 when checked and 0 when cleared.
                    DataConfig.dc_flg_AverageMode = 1;
                }
                else
                {
                    DataConfig.dc_flg_AverageMode = 0;
                }
                if (ckb_ExternalTrigger.Checked)
                {
                    DataConfig.dc_flg_Trigger = 1;
                }
                else
                {
                    DataConfig.dc_flg_Trigger = 0;
                }
                if (ckb_DataSave.Checked)
                {
                    DataConfig.dc_flg_MeasureSave = 1;
                }
                else
                {
                    DataConfig.dc_flg_MeasureSave = 0;
                }
                // DataConfig is fully updated before Close, so FormClosing finds no differences
                // and the form closes without asking.
                this.Close();
            }
        }
        //[キャンセル]ボタンクリックイベント
        private void Btn_Close_Click(object sender, EventArgs e)
        {
            //変更がある場合は再度確認する処理を行う（FormClosingイベントを参照）
            this.Close();
        }
        //フォーム終了時のイベント
        private void FormMeasureSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            //変更があったフラグ
            bool changed = false;
            // Each test can set changed but none clears it, so one difference is enough; all tests
            // still run.
            try
            {
                //計測条件（採集時間）が変更されたか
                if (DataConfig.dc_SamplingInterval != decimal.Parse(txb_SamplingInterval.Text))
                {
                    //変更があった場合はフラグをTrue
                    changed = true;
                }
                //計測条件（採集回数）が変更されたか
                if (DataConfig.dc_SamplingNumber != decimal.Parse(txb_SamplingNum.Text))
                {
                    //変更があった場合はフラグをTrue
                    changed = true;
                }
                //計測時間が変更されたか
                if (DataConfig.dc_SamplingTime != decimal.Parse(txb_SamplingTime.Text))
                {
                    //変更があった場合はフラグをTrue
                    changed = true;
                }
                //平均件数が変更されたか
                if (DataConfig.dc_AverageMode != nud_AverageMode.Value)
                {
                    //変更があった場合はフラグをTrue
                    changed = true;
                }
                //速度単位が変更されたか
                if (rbtn_WindUnitMS.Checked)
                {
                    // A stored unit other than 0 or 1 is shown as m/s by DataConfigSetup but is
                    // counted as a change here.
                    if (DataConfig.dc_WindSpeedUnit != 0)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                else
                {
                    if (DataConfig.dc_WindSpeedUnit != 1)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                //温度単位
                if (rbtn_TempUnitC.Checked)
                {
                    if (DataConfig.dc_TempratureUnit != 0)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                else
                {
                    if (DataConfig.dc_TempratureUnit != 1)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                //平均件数利用が変更されたか
                if (ckb_AverageMode.Checked)
                {
                    if (DataConfig.dc_flg_AverageMode != 1)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                else
                {
                    if (DataConfig.dc_flg_AverageMode != 0)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                //外部トリガーが変更されたか
                if (ckb_ExternalTrigger.Checked)
                {
                    if (DataConfig.dc_flg_Trigger != 1)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                else
                {
                    if (DataConfig.dc_flg_Trigger != 0)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                //計測データ保存が変更されたか
                if (ckb_DataSave.Checked)
                {
                    if (DataConfig.dc_flg_MeasureSave != 1)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
                else
                {
                    if (DataConfig.dc_flg_MeasureSave != 0)
                    {
                        //変更があった場合はフラグをTrue
                        changed = true;
                    }
                }
            }
            catch
            {
                // A box that no longer parses, for example after being emptied, is treated as a
                // change so the user is asked before the input is lost.
                changed = true;
            }
            if (changed)
            {
                // Cancel from the confirmation keeps the form open. Any other result lets it close
                // without writing the controls back to DataConfig.
                if (DataConfig.DC_NonSaveDialog() == DialogResult.Cancel)
                {
                    //確認しない場合はキャンセル扱い
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Checkeイベント（平均件数利用）
        /// </summary>
        private void Ckb_AverageMode_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the count box's enabled state in step with the check box whenever the user
            // toggles it.
            AverageModeChecked();
        }
        /// <summary>
        /// Checkedイベント
        /// </summary>
        private void AverageModeChecked()
        {
            // While disabled, the count box keeps its value; Save and FormClosing still read it.
            if (ckb_AverageMode.Checked)
            {
                nud_AverageMode.Enabled = true;
            }
            else
            {
                nud_AverageMode.Enabled = false;
            }
        }
        /// <summary>
        /// コンフィグデータをセット
        /// </summary>
        private void DataConfigSetup()
        {
            // Values are written with decimal.ToString in the current culture, which is the form
            // decimal.Parse reads back in Save and FormClosing.
            txb_SamplingInterval.Text = DataConfig.dc_SamplingInterval.ToString();
            txb_SamplingNum.Text = DataConfig.dc_SamplingNumber.ToString();
            txb_SamplingTime.Text = DataConfig.dc_SamplingTime.ToString();
            // NumericUpDown throws when given a value outside its 1–99 range, so the stored count
            // must already lie in that range.
            nud_AverageMode.Value = DataConfig.dc_AverageMode;
            // Any stored value other than 1 selects m/s.
            if (DataConfig.dc_WindSpeedUnit == 1)
            {
                rbtn_WindUnitFPM.Checked = true;
            }
            else
            {
                rbtn_WindUnitMS.Checked = true;
            }
            if (DataConfig.dc_TempratureUnit == 1)
            {
                rbtn_TempUnitF.Checked = true;
            }
            else
            {
                rbtn_TempUnitC.Checked = true;
            }
            // Setting Checked raises CheckedChanged only when the state actually changes, which is
            // why the constructor also calls AverageModeChecked.
            if (DataConfig.dc_flg_AverageMode == 1)
            {
                ckb_AverageMode.Checked = true;
            }
            else
            {
                ckb_AverageMode.Checked = false;
            }
            if (DataConfig.dc_flg_Trigger == 1)
            {
                ckb_ExternalTrigger.Checked = true;
            }
            else
            {
                ckb_ExternalTrigger.Checked = false;
            }
            if (DataConfig.dc_flg_MeasureSave == 1)
            {
                ckb_DataSave.Checked = true;
            }
            else
            {
                ckb_DataSave.Checked = false;
            }
        }
        //txb_SamplingInterval leave Event
        private void txb_SamplingInterval_Leave(object sender, EventArgs e)
        {
            // If any box fails to parse, nothing is adjusted and no message appears; Save reports
            // the problem later.
            try
            {
                if (txb_ValueCheck())
                {
                    decimal interval = decimal.Parse(txb_SamplingInterval.Text);
                    decimal num = decimal.Parse(txb_SamplingNum.Text);
                    // 6553.5 is 65535 tenths, matching the count limit below.
                    if (interval > (decimal)6553.5)
                    {
                        txb_SamplingInterval.Text = "6553.5";
                        interval = (decimal)6553.5;
                    }
                    else if (interval < (decimal)0.1)
                    {
                        txb_SamplingInterval.Text = "0.1";
                        interval = 0.1M;
                    }
                    else
                    {
                        // In-range values are truncated to one decimal: 0.25 becomes 2.5, which
                        // floors to 2, giving 0.2.
                        interval = Math.Floor(interval * 10) / 10;
                        txb_SamplingInterval.Text = interval.ToString();
                    }
                    // The count is clamped but not rounded, so a fractional count stays as it is.
                    if (num > 65535)
                    {
                        txb_SamplingNum.Text = "65535";
                        num = 65535;
                    }
                    else if (num < 1)
                    {
                        txb_SamplingNum.Text = "1";
                        num = 1M;
                    }
                    // Example: an interval of 0.2 and a count of 10 give a time of 2.0.
                    decimal time = interval * num;
                    txb_SamplingTime.Text = time.ToString();
                }
            }
            catch
            {
                // Any exception during the adjustment shows the same invalid-value message that
                // Save uses.
                DialogResult result = MessageBox.Show(
                Properties.Resources.MSG_DIFFERENT_VALUE,
                Properties.Resources.MSG_ERROR_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }
        //txb_SamplingNum leave Event
        private void txb_SamplingNum_Leave(object sender, EventArgs e)
        {
            // Repeats the interval handler's steps exactly, so leaving either box normalises both
            // and rewrites the time. txb_SamplingTime_Leave also calls this method directly with
            // null arguments, which it never reads.
            try
            {
                if (txb_ValueCheck())
                {
                    decimal interval = decimal.Parse(txb_SamplingInterval.Text);
                    decimal num = decimal.Parse(txb_SamplingNum.Text);
                    if (interval > (decimal)6553.5)
                    {
                        txb_SamplingInterval.Text = "6553.5";
                        interval = (decimal)6553.5;
                    }
                    else if (interval < (decimal)0.1)
                    {
                        txb_SamplingInterval.Text = "0.1";
                        interval = 0.1M;
                    }
                    else
                    {
                        interval = Math.Floor(interval * 10) / 10;
                        txb_SamplingInterval.Text = interval.ToString();
                    }
                    if (num > 65535)
                    {
                        txb_SamplingNum.Text = "65535";
                        num = 65535;
                    }
                    else if (num < 1)
                    {
                        txb_SamplingNum.Text = "1";
                        num = 1M;
                    }
                    decimal time = interval * num;
                    txb_SamplingTime.Text = time.ToString();
                }
            }
            catch
            {
                DialogResult result = MessageBox.Show(
                Properties.Resources.MSG_DIFFERENT_VALUE,
                Properties.Resources.MSG_ERROR_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }
        //txb_SamplingTime leave Event
        private void txb_SamplingTime_Leave(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other two handlers, this one treats time as the input and derives the
                // count from it.
                if (txb_ValueCheck())
                {
                    decimal interval = decimal.Parse(txb_SamplingInterval.Text);
                    decimal time = decimal.Parse(txb_SamplingTime.Text);
                    if (interval > (decimal)6553.5)
                    {
                        txb_SamplingInterval.Text = "6553.5";
                        interval = (decimal)6553.5;
                    }
                    else if (interval < (decimal)0.1)
                    {
                        txb_SamplingInterval.Text = "0.1";
                        interval = 0.1M;
                    }
                    else
                    {
                        interval = Math.Floor(interval * 10) / 10;
                        txb_SamplingInterval.Text = interval.ToString();
                    }
                    // 429483622.5 is the largest interval, 6553.5, times the largest count, 65535,
                    // so it is the longest time the other two boxes can produce.
                    if (time > 429483622.5M)
                    {
                        txb_SamplingTime.Text = (429483622.5M).ToString();
                        time = 429483622.5M;
                    }
                    else if (time < (decimal)0.1)
                    {
                        txb_SamplingTime.Text = "0.1";
                        time = (decimal)0.1;
                    }
                    else
                    {
                        // Truncated to one decimal in the same way as the interval, for example
                        // 3.27 becomes 3.2.
                        time = Math.Floor(time * 10) / 10;
                        txb_SamplingTime.Text = time.ToString();
                    }
                    // A time shorter than one interval is raised to exactly one interval, which
                    // gives a count of 1.
                    if (interval > time)
                    {
                        time = interval;
                        txb_SamplingTime.Text = txb_SamplingInterval.Text;
                    }
                    // Example: an interval of 0.5 and a time of 3.2 give 6.4. The cast below
                    // truncates this to 6, and the call to txb_SamplingNum_Leave then rewrites the
                    // time as 0.5 × 6 = 3.0, so the time shown becomes a whole multiple of the
                    // interval.
                    decimal num = (time / interval);
                    if (num > 65535)
                    {
                        // Reached only when time divided by interval exceeds 65535, for example
                        // the maximum time with an interval of 0.1.
                        num = 65535;
                    }
                    txb_SamplingNum.Text = ((int)num).ToString();
                    // Rechecks both boxes and recomputes the time from the new count.
                    txb_SamplingNum_Leave(null,null);
                }
            }
            catch
            {
                DialogResult result = MessageBox.Show(
                Properties.Resources.MSG_DIFFERENT_VALUE,
                Properties.Resources.MSG_ERROR_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 値チェック
        /// </summary>
        /// <returns>True:チェックOK</returns>
        private bool txb_ValueCheck()
        {
            // di only receives the parse results. The method only reports whether all three boxes
            // hold decimals and performs no range check.
            decimal di;
            if (!decimal.TryParse(txb_SamplingInterval.Text, out di))
                return false;
            if (!decimal.TryParse(txb_SamplingNum.Text, out di))
                return false;
            if (!decimal.TryParse(txb_SamplingTime.Text, out di))
                return false;
            return true;
        }
        //TextBoxの入力値を制限する処理
        private void txb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any character other than a digit, backspace or '.' is marked handled, so the box
            // never inserts it.
            if ((e.KeyChar < '0' || e.KeyChar > '9'))
            {
                //バックスペースキー
                if (e.KeyChar == (char)Keys.Back) return;
                //小数点
                if (e.KeyChar == '.') return;
                e.Handled = true;
            }
        }
        //TextBoxの入力値を制限する処理(採集回数用)
        private void txb_Num_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter without '.', so typed input in the count box is whole numbers only.
            if ((e.KeyChar < '0' || e.KeyChar > '9'))
            {
                //バックスペースキー
                if (e.KeyChar == (char)Keys.Back) return;
                e.Handled = true;
            }
        }
        /// <summary> 
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds toolTip1, which InitializeComponent created, so disposing it
            // releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMeasureSetup));
            this.lbl_SamplingInterval = new System.Windows.Forms.Label();
            this.lbl_SamplingTime = new System.Windows.Forms.Label();
            this.lbl_SamplingNum = new System.Windows.Forms.Label();
            this.gpb_WindUnit = new System.Windows.Forms.GroupBox();
            this.rbtn_WindUnitFPM = new System.Windows.Forms.RadioButton();
            this.rbtn_WindUnitMS = new System.Windows.Forms.RadioButton();
            this.gpb_TempUnit = new System.Windows.Forms.GroupBox();
            this.rbtn_TempUnitF = new System.Windows.Forms.RadioButton();
            this.rbtn_TempUnitC = new System.Windows.Forms.RadioButton();
            this.ckb_AverageMode = new System.Windows.Forms.CheckBox();
            this.ckb_ExternalTrigger = new System.Windows.Forms.CheckBox();
            this.ckb_DataSave = new System.Windows.Forms.CheckBox();
            this.nud_AverageMode = new System.Windows.Forms.NumericUpDown();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txb_SamplingInterval = new System.Windows.Forms.TextBox();
            this.txb_SamplingNum = new System.Windows.Forms.TextBox();
            this.txb_SamplingTime = new System.Windows.Forms.TextBox();
            this.gpb_WindUnit.SuspendLayout();
            this.gpb_TempUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_AverageMode)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_SamplingInterval
            // 
            resources.ApplyResources(this.lbl_SamplingInterval, "lbl_SamplingInterval");
            this.lbl_SamplingInterval.Name = "lbl_SamplingInterval";
            // 
            // lbl_SamplingTime
            // 
            resources.ApplyResources(this.lbl_SamplingTime, "lbl_SamplingTime");
            this.lbl_SamplingTime.Name = "lbl_SamplingTime";
            // 
            // lbl_SamplingNum
            // 
            resources.ApplyResources(this.lbl_SamplingNum, "lbl_SamplingNum");
            this.lbl_SamplingNum.Name = "lbl_SamplingNum";
            // 
            // gpb_WindUnit
            // 
            this.gpb_WindUnit.Controls.Add(this.rbtn_WindUnitFPM);
            this.gpb_WindUnit.Controls.Add(this.rbtn_WindUnitMS);
            resources.ApplyResources(this.gpb_WindUnit, "gpb_WindUnit");
            this.gpb_WindUnit.Name = "gpb_WindUnit";
            this.gpb_WindUnit.TabStop = false;
            // 
            // rbtn_WindUnitFPM
            // 
            resources.ApplyResources(this.rbtn_WindUnitFPM, "rbtn_WindUnitFPM");
            this.rbtn_WindUnitFPM.Name = "rbtn_WindUnitFPM";
            this.rbtn_WindUnitFPM.TabStop = true;
            this.rbtn_WindUnitFPM.UseVisualStyleBackColor = true;
            // 
            // rbtn_WindUnitMS
            // 
            resources.ApplyResources(this.rbtn_WindUnitMS, "rbtn_WindUnitMS");
            this.rbtn_WindUnitMS.Checked = true;
            this.rbtn_WindUnitMS.Name = "rbtn_WindUnitMS";
            this.rbtn_WindUnitMS.TabStop = true;
            this.rbtn_WindUnitMS.UseVisualStyleBackColor = true;
            // 
            // gpb_TempUnit
            // 
            this.gpb_TempUnit.Controls.Add(this.rbtn_TempUnitF);
            this.gpb_TempUnit.Controls.Add(this.rbtn_TempUnitC);
            resources.ApplyResources(this.gpb_TempUnit, "gpb_TempUnit");
            this.gpb_TempUnit.Name = "gpb_TempUnit";
            this.gpb_TempUnit.TabStop = false;
            // 
            // rbtn_TempUnitF
            // 
            resources.ApplyResources(this.rbtn_TempUnitF, "rbtn_TempUnitF");
            this.rbtn_TempUnitF.Name = "rbtn_TempUnitF";
            this.rbtn_TempUnitF.TabStop = true;
            this.rbtn_TempUnitF.UseVisualStyleBackColor = true;
            // 
            // rbtn_TempUnitC
            // 
            resources.ApplyResources(this.rbtn_TempUnitC, "rbtn_TempUnitC");
            this.rbtn_TempUnitC.Checked = true;
            this.rbtn_TempUnitC.Name = "rbtn_TempUnitC";
            this.rbtn_TempUnitC.TabStop = true;
            this.rbtn_TempUnitC.UseVisualStyleBackColor = true;
            // 
            // ckb_AverageMode
            // 
            resources.ApplyResources(this.ckb_AverageMode, "ckb_AverageMode");
            this.ckb_AverageMode.Name = "ckb_AverageMode";
            this.ckb_AverageMode.UseVisualStyleBackColor = true;
            this.ckb_AverageMode.CheckedChanged += new System.EventHandler(this.Ckb_AverageMode_CheckedChanged);
            // 
            // ckb_ExternalTrigger
            // 
            resources.ApplyResources(this.ckb_ExternalTrigger, "ckb_ExternalTrigger");
            this.ckb_ExternalTrigger.Name = "ckb_ExternalTrigger";
            this.ckb_ExternalTrigger.UseVisualStyleBackColor = true;
            // 
            // ckb_DataSave
            // 
            resources.ApplyResources(this.ckb_DataSave, "ckb_DataSave");
            this.ckb_DataSave.Name = "ckb_DataSave";
            this.ckb_DataSave.UseVisualStyleBackColor = true;
            // 
            // nud_AverageMode
            // 
            resources.ApplyResources(this.nud_AverageMode, "nud_AverageMode");
            this.nud_AverageMode.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nud_AverageMode.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_AverageMode.Name = "nud_AverageMode";
            this.nud_AverageMode.ReadOnly = true;
            this.nud_AverageMode.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btn_Save
            // 
            resources.ApplyResources(this.btn_Save, "btn_Save");
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // txb_SamplingInterval
            // 
            resources.ApplyResources(this.txb_SamplingInterval, "txb_SamplingInterval");
            this.txb_SamplingInterval.Name = "txb_SamplingInterval";
            this.txb_SamplingInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txb_SamplingInterval.Leave += new System.EventHandler(this.txb_SamplingInterval_Leave);
            // 
            // txb_SamplingNum
            // 
            resources.ApplyResources(this.txb_SamplingNum, "txb_SamplingNum");
            this.txb_SamplingNum.Name = "txb_SamplingNum";
            this.txb_SamplingNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_Num_KeyPress);
            this.txb_SamplingNum.Leave += new System.EventHandler(this.txb_SamplingNum_Leave);
            // 
            // txb_SamplingTime
            // 
            resources.ApplyResources(this.txb_SamplingTime, "txb_SamplingTime");
            this.txb_SamplingTime.Name = "txb_SamplingTime";
            this.txb_SamplingTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txb_SamplingTime.Leave += new System.EventHandler(this.txb_SamplingTime_Leave);
            // 
            // FormMeasureSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.nud_AverageMode);
            this.Controls.Add(this.ckb_DataSave);
            this.Controls.Add(this.ckb_ExternalTrigger);
            this.Controls.Add(this.ckb_AverageMode);
            this.Controls.Add(this.gpb_TempUnit);
            this.Controls.Add(this.gpb_WindUnit);
            this.Controls.Add(this.lbl_SamplingNum);
            this.Controls.Add(this.lbl_SamplingTime);
            this.Controls.Add(this.lbl_SamplingInterval);
            this.Controls.Add(this.txb_SamplingInterval);
            this.Controls.Add(this.txb_SamplingTime);
            this.Controls.Add(this.txb_SamplingNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMeasureSetup";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMeasureSetup_FormClosing);
            this.gpb_WindUnit.ResumeLayout(false);
            this.gpb_WindUnit.PerformLayout();
            this.gpb_TempUnit.ResumeLayout(false);
            this.gpb_TempUnit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_AverageMode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
