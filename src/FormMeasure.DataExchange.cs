/*
 * Shows the latest reading or its running statistics in each button's grid, builds CSV text for
 * export, handles keyboard shortcuts and demo mode, and runs the request/receive cycle with the
 * connected hubs. Two custom window messages reach DefWndProc: one calls Send, which sends a
 * data-request command for each sample over RS-485 or TCP and reconnects once if the send fails;
 * the other calls Analysis. Recv loops until told to exit. It moves byte arrays from the active
 * transport's queue into RcvData_List and counts hub replies through Recv_Data. When every hub has
 * replied, it runs Analysis on the UI thread and then calls AnalogOut. DataReqFlg, SendTaskFlg,
 * CollectInvokeFlg, SendCount and RecvCount are shared between these paths.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// データ計測画面
    /// </summary>
    public partial class FormMeasure : Form
    {
        #region 各ボタンに数値出力

        /// <summary>
        /// Redraws grid btn for the hub chosen in cmb_SelectionHUB. Before any sample has arrived,
        /// it rebuilds the label and unit rows. After that, it only writes into cells that already
        /// exist, so the empty-state rows must be built first.
        /// </summary>
        private void RowsItemAdd(int btn)
        {
            // RecvCount holds the number of samples received for each hub; a value below 1 means
            // this hub has no data yet.
            if (RecvCount[cmb_SelectionHUB.SelectedIndex] < 1)
            {
                //データ受信無し
                if (tsm_NumberView.Checked)
                {
                    // Number view uses three rows (V, T, H), each with a name, a blank value and a
                    // unit; unit setting 0 selects the first resource string and any other value
                    // selects the second.
                    dataGridView[btn].Rows.Clear();
                    if (DataConfig.dc_WindSpeedUnit == 0)
                        dataGridView[btn].Rows.Add("V", "", Properties.Resources.VUnit1);
                    else
                        dataGridView[btn].Rows.Add("V", "", Properties.Resources.VUnit2);
                    if (DataConfig.dc_TempratureUnit == 0)
                        dataGridView[btn].Rows.Add("T", "", Properties.Resources.TUnit1);
                    else
                        dataGridView[btn].Rows.Add("T", "", Properties.Resources.TUnit2);
                    dataGridView[btn].Rows.Add("H", "", Properties.Resources.HUnit1);
                    // Integer division shares the grid height among the three rows, minus one
                    // pixel each; e.g. a height of 91 gives 91/3-1 = 29 pixels per row.
                    int h = dataGridView[btn].Height / 3 - 1;
                    dataGridView[btn].Rows[0].Height = h;
                    dataGridView[btn].Rows[1].Height = h;
                    dataGridView[btn].Rows[2].Height = h;
                }
                else if (tsm_StatisticsView.Checked)
                {
                    dataGridView[btn].Rows.Clear();
                    // Statistics view adds a header row first, so V, T and H move down to rows 1–3
                    // and four rows share the height.
                    dataGridView[btn].Rows.Add("", "value", "Max", "Min", "Ave", "dev", "");
                    if (DataConfig.dc_WindSpeedUnit == 0)
                        dataGridView[btn].Rows.Add("V", "", "", "", "", "", Properties.Resources.VUnit1);
                    else
                        dataGridView[btn].Rows.Add("V", "", "", "", "", "", Properties.Resources.VUnit2);
                    if (DataConfig.dc_TempratureUnit == 0)
                        dataGridView[btn].Rows.Add("T", "", "", "", "", "", Properties.Resources.TUnit1);
                    else
                        dataGridView[btn].Rows.Add("T", "", "", "", "", "", Properties.Resources.TUnit2);
                    dataGridView[btn].Rows.Add("H", "", "", "", "", "", Properties.Resources.HUnit1);
                    // Example: a grid height of 121 gives 121/4-1 = 29 pixels for each of the four
                    // rows.
                    int h = dataGridView[btn].Height / 4 - 1;
                    dataGridView[btn].Rows[0].Height = h;
                    dataGridView[btn].Rows[1].Height = h;
                    dataGridView[btn].Rows[2].Height = h;
                    dataGridView[btn].Rows[3].Height = h;
                }
            }
            else
            {
                int hub = cmb_SelectionHUB.SelectedIndex;   // 現在選択されているHUBNO取得
                // sbList maps grid index btn to a 1-based probe number, so every lookup into
                // RecvData, Probe_Type, Max, Min, Ave and Dev subtracts one.
                int[] sbList = SelectedButtonList(hub);     // 選択済みボタンリスト取得
                if (tsm_NumberView.Checked)
                {
                    try
                    {
                        // RecvData[RecvCount-1] is the newest sample, indexed as [hub,
                        // probe][kind]: kind 0 is wind speed, 1 is temperature and 2 is humidity,
                        // matching the row order.
                        double v = RecvData[RecvCount[hub] - 1][hub, sbList[btn] - 1][0];
                        // The value cell goes through valueOutput, so a status code such as 65533
                        // is shown as text instead of a number.
                        dataGridView[btn][1, 0].Value = valueOutput(v, 0);

                        // A probe of type "V" measures only wind speed, so its temperature cell
                        // shows ValueNothing instead of a reading.
                        if (Probe_Type[hub].Type[sbList[btn] - 1] == "V")
                            dataGridView[btn][1, 1].Value = ValueNothing;
                        else
                        {
                            v = RecvData[RecvCount[hub] - 1][hub, sbList[btn] - 1][1];
                            dataGridView[btn][1, 1].Value = valueOutput(v, 1);
                        }

                        // Humidity comes only from probe types other than "V" and "VT"; those two
                        // types get ValueNothing.
                        if (Probe_Type[hub].Type[sbList[btn] - 1] == "V" ||
                            Probe_Type[hub].Type[sbList[btn] - 1] == "VT")
                            dataGridView[btn][1, 2].Value = ValueNothing;
                        else
                        {
                            v = RecvData[RecvCount[hub] - 1][hub, sbList[btn] - 1][2];
                            dataGridView[btn][1, 2].Value = valueOutput(v, 2);
                        }


                        int h = dataGridView[btn].Height / 3 - 1;
                        dataGridView[btn].Rows[0].Height = h;
                        dataGridView[btn].Rows[1].Height = h;
                        dataGridView[btn].Rows[2].Height = h;
                    }
                    catch
                    { }
                }
                else if (tsm_StatisticsView.Checked)
                {
                    // Any exception while reading the arrays or writing cells is swallowed, and
                    // cells not yet written keep their previous contents.
                    try
                    {
                        double v = RecvData[RecvCount[hub] - 1][hub, sbList[btn] - 1][0];
                        dataGridView[btn][1, 1].Value = valueOutput(v, 0);
                        // With wind unit 0, each statistic uses two decimals below 10 and one
                        // decimal otherwise (9.876 → "9.88", 12.34 → "12.3"); with the other unit,
                        // statistics always use one decimal.
                        if (DataConfig.dc_WindSpeedUnit == 0)
                        {
                            dataGridView[btn][2, 1].Value = Max[hub, sbList[btn] - 1][0].ToString(
                                Max[hub, sbList[btn] - 1][0] < 10 ?
                                "F2" : "F1");
                            dataGridView[btn][3, 1].Value = Min[hub, sbList[btn] - 1][0].ToString(
                                Min[hub, sbList[btn] - 1][0] < 10 ?
                                "F2" : "F1");
                            dataGridView[btn][4, 1].Value = Ave[hub, sbList[btn] - 1][0].ToString(
                                Ave[hub, sbList[btn] - 1][0] < 10 ?
                                "F2" : "F1");
                            dataGridView[btn][5, 1].Value = Dev[hub, sbList[btn] - 1][0].ToString(
                                Dev[hub, sbList[btn] - 1][0] < 10 ?
                                "F2" : "F1");
                        }
                        else
                        {
                            // These are the raw statistics arrays, so status codes are not
                            // translated here; only the value column goes through valueOutput.
                            dataGridView[btn][2, 1].Value = Max[hub, sbList[btn] - 1][0].ToString("F1");
                            dataGridView[btn][3, 1].Value = Min[hub, sbList[btn] - 1][0].ToString("F1");
                            dataGridView[btn][4, 1].Value = Ave[hub, sbList[btn] - 1][0].ToString("F1");
                            dataGridView[btn][5, 1].Value = Dev[hub, sbList[btn] - 1][0].ToString("F1");
                        }

                        // Row 2 is temperature. All five cells for a "V" probe show ValueNothing
                        // so no stale numbers remain.
                        if (Probe_Type[hub].Type[sbList[btn] - 1] == "V")
                        {
                            dataGridView[btn][1, 2].Value = ValueNothing;
                            dataGridView[btn][2, 2].Value = ValueNothing;
                            dataGridView[btn][3, 2].Value = ValueNothing;
                            dataGridView[btn][4, 2].Value = ValueNothing;
                            dataGridView[btn][5, 2].Value = ValueNothing;
                        }
                        else
                        {
                            v = RecvData[RecvCount[hub] - 1][hub, sbList[btn] - 1][1];
                            dataGridView[btn][1, 2].Value = valueOutput(v, 1);
                            dataGridView[btn][2, 2].Value = Max[hub, sbList[btn] - 1][1].ToString("F1");
                            dataGridView[btn][3, 2].Value = Min[hub, sbList[btn] - 1][1].ToString("F1");
                            dataGridView[btn][4, 2].Value = Ave[hub, sbList[btn] - 1][1].ToString("F1");
                            dataGridView[btn][5, 2].Value = Dev[hub, sbList[btn] - 1][1].ToString("F1");
                        }

                        // Row 3 is humidity. It is blanked for both "V" and "VT" probes, following
                        // the same type rule as the number view.
                        if (Probe_Type[hub].Type[sbList[btn] - 1] == "V" ||
                            Probe_Type[hub].Type[sbList[btn] - 1] == "VT")
                        {
                            dataGridView[btn][1, 3].Value = ValueNothing;
                            dataGridView[btn][2, 3].Value = ValueNothing;
                            dataGridView[btn][3, 3].Value = ValueNothing;
                            dataGridView[btn][4, 3].Value = ValueNothing;
                            dataGridView[btn][5, 3].Value = ValueNothing;
                        }
                        else
                        {
                            v = RecvData[RecvCount[hub] - 1][hub, sbList[btn] - 1][2];
                            dataGridView[btn][1, 3].Value = valueOutput(v, 1);
                            dataGridView[btn][2, 3].Value = Max[hub, sbList[btn] - 1][2].ToString("F1");
                            dataGridView[btn][3, 3].Value = Min[hub, sbList[btn] - 1][2].ToString("F1");
                            dataGridView[btn][4, 3].Value = Ave[hub, sbList[btn] - 1][2].ToString("F1");
                            dataGridView[btn][5, 3].Value = Dev[hub, sbList[btn] - 1][2].ToString("F1");
                        }

                        int h = dataGridView[btn].Height / 4 - 1;
                        dataGridView[btn].Rows[0].Height = h;
                        dataGridView[btn].Rows[1].Height = h;
                        dataGridView[btn].Rows[2].Height = h;
                        dataGridView[btn].Rows[3].Height = h;
                    }
                    catch
                    { }
                }
            }
            // Clears the default cell highlight so the grid shows no selection after each refresh.
            dataGridView[btn].ClearSelection();
        }

        /// <summary>
        /// Turns a raw reading into display text. Values below 65531 are measurements: flg 0 (wind)
        /// uses two decimals below 10 and one otherwise, and flg 1 or 2 use one decimal. The exact
        /// codes 65531 to 65535 become status strings. Anything else, such as 65531.5 or a value
        /// above 65535, gives ValueError. Example: 3.456 with flg 0 gives "3.46".
        /// </summary>
        private string valueOutput(double data, int flg)
        {
            if (data < 65531)
            {
                // 通信値：センサーデータ有効値
                if (flg == 1)
                {
                    // 温度データ
                    return data.ToString("F1");
                }
                else if (flg == 2)
                {
                    // 相対湿度データ
                    return data.ToString("F1");
                }
                else
                {
                    // 風速データ
                    // 10未満なら小数点2桁まで
                    return data < 10 ?
                        data.ToString("F2") : data.ToString("F1");
                }
            }
            else if (data == 65534)
            {
                //タイマ値：上限値設定
                return ValueOver;
            }
            else if (data == 65533)
            {
                // センサ断線
                return SensorError;
            }
            else if (data == 65532)
            {
                // センサ電源異常
                return HardwareError;
            }
            else if (data == 65531)
            {
                //タイマ値：電源電圧低下
                return PowerError;
            }
            else if (data == 65535)
            {
                //未接続
                return ValueNothing;
            }
            else
            {
                // 未定義
                return ValueError;
            }
        }

        /// <summary>
        /// Builds the time-series CSV. It starts with a settings header and its values, then a
        /// blank line, then eleven header rows with columns for each measurement kind of each probe
        /// slot of each hub in use. It ends with one row per recorded sample, each beginning with
        /// that sample's timestamp.
        /// </summary>
        private List<string> LinearData(CultureInfo format)
        {
            List<string> wb = new List<string>();
            string csvstr = "Start,End,UnitV,UnitT,Interval,Number,Time";
            wb.Add(csvstr);
            // The format culture applies only to the dates here and to each sample time below; the
            // settings numbers use default ToString.
            csvstr = StartTime.ToString(format) + ",";
            csvstr += EndTime.ToString(format) + ",";
            if (DataConfig.dc_WindSpeedUnit == 0)
                csvstr += "m/s,";
            else
                csvstr += "FPM,";
            if (DataConfig.dc_TempratureUnit == 0)
                csvstr += "℃,";
            else
                csvstr += "゜F,";
            csvstr += DataConfig.dc_SamplingInterval.ToString() + ","
                + DataConfig.dc_SamplingNumber.ToString() + ","
                + DataConfig.dc_SamplingTime.ToString();
            wb.Add(csvstr);
            wb.Add("");


            string HUB1 = "HUB Unit";
            string SN1 = "Probe S/N";
            string type1 = "Probe No.";
            string type2 = "Measurement Object";
            string type3 = "Lastest Calibration Date";
            string type4 = "Connection Status";
            string max = "Max";
            string min = "Min";
            string ave = "Ave";
            string dev = "Dev";
            string time = "Date&Time";

            // The same constant MAX_BTNHUB_NUM limits both the hub loop and the probe-slot loop.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                // A hub whose ID equals Normal_Msg_99 gets no columns. The same test in the data
                // loop keeps header and data columns aligned.
                if (HUnit_Type[i].ID == DataConfig.Normal_Msg_99)
                    continue;
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    for (int k = 0; k < MEASUREMENT_KIND; k++)
                    {
                        // Each of the eleven rows gets its comma before the cell is filled, so
                        // every row keeps the same column count even when a cell stays empty.
                        HUB1 += ",";
                        SN1 += ",";
                        type1 += ",";
                        type2 += ",";
                        type3 += ",";
                        type4 += ",";

                        max += ",";
                        min += ",";
                        ave += ",";
                        dev += ",";
                        time += ",";

                        // The probe description fields repeat once per measurement kind; e.g. a
                        // probe's serial number fills three neighbouring columns when
                        // MEASUREMENT_KIND is 3.
                        HUB1 += "HUB" + (i + 1).ToString("00");
                        SN1 += Probe_Type[i].SerialNo[j];
                        type1 += Probe_Type[i].ModelName[j];
                        type2 += Probe_Type[i].Type[j];
                        type3 += Probe_Type[i].CalibDate[j];

                        // Connection 0 is written as OK, 1 as NG and 2 as NA; any other value
                        // leaves the cell empty, and the comma already added keeps alignment.
                        switch (Probe_Type[i].Connection[j])
                        {
                            case 0:
                                type4 += ("OK");
                                break;
                            case 1:
                                type4 += ("NG");
                                break;
                            case 2:
                                type4 += ("NA");
                                break;
                        }

                        switch (k)
                        {
                            case 0:
                                time += "V";
                                break;
                            case 1:
                                time += "T";
                                break;
                            case 2:
                                time += "H";
                                break;
                        }

                        // A disconnected probe (Connection 2), or a kind the probe type lacks (T
                        // or H for "V", H for "VT"), gets "----". Other statistics are appended as
                        // raw doubles in default formatting, not in the fixed decimals used on
                        // screen.
                        if (Probe_Type[i].Connection[j] == 2)
                        {
                            max += "----";
                            min += "----";
                            ave += "----";
                            dev += "----";
                        }
                        else if((Probe_Type[i].Type[j] == "V" && k > 0) ||
                            (Probe_Type[i].Type[j] == "VT" && k == 2))
                        {
                            max += "----";
                            min += "----";
                            ave += "----";
                            dev += "----";
                        }
                        else
                        {
                            max += Max[i, j][k];
                            min += Min[i, j][k];
                            ave += Ave[i, j][k];
                            dev += Dev[i, j][k];
                        }
                    }
                }
            }
            wb.Add(HUB1);
            wb.Add(SN1);
            wb.Add(type1);
            wb.Add(type2);
            wb.Add(type3);
            wb.Add(type4);

            wb.Add(max);
            wb.Add(min);
            wb.Add(ave);
            wb.Add(dev);
            wb.Add(time);

            string str = "";
            // Numbering is the number of sample rows. Sample l is stamped StartTime + interval ×
            // (l+1) seconds; e.g. with an interval of 0.5 and l = 3, the stamp is StartTime + 2 s.
            for (int l = 0; l < Numbering; l++)
            {
                // 計測時刻を格納
                str = StartTime.AddSeconds((double)DataConfig.dc_SamplingInterval * (l + 1)).ToString(format);
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    if (HUnit_Type[i].ID == DataConfig.Normal_Msg_99)
                    {
                        continue;
                    }
                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                    {
                        // Each data row adds exactly three columns per probe, so it lines up with
                        // the header rows only when MEASUREMENT_KIND is 3.
                        if (Probe_Type[i].Connection[j] == 2)
                        {
                            str += ",----,----,----";
                        }
                        else
                        {
                            //収録データ代入
                            str = str + "," + valueOutput(RecvData[l][i, j][0], 0);
                            // Types "V" and "VT" fill the kinds they lack with "----", using the
                            // same rule as the statistics header rows.
                            if (Probe_Type[i].Type[j] == "V")
                                str += ",----,----";
                            else
                            {
                                str = str + "," + valueOutput(RecvData[l][i, j][1], 1);
                                if (Probe_Type[i].Type[j] == "VT")
                                    str += ",----";
                                else
                                    str = str + "," + valueOutput(RecvData[l][i, j][2], 2);
                            }
                        }
                    }
                }
                // 1行分の収録データ格納
                wb.Add(str);
            }
            return wb;
        }

        /// <summary>
        /// Builds the statistics CSV. It has the same settings preamble and six probe description
        /// rows, but only one column per probe. Twelve rows follow (vMax to hDev), and there are no
        /// per-sample rows.
        /// </summary>
        private List<string> StatisticsData(CultureInfo format)
        {
            List<string> wb = new List<string>();
            string csvstr = "Start,End,UnitV,UnitT,Interval,Number,Time";
            wb.Add(csvstr);
            csvstr = StartTime.ToString(format) + ",";
            csvstr += EndTime.ToString(format) + ",";
            if (DataConfig.dc_WindSpeedUnit == 0)
                csvstr += "m/s,";
            else
                csvstr += "FPM,";
            if (DataConfig.dc_TempratureUnit == 0)
                csvstr += "℃,";
            else
                csvstr += "℉,";
            csvstr += DataConfig.dc_SamplingInterval.ToString() + ","
                + DataConfig.dc_SamplingNumber.ToString() + ","
                + DataConfig.dc_SamplingTime.ToString();
            wb.Add(csvstr);
            wb.Add("");

            string HUB1 = "HUB Unit";
            string SN1 = "Probe S/N";
            string type1 = "Probe No.";
            string type2 = "Measurement Object";
            string type3 = "Lastest Calibration Date";
            string type4 = "Connection Status";
            string v_max = "vMax";
            string v_min = "vMin";
            string v_ave = "vAve";
            string v_dev = "vDev";
            string t_max = "tMax";
            string t_min = "tMin";
            string t_ave = "tAve";
            string t_dev = "tDev";
            string h_max = "hMax";
            string h_min = "hMin";
            string h_ave = "hAve";
            string h_dev = "hDev";

            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (HUnit_Type[i].ID == DataConfig.Normal_Msg_99)
                    continue;
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    // Every row gets its comma first, so all eighteen rows keep one column per
                    // probe slot.
                    HUB1 += ",";
                    SN1 += ",";
                    type1 += ",";
                    type2 += ",";
                    type3 += ",";
                    type4 += ",";

                    v_max += ",";
                    v_min += ",";
                    v_ave += ",";
                    v_dev += ",";
                    t_max += ",";
                    t_min += ",";
                    t_ave += ",";
                    t_dev += ",";
                    h_max += ",";
                    h_min += ",";
                    h_ave += ",";
                    h_dev += ",";

                    HUB1 += "HUB" + (i + 1).ToString("00");
                    SN1 += Probe_Type[i].SerialNo[j];
                    type1 += Probe_Type[i].ModelName[j];
                    type2 += Probe_Type[i].Type[j];
                    type3 += Probe_Type[i].CalibDate[j];
                    switch (Probe_Type[i].Connection[j])
                    {
                        case 0:
                            type4 += ("OK");
                            break;
                        case 1:
                            type4 += ("NG");
                            break;
                        case 2:
                            type4 += ("NA");
                            break;
                    }

                    // A disconnected probe gets "----" in all twelve statistics. Otherwise wind is
                    // always written, temperature only when the type is not "V", and humidity only
                    // when the type is neither "V" nor "VT".
                    if (Probe_Type[i].Connection[j] == 2)
                    {
                        v_max += "----";
                        v_min += "----";
                        v_ave += "----";
                        v_dev += "----";
                        t_max += "----";
                        t_min += "----";
                        t_ave += "----";
                        t_dev += "----";
                        h_max += "----";
                        h_min += "----";
                        h_ave += "----";
                        h_dev += "----";
                    }
                    else
                    {
                        // Statistics are appended as raw doubles using the current culture's
                        // default formatting.
                        v_max += Max[i, j][0];
                        v_min += Min[i, j][0];
                        v_ave += Ave[i, j][0];
                        v_dev += Dev[i, j][0];

                        if (Probe_Type[i].Type[j] == "V")
                        {
                            t_max += "----";
                            t_min += "----";
                            t_ave += "----";
                            t_dev += "----";
                            h_max += "----";
                            h_min += "----";
                            h_ave += "----";
                            h_dev += "----";
                        }
                        else
                        {
                            t_max += Max[i, j][1];
                            t_min += Min[i, j][1];
                            t_ave += Ave[i, j][1];
                            t_dev += Dev[i, j][1];
                            if (Probe_Type[i].Type[j] == "VT")
                            {
                                h_max += "----";
                                h_min += "----";
                                h_ave += "----";
                                h_dev += "----";
                            }
                            else
                            {
                                h_max += Max[i, j][2];
                                h_min += Min[i, j][2];
                                h_ave += Ave[i, j][2];
                                h_dev += Dev[i, j][2];
                            }
                        }
                    }
                }
            }
            wb.Add(HUB1);
            wb.Add(SN1);
            wb.Add(type1);
            wb.Add(type2);
            wb.Add(type3);
            wb.Add(type4);

            wb.Add(v_max);
            wb.Add(v_min);
            wb.Add(v_ave);
            wb.Add(v_dev);
            wb.Add(t_max);
            wb.Add(t_min);
            wb.Add(t_ave);
            wb.Add(t_dev);
            wb.Add(h_max);
            wb.Add(h_min);
            wb.Add(h_ave);
            wb.Add(h_dev);

            return wb;
        }
        #endregion

        #region キー入力イベント
        /// <summary>
        /// キー操作設定
        /// Ctrl + Nで数値表示に変更
        /// Ctrl + Gでグラフ表示に変更
        /// Ctrl + Sで統計表示に変更
        /// Ctrl + Dでデモモード設定
        /// </summary>
        private void FormMeasure_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+D toggles demo mode only while no measurement is running. Enabling it also
            // calls Com_Open_Async; disabling only clears the flag.
            if (e.KeyCode == Keys.D && e.Control && !flg_Measure)
            {
                if (DataConfig.flg_DemoMode)
                {
                    // 現在デモモード
                    DialogResult DialogResult = MessageBox.Show(
                        Properties.Resources.MSG_STOP_DEMOMODE,
                        Properties.Resources.MSG_DEMOMODE_TITLE,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (DialogResult == DialogResult.Yes)
                        DataConfig.flg_DemoMode = false;
                }
                else
                {
                    // 現在デモモードではない
                    DialogResult DialogResult = MessageBox.Show(
                        Properties.Resources.MSG_START_DEMOMODE,
                        Properties.Resources.MSG_DEMOMODE_TITLE,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (DialogResult == DialogResult.Yes)
                    {
                        DataConfig.flg_DemoMode = true;
                        Com_Open_Async();
                    }
                }
            }
            // Each view shortcut acts only when its view is not already checked, and reuses the
            // menu click handler with that menu item as sender.
            if (e.KeyCode == Keys.N && e.Control && !tsm_NumberView.Checked)
            {
                TsmViewClick(tsm_NumberView, null);
            }
            if (e.KeyCode == Keys.G && e.Control && !tsm_GraphView.Checked)
            {
                TsmViewClick(tsm_GraphView, null);
            }
            if (e.KeyCode == Keys.S && e.Control && !tsm_StatisticsView.Checked)
            {
                TsmViewClick(tsm_StatisticsView, null);
            }
        }
        #endregion

        #region WndProc
        // 画面内WndProc
        protected override void DefWndProc(ref Message m)
        {
            // Handles the two message numbers named in the comments below; every other message
            // goes to the base handler.
            switch (m.Msg)
            {
                case 1125:  // データ要求送信メッセージ
                    DataConfig.WriteLineFunc("データ要求送信処理開始");
                    Send();
                    DataConfig.WriteLineFunc("データ要求送信処理終了");
                    break;
                case 1126:  // 描画メッセージ
                    DataConfig.WriteLineFunc("描画処理開始");
                    // 計測中はデータ要求フラグをオフ
                    bool df = DataReqFlg;
                    if (df)
                        DataReqFlg = false;
                    Analysis();
                    // 計測中はデータ要求フラグをオン
                    if (df)
                        DataReqFlg = true;
                    DataConfig.WriteLineFunc("描画処理終了");
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        #endregion

        #region 送信処理
        /// <summary>
        /// デモモードの場合
        ///     仮想受信データを取得
        /// データ要求コマンド送信
        /// データ要求コマンド送信回数カウント
        /// 送信に失敗した場合に再接続を試みる
        /// 再接続に失敗した場合計測を停止
        /// </summary>
        private void Send()
        {
            // Demo mode counts the sample, waits 80 ms and produces a simulated reading through
            // ReadDebugValue. It does not touch the transport and never takes the error-stop path.
            if (DataConfig.flg_DemoMode)
            {
                SendCount++;
                System.Threading.Thread.Sleep(80);
                ReadDebugValue();
            }
            else
            {
                // データ要求コマンド送信
                SendCount++;
                // 設定回数未満なら送信を行う
                if (SendCount <= DataConfig.dc_SamplingNumber)
                {
                    // On a failed send, the connection is closed, reopened and the send retried
                    // once. SendErrorCount is a bool and becomes true only if the reopen or the
                    // retry fails.
                    if (!Send_Data())
                    {
                        DataConfig.WriteLineFunc("送信失敗...再接続");

                        // 送信に失敗した場合再接続
                        ComClose();
                        if (ComOpen())
                        {
                            // 接続成功の場合データ送信を試行
                            if (Send_Data())
                            {
                                // 第2回送信失敗なので成功
                                DataConfig.WriteLineFunc("送信成功...");
                                SendErrorCount = false;
                                // SendTaskFlg is set by each successful send and cleared by Recv
                                // once every hub has replied. If it is already set, the previous
                                // request's replies are incomplete, and this is only logged.
                                if (SendTaskFlg)
                                    DataConfig.WriteLineFunc("2連続でデータ要求送信");
                                else
                                    SendTaskFlg = true;
                            }
                            else
                            {
                                // 再接続後の送信失敗
                                DataConfig.WriteLineFunc("再接続後送信失敗...");
                                SendErrorCount = true;

                            }
                        }
                        else
                        {
                            // 送信エラー、再接続エラーなので
                            // 計測終了処理を行う
                            DataConfig.WriteLineFunc("再接続失敗");
                            SendErrorCount = true;
                        }
                    }
                    else
                    {
                        DataConfig.WriteLineFunc("送信成功...");
                        SendErrorCount = false;
                        if (SendTaskFlg)
                            DataConfig.WriteLineFunc("2連続でデータ要求送信");
                        else
                            SendTaskFlg = true;
                    }
                }

                // 送信エラー、再接続エラーなので
                // 計測終了処理を行う
                if (SendErrorCount)
                {
                    // 送信エラーによる計測終了フラグをオン
                    flg_MeasureStop = true;

                    // flg_MeasureStop is raised only around the synchronous Invoke of the
                    // start/stop handler on the UI thread. After that, both transports are closed
                    // and the connection and error flags are reset. Once SendCount exceeds
                    // dc_SamplingNumber, nothing is sent and this block is reached only if an
                    // earlier error is still set.
                    Invoke((Action)(() =>
                    {
                        Btn_StartStop_Click(null, null);
                    }));

                    flg_MeasureStop = false;
                    RS485.SerialClose();
                    tcpSocket.Disconnect();
                    DataConfig.flg_Connection = false;
                    SendErrorCount = false;
                }
            }
        }

        /// <summary>
        /// データの送信処理
        /// </summary>
        private bool CommandWrite(byte[] CommData)
        {
            // flg_ComSet selects RS-485 when true and TCP when false. RcvDataTryTake, RcvDataCount
            // and RcvDataClear use the same test, so all of them act on the same transport.
            bool send = false;
            if (DataConfig.flg_ComSet)
                // RS-485通信でデータ送信
                send = RS485.SerialWrite(CommData);
            else
                //TCP通信でデータ送信
                send = tcpSocket.SendData(CommData, CommData.Length);
            return send;
        }

        /// <summary>
        /// 内部受信キューから値を取得
        /// </summary>
        private bool RcvDataTryTake(ref byte[] ts)
        {
            // TryTake returns false at once when the queue is empty, and ts is replaced only when
            // an item is taken.
            bool take = false;
            if (DataConfig.flg_ComSet)
                take = RS485.RcvData_List.TryTake(out ts);
            else
                take = tcpSocket.RcvData_TCP.TryTake(out ts);
            return take;
        }

        /// <summary>
        /// 内部受信キューの要素数を取得
        /// エラー時は0
        /// </summary>
        /// <returns>データ数</returns>
        private int RcvDataCount()
        {
            // Any exception while reading the queue size is reported as a count of 0.
            int count = 0;
            try
            {
                if (DataConfig.flg_ComSet)
                    count = RS485.RcvData_List.Count;
                else
                    count = tcpSocket.RcvData_TCP.Count;
            }
            catch
            {
                count = 0;
            }
            return count;
        }

        /// <summary>
        /// 内部受信キューのデータを消去
        /// </summary>
        /// <returns>消去成否</returns>
        private bool RcvDataClear()
        {
            // Clearing swaps in a new empty BlockingCollection instead of draining the old one, so
            // whatever the old instance held is dropped with it.
            try
            {
                if (DataConfig.flg_ComSet)
                    RS485.RcvData_List = new BlockingCollection<byte[]>();
                else
                    tcpSocket.RcvData_TCP = new BlockingCollection<byte[]>();
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
        
        #region 送信コマンド設定
        /// <summary>
        /// データ要求コマンド送信
        /// </summary>
        /// <returns>送信成否</returns>
        private bool Send_Data()
        {
            // Builds one data-request frame through RS485Command.SendCommand and writes it on the
            // active transport. The data body ends with the zero-based sample index, high byte
            // first.
            bool Result = false;
            RS485Command rsCommand = new RS485Command();
            // ST:7
            byte Byte8 = 0x07;
            //コマンドレベル:0x48(72)
            byte Byte9 = 0x48;
            //データ部Byte2:0x00(00)
            byte Byte10 = 0x00;
            //(送信カウント-1)
            byte Byte11 = (byte)((SendCount - 1) >> 8);
            byte Byte12 = (byte)(SendCount - 1);
            byte[] Data_Body = { Byte10, 0x00, Byte11, Byte12 };
            //送信データ作成
            byte[] Send_Data1 = rsCommand.SendCommand(Byte8, Byte9, Data_Body);
            //送信処理
            if (CommandWrite(Send_Data1))
            {
                Result = true;
            }
            else
            {
                Result = false;
            }
            return Result;
        }
        #endregion
        
        #region 受信処理
        /// <summary>
        /// 受信処理
        /// 受信処理をすべて終えたら再描画メッセージ発行
        /// </summary>
        private async void Recv()
        {
            // Loops until TaskExitFlg is set. AnaHUBNum counts hub replies parsed since the last
            // complete set and is reset whenever DataReqFlg is off, so a partial count never
            // carries into the next measurement.
            int AnaHUBNum = 0;
            byte[] ts = new byte[] { };
            #region 受信ループ
            while (true)
            {
                if (DataReqFlg)
                {
                    try
                    {
                        // Drains everything currently in the transport queue into RcvData_List
                        // before parsing, so several replies can be handled in one pass.
                        while (RcvDataTryTake(ref ts))
                        {
                            RcvData_List.Add(ts);
                        }
                        if (RcvData_List.Count > 0)
                        {
                            // 受信データ数を解析
                            AnaHUBNum += Recv_Data();
                            //設定台数分受信していれば送信タスクフラグをOFFにして
                            //解析処理を呼び出す
                            if (AnaHUBNum >= HUBmaxNum)
                            {
                                // Clearing SendTaskFlg marks the request as answered. SkipNum
                                // counts complete sets since the last redraw. Graph view redraws
                                // only once interval × SkipNum reaches 0.5 s (e.g. every fifth set
                                // at 0.1 s); the other views redraw for every set.
                                SendTaskFlg = false;
                                // Integer division counts complete sets: e.g. 5 replies with
                                // HUBmaxNum 2 counts 2 sets, and the extra reply is dropped when
                                // AnaHUBNum is reset below.
                                SkipNum += (AnaHUBNum / HUBmaxNum);
                                if ((!tsm_GraphView.Checked || (DataConfig.dc_SamplingInterval * SkipNum >= 0.5m)) &&
                                    !CollectInvokeFlg)
                                {
                                    // CollectInvokeFlg stops a second Analysis from being queued
                                    // while one is pending. Invoke waits for the UI thread to
                                    // finish before SkipNum is reset.
                                    CollectInvokeFlg = true;
                                    Invoke((Action)(() =>
                                    {
                                        Analysis();
                                        CollectInvokeFlg = false;
                                    }));
                                    SkipNum = 0;
                                }

                                // SkipAna is set for the duration of AnalogOut only, so that call
                                // sees the number of sets completed in this pass.
                                SkipAna += (AnaHUBNum / HUBmaxNum);
                                AnalogOut();
                                SkipAna = 0;

                                AnaHUBNum = 0;
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        // Exceptions are logged and the loop continues, so one bad reply does not
                        // end receiving.
                        DataConfig.WriteLineFunc(Ex.ToString());
                    }
                }
                else
                {
                    AnaHUBNum = 0;
                    // When no data is requested, the loop awaits Task.Delay(0) before checking
                    // TaskExitFlg again.
                    await Task.Delay(0);
                }
                // TaskExitFlg is checked at the end of every pass in both branches and is the only
                // way out of the loop.
                if (TaskExitFlg)
                {
                    break;
                }
            }
            DataConfig.WriteLineFunc("受信タスク終了...");
            #endregion
        }
        #endregion
    }
}
