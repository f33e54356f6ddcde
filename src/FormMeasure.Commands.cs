/*
 * Builds the RS485 command frames for this measurement form, sends them, and parses the replies
 * into the unit, probe and measurement tables. Each command goes through RS485Command.SendCommand
 * and then CommandWrite. Replies are polled with RcvDataTryTake into the shared RcvData_List while
 * a one-second System.Threading.Timer drives Timeup through TimeUpCnt, and polling stops when the
 * count passes a fixed limit. Unit_Data fills HUnit_Type, AUnit_Type and DataConfig.ComposiArray,
 * which maps a unit ID minus 3 to a slot; Probe_Data and LackDataAnalyzer both look slots up
 * through that mapping. Missing samples are recovered in order: LackOfMeasureDataSet, then for
 * each number a send, a counted receive and an analysis pass.
 */
using System;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Collections.Generic;
using RSCommunication;
using System.Linq;
using System.Threading;

namespace MultiChannelAnemomaster
{
    public partial class FormMeasure : Form
    {
        #region ポート接続が出来ない時のエラーメッセージ
        /// <summary>
        /// Shows the port-open error, naming USB when DataConfig.flg_ComSet is true and LAN
        /// otherwise. After OK it releases the unit: a GUI-lock release frame if GUILockFlg is set,
        /// otherwise a measurement-status-0 exchange. It then restores the menus with analog setup
        /// disabled, marks the link as disconnected and closes the serial port.
        /// </summary>
        private void NotConnect_Msg()
        {
            Cursor = Cursors.Default;
            DialogResult dr = MessageBox.Show(Properties.Resources.MSG_PORTOPEN_ERROR01 + ((DataConfig.flg_ComSet) ? "USB" : "LAN")+ Properties.Resources.MSG_PORTOPEN_ERROR02,Properties.Resources.AppTitle, MessageBoxButtons.OK);
            if (dr == DialogResult.OK)
            {
                if (GUILockFlg)
                {
                    // GUILock(0) clears GUILockFlg while it builds the frame, so the flag is
                    // already false before the write happens.
                    byte[] SendData = GUILock(0);
                    // Waits 100 ms before writing the release frame.
                    Thread.Sleep(100);
                    CommandWrite(SendData);
                }
                else
                {
                    WriteMeasureStatus(0);
                }
                tsm_File.Enabled = true;
                tsm_ViewSelect.Enabled = true;
                tsm_Setup.Enabled = true;
                tsm_AnalogSetup.Enabled = false;
                DataConfig.flg_Connection = false;
                RS485.SerialClose();
            }
        }
        #endregion

        #region 計測ユニットの選択プルダウン作成
        /// <summary>
        /// Rebuilds the hub list and enables the controls. Setup for the first hub runs only when
        /// at least one hub was listed. The wireless sampling check runs only when Unit_Data found
        /// more than one wireless group.
        /// </summary>
        private void HubSelectCmb_Init()
        {
            HUBSelection();

            tsm_File.Enabled = true;
            tsm_ViewSelect.Enabled = true;
            tsm_Connection.Enabled = true;
            tsm_Setup.Enabled = true;
            tsm_AnalogSetup.Enabled = true;
            cmb_SelectionHUB.Enabled = true;
            btn_AllSelect.Enabled = true;
            btn_NonSelected.Enabled = true;
            btn_StartStop.Enabled = true;
            btn_RangeSetup.Enabled = true;
           
            // With no hubs listed, SelectedIndex stays -1, so both setup calls are skipped rather
            // than called with an invalid index.
            if (cmb_SelectionHUB.Items.Count != 0)
            {
                InitialSetting(cmb_SelectionHUB.SelectedIndex);
            }
            if (cmb_SelectionHUB.Items.Count != 0)
            {
                Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);
            }

            btn_StartStop.Enabled = true;

            if (DataConfig.WirelessFlg > 0)
            {
                MeasurePara();
            }
        }

        /// <summary>
        /// Adds a "HUB nn" entry for each HUnit_Type slot whose ID is not Normal_Msg_99, numbered
        /// by slot position plus one. For example, valid slots 0 and 2 give "HUB 01" and "HUB 03".
        /// Combo index 1 then stands for slot 2, so combo index and slot index match only when no
        /// invalid slot comes before a valid one.
        /// </summary>
        private void HUBSelection()
        {
            cmb_SelectionHUB.Items.Clear();
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (HUnit_Type[i].ID != DataConfig.Normal_Msg_99)
                {
                    cmb_SelectionHUB.Items.Add("HUB " + (i + 1).ToString("00"));
                }
            }

