/*
 * Edits, for each analog unit, which hub channel feeds each of MAX_BTNHUB_NUM output rows, whether
 * that row carries velocity, temperature or humidity (V/T/H), its I/V type and its range. The
 * constructor copies the DataConfig grids into the form's own arrays, indexed by analog-list
 * position and row. Load builds one row of controls per index and fills them through
 * SelectedIndex. Each control's change handler writes its value back into those arrays, finding
 * its row from TabIndex, and some handlers rebuild dependent lists. Save hands the arrays to
 * DataConfig, and closing with differences asks whether to discard them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public partial class FormAnalogSetup : Form
    {
        /// <summary>
        /// Load reads these through UpDownSetup to decide which hubs, channels and analog units are
        /// listed, so they only take effect if set before the form is shown.
        /// </summary>
        public DataConfig.Dc_Probe[] Probe_Value
        {
            get { return Probe_Type; }
            set { Probe_Type = value; }
        }
        public DataConfig.Dc_Conn[] HUnit_Value
        {
            get { return HUnit_Type; }
            set { HUnit_Type = value; }
        }
        public DataConfig.Dc_Conn[] AUnit_Value
        {
            get { return AUnit_Type; }
            set { AUnit_Type = value; }
        }

        private string[] ANALOGNumList = new string[] { "ANALOG 01" , "ANALOG 02" , "ANALOG 03" , "ANALOG 04", "ANALOG 05", "ANALOG 06", "ANALOG 07", "ANALOG 08", "ANALOG 09", "ANALOG 10", "ANALOG 11", "ANALOG 12" };
        /// <summary>
        /// The position in this list is the hub number that HUBNum stores, so "HUB 03" is stored as
        /// 2 whatever its place in the combo list.
        /// </summary>
        private string[] HUBNumList = new string[] { "HUB 01", "HUB 02", "HUB 03", "HUB 04", "HUB 05", "HUB 06", "HUB 07", "HUB 08", "HUB 09", "HUB 10", "HUB 11", "HUB 12" };
        /// <summary>
        /// The position here is the zero-based channel number that ChaNum stores: "CH 05" is stored
        /// as 4.
        /// </summary>
        private string[] ChannelList = new string[] { "CH 01", "CH 02", "CH 03", "CH 04", "CH 05", "CH 06", "CH 07", "CH 08", "CH 09", "CH 10", "CH 11", "CH 12" };
        private string[] I_V_List = new string[] { "I", "V" };
        private string[] VTH_List = new string[]{"V", "T", "H" };
        /// <summary>
        /// Positions match the FPM list below, so a stored range index keeps its meaning when the
        /// wind-speed unit changes: index 0 is 0–20 m/s or 0–3937.008 FPM.
        /// </summary>
        private string[] VRange_ms = new string[] { "0～20m/s", "0～25m/s", "0～30m/s", "0～50m/s" };
        private string[] VRange_FPM = new string[] { "0～3937.008FPM", "0～4921.260FPM","0～5905.512FPM", "0～9842.520FPM" };
        /// <summary>
        /// Positions match TRange_F, for example index 0 is 0–60℃ or 32–140F.
        /// </summary>
        private string[] TRange_C = new string[] { "0～60℃", "0～100℃", "0～120℃" };
        private string[] TRange_F = new string[] { "32～140F", "32～212F", "32～248F" };
        private string[] HRange = new string[] { "0～100%" };

        /// <summary>
        /// Working copies of the settings grids, indexed [analog list position, row], and compared
        /// with DataConfig on closing.
        /// </summary>
        public int[,] HUBNum = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        public int[,] ChaNum = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        public int[,] VTHNum = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        public int[,] ANA_IV = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        public bool[,] Checked = new bool[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        public int[,] Ana_Range = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        /// <summary>
        /// A copy of DataConfig.dc_AnaFlg, so changes made by ticking channels stay here until
        /// Save.
        /// </summary>
        public bool[] AnaFlg = (bool[])DataConfig.dc_AnaFlg.Clone();

        private DataConfig.Dc_Probe[] Probe_Type = new DataConfig.Dc_Probe[DataConfig.MAX_BTNHUB_NUM];
        private DataConfig.Dc_Conn[] HUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];
        private DataConfig.Dc_Conn[] AUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];


        public FormAnalogSetup()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.MultiAnemo;

            // The grids are copied element by element so that edits change only this form's arrays
            // until Save, and FormClosing can find any difference.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    HUBNum[i, j] = DataConfig.dc_HUBNum[i, j];
                    ChaNum[i, j] = DataConfig.dc_ChaNum[i, j];
                    VTHNum[i, j] = DataConfig.dc_VTHNum[i, j];
                    ANA_IV[i, j] = DataConfig.dc_ANA_IV[i, j];
                    Checked[i, j] = DataConfig.dc_Checked[i, j];
                    Ana_Range[i, j] = DataConfig.dc_Range[i, j];
                }
            }
        }

        private void FormAnalogSetup_Load(object sender, EventArgs e)
        {
            // UpDownSetup builds and fills every row before the serial number is read.
            UpDownSetup();
            try
            {
                // With no analog unit listed, nothing is selected and the lookup throws, so the
                // label is blanked.
                SerialNolabel.Text = AUnit_Type[SelectedAnalog()].SerialNo;
            }
            catch
            {
                SerialNolabel.Text = "";
            }
        }

        private void Btn_Save_Click(object sender, EventArgs e)
        {
            //A1-1030  
            DataConfig.dc_HUBNum = HUBNum;
            DataConfig.dc_ChaNum = ChaNum;
            DataConfig.dc_VTHNum = VTHNum;
            DataConfig.dc_ANA_IV = ANA_IV;
            DataConfig.dc_Checked = Checked;
            DataConfig.dc_Range = Ana_Range;
            DataConfig.dc_AnaFlg = AnaFlg;

            // The arrays were handed over by reference, not copied. So the FormClosing check that
            // Close runs compares each grid with itself and shows no prompt.
            this.Close();
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            // Close still runs FormClosing, which asks before discarding any edits.
            this.Close();
        }

        private void FormAnalogSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            //A1-1030
            bool isSaved = false;
            // Any cell that differs in any of the six grids sets isSaved.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    if (HUBNum[i, j] != DataConfig.dc_HUBNum[i, j]) isSaved = true;
                    if (ChaNum[i, j] != DataConfig.dc_ChaNum[i, j]) isSaved = true;
                    if (VTHNum[i, j] != DataConfig.dc_VTHNum[i, j]) isSaved = true;
                    if (ANA_IV[i, j] != DataConfig.dc_ANA_IV[i, j]) isSaved = true;
                    if (Checked[i, j] != DataConfig.dc_Checked[i, j]) isSaved = true;
                    if (Ana_Range[i, j] != DataConfig.dc_Range[i, j]) isSaved = true;
                }
            }
            if (isSaved)
            {
                // Cancel keeps the form open with its edits. Any other answer lets it close, and
                // the working arrays are dropped with DataConfig left unchanged.
                if (DataConfig.DC_NonSaveDialog() == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Dynamic Dataの設定画面用の設定
        /// </summary>
        private void UpDownSetup()
        {
            // This removes every control the designer placed in the output group, and only the
            // analog selector is put back.
            gpb_Output.Controls.Clear();

            ckb_CH = new CheckBox[DataConfig.MAX_BTNHUB_NUM];
            cmb_HUBNum = new ComboBox[DataConfig.MAX_BTNHUB_NUM];
            cmb_ChaNum = new ComboBox[DataConfig.MAX_BTNHUB_NUM];
            cmb_VTH = new ComboBox[DataConfig.MAX_BTNHUB_NUM];
            cmb_IV = new ComboBox[DataConfig.MAX_BTNHUB_NUM];
            AnaRange = new ComboBox[DataConfig.MAX_BTNHUB_NUM];

            gpb_Output.Controls.Add(cmb_SelectionAnalog);
            // The selection is set before the handler below is attached, so this does not trigger
            // a full reload of the rows.
            cmb_SelectionAnalog.SelectedIndex = 0;
            cmb_SelectionAnalog.SelectedIndexChanged += new EventHandler(Cmb_SelectionHUB_SelectedIndexChanged);

            //解析BTN用横４～６チャンネルのコントロールなど
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                ckb_CH[i] = new CheckBox();
                cmb_ChaNum[i] = new ComboBox();
                cmb_HUBNum[i] = new ComboBox();
                cmb_VTH[i] = new ComboBox();
                cmb_IV[i] = new ComboBox();
                AnaRange[i] = new ComboBox();

                //Input
                gpb_Input.Controls.Add(cmb_HUBNum[i]);
                gpb_Input.Controls.Add(cmb_ChaNum[i]);
                gpb_Input.Controls.Add(cmb_VTH[i]);
                //Output
                gpb_Output.Controls.Add(ckb_CH[i]);
                gpb_Output.Controls.Add(cmb_IV[i]);
                gpb_Input.Controls.Add(AnaRange[i]);


                /****TYPE FROM HUB NUMBER *****/
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    // Hubs whose ID is Normal_Msg_99 are left out of the list. Channels are added
                    // from every listed hub, so names can repeat until a hub selection rebuilds
                    // the list through ChaNumChange.
                    if (HUnit_Type[j].ID != DataConfig.Normal_Msg_99)
                    {
                        cmb_HUBNum[i].Items.Add(HUBNumList[j]);
                        for (int k = 0; k < DataConfig.MAX_BTNHUB_NUM; k++)
                        {
                            if (Probe_Type[j].ID[k] != DataConfig.Normal_Msg_99)
                            {
                                if (Probe_Type[j].Connection[k] != 2) //＃A1-1056 
                                {
                                    cmb_ChaNum[i].Items.Add(ChannelList[k]);
                                }
                            }
                        }
                    }
                }
                
                //Setup Input
                cmb_HUBNum[i].Name = "dud_HUBNum" + (i + 1).ToString();
                // The hub and channel combos share even and odd TabIndex values. The handlers
                // recover the row as TabIndex/2 and (TabIndex-1)/2, so for row 3 that is 6/2 and
                // (7-1)/2, both 3.
                cmb_HUBNum[i].TabIndex = i * 2;
                // Rows are 29 pixels apart from y=51, so row 2 sits at y=109.
                cmb_HUBNum[i].Location = new System.Drawing.Point(18, 51 + 29 * i);
                cmb_HUBNum[i].Size = new System.Drawing.Size(77, 19);
                cmb_HUBNum[i].DropDownStyle = ComboBoxStyle.DropDownList; // コンボボックスのスタイルを設定（リスト選択）
                cmb_HUBNum[i].SelectedIndexChanged += new EventHandler(SaveHUBNum);

                cmb_ChaNum[i].Name = "dud_ChaNum" + (i + 1).ToString("00");
                cmb_ChaNum[i].TabIndex = i * 2 + 1;
                cmb_ChaNum[i].Location = new System.Drawing.Point(105, 51 + 29 * i);
                cmb_ChaNum[i].Size = new System.Drawing.Size(65, 19);
                cmb_ChaNum[i].DropDownStyle = ComboBoxStyle.DropDownList; // コンボボックスのスタイルを設定（リスト選択）
                cmb_ChaNum[i].SelectedIndexChanged += new EventHandler(SaveChaNum);

                cmb_VTH[i].Items.AddRange(VTH_List);
                cmb_VTH[i].Name = "dud_VTH" + (i + 1).ToString("00");
                // The V/T/H, I/V, checkbox and range controls use the row itself as TabIndex,
                // which their handlers use as the row index.
                cmb_VTH[i].TabIndex = i;
                cmb_VTH[i].Location = new System.Drawing.Point(180, 51 + 29 * i);
                cmb_VTH[i].Size = new System.Drawing.Size(65, 19);
                cmb_VTH[i].DropDownStyle = ComboBoxStyle.DropDownList; // コンボボックスのスタイルを設定（リスト選択）
                cmb_VTH[i].SelectedIndexChanged += new EventHandler(SaveVTHNum);


                //Output
                ckb_CH[i].Name = "ckb_CH" + (i + 1).ToString("00");
                ckb_CH[i].Text = (i + 1).ToString("00") + " CH";
                ckb_CH[i].Font = new System.Drawing.Font("MS UI Gothic", 12, System.Drawing.FontStyle.Bold);
                ckb_CH[i].TabIndex = i;
                ckb_CH[i].Location = new System.Drawing.Point(23, 51 + 29 * i);
                ckb_CH[i].Size = new System.Drawing.Size(74, 20);
                ckb_CH[i].CheckedChanged += new EventHandler(Ckb_CH_CheckedChanged);

                cmb_IV[i].Items.AddRange(I_V_List);
                cmb_IV[i].Name = "dud_IV" + (i + 1).ToString("00");
                cmb_IV[i].TabIndex = i;
                cmb_IV[i].Location = new System.Drawing.Point(110, 51 + 29 * i);
                cmb_IV[i].Size = new System.Drawing.Size(65, 19);
                cmb_IV[i].DropDownStyle = ComboBoxStyle.DropDownList; // コンボボックスのスタイルを設定（リスト選択）
                cmb_IV[i].SelectedIndexChanged += new EventHandler(SaveANA_IV);

                

                // This first range list assumes V. SaveVTHNum replaces it once the row's V/T/H
                // selection is set.
                if (DataConfig.dc_WindSpeedUnit == 1)
                {
                    AnaRange[i].Items.AddRange(VRange_FPM);
                }
                else
                {
                    AnaRange[i].Items.AddRange(VRange_ms);
                }
                
                AnaRange[i].Name = "ARange" + (i + 1).ToString("00");
                AnaRange[i].TabIndex = i;
                AnaRange[i].Location = new System.Drawing.Point(260, 51 + 29 * i);
                AnaRange[i].Size = new System.Drawing.Size(120, 19);
                AnaRange[i].SelectedIndexChanged += new EventHandler(SaveANA_Range);
                AnaRange[i].DropDownStyle = ComboBoxStyle.DropDownList; // コンボボックスのスタイルを設定（リスト選択）


                // All handlers are attached by now, so filling the row fires the save handlers.
                // That rebuilds the channel and range lists for the stored hub and quantity.
                SelectedIndex(i);

            }
            //解析BTNのひだりのリスト
            cmb_SelectionAnalog.Items.Clear();
            

            // Only analog units whose ID is not Normal_Msg_99 are listed, for example units 1 and
            // 3 give "ANALOG01" and "ANALOG03".
            for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
            {
                if (AUnit_Type[j].ID != DataConfig.Normal_Msg_99)
                {
                    cmb_SelectionAnalog.Items.Add("ANALOG" + (j + 1).ToString("00"));
                }
            }
            try
            {
                // With units listed, this moves the selection from -1 to 0 and fires the handler
                // that reloads all rows. With none, it throws and the catch leaves the list empty.
                cmb_SelectionAnalog.SelectedIndex = 0;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows one row's stored values for the analog unit at the list's current position. It is
        /// called for every row on load and when the unit changes, and by SaveVTHNum.
        /// </summary>
        private void SelectedIndex(int i)
        {
            // The grids are indexed by list position here, not by the unit number that
            // SelectedAnalog returns.
            int selectBTN = cmb_SelectionAnalog.SelectedIndex;
            // Setting the hub fires SaveHUBNum only when the index changes. That call rebuilds
            // this row's channel list from the chosen hub.
            // HUBNum holds the hub number, not the list position, because the list skips hubs
            // with ID 99; a hub no longer listed leaves nothing selected.
            cmb_HUBNum[i].SelectedIndex = cmb_HUBNum[i].Items.IndexOf(HUBNumList.ElementAtOrDefault(HUBNum[selectBTN, i]) ?? "");
            // FindString matches by prefix. A stored channel missing from the rebuilt list falls
            // back to the first entry, and SaveChaNum then stores that channel in place of the old
            // one.
            if (cmb_ChaNum[i].Items.Count > 0)
            {
                int index = cmb_ChaNum[i].FindString("CH " + (ChaNum[selectBTN, i] + 1).ToString("00"));
                if(index >= 0)
                {
                    cmb_ChaNum[i].SelectedIndex = index;
                }
                else
                {
                    cmb_ChaNum[i].SelectedIndex = 0;
                }
            }
            // Moving away from a different index fires SaveVTHNum. That rebuilds this row's range
            // list and calls this method again. In that nested call the V/T/H index already
            // matches and fires nothing, so the recursion stops.
            cmb_VTH[i].SelectedIndex = VTHNum[selectBTN, i];
            cmb_IV[i].SelectedIndex = ANA_IV[selectBTN, i];
            ckb_CH[i].Checked = Checked[selectBTN, i];
            // The range list length depends on V/T/H: four for V, three for T, one for H. A stored
            // index of 3 with T throws, so 0 is shown, and SaveANA_Range writes 0 back into the
            // grid.
            try
            {
                AnaRange[i].SelectedIndex = Ana_Range[selectBTN, i];
            }
            catch
            {
                AnaRange[i].SelectedIndex = 0;
            }
            DomainUDEnabled(ckb_CH[i].Checked, i);
            SerialNolabel.Text = AUnit_Type[SelectedAnalog()].SerialNo;
        }

        /// <summary>The analog unit shown: the list skips units with ID 99, so its entry ends with the unit's number.</summary>
        private int SelectedAnalog()
        {
            string item = (string)cmb_SelectionAnalog.SelectedItem;
            // For "ANALOG03" the last two characters give 3, so the unit index is 2. An empty
            // selection throws here.
            return int.Parse(item.Substring(item.Length - 2)) - 1;
        }

        private void Ckb_CH_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox TabIndex is its row.
            CheckBox chk = (CheckBox)sender;
            int tabIndex = chk.TabIndex;
            Checked[cmb_SelectionAnalog.SelectedIndex, tabIndex] = chk.Checked;
            DomainUDEnabled(chk.Checked, tabIndex);
            //A1-1057 AnaのInputが１つもなければAnaFlg=No
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (Checked[cmb_SelectionAnalog.SelectedIndex,i] == false)
                {
                    // AnaFlg, like the other settings here, reaches DataConfig only on Save. It
                    // ends true if any channel of the selected unit is checked and false if none
                    // are.
                    AnaFlg[cmb_SelectionAnalog.SelectedIndex] = false;
                }
                else
                {
                    AnaFlg[cmb_SelectionAnalog.SelectedIndex] = true;
                    break;
                }
            }


        }

        /// <summary>
        /// Enables or disables the five setting controls of one row. The row's checkbox stays
        /// enabled so the row can be switched back on.
        /// </summary>
        private void DomainUDEnabled(bool Checked,int TabIndex)
        {
            if (Checked == true)
            {

                cmb_HUBNum[TabIndex].Enabled = true;
                cmb_ChaNum[TabIndex].Enabled = true;
                cmb_IV[TabIndex].Enabled = true;
                cmb_VTH[TabIndex].Enabled = true;
                AnaRange[TabIndex].Enabled = true;
            }
            else
            {
                cmb_HUBNum[TabIndex].Enabled = false;
                cmb_ChaNum[TabIndex].Enabled = false;
                cmb_IV[TabIndex].Enabled = false;
                cmb_VTH[TabIndex].Enabled = false;
                AnaRange[TabIndex].Enabled = false;
            }

        }

        /// <summary>
        /// cmb_SelectionHUB_SelectedIndexChangedが,Loadイベント以前に発生してしまう
        /// </summary>
        private void Cmb_SelectionHUB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every row is redrawn from the grids for the newly chosen analog position. The save
            // handlers that fire along the way write back the shown values.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++) {
                SelectedIndex(i);
            }

        }
        /// <summary>
        /// 書く混合コンボボックスで選択が変わったら、該当フィールドに捨転する
        /// </summary>
        private void SaveHUBNum(object sender, EventArgs e)
        {
            // The hub number, not the list position, is stored. A cleared selection has a null
            // item, so -1 is stored.
            ComboBox cb = (ComboBox)sender;
            HUBNum[cmb_SelectionAnalog.SelectedIndex, cb.TabIndex/2] = Array.IndexOf(HUBNumList, cb.SelectedItem);

            // The channel choices depend on the hub, so the row's channel list is rebuilt at once.
            ChaNumChange(cb.TabIndex/2);
        }

        /// <summary>
        /// Rebuilds one row's channel list from the hub selected in that row. The list has that
        /// hub's channels whose probe ID is not Normal_Msg_99 and whose Connection is not 2. The
        /// stored channel is then reselected, or else the first one.
        /// </summary>
        private void ChaNumChange(int index)
        {
            if (cmb_ChaNum[index] != null) cmb_ChaNum[index].Items.Clear();
            int idx = Array.IndexOf(HUBNumList, cmb_HUBNum[index].SelectedItem);
            // With no hub selected, the row is left with an empty channel list.
            if (idx < 0) return;
            for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
            {
                if (Probe_Type[idx].ID[j] != DataConfig.Normal_Msg_99)
                {
                    if (Probe_Type[idx].Connection[j] != 2) //＃A1-1056 
                    {
                        cmb_ChaNum[index].Items.Add(ChannelList[j]);
                    }
                }
            }

            if (cmb_ChaNum[index].Items.Count > 0)
            {
                // The stored channel is looked up for the analog position currently shown, as in
                // SelectedIndex.
                int selectCHDI = cmb_SelectionAnalog.SelectedIndex;
                int i = cmb_ChaNum[index].FindString("CH " + (ChaNum[selectCHDI, index] + 1).ToString("00"));
                if(i>=0)
                {
                    cmb_ChaNum[index].SelectedIndex = i;
                }
                else
                {
                    cmb_ChaNum[index].SelectedIndex = 0; // AC-308
                }
            }
        }

        private void SaveChaNum(object sender, EventArgs e)
        {
            //A1-919 もってくるデータ種類間違ってる
            try
            {
                ComboBox cb = (ComboBox)sender;
                // "CH 07" becomes 7 and is stored as 6. A cleared selection gives a null item, so
                // this throws and the catch only logs it, leaving ChaNum unchanged.
                string num = ((string)cb.SelectedItem).Replace("CH ", "");
                ChaNum[cmb_SelectionAnalog.SelectedIndex, (cb.TabIndex - 1) / 2] = int.Parse(num) - 1;
            }

            catch//A1-1059
            {
                DataConfig.WriteLineFunc("Impossible error.");
            }
        }

        private void SaveVTHNum(object sender, EventArgs e)
        {
            /*
             "V", "T", "H"
             */

            try
            {
                ComboBox cb = (ComboBox)sender;
                // Index 0, 1 and 2 are V, T and H, in the order of VTH_List.
                VTHNum[cmb_SelectionAnalog.SelectedIndex, cb.TabIndex] = cb.SelectedIndex;

                // The range list is replaced to match the quantity and the unit settings. A value
                // of 1 picks FPM or Fahrenheit, and any other value picks m/s or Celsius.
                AnaRange[cb.TabIndex].Items.Clear();
                switch(cb.SelectedIndex)
                {
                    case 0:
                        if(DataConfig.dc_WindSpeedUnit == 1)
                        { 
                            AnaRange[cb.TabIndex].Items.AddRange(VRange_FPM);
                        }
                        else
                        {
                            AnaRange[cb.TabIndex].Items.AddRange(VRange_ms);
                        }
                        break;
                    case 1:
                        if(DataConfig.dc_TempratureUnit == 1)
                        {
                            AnaRange[cb.TabIndex].Items.AddRange(TRange_F);
                        }
                        else
                        {
                            AnaRange[cb.TabIndex].Items.AddRange(TRange_C);
                        }
                        break;
                    case 2:
                        AnaRange[cb.TabIndex].Items.AddRange(HRange);
                        break;
                }
                AnaRange[cb.TabIndex].Refresh();
                // This reapplies the whole row, so the stored range is selected again in the new
                // list, or 0 if it no longer fits.
                SelectedIndex(cb.TabIndex);

            }
            catch
            {
                DataConfig.WriteLineFunc("例外発生 SaveVTHNum");
            }
        }
        private void SaveANA_IV(object sender, EventArgs e)
        {
            try
            {
                ComboBox cb = (ComboBox)sender;
                ANA_IV[cmb_SelectionAnalog.SelectedIndex, cb.TabIndex] = cb.SelectedIndex;
            }
            catch
            {
                DataConfig.WriteLineFunc("例外発生 SaveANA_IV");
            }
        }
        private void SaveANA_Range(object sender, EventArgs e)
        {
            try
            {

                ComboBox cb = (ComboBox)sender;
                // The stored index is read against whichever range list the row's V/T/H choice
                // produced, so 1 means 0–25 m/s for V but 0–100℃ for T.
                Ana_Range[cmb_SelectionAnalog.SelectedIndex, cb.TabIndex] = cb.SelectedIndex;
            }
            catch
            {
                DataConfig.WriteLineFunc("例外発生 SaveANA_Range");
            }
        }
    }
}
