/*
 * Runs the measurement cycle and the background check of connected units for the measuring form.
 * Each tick of MeasureTimer sends a request while measuring, advances the sample counters and
 * stops the run after dc_SamplingNumber ticks. Recv_Data drains the received frames, turns hub
 * replies into per-channel velocity, temperature and humidity values, replaces out-of-range
 * readings with codes 65531 to 65534, and feeds moving averages, graph buffers, per-sample lists
 * and running statistics. AnalogSetting and AnalogOut write relay-unit commands built from the
 * channel mapping and the latest values. CheckEventProcessor re-reads unit and probe info into the
 * Check_* tables, compares them with HUnit_Type, AUnit_Type and Probe_Type, and copies them over
 * when a query fails or finds a difference.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Timers;

using RSCommunication;

namespace MultiChannelAnemomaster
{
    public partial class FormMeasure : Form
    {
        #region 計測周り
        /// <summary>
        /// Hooks TimerEventProcessor to Elapsed and sets the first period. In wireless mode the
        /// sampling interval is split into WirelessFlg ticks; for example, 2 s with WirelessFlg 2
        /// gives a 1000 ms tick. Wired mode ticks once per interval.
        /// </summary>
        public void MeasureTimerSetUp()
        {

            MeasureTimer.Elapsed += TimerEventProcessor;            // Timerのイベント作成
            MeasureTimer.AutoReset = true;                          // 繰り返し実行する

            // WirelessFlg of 0 or below selects wired timing, so it is never used as a divisor.
            if (DataConfig.WirelessFlg > 0)
            {
                MeasureTimer.Interval = (int)(DataConfig.dc_SamplingInterval / DataConfig.WirelessFlg * 1000);  // インターバル設定
            }
            else
            {
                MeasureTimer.Interval = (int)(DataConfig.dc_SamplingInterval * 1000);  // インターバル設定
            }
        }

        #region 計測に関する定義
        /// <summary>
        /// Empties RcvData_List in two passes and returns the number of hub data frames found. The
        /// first pass sorts frames: data replies are parsed into string arrays, and management
        /// replies go to Check_List for the unit check. The second pass writes each parsed reply
        /// into RecvData, the graph buffers, the per-sample lists and the statistics lists. Frames
        /// of 10 bytes or fewer are dropped unread.
        /// </summary>
        private int Recv_Data()
        {
            int ret = 0;

            RS485Command Command = new RS485Command();

            byte[] recData = new byte[0];

            // Grows by one entry per data frame, and HubCount is the index of the next free entry.
            string[][] recStrArray = new string[0][];

            int HubCount = 0;

            double tmpV = 0.0d, tmpT = 0.0d, tmpH = 0.0d;
            double holdV = 0.0d;

            // A null or empty list skips both passes, so the method returns 0 and changes nothing.
            if (RcvData_List == null || RcvData_List.Count == 0)
            {
                // NOP
            }
            else
            {
                // The head is always read and then removed, so the loop ends with RcvData_List
                // empty, whatever each frame held.
                while (RcvData_List.Count != 0)
                {
                    recData = RcvData_List[0];   // 先頭データを読み込む

                    if (recData.Length > 10)
                    {
                        // Byte 2 equal to 72 marks a data reply, and byte 1 must also exceed 10.
                        // Frames that fail either test are not counted in the return value.
                        if (recData[2] == 72 && recData[1] > 10)
                        {
                            // 　応答なし異常の無い応答データで、器番の入っているものは
                            // 　受信データリストへ追加する。
                            Array.Resize(ref recStrArray, (recStrArray.Length) + 1);
                            recStrArray[HubCount] = Command.Retrieve_Data(recData);
                            HubCount++;
                        }
                        // A frame with byte 2 equal to 64 is kept for UnitInfoCommand and the unit
                        // check instead of being converted.
                        if (recData[2] == 64)
                        {
                            //   正常な管理情報応答
                            Check_List.Add(recData);
                        }
                    }
                    RcvData_List.RemoveAt(0);       // 先頭データを消去
                }

                // Counts every parsed frame, including any whose parsed array turns out empty and
                // is only logged below.
                ret = recStrArray.Length;           // 器番の入っている応答電文数
                for (int k = 0; k < recStrArray.Length; k++)
                {
                    // Each parsed reply is laid out as field 0 for the unit, then one group of 7
                    // fields per slot starting at index 1, then the sample number as the last
                    // field.
                    if (recStrArray[k].Length != 0)
                    {
                        // Takes the low 5 bits of field 0 and subtracts 3 to index ComposiArray,
                        // which maps the reply to a unit index. For example, "35" gives 35 & 0x1f
                        // = 3, then 3 - 3 = 0, so ComposiArray[0] is used.
                        int unit = DataConfig.ComposiArray[ (int.Parse(recStrArray[k][0]) & 0x1f) - 3];   //器　0オリジン
                        // The last field is the sample number. It selects the row of RecvData and
                        // the position in TList, HList and VList written below.
                        int tmpnum = int.Parse(recStrArray[k][recStrArray[k].Length - 1]);

                        // Counts replies per unit. AnalogOut uses this count minus one as the
                        // RecvData row to output, and MinRecvCount compares these counts.
                        RecvCount[unit]++;

                        for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                        {
                            // Slots whose probe ID equals Normal_Msg_99 are skipped. Inside a
                            // group, field 1+7j is the 1-based channel, 2+7j velocity, 4+7j
                            // temperature and 6+7j humidity; for slot 2 these are fields 15, 16,
                            // 18 and 20.
                            if (Probe_Type[unit].ID[j] != DataConfig.Normal_Msg_99)
                            {

                                // RecvDataは行列配列化する、プローブの情報と合わせながら換算する

                                //　回答なし異常のデータが何チャンネルだったかを確認して…エラー
                                int ch = int.Parse(recStrArray[k][1 + (j * 7)]) - 1;
                                // The checked value is written back into the string array, so the
                                // parses just below read the error code rather than the raw
                                // reading. Each measurement kind uses that channel's own range.
                                recStrArray[k][2 + (j * 7)] = String.Format("{0}", DataError(0, double.Parse(recStrArray[k][2 + (j * 7)]), Probe_Type[unit].VRange[ch]));
                                recStrArray[k][4 + (j * 7)] = String.Format("{0}", DataError(1, double.Parse(recStrArray[k][4 + (j * 7)]), Probe_Type[unit].TRange[ch]));
                                recStrArray[k][6 + (j * 7)] = String.Format("{0}", DataError(2, double.Parse(recStrArray[k][6 + (j * 7)]), Probe_Type[unit].HRange[ch]));

                                // From here, any value of 65531 or more is one of the error codes
                                // set by DataError.
                                tmpV = double.Parse(recStrArray[k][2 + (j * 7)]);
                                tmpT = double.Parse(recStrArray[k][4 + (j * 7)]);
                                tmpH = double.Parse(recStrArray[k][6 + (j * 7)]);

                                // This is a moving average over the last dc_AverageMode valid
                                // readings. Error codes are never queued, so after a bad reading
                                // the average of earlier valid readings is stored instead, or the
                                // error code while no valid reading has been queued.
                                if (DataConfig.dc_flg_AverageMode == 1)
                                {
                                    // 65531 is the lowest error code DataError produces, so only
                                    // real readings enter the averaging queues.
                                    if (tmpV < 65531) RecvDataAve_V[unit, ch].Enqueue(tmpV);
                                    if (RecvDataAve_V[unit, ch].Count > DataConfig.dc_AverageMode)
                                    {
                                        RecvDataAve_V[unit, ch].Dequeue();
                                    }
                                    if (tmpT < 65531) RecvDataAve_T[unit, ch].Enqueue(tmpT);
                                    if (RecvDataAve_T[unit, ch].Count > DataConfig.dc_AverageMode)
                                    {
                                        RecvDataAve_T[unit, ch].Dequeue();
                                    }
                                    if (tmpH < 65531) RecvDataAve_H[unit, ch].Enqueue(tmpH);
                                    if (RecvDataAve_H[unit, ch].Count > DataConfig.dc_AverageMode)
                                    {
                                        RecvDataAve_H[unit, ch].Dequeue();
                                    }

                                    // Velocity and temperature go through VeloMtoFt and TempCtoF
                                    // after averaging, and humidity is stored unchanged. Index 0
                                    // holds velocity, 1 temperature and 2 humidity.
                                    RecvData[tmpnum][unit, ch][0] = VeloMtoFt(RecvDataAve_V[unit, ch].DefaultIfEmpty(tmpV).Average());
                                    RecvData[tmpnum][unit, ch][1] = TempCtoF(RecvDataAve_T[unit, ch].DefaultIfEmpty(tmpT).Average());
                                    RecvData[tmpnum][unit, ch][2] = RecvDataAve_H[unit, ch].DefaultIfEmpty(tmpH).Average();
                                }
                                else
                                {
                                    // With averaging off, the current reading, or its error code,
                                    // is used directly.
                                    RecvData[tmpnum][unit, ch][0] = VeloMtoFt(tmpV);
                                    RecvData[tmpnum][unit, ch][1] = TempCtoF(tmpT);
                                    RecvData[tmpnum][unit, ch][2] = tmpH;
                                }


                                // Keeps the last 1000 points per channel for the graph. Only one
                                // point is added per call, so a single RemoveAt(0) is enough to
                                // stay at 1000.
                                pointVDataList[unit, ch].Add((float)RecvData[tmpnum][unit, ch][0]);
                                pointTDataList[unit, ch].Add((float)RecvData[tmpnum][unit, ch][1]);
                                pointHDataList[unit, ch].Add((float)RecvData[tmpnum][unit, ch][2]);

                                if (pointVDataList[unit, ch].Count > 1000) pointVDataList[unit, ch].RemoveAt(0);
                                if (pointTDataList[unit, ch].Count > 1000) pointTDataList[unit, ch].RemoveAt(0);
                                if (pointHDataList[unit, ch].Count > 1000) pointHDataList[unit, ch].RemoveAt(0);


                                // Copies the three stored values into the per-sample lists and
                                // statistics. Index 1 is temperature, 2 is humidity and any other
                                // index is velocity.
                                for (int l = 0; l < MEASUREMENT_KIND; l++)
                                {
                                    holdV = RecvData[tmpnum][unit, ch][l];    // 配列の取り出し

                                    switch (l)
                                    {
                                        case 1:
                                            // The per-sample lists keep every value, error codes
                                            // included, at the position given by the sample
                                            // number.
                                            TList[unit, ch][tmpnum] = holdV;
                                            break;
                                        case 2:
                                            HList[unit, ch][tmpnum] = holdV;
                                            break;
                                        default:
                                            VList[unit, ch][tmpnum] = holdV;
                                            break;
                                    }

                                    // Only values below 65531 reach the statistics lists. The
                                    // statistics are recomputed at once only while the statistics
                                    // view is checked; StatisticsCalcu recomputes them all later.
                                    if (holdV < 65531) // エラー値を統計から除外する
                                    {
                                        switch (l)
                                        {
                                            case 1:
                                                CalcuTList[unit, ch].Add(holdV);
                                                if (tsm_StatisticsView.Checked)
                                                    TemperaStatCalcu(unit, ch);
                                                break;
                                            case 2:
                                                CalcuHList[unit, ch].Add(holdV);
                                                if (tsm_StatisticsView.Checked)
                                                    HumidityStatCalcu(unit, ch);
                                                break;
                                            default:
                                                CalcuVList[unit, ch].Add(holdV);
                                                if (tsm_StatisticsView.Checked)
                                                    VelocityStatCalcu(unit, ch);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Counts error values per channel and per kind. A
                                        // Connection value of 0 is changed to 1 on the first
                                        // error; other values are left as they are.
                                        ErrBuffCount[unit, ch][l]++;
                                        if (Probe_Type[unit].Connection[ch] == 0)
                                        {
                                            Probe_Type[unit].Connection[ch] = 1;
                                        }
                                    }
                                }
                            }
                        }
                        // Parses the same sample number as tmpnum and clears this unit's entry for
                        // that sample in RecvNumberList.
                        int tmpnumber = Int32.Parse(recStrArray[k][recStrArray[k].Length - 1]);
                        RecvNumberList[tmpnumber][unit] = 0;
                    }
                    else
                    {
                        // A reply that parsed to an empty array is only logged. Its frame is still
                        // included in the return value.
                        DataConfig.WriteLineFunc("■■■■■■■■■■■■■■■■■■■■■■■■");
                        DataConfig.WriteLineFunc("                  応答電文異常                  ");
                        DataConfig.WriteLineFunc("■■■■■■■■■■■■■■■■■■■■■■■■");
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Recomputes velocity, temperature and humidity statistics for every hub and channel
        /// index, both bounded by MAX_BTNHUB_NUM.
        /// </summary>
        private void StatisticsCalcu()
        {
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                for (int ch = 0; ch < DataConfig.MAX_BTNHUB_NUM; ch++)
                {
                    VelocityStatCalcu(i, ch);
                    TemperaStatCalcu(i, ch);
                    HumidityStatCalcu(i, ch);
                }
            }
        }

        /// <summary>
        /// Stores max, min, mean and population standard deviation of the valid velocity values in
        /// slot 0. The deviation uses mean of squares minus the squared mean, floored at 0 so
        /// rounding can never make Sqrt return NaN. For 1, 2, 3: 14/3 - 4 = 0.667, so the deviation
        /// is 0.816. An empty list returns early and keeps the previous figures.
        /// </summary>
        private void VelocityStatCalcu(int Hub, int CH)
        {
            if (CalcuVList[Hub,CH].Count < 1) return;
            Max[Hub, CH][0] = CalcuVList[Hub, CH].Max();
            Min[Hub, CH][0] = CalcuVList[Hub, CH].Min();
            Ave[Hub, CH][0] = CalcuVList[Hub, CH].Average();
            double tmpAve = CalcuVList[Hub, CH].Sum(a => a * a);
            tmpAve /= CalcuVList[Hub, CH].Count;
            tmpAve -= Ave[Hub, CH][0] * Ave[Hub, CH][0];
            Dev[Hub, CH][0] = Math.Sqrt(Math.Max(0, tmpAve));
        }
        /// <summary>
        /// Same calculation as VelocityStatCalcu over the valid temperature values, stored in slot
        /// 1.
        /// </summary>
        private void TemperaStatCalcu(int Hub, int CH)
        {
            if (CalcuTList[Hub, CH].Count < 1) return;
            Max[Hub, CH][1] = CalcuTList[Hub, CH].Max();
            Min[Hub, CH][1] = CalcuTList[Hub, CH].Min();
            Ave[Hub, CH][1] = CalcuTList[Hub, CH].Average();
            double tmpAve = CalcuTList[Hub, CH].Sum(a => a * a);
            tmpAve /= CalcuTList[Hub, CH].Count;
            tmpAve -= Ave[Hub, CH][1] * Ave[Hub, CH][1];
            Dev[Hub, CH][1] = Math.Sqrt(Math.Max(0, tmpAve));
        }
        /// <summary>
        /// Same calculation over the valid humidity values, stored in slot 2.
        /// </summary>
        private void HumidityStatCalcu(int Hub, int CH)
        {
            if (CalcuHList[Hub, CH].Count < 1) return;
            Max[Hub, CH][2] = CalcuHList[Hub, CH].Max();
            Min[Hub, CH][2] = CalcuHList[Hub, CH].Min();
            Ave[Hub, CH][2] = CalcuHList[Hub, CH].Average();
            double tmpAve = CalcuHList[Hub, CH].Sum(a => a * a);
            tmpAve /= CalcuHList[Hub, CH].Count;
            tmpAve -= Ave[Hub, CH][2] * Ave[Hub, CH][2];
            Dev[Hub, CH][2] = Math.Sqrt(Math.Max(0, tmpAve));
        }

        /// <summary>
        /// Replaces a reading above its full-scale limit with an error code; any other reading is
        /// returned unchanged. VTH 0 is velocity with limits 30, 35 and 55 for ranges 0 to 2. VTH 1
        /// is temperature with limits 105, 125 and 65. VTH 2 is humidity with limit 100 for every
        /// range. Exactly limit plus one, two, three or four steps gives 65534, 65533, 65532 or
        /// 65531. Any other value above the limit gives 65534.
        /// </summary>
        private double DataError(int VTH, double Data, int Range)
        {
            double ret = Data;
            switch (VTH)
            {
                case 0:
                    // An unknown velocity range matches no case, so the reading passes through
                    // unchanged.
                    switch (Range)
                    {
                        case 0:
                            // Exact equality works here because the value comes from double.Parse
                            // of the reply text, and parsing "30.02" gives the same double as the
                            // literal 30.02.
                            if (Data == 30.01)
                            {
                                Data = 65534d;
                            }
                            else if (Data == 30.02)
                            {
                                // Example: with range 0, 30.02 becomes 65533, while 30.5 falls
                                // through to the general check and becomes 65534.
                                Data = 65533d;
                            }
                            else if (Data == 30.03)
                            {
                                Data = 65532d;
                            }
                            else if (Data == 30.04)
                            {
                                Data = 65531d;
                            }
                            else if (Data > 30.0)
                            {
                                Data = 65534d;
                            }
                            break;
                        case 1:
                            // Range 1 uses the same pattern with limit 35; for example, 35.03
                            // becomes 65532 and 40.0 becomes 65534.
                            if (Data == 35.01)
                            {
                                Data = 65534d;
                            }
                            else if (Data == 35.02)
                            {
                                Data = 65533d;
                            }
                            else if (Data == 35.03)
                            {
                                Data = 65532d;
                            }
                            else if (Data == 35.04)
                            {
                                Data = 65531d;
                            }
                            else if (Data > 35.0)
                            {
                                Data = 65534d;
                            }
                            break;
                        case 2:
                            // Range 2 moves the velocity limit to 55.
                            if (Data == 55.01)
                            {
                                Data = 65534d;
                            }
                            else if (Data == 55.02)
                            {
                                Data = 65533d;
                            }
                            else if (Data == 55.03)
                            {
                                Data = 65532d;
                            }
                            else if (Data == 55.04)
                            {
                                Data = 65531d;
                            }
                            else if (Data > 55.0)
                            {
                                Data = 65534d;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case 1:
                    switch (Range)
                    {
                        case 0:
                            // Temperature steps are 0.1 rather than 0.01. For example, 105.4
                            // becomes 65531 and 106.0 becomes 65534.
                            if (Data == 105.1)
                            {
                                Data = 65534d;
                            }
                            else if (Data == 105.2)
                            {
                                Data = 65533d;
                            }
                            else if (Data == 105.3)
                            {
                                Data = 65532d;
                            }
                            else if (Data == 105.4)
                            {
                                Data = 65531d;
                            }
                            else if (Data > 105.0)
                            {
                                Data = 65534d;
                            }
                            break;
                        case 1:
                            // Temperature range 1 raises the limit to 125.
                            if (Data == 125.1)
                            {
                                Data = 65534d;
                            }
                            else if (Data == 125.2)
                            {
                                Data = 65533d;
                            }
                            else if (Data == 125.3)
                            {
                                Data = 65532d;
                            }
                            else if (Data == 125.4)
                            {
                                Data = 65531d;
                            }
                            else if (Data > 125.0)
                            {
                                Data = 65534d;
                            }
                            break;
                        case 2:
                            // Temperature range 2 lowers the limit to 65, so 70.0 already maps to
                            // 65534.
                            if (Data == 65.1)
                            {
                                Data = 65534d;
                            }
                            else if (Data == 65.2)
                            {
                                Data = 65533d;
                            }
                            else if (Data == 65.3)
                            {
                                Data = 65532d;
                            }
                            else if (Data == 65.4)
                            {
                                Data = 65531d;
                            }
                            else if (Data > 65.0)
                            {
                                Data = 65534d;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                // Humidity ignores Range and always uses limit 100 with 0.1 steps; for example,
                // 100.2 becomes 65533.
                case 2:
                    if (Data == 100.1)
                    {
                        Data = 65534d;
                    }
                    else if (Data == 100.2)
                    {
                        Data = 65533d;
                    }
                    else if (Data == 100.3)
                    {
                        Data = 65532d;
                    }
                    else if (Data == 100.4)
                    {
                        Data = 65531d;
                    }
                    else if (Data > 100.0)
                    {
                        Data = 65534d;
                    }
                    break;
                default:
                    break;
            }
            return Data;
        }

        #endregion

        #region アナログ出力リレー処理関数
        /// <summary>
        /// For each analog unit present, sends a 3-byte payload: the unit ID, then a 16-bit channel
        /// mask with the high byte first. Every bit starts at 1, and bit j is cleared when channel
        /// j is checked and dc_ANA_IV is 0, which AnalogOut treats as current output. Returns the
        /// result of the last unit written, or false when no unit is present.
        /// </summary>
        private bool AnalogSetting()
        {
            bool ret = false;

            RS485Command Command = new RS485Command();
            byte Cno = 6;
            byte Btn = 80;

            for (int i = 0; i < AUnit_Type.Length; i++)
            {
                if (AUnit_Type[i].ID != DataConfig.Normal_Msg_99)
                {
                    byte[] tmpData = new byte[0];

                    Array.Resize(ref tmpData, tmpData.Length + 1);
                    tmpData[0] = (byte)AUnit_Type[i].ID;

                    // Example: channels 0 and 2 set to current clear bits 0 and 2. CopyTo then
                    // gives byte 0 = 0xFA and byte 1 = 0xFF, so the payload carries FF FA.
                    BitArray tmpBits = new BitArray(16, true);

                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                    {
                        if (DataConfig.dc_Checked[i, j] && DataConfig.dc_ANA_IV[i, j] == 0)
                        {
                            tmpBits[j] = false;
                        }
                    }

                    byte[] tmpByte = new byte[2];
                    // BitArray.CopyTo puts bit 0 in the low bit of the first byte, so the two
                    // bytes are swapped below to send the high byte first.
                    tmpBits.CopyTo(tmpByte, 0);

                    Array.Resize(ref tmpData, tmpData.Length + 2);
                    tmpData[1] = tmpByte[1];
                    tmpData[2] = tmpByte[0];

                    byte[] sendData = Command.SendCommand(Cno, Btn, tmpData);

                    // Timeup is reset before the wait, and a one-second timer calls TimeUpCnt
                    // while it runs.
                    if (CommandWrite(sendData))
                    {
                        ret = true;
                        Timeup = 0;
                        TimerCallback timerCallback = new TimerCallback(TimeUpCnt);
                        System.Threading.Timer timer = new System.Threading.Timer(timerCallback, null, 0, 1000);
                        byte[] rcvData = new byte[0];
                        // Waits for a reply only while RcvData_List is empty. The wait ends when a
                        // frame taken by RcvDataTryTake is added, or once Timeup exceeds 1. If the
                        // list already holds frames, no wait happens.
                        while (RcvData_List.Count == 0)
                        {
                            if (Timeup > 1)
                            {
                                // タイムアウトしたら処理を抜ける
                                break;
                            }
                            if (RcvDataTryTake(ref rcvData))
                            {
                                RcvData_List.Add(rcvData);
                            }
                        }
                        // Disposing the timer stops further TimeUpCnt calls before the next unit
                        // is handled.
                        timer.Dispose();
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Sends one output command per present analog unit that has dc_AnaFlg set. The payload is
        /// the unit ID followed by two bytes for each of the MAX_BTNHUB_NUM slots. Slots that are
        /// unchecked, or whose lookup throws, send 0, 0. Demo mode returns true without sending,
        /// and otherwise the result of the last write is returned, or false when nothing is
        /// written.
        /// </summary>
        private bool AnalogOut()
        {
            if (DataConfig.flg_DemoMode) return true;

            bool ret = false;

            RS485Command Command = new RS485Command();
            byte Cno = 28;
            byte Btn = 48;

            byte[] tmpData = new byte[0];

            byte[] sendData = new byte[2];

            int vthNum;
            int HubNum;
            int HubNum2;
            int ChNum;
            int ChRange;
            double sData;

            for (int i = 0; i < AUnit_Type.Length; i++)
            {
                if (AUnit_Type[i].ID != DataConfig.Normal_Msg_99)
                {
                    if (DataConfig.dc_AnaFlg[i])
                    {
                        tmpData = new byte[0];
                        Array.Resize(ref tmpData, tmpData.Length + 1);
                        tmpData[0] = (byte)AUnit_Type[i].ID;

                        for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                        {
                            // A fresh zeroed pair for each slot, so unchecked slots still fill
                            // their two payload bytes.
                            sendData = new byte[2];

                            if (DataConfig.dc_Checked[i, j])
                            {
                                try
                                {
                                    vthNum = DataConfig.dc_VTHNum[i, j];          // 速度温度湿度の選択
                                    // Uses the newest row of RecvData for the mapped hub, one less
                                    // than that hub's reply count. With no replies yet the row
                                    // index is -1, and the catch below sends zeros.
                                    HubNum = RecvCount[DataConfig.dc_HUBNum[i, j]] - 1;   // HUB番号
                                    HubNum2 = DataConfig.dc_HUBNum[i, j];          // HUBの番号
                                    ChNum = DataConfig.dc_ChaNum[i, j];           // CH
                                    ChRange = DataConfig.dc_Range[i, j];          // レンジ
                                    sData = RecvData[HubNum][HubNum2, ChNum][vthNum];    // COM値取り出し

                                    // dc_ANA_IV 0 selects the current conversion and any other
                                    // value selects voltage. Both return the two bytes placed in
                                    // this slot.
                                    if (DataConfig.dc_ANA_IV[i, j] == 0)
                                    {
                                        //E電流
                                        sendData = I_Analog_Calc(vthNum, sData, ChRange);       // アナログ出力値算出関数
                                    }
                                    else
                                    {
                                        //V電圧
                                        sendData = V_Analog_Calc(vthNum, sData, ChRange);       // アナログ出力値算出関数
                                    }
                                }
                                catch
                                {
                                    sendData = new byte[2];
                                }
                            }

                            // The payload grows by two bytes per slot, so slot j fills bytes 1+2j
                            // and 2+2j; slot 3 fills bytes 7 and 8, after the unit ID at byte 0.
                            Array.Resize(ref tmpData, tmpData.Length + 2);
                            tmpData[1 + j * 2] = sendData[0];
                            tmpData[2 + j * 2] = sendData[1];
                        }
                        byte[] txBuff = Command.SendCommand(Cno, Btn, tmpData);
                        ret = CommandWrite(txBuff);
                    }
                }
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Builds the display for the hub chosen in cmb_SelectionHUB. The number and statistics
        /// views add one row per selected channel, and the graph view sets up the chart for them.
        /// With none of the three checked, nothing is built.
        /// </summary>
        private void Analysis()
        {
            int HubNum = cmb_SelectionHUB.SelectedIndex;
            int[] SelectedArray;
            SelectedArray = SelectedButtonList(HubNum);

            int SelectHUBCHNum = SelectedButtonNum(SelectedArray);


            if (tsm_NumberView.Checked)
            {
                //　数字
                for (int i = 0; i < SelectHUBCHNum; i++)
                {
                    RowsItemAdd(i);
                }
            }
            else if (tsm_GraphView.Checked)
            {
                // グラフ
                CRT_InitSetup(SelectHUBCHNum, SelectedArray);
            }
            else if (tsm_StatisticsView.Checked)
            {
                // 統計
                for (int i = 0; i < SelectHUBCHNum; i++)
                {
                    RowsItemAdd(i);
                }
            }
        }

        /// <summary>
        /// Returns the smallest reply count among units whose HUnit_Type ID is not Normal_Msg_99,
        /// capped at SampleCntMax. It returns SampleCntMax when no unit is present. With counts 5,
        /// 3 and 7 and unit 1 empty, the result is 5.
        /// </summary>
        private int MinRecvCount()
        {
            int tRet = FormMeasure.SampleCntMax;

            for (int i = 0; i < RecvCount.Length; i++)
            {
                if (tRet > RecvCount[i] && HUnit_Type[i].ID != DataConfig.Normal_Msg_99) tRet = RecvCount[i];
            }

            return tRet;
        }

        /// <summary>
        /// Finds a top-level window by title alone, since a null class name matches any class, and
        /// sends it WM_NCDESTROY. Nothing is sent if no window is found.
        /// </summary>
        private void CloseMessageBox(string MessageBoxTitle)
        {
            IntPtr ip = FindWindow(null, MessageBoxTitle);
            if (ip != IntPtr.Zero)
            {
                SendMessage(ip, WM_NCDESTROY, IntPtr.Zero, IntPtr.Zero);
            }
        }

        #endregion

        /// <summary>
        /// Handles each MeasureTimer tick. A request is sent only while measuring, but the counters
        /// advance on every tick.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {

            if (flg_Measure)
            {
                Send();
            }

            // TimerCount counts ticks and decides when the run ends. Numbering is the sample
            // counter: in wired mode it advances every tick, and in wireless mode only on ticks
            // where WiFiBlockNum is 0.
            TimerCount++;
            if (DataConfig.WirelessFlg > 0) // 無線モード
            {
                if (WiFiBlockNum == 0)
                {
                    //　帯域0なら加算するが…
                    Numbering++;
                }
            }
            else
            {
                //　有線の場合は毎回加算する
                Numbering++;
            }

            // Caps Numbering at dc_SamplingNumber by undoing the increment. With 10 samples, a
            // step to 11 goes back to 10.
            if (Numbering > DataConfig.dc_SamplingNumber)
            {
                Numbering--;        //　繰り返しの停止がかかったら、加算しない…
            }


            // While ticks remain, the interval is set again from the current configuration with
            // the same formula as MeasureTimerSetUp. For example, with dc_SamplingNumber 10 the
            // tenth tick takes the stop path.
            if (DataConfig.dc_SamplingNumber > TimerCount)
            {
                if (flg_Measure)
                {
                    if (DataConfig.WirelessFlg > 0)
                    {
                        MeasureTimer.Interval = (int)(DataConfig.dc_SamplingInterval / DataConfig.WirelessFlg * 1000);
                    }
                    else
                    {
                        MeasureTimer.Interval = (int)(DataConfig.dc_SamplingInterval * 1000);  // インターバル設定
                    }
                }
            }
            else
            {
                flg_MeasureStop = true;     // 繰り返しの終了
                // Invoke blocks until the click handler returns on the UI thread, so
                // flg_MeasureStop stays true for the whole stop. A tick that comes after the
                // measurement has already stopped starts nothing.
                this.Invoke(new Action(() =>
                {
                    if (flg_Measure) Btn_StartStop_Click(null, null);
                }));
                flg_MeasureStop = false;
            }
        }


        /// <summary>
        /// Runs only when connected, in wireless mode and not measuring. ConCheckFlg stays true for
        /// the whole check so that ConCheckFlgFunc can wait for it. Both queries run inside
        /// Task.Run, and the probe query is skipped if measuring started during the unit query.
        /// </summary>
        private async void CheckEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            bool RcvFlg = false;

            if (DataConfig.flg_Connection && DataConfig.WirelessFlg != 0 && !flg_Measure)
            {
                DataConfig.WriteLineFunc("start...");
                ConCheckFlg = true;
                await Task.Run(() =>
                {

                    Check_UnitClear();

                    if (UnitInfoCommand())
                    {
                    }
                    else
                    {
                        // UnitInfoCommand returns false on timeout, on an empty parse or on any
                        // difference from the current tables. Each of these leads to the tables
                        // being refreshed below.
                        RcvFlg = true;
                    }
                    if (!flg_Measure)
                    {
                        // プローブ
                        if (ProbeinfoCommand())
                        {
                        }
                        else
                        {
                            RcvFlg = true;
                        }
                    }
                });

                // Unit tables are always copied when refreshing. Probe tables are copied only if
                // no measurement has started, and then the hub selection list is rebuilt from the
                // new tables.
                if (RcvFlg)
                {
                    DataConfig.WriteLineFunc("write...");

                    Check_UnitReflec();
                    if (!flg_Measure)
                        Check_ProbeReflec();


                    HubSelectCmb_Init();
                }
                DataConfig.WriteLineFunc("Exit...");
                ConCheckFlg = false;
            }
            else
            {

            }
        }
        /// <summary>
        /// Returns true once CheckEventProcessor has cleared ConCheckFlg, and loops until then.
        /// </summary>
        private async Task<bool> ConCheckFlgFunc()
        {
            while (ConCheckFlg)
            {
                await Task.Delay(0);
            }
            return true;
        }

        /// <summary>
        /// Marks every hub and analog check slot with Normal_Msg_99 and empties ComposiCheck, so
        /// the following compare sees only what the new reply fills in.
        /// </summary>
        private void Check_UnitClear()
        {
            for (int loop = 0; loop < DataConfig.MAX_BTNHUB_NUM; loop++)
            {
                Check_HUnit[loop].ID = DataConfig.Normal_Msg_99;
                Check_AUnit[loop].ID = DataConfig.Normal_Msg_99;
            }
            DataConfig.ComposiCheck.Clear();
        }
        /// <summary>
        /// Gives every hub a fresh set of probe check arrays, with ID and CH set to 99 and
        /// Connection set to 2 in each entry. The numeric arrays start at zero and the string
        /// arrays at null. It also starts a new probe_dp list.
        /// </summary>
        private void Check_ProbeClear()
        {
            for (int loop = 0; loop < DataConfig.MAX_BTNHUB_NUM; loop++)
            {
                Check_Probe[loop].ID = new int[] { 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
                Check_Probe[loop].CH = new int[] { 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
                Check_Probe[loop].SerialNo = new string[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].VR_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].VR_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].VRange = new int[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].VT_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].VT_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].TR_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].TR_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].TRange = new int[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].HR_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].HR_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].HRange = new int[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].FirmVer = new string[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].ModelName = new string[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].CalibDate = new string[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].Type = new string[DataConfig.MAX_BTNHUB_NUM];
                Check_Probe[loop].Connection = new int[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };
            }
            DataConfig.probe_dp = new List<int[,]>();
        }

        /// <summary>
        /// Returns false at the first slot where ID, Type, SerialNo or FWVer differs between the
        /// check tables and the live hub or analog tables. Returns true only when every slot of
        /// both tables matches.
        /// </summary>
        private bool Check_UnitCompari()
        {
            for (int loop = 0; loop < DataConfig.MAX_BTNHUB_NUM; loop++)
            {
                if (Check_HUnit[loop].ID != HUnit_Type[loop].ID)
                {
                    return false;
                }
                if (Check_HUnit[loop].Type != HUnit_Type[loop].Type)
                {
                    return false;
                }
                if (Check_HUnit[loop].SerialNo != HUnit_Type[loop].SerialNo)
                {
                    return false;
                }
                if (Check_HUnit[loop].FWVer != HUnit_Type[loop].FWVer)
                {
                    return false;
                }

                if (Check_AUnit[loop].ID != AUnit_Type[loop].ID)
                {
                    return false;
                }
                if (Check_AUnit[loop].Type != AUnit_Type[loop].Type)
                {
                    return false;
                }
                if (Check_AUnit[loop].SerialNo != AUnit_Type[loop].SerialNo)
                {
                    return false;
                }
                if (Check_AUnit[loop].FWVer != AUnit_Type[loop].FWVer)
                {
                    return false;
                }


            }
            return true;
        }

        /// <summary>
        /// Compares every probe field of every hub and slot, element by element, and returns false
        /// at the first difference. The arrays themselves are never compared as objects.
        /// </summary>
        private bool Check_ProbeCompari()
        {
            for (int loopb = 0; loopb < DataConfig.MAX_BTNHUB_NUM; loopb++)
            {

                for (int loop = 0; loop < DataConfig.MAX_BTNHUB_NUM; loop++)
                {
                    if (Check_Probe[loopb].ID[loop] != Probe_Type[loopb].ID[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].CH[loop] != Probe_Type[loopb].CH[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].SerialNo[loop] != Probe_Type[loopb].SerialNo[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].VR_D[loop] != Probe_Type[loopb].VR_D[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].VR_U[loop] != Probe_Type[loopb].VR_U[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].VRange[loop] != Probe_Type[loopb].VRange[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].VT_D[loop] != Probe_Type[loopb].VT_D[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].VT_U[loop] != Probe_Type[loopb].VT_U[loop])
                    {
                        return false;
                    }

                    if (Check_Probe[loopb].TR_D[loop] != Probe_Type[loopb].TR_D[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].TR_U[loop] != Probe_Type[loopb].TR_U[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].TRange[loop] != Probe_Type[loopb].TRange[loop])
                    {
                        return false;
                    }

                    if (Check_Probe[loopb].HR_D[loop] != Probe_Type[loopb].HR_D[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].HR_U[loop] != Probe_Type[loopb].HR_U[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].HRange[loop] != Probe_Type[loopb].HRange[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].FirmVer[loop] != Probe_Type[loopb].FirmVer[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].ModelName[loop] != Probe_Type[loopb].ModelName[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].CalibDate[loop] != Probe_Type[loopb].CalibDate[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].Type[loop] != Probe_Type[loopb].Type[loop])
                    {
                        return false;
                    }
                    if (Check_Probe[loopb].Connection[loop] != Probe_Type[loopb].Connection[loop])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the four unit fields of each slot into the live tables and counts hubs whose ID
        /// is not Normal_Msg_99. HUBmaxNum is then set under lockTest.
        /// </summary>
        private void Check_UnitReflec()
        {
            int tmpNum = 0;
            for (int loop = 0; loop < DataConfig.MAX_BTNHUB_NUM; loop++)
            {
                HUnit_Type[loop].ID = Check_HUnit[loop].ID;
                HUnit_Type[loop].Type = Check_HUnit[loop].Type;
                HUnit_Type[loop].SerialNo = Check_HUnit[loop].SerialNo;
                HUnit_Type[loop].FWVer = Check_HUnit[loop].FWVer;

                AUnit_Type[loop].ID = Check_AUnit[loop].ID;
                AUnit_Type[loop].Type = Check_AUnit[loop].Type;
                AUnit_Type[loop].SerialNo = Check_AUnit[loop].SerialNo;
                AUnit_Type[loop].FWVer = Check_AUnit[loop].FWVer;

                if (HUnit_Type[loop].ID != DataConfig.Normal_Msg_99)
                {
                    tmpNum++;
                }
            }
            lock (lockTest)
            {
                HUBmaxNum = tmpNum;
            }
            // Overwrites ComposiArray entry by entry and uses Add when an index is past its end.
            // For example, 2 old entries and 3 new ones give two overwrites and one Add. Entries
            // beyond ComposiCheck.Count are kept.
            for (int i = 0; i < DataConfig.ComposiCheck.Count; i++)
            {
                try
                {
                    DataConfig.ComposiArray[i] = DataConfig.ComposiCheck[i];
                }
                catch
                {
                    DataConfig.ComposiArray.Add(DataConfig.ComposiCheck[i]);
                }
            }
        }
        /// <summary>
        /// Copies probe fields element by element into the existing Probe_Type arrays, so
        /// Probe_Type never shares arrays with Check_Probe.
        /// </summary>
        private void Check_ProbeReflec()
        {
            for (int loopb = 0; loopb < DataConfig.MAX_BTNHUB_NUM; loopb++)
            {
                for (int loop = 0; loop < DataConfig.MAX_BTNHUB_NUM; loop++)
                {

                    Probe_Type[loopb].ID[loop] = Check_Probe[loopb].ID[loop];
                    Probe_Type[loopb].CH[loop] = Check_Probe[loopb].CH[loop];
                    Probe_Type[loopb].SerialNo[loop] = Check_Probe[loopb].SerialNo[loop];
                    Probe_Type[loopb].VR_D[loop] = Check_Probe[loopb].VR_D[loop];
                    Probe_Type[loopb].VR_U[loop] = Check_Probe[loopb].VR_U[loop];
                    Probe_Type[loopb].VRange[loop] = Check_Probe[loopb].VRange[loop];
                    Probe_Type[loopb].VT_D[loop] = Check_Probe[loopb].VT_D[loop];
                    Probe_Type[loopb].VT_U[loop] = Check_Probe[loopb].VT_U[loop];
                    Probe_Type[loopb].TR_D[loop] = Check_Probe[loopb].TR_D[loop];
                    Probe_Type[loopb].TR_U[loop] = Check_Probe[loopb].TR_U[loop];
                    Probe_Type[loopb].TRange[loop] = Check_Probe[loopb].TRange[loop];
                    Probe_Type[loopb].HR_D[loop] = Check_Probe[loopb].HR_D[loop];
                    Probe_Type[loopb].HR_U[loop] = Check_Probe[loopb].HR_U[loop];
                    Probe_Type[loopb].HRange[loop] = Check_Probe[loopb].HRange[loop];
                    Probe_Type[loopb].FirmVer[loop] = Check_Probe[loopb].FirmVer[loop];
                    Probe_Type[loopb].ModelName[loop] = Check_Probe[loopb].ModelName[loop];
                    Probe_Type[loopb].CalibDate[loop] = Check_Probe[loopb].CalibDate[loop];
                    Probe_Type[loopb].Type[loop] = Check_Probe[loopb].Type[loop];
                    Probe_Type[loopb].Connection[loop] = Check_Probe[loopb].Connection[loop];
                }
            }
        }

        /// <summary>
        /// Sends the unit-info request, then moves received frames into Check_List, but only while
        /// not measuring. It stops when the newest frame is complete or once Timeup exceeds 5.
        /// Returns false on timeout or when CheckUnitData finds 0; otherwise it returns the result
        /// of Check_UnitCompari.
        /// </summary>
        private bool UnitInfoCommand()
        {
            Check_List.Clear();

            bool Retrieve = false;
            bool ret = true;

            RS485Command Command = new RS485Command();


            byte[] txBuff = Unit_Info();

            RS485.SerialWrite(txBuff);

            Thread.Sleep(50);
            Timeup = 0;
            TimerCallback timerCallback = new TimerCallback(TimeUpCnt);
            System.Threading.Timer timer = new System.Threading.Timer(timerCallback, null, 0, 1000);

            while (!Retrieve)
            {
                if (Timeup > 5)
                {
                    ret = false;
                    break;
                }

                if (!flg_Measure)
                {
                    if (RS485.RcvData_List.TryTake(out byte[] tmpData2))
                    {
                        Check_List.Add(tmpData2);
                    }
                }

                if (Check_List.Count < 1)
                {
                    continue;
                }
                else
                {
                    try
                    {
                        byte[] recData = new byte[0];
                        recData = Command.DataReChg(Check_List[Check_List.Count - 1]);
                        // The reply counts as complete when bit 7 is set in both byte 3 and byte 8
                        // of the converted frame. For example, byte 3 = 0x85 passes because 0x85 &
                        // 0x80 = 0x80. A frame too short to index throws, and the catch treats it
                        // as incomplete.
                        Retrieve = ((recData[3] & 0x80) == 0x80) && ((recData[8] & 0x80) == 0x80);
                    }
                    catch
                    {
                        Retrieve = false;
                    }
                }
            }
            timer.Dispose();

            if (!ret)
            {
                DataConfig.WriteLineFunc("Unit Info Check Error...");
                return false;
            }
            else if (CheckUnitData(Check_List) == 0)
            {
                return false;
            }

            return Check_UnitCompari();

        }

        /// <summary>
        /// For each hub whose ID is not Normal_Msg_99, in order, it sends a probe-info request and
        /// waits for RS485.ReadFlg until Timeup exceeds 5. It then parses the received frames into
        /// Check_Probe. The first timeout or empty parse returns false for the whole check. If all
        /// hubs succeed, the result is the probe comparison.
        /// </summary>
        private bool ProbeinfoCommand()
        {
            bool ret = true;

            Check_ProbeClear();

            proNum = false;
            for (int loop = 0; loop < HUnit_Type.Length; loop++)
            {
                if (HUnit_Type[loop].ID == DataConfig.Normal_Msg_99)
                {
                    continue;
                }

                //プローブ
                byte[] txBuff = Probe_Info(loop);

                Check_List.Clear();
                RS485.SerialWrite(txBuff);

                Timeup = 0;
                TimerCallback timerCallback = new TimerCallback(TimeUpCnt);
                System.Threading.Timer timer = new System.Threading.Timer(timerCallback, null, 0, 1000);

                while (!RS485.ReadFlg)
                {
                    if (Timeup > 5)
                    {
                        ret = false;
                        break;
                    }
                }
                timer.Dispose();

                if (!ret)
                {
                    DataConfig.WriteLineFunc("Probe Info Check Error...");
                    return false;
                }
                // Replaces the shared RcvData_List with a new list built from the frames RS485
                // holds. Check_Probe_Data reads from that new list.
                RcvData_List = new List<byte[]>(RS485.RcvData_List);
                if (Check_Probe_Data(loop, RcvData_List) == 0)
                {
                    DataConfig.WriteLineFunc("Probe Info Check Error...");
                    return false;
                }

            }

            return Check_ProbeCompari();

        }
    }
}
