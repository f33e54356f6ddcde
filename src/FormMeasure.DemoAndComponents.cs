/*
 * Simulates a connected measuring system for debugging and holds the measurement form's designer
 * setup. ReadDebugSetting fills the unit and probe tables with invented units and ranges, then
 * refreshes the buttons and enables the start button. ReadDebugValue later encodes random readings
 * into frames and hands them to SetDebugValue, which appends them to the serial or TCP receive
 * list chosen by flg_ComSet. A timer closes and reopens the link while connected but not
 * measuring. InitializeComponent builds the menus, groups, combo boxes and timer, and wires them
 * to the form's handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using RSCommunication;
using System.Net.Sockets;
using System.Threading;
using static DataConfig;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// 概　要：計測画面クラス定義 2018年8月22日作成
    /// ファイル名：FormMeasure.cs      Runs on .NET4.6.1
    /// Ver.1.0.0.0 初版作成
    /// Ver.1.0.1.0 新ハードウェアに対応する機能の追加とバグ修正
    /// </summary>
    public partial class FormMeasure : Form
    {
        /// <summary>
        /// Number of 16-bit values sent per port in each debug frame: one with range 1–1499, then
        /// two with range 1–149.
        /// </summary>
        private static int MEASUREMENT_KIND = 3;                //計測項目数
        private static int[] SELECTBUTTON1 = { 742, 479 };      //計測結果の個数分のボタンレイアウト
        /// <summary>
        /// These expressions evaluate to { 366, 240 }.
        /// </summary>
        private static int[] SELECTBUTTON4 = { 2 * 183, 480 / 2 };
        private static int[] SELECTBUTTON6 = { 243, 480 / 2 };
        private static int[] SELECTBUTTON9 = { 243, 157 };
        private static int[] SELECTBUTTON12 = { 181, 157 };
        private static int[] SELECTGRAPH = { 742, 400 };        //グラフの表示領域のサイズ
        private static object lockTest = new object();
        private static float frameLeftUpX = 81f;
        private static float frameLeftUpY = 33f;

        /// <summary>
        /// デバッグ用の接続設定を生成
        /// </summary>
        #region
        private void ReadDebugSetting()
        {
            int HUB_num = 0;
            int AUB_num = 0;
            int TEMPID = 3;
            Unit_TypeClear();
            Random rand = new Random(100);
            // Even i gives A-units with IDs 4, 6 and 8 (i + 4). Odd i gives H-units with IDs 4, 6
            // and 8 (i + 3). ComposiArray receives the running index of each kind: 0, 0, 1, 1, 2,
            // 2.
            for (int i = 0; i < 6; i++)
            {
                if (i % 2 == 0)
                {
                    ComposiArray.Add(AUB_num);
                    AUnit_Type[AUB_num].ID = i + TEMPID + 1;
                    AUnit_Type[AUB_num].Type = 0;
                    AUnit_Type[AUB_num].SerialNo = i.ToString("000000");
                    AUnit_Type[AUB_num].FWVer = "1.0.0.0";
                    AUB_num++;
                }
                else
                {
                    ComposiArray.Add(HUB_num);
                    HUnit_Type[HUB_num].ID = i + TEMPID;
                    HUnit_Type[HUB_num].Type = 0;
                    HUnit_Type[HUB_num].SerialNo = i.ToString("000000");
                    HUnit_Type[HUB_num].FWVer = "1.0.0.0";
                    HUB_num++;
                }
            }

            HUBmaxNum = HUB_num;
            //並び替え
            Array.Sort(HUnit_Type, (x, y) => x.ID - y.ID);
            Array.Sort(AUnit_Type, (x, y) => x.ID - y.ID);
            Probe_TypeClear();
            for (int k = 0; k < HUnit_Type.Length; k++)
            {
                if (HUnit_Type[k].ID == DataConfig.Normal_Msg_99) continue;
                HUB_num = k;
                // One 12×4 table per valid hub. The port loop writes row i, so MAX_BTNHUB_NUM must
                // not exceed 12.
                int[,] connection_dp = new int[12, 4];

                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    int port = i;
                    Probe_Type[HUB_num].ID[port] = HUnit_Type[k].ID;
                    Probe_Type[HUB_num].CH[port] = port;
                    Probe_Type[HUB_num].SerialNo[port] = i.ToString("000000");
                    Probe_Type[HUB_num].VR_D[port] = 0;
                    Probe_Type[HUB_num].VR_U[port] = 30;
                    Probe_Type[HUB_num].VT_D[port] = 0;
                    Probe_Type[HUB_num].VT_U[port] = 60;
                    Probe_Type[HUB_num].TR_D[port] = 0;
                    Probe_Type[HUB_num].TR_U[port] = 60;
                    Probe_Type[HUB_num].HR_D[port] = 0;
                    Probe_Type[HUB_num].HR_U[port] = 100;
                    Probe_Type[HUB_num].FirmVer[port] = "1.0.0.0";
                    // For example, hub index 0 and port 3 give "1000-03".
                    Probe_Type[HUB_num].ModelName[port] = "10" + HUB_num.ToString("00") + "-" + i.ToString("00");
                    Probe_Type[HUB_num].CalibDate[port] = "20191204";
                    Probe_Type[HUB_num].Type[port] = "";
                    // The upper limits set above are non-zero, so every simulated probe gets the
                    // type "VTH".
                    if (Probe_Type[HUB_num].VR_D[port] != 0 || Probe_Type[HUB_num].VR_U[port] != 0)
                    {
                        Probe_Type[HUB_num].Type[port] += "V";
                    }
                    if (Probe_Type[HUB_num].TR_D[port] != 0 || Probe_Type[HUB_num].TR_U[port] != 0)
                    {
                        Probe_Type[HUB_num].Type[port] += "T";
                    }
                    if (Probe_Type[HUB_num].HR_D[port] != 0 || Probe_Type[HUB_num].HR_U[port] != 0)
                    {
                        Probe_Type[HUB_num].Type[port] += "H";
                    }
                    Probe_Type[HUB_num].Connection[port] = 0;

                    connection_dp[i, 0] = 2;
                    connection_dp[i, 1] = 1;
                    connection_dp[i, 2] = 1;
                    connection_dp[i, 3] = 1;
                    SaveBtnColor[HUB_num, port] = true;

                }
                // Appended only for hubs that were not skipped, so a probe_dp index counts valid
                // hubs rather than equalling k.
                probe_dp.Add(connection_dp);
            }
            Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);
            InitialSetting(cmb_SelectionHUB.SelectedIndex);
            btn_StartStop.Enabled = true;
        }

        /// <summary>
        /// デバッグ用の計測データを生成
        /// </summary>
        #region
        private void ReadDebugValue()
        {
            List<byte> dataBuf = new List<byte>();
            int commandCode = 90;
            byte arrayCode = 0x48;
            for (int k = 0; k < MAX_BTNHUB_NUM; k++)
            {
                if (HUnit_Type[k].ID == DataConfig.Normal_Msg_99) continue;
                dataBuf.Clear();
                dataBuf.Add((byte)HUnit_Type[k].ID);

                // Each port adds one byte for its number (j + 1), then three big-endian 16-bit
                // values; for example, 1234 becomes 0x04, 0xD2. With 12 ports the payload is 1 +
                // 84 + 2 = 87 bytes.
                for (int j = 0; j < MAX_BTNHUB_NUM; j++)
                {
                    dataBuf.Add((byte)(j + 1));
                    for (int i = 0; i < MEASUREMENT_KIND; i++)
                    {
                        int value = rand.Next(1, i == 0 ? 1500 : 150);
                        byte temp1 = (byte)(value >> 8);
                        byte temp2 = (byte)(value & 0xFF);
                        dataBuf.Add(temp1);
                        dataBuf.Add(temp2);
                    }
                }
                // Numbering is appended big-endian, like the readings.
                dataBuf.Add((byte)(Numbering >> 8));
                dataBuf.Add((byte)(Numbering & 0xFF));

                var RS485Com = new RS485Command();
                var sendData = RS485Com.SendCommand(commandCode, arrayCode, dataBuf.ToArray());
                SetDebugValue(sendData);
            }
        }

        /// <summary>
        /// デバッグ用のデータを受信データリストに追加
        /// </summary>
        /// <param name="data"></param>
        private void SetDebugValue(byte[] data)
        {
            // flg_ComSet selects the serial list; otherwise the frame goes to the TCP list.
            if (flg_ComSet)
            {
                RS485.RcvData_List.Add(data);
            }
            else
            {
                tcpSocket.RcvData_TCP.Add(data);
            }
        }
        #endregion
        #endregion
        //接続維持用の処理
        private void upKeepTimer_Tick(object sender, EventArgs e)
        {
            // The timer fires every 60 s. The link is reopened only when it is connected, the
            // start button is enabled and no measurement is running. upKeepFlg is held true only
            // while the close/reopen runs. The result of Com_Open becomes the new connection flag.
            if (flg_Connection && btn_StartStop.Enabled && !flg_Measure)
            {
                upKeepFlg = true;
                ComClose();
                flg_Connection = Com_Open();
                upKeepFlg = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies texts and layout from the form's resources. The three view menu items share
        /// TsmViewClick. The three checkboxes start checked and share Ckb_CheckedChanged.
        /// cmb_SelectionHUB is filled with 12 resource strings. Layout is suspended until every
        /// control is added. KeyPreview lets the form see key presses before its controls do.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMeasure));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsm_File = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_FileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_FileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_FileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsm_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_ViewSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_NumberView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_GraphView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_StatisticsView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Connection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_ConnectionState = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Setup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_MeasureSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_AnalogSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.Tsm_commnucationSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_VersionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.tsm_ConnectionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.gpb_Operation = new System.Windows.Forms.GroupBox();
            this.btn_NonSelected = new System.Windows.Forms.Button();
            this.btn_AllSelect = new System.Windows.Forms.Button();
            this.btn_StartStop = new System.Windows.Forms.Button();
            this.cmb_SelectionHUB = new System.Windows.Forms.ComboBox();
            this.btn_RangeSetup = new System.Windows.Forms.Button();
            this.ckb_H = new System.Windows.Forms.CheckBox();
            this.ckb_T = new System.Windows.Forms.CheckBox();
            this.ckb_V = new System.Windows.Forms.CheckBox();
            this.gpb_MeasuredValueView = new System.Windows.Forms.GroupBox();
            this.cmb_SelectMeasure = new System.Windows.Forms.ComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.upKeepTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.gpb_Operation.SuspendLayout();
            this.gpb_MeasuredValueView.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_File,
            this.tsm_ViewSelect,
            this.tsm_Connection,
            this.tsm_Setup,
            this.tsm_Help,
            this.toolStripTextBox1,
            this.tsm_ConnectionInfo});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // tsm_File
            // 
            this.tsm_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_FileNew,
            this.tsm_FileOpen,
            this.tsm_FileSave,
            this.toolStripSeparator2,
            this.tsm_Exit});
            this.tsm_File.Name = "tsm_File";
            resources.ApplyResources(this.tsm_File, "tsm_File");
            // 
            // tsm_FileNew
            // 
            this.tsm_FileNew.Name = "tsm_FileNew";
            resources.ApplyResources(this.tsm_FileNew, "tsm_FileNew");
            this.tsm_FileNew.Click += new System.EventHandler(this.Tsm_FileNew_Click);
            // 
            // tsm_FileOpen
            // 
            this.tsm_FileOpen.Name = "tsm_FileOpen";
            resources.ApplyResources(this.tsm_FileOpen, "tsm_FileOpen");
            this.tsm_FileOpen.Click += new System.EventHandler(this.Tsm_FileOpen_Click);
            // 
            // tsm_FileSave
            // 
            this.tsm_FileSave.Name = "tsm_FileSave";
            resources.ApplyResources(this.tsm_FileSave, "tsm_FileSave");
            this.tsm_FileSave.Click += new System.EventHandler(this.Tsm_FileSave_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsm_Exit
            // 
            this.tsm_Exit.Name = "tsm_Exit";
            resources.ApplyResources(this.tsm_Exit, "tsm_Exit");
            this.tsm_Exit.Click += new System.EventHandler(this.Tsm_Exit_Click);
            // 
            // tsm_ViewSelect
            // 
            this.tsm_ViewSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_NumberView,
            this.tsm_GraphView,
            this.tsm_StatisticsView});
            this.tsm_ViewSelect.Name = "tsm_ViewSelect";
            resources.ApplyResources(this.tsm_ViewSelect, "tsm_ViewSelect");
            // 
            // tsm_NumberView
            // 
            this.tsm_NumberView.Name = "tsm_NumberView";
            resources.ApplyResources(this.tsm_NumberView, "tsm_NumberView");
            this.tsm_NumberView.Click += new System.EventHandler(this.TsmViewClick);
            // 
            // tsm_GraphView
            // 
            this.tsm_GraphView.Name = "tsm_GraphView";
            resources.ApplyResources(this.tsm_GraphView, "tsm_GraphView");
            this.tsm_GraphView.Click += new System.EventHandler(this.TsmViewClick);
            // 
            // tsm_StatisticsView
            // 
            this.tsm_StatisticsView.Name = "tsm_StatisticsView";
            resources.ApplyResources(this.tsm_StatisticsView, "tsm_StatisticsView");
            this.tsm_StatisticsView.Click += new System.EventHandler(this.TsmViewClick);
            // 
            // tsm_Connection
            // 
            this.tsm_Connection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_ConnectionState});
            this.tsm_Connection.Name = "tsm_Connection";
            resources.ApplyResources(this.tsm_Connection, "tsm_Connection");
            // 
            // tsm_ConnectionState
            // 
            this.tsm_ConnectionState.Name = "tsm_ConnectionState";
            resources.ApplyResources(this.tsm_ConnectionState, "tsm_ConnectionState");
            this.tsm_ConnectionState.Click += new System.EventHandler(this.TsmConnectionClick);
            // 
            // tsm_Setup
            // 
            this.tsm_Setup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_MeasureSetup,
            this.tsm_AnalogSetup,
            this.Tsm_commnucationSetup});
            this.tsm_Setup.Name = "tsm_Setup";
            resources.ApplyResources(this.tsm_Setup, "tsm_Setup");
            // 
            // tsm_MeasureSetup
            // 
            this.tsm_MeasureSetup.Name = "tsm_MeasureSetup";
            resources.ApplyResources(this.tsm_MeasureSetup, "tsm_MeasureSetup");
            this.tsm_MeasureSetup.Click += new System.EventHandler(this.Tsm_MeasureSetup_Click);
            // 
            // tsm_AnalogSetup
            // 
            this.tsm_AnalogSetup.Name = "tsm_AnalogSetup";
            resources.ApplyResources(this.tsm_AnalogSetup, "tsm_AnalogSetup");
            this.tsm_AnalogSetup.Click += new System.EventHandler(this.Tsm_AnalogSetup_Click);
            // 
            // Tsm_commnucationSetup
            // 
            this.Tsm_commnucationSetup.Name = "Tsm_commnucationSetup";
            resources.ApplyResources(this.Tsm_commnucationSetup, "Tsm_commnucationSetup");
            this.Tsm_commnucationSetup.Click += new System.EventHandler(this.Tsm_commnucationSetup_Click);
            // 
            // tsm_Help
            // 
            this.tsm_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_VersionInfo});
            this.tsm_Help.Name = "tsm_Help";
            resources.ApplyResources(this.tsm_Help, "tsm_Help");
            // 
            // tsm_VersionInfo
            // 
            this.tsm_VersionInfo.Name = "tsm_VersionInfo";
            resources.ApplyResources(this.tsm_VersionInfo, "tsm_VersionInfo");
            this.tsm_VersionInfo.Click += new System.EventHandler(this.Tsm_VersionInfo_Click);
            // 
            // toolStripTextBox1
            // 
            resources.ApplyResources(this.toolStripTextBox1, "toolStripTextBox1");
            this.toolStripTextBox1.BackColor = System.Drawing.Color.Red;
            this.toolStripTextBox1.ForeColor = System.Drawing.Color.White;
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.ReadOnly = true;
            // 
            // tsm_ConnectionInfo
            // 
            this.tsm_ConnectionInfo.Name = "tsm_ConnectionInfo";
            resources.ApplyResources(this.tsm_ConnectionInfo, "tsm_ConnectionInfo");
            this.tsm_ConnectionInfo.Click += new System.EventHandler(this.tsm_ConnectionInfo_Click);
            // 
            // gpb_Operation
            // 
            this.gpb_Operation.Controls.Add(this.btn_NonSelected);
            this.gpb_Operation.Controls.Add(this.btn_AllSelect);
            this.gpb_Operation.Controls.Add(this.btn_StartStop);
            this.gpb_Operation.Controls.Add(this.cmb_SelectionHUB);
            resources.ApplyResources(this.gpb_Operation, "gpb_Operation");
            this.gpb_Operation.Name = "gpb_Operation";
            this.gpb_Operation.TabStop = false;
            // 
            // btn_NonSelected
            // 
            this.btn_NonSelected.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btn_NonSelected, "btn_NonSelected");
            this.btn_NonSelected.Name = "btn_NonSelected";
            this.btn_NonSelected.UseVisualStyleBackColor = false;
            this.btn_NonSelected.Click += new System.EventHandler(this.Btn_NonSelected_Click);
            // 
            // btn_AllSelect
            // 
            this.btn_AllSelect.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btn_AllSelect, "btn_AllSelect");
            this.btn_AllSelect.Name = "btn_AllSelect";
            this.btn_AllSelect.UseVisualStyleBackColor = false;
            this.btn_AllSelect.Click += new System.EventHandler(this.Btn_AllSelect_Click);
            // 
            // btn_StartStop
            // 
            resources.ApplyResources(this.btn_StartStop, "btn_StartStop");
            this.btn_StartStop.Name = "btn_StartStop";
            this.btn_StartStop.UseVisualStyleBackColor = true;
            this.btn_StartStop.Click += new System.EventHandler(this.Btn_StartStop_Click);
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
            this.cmb_SelectionHUB.SelectedIndexChanged += new System.EventHandler(this.CmbHUBChanged);
            // 
            // btn_RangeSetup
            // 
            this.btn_RangeSetup.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.btn_RangeSetup, "btn_RangeSetup");
            this.btn_RangeSetup.Name = "btn_RangeSetup";
            this.btn_RangeSetup.UseVisualStyleBackColor = false;
            this.btn_RangeSetup.Click += new System.EventHandler(this.Btn_RangeSetup_Click);
            // 
            // ckb_H
            // 
            resources.ApplyResources(this.ckb_H, "ckb_H");
            this.ckb_H.Checked = true;
            this.ckb_H.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_H.Name = "ckb_H";
            this.ckb_H.UseVisualStyleBackColor = true;
            this.ckb_H.CheckedChanged += new System.EventHandler(this.Ckb_CheckedChanged);
            // 
            // ckb_T
            // 
            resources.ApplyResources(this.ckb_T, "ckb_T");
            this.ckb_T.Checked = true;
            this.ckb_T.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_T.Name = "ckb_T";
            this.ckb_T.UseVisualStyleBackColor = true;
            this.ckb_T.CheckedChanged += new System.EventHandler(this.Ckb_CheckedChanged);
            // 
            // ckb_V
            // 
            resources.ApplyResources(this.ckb_V, "ckb_V");
            this.ckb_V.Checked = true;
            this.ckb_V.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_V.Name = "ckb_V";
            this.ckb_V.UseVisualStyleBackColor = true;
            this.ckb_V.CheckedChanged += new System.EventHandler(this.Ckb_CheckedChanged);
            // 
            // gpb_MeasuredValueView
            // 
            this.gpb_MeasuredValueView.Controls.Add(this.ckb_H);
            this.gpb_MeasuredValueView.Controls.Add(this.ckb_T);
            this.gpb_MeasuredValueView.Controls.Add(this.ckb_V);
            this.gpb_MeasuredValueView.Controls.Add(this.btn_RangeSetup);
            this.gpb_MeasuredValueView.Controls.Add(this.cmb_SelectMeasure);
            resources.ApplyResources(this.gpb_MeasuredValueView, "gpb_MeasuredValueView");
            this.gpb_MeasuredValueView.Name = "gpb_MeasuredValueView";
            this.gpb_MeasuredValueView.TabStop = false;
            // 
            // cmb_SelectMeasure
            // 
            this.cmb_SelectMeasure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_SelectMeasure.FormattingEnabled = true;
            this.cmb_SelectMeasure.Items.AddRange(new object[] {
            resources.GetString("cmb_SelectMeasure.Items"),
            resources.GetString("cmb_SelectMeasure.Items1"),
            resources.GetString("cmb_SelectMeasure.Items2")});
            resources.ApplyResources(this.cmb_SelectMeasure, "cmb_SelectMeasure");
            this.cmb_SelectMeasure.Name = "cmb_SelectMeasure";
            this.cmb_SelectMeasure.SelectedIndexChanged += new System.EventHandler(this.CmbGraphChanged);
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // upKeepTimer
            // 
            this.upKeepTimer.Enabled = true;
            this.upKeepTimer.Interval = 60000;
            this.upKeepTimer.Tick += new System.EventHandler(this.upKeepTimer_Tick);
            // 
            // FormMeasure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.gpb_MeasuredValueView);
            this.Controls.Add(this.gpb_Operation);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMeasure";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMeasure_FormClosing);
            this.Shown += new System.EventHandler(this.FormMeasure_Shown);
            this.SizeChanged += new System.EventHandler(this.FormMeasure_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMeasure_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gpb_Operation.ResumeLayout(false);
            this.gpb_MeasuredValueView.ResumeLayout(false);
            this.gpb_MeasuredValueView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
