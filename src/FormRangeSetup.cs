/*
 * Edits the graph's axis settings held in static DataConfig fields: the two Y-axis unit selections
 * with an Auto/Manual mode, the X-axis point count, and an X-axis minimum/maximum pair. The
 * constructor copies the stored values into the controls, the Leave handlers pull typed values
 * back into range, and Save validates, writes everything back to DataConfig and closes. Closing by
 * any route compares the controls with DataConfig and, if anything differs, asks through
 * DataConfig.DC_NonSaveDialog, which can cancel the close. Because Save writes before it closes, a
 * saved form closes without that prompt.
 */
using System;
using System.Windows.Forms;

using MultiChannelAnemomaster.Properties;

namespace MultiChannelAnemomaster
{
    public partial class FormRangeSetup : Form
    {
        public FormRangeSetup()  //コンストラクタ
        {
            InitializeComponent();
            this.Icon = Resources.MultiAnemo;
            InitSetup();
            // InitSetup may check only rbtn_Manual, which does not raise rbtn_Auto's
            // CheckedChanged, so the combo enabled state is set here directly to match whichever
            // button ended up checked.
            AutoToManual(rbtn_Auto.Checked);
            // The min/max boxes are filled after InitSetup; their Leave handlers only run when
            // focus leaves them, so the stored values are shown without any clamping.
            txb_Minimum.Text = DataConfig.dc_Xaxis_Minimum.ToString();
            txb_Maximum.Text = DataConfig.dc_Xaxis_Maximum.ToString();
        }

        //Auto/Manual RadioButton
        private void Rbtn_Auto_CheckedChanged(object sender, EventArgs e)
        {
            AutoToManual(rbtn_Auto.Checked);
        }

        //SAVE Click
        private void Btn_Save_Click(object sender, EventArgs e)
        {

            //設定が正常な範囲にあるか判定
            try
            {
                // Both texts must parse, and the span max - min must be 1 to 1000; for example min
                // 0, max 1000 passes, while min 0, max 1001 or min 10, max 10 is rejected. Empty
                // or overlong text throws and lands in the catch below, which reports the same
                // message and leaves the form open with nothing saved.
                int max = int.Parse(txb_Maximum.Text);
                int min = int.Parse(txb_Minimum.Text);
                if (max - min > 1000 || max - min < 1)
                {
                    DataConfig.WriteLineFunc("正常な設定が入力されていません。");
                    return;
                }
            }
            catch
            {
                DataConfig.WriteLineFunc("正常な設定が入力されていません。");
                return;
            }

            //設定が正常な範囲にあるか判定
            try
            {
                // The point count must lie in 1 to 1000; a failed parse is reported the same way
                // and also returns before any write.
                int num = int.Parse(cmb_Xaxis.Text);
                if (num > 1000 || num < 1)
                {
                    DataConfig.WriteLineFunc("正常な設定が入力されていません。");
                    return;
                }
            }
            catch
            {
                DataConfig.WriteLineFunc("正常な設定が入力されていません。");
                return;
            }


            // Nothing is written until both checks pass, so a rejected Save leaves DataConfig
            // untouched.
            DataConfig.dc_SelectionIndexV = cmb_V.SelectedIndex;
            DataConfig.dc_SelectionIndexT = cmb_T.SelectedIndex;
            if (rbtn_Auto.Checked)
            {
                DataConfig.dc_AutoManual = 0;   //Auto
            }
            else
            {
                DataConfig.dc_AutoManual = 1;   //Manual
            }

            // These texts were already proven to parse by the checks above, so the second parse
            // here cannot throw.
            DataConfig.GRAPHXMAXI = int.Parse(cmb_Xaxis.Text);

            DataConfig.dc_Xaxis_Minimum = int.Parse(txb_Minimum.Text);
            DataConfig.dc_Xaxis_Maximum = int.Parse(txb_Maximum.Text);

            // Closing after the writes means FormRangeSetup_FormClosing finds no differences and
            // skips the unsaved-changes prompt.
            this.Close();
        }
        //CLOSE Click
        private void Btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 処理
        //フォームクローズ 
        private void FormRangeSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Becomes true when any control no longer matches DataConfig; an unparsable min or max
            // text counts as a change.
            bool SettingAfter = false;

            if ((DataConfig.dc_SelectionIndexV != cmb_V.SelectedIndex))
            {
                SettingAfter = true;

            }
            if ((DataConfig.dc_SelectionIndexT != cmb_T.SelectedIndex))
            {
                SettingAfter = true;
            }
            // The radio pair maps to dc_AutoManual as 0 for Auto and 1 for Manual, the same
            // encoding Save and InitSetup use.
            if (rbtn_Auto.Checked)
            {
                if (DataConfig.dc_AutoManual != 0)
                {
                    SettingAfter = true;
                }
            }
            else
            {
                if (DataConfig.dc_AutoManual != 1)
                {
                    SettingAfter = true;
                }
            }

            // This compares numbers, as Save stores them, so "050" against a stored 50 is no change.
            if (!int.TryParse(cmb_Xaxis.Text, out int points) || DataConfig.GRAPHXMAXI != points)
            {
                SettingAfter = true;
            }


            try
            {
                if ((DataConfig.dc_Xaxis_Minimum != int.Parse(txb_Minimum.Text)))
                {
                    SettingAfter = true;
                }
            }
            catch
            {
                SettingAfter = true;
            }

            try
            {
                if ((DataConfig.dc_Xaxis_Maximum != int.Parse(txb_Maximum.Text)))
                {
                    SettingAfter = true;
                }
            }
            catch
            {
                SettingAfter = true;
            }

