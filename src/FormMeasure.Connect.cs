/*
 * Loads and saves the form's settings in a per-user registry key, converts readings into 16-bit
 * analog output codes, and runs the device connect sequence. Com_Open_Async drives the sequence:
 * it disables the controls, opens the port through Com_Open_Task on a worker thread, then sends
 * unit-info, unit-power and probe-info commands in that order. After each command a polling loop
 * collects matching frames into RcvData_List until enough have arrived or a one-second tick
 * counter passes its limit. CheckUnitData and Check_Probe_Data empty the frame lists they are
 * given and decode them into the shared Check_HUnit, Check_AUnit and Check_Probe arrays and
 * DataConfig.ComposiCheck. FileConfig and FileWrite use the same value names and stored types, so
 * a setting added to one must be added to the other in the same form.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    /// ----------------------------------------------------------
    /// <summary>
    ///     計測メイン画面の宣言 </summary>
    /// ----------------------------------------------------------
    public partial class FormMeasure : Form
    {

        #region === メソッド ===

        #region == Unit情報取得 ==
        /// <summary> 
        /// H_Unit情報取得
        /// </summary> 
        /// <param name="check_List">計測部データ</param> 
        /// <returns>取得件数</returns>
        private int CheckUnitData(List<byte[]> check_List)
        {
            // A fresh RS485Command is used here only to split each raw frame into string fields
            // through Retrieve_Data.
            RS485Command rs485Command = new RS485Command();
            byte[] data = new byte[0];
            // retData starts empty and grows by one slot per kept frame, so its length always
            // equals the number of frames that passed the byte-3 filter below.
            string[][] retData = new string[0][];
            int HUnitCounter = 0;

            //List検査
            if (check_List.Count != 0)
            {
                // Drains check_List from the front; every entry is removed whether it is kept or
                // dropped, so the caller's list is always empty after this loop.
                while (check_List.Count != 0)
                {
                    // Application.DoEvents lets the form process pending window messages between
                    // frames while this loop runs.
                    Application.DoEvents();
                    data = check_List[0];
                    // Frames whose fourth byte is 0x01 or 0x02 are dropped; any other frame is
                    // parsed and appended. In this loop HUnitCounter is only the next free index
                    // in retData.
                    if (data[3] != 0x01 && data[3] != 0x02)
                    {
                        Array.Resize(ref retData, retData.Length + 1);
                        retData[HUnitCounter] = rs485Command.Retrieve_Data(data);
                        check_List.RemoveAt(0);
                        HUnitCounter++;
                    }
                    else
                    {
                        check_List.RemoveAt(0);
                    }
                }
                // From here the counter is reused as the index and count of stored H units, kept
                // apart from PowerCounter for the other unit kind.
                HUnitCounter = 0;
                int PowerCounter = 0;

                //データ結果格納
                for (int i = 0; i < retData.Length; i++)
                {
                    //Board Error
                    if ((int.Parse(retData[i][0]) & 0x40) == 64)
                    {
                        // Field 0 with bit 0x40 set, for example "67" (0x43), stops decoding and
                        // forces the return value to 0. Units stored from earlier records stay in
                        // the arrays and in ComposiCheck.
                        HUnitCounter = 0;
                        break;
                    }
                    //BUSY
                    if ((int.Parse(retData[i][0]) & 0x20) == 32)
                    {
                        // Bit 0x20 is handled the same way: decoding stops and the method returns
                        // 0. For "35" (0x23) this branch is taken even though the low five bits
                        // are 3.
                        HUnitCounter = 0;
                        break;
                    }

                    // The low five bits of field 0 are the unit ID; field 0 "5" gives Conn 5.
                    int Conn = int.Parse(retData[i][0]) & 0x1F;//無視したい情報があるか
                    // Field 3 picks the target array: 1 goes to Check_HUnit, any other value goes
                    // to Check_AUnit.
                    int Type = int.Parse(retData[i][3]);       //PowerHUBかAnalogHUBのID

                    // Only IDs above 2 are stored; records with IDs 0 to 2 are passed over without
                    // changing either counter.
                    if (Conn > 2)
                    {
                        if (Conn == 1 || Conn == 2)//ID外情報除去
                        {
                        //Mac情報となるため、格納しない

                        }
                        else
                        {
                            // Example: field 0 "5" and field 3 "1" store ID 5 and Type 0 in the
                            // next Check_HUnit slot. The serial number comes from field 2 and the
                            // firmware version from field 4.
                            if (Type == 1)
                            {
                                // The slot index, not the ID, is appended to
                                // DataConfig.ComposiCheck, so ComposiCheck lists slot numbers in
                                // the order the records arrived.
                                DataConfig.ComposiCheck.Add(HUnitCounter);
                                Check_HUnit[HUnitCounter].ID = Conn;
                                // Type is stored one below the wire value, so an H unit always
                                // gets Type 0.
                                Check_HUnit[HUnitCounter].Type = Type - 1;
                                Check_HUnit[HUnitCounter].SerialNo = retData[i][2];
                                Check_HUnit[HUnitCounter].FWVer = retData[i][4];
                                HUnitCounter++;

                            }
                            else
                            {
                                // Check_AUnit slot indexes go into the same ComposiCheck list, so
                                // indexes of both unit kinds are interleaved there by arrival
                                // order.
                                DataConfig.ComposiCheck.Add(PowerCounter);
                                Check_AUnit[PowerCounter].ID = Conn;
                                Check_AUnit[PowerCounter].Type = Type - 1;
                                Check_AUnit[PowerCounter].SerialNo = retData[i][2];
                                Check_AUnit[PowerCounter].FWVer = retData[i][4];
                                PowerCounter++;

                            }

                            // Both arrays are re-sorted by ascending ID after every stored record,
                            // not once at the end.
                            Array.Sort(Check_HUnit, (x, y) => x.ID - y.ID);
                            Array.Sort(Check_AUnit, (x, y) => x.ID - y.ID);
                        }
                    }
                }
            }
            // Returns the number of H units stored. It is 0 when an error or busy record was met,
            // or when check_List was empty on entry.
            return HUnitCounter;
        }
        #endregion

        #region == Probe情報取得 ==
        /// <summary> 
        /// Probe情報取得
        /// </summary> 
        /// <param name="i">位置</param> 
        /// <param name="check_List">計測部データ</param> 
        /// <returns>取得件数</returns>
        private int Check_Probe_Data(int i, List<byte[]> check_List)
        {
            // Used only to turn each frame into string fields; no command is sent from this
            // method.
            RS485Command rs485Command = new RS485Command();
            byte[] data = new byte[i];
            // retData starts with i empty slots, so the first frame drained here lands at index i
            // and slots below i stay null.
            string[][] retData = new string[i][];
            int retProbe = 0;

            // l is the next write index. It ends as i plus the number of frames drained, and that
            // is the return value.
            int l = i;
            //List検査
            if (check_List.Count != 0)
            {
                // Every frame in the list is drained and parsed; unlike CheckUnitData, nothing is
                // filtered out.
                while (check_List.Count != 0)
                {
                    Application.DoEvents();
                    data = check_List[0];
                    // Grows retData by one before each write, so retData[l] is always in range.
                    Array.Resize(ref retData, retData.Length + 1);
                    retData[l] = rs485Command.Retrieve_Data(data);
                    check_List.RemoveAt(0);
                    l++;
                }

                //受信データ格納
                retProbe = DataConfig.ComposiCheck[(HUnit_Type[i].ID - (int)DataConfig.ConnectType.A_UNIT1)];

                //1HUB
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    // Only retData[i], the first frame drained in this call, is decoded. After
                    // field 0 it holds MAX_BTNHUB_NUM slots of CASH_13 fields each, and slot j's
                    // probe number sits at j*CASH_13+1. A "0" there marks an empty slot, which is
                    // skipped. retProbe is read from ComposiCheck at HUnit_Type[i].ID minus
                    // A_UNIT1 and selects the Check_Probe entry that receives the slots.
                    if (retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 1] != "0")
                    {
                        // Probe numbers on the wire start at 1 and ch is zero-based, so probe 3
                        // fills index 2 of each per-channel array.
                        int ch = int.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 1]) - 1;     //ProbeID

                        // Every probe in the frame gets the unit ID from the low five bits of
                        // field 0, not a value from its own slot.
                        Check_Probe[retProbe].ID[ch] = int.Parse(retData[i][0]) & 0x1F;
                        // Offsets from the slot start: +2 serial, +3/+4 VR bounds, +5/+6 VT
                        // bounds, +7/+8 TR bounds, +9/+10 HR bounds, +11 calibration date, +12
                        // firmware, +13 model name.
                        Check_Probe[retProbe].SerialNo[ch] = retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 2];

                        // CH is written only when a serial is present; a "0" serial leaves that
                        // channel's previous CH value in place.
                        if (Check_Probe[retProbe].SerialNo[ch] != "0")
                            Check_Probe[retProbe].CH[ch] = int.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 1]);

                        //Vmax,Vmin,Tmax,Tmin,Hrangeはdouble
                        Check_Probe[retProbe].VR_D[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 3]);
                        // Bounds are parsed with double.Parse, so a non-numeric field throws here
                        // and ends the method with an exception.
                        Check_Probe[retProbe].VR_U[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 4]);
                        Check_Probe[retProbe].VT_D[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 5]);
                        Check_Probe[retProbe].VT_U[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 6]);
                        Check_Probe[retProbe].TR_D[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 7]);
                        Check_Probe[retProbe].TR_U[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 8]);
                        Check_Probe[retProbe].HR_D[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 9]);
                        Check_Probe[retProbe].HR_U[ch] = double.Parse(retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 10]);
                        Check_Probe[retProbe].FirmVer[ch] = retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 12];
                        Check_Probe[retProbe].ModelName[ch] = retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 13];

                        // The range codes set next depend on exact bound pairs. Wind 0–25 gives
                        // VRange 0, 0–30 gives 1 and 0–50 gives 2. Temperature 0–100 gives TRange
                        // 0, 0–120 gives 1 and 0–60 gives 2. Any other pair keeps the previous
                        // code, and HRange is always set to 0.
                        Check_Probe[retProbe].CalibDate[ch] = retData[i][(j * (int)DataConfig.ConnectCount.CASH_13) + 11];

                        //風速レンジ取得
                        if (Check_Probe[retProbe].VR_D[ch] == 0 && Check_Probe[retProbe].VR_U[ch] == 25)
                            Check_Probe[retProbe].VRange[ch] = 0;
                        else if (Check_Probe[retProbe].VR_D[ch] == 0 && Check_Probe[retProbe].VR_U[ch] == 30)
                            Check_Probe[retProbe].VRange[ch] = 1;
                        else if (Check_Probe[retProbe].VR_D[ch] == 0 && Check_Probe[retProbe].VR_U[ch] == 50)
                            Check_Probe[retProbe].VRange[ch] = 2;

                        //風温レンジ取得
                        if (Check_Probe[retProbe].TR_D[ch] == 0 && Check_Probe[retProbe].TR_U[ch] == 100)
                            Check_Probe[retProbe].TRange[ch] = 0;
                        else if (Check_Probe[retProbe].TR_D[ch] == 0 && Check_Probe[retProbe].TR_U[ch] == 120)
                            Check_Probe[retProbe].TRange[ch] = 1;
                        else if (Check_Probe[retProbe].TR_D[ch] == 0 && Check_Probe[retProbe].TR_U[ch] == 60)
                            Check_Probe[retProbe].TRange[ch] = 2;

                        //湿度レンジ取得
                        Check_Probe[retProbe].HRange[ch] = 0;
                        //Type検査文字作成
                        Check_Probe[retProbe].Type[ch] = "";
                        // Type lists each nonzero upper bound in V, T, H order; upper bounds 25,
                        // 100 and 0 give "VT".
                        if (Check_Probe[retProbe].VR_U[ch] != 0)
                            Check_Probe[retProbe].Type[ch] += "V";
                        if (Check_Probe[retProbe].TR_U[ch] != 0)
                            Check_Probe[retProbe].Type[ch] += "T";
                        if (Check_Probe[retProbe].HR_U[ch] != 0)
                            Check_Probe[retProbe].Type[ch] += "H";
                        //違反検査 VRange=0（未接続）
                        if (Check_Probe[retProbe].VR_U[ch] == 0)
                        {
                            // A zero upper wind bound marks the channel unconnected: Connection
                            // becomes 2 and the ID set above is replaced with Normal_Msg_99.
                            Check_Probe[retProbe].Connection[ch] = 2;

                            Check_Probe[retProbe].ID[ch] = DataConfig.Normal_Msg_99;
                        }
                        else
                        {
                            // A channel with a nonzero wind bound is marked connected (0). It also
                            // sets the form field proNum, which Com_Open_Async clears before it
                            // requests probe data.
                            Check_Probe[retProbe].Connection[ch] = 0;
                            proNum = true;
                        }
                    }
                }
            }
            // Returns i plus the number of frames drained. It is 0 only when i is 0 and check_List
            // was empty.
            return l;
        }
        #endregion

        #region == Timer初期化 ==
        /// <summary> 
        /// CheckTimer初期化
        /// </summary> 
        public void CheckTimerSetUp()
        {
            // A Windows Forms timer raises Tick on the form's thread. Each call builds a new timer
            // and replaces the field.
            this.CheckTimer = new System.Windows.Forms.Timer();
            this.CheckTimer.Tick += new EventHandler(CheckEventProcessor);
            // Only the interval is set. A new Windows Forms timer is disabled, so Tick does not
            // fire until the timer is started.
            this.CheckTimer.Interval = DataConfig.SEC_15000;
        }
        #endregion

        #region == 設定ファイルの読み込み ==
        /// <summary> 
        /// 設定ファイルの読み込み
        /// </summary> 
        private void FileConfig()
        {
            DataConfig.WriteLineFunc("設定ファイル読み込み開始");
            // Opened read-only under HKEY_CURRENT_USER. Every value name read below is written by
            // FileWrite under the same name.
            Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\MultiChannelAnemomasterPRO\\Setting", false);

            //Registryの読み込み
            if (regkey == null)
            {
                //ファイルがない場合は終了
                DataConfig.WriteLineFunc("ファイルが見つからないため、読み込みに失敗しました。");
            }
            else
            {
                //設定
                cmb_SelectionHUB.SelectedIndex = (int)regkey.GetValue("SelectHUB", 0);

                // Integer settings are unboxed with (int), so they must be stored as DWORD values,
                // which FileWrite produces by passing int values to SetValue.
                cmb_SelectMeasure.SelectedIndex = (int)regkey.GetValue("SelectMeasure", 0);
                // The view code is 1 for graph, 2 for statistics and 0 otherwise, encoded by
                // FileWrite from the menu check state.
                CKB_Change((int)regkey.GetValue("SelectView"));
                // Decimals are stored as text and parsed with decimal.Parse in the current
                // culture. Defaults such as "0.1" apply only when the name is absent.
                DataConfig.dc_SamplingInterval = decimal.Parse((string)regkey.GetValue("SamplingInterval", "0.1"));
                DataConfig.dc_SamplingNumber = decimal.Parse((string)regkey.GetValue("SamplingNumber", "1"));
                DataConfig.dc_SamplingTime = decimal.Parse((string)regkey.GetValue("SamplingTime", "0.1"));
                DataConfig.dc_WindSpeedUnit = (int)regkey.GetValue("WindSpeed", 0);
                DataConfig.dc_TempratureUnit = (int)regkey.GetValue("Temprature", 0);
                DataConfig.dc_flg_AverageMode = (int)regkey.GetValue("AverageModeOn", 0);
                DataConfig.dc_AverageMode = decimal.Parse((string)regkey.GetValue("AverageModeNum", "1"));
                DataConfig.dc_flg_Trigger = (int)regkey.GetValue("TriggerOn", 0);
                DataConfig.dc_flg_MeasureSave = (int)regkey.GetValue("MeasureSaveOn", 0);
                DataConfig.dc_AutoManual = (int)regkey.GetValue("AutoManual", 0);
                DataConfig.dc_SelectionIndexV = (int)regkey.GetValue("ManualV", 0);
                DataConfig.dc_SelectionIndexT = (int)regkey.GetValue("ManualT", 0);
                // GRAPHXMAXI is read from "Xaxis"; the axis minimum and maximum default to 0 and
                // 1000.
                DataConfig.GRAPHXMAXI = (int)regkey.GetValue("Xaxis", 0);
                DataConfig.dc_Xaxis_Minimum = (int)regkey.GetValue("XaxisMinimum", 0);
                DataConfig.dc_Xaxis_Maximum = (int)regkey.GetValue("XaxisMaximum", 1000);

                //通信設定
                string LAN_USB = (string)regkey.GetValue("LAN_USB");
                // FileWrite saves a bool here, which the registry keeps as "True" or "False" text.
                // Only exact "True" sets flg_ComSet (shown as USB by Com_Open_Async); a missing
                // value gives false.
                if (LAN_USB == "True")
                    DataConfig.flg_ComSet = true;
                else
                    DataConfig.flg_ComSet = false;

                // Read through ToString, so either text or a number stored under these names is
                // accepted.
                DataConfig.DC_LAN_IpAddress = regkey.GetValue("IPAddress", "192.168.1.0").ToString();
                DataConfig.DC_LAN_Port = regkey.GetValue("LANPort", "9000").ToString();
                DataConfig.DC_USB_Port = regkey.GetValue("USBPort", "").ToString();
                DataConfig.File_Directory = regkey.GetValue("Directory", "").ToString();

                // Demo mode is stored as 1 or 0, and only 1 turns it on.
                DataConfig.flg_DemoMode = ((int)regkey.GetValue("Demo", 0) == 1) ? true : false;
                //設定ここまで

                string num = "";
                // Reads a MAX_BTNHUB_NUM by MAX_BTNHUB_NUM grid of analog output settings under
                // names ending in "i-j"; row 1, column 2 of the range setting is "AnalogRange1-2".
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                    {
                        num = i.ToString() + "-" + j.ToString();

                        // A missing or wrong-typed value makes its cast throw, and the catch ends
                        // that cell. Fields assigned earlier in the cell keep their new values;
                        // later ones keep their old values.
                        try
                        {
                            DataConfig.dc_HUBNum[i, j] = (int)regkey.GetValue("AnalogHubNum" + num);
                            DataConfig.dc_ChaNum[i, j] = (int)regkey.GetValue("AnalogChaNum" + num);
                            DataConfig.dc_VTHNum[i, j] = (int)regkey.GetValue("AnalogVTHNum" + num);
                            DataConfig.dc_ANA_IV[i, j] = (int)regkey.GetValue("AnalogIV" + num);

                            string s = (string)regkey.GetValue("AnalogChecked" + num);
                            // Checked flags use the same "True"/"False" text as LAN_USB.
                            if (s == "True")
                                DataConfig.dc_Checked[i, j] = true;
                            else
                                DataConfig.dc_Checked[i, j] = false;


                            DataConfig.dc_Range[i, j] = (int)regkey.GetValue("AnalogRange" + num);
                        }
                        catch
                        {
                            //Non
                        }
                    }

                    // The per-row flag uses a one-based suffix, so row 0 reads "AnalogFlg1".
                    try
                    {
                        string s = (string)regkey.GetValue("AnalogFlg" + (i + 1));
                        DataConfig.dc_AnaFlg[i] = (s == "True") ? true : false;
                    }
                    catch
                    {
                        //Non
                    }

                }

                // The key is closed only on this path, after all reads finish.
                regkey.Close();
                DataConfig.WriteLineFunc("設定ファイル読み込み終了");
            }
        }
        #endregion

        #region == 設定ファイルの書き込み ==
        /// <summary> 
        /// 設定ファイルの書き込み
        /// </summary> 
        private void FileWrite()
        {
            DataConfig.WriteLineFunc("設定ファイル書き込み開始");
            //ビュー情報の変換
            int View = 0;
            // This view code is the one FileConfig later passes to CKB_Change: graph 1, statistics
            // 2, otherwise 0.
            if (tsm_GraphView.Checked)
            {
                View = 1;
            }
            else if (tsm_StatisticsView.Checked)
            {
                View = 2;
            }
            else
            {
                View = 0;
            }


            Microsoft.Win32.RegistryKey regkey;
            // CreateSubKey opens the key writable and creates it if absent, so saving works before
            // any settings were loaded.
            regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\MultiChannelAnemomasterPRO\\Setting");

            //設定保存
            if (cmb_SelectionHUB.SelectedIndex == -1)
                regkey.SetValue("SelectHUB", 0);
            else
                regkey.SetValue("SelectHUB", cmb_SelectionHUB.SelectedIndex);

            // Ints are passed as int so the registry stores DWORDs that FileConfig's (int) casts
            // can unbox. SelectHUB above turns an empty selection (-1) into 0.
            regkey.SetValue("SelectMeasure", cmb_SelectMeasure.SelectedIndex);
            regkey.SetValue("SelectView", View);
            // Decimals are written as ToString text for FileConfig's decimal.Parse.
            regkey.SetValue("SamplingInterval", DataConfig.dc_SamplingInterval.ToString());
            regkey.SetValue("SamplingNumber", DataConfig.dc_SamplingNumber.ToString());
            regkey.SetValue("SamplingTime", DataConfig.dc_SamplingTime.ToString());
            regkey.SetValue("WindSpeed", DataConfig.dc_WindSpeedUnit);
            regkey.SetValue("Temprature", DataConfig.dc_TempratureUnit);
            regkey.SetValue("AverageModeOn", DataConfig.dc_flg_AverageMode);
            regkey.SetValue("AverageModeNum", DataConfig.dc_AverageMode.ToString());
            regkey.SetValue("TriggerOn", DataConfig.dc_flg_Trigger);
            regkey.SetValue("MeasureSaveOn", DataConfig.dc_flg_MeasureSave);
            regkey.SetValue("AutoManual", DataConfig.dc_AutoManual);
            regkey.SetValue("ManualV", DataConfig.dc_SelectionIndexV);
            regkey.SetValue("ManualT", DataConfig.dc_SelectionIndexT);
            regkey.SetValue("Xaxis", DataConfig.GRAPHXMAXI);
            regkey.SetValue("XaxisMinimum", DataConfig.dc_Xaxis_Minimum);
            regkey.SetValue("XaxisMaximum", DataConfig.dc_Xaxis_Maximum);

            //通信設定
            regkey.SetValue("LAN_USB", DataConfig.flg_ComSet);
            // LAN_USB above is a bool, which SetValue saves as "True" or "False" text for
            // FileConfig's string comparison.
            regkey.SetValue("IPAddress", DataConfig.DC_LAN_IpAddress);
            regkey.SetValue("LANPort", DataConfig.DC_LAN_Port);
            regkey.SetValue("USBPort", DataConfig.DC_USB_Port);
            regkey.SetValue("Directory", DataConfig.File_Directory);
            // Written as 1 or 0 to match FileConfig's int check on "Demo".
            regkey.SetValue("Demo", (DataConfig.flg_DemoMode) ? 1 : 0);
            //設定ここまで

            string num = "";
            // Writes every cell of the analog grid, so the next FileConfig finds each name and
            // reads the whole grid.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    num = i.ToString() + "-" + j.ToString();

                    regkey.SetValue("AnalogHubNum" + num, DataConfig.dc_HUBNum[i, j]);
                    regkey.SetValue("AnalogChaNum" + num, DataConfig.dc_ChaNum[i, j]);
                    regkey.SetValue("AnalogVTHNum" + num, DataConfig.dc_VTHNum[i, j]);
                    regkey.SetValue("AnalogIV" + num, DataConfig.dc_ANA_IV[i, j]);
                    // Bools become "True"/"False" text and are read back by string comparison.
                    regkey.SetValue("AnalogChecked" + num, DataConfig.dc_Checked[i, j]);
                    regkey.SetValue("AnalogRange" + num, DataConfig.dc_Range[i, j]);

                }
                // Row flags use one-based suffixes, matching the names FileConfig reads.
                regkey.SetValue("AnalogFlg" + (i + 1), DataConfig.dc_AnaFlg[i]);
            }

            regkey.Close();
            DataConfig.WriteLineFunc("設定ファイル書き込み終了");
        }
        #endregion

        #region == Volt出力変換 ==
        /// <summary> 
        /// リンの計算
        /// </summary> 
        /// <param name="VTH">風or温or湿</param>
        /// <param name="Data">入力行</param>
        /// <param name="Range">Range</param>
        /// <returns>計算結果</returns>
        private byte[] V_Analog_Calc(int VTH, double Data, int Range)
        {
            // Stays empty, and is returned empty, when VTH or Range matches none of the cases
            // below.
            byte[] Val = new byte[0];

            // A negative reading skips the scaling and goes to the 0x0000 branch at the end.
            if (Data >= 0)
            {
                // VTH 0 uses wind full scales 20, 25, 30 or 50 for Range 0 to 3. VTH 1 uses
                // temperature full scales 60, 100 or 120 for Range 0 to 2. VTH 2 uses 100 and does
                // not look at Range.
                switch (VTH)
                {

                    case 0:     //風
                        switch (Range)
                        {
                            case 0:
                                // Above full scale the output saturates at 0xFFFF. The same
                                // pattern repeats in every case.
                                if (Data > 20)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    // Scales 0..full linearly onto 0..65535 and truncates to int.
                                    // Data 10 on this 20 scale gives 32767.5, which becomes 32767
                                    // (0x7FFF).
                                    double Calc = (Data * 65535d) / 20;
                                    Array.Resize(ref Val, 2);
                                    // Val[0] takes the value shifted right by SHIFT.EIGHT and
                                    // Val[1] its low eight bits, so the higher part comes first.
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 1:
                                if (Data > 25)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    double Calc = (Data * 65535d) / 25;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;

                            case 2:
                                if (Data > 30)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    double Calc = (Data * 65535d) / 30;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 3:
                                if (Data > 50)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    double Calc = (Data * 65535d) / 50;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                        }
                        break;

                    // Temperature's Range order is 60, 100, 120, and Range values other than 0 to
                    // 2 leave Val empty.
                    case 1:     //温
                        switch (Range)
                        {
                            case 0:
                                if (Data > 60)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    double Calc = (Data * 65535d) / 60;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 1:
                                if (Data > 100)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    double Calc = (Data * 65535d) / 100;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 2:
                                if (Data > 120)
                                {
                                    Array.Resize(ref Val, 2);
                                    Val[0] = 0xFF;
                                    Val[1] = 0xFF;
                                }
                                else
                                {
                                    double Calc = (Data * 65535d) / 120;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                        }
                        break;

                    // Humidity ignores Range and always uses 100 as full scale.
                    case 2:     //湿
                        if (Data > 100)
                        {
                            Array.Resize(ref Val, 2);
                            Val[0] = 0xFF;
                            Val[1] = 0xFF;
                        }
                        else
                        {
                            double Calc = (Data * 65535d) / 100;
                            Array.Resize(ref Val, 2);
                            Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                            Val[1] = (byte)((int)Calc);
                        }
                        break;
                }
            }
            else
            {
                // Every negative reading gives 0x0000, the bottom of the output.
                Array.Resize(ref Val, 2);
                Val[0] = 0x00;
                Val[1] = 0x00;
            }
            // Two bytes, or an empty array for an unmatched VTH or Range.
            return Val;
        }
        #endregion

        #region == Current出力変換 ==
        /// <summary> 
        /// リンの計算
        /// </summary> 
        /// <param name="VTH">風or温or湿</param>
        /// <param name="Data">入力行</param>
        /// <param name="Range">Range</param>
        /// <returns>計算結果</returns>
        private byte[] I_Analog_Calc(int VTH, double Data, int Range)
        {
            // Uses the same case layout and full scales as V_Analog_Calc, but maps onto
            // 13107..65535 instead of 0..65535.
            byte[] Val = new byte[0];

            if (Data >= 0)
            {
                switch (VTH)
                {
                    case 0:     //風
                        switch (Range)
                        {
                            case 0:
                                // Above full scale the result is 0xFFFF. The exceptions are values
                                // five above full scale plus .02, .03 or .04 (25.02 to 25.04
                                // here), which give 0x0000.
                                if (Data > 20)
                                {
                                    // These are exact double comparisons, so only readings equal
                                    // to these literals take the 0x0000 branch.
                                    if (Data == 25.02 || Data == 25.03 || Data == 25.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    // 52428 plus the 13107 offset is 65535, so a reading of 0 maps
                                    // to 13107 and full scale maps to 65535. Data 10 on this 20
                                    // scale gives 26214 + 13107 = 39321 (0x9999).
                                    double Calc = (Data * 52428d) / 20 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 1:
                                if (Data > 25)
                                {
                                    if (Data == 30.02 || Data == 30.03 || Data == 30.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    double Calc = (Data * 52428d) / 25 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;

                            case 2:
                                if (Data > 30)
                                {
                                    if (Data == 35.02 || Data == 35.03 || Data == 35.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    double Calc = (Data * 52428d) / 30 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 3:
                                if (Data > 50)
                                {
                                    if (Data == 55.02 || Data == 55.03 || Data == 55.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    double Calc = (Data * 52428d) / 50 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                        }
                        break;

                    case 1:     //温
                        switch (Range)
                        {
                            case 0:
                                if (Data > 60)
                                {
                                    if (Data == 65.02 || Data == 65.03 || Data == 65.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    double Calc = (Data * 52428d) / 60 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 1:
                                if (Data > 100)
                                {
                                    if (Data == 105.02 || Data == 105.03 || Data == 105.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    double Calc = (Data * 52428d) / 100 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                            case 2:
                                if (Data > 120)
                                {
                                    if (Data == 125.02 || Data == 125.03 || Data == 125.04)
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0x00;
                                        Val[1] = 0x00;
                                    }
                                    else
                                    {
                                        Array.Resize(ref Val, 2);
                                        Val[0] = 0xFF;
                                        Val[1] = 0xFF;
                                    }
                                }
                                else
                                {
                                    double Calc = (Data * 52428d) / 120 + 13107d;
                                    Array.Resize(ref Val, 2);
                                    Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                                    Val[1] = (byte)((int)Calc);
                                }
                                break;
                        }
                        break;

                    case 2:     //湿
                        if (Data > 100)
                        {
                            // Humidity's exact-value exceptions are 100.02 to 100.04, just above
                            // its own 100 full scale.
                            if (Data == 100.02 || Data == 100.03 || Data == 100.04)
                            {
                                Array.Resize(ref Val, 2);
                                Val[0] = 0x00;
                                Val[1] = 0x00;
                            }
                            else
                            {
                                Array.Resize(ref Val, 2);
                                Val[0] = 0xFF;
                                Val[1] = 0xFF;
                            }
                        }
                        else
                        {
                            double Calc = (Data * 52428d) / 100 + 13107d;
                            Array.Resize(ref Val, 2);
                            Val[0] = (byte)((int)Calc >> (int)DataConfig.SHIFT.EIGHT);
                            Val[1] = (byte)((int)Calc);
                        }
                        break;
                }
            }
            else
            {
                // A negative reading gives 0x0000, below the 13107 that a zero reading produces.
                Array.Resize(ref Val, 2);
                Val[0] = 0x00;
                Val[1] = 0x00;
            }
            if (Val.Count() == DataConfig.DATACOUNT_FEEM8)
            {
                Val[0] = Val[6];
                Val[1] = Val[7];
            }

            // Two bytes, or an empty array when VTH or Range matched no case.
            return Val;
        }
        #endregion

        #region == COM接続 ==
        /// <summary> 
        ///     COM接続</summary>
        private async void Com_Open_Async()
        {
            // Holds the outcome of opening the port, or true in demo mode, and gates every later
            // step.
            bool result = false;
            int HUnitCounter = 0;

            // Menus and controls stay disabled for the whole connect sequence; only the demo path
            // re-enables them here.
            tsm_File.Enabled = false;
            tsm_ViewSelect.Enabled = false;
            tsm_Connection.Enabled = false;
            tsm_Setup.Enabled = false;
            cmb_SelectionHUB.Enabled = false;
            btn_AllSelect.Enabled = false;
            btn_NonSelected.Enabled = false;
            btn_StartStop.Enabled = false;
            btn_RangeSetup.Enabled = false;

            //メモリ退避用データ消去
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    // Clears the saved button-color flags for the whole grid before the new
                    // connection.
                    DataConfig.SaveBtnColor[i, j] = false;
                }
            }

            //接続動作
            while (true)
            {
                //デモモードの場合
                if (DataConfig.flg_DemoMode)
                {
                    // The enclosing loop runs once and acts as a block left by break. In demo mode
                    // no port is opened, the controls come back at once and result is set to true.
                    tsm_File.Enabled = true;
                    tsm_ViewSelect.Enabled = true;
                    tsm_Connection.Enabled = true;
                    tsm_Setup.Enabled = true;
                    cmb_SelectionHUB.Enabled = true;
                    btn_AllSelect.Enabled = true;
                    btn_NonSelected.Enabled = true;
                    btn_StartStop.Enabled = true;
                    btn_RangeSetup.Enabled = true;

                    this.Cursor = Cursors.Default;
                    result = true;

                    break;
                }

                // Com_Open runs on a worker thread through Com_Open_Task, and the await keeps the
                // form responsive while the port opens.
                result = await Com_Open_Task();     // バックグラウンドタスク

                if (!result)
                {
                    // On failure the status text is cleared, a not-connected message is shown, and
                    // no command is sent afterwards.
                    toolStripTextBox1.Text = "";
                    NotConnect_Msg();
                    DataConfig.WriteLineFunc("Com_Open_Task Error...");
                    break;
                }
                // flg_ComSet true selects the USB status text; false selects the LAN text.
                if (DataConfig.flg_ComSet)
                {
                    toolStripTextBox1.Text = MultiChannelAnemomaster.Properties.Resources.MSG_USBConnect;
                }
                else
                {
                    toolStripTextBox1.Text = MultiChannelAnemomaster.Properties.Resources.MSG_LANConnect;
                }
                this.Cursor = Cursors.Default;


                break;
            }

            // Waits DataConfig.MILISECOND500 milliseconds before any command is sent.
            await System.Threading.Tasks.Task.Delay(DataConfig.MILISECOND500);

            if (result)
            {

                //計測中であれば、計測終了動作
                if (flg_Measure)
                {
                    // If a measurement is running, the command built by GUILock(1) is sent first
                    // to end it before the info requests.
                    byte[] CommData = GUILock(1);
                    Thread.Sleep(DataConfig.MIL100);
                    CommandWrite(CommData);
                }

                bool RcvFlg = true;
                byte[] RcvData = new byte[0];

                if (DataConfig.flg_DemoMode)
                {
                    // Demo mode sends nothing to the device and loads its setup through
                    // ReadDebugSetting instead.
                    ReadDebugSetting();
                }
                else
                {
                    //1.ユニット情報の取得(《READ_UNIT_INFO》)
                    DataConfig.WriteLineFunc("ユニット情報取得開始");


                    // Clears frames left over from earlier traffic, so only replies to this
                    // request are counted.
                    RcvData_List.Clear();
                    bool DataFlg = false;
                    RS485Command rs485Command = new RS485Command();
                    byte[] CommData = Unit_Info();
                    Thread.Sleep(DataConfig.MIL100);
                    // Each command below is sent after a Thread.Sleep, which blocks the calling
                    // thread for that time.
                    CommandWrite(CommData);

                    // Timeup is reset, then a thread-pool timer calls TimeUpCnt at once and every
                    // DataConfig.SEC1000 milliseconds. The loop gives up when Timeup exceeds
                    // MAX_10.
                    Timeup = 0;
                    TimerCallback timerDelegate = new TimerCallback(TimeUpCnt);
                    System.Threading.Timer timer = new System.Threading.Timer(timerDelegate, null, 0, DataConfig.SEC1000);
                    // Polls RcvDataTryTake without waiting and keeps only frames with 0x40 in byte
                    // 2 as unit-info replies.
                    do
                    {
                        if (Timeup > DataConfig.MAX_10)
                        {
                            RcvFlg = false;
                            break;
                        }
                        else if (RcvDataTryTake(ref RcvData))
                        {
                            if (RcvData[2] == 0x40)
                                RcvData_List.Add(RcvData);
                        }

                        // Once at least MAX_1 frames are collected, the newest is decoded with
                        // DataReChg. The loop ends when the ARRAY3 and ARRAY8 bytes both have the
                        // VAL128 bit set. A decode that throws counts as unfinished, so polling
                        // goes on until the timeout.
                        if (RcvData_List.Count >= DataConfig.MAX_1)
                        {
                            try
                            {
                                byte[] Check_Byte = new byte[0];
                                Check_Byte = rs485Command.DataReChg(RcvData_List[RcvData_List.Count - 1]);

                                DataFlg = (((Check_Byte[DataConfig.ARRAY3] & DataConfig.VAL128) == DataConfig.VAL128) && ((Check_Byte[DataConfig.ARRAY8] & DataConfig.VAL128) == DataConfig.VAL128));
                            }
                            catch
                            {
                                DataFlg = false;
                            }
                        }
                    } while (DataFlg == false);

                    // Each timer is disposed after its loop so its ticks stop; the next step
                    // creates a new one.
                    timer.Dispose();

                    // Every early return clears ConnectAsyncFlg, as the normal end does, so the
                    // flag is false on every exit.
                    if (!RcvFlg)
                    {
                        NotConnect_Msg();
                        DataConfig.WriteLineFunc("Unit Info Error...");
                        ConnectAsyncFlg = false;
                        return;
                    }

                    // Unit_Data decodes the collected unit frames; a result above 0 moves on to
                    // the power step.
                    if (Unit_Data(RcvData_List) > 0)
                    {
                        //2.ユニット電源の供給(0x50)
                        RcvData_List.Clear();
                        // Unit_Power is built with the single data byte 1.
                        byte[] Data = { 1 };
                        CommData = Unit_Power(Data);
                        Thread.Sleep(DataConfig.MIL500);
                        CommandWrite(CommData);

                        Timeup = 0;
                        timerDelegate = new TimerCallback(TimeUpCnt);
                        timer = new System.Threading.Timer(timerDelegate, null, 0, DataConfig.SEC1000);
                        // Collects frames with 0x5F in byte 2 until there are as many as
                        // DataConfig.ComposiArray entries, giving up after MAX_5 ticks.
                        do
                        {
                            if (Timeup > DataConfig.MAX_5)
                            {
                                RcvFlg = false;
                                break;
                            }
                            else if (RcvDataTryTake(ref RcvData))
                            {
                                if (RcvData[2] == 0x5F)
                                    RcvData_List.Add(RcvData);
                            }
                        } while (RcvData_List.Count < DataConfig.ComposiArray.Count);


                        timer.Dispose();

                        // A timeout in the power step ends the connection in the same way as in
                        // the unit-info step.
                        if (!RcvFlg)
                        {
                            NotConnect_Msg();
                            DataConfig.WriteLineFunc("PowerUnit Error...");
                            ConnectAsyncFlg = false;
                            return;
                        }

                        DataConfig.WriteLineFunc("プローブ情報取得開始");
                        int count = 0;

                        //3.プローブ情報の取得 (0x60)
                        Probe_TypeClear();


                        // proNum is cleared so that it reflects only probe data decoded during
                        // this connection.
                        proNum = false;
                        // count is the number of HUnit_Type entries whose ID is not Normal_Msg_99;
                        // that many probe-info replies are awaited.
                        for (int i = 0; i < HUnit_Type.Length; i++)
                        {
                            if (HUnit_Type[i].ID == DataConfig.Normal_Msg_99) {
                            }
                            else
                            {
                                count++;
                            }
                        }
                        // Probe_Info(0) is a single request, after which a reply is expected from
                        // each counted unit.
                        CommData = Probe_Info(0);
                        RcvData_List.Clear();
                        Thread.Sleep(DataConfig.MIL100);
                        CommandWrite(CommData);

                        Timeup = 0;
                        timerDelegate = new TimerCallback(TimeUpCnt);
                        timer = new System.Threading.Timer(timerDelegate, null, 0, DataConfig.SEC1000);

                        // Unlike the earlier waits, this loop checks its condition first, so a
                        // count of 0 skips waiting. Frames with 0x41 in byte 4 are kept.
                        while (RcvData_List.Count < count)
                        {
                            if (Timeup > DataConfig.MAX_5)
                            {
                                RcvFlg = false;
                                break;
                            }
                            else if (RcvDataTryTake(ref RcvData))
                            {
                                if (RcvData[4] == 0x41)//power
                                    RcvData_List.Add(RcvData);
                            }
                        }

                        timer.Dispose();

                        if (!RcvFlg)
                        {
                            NotConnect_Msg();
                            DataConfig.WriteLineFunc("Probe Info Error...");
                            ConnectAsyncFlg = false;
                            return;
                        }

                        // Each counted unit index is decoded from the same shared list. Any call
                        // that returns 0 aborts the connection with an error.
                        for (int i = 0; i < count; i++)
                        {
                            if (Probe_Data(i, RcvData_List) == 0)
                            {
                                NotConnect_Msg();
                                DataConfig.WriteLineFunc("None Probe Error...");
                                ConnectAsyncFlg = false;
                                return;
                            }
                        }

                        // The hub combo box is rebuilt only after all three steps succeed.
                        HubSelectCmb_Init();
                    }
                    else
                    {
                        // Both branches show the not-connected message, clear the flag and return;
                        // only the logged text differs.
                        if (HUnitCounter < 0)
                        {
                            NotConnect_Msg();
                            DataConfig.WriteLineFunc("Connection Error...");

                            ConnectAsyncFlg = false;
                            return;
                        }
                        else
                        {
                            NotConnect_Msg();
                            DataConfig.WriteLineFunc("HUBUnit Error...");
                            ConnectAsyncFlg = false;
                            return;
                        }

                    }
                }
                // Set for both demo and device connections once every step has succeeded.
                DataConfig.flg_Connection = true;
            }
            // When connected, all buttons are selected. WriteMeasureStatus(0) is sent only when
            // ConnectAsyncFlg is still false at this point.
            if (DataConfig.flg_Connection)
            {
                //全選択-------------------------------------
                Btn_AllSelect_Click(null, null);
                //-------------------------------------------
                if (!ConnectAsyncFlg)
                {
                    //モード選択----------------------------------
                    WriteMeasureStatus(0);//モード選択
                                                        //--------------------------------------------
                }
            
            }
            // The title is reset to FormName on every path that reaches the end of the method.
            this.Text = FormName;

            // Clearing the flag here matches the early returns, so the flag is false however the
            // method exits.
            ConnectAsyncFlg = false;
        }
        #endregion

        #region == COM接続Task ==
        /// <summary> 
        ///     COM接続Task</summary>
        /// <returns>処理結果</returns>
        private System.Threading.Tasks.Task<bool> Com_Open_Task()
        {
            // Task.Run moves the blocking Com_Open call onto the thread pool, and its bool becomes
            // the task result that Com_Open_Async awaits.
            var task = System.Threading.Tasks.Task.Run(() =>
            {
                bool Key = Com_Open();
                return Key;
            });
            return task;
        }
        #endregion

        #endregion
    }
}