            if (cmb_SelectionHUB.Items.Count != 0)
            {
                cmb_SelectionHUB.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Passes the checked view to CKB_Change: number view 0, graph 1, statistics 2. The first
        /// checked item in that order wins, and nothing is called when none is checked.
        /// </summary>
        private void ViewChecked()
        {
            if (tsm_NumberView.Checked)
            {
                CKB_Change(0);
            }
            else if (tsm_GraphView.Checked)
            {
                CKB_Change(1);
            }
            else if (tsm_StatisticsView.Checked)
            {
                CKB_Change(2);
            }
        }
        #endregion

        #region GUIからのコマンドの作成

        /// <summary>
        /// Drains every frame from the RcvData_List field and parses each kept frame with
        /// Retrieve_Data. It then rebuilds the unit tables: field 0 carries flag bits plus the unit
        /// ID in its low 5 bits, and field 3 carries the type in its low 7 bits. Type 1 records go
        /// to HUnit_Type and count toward HUBmaxNum; other records go to AUnit_Type. Unit IDs are
        /// also grouped into wireless groups. The method returns the number of hubs stored, or 0
        /// when a record has bit 0x20 set.
        /// </summary>
        private int Unit_Data(List<byte[]> RecvData_List)
        {
            RS485Command CreateCommand = new RS485Command();
            byte[] getdata = new byte[0];
            string[][] getsep = new string[0][];
            
            int ret = 0;
            List<byte[]> WirelessComp = new List<byte[]>();
            List<Boolean> HubFlg = new List<bool>();
            List<byte> compoModel = new List<byte>();
            Boolean FlgHUBUnit = false;
            WirelessComp.Clear();
            HubFlg.Clear();
            compoModel.Clear();

            if (RcvData_List.Count != 0)
            {
                while (RcvData_List.Count != 0)
                {
                    // DoEvents keeps the form responsive while the list is drained on the UI
                    // thread.
                    Application.DoEvents();
                    getdata = RcvData_List[0];
                    // Frames whose byte 3 is 0x01 or 0x02 are removed without being parsed.
                    if (getdata[3] != 0x01 && getdata[3] != 0x02)
                    {
                        // getsep grows by one entry per kept frame, and ret tracks the next free
                        // index.
                        Array.Resize(ref getsep, getsep.Length + 1);
                        getsep[ret] = CreateCommand.Retrieve_Data(getdata);
                        RcvData_List.RemoveAt(0);
                        ret++;
                    }
                    else
                    {
                        RcvData_List.RemoveAt(0);
                    }
                }
                // ret and ret1 are reused here as the next write index into HUnit_Type and
                // AUnit_Type.
                ret = 0; int ret1 = 0;
                Unit_TypeClear();

                for (int i = 0; i < getsep.Length; i++)
                {
                    // Bit 0x20 in field 0 stops parsing and makes the method return 0. For
                    // example, "35" (0x23) has bit 0x20 set. Units stored before this record stay
                    // in the tables.
                    if ((int.Parse(getsep[i][0]) & 0x20) == 0x20)
                    {
                        ret = 0;
                        break;
                    }
                    // Example: field 0 "131" (0x83) gives unit ID 3, and its 0x80 bit closes the
                    // wireless group after this unit is added.
                    int temp_id = int.Parse(getsep[i][0]) & 0x1f;
                    // A field 0 equal to WM_NCDESTROY closes the current group before this record
                    // is handled. If no unit has been collected yet, the closed group is empty.
                    if (int.Parse(getsep[i][0]) == WM_NCDESTROY)
                    {
                        WirelessComp.Add(compoModel.ToArray());
                        HubFlg.Add(FlgHUBUnit);
                        compoModel.Clear();
                        FlgHUBUnit = false;
                    }
                    int temp_type = int.Parse(getsep[i][3]) & 0x7f;

                    // Records with IDs 0 to 2 are not stored in any table.
                    if (temp_id > 0x02)
                    {
                        if (temp_id != 0x01 && temp_id != 0x02)
                        {
                            if (temp_type == 0x01)
                            {
                                // ComposiArray receives the hub or other-unit index in record
                                // order. Because readers look it up with ID minus 3, the mapping
                                // lines up only when IDs arrive in ascending order starting at 3.
                                DataConfig.ComposiArray.Add(ret);
                                HUBmaxNum++;
                                HUnit_Type[ret].ID = temp_id;
                                // The stored Type is the raw type minus 1, so a hub is stored as
                                // 0.
                                HUnit_Type[ret].Type = temp_type - 1;
                                HUnit_Type[ret].SerialNo = getsep[i][2];
                                HUnit_Type[ret].FWVer = getsep[i][4];
                                ret++;
                                FlgHUBUnit = true;
                            }
                            else
                            {
                                DataConfig.ComposiArray.Add(ret1);
                                AUnit_Type[ret1].ID = temp_id;
                                AUnit_Type[ret1].Type = temp_type - 1;
                                AUnit_Type[ret1].SerialNo = getsep[i][2];
                                AUnit_Type[ret1].FWVer = getsep[i][4];
                                ret1++;
                            }

                            // Each stored unit ID joins the current wireless group. The group
                            // closes on bit 0x80 or on a WM_NCDESTROY record.
                            compoModel.Add((Byte)temp_id);

                            if ((int.Parse(getsep[i][0]) & 0x80) == 0x80)
                            {
                                WirelessComp.Add(compoModel.ToArray());
                                HubFlg.Add(FlgHUBUnit);
                                compoModel.Clear();
                                FlgHUBUnit = false;
                            }
                        }
                        // Both tables are re-sorted by ascending ID after each record.
                        Array.Sort(HUnit_Type, delegate (DataConfig.Dc_Conn x, DataConfig.Dc_Conn y) { return x.ID - y.ID; });
                        Array.Sort(AUnit_Type, delegate (DataConfig.Dc_Conn x, DataConfig.Dc_Conn y) { return x.ID - y.ID; });
                    }
                }
            }

            // More than one group means a wireless setup. A leading empty group, produced when a
            // WM_NCDESTROY record comes before any unit, is dropped.
            if (WirelessComp.Count > 1)
            {
                if (WirelessComp[0].Length == 0)
                {
                    WirelessComp.RemoveAt(0);
                }

                // WirelessFlg holds the group count; MeasurePara divides the sampling interval by
                // it.
                DataConfig.WirelessFlg = WirelessComp.Count;

                WiFiComposi = WirelessComp;
                WiFiHubFlg = HubFlg;

            }
            else
            {
                // One group or none means a wired setup, so the shared wireless lists are emptied.
                DataConfig.WirelessFlg = 0;
                WiFiComposi.Clear();
                WiFiHubFlg.Clear();

            }

            return ret;
        }

        /// <summary>
        /// Takes one frame, parses it and reads the probe blocks for the hub in HUnit_Type[i]. Each
        /// block is 13 fields starting at field 1: channel number, serial, V/VT/T/H lower and upper
        /// limits, calibration date, firmware version and model. The results go into the Probe_Type
        /// slot found through ComposiArray. The method returns i+1 when a frame was consumed and i
        /// when the list was empty.
        /// </summary>
        private int Probe_Data(int i, List<byte[]> RcvData_List)
        {
            RS485Command CreateCommand = new RS485Command();
            
            byte[] getdata = new byte[i];
            string[][] getsep = new string[i][];
            int hubSlot = 0;
            int pro_cout = i;

            if (RcvData_List.Count != 0)
            {
                Application.DoEvents();
                getdata = RcvData_List[0];
                // getsep grows from length i to i+1, so index i (pro_cout) becomes valid for the
                // parsed frame.
                Array.Resize(ref getsep, getsep.Length + 1);
                getsep[pro_cout] = CreateCommand.Retrieve_Data(getdata);
                RcvData_List.RemoveAt(0);
                pro_cout++;

                // The slot comes from the hub ID minus 3; for example, ID 4 reads ComposiArray[1].
                hubSlot = DataConfig.ComposiArray[HUnit_Type[i].ID - 3];

                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {

                    // Block j starts at field j*13+1, so j=1 covers fields 14 to 26. A channel
                    // number of "0" marks an empty block, which is skipped.
                    if (getsep[i][j * 13 + 1] != "0")
                    {

                        // Channel numbers are one-based in the frame: "3" becomes index 2.
                        int ch = int.Parse(getsep[i][j * 13 + 1]) - 1;

                        Probe_Type[hubSlot].ID[ch] = int.Parse(getsep[i][0]) & 0x1f;
                        Probe_Type[hubSlot].SerialNo[ch] = getsep[i][j * 13 + 2];
                        // CH is set only when the serial is not "0"; otherwise the earlier value
                        // is kept.
                        if (Probe_Type[hubSlot].SerialNo[ch] != "0")
                        {
                            Probe_Type[hubSlot].CH[ch] = int.Parse(getsep[i][j * 13 + 1]);
                        }
                        Probe_Type[hubSlot].VR_D[ch] = Double.Parse(getsep[i][j * 13 + 3]);
                        Probe_Type[hubSlot].VR_U[ch] = Double.Parse(getsep[i][j * 13 + 4]);
                        Probe_Type[hubSlot].VT_D[ch] = Double.Parse(getsep[i][j * 13 + 5]);
                        Probe_Type[hubSlot].VT_U[ch] = Double.Parse(getsep[i][j * 13 + 6]);
                        Probe_Type[hubSlot].TR_D[ch] = Double.Parse(getsep[i][j * 13 + 7]);
                        Probe_Type[hubSlot].TR_U[ch] = Double.Parse(getsep[i][j * 13 + 8]);
                        Probe_Type[hubSlot].HR_D[ch] = Double.Parse(getsep[i][j * 13 + 9]);
                        Probe_Type[hubSlot].HR_U[ch] = Double.Parse(getsep[i][j * 13 + 10]);
                        Probe_Type[hubSlot].FirmVer[ch] = getsep[i][j * 13 + 12];
                        Probe_Type[hubSlot].ModelName[ch] = getsep[i][j * 13 + 13];
                        Probe_Type[hubSlot].CalibDate[ch] = getsep[i][j * 13 + 11];

                        // VRange codes: 0–25 gives 0, 0–30 gives 1, 0–50 gives 2. Any other pair
                        // leaves the previous code in place.
                        if (Probe_Type[hubSlot].VR_D[ch] == 0 && Probe_Type[hubSlot].VR_U[ch] == 25)
                        {
                            Probe_Type[hubSlot].VRange[ch] = 0;
                        }
                        else if (Probe_Type[hubSlot].VR_D[ch] == 0 && Probe_Type[hubSlot].VR_U[ch] == 30)
                        {
                            Probe_Type[hubSlot].VRange[ch] = 1;
                        }
                        else if (Probe_Type[hubSlot].VR_D[ch] == 0 && Probe_Type[hubSlot].VR_U[ch] == 50)
                        {
                            Probe_Type[hubSlot].VRange[ch] = 2;
                        }

                        // TRange codes: 0–100 gives 0, 0–120 gives 1, 0–60 gives 2. Any other pair
                        // leaves the previous code.
                        if (Probe_Type[hubSlot].TR_D[ch] == 0 && Probe_Type[hubSlot].TR_U[ch] == 100)
                        {
                            Probe_Type[hubSlot].TRange[ch] = 0;
                        }
                        else if (Probe_Type[hubSlot].TR_D[ch] == 0 && Probe_Type[hubSlot].TR_U[ch] == 120)
                        {
                            Probe_Type[hubSlot].TRange[ch] = 1;
                        }
                        else if (Probe_Type[hubSlot].TR_D[ch] == 0 && Probe_Type[hubSlot].TR_U[ch] == 60)
                        {
                            Probe_Type[hubSlot].TRange[ch] = 2;
                        }

                        // The humidity range code is always set to 0.
                        Probe_Type[hubSlot].HRange[ch] = 0;

                        // The type string lists the quantities with a nonzero upper limit. For
                        // example, V and T limits set with H at 0 gives "VT".
                        Probe_Type[hubSlot].Type[ch] = "";
                        if (Probe_Type[hubSlot].VR_U[ch] != 0)
                        {
                            Probe_Type[hubSlot].Type[ch] += "V";
                        }
                        if (Probe_Type[hubSlot].TR_U[ch] != 0)
                        {
                            Probe_Type[hubSlot].Type[ch] += "T";
                        }
                        if (Probe_Type[hubSlot].HR_U[ch] != 0)
                        {
                            Probe_Type[hubSlot].Type[ch] += "H";
                        }

                        // A channel with no velocity upper limit is marked Invalid, its ID is set
                        // to Normal_Msg_99 so LackDataAnalyzer skips it, and its save-button color
                        // is turned off. Every other channel starts as Miss, which
                        // LackDataAnalyzer may later change to measure.
                        if (Probe_Type[hubSlot].VR_U[ch] == 0)
                        {
                            Probe_Type[hubSlot].Connection[ch] = (Int32)attribution.Invalid;
                            Probe_Type[hubSlot].ID[ch] = DataConfig.Normal_Msg_99;
                            DataConfig.SaveBtnColor[hubSlot, ch] = false;
                        }
                        else
                        {
                            Probe_Type[hubSlot].Connection[ch] = (Int32)attribution.Miss;
                            proNum = true;
                            DataConfig.SaveBtnColor[hubSlot, ch] = true;
                        }
                    }
                }
            }
            return pro_cout;
        }

        /// <summary>
        /// Builds command 0x40 with length byte 0x05 and payload {0x02, 0x00}.
        /// </summary>
        private byte[] Unit_Info()
        {
            RS485Command CreateCommand = new RS485Command();
            byte cmdLen = 0x05;
            byte cmdCode = 0x40;
            byte[] data = { 0x02, 0x00 };

            byte[] SendData = CreateCommand.SendCommand(cmdLen, cmdCode, data);
            return SendData;
        }
        /// <summary>
        /// 無線の切断に関わるところＯＦＦの設定を行う
        /// Channelの数を把握しておくことが大事
        /// </summary>
        private byte[] Unit_Power(byte[] Data)
        {
            // Command 0x5F is sent with the caller's payload and a fixed length byte of 0x04.
            // LackDataAnalyzer routes 0x5F replies into Check_List.
            RS485Command CreateCommand = new RS485Command();
            byte cmdLen = 0x04;
            byte cmdCode = 0x5F;

            byte[] SendData = CreateCommand.SendCommand(cmdLen, cmdCode, Data);
            return SendData;
        }
        /// <summary>
        /// Builds command 0x41 with a payload of two zero bytes; HubNo does not enter the frame.
        /// </summary>
        private byte[] Probe_Info(int HubNo)
        {
            RS485Command CreateCommand = new RS485Command();
            byte cmdLen = 0x05;
            byte cmdCode = 0x41;
            byte[] data = new byte[2];

            byte[] SendData = CreateCommand.SendCommand(cmdLen, cmdCode, data);
            return SendData;
        }
        /// <summary>
        /// Builds a one-byte status frame under the MEASUREMENT data type code.
        /// </summary>
        private byte[] MeasureStatus(byte Status)
        {
            RS485Command CreateCommand = new RS485Command();
            byte cmdLen = 0x04;
            byte cmdCode = (byte)Communication.DATA_TYPE.MEASUREMENT;
            byte[] data = new byte[] { Status };

            byte[] SendData = CreateCommand.SendCommand(cmdLen, cmdCode, data);
            return SendData;
        }

        /// <summary>
        /// Status 1 sets GUILockFlg and any other value clears it. The flag changes when the frame
        /// is built, even if it is never written. The command code is the MEASUREMENT code plus
        /// one.
        /// </summary>
        private byte[] GUILock(byte Status)
        {
            RS485Command CreateCommand = new RS485Command();
            if (Status == 1){
                GUILockFlg = true;
            }
            else{
                GUILockFlg = false;
            }
            byte cmdLen = 0x04;
            byte cmdCode = (byte)(Communication.DATA_TYPE.MEASUREMENT + 1);
            byte[] data = new byte[] { Status };

            byte[] SendData = CreateCommand.SendCommand(cmdLen, cmdCode, data);
            return SendData;
        }
        #endregion
        #region 計測のスタート・ストップ処理
        /// <summary>
        /// Makes one attempt, because the for loop runs once. It clears the reply list and receive
        /// buffer, waits 100 ms, sends the status and polls until a MEASUREMENT reply arrives or
        /// Timeup exceeds 5. It returns true only when the reply's byte 3 is 0x00 or 0x01.
        /// </summary>
        private bool WriteMeasureStatus(byte Status)
        {
            #region 計測処理命令（イベントドライブ用）
            RcvData_List.Clear();

            bool Chk = true;
            byte[] getdata = new byte[0];

            for (int r = 0; r < 1; r++)
            {
                byte[] SendData = MeasureStatus(Status);
                Chk = true;
                RcvDataClear();
                Thread.Sleep(100);
                CommandWrite(SendData);

                // Timeup is reset before the timer starts. The timer's due time of 0 makes its
                // first callback fire at once.
                Timeup = 0;
                TimerCallback timerDelegate = new TimerCallback(TimeUpCnt);
                System.Threading.Timer timer = new System.Threading.Timer(timerDelegate, null, 0, 1000);

                // This loop spins without sleeping on the calling thread until a reply or the
                // timeout ends it.
                while (true)
                {
                    if (Timeup > 5)
                    {
                        Chk = false;
                        break;
                    }
                    if (RcvDataTryTake(ref getdata))
                    {
                        // Only frames whose byte 2 is the MEASUREMENT code are kept; all others
                        // are dropped.
                        if(getdata[2] == (Byte)Communication.DATA_TYPE.MEASUREMENT) RcvData_List.Add(getdata);
                    }

                    if (RcvData_List.Count > 0)
                    {
                        break;
                    }

                }
                // Disposing the timer stops TimeUpCnt callbacks before Timeup is used again
                // elsewhere.
                timer.Dispose();

                if (Chk == false)
                {
                    // On timeout the method only logs and then returns false.
                    DataConfig.WriteLineFunc("Main Unit is measured...");
                }
                else
                {
                    // Acceptance depends on byte 3. Any value other than 0x00 or 0x01 makes the
                    // method return false.
                    if (RcvData_List[0][2] == (Byte)RSCommunication.Communication.DATA_TYPE.MEASUREMENT &&
                        (RcvData_List[0][3] == 0x01 || RcvData_List[0][3] == 0x00)
                        )
                    {
                        return Chk;
                    }
                    else
                    {
                        Chk = false;
                    }
                }
            }
            #endregion
            return Chk;
        }
        #endregion

        #region 温度・湿度・測定システム⇔GUI処理
        /// <summary>
        /// Converts to Fahrenheit only when the temperature unit setting is 1 and the value is
        /// below 65531; for example, 25 becomes 77. Values of 65531 and above pass through
        /// unchanged, so the 65531 checks in LackDataAnalyzer still see them.
        /// </summary>
        private double TempCtoF(double Data)
        {
            double ConvTempC;
            ConvTempC = Data;

            if (ConvTempC < 65531)
            {
                if (DataConfig.dc_TempratureUnit == 1)
                {
                    ConvTempC = 1.8 * Data + 32;
                }
            }
            return ConvTempC;
        }

        /// <summary>
        /// Converts Fahrenheit to Celsius with no unit or threshold check; for example, 77 becomes
        /// 25.
        /// </summary>
        private double TempFtoC(double Data)
        {

            Double ConvTempC;

            ConvTempC = (Data - 32) * 5 / 9;
            return ConvTempC;
        }
        #endregion

        #region 風速・測定システム⇔GUI処理
        /// <summary>
        /// Converts m/s to ft/min when the speed unit setting is 1 and the value is below 65531;
        /// for example, 1 becomes 196.848. Larger values pass through unchanged.
        /// </summary>
        private double VeloMtoFt(double Data)
        {
            double ConvVelo;
            ConvVelo = Data;

            if (ConvVelo < 65531)
            {

                if (DataConfig.dc_WindSpeedUnit == 1)
                {
                    ConvVelo = Data * 3.2808 * 60;
                }
            }
            return ConvVelo;
        }

        /// <summary>
        /// Converts ft/min back to m/s. The constants are not exact inverses of VeloMtoFt, so
        /// 196.848 gives about 0.99999 rather than exactly 1.
        /// </summary>
        private double VeloFttoM(double Data)
        {
            double ConvVelo;

            ConvVelo = Data * 0.3048 / 60;
            return ConvVelo;
        }
        #endregion

        #region COMポートオープン・クローズ
        /// <summary>
        /// Opens the serial port when flg_ComSet is true, otherwise a TCP connection to the
        /// configured address and port. Any exception, including a port string that fails
        /// Int32.Parse, returns false.
        /// </summary>
        private bool ComOpen()
        {
            try
            {
                if (DataConfig.flg_ComSet)
                {
                    return RS485.SerialOpen();
                }
                else
                {
                    return tcpSocket.Connect(DataConfig.DC_LAN_IpAddress, Int32.Parse(DataConfig.DC_LAN_Port));
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true unless the close call throws.
        /// </summary>
        private bool ComClose()
        {
            try
            {
                if (DataConfig.flg_ComSet)
                {
                    RS485.SerialClose();
                }
                else
                {
                    tcpSocket.Disconnect();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region バッファカウント処理

        /// <summary>
        /// Returns the largest RecvCount entry across the hub slots. If no entry is above 0, it
        /// returns 0.
        /// </summary>
        private int MaxBuffCount()
        {
            int buff = 0;

            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (buff < RecvCount[i])
                {
                    buff = RecvCount[i];
                }

            }
            return buff;
        }
        #endregion

        #region 無線の推奨パラメータ設定

        /// <summary>
        /// Keeps at least 0.5 of sampling interval per wireless group. For example, interval 1 with
        /// 3 groups gives 0.333, which is below 0.5, so the interval becomes 1.5. The sampling time
        /// is then recomputed as 1.5 times the sampling number.
        /// </summary>
        private void MeasurePara()
        {
            Int32 UnitNumber = 0;

            UnitNumber = DataConfig.WirelessFlg;

            if ((Double)DataConfig.dc_SamplingInterval / UnitNumber < 0.5)
            {
                DataConfig.dc_SamplingInterval = (Decimal)(0.5 * UnitNumber);
                DataConfig.dc_SamplingTime = DataConfig.dc_SamplingInterval * DataConfig.dc_SamplingNumber;
            }
        }

        #endregion
        #region ACK回避処理

        /// <summary>
        /// Walks the TCP/IP interface subkeys under HKLM, opening each with write access and
        /// logging its value names. On the first interface that has a value named IPAddress, it
        /// writes TcpAckFrequency = 1 and stops.
        /// </summary>
        private void SetEthernetACKEvasion()
        {
            bool flag = false;
            string basePath = "SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces";
            string targetPath = "";

            Microsoft.Win32.RegistryKey keys = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(basePath);
            string[] name = keys.GetSubKeyNames();
            keys.Close();

            foreach (var AddressName in name)
            {
                targetPath = basePath + "\\" + AddressName;
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(targetPath, true);
                if (key == null)
                {
                    DataConfig.WriteLineFunc("ファイルが見つからないため、読み込みに失敗しました。");
                }
                else
                {
                    string[] name2 = key.GetValueNames();
                    flag = false;
                    foreach (var Address in name2)
                    {
                        DataConfig.WriteLineFunc(Address);
                        if (Address == "IPAddress")
                        {
                            // Passing an int makes SetValue store a REG_DWORD.
                            key.SetValue("TcpAckFrequency", 1);
                            flag = true;
                            break;
                        }
                    }

                    key.Close();

                    if (flag)
                    {
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Deletes TcpAckFrequency from each interface that has it and logs the value names seen.
        /// flag is never set, so every interface is visited.
        /// </summary>
        private void RemoveEthernetACKEvasion()
        {
            bool flag = false;
            string basePath = "SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\Interfaces";
            string targetPath = "";

            Microsoft.Win32.RegistryKey keys = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(basePath);
            string[] name = keys.GetSubKeyNames();
            keys.Close();

            foreach (var AddressName in name)
            {
                targetPath = basePath + "\\" + AddressName;
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(targetPath, true);
                if (key == null)
                {
                    DataConfig.WriteLineFunc("ファイルが見つからないため、読み込みに失敗しました。");
                }
                else
                {
                    string[] name2 = key.GetValueNames();
                    flag = false;
                    foreach (var Address in name2)
                    {
                        DataConfig.WriteLineFunc(Address);
                        if (Address == "TcpAckFrequency")
                        {
                            key.DeleteValue("TcpAckFrequency");
                            break;
                        }
                    }

                    key.Close();

                    if (flag)
                    {
                        break;
                    }
                }
            }

        }
        #endregion
        #region Lacknumberget

        /// <summary>
        /// Builds the missing-sample lists, then handles the head entry on each pass: send, counted
        /// receive, analysis. The entry is removed whether or not those steps succeed, so each
        /// missing number gets exactly one attempt. The loop stops early once TaskExitFlg is set.
        /// </summary>
        private void LackOfMeasureDataGet()
        {
            LackOfMeasureDataSet();    
            while (LackNumberList.Count > 0 && !TaskExitFlg)
            {
                if (LackGetterSend_Data(LackNumberList[0], LackCountList[0]))
                {
                    if (LackGetterRecv_Data(LackCountList[0]))
                    {
                        LackDataAnalyzer(LackNumberList[0]);
                        ViewerCount = 5;    //ビュワーの更新カウントを進める。
                    }
                }
                LackNumberList.RemoveAt(0);
                LackCountList.RemoveAt(0);
            }

        }



        /// <summary>
        /// For each sample number below Numbering, counts the hubs with a nonzero RecvNumberList
        /// entry. The number goes into LackNumberList once and its count into LackCountList, so the
        /// two lists stay index-aligned. For example, row [0,1,1] adds the number with a count of
        /// 2. The lists are appended to, not cleared.
        /// </summary>
        private void LackOfMeasureDataSet()
        {
            Int32 counter = 0;
            for (int i = 0; i < Numbering; i++)
            {
                counter = 0;
                for (int j = 0; j < HUBmaxNum; j++)
                {
                    if (RecvNumberList[i][j] != 0)
                    {
                        counter++;
                        if (counter == 1)
                        {
                            LackNumberList.Add(i);
                            TaskExitFlg = false;
                        }
                    }
                }
                if (counter != 0)
                    LackCountList.Add(counter);
            }
            DataConfig.WriteLineFunc("");
        }
        /// <summary>
        /// コマンドを送信する
        /// </summary>
        private bool LackGetterSend_Data(int local_number, int local_counter)
        {
            Boolean CommandSendflg = false;
            // When every hub is missing the sample and the setup is wired, a single frame with
            // unit number 0 goes out instead of one frame per hub. For example, HUBmaxNum 3 with
            // count 3 sends one frame.
            bool ResetCommand = (local_counter == HUBmaxNum) && DataConfig.WirelessFlg ==0 ;

            RS485Command CreateCommand = new RS485Command();
            byte cmdLen = 0x06;
            byte cmdCode = 0xB3;

            for (int i = 0; i < HUBmaxNum; i++)
            {
                if (RecvNumberList[local_number][i] != 0)
                {
                    byte unitNumber = (byte)HUnit_Type[i].ID;
                    if (ResetCommand) unitNumber = 0x00;
                    // The sample number is sent high byte first; for example, 300 becomes 0x01,
                    // 0x2C. Only its low 16 bits are sent.
                    byte local_num_1 = (byte)(local_number >> 8);
                    byte local_num_0 = (byte)local_number;
                    byte[] data = new byte[] { unitNumber, local_num_1, local_num_0 };

                    byte[] SendData = CreateCommand.SendCommand(cmdLen, cmdCode, data);
                    // The return value reflects only the last write.
                    CommandSendflg = CommandWrite(SendData);

                    if(ResetCommand) break;
                }
            }
            return CommandSendflg;
        }

        /// <summary>
        /// 送信した数のデータを受信する
        /// </summary>
        private bool LackGetterRecv_Data(int local_counter)
        {
            // Collects MEASUREMENT_CH frames until local_counter of them arrive, which returns
            // true, or until Timeup exceeds 3, which returns false. For the single broadcast
            // frame, the caller still passes the full hub count, so that many replies are
            // expected.
            RcvData_List.Clear();
            bool Chk = false;
            RS485Command CreateCommand = new RS485Command();
            Timeup = 0;
            TimerCallback timerDelegate = new TimerCallback(TimeUpCnt);
            System.Threading.Timer timer = new System.Threading.Timer(timerDelegate, null, 0, 1000);

            while(true)
            {
                if (Timeup > 3)
                {
                    break;
                }
                byte[] getdata = null;
                if (RcvDataTryTake(ref getdata))
                {
                    if(getdata[2] ==(Byte)RSCommunication.Communication.DATA_TYPE.MEASUREMENT_CH ) RcvData_List.Add(getdata);
                }
                // Going back to the top rechecks the timeout before polling again.
                if (RcvData_List.Count < local_counter) continue;
                Chk = true;
                break;
            }
            timer.Dispose();
            return Chk;
        }
        #region LackDataAnalyzer
        /// <summary>
        /// Drains RcvData_List. MEASUREMENT_CH frames with byte 1 above 10 are parsed, and
        /// UNIT_INFO, ASSIGN_PROBE and 0x5F frames are copied into Check_List. Each parsed record
        /// is then mapped to a hub slot through ComposiArray. Its 7-field channel blocks (channel
        /// number, V at +1, T at +3, H at +5) are corrected, averaged, unit-converted and stored,
        /// and the running statistics are updated.
        /// </summary>
        private void LackDataAnalyzer(int local_number)
        {
            int buf_num = 0;
            RS485Command CreateCommand = new RS485Command();
            byte[] getdata = new byte[0];
            string[][] getsep = new string[0][];
            int getx = 0;
            if ((RcvData_List != null) && (RcvData_List.Count != 0))
            {
                while (RcvData_List.Count != 0)
                {
                    getdata = RcvData_List[0];
                    if (getdata[2] == (Byte)Communication.DATA_TYPE.MEASUREMENT_CH && getdata[1] > 10)
                    {
                        Array.Resize(ref getsep, getsep.Length + 1);
                        getsep[getx] = CreateCommand.Retrieve_Data(getdata);
                        getx++;
                    }

                    if (getdata[2] == (Byte)Communication.DATA_TYPE.UNIT_INFO || getdata[2] == (Byte)Communication.DATA_TYPE.ASSIGN_PROBE || getdata[2] == 0x5F)
                    {
                        Check_List.Add(getdata);
                    }
                    RcvData_List.RemoveAt(0);
                }

                buf_num = getsep.Length;

                for (int i = 0; i < getsep.Length; i++)
                {
                    if (getsep[i].Length != 0)
                    {
                        int gety = DataConfig.ComposiArray[(int.Parse(getsep[i][0]) & 0x1f) - 3];
                        // RecvCount counts records per slot; MaxBuffCount reads the largest of
                        // these counts.
                        RecvCount[gety]++;

                        for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                        {
                            // Channels whose Probe_Type ID is Normal_Msg_99 (set by Probe_Data)
                            // are skipped.
                            if (Probe_Type[gety].ID[j] != DataConfig.Normal_Msg_99)
                            {
                                // The index comes from the block's channel field, not from j. For
                                // example, j=2 reads field 15, and a value of "3" gives index 2.
                                int vt_range_num = (int.Parse(getsep[i][1 + 7 * j]) - 1);
                                // DataError takes a kind (0 V, 1 T, 2 H), the value and the range
                                // code. Its result is written back as a string, so every later
                                // parse in this pass sees the processed value.
                                getsep[i][2 + 7 * j] = DataError(0, Double.Parse(getsep[i][2 + 7 * j]), Probe_Type[gety].VRange[vt_range_num]).ToString();
                                getsep[i][4 + 7 * j] = DataError(1, Double.Parse(getsep[i][4 + 7 * j]), Probe_Type[gety].TRange[vt_range_num]).ToString();
                                getsep[i][6 + 7 * j] = DataError(2, Double.Parse(getsep[i][6 + 7 * j]), Probe_Type[gety].HRange[vt_range_num]).ToString();

                                // In averaging mode, each queue keeps the newest dc_AverageMode
                                // values that are below 65531. For example, with size 3, queue 1,
                                // 2, 3 plus 4 becomes 2, 3, 4 with an average of 3. DefaultIfEmpty
                                // uses the current value when the queue holds nothing.
                                if (DataConfig.dc_flg_AverageMode == 1)
                                {
                                    if (Double.Parse(getsep[i][2 + 7 * j]) < 65531) RecvDataAve_V[gety, vt_range_num].Enqueue(Double.Parse(getsep[i][2 + 7 * j]));
                                    if (RecvDataAve_V[gety, vt_range_num].Count > DataConfig.dc_AverageMode)
                                    {
                                        RecvDataAve_V[gety, vt_range_num].Dequeue();
                                    }

                                    if (Double.Parse(getsep[i][4 + 7 * j]) < 65531) RecvDataAve_T[gety, vt_range_num].Enqueue(Double.Parse(getsep[i][4 + 7 * j]));
                                    if (RecvDataAve_T[gety, vt_range_num].Count > DataConfig.dc_AverageMode)
                                    {
                                        RecvDataAve_T[gety, vt_range_num].Dequeue();
                                    }
                                    if (Double.Parse(getsep[i][6 + 7 * j]) < 65531) RecvDataAve_H[gety, vt_range_num].Enqueue(Double.Parse(getsep[i][6 + 7 * j]));
                                    if (RecvDataAve_H[gety, vt_range_num].Count > DataConfig.dc_AverageMode)
                                    {
                                        RecvDataAve_H[gety, vt_range_num].Dequeue();
                                    }

                                    // Velocity and temperature are unit-converted after averaging;
                                    // humidity is stored unconverted.
                                    RecvData[local_number][gety, vt_range_num][0] = VeloMtoFt(RecvDataAve_V[gety, vt_range_num].DefaultIfEmpty(Double.Parse(getsep[i][2 + 7 * j])).Average());
                                    RecvData[local_number][gety, vt_range_num][1] = TempCtoF(RecvDataAve_T[gety, vt_range_num].DefaultIfEmpty(Double.Parse(getsep[i][4 + 7 * j])).Average());
                                    RecvData[local_number][gety, vt_range_num][2] = RecvDataAve_H[gety, vt_range_num].DefaultIfEmpty(Double.Parse(getsep[i][6 + 7 * j])).Average();
                                }
                                else
                                {
                                    RecvData[local_number][gety, vt_range_num][0] = VeloMtoFt(Double.Parse(getsep[i][2 + 7 * j]));
                                    RecvData[local_number][gety, vt_range_num][1] = TempCtoF(Double.Parse(getsep[i][4 + 7 * j]));
                                    RecvData[local_number][gety, vt_range_num][2] = Double.Parse(getsep[i][6 + 7 * j]);
                                }

                                // The chart lists keep the newest 1000 points, dropping the oldest
                                // one when the limit is exceeded.
                                pointVDataList[gety, vt_range_num].Add((Single)RecvData[local_number][gety, vt_range_num][0]);
                                pointTDataList[gety, vt_range_num].Add((Single)RecvData[local_number][gety, vt_range_num][1]);
                                pointHDataList[gety, vt_range_num].Add((Single)RecvData[local_number][gety, vt_range_num][2]);

                                if (pointVDataList[gety, vt_range_num].Count > 1000) pointVDataList[gety, vt_range_num].RemoveAt(0);
                                if (pointTDataList[gety, vt_range_num].Count > 1000) pointTDataList[gety, vt_range_num].RemoveAt(0);
                                if (pointHDataList[gety, vt_range_num].Count > 1000) pointHDataList[gety, vt_range_num].RemoveAt(0);

                                // Kind 0 is V, 1 is T and 2 is H. Each value below 65531 is
                                // appended to its Calcu list, and Max, Min, Ave and Dev are
                                // recomputed over the whole list. Dev is a population deviation
                                // from the mean of squares minus the squared mean. For example, 2
                                // and 4 give mean 3, a=20 and v=10-9=1, so Dev is 1. Negative
                                // rounding results are clamped to 0.
                                for (int y = 0; y < MEASUREMENT_KIND; y++)
                                {
                                    if (RecvData[local_number][gety, vt_range_num][y] < 65531)
                                    {
                                        Double a;
                                        Double v;
                                        Double temp = RecvData[local_number][gety, vt_range_num][y];
                                        switch (y)
                                        {
                                            case 1:
                                                TList[gety, vt_range_num][local_number] = RecvData[local_number][gety, vt_range_num][y];
                                                CalcuTList[gety, vt_range_num].Add(RecvData[local_number][gety, vt_range_num][y]);

                                                Max[gety, vt_range_num][y] = CalcuTList[gety, vt_range_num].Max();
                                                Min[gety, vt_range_num][y] = CalcuTList[gety, vt_range_num].Min();
                                                Ave[gety, vt_range_num][y] = CalcuTList[gety, vt_range_num].Average();
                                                a = CalcuTList[gety, vt_range_num].Select(d => d * d).Sum();
                                                v = a / CalcuTList[gety, vt_range_num].Count - Ave[gety, vt_range_num][y] * Ave[gety, vt_range_num][y];
                                                Dev[gety, vt_range_num][y] = Math.Sqrt(Math.Max(0, v));
                                                break;
                                            case 2:
                                                HList[gety, vt_range_num][local_number] = RecvData[local_number][gety, vt_range_num][y];
                                                CalcuHList[gety, vt_range_num].Add(RecvData[local_number][gety, vt_range_num][y]);

                                                Max[gety, vt_range_num][y] = CalcuHList[gety, vt_range_num].Max();
                                                Min[gety, vt_range_num][y] = CalcuHList[gety, vt_range_num].Min();
                                                Ave[gety, vt_range_num][y] = CalcuHList[gety, vt_range_num].Average();
                                                a = CalcuHList[gety, vt_range_num].Select(d => d * d).Sum();
                                                v = a / CalcuHList[gety, vt_range_num].Count - Ave[gety, vt_range_num][y] * Ave[gety, vt_range_num][y];
                                                Dev[gety, vt_range_num][y] = Math.Sqrt(Math.Max(0, v));
                                                break;
                                            default:
                                                VList[gety, vt_range_num][local_number] = RecvData[local_number][gety, vt_range_num][y];
                                                CalcuVList[gety, vt_range_num].Add(RecvData[local_number][gety, vt_range_num][y]);

                                                Max[gety, vt_range_num][y] = CalcuVList[gety, vt_range_num].Max();
                                                Min[gety, vt_range_num][y] = CalcuVList[gety, vt_range_num].Min();
                                                Ave[gety, vt_range_num][y] = CalcuVList[gety, vt_range_num].Average();
                                                a = CalcuVList[gety, vt_range_num].Select(d => d * d).Sum();
                                                v = a / CalcuVList[gety, vt_range_num].Count - Ave[gety, vt_range_num][y] * Ave[gety, vt_range_num][y];
                                                Dev[gety, vt_range_num][y] = Math.Sqrt(Math.Max(0, v));
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // A value of 65531 or above is counted in ErrBuffCount and
                                        // stored raw in the display list, and a channel still
                                        // marked Miss becomes measure.
                                        ErrBuffCount[gety, vt_range_num][y]++;
                                        switch (y)
                                        {
                                            case 1:
                                                TList[gety, vt_range_num][local_number] = RecvData[local_number][gety, vt_range_num][y];
                                                break;
                                            case 2:
                                                HList[gety, vt_range_num][local_number] = RecvData[local_number][gety, vt_range_num][y];
                                                break;
                                            default:
                                                VList[gety, vt_range_num][local_number] = RecvData[local_number][gety, vt_range_num][y];
                                                break;
                                        }
                                        if (Probe_Type[gety].Connection[vt_range_num] == (Int32)attribution.Miss)
                                        {
                                            Probe_Type[gety].Connection[vt_range_num] = (Int32)attribution.measure;
                                        }
                                    }
                                }

                            }
                        }
                        // The record's last field is its sample number. Clearing that hub's
                        // RecvNumberList entry stops LackOfMeasureDataSet from requesting the
                        // sample again.
                        int xx = int.Parse(getsep[i][getsep[i].Length - 1]);
                        RecvNumberList[xx][gety] = 0;

                    }
                    else
                    {
                        // A record that parsed to no fields is only logged as an error banner;
                        // nothing is stored for it.
                        DataConfig.WriteLineFunc("■■■■■■■■■■■■■■■■■■■■■■■■");
                        DataConfig.WriteLineFunc("                  応答電文異常                  ");
                        DataConfig.WriteLineFunc("■■■■■■■■■■■■■■■■■■■■■■■■");
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
