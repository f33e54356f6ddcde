/*
 * Builds the measurement display inside gpb_MeasuredValueView in one of three forms: a numeric
 * grid per selected channel, a statistics grid per selected channel, or a line chart drawn into
 * pictureBox1's bitmap. Each builder counts the channel slots flagged in DataConfig.SaveBtnColor
 * for the hub chosen in cmb_SelectionHUB, and that count picks the layout and font sizes. Grids go
 * through LblInitSetup, PointSettingDGV and GPB_AddDGV. The chart goes through CRT_InitSetup,
 * CKB_Change, PointSettingCRT, GetYRange and CRT_SeriesSetup, then GPB_AddCRT. The dataGridView
 * and lbl_Kind arrays, pointList, YRange and DataConfig's range indices are shared between these
 * steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// 計測値の表示を行います。
    /// </summary>
    public partial class FormMeasure : Form
    {
        /// <summary>
        /// 計測データ表示用チャート　作成(DataGridView)
        /// </summary>
        private void DGV_Make()
        {
            //選択されている送受器の取得
            int selectedIndex = cmb_SelectionHUB.SelectedIndex;
            //選択されている送受器に接続されているセンサチャンネル数を取得
            int tableCnt = 0, tableNum;
            // The selected slots are counted before any grid is made, because every grid's layout
            // branch depends on the total. For example, three flagged slots give tableCnt 3.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (DataConfig.SaveBtnColor[selectedIndex, i]) tableCnt++;
            }
            // i walks every channel slot, while k counts only the flagged ones, so grids and
            // labels fill consecutive display slots. With 0-based slots 1, 4 and 6 flagged, k
            // becomes 0, 1 and 2, and the labels read "02", "05" and "07".
            for (int i = 0, k = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (!DataConfig.SaveBtnColor[selectedIndex, i]) continue;

                //種別(チャンネル)表示用ラベル初期設定
                LblInitSetup(k, (i + 1).ToString("00"));

                //計測データ表示用DataGridView作成
                dataGridView[k] = new DataGridView
                {
                    ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                    Name = "dataGridView" + i.ToString()
                };

                //表示エリア内にセンサチャンネル数数の個数で整列表示するための縦横分割個数を設定する。
                if (tableCnt == 1)
                {
                    // A single channel fills the area with the SELECTBUTTON1 dimensions and the
                    // largest font: 30 scaled by Wratioh, truncated to int.
                    tableNum = 1;
                    //座標とサイズ、フォント(サイズ)を変更
                    PointSettingDGV(k, tableNum, SELECTBUTTON1);
                    lbl_Kind[k].Font = new Font("Meiryo", (int)(30 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo", (int)(30 * Wratioh));
                }
                //選択センサが2～4個の場合は2分割に表示
                else if (tableCnt <= 4)
                {
                    // tableNum is the number of grids per column passed to PointSettingDGV. With 2
                    // to 4 channels, two grids stack in each column, so 3 channels use slots 0 and
                    // 1 in the first column and slot 2 in the second.
                    tableNum = 2;
                    PointSettingDGV(k, tableNum, SELECTBUTTON4);
                    lbl_Kind[k].Font = new Font("Meiryo", (int)(20 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo", (int)(20 * Wratioh));
                }
                //6個以下の場合は2分割に表示(4つは見やすいようにサイズを4分割と変更
                else if (tableCnt <= 6)
                {
                    // Five or six channels still stack two per column, which makes three columns,
                    // but use the SELECTBUTTON6 dimensions and a smaller font.
                    tableNum = 2;
                    PointSettingDGV(k, tableNum, SELECTBUTTON6);
                    lbl_Kind[k].Font = new Font("Meiryo", (int)(15 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo", (int)(15 * Wratioh));
                }
                //9個以下の場合は3分割に表示
                else if (tableCnt <= 9)
                {
                    // Seven to nine channels stack three per column with the SELECTBUTTON9
                    // dimensions.
                    tableNum = 3;
                    PointSettingDGV(k, tableNum, SELECTBUTTON9);
                    lbl_Kind[k].Font = new Font("Meiryo", (int)(12 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo", (int)(12 * Wratioh));
                }
                //12個以下の場合は3分割に変更して表示(12CH未検証)
                else
                {
                    // Any larger count falls here, three per column with the SELECTBUTTON12
                    // dimensions.
                    tableNum = 3;
                    PointSettingDGV(k, tableNum, SELECTBUTTON12);
                    lbl_Kind[k].Font = new Font("Meiryo", (int)(11 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo", (int)(11 * Wratioh));
                }

                //DataGridView 見出し作成
                dataGridView[k].ColumnCount = 3;
                // These header texts are hidden further down, so the rows added later carry the
                // visible kind, value and unit text.
                dataGridView[k].Columns[0].HeaderText = "種別";
                dataGridView[k].Columns[1].HeaderText = "値";
                dataGridView[k].Columns[2].HeaderText = "単位";

                //DataGridViewに表示する値のRow(行)のみ追加
                RowsItemAdd(k);

                //DataGridViewのタブ表示順を指定
                dataGridView[k].TabIndex = i;

                //DataGridView 見出し非表示設定
                dataGridView[k].ColumnHeadersVisible = false;   //横
                dataGridView[k].RowHeadersVisible = false;      //縦

                //DataGridViewのユーザによる行追加を禁止設定
                dataGridView[k].AllowUserToAddRows = false;

                //DataGridView ソート禁止設定
                foreach (DataGridViewColumn col in dataGridView[k].Columns)
                {
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                //DataGridView 行サイズ変更禁止設定
                dataGridView[k].AllowUserToResizeColumns = false;   //横
                dataGridView[k].AllowUserToResizeRows = false;      //縦

                //DataGridView セル編集禁止設定(読み取り専用)
                dataGridView[k].ReadOnly = true;

                //DataGridView 上のテキスト位置設定
                dataGridView[k].Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView[k].Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView[k].Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                //DataGridView 横幅を調整
                dataGridView[k].Columns[0].Width = dataGridView[k].Width * 186 / 1000;
                // The three column widths are per-mille shares of the grid width set by
                // PointSettingDGV, adding up to 994. A width of 500 gives 93, 269 and 134.
                dataGridView[k].Columns[1].Width = dataGridView[k].Width * 539 / 1000;
                dataGridView[k].Columns[2].Width = dataGridView[k].Width * 269 / 1000;

                //DataGridView 縦幅を調整
                dataGridView[k].Rows.Clear();
                // The rows are V, T and H with an empty value cell. The V and T rows take their
                // unit resource from dc_WindSpeedUnit and dc_TempratureUnit, where 0 selects the
                // first resource and any other value the second.
                if (DataConfig.dc_WindSpeedUnit == 0) dataGridView[k].Rows.Add(new object[] { "V", "", Properties.Resources.VUnit1 });
                else dataGridView[k].Rows.Add(new object[] { "V", "", Properties.Resources.VUnit2 });
                if (DataConfig.dc_TempratureUnit == 0) dataGridView[k].Rows.Add(new object[] { "T", "", Properties.Resources.TUnit1 });
                else dataGridView[k].Rows.Add(new object[] { "T", "", Properties.Resources.TUnit2 });
                dataGridView[k].Rows.Add(new object[] { "H", "", Properties.Resources.HUnit1 });
                // Each of the three rows gets a third of the grid height minus one pixel. A height
                // of 300 gives 99 per row.
                int low = (dataGridView[k].Height / 3) - 1;
                dataGridView[k].Rows[0].Height = low;
                dataGridView[k].Rows[1].Height = low;
                dataGridView[k].Rows[2].Height = low;

                //DataGridView 作成(行数指定)
                RowsItemAdd(k);

                //DataGridView,Labelを表示に追加
                GPB_AddDGV(k);

                //DataGridView 選択解除
                dataGridView[k].ClearSelection();

                // k advances only after a grid is built, so display slots stay contiguous no
                // matter which channel slots are skipped.
                k++;
            }
        }


        /// <summary>
        /// 計測データ表示用チャート　作成(Chart)
        /// </summary>
        /// <param name="SelectButton">[SELECTBUTTON1～12]</param>
        private void CRT_Make(int[] SelectButton)
        {
            // ckb_flg is set before the channel count and chart setup and cleared once the chart
            // controls have been added.
            ckb_flg = true;

            //選択されている送受器の取得
            int selectedIndex = cmb_SelectionHUB.SelectedIndex;
            //送受器に接続されているセンサチャンネル数を取得(1,1~4,5~6,7~9,10~12)
            int tableNum = 0;
            // Unlike DGV_Make, tableNum here is the full count of flagged slots. CRT_InitSetup and
            // GPB_AddCRT treat 1 as single-channel mode and anything larger as multi-channel mode.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (DataConfig.SaveBtnColor[selectedIndex, i]) tableNum++;
            }

            //計測データ表示用チャート　初期設定
            CRT_InitSetup(tableNum, SelectButton);

            //表示にチャートを追加
            GPB_AddCRT(tableNum);

            ckb_flg = false;
        }

        /// <summary>
        /// グラフ描画用プロパティー
        /// </summary>
        /// <param name="TableNum">TableNum</param>
        /// <param name="SelectButton">SELECTBUTTON1～6</param>
        private void CRT_InitSetup(int TableNum, int[] SelectButton)
        {
            //1個の場合はラベル表示
            if (TableNum == 1)
            {
                //種別(チャンネル)表示用ラベル初期設定
                lbl_KindGraph = new Label
                {
                    AutoSize = false,
                    TextAlign = ContentAlignment.MiddleCenter,
                    BackColor = Color.White,
                    BorderStyle = BorderStyle.FixedSingle,
                    Text = SelectButton[0].ToString("00") + " CH："
                };
                //送受器モデル一覧取得
                try { lbl_KindGraph.Text = SelectButton[0].ToString("00") + " CH：" + Probe_Type[cmb_SelectionHUB.SelectedIndex].ModelName[int.Parse((SelectButton[0] - 1).ToString())]; }
                catch { }

            }
            //ビューメニューをグラフ表示に切替
            CKB_Change(1);

            //座標とサイズを変更
            //1個の場合はグラフ右上表示
            PointSettingCRT(TableNum, SELECTGRAPH);

            //チャート表示系列の色・凡例など設定
            CRT_SeriesSetup(TableNum, SelectButton);
        }

        /// <summary>
        /// グラフの縦軸に表示する範囲を変更する(風速・温度)。
        /// </summary>
        private void GetYRange()
        {
            // Only element 0 of the space-split range entry is parsed, as the axis maximum.
            string[] YRangeItem = new string[2];    //表示メニューから取得した各最大風速を入れる配列
            string[] YRangeItemT = new string[2];  //表示メニューから取得した各最大温度を入れる配列
            int selectedIndex = cmb_SelectionHUB.SelectedIndex; //送受器のインデックス取得
            // DataMax_V and DataMax_T hold one slot's maximum, DATAMaxV and DATAMaxT the largest
            // over all slots, and keepMaxV and keepMaxT the chosen axis limits.
            float DATAMaxV = 0, DataMax_V = 0, DATAMaxT = 0, DataMax_T = 0, keepMaxV = 0, keepMaxT = 0; //データ内の最大値を入れる変数
            //選択センサから最大値取得
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                // The maximum is taken over every channel slot of the hub, selected or not. Empty
                // lists are skipped, and a failure on one slot skips that slot through the catch.
                // Both maxima start at 0, so readings that are all negative leave the maximum at
                // 0. Readings of 65531 and above mark no reading and are left out.
                try
                {
                    if (pointVDataList[selectedIndex, i].Count > 0)
                    {
                        // DefaultIfEmpty makes a list whose values are all filtered out yield 0
                        // instead of letting Max throw.
                        DataMax_V = pointVDataList[selectedIndex, i].Where(p => p < 65531).DefaultIfEmpty().Max();
                        if (DATAMaxV < DataMax_V)
                        {
                            DATAMaxV = DataMax_V;
                        }
                    }
                    if (pointTDataList[selectedIndex, i].Count > 0)
                    {
                        DataMax_T = pointTDataList[selectedIndex, i].Where(p => p < 65531).DefaultIfEmpty().Max();
                        if (DATAMaxT < DataMax_T)
                        {
                            DATAMaxT = DataMax_T;
                        }
                    }
                }
                catch { }
            }

            // The loop reads the limit entries at the current dc_SelectionIndexV and
            // dc_SelectionIndexT. In automatic mode it raises each index while the data maximum
            // exceeds its limit, and retries. For example, a data maximum of 12 against a limit of
            // 10 moves to the next entry; if that entry's limit is at least 12, the loop ends.
            while (true)
            {
                try
                {
                    // The list read depends on the unit setting: Item_MS or Item_FPM for wind
                    // speed, Item_C or Item_F for temperature.
                    switch (DataConfig.dc_WindSpeedUnit)
                    {
                        case 0:
                            YRangeItem = DataConfig.Item_MS[DataConfig.dc_SelectionIndexV].Split(' ');     //選択した秒速上限値を配列に追加
                            break;
                        case 1:
                            YRangeItem = DataConfig.Item_FPM[DataConfig.dc_SelectionIndexV].Split(' ');    //選択した秒速上限値を配列に追加
                            break;
                    }
                    switch (DataConfig.dc_TempratureUnit)
                    {
                        case 0:
                            YRangeItemT = DataConfig.Item_C[DataConfig.dc_SelectionIndexT].Split(' ');     //選択した温度上限値を配列に追加
                            break;
                        case 1:
                            YRangeItemT = DataConfig.Item_F[DataConfig.dc_SelectionIndexT].Split(' ');    //選択した温度上限値を配列に追加
                            break;
                    }
                }
                catch
                {
                    // An index past the end of a list throws and lands here. The indices above 4
                    // or 2 are clamped and the loop stops, keeping the limits parsed on the
                    // previous pass. If the very first lookup fails, both limits stay 0. A failing
                    // wind speed lookup also skips the temperature lookup on that pass.
                    if (DataConfig.dc_SelectionIndexV > 4) DataConfig.dc_SelectionIndexV = 4;
                    if (DataConfig.dc_SelectionIndexT > 2) DataConfig.dc_SelectionIndexT = 2;
                    break;
                }
                keepMaxV = float.Parse(YRangeItem[0]);
                keepMaxT = float.Parse(YRangeItemT[0]);
                // In manual mode the entry at the current index is used once, even when the data
                // exceed it.
                if (DataConfig.dc_AutoManual == 0)
                {
                    // The two indices move independently. continue repeats the lookup only while
                    // at least one limit is still below its data maximum.
                    if (DATAMaxV > keepMaxV) DataConfig.dc_SelectionIndexV++;
                    if (DATAMaxT > keepMaxT) DataConfig.dc_SelectionIndexT++;
                    if (DATAMaxV > keepMaxV || DATAMaxT > keepMaxT)
                    {
                        continue;
                    }
                }
                break;
            }
            // YRange[0] becomes the wind speed axis maximum and YRange[1] the temperature maximum
            // for CRT_SeriesSetup. Humidity is scaled against 100 there instead.
            YRange[0] = keepMaxV;
            YRange[1] = keepMaxT;
        }

        /// <summary>
        /// グラフ系列、軸間隔、軸範囲、軸拡大表示
        /// </summary>
        /// <param name="TableNum">TableNum</param>
        /// <param name="SelectButton">SELECTBUTTON1～6</param>
        private void CRT_SeriesSetup(int TableNum, int[] SelectButton)
        {
            // GetYRange must run before any point is placed, because every wind speed and
            // temperature Y position divides by YRange.
            GetYRange();
            GraphicClear(TableNum);
            int ChartAt = 0;
            //選択されている送受器の取得
            int selectedIndex = cmb_SelectionHUB.SelectedIndex;

            // These hold the two vectors from the middle of the last three stored points to its
            // neighbours, used for the spike check.
            float ux = 0.0f, uy = 0.0f, vx = 0.0f, vy = 0.0f;
            double cos, angle, degrees;
            // Drawing goes into the bitmap that PointSettingCRT created. The Graphics object is
            // disposed only after every slot has been drawn.
            using (Graphics graph = Graphics.FromImage(pictureBox1.Image))
            {
                for (int k = 0; k < DataConfig.MAX_BTNHUB_NUM; k++)
                {

                    // Only flagged slots produce a series.
                    if (!DataConfig.SaveBtnColor[selectedIndex, k])
                    {
                        continue;
                    }
                    int j;
                    // DataCntMax is the count of the list chosen in cmb_SelectMeasure: index 0
                    // reads wind speed, 1 reads temperature, and any other index reads humidity.
                    int DataCntMax = 0;
                    if (cmb_SelectMeasure.SelectedIndex == 0) DataCntMax = pointVDataList[selectedIndex, k].Count;
                    else if (cmb_SelectMeasure.SelectedIndex == 1) DataCntMax = pointTDataList[selectedIndex, k].Count;
                    else DataCntMax = pointHDataList[selectedIndex, k].Count;
                    // In single-channel mode, up to three series (V, T, H) are built for this
                    // channel and stored by kind in pointList[t]. In multi-channel mode each
                    // slot's series is stored in pointList[k].
                    if (TableNum == 1)
                    {
                        for (int t = 0; t < MEASUREMENT_KIND; t++)
                        {
                            // A kind is skipped when its check box is cleared. Temperature and
                            // humidity are also skipped when this slot's probe type string lacks
                            // "T" or "H".
                            if ((t == 0 && !ckb_V.Checked) || (t == 1 && (!ckb_T.Checked || Probe_Type[selectedIndex].Type[k].IndexOf("T") < 0)) || (t == 2 && (!ckb_H.Checked || Probe_Type[selectedIndex].Type[k].IndexOf("H") < 0)))
                            {
                                continue;
                            }
                            //データ数分(表示限界まで)座標を決定
                            for (j = 0; j < (DataCntMax < DataConfig.GRAPHXMAXI ? DataCntMax : DataConfig.GRAPHXMAXI); j++)
                            {
                                // Only the newest GRAPHXMAXI readings are plotted, and ChartAt
                                // offsets into the list so the last reading is the last one
                                // plotted. With 250 readings and a window of 200, j = 0 reads
                                // index 50 and j = 199 reads index 249.
                                if (DataCntMax > DataConfig.GRAPHXMAXI)
                                {
                                    ChartAt = (DataCntMax - DataConfig.GRAPHXMAXI) + j;
                                }
                                else
                                {
                                    ChartAt = j;
                                }
                                
                                //データ位置計算用(X)
                                point.X = SubframeLeftUpX + (SubframeRightBottomX - SubframeLeftUpX) / (DataConfig.GRAPHXMAXI) * (j + 1);
                                // X depends only on j: it starts one step of (frame width /
                                // GRAPHXMAXI) right of the left edge, so j = GRAPHXMAXI - 1
                                // reaches the right edge.
                                if (ckb_V.Checked && t == 0)
                                {
                                    
                                    // Y maps the reading linearly from the frame bottom (0) to the
                                    // top (YRange[0]). With top 10, bottom 410, range 20 and
                                    // reading 5, Y is 410 - 400/20 × 5 = 310.
                                    float pV = pointVDataList[selectedIndex, k][ChartAt];
                                    
                                    // Readings above 65530 add no point, so the line joins the
                                    // neighbouring readings across the gap.
                                    if (pV > 65530) continue;

                                    //データ位置計算用(Y)
                                    point.Y = SubframeRightBottomY - (SubframeRightBottomY - SubframeLeftUpY) / YRange[0] * pV;
                                }
                                else if (ckb_T.Checked && t == 1)
                                {
                                    
                                    float pT = pointTDataList[selectedIndex, k][ChartAt];
                                    if (pT > 65530) continue;

                                    //データ位置計算用(Y)
                                    point.Y = SubframeRightBottomY - (SubframeRightBottomY - SubframeLeftUpY) / YRange[1] * pT;
                                }
                                else if (ckb_H.Checked && t == 2)
                                {
                                    float pH = pointHDataList[selectedIndex, k][ChartAt];
                                    // Humidity is always scaled against a fixed 100 rather than a
                                    // computed range.
                                    if (pH > 65530) continue;

                                    //データ位置計算用(Y)
                                    point.Y = SubframeRightBottomY - (SubframeRightBottomY - SubframeLeftUpY) / (100) * pH;
                                }

                                //最初と終了の座標が線の太さ(2)分だけ範囲を狭める処理を追加
                                if (point.X >= (SubframeLeftUpX) && (SubframeRightBottomX+1) >= point.X
                                    && SubframeRightBottomY >= point.Y)
                                {
                                   
                                    // Points outside the frame's X span or below its bottom are
                                    // dropped. Points above the top are kept but pinned one pixel
                                    // inside the top edge, so high readings still draw at the top.
                                    if (point.Y < SubframeLeftUpY)
                                    {
                                        point.Y = SubframeLeftUpY + 1;
                                    }
                                    // pointList holds PointF values, so Add stores a copy, and
                                    // reusing the point field for the next reading leaves the
                                    // stored point unchanged.
                                    pointList[t].Add(point);
                                    int idx = pointList[t].Count - 1;
                                    //描画データ数が2点以上になったら連続的な線の描画を実行
                                    if (((idx + 1) > 2) && pen[1].Width >= 2)
                                    {
                                        // u runs from the middle point to the newest point and v
                                        // from the middle point to the one before. Their dot
                                        // product over the product of their lengths is the cosine
                                        // of the angle at the middle point, and Acos gives it in
                                        // radians, converted to degrees below.
                                        ux = pointList[t][idx].X - pointList[t][idx - 1].X;
                                        uy = pointList[t][idx].Y - pointList[t][idx - 1].Y;
                                        vx = pointList[t][idx - 2].X - pointList[t][idx - 1].X;
                                        vy = pointList[t][idx - 2].Y - pointList[t][idx - 1].Y;
                                        //グレっと値取得(ネットで見つけたがよくわかりません)
                                        cos = (ux * vx + uy * vy) / Math.Sqrt((double)((ux * ux + uy * uy) * (vx * vx + vy * vy)));
                                        angle = Math.Acos(cos);
                                        degrees = angle * 180 / Math.PI;
                                        // Under 20 degrees the line doubles back in a narrow
                                        // spike. If its tip lies within 12 pixels of the top or 8
                                        // of the bottom, it is moved 8 pixels inward; a tip at top
                                        // + 5 moves to top + 13. When a neighbour coincides with
                                        // the middle point, the cosine is 0/0, NaN fails this
                                        // test, and nothing moves.
                                        if (degrees < 20)
                                        {
                                            // Points are drawn only after all of a slot's points
                                            // are collected, so the moved middle point is the one
                                            // that gets drawn.
                                            if (pointList[t][idx - 1].Y < (SubframeLeftUpY + 12))
                                            {
                                                pointList[t][idx - 1] = new PointF(pointList[t][idx - 1].X, pointList[t][idx - 1].Y + 8);
                                            }
                                            if (pointList[t][idx - 1].Y > (SubframeRightBottomY - 8))
                                            {
                                                pointList[t][idx - 1] = new PointF(pointList[t][idx - 1].X, pointList[t][idx - 1].Y - 8);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //データ数分(表示限界まで)座標を決定
                        for (j = 0; j < (DataCntMax < DataConfig.GRAPHXMAXI ? DataCntMax : DataConfig.GRAPHXMAXI); j++)
                        {
                            // This uses the same windowing as the single-channel branch: only the
                            // newest GRAPHXMAXI readings, right-aligned.
                            if (DataCntMax > DataConfig.GRAPHXMAXI)
                            {
                                ChartAt = (DataCntMax - DataConfig.GRAPHXMAXI) + j;
                            }
                            else
                            {
                                ChartAt = j;
                            }
                            //データ位置計算用(X)
                            point.X = SubframeLeftUpX + (SubframeRightBottomX - SubframeLeftUpX) / (DataConfig.GRAPHXMAXI) * (j + 1);
                            // One combo selection feeds every slot's series. continue inside the
                            // switch skips to the next j, adding no point.
                            switch (cmb_SelectMeasure.SelectedIndex)
                            {
                                case 0:
                                    var pV = pointVDataList[selectedIndex, k][ChartAt];
                                    if (pV > 65530) continue;

                                    //データ位置計算用(Y)
                                    point.Y = SubframeRightBottomY - (SubframeRightBottomY - SubframeLeftUpY) / YRange[0] * pV;
                                    
                                    break;
                                case 1:
                                    var pT = pointTDataList[selectedIndex, k][ChartAt];
                                    if (pT > 65530) continue;

                                    //データ位置計算用(Y)
                                    point.Y = SubframeRightBottomY - (SubframeRightBottomY - SubframeLeftUpY) / YRange[1] * pT;
                                    break;
                                default:
                                    float pH = pointHDataList[selectedIndex, k][ChartAt];
                                    if (pH > 65530) continue;

                                    //データ位置計算用(Y)
                                    point.Y = SubframeRightBottomY - (SubframeRightBottomY - SubframeLeftUpY) / (100) * pH;
                                    break;
                            }

                            //最初と終了の座標が線の太さ(2)分だけ範囲を狭める処理を追加
                            if (point.X >= SubframeLeftUpX && (SubframeRightBottomX+1) >= point.X
                                    && SubframeRightBottomY >= point.Y)
                            {
                                //描画データが表示可能グリッド内に入っている場合の処理
                                if (point.Y < SubframeLeftUpY) //上にはみ出ている場合
                                {
                                    point.Y = SubframeLeftUpY + 1;
                                }
                                // Unlike the single-channel branch, a point lying exactly on the
                                // bottom edge is lifted one pixel inside.
                                if (point.Y == SubframeRightBottomY) //下にはみ出ている場合
                                {
                                    point.Y = SubframeRightBottomY - 1;
                                }
                                //表示データを保存
                                pointList[k].Add(point);

                                // The spike check here matches the single-channel one, applied to
                                // this slot's list at the same 3-point threshold and pen width
                                // condition.
                                int idx = pointList[k].Count - 1;   //pointListの配列番号
                                //描画データ数が2点以上になったら連続的な線の描画を実行
                                if (((idx + 1) > 2) && pen[1].Width >= 2)
                                {
                                    ux = pointList[k][idx].X - pointList[k][idx - 1].X;
                                    uy = pointList[k][idx].Y - pointList[k][idx - 1].Y;
                                    vx = pointList[k][idx - 2].X - pointList[k][idx - 1].X;
                                    vy = pointList[k][idx - 2].Y - pointList[k][idx - 1].Y;
                                    //ぐレっと値取得(ネットで見つけたがよくわかりません)
                                    cos = (ux * vx + uy * vy) / Math.Sqrt((double)((ux * ux + uy * uy) * (vx * vx + vy * vy)));
                                    angle = Math.Acos(cos);
                                    degrees = angle * 180 / Math.PI;
                                    if (degrees < 20)
                                    {
                                        if (pointList[k][idx - 1].Y < (SubframeLeftUpY + 12))
                                        {
                                            pointList[k][idx - 1] = new PointF(pointList[k][idx - 1].X, pointList[k][idx - 1].Y + 8);
                                        }
                                        if (pointList[k][idx - 1].Y > (SubframeRightBottomY - 8))
                                        {
                                            pointList[k][idx - 1] = new PointF(pointList[k][idx - 1].X, pointList[k][idx - 1].Y - 8);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Each slot is drawn right after its points are collected, inside the slot
                    // loop.
                    if (TableNum == 1)
                    {
                        // In single-channel mode V, T and H use pens 1 to 3 and brushes 0 to 2.
                        var vPoints = pointList[0].ToArray();
                        var tPoints = pointList[1].ToArray();
                        var hPoints = pointList[2].ToArray();

                        if (ckb_V.Checked)
                        {
                            if (vPoints.Length != 0)
                            {
                                // DrawLines needs at least two points, so a lone point is marked
                                // with a 2×2 filled square instead.
                                if (vPoints.Length == 1)
                                {
                                    graph.FillRectangle(ChartPointBrush[0], vPoints[0].X, vPoints[0].Y, 2, 2);
                                }
                                else
                                {
                                    graph.DrawLines(pen[1], vPoints);
                                }
                            }
                        }
                        if (ckb_T.Checked)
                        {
                            if (tPoints.Length != 0)
                            {
                                if (tPoints.Length == 1)
                                {
                                    graph.FillRectangle(ChartPointBrush[1], tPoints[0].X, tPoints[0].Y, 2, 2);
                                }
                                else
                                {
                                    graph.DrawLines(pen[2], tPoints);
                                }
                            }
                        }
                        if (ckb_H.Checked)
                        {
                            if (hPoints.Length != 0)
                            {
                                if (hPoints.Length == 1)
                                {
                                    graph.FillRectangle(ChartPointBrush[2], hPoints[0].X, hPoints[0].Y, 2, 2);
                                }
                                else
                                {
                                    graph.DrawLines(pen[3], hPoints);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In multi-channel mode pen k + 1 and brush k are chosen by channel slot,
                        // not display order, so a channel keeps the same pen whichever other
                        // channels are selected.
                        var points = pointList[k].ToArray();

                        if (points.Length != 0)
                        {
                            if (points.Length == 1)
                            {

                                graph.FillRectangle(ChartPointBrush[k], points[0].X, points[0].Y, 2, 2);
                            }
                            else
                            {
                                graph.DrawLines(pen[k + 1], points);
                            }
                        }
                    }

                }
            }
            // Invalidating pictureBox1 repaints it with the updated bitmap.
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// 統計データ表示用チャート　作成
        /// </summary>
        private void STATDGV_Make()
        {
            //選択されている送受器の取得
            int selectedIndex = cmb_SelectionHUB.SelectedIndex;
            //選択されている送受器に接続されているセンサチャンネル数を取得
            int tableCnt = 0;
            // The selected slots are counted and packed into display slots the same way as in
            // DGV_Make.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (DataConfig.SaveBtnColor[selectedIndex, i]) tableCnt++;
            }

            for (int i = 0, k = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                int tableNum;

                if (!DataConfig.SaveBtnColor[selectedIndex, i]) continue;

                //種別(チャンネル)表示用ラベル初期設定
                LblInitSetup(k, (i + 1).ToString("00"));

                //計測データ表示用DataGridView作成
                dataGridView[k] = new DataGridView();
                // DGV見出しサイズ設定
                dataGridView[k].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                dataGridView[k].Name = "dataGridView" + k.ToString();

                //表示エリア内にセンサチャンネル数数の個数で整列表示するための縦横分割個数を設定する。
                if (tableCnt == 1)
                {
                    // The layout branches match DGV_Make, but cell fonts are smaller because seven
                    // columns share the grid width.
                    tableNum = 1;

                    //座標とサイズ、フォント(サイズ)を変更
                    PointSettingDGV(k, tableNum, SELECTBUTTON1);
                    lbl_Kind[k].Font = new Font("Meiryo UI", (int)(30 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo UI", (int)(20 * Wratioh));
                }
                //選択センサが2～4個の場合は2分割に表示
                else if (tableCnt <= 4)
                {
                    tableNum = 2;
                    PointSettingDGV(k, tableNum, SELECTBUTTON4);
                    lbl_Kind[k].Font = new Font("Meiryo UI", (20) * Wratioh);
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo UI", (int)(11 * Wratioh));
                }
                //6個以下の場合は2分割に表示(4つは見やすいようにサイズを4分割と変更
                else if (tableCnt <= 6)
                {
                    tableNum = 2;
                    PointSettingDGV(k, tableNum, SELECTBUTTON6);
                    lbl_Kind[k].Font = new Font("Meiryo UI", (int)(15 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo UI", (int)(8 * Wratioh));
                }
                //9個以下の場合は3分割に表示
                else if (tableCnt <= 9)
                {
                    tableNum = 3;
                    PointSettingDGV(k, tableNum, SELECTBUTTON9);
                    lbl_Kind[k].Font = new Font("Meiryo UI", (int)(13 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo UI", (int)(7 * Wratioh));
                }
                //12個以下の場合は3分割に変更して表示(12CH未検証)
                else if (tableCnt <= 12)
                {
                    // A count above 12 matches no branch, so that grid and label keep their
                    // default size, position and font.
                    tableNum = 3;
                    PointSettingDGV(k, tableNum, SELECTBUTTON12);
                    lbl_Kind[k].Font = new Font("Meiryo UI", (int)(11 * Wratioh));
                    dataGridView[k].DefaultCellStyle.Font = new Font("Meiryo UI", (int)(6 * Wratioh));
                }

                //DataGridView 見出し作成
                dataGridView[k].ColumnCount = 7;
                // Row 0, added below, repeats these texts as ordinary cells because the column
                // headers are hidden.
                dataGridView[k].Columns[0].HeaderText = " ";
                dataGridView[k].Columns[1].HeaderText = "value";
                dataGridView[k].Columns[2].HeaderText = "Max";
                dataGridView[k].Columns[3].HeaderText = "Min";
                dataGridView[k].Columns[4].HeaderText = "Ave";
                dataGridView[k].Columns[5].HeaderText = "dev";
                dataGridView[k].Columns[6].HeaderText = " ";

                //DataGridViewに表示する値のRow(行)のみ追加
                RowsItemAdd(k);

                //DataGridViewのタブ表示順を指定
                dataGridView[k].TabIndex = i;

                //DataGridView 見出し非表示設定
                dataGridView[k].ColumnHeadersVisible = false;   //横
                dataGridView[k].RowHeadersVisible = false;      //縦

                //DataGridViewのユーザによる行追加を禁止設定
                dataGridView[k].AllowUserToAddRows = false;

                //DataGridView 文字位置中央・ソート禁止設定
                foreach (DataGridViewColumn col in dataGridView[k].Columns)
                {
                    // Every column is centred here, unlike the numeric grid, which aligns its
                    // three columns differently.
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                //DataGridView 行サイズ変更禁止設定
                dataGridView[k].AllowUserToResizeColumns = false;   //横
                dataGridView[k].AllowUserToResizeRows = false;      //縦

                //DataGridView セル編集禁止設定(読み取り専用)
                dataGridView[k].ReadOnly = true;

                //DataGridView 横幅を調整
                dataGridView[k].Columns[0].Width = GetLblSize("H") + 4;
                // The outer columns are sized to the measured width of "H" and "%RH" in the grid
                // font plus a small margin. The five value columns share the rest equally, with
                // four of them one pixel narrower. A width of 500 with outer columns of 24 and 40
                // leaves 436, giving 87 for value and 86 each for Max, Min, Ave and dev.
                dataGridView[k].Columns[6].Width = GetLblSize("%RH") + 2;
                int wide = (dataGridView[k].Width - dataGridView[k].Columns[0].Width - dataGridView[k].Columns[6].Width) / 5;
                dataGridView[k].Columns[1].Width = wide;
                dataGridView[k].Columns[2].Width = wide - 1;
                dataGridView[k].Columns[3].Width = wide - 1;
                dataGridView[k].Columns[4].Width = wide - 1;
                dataGridView[k].Columns[5].Width = wide - 1;

                //DataGridView 縦幅を調整
                dataGridView[k].Rows.Clear();
                // Row 0 holds the column titles. V, T and H follow as rows 1 to 3, with unit
                // resources chosen from the unit settings as in DGV_Make.
                dataGridView[k].Rows.Add(new object[] { "", "value", "Max", "Min", "Ave", "dev", "" });
                if (DataConfig.dc_WindSpeedUnit == 0) dataGridView[k].Rows.Add(new object[] { "V", "", "", "", "", "", Properties.Resources.VUnit1 });
                else dataGridView[k].Rows.Add(new object[] { "V", "", "", "", "", "", Properties.Resources.VUnit2 });
                if (DataConfig.dc_TempratureUnit == 0) dataGridView[k].Rows.Add(new object[] { "T","", "", "", "", "", Properties.Resources.TUnit1 });
                else dataGridView[k].Rows.Add(new object[] { "T", "", "", "", "", "", Properties.Resources.TUnit2 });
                dataGridView[k].Rows.Add(new object[] { "H", "", "", "", "", "", Properties.Resources.HUnit1 });
                // Four rows share the height, each a quarter minus one pixel. A height of 400
                // gives 99.
                int low = (dataGridView[k].Height / 4) - 1;
                dataGridView[k].Rows[0].Height = low;
                dataGridView[k].Rows[1].Height = low;
                dataGridView[k].Rows[2].Height = low;
                dataGridView[k].Rows[3].Height = low;

                //DataGridView 作成(行数指定)
                RowsItemAdd(k);

                //DataGridView,Labelを表示に追加
                GPB_AddDGV(k);

                //DataGridView 選択解除
                dataGridView[k].ClearSelection();

                k++;
            }
            }

        /// <summary>
        /// Returns the pixel width of str by letting a hidden auto-sizing label lay it out in
        /// dataGridView[0]'s cell font. The label is on the form only while its Width is read.
        /// Within one STATDGV_Make call every grid gets the same cell font, so the first grid's
        /// font matches the grid being sized.
        /// </summary>
        private int GetLblSize(string str)
        {
            Label lbl = new Label
            {
                Visible = false,
                AutoSize = true,
                Text = str,
                Font = dataGridView[0].DefaultCellStyle.Font
            };
            this.Controls.Add(lbl);
            var wd = lbl.Width;
            this.Controls.Remove(lbl);
            return wd;
        }

        /// <summary>
        /// Creates the label for display slot i. ChannelNum is the two-digit, 1-based channel text;
        /// it is parsed and reduced by one to index ModelName, so "05" reads ModelName[4]. If that
        /// lookup throws, the label keeps only the channel text.
        /// </summary>
        private void LblInitSetup(int i, string ChannelNum)
        {
            //種別(チャンネル)表示用ラベル初期設定
            lbl_Kind[i] = new Label
            {
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = Color.White,
                BorderStyle = BorderStyle.FixedSingle,
                Text = ChannelNum + " CH："
            };
            //送受器モデル一覧取得
            try { lbl_Kind[i].Text = ChannelNum + " CH：" + Probe_Type[cmb_SelectionHUB.SelectedIndex].ModelName[int.Parse(ChannelNum) - 1]; }
            catch { }
        }

        /// <summary>
        /// Separate is the number of cells per column, and SELECT[0] and SELECT[1] are the cell
        /// width and height before scaling by Wratioh and Hratioh. The label takes SELECT[1] × 80 /
        /// 479 in integer arithmetic before scaling, and the grid takes the rest of the cell below
        /// it.
        /// </summary>
        private void PointSettingDGV(int i, int Separate, int[] SELECT)
        {

            //Label サイズ変更(幅、高さ)
            lbl_Kind[i].Size = new Size((int)(SELECT[0] * Wratioh), (int)(SELECT[1] * 80 / 479 * Hratioh));
            //DataGridView サイズ変更(幅、高さ)
            dataGridView[i].Size = new Size((int)(SELECT[0] * Wratioh), (int)(SELECT[1] * Hratioh) - lbl_Kind[i].Height);
            //DataGridView 配置変更(横、縦の位置指定)
            if (i < Separate)
            {
                // In the first column x is fixed and y advances one scaled cell height plus 6
                // pixels per slot; i % Separate equals i here. With a scaled cell height of 200,
                // slot 1 gets y = 25 + 200 + 6 = 231.
                lbl_Kind[i].Location = new Point((int)(6f * Wratioh), 25 + (i * (int)(SELECT[1] * Hratioh)) + ((i % Separate) * 6));
                dataGridView[i].Location = new Point((int)(6f * Wratioh), 25 + (i * (int)(SELECT[1] * Hratioh)) + ((i % Separate) * 6) + (lbl_Kind[i].Height));
            }
            else if (i >= Separate)
            {
                // In later columns i / Separate gives the column and i % Separate the row, each
                // with a 6-pixel gap. With Separate 2, slot 3 sits in column 1, row 1.
                lbl_Kind[i].Location = new Point(6 + ((i / Separate) * (int)(SELECT[0] * Wratioh)) + ((i / Separate) * 6), 25 + ((i % Separate) * (int)(SELECT[1] * Hratioh)) + ((i % Separate) * 6));
                dataGridView[i].Location = new Point(6 + ((i / Separate) * (int)(SELECT[0] * Wratioh)) + ((i / Separate) * 6), 25 + ((i % Separate) * (int)(SELECT[1] * Hratioh)) + ((i % Separate) * 6) + (lbl_Kind[i].Height));
            }
        }

        /// <summary>
        /// In single-channel mode a label on top takes 80/479 of the scaled height and the picture
        /// box the rest. Otherwise the box fills the whole scaled area at y = 60 × Hratioh.
        /// </summary>
        private void PointSettingCRT(int TableNum, int[] SELECT)
        {
            //1個の場合はグラフ右上に表示
            if (TableNum == 1)
            {
                                
                //Label サイズ変更(幅、高さ)
                lbl_KindGraph.Size = new Size((int)(SELECT[0] * Wratioh), (int)(SELECT[1] * Hratioh) * 80 / 479);
                //Label 配置変更(横、縦の位置指定)
                lbl_KindGraph.Location = new Point((int)(6 * Wratioh), (int)(60 * Hratioh));
                //Label フォント変更
                lbl_KindGraph.Font = new Font("Meiryo", 30);
                //PictureBox サイズ変更(幅、高さ)
                pictureBox1.Size = new Size((int)(SELECT[0] * Wratioh), (int)(SELECT[1] * Hratioh) - lbl_KindGraph.Height);
                //PictureBox 配置変更(横、縦の位置指定)
                pictureBox1.Location = new Point((int)(6 * Wratioh), ((int)(60 * Hratioh) + lbl_KindGraph.Height));
            }

            //PictureBox サイズ変更(幅、高さ)
            else
            {
                //PictureBox サイズ変更(幅、高さ)
                pictureBox1.Size = new Size((int)(SELECT[0] * Wratioh), (int)(SELECT[1] * Hratioh));
                //PictureBox 配置変更(横、縦の位置指定)
                pictureBox1.Location = new Point((int)(6 * Wratioh), ((int)(60 * Hratioh)));
            }

            int width = pictureBox1.ClientRectangle.Width;
            int height = pictureBox1.ClientRectangle.Height;
            // The old bitmap is disposed before a new one sized to the client area replaces it, so
            // CRT_SeriesSetup's frame coordinates are drawn on a bitmap matching the visible box.
            pictureBox1.Image?.Dispose();
            pictureBox1.Image = new Bitmap(width, height);      //ビットマップの生成
        }

        /// <summary>
        /// 表示画面上コントロール追加(グラフ用)
        /// </summary>
        /// <param name="TableNum"></param>
        private void GPB_AddCRT(int TableNum)
        {
            //FormMeasureに対してビューメニューのGroupBoxにボタンを追加
            this.gpb_MeasuredValueView.Controls.Add(this.btn_RangeSetup); //[レンジ設定]

            // The range button is always added. With TableNum 0 nothing else is added. Which of
            // the added controls are visible is set separately by CKB_Change.
            if (TableNum == 1)
            {
                //FormMeasureに対してビューメニューのGroupBoxにグラフを追加
                this.gpb_MeasuredValueView.Controls.Add(this.pictureBox1);

                //FormMeasureに対してビューメニューのGroupBoxにラベルを追加
                this.gpb_MeasuredValueView.Controls.Add(this.lbl_KindGraph);

                //FormMeasureに対してビューメニューのGroupBoxにラジオボタンを追加
                this.gpb_MeasuredValueView.Controls.Add(this.ckb_H); //[湿度]
                this.gpb_MeasuredValueView.Controls.Add(this.ckb_T); //[温度]
                this.gpb_MeasuredValueView.Controls.Add(this.ckb_V); //[風速]
            }
            else if (TableNum > 1)
            {
                //FormMeasureに対してビューメニューのGroupBoxにグラフを追加
                this.gpb_MeasuredValueView.Controls.Add(this.pictureBox1);

                //FormMeasureに対してビューメニューのGroupBoxにラベルを追加
                this.gpb_MeasuredValueView.Controls.Add(cmb_SelectMeasure); //[風速・温度・湿度]

            }
        }

        /// <summary>
        /// 表示画面上コントロール追加(数値表示用)
        /// </summary>
        /// <param name="i"></param>
        private void GPB_AddDGV(int i)
        {
            //FormMeasureに対してビューメニューのGroupBoxにDGV・ラベルを追加
            this.gpb_MeasuredValueView.Controls.Add(this.dataGridView[i]);
            // The label and grid go into the same group box; PointSettingDGV has already placed
            // the label directly above its grid.
            this.gpb_MeasuredValueView.Controls.Add(this.lbl_Kind[i]);
        }

        /// <summary>
        /// ビューメニュー切替処理
        /// </summary>
        /// <param name="Checked"></param>
        private void CKB_Change(int Checked)
        {
            //選択されている送受器を取得
            int selectedIndex = cmb_SelectionHUB.SelectedIndex;
            //選択されているチャンネル数を取得
            int buttonNum = SelectedButtonNum(SelectedButtonList(selectedIndex));

            //数値
            if (Checked == 0)
            {
                // 0 selects the number view, 1 the graph view and 2 the statistics view, each
                // checking only its own menu item; any other value changes nothing.
                this.tsm_NumberView.Checked = true;
                this.tsm_GraphView.Checked = false;
                this.tsm_StatisticsView.Checked = false;

                this.ckb_V.Visible = false;
                this.ckb_T.Visible = false;
                this.ckb_H.Visible = false;
                this.cmb_SelectMeasure.Visible = false;
                this.btn_RangeSetup.Visible = false;

            }
            //グラフ
            else if (Checked == 1)
            {
                this.tsm_NumberView.Checked = false;
                this.tsm_GraphView.Checked = true;
                this.tsm_StatisticsView.Checked = false;
                this.btn_RangeSetup.Visible = true;

                //送受器が1個で選択されている場合は風速・温度・湿度表示用ラジオボタンを表示、送受器が2個以上選択されている場合は風速温度湿度プルダウンメニューを表示
                if (buttonNum == 1)
                {
                    // buttonNum from SelectedButtonNum decides the graph controls: exactly one
                    // shows the V, T and H check boxes, and any other count shows the measurement
                    // combo instead.
                    this.cmb_SelectMeasure.Visible = false;
                    this.ckb_V.Visible = true;
                    this.ckb_T.Visible = true;
                    this.ckb_H.Visible = true;


                }
                else
                {
                    this.ckb_V.Visible = false;
                    this.ckb_T.Visible = false;
                    this.ckb_H.Visible = false;
                    this.cmb_SelectMeasure.Visible = true;
                }

            }
            //統計
            else if (Checked == 2)
            {
                this.tsm_NumberView.Checked = false;
                this.tsm_GraphView.Checked = false;
                this.tsm_StatisticsView.Checked = true;

                // The statistics view hides every graph control, just as the number view does.
                this.ckb_V.Visible = false;
                this.ckb_T.Visible = false;
                this.ckb_H.Visible = false;
                this.cmb_SelectMeasure.Visible = false;
                this.btn_RangeSetup.Visible = false;
            }
        }
    }
}