            if (SettingAfter)
            {
                // Only a Cancel result from the prompt keeps the form open; any other result lets
                // the close go ahead without saving.
                if (DataConfig.DC_NonSaveDialog() == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }



        }

        #endregion

        #region 関数
        //初期化
        private void InitSetup()
        {
            //フォームの表示（初期設定）

            if (DataConfig.dc_TempratureUnit == 1)
            {
                // A unit flag of 1 fills the combos from Item_F and Item_FPM; any other value uses
                // Item_C and Item_MS.
                cmb_T.Items.AddRange(DataConfig.Item_F);
            }
            else
            {
                cmb_T.Items.AddRange(DataConfig.Item_C);
            }

            if (DataConfig.dc_WindSpeedUnit == 1)
            {
                cmb_V.Items.AddRange(DataConfig.Item_FPM);
            }
            else
            {
                cmb_V.Items.AddRange(DataConfig.Item_MS);
            }

            // The items must be added first: setting SelectedIndex outside the item range throws,
            // while -1 leaves the combo with no selection.
            cmb_V.SelectedIndex = DataConfig.dc_SelectionIndexV;
            cmb_T.SelectedIndex = DataConfig.dc_SelectionIndexT;
            if (DataConfig.dc_AutoManual == 0)
            {
                rbtn_Auto.Checked = true;
            }
            else
            {
                rbtn_Manual.Checked = true;
            }

            // cmb_Xaxis is editable, so its Text holds the stored count even when it matches none
            // of the resource items.
            cmb_Xaxis.Text = DataConfig.GRAPHXMAXI.ToString();
        }

        /// <summary>
        /// Auto mode disables both unit combos so their selections cannot be changed; Manual
        /// enables them.
        /// </summary>
        private void AutoToManual(bool Checked)
        {
            //Checked -- Auto
            if (Checked)
            {
                cmb_V.Enabled = false;
                cmb_T.Enabled = false;
            }
            else
            {
                cmb_V.Enabled = true;
                cmb_T.Enabled = true;
            }
        }
        #endregion

        //Xaxis DisplayRange
        private void rbtn_Number_CheckedChanged(object sender, EventArgs e)
        {
            XaxisEnabled();
        }

        private void rbtn_minmax_CheckedChanged(object sender, EventArgs e)
        {
            XaxisEnabled();
        }

        /// <summary>
        /// The two radio buttons decide which X-axis input is editable: the point-count combo or
        /// the min/max boxes.
        /// </summary>
        private void XaxisEnabled()
        {
            cmb_Xaxis.Enabled = rbtn_Number.Checked;
            txb_Maximum.Enabled = rbtn_minmax.Checked;
            txb_Minimum.Enabled = rbtn_minmax.Checked;
        }

        //0～9,Backspaceのみ
        private void txb_KeyPress(object sender, KeyPressEventArgs e)
        {
            //数値・バックスペース（8)以外の入力は拒否する
            if ((('0' <= e.KeyChar) && (e.KeyChar <= '9')) == false)
            {
                // Any non-digit other than backspace (0x08) is marked handled and dropped, so a
                // minus sign cannot be typed and typed values stay non-negative.
                if (e.KeyChar == 0x08)
                {
                    return;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        //Xaxis 表示領域を超えたら自動調整
        private void txb_Minimum_Leave(object sender, EventArgs e)
        {
            // An empty box is left alone so it can be cleared without touching the other box;
            // non-numeric text in either box also stops the adjustment.
            if (txb_Minimum.Text == "")
            {
                return;
            }
            int min;
            int max;
            if (!int.TryParse(txb_Minimum.Text, out min) || !int.TryParse(txb_Maximum.Text, out max))
            {
                return;
            }
            // Keeps the span within 1 to 1000 by moving the maximum: min 50, max 2000 becomes max
            // 1050, and min 300, max 200 becomes max 301.
            if ((max - min) > 1000)
            {
                max = min + 1000;
            }
            if ((max - min) < 1)
            {
                max = min + 1;
            }
            txb_Maximum.Text = max.ToString();
        }

        private void txb_Maximum_Leave(object sender, EventArgs e)
        {
            if (txb_Maximum.Text == "")
            {
                return;
            }
            int min;
            int max;
            if (!int.TryParse(txb_Minimum.Text, out min) || !int.TryParse(txb_Maximum.Text, out max))
            {
                return;
            }
            // Here the minimum moves instead: max 2000, min 50 gives min 1000, and max 5, min 10
            // gives min 4.
            if ((max - min) > 1000)
            {
                min = max - 1000;
            }
            if ((max - min) < 1)
            {
                // A maximum below 1 is raised to 1 first, so min 0, max 0 becomes max 1, min 0.
                if (max < 1)
                {
                    max = 1;
                    txb_Maximum.Text = max.ToString();
                }
                min = max - 1;
            }
            txb_Minimum.Text = min.ToString();
        }

        private void cmb_Xaxis_Leave(object sender, EventArgs e)
        {
            try
            {
                // Values are clamped to 5..1000, for example 3 becomes 5 and 1500 becomes 1000.
                // Text that fails to parse, such as a digit string too large for an int, is
                // replaced with 1000, while an empty box is restored to the stored GRAPHXMAXI.
                int no = int.Parse(cmb_Xaxis.Text);
                if (no > 1000)
                {
                    cmb_Xaxis.Text = "1000";
                }
                else if (no < 5)
                {
                    cmb_Xaxis.Text = "5";
                }

            }
            catch
            {
                if (cmb_Xaxis.Text != "")
                {
                    cmb_Xaxis.Text = "1000";
                }
                else
                {
                    cmb_Xaxis.Text = DataConfig.GRAPHXMAXI.ToString();
                }

            }
        }
    }
}
