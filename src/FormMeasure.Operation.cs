/*
 * Handles the measurement window's menu and button events: opening the setup dialogs, choosing a
 * hub and its channels, starting and stopping a measurement, and drawing the graph background.
 * Channel selection is stored per hub in DataConfig.SaveBtnColor. Handlers change that array,
 * recolour the buttons through Btn_ColorChange, then rebuild the view through InitialSetting,
 * which builds the number grid, the graph or the statistics grid according to the checked view
 * menu. CollectInvokeFlg is raised around InitialSetting so that a call arriving while it is set
 * does not start a second rebuild. Start resets counters, reconnects through Com_Open_Async, waits
 * on ConnectAsyncFlg, then starts the timer and sets DataReqFlg. Stop halts the timer, waits for
 * samples up to a timeout, clears DataReqFlg and runs missing-data detection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;

namespace MultiChannelAnemomaster
{
    public partial class FormMeasure : Form
    {
        #region アナログ出力メニュー
        /// <summary>
        /// The firmware version of the first analog unit is the connection test here. A null FWVer
        /// shows the not-connected message instead of the dialog. Otherwise the dialog is given the
        /// form's hub, analog unit and probe collections through its properties and is shown
        /// modally.
        /// </summary>
        private void Tsm_AnalogSetup_Click(object sender, EventArgs e)
        {
            //アナログユニットのバージョン情報を確認（チェック時に取得）
            //未接続状態はエラーメッセージを表示する
            if (AUnit_Type[0].FWVer == null)
            {
                MessageBox.Show(Properties.Resources.MSG_NON_CONNECT_ANALOG, Properties.Resources.MSG_NON_CONNECT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                FormAnalogSetup AnalogSetup = new FormAnalogSetup() { HUnit_Value = HUnit_Type, AUnit_Value = AUnit_Type, Probe_Value = Probe_Type };
                AnalogSetup.ShowDialog();
            }
        }
        #endregion アナログ出力画面を開く

        #region 通信設定メニュー
        /// <summary>
        /// The connection is rebuilt only when the dialog returns OK; Cancel leaves the current
        /// ports and counters untouched. On OK, the receive counts and the per-kind error counters
        /// for every hub/channel pair are zeroed before ComunicationFunc restarts the port search.
        /// </summary>
        private void Tsm_commnucationSetup_Click(object sender, EventArgs e)
        {
            FormCommnucation FormCommSetup = new FormCommnucation();
            DialogResult dlgResult = FormCommSetup.ShowDialog();

            if (dlgResult == DialogResult.OK)
            {
                // MAX_BTNHUB_NUM bounds both indexes of ErrBuffCount here, so that array is
                // expected to be at least that size in both dimensions.
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    RecvCount[i] = 0;
                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                    {
                        for (int k = 0; k < MEASUREMENT_KIND; k++) ErrBuffCount[i, j][k] = 0;
                    }
                }
                ComunicationFunc();
            }
 
        }
        #endregion 通信設定画面を開く

        #region 接続情報一覧メニュー
        private void tsm_ConnectionInfo_Click(object sender, EventArgs e)
        {
            // Shows the connection list modally with the current hub, analog unit and probe
            // collections.
            FormConnectionInfo ConnectionInfo = new FormConnectionInfo()
            {
                HUnit_Value = HUnit_Type,
                AUnit_Value = AUnit_Type,
                Probe_Value = Probe_Type
            };
            ConnectionInfo.ShowDialog();
        }
        #endregion 接続情報一覧画面を開く

        #region バージョン情報メニュー
        private void Tsm_VersionInfo_Click(object sender, EventArgs e)
        {
            // Shows the version dialog modally; nothing on this form changes afterwards.
            FormVersionCheck VersionCheck = new FormVersionCheck();
            VersionCheck.ShowDialog();
        }
        #endregion バージョン情報画面を開く

        #region HUBコンボボックスのチェンジ
        void CmbHUBChanged(object sender, EventArgs e)
        {
            // Buttons are first enabled or disabled from the new hub's probe CH entries, then
            // recoloured from that hub's saved selection. Doing it in this order matters because
            // Btn_ColorChange paints disabled buttons grey whatever their stored state. The view
            // is rebuilt only after both steps.
            int HUBNum = cmb_SelectionHUB.SelectedIndex;
            Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);//HUBに刺さっていないプローブをの表示を消す
            Btn_ColorChange(HUBNum);
            if (!CollectInvokeFlg)
            {
                CollectInvokeFlg = true;
                InitialSetting(HUBNum);
                CollectInvokeFlg = false;
            }
        }
        #endregion

        #region グラフコンボボックスのチェンジ
        void CmbGraphChanged(object sender, EventArgs e)
        {
            // The chart is always rebuilt here from the current hub's selection, whatever view
            // menu is checked. The group box is cleared first so the old chart and grids are
            // removed before CRT_Make adds new ones.
            int[] SelectNumList = SelectedButtonList(cmb_SelectionHUB.SelectedIndex);

            GPB_ViewReset();
            CRT_Make(SelectNumList);
        }
        #endregion

        #region チェックボタン押下
        void Btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            int HUBNum = cmb_SelectionHUB.SelectedIndex;
            // The channel index is the button's TabIndex minus one. For example, TabIndex 3
            // toggles channel index 2, shown in the legend as "03CH". Button tab order therefore
            // has to follow channel order.
            int BtnNum = btn.TabIndex - 1;
            // Toggles the stored selection and uses the same colours as Btn_ColorChange:
            // ActiveCaption for selected and ControlLight for unselected.
            if (DataConfig.SaveBtnColor[HUBNum, BtnNum])
            {
                btn.BackColor = System.Drawing.SystemColors.ControlLight;
                DataConfig.SaveBtnColor[HUBNum, BtnNum] = false;
            }
            else
            {
                btn.BackColor = System.Drawing.SystemColors.ActiveCaption;
                DataConfig.SaveBtnColor[HUBNum, BtnNum] = true;
            }
            if (!CollectInvokeFlg)
            {
                CollectInvokeFlg = true;
                InitialSetting(HUBNum);
                CollectInvokeFlg = false;
            }
        }
        #endregion

        #region 全選択ボタン
        void Btn_AllSelect_Click(object sender, EventArgs e)
        {
            int HUBNum = cmb_SelectionHUB.SelectedIndex;
            int[] selectList = new int[DataConfig.MAX_BTNHUB_NUM];
            // Only enabled buttons are marked selected. Disabled channels keep whatever state they
            // had stored for this hub.
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (btn_Chxx[i].Enabled)
                {
                    DataConfig.SaveBtnColor[HUBNum, i] = true;
                    selectList[i] = i + 1;
                }
            }
            GPB_ViewReset();
            Btn_ColorChange(HUBNum);
            if (!CollectInvokeFlg)
            {
                CollectInvokeFlg = true;
                InitialSetting(HUBNum);
                CollectInvokeFlg = false;
            }
        }
        #endregion 選択全解除ボタン

        #region 選択全解除ボタンの処理
        void Btn_NonSelected_Click(object sender, EventArgs e)
        {
            // Enabled state is refreshed from the probe CH entries first, so only channels that
            // are currently enabled are deselected in the loop below. This handler rebuilds the
            // view itself rather than through InitialSetting and does not use CollectInvokeFlg. In
            // graph view it passes null to CRT_Make. The start branch also calls it with null
            // arguments to reset the selection before reconnecting.
            Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);
            GPB_ViewReset();
            int HUBNum = cmb_SelectionHUB.SelectedIndex;

            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (btn_Chxx[i].Enabled)
                    DataConfig.SaveBtnColor[HUBNum, i] = false;//表示されているBtnの保存変数を解除
            }
            Btn_ColorChange(HUBNum);
            if (tsm_NumberView.Checked)
            {
                DGV_Make();
            }
            else if (tsm_GraphView.Checked)
            {
                CRT_Make(null);
            }
            else if (tsm_StatisticsView.Checked)
            {
                STATDGV_Make();
            }
        }
        #endregion 選択全解除ボタン

        #region スタートストップのボタン押下（非同期）
        /// <summary>
        /// スタートストップボタンを押してスタートのとき処理する
        /// </summary>
        async void Btn_StartStop_Click(object sender, EventArgs e)
        {
            // flg_Measure picks the branch: false starts a new measurement, true runs the stop
            // sequence.
            if (!flg_Measure)
            {
                while (upKeepFlg) ;
                #region スタート時の処理
                flg_Measure = true;
                // The button stays disabled while the analog unit check, the port search and the
                // connection wait run, so a second click cannot arrive mid-start. flg_Measure is
                // already true, so a click after re-enabling takes the stop branch.
                btn_StartStop.Enabled = false;
                btn_StartStop.Text = Properties.Resources.MEASURE_STOP;
                byte[] d0 = new byte[0];

                RS485Command RSCommand = new RS485Command();
                //アナログユニットのチェック
                await ConCheckFlgFunc();
                btn_StartStop.Enabled = true;
                #region 測定終了時のカウントリセット済みか
                // A nonzero MaxBuffCount with flg_Save false means data from an earlier run is
                // still buffered. The user is asked before it is discarded. Answering No restores
                // the Start caption and clears flg_Measure, so the next click starts again.
                if (MaxBuffCount() != 0 && !flg_Save)
                {
                    DialogResult result = MessageBox.Show(Properties.Resources.MSG_START_CHECK, Properties.Resources.MSG_START_CHECK_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        btn_StartStop.Text = Properties.Resources.MEASURE_START;
                        flg_Measure = false;
                        return;
                    }
                }
                #endregion
                Tsm_FileNew_Click(null, null);
                this.Text = FormName;
                bool flg_Port = true;
                // Both the serial port and the TCP socket are closed before the search, so
                // Com_Open_Async begins with no connection open.
                RS485.SerialClose();
                tcpSocket.Disconnect();
                Btn_NonSelected_Click(null, null);

                // The button is disabled again for the whole port search and connection wait, and
                // re-enabled once the wait ends.
                this.Cursor = Cursors.WaitCursor;
                btn_StartStop.Enabled = false;

                //シリアルポート検索
                await Task.Run(() =>
                {
                    Probe_TypeClear();//プローブリストをクリア
                    Unit_TypeClear();
                    RecvDataClear();//受信データをクリア
                    // ConnectAsyncFlg is raised before Com_Open_Async is started on the UI thread
                    // through Invoke. The next task polls it every 10 ms until it turns false. The
                    // flag is the only signal this method has that the asynchronous search has
                    // finished.
                    ConnectAsyncFlg = true;
                    this.Invoke((Action)(() =>
                    {
                        Com_Open_Async();
                    }));
                });
                await Task.Run(() =>
                {
                    while (ConnectAsyncFlg) { Thread.Sleep(10); }//非同期の処理が終わるまで待つ

                });
                this.Cursor = System.Windows.Forms.Cursors.Default;
                btn_StartStop.Enabled = true;
                // DataConfig.flg_Connection, as left by the search, decides the outcome. When
                // connected, every enabled channel is selected. When not connected, the attempt is
                // logged and the Start state is restored, and the method returns before the timer
                // or data requests start.
                if (DataConfig.flg_Connection)
                {
                    Btn_AllSelect_Click(null, null);//全選択クリック
                }
                else
                {
                    DataConfig.WriteLineFunc("Disconnected...");
                    btn_StartStop.Text = Properties.Resources.MEASURE_START;
                    flg_Measure = false;
                    return;
                }
                Tsm_FileNew_Click(null, null);
                // Analog settings and the measurement-condition file are written only after a
                // connection has succeeded.
                AnalogSetting();
                //測定条件の書き込み
                FileWrite();
                // Receive counts, error counters, send counters and skip counters are all reset
                // before the timer starts, so the new run counts from zero.
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    RecvCount[i] = 0;
                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                    {
                        for (int k = 0; k < MEASUREMENT_KIND; k++) ErrBuffCount[i, j][k] = 0;
                    }
                }
                SendCount = 0;
                SkipNum = 0;
                SkipAna = 0;
                SendErrorCount = false;
                SendTaskFlg = false;
                LackNumberList = new List<int>();//アナログ受信時の欠損リスト
                LackCountList = new List<int>();//欠損した回数
                // RecvNumberList gets one list per sample slot, up to SampleCntMax. Each list has
                // one entry per hub, sized by HUBmaxNum as it stands after the search, and every
                // entry starts at 1.
                for (int i = 0; i < SampleCntMax; i++)
                {
                    List<int> copy_list = new List<int>();
                    for (int j = 0; j < HUBmaxNum; j++)
                    {
                        copy_list.Add(1);
                    }
                    RecvNumberList[i] = copy_list;
                }//欠損チェック用フラグ1で初期化
                RecvDataClear();//受信データをクリア
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                    {
                        // Every probe status other than PowerOff becomes NoActive for the new run.
                        // Powered-off probes keep their status.
                        if (Probe_Type[i].Connection[j] != (byte)DataConfig.ConnectStatus.PowerOff)
                        {
                            Probe_Type[i].Connection[j] = (byte)DataConfig.ConnectStatus.NoActive;
                        }//電源OFF以外は0
                    }
                }//再計測用に接続しているプローブをアクティブにする
                #endregion
                #region メニュー部分ののEnabled解除
                // These menus stay disabled for the whole run. The stop branch re-enables them
                // only when TaskExitFlg is false.
                tsm_MeasureSetup.Enabled = false;
                tsm_AnalogSetup.Enabled = false;
                tsm_FileSave.Enabled = false;
                tsm_FileNew.Enabled = false;
                tsm_FileOpen.Enabled = false;
                Tsm_commnucationSetup.Enabled = false;
                #endregion
                #region 保存フラグ立てる
                // Clearing flg_Save makes the next start ask before discarding this run's data,
                // unless the data is saved first.
                flg_Save = false;
                #endregion
                #region ログ
                DataConfig.WriteLineFunc("測定開始");
                #endregion
                StartTime = DateTime.Now;//開始時刻
                #region タイマー関連処理
                TimerCount = 0;
                // A new TimerClass is created on each start and configured by MeasureTimerSetUp
                // before Start. DataReqFlg is set last, after every counter and list has been
                // reset.
                MeasureTimer = new TimerClass();
                MeasureTimerSetUp();
                MeasureTimer.Start();
                #endregion タイマー関連処理
                DataReqFlg = true;//送信スレッドを回します


            }
            #region ストップボタンが押されたときの処理
            else
            {
                #region 測定終了の確認
                // When flg_MeasureStop is set, the stop goes ahead without asking. Otherwise
                // Cancel leaves the measurement running.
                if (!flg_MeasureStop)
                {
                    DialogResult result = MessageBox.Show(Properties.Resources.MSG_MEASURE_END_QUESTION, Properties.Resources.MSG_MEASURE_END_QUESTION_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel) return;
                }
                #endregion
                if (flg_Measure)
                {
                    #region FormとMessageBoxを触れないようにする処理
                    // The whole form is disabled with a wait cursor during the stop sequence, so
                    // no further clicks arrive until it is re-enabled below.
                    this.Invoke((Action)(() =>
                    {
                        this.Enabled = false;
                        this.Cursor = Cursors.WaitCursor;
                        btn_StartStop.Text = Properties.Resources.MEASURE_START;
                    }));
                    #endregion

                    #region タイマーストップ
                    // The timer is stopped before flg_Measure is cleared and before the wait for
                    // the remaining samples.
                    MeasureTimer.Stop();
                    #endregion
                    #region 確認メッセージボックスを閉じる
                    // Any message box still open with the end-confirmation title is closed by its
                    // title.
                    CloseMessageBox(Properties.Resources.MSG_MEASURE_END_QUESTION_TITLE);
                    #endregion

                    flg_Measure = false;
                    Stopwatch sw = new Stopwatch();
                    sw.Start();//取得待ちタイムアウトをストップウォッチで判定するため作成

                    // The wait repeats in 10 ms steps until MinRecvCount reaches
                    // dc_SamplingNumber, the stopwatch passes the limit, or TaskExitFlg is set.
                    // For example, with 3 hubs the wait gives up after just over 1500 ms even if
                    // one channel is still short. With HUBmaxNum 0 the limit is 0 ms, so the wait
                    // ends after the first delay.
                    while ((decimal)MinRecvCount() < DataConfig.dc_SamplingNumber)//全channelのデータ待ち
                    {
                        await Task.Delay(10);
                        //タイムアウト（HUB数×500ms）を超えた場合は終了処理へ
                        if (sw.ElapsedMilliseconds > HUBmaxNum * 500 || TaskExitFlg)
                        {
                            break;
                        }
                    }
                    #region 欠損時の処理
                    // Data requests keep going during the wait above and are stopped only
                    // afterwards. A further 500 ms pause follows before missing-data detection
                    // runs.
                    DataReqFlg = false;//送信スレッドを止める
                    //タスク非同期
                    await Task.Delay(500);

                    #region アナログ計測抜け検出
                    try
                    {
                        // LackOfMeasureDataGet runs on a worker thread. Any exception it throws is
                        // caught and ignored, so the rest of the stop sequence still runs.
                        await Task.Run(() => LackOfMeasureDataGet());
                    }
                    catch
                    {

                    }

                    #endregion
                    #endregion

                    #region フォームオブジェクトを触れるようにして、終了時の設定を行う
                    this.Invoke((Action)(() =>
                    {
                        // The form is re-enabled whatever TaskExitFlg is; only the menu restore
                        // below depends on it.
                        this.Enabled = true;
                        this.Cursor = Cursors.Default;
                    }));
                    #region メニュー再有効化
                    if (!TaskExitFlg)
                    {
                        this.Invoke((Action)(() =>
                        {
                            tsm_MeasureSetup.Enabled = true;
                            tsm_AnalogSetup.Enabled = true;
                            tsm_FileSave.Enabled = true;
                            tsm_FileNew.Enabled = true;
                            tsm_FileOpen.Enabled = true;
                            Tsm_commnucationSetup.Enabled = true;
                            // Analysis runs only when ViewerCount is nonzero.
                            if (ViewerCount != 0) Analysis();//解析
                        }));
                    }
                    #endregion

                    #region アナログ出力最終値
                    AnalogOut();
                    #endregion アナログ出力
                    #region ログ
                    DataConfig.WriteLineFunc("測定終了");
                    #endregion
                    EndTime = DateTime.Now;//終了時刻を取得
                    // The view for the current hub is rebuilt on the UI thread so it shows the
                    // final data.
                    this.Invoke((Action)(() => InitialSetting(cmb_SelectionHUB.SelectedIndex)));
                    // The GUILock(0) command is built first and sent through CommandWrite after a
                    // 100 ms pause.
                    byte[] CommData = GUILock(0);
                    System.Threading.Thread.Sleep(100);
                    CommandWrite(CommData);

                    #endregion 
                }
            }
            #endregion ストップボタンが押されたときの処理
        }
        #endregion スタートストップボタンのクリック

        #region 圧力損失チェックボタンクリック
        void Ckb_CheckedChanged(object sender, EventArgs e)
        {
            // While ckb_flg is set, changes are ignored, so code that sets these boxes can do so
            // without rebuilding the chart.
            if (ckb_flg) return;
            // If the user unchecks the last of V, T and H, the sender is checked again, so at
            // least one stays on. Setting Checked raises this event again, and that inner call
            // runs the rest of the method with the box checked before this call continues.
            if (!ckb_V.Checked && !ckb_T.Checked && !ckb_H.Checked)
            {
                CheckBox ckb = (CheckBox)sender;
                ckb.Checked = true;
            }
            int HUBNum = cmb_SelectionHUB.SelectedIndex;
            // The first selected channel, made zero-based. When nothing is selected, entry 0 of
            // the list is 0, which gives -1, and the save below is skipped.
            int SelectedNum = SelectedButtonList(HUBNum)[0] - 1;
            // V, T and H are packed as bits 4, 2 and 1. For example, V and H checked stores 5. The
            // value is saved per hub and first selected channel in CRT_VTHSave.
            int CRT_CoeSave = 0;

            //チェックボックスの状態を保存
            if (ckb_V.Checked)
            {
                CRT_CoeSave += 4;
            }
            if (ckb_T.Checked)
            {
                CRT_CoeSave += 2;
            }
            if (ckb_H.Checked)
            {
                CRT_CoeSave++;
            }

            if (SelectedNum >= 0) CRT_VTHSave[HUBNum, SelectedNum] = CRT_CoeSave;

            GPB_ViewReset();

            int[] SelectNumList = SelectedButtonList(HUBNum);

            CRT_Make(SelectNumList);
        }
        #endregion 圧力損失チェックボタンクリック

        #region グラフ内表記自動変更ボタン
        void Btn_RangeSetup_Click(object sender, EventArgs e)
        {
            FormRangeSetup FormRange = new FormRangeSetup();

            // The chart is rebuilt after the range dialog closes, whatever it returned, so new
            // ranges are applied at once.
            FormRange.ShowDialog();
            GPB_ViewReset();
            int[] SelectNumList = SelectedButtonList(cmb_SelectionHUB.SelectedIndex);

            CRT_Make(SelectNumList);
        }
        #endregion

        #region グラフ描画用
        /// <summary>
        /// グラフの線が入れたPointリストの初期化を行う
        /// </summary>
        private void GraphicClear(int TableNum)
        {
            string Xtext = "";
            //変数初期化
            #region グラフのPointを作成

            for (int i = 0; i < pointList.Length; i++)
            {
                // Every line's point list is replaced with a new empty list, so previously plotted
                // points are dropped before the background is drawn again.
                pointList[i] = new List<PointF>();
            }
            #endregion グラフのPointを作成

            #region 経過時間X軸（60秒が最大）
            float first;
            float end;
            // The x axis shows the last GRAPHXMAXI seconds of Numbering. For example, if
            // GRAPHXMAXI were 60 and Numbering 75, the axis runs from 15 to 75. While Numbering is
            // at or below GRAPHXMAXI the axis starts at 0.
            first = Numbering > DataConfig.GRAPHXMAXI ? Numbering - DataConfig.GRAPHXMAXI : 0;
            end = first + DataConfig.GRAPHXMAXI;
            #endregion

            #region グラフ記入欄の設定
            //2つあるとき
            if (TableNum == 1)
            {
                // TableNum 1 is the combined V/T/H chart. Its left edge is doubled to make room
                // for up to three y scales drawn 60 px apart, and its bottom moves up to five
                // sixths of the frame. For example, a frameRightBottomY of 600 gives 500.
                SubframeLeftUpX = frameLeftUpX * 2;
                SubframeLeftUpY = frameLeftUpY;
                SubframeRightBottomX = frameRightBottomX;
                SubframeRightBottomY = (frameRightBottomY / 6) * 5;
            }
            //1つの時
            else
            {
                SubframeLeftUpX = frameLeftUpX;
                SubframeLeftUpY = frameLeftUpY;
                SubframeRightBottomX = frameRightBottomX;
                SubframeRightBottomY = frameRightBottomY;
            }
            #endregion


            // The drawing goes straight into pictureBox1.Image, so that image must already exist.
            // The Invalidate call at the end makes the box repaint.
            using (Graphics g = Graphics.FromImage(pictureBox1.Image))
            {
                #region 画像クリア
                g.Clear(Color.White);
                #endregion

                #region 背景描画

                #region 線描画
                //x軸線
                g.DrawLine(pen[0], SubframeLeftUpX - 7, SubframeLeftUpY, SubframeRightBottomX, SubframeLeftUpY);
                // The left and the bottom frame lines overshoot by 7 px and 4 px, and so do the
                // grid lines below, forming the tick marks beside the labels.
                g.DrawLine(pen[0], SubframeLeftUpX, SubframeLeftUpY, SubframeLeftUpX, SubframeRightBottomY + 4);
                g.DrawLine(pen[0], SubframeLeftUpX - 7, SubframeRightBottomY, SubframeRightBottomX, SubframeRightBottomY);
                g.DrawLine(pen[0], SubframeRightBottomX, SubframeLeftUpY, SubframeRightBottomX, SubframeRightBottomY + 4);
                //縦線
                for (int i = 1; i <= 4; i++)
                {
                    // The four inner lines split the width into fifths. For example, a plot 500 px
                    // wide gets lines at 100, 200, 300 and 400 px from its left edge.
                    g.DrawLine(pen[0], SubframeLeftUpX + (SubframeRightBottomX - SubframeLeftUpX) / 5 * i, SubframeLeftUpY, SubframeLeftUpX + (SubframeRightBottomX - SubframeLeftUpX) / 5 * i, SubframeRightBottomY + 4);
                }
                //横線
                for (int i = 1; i <= 4; i++)
                {
                    //横線部目盛なしバージョン
                    g.DrawLine(pen[0], SubframeLeftUpX - 7, SubframeLeftUpY + ((SubframeRightBottomY - SubframeLeftUpY) / 5) * i, SubframeRightBottomX, SubframeLeftUpY + ((SubframeRightBottomY - SubframeLeftUpY) / 5) * i);
                }
                #endregion 線描画

                #region 文字表示

                //y軸格盛文字
                if (TableNum != 1)
                {
                    // Six labels run from the top (i = 6) down to the bottom (i = 1), which is
                    // always 0. Each label's row is (6 - i) fifths of the plot height below the
                    // top.
                    for (int i = 6; i > 0; i--)
                    {
                        if (i == 1)
                        {
                            Xtext = 0.ToString();

                        }
                        else
                        {
                            if (cmb_SelectMeasure.SelectedIndex == (int)DataConfig.Measurement.Wind)
                            {
                                // The conditional's type is double, so each label is a
                                // floating-point YRange / 5 × (i - 1). For example, a YRange of 50
                                // gives 10, 20, 30, 40 and 50 above the 0.
                                Xtext = (YRange[(int)DataConfig.Measurement.Wind] % 5 != 0 ? (double)YRange[(int)DataConfig.Measurement.Wind] : YRange[(int)DataConfig.Measurement.Wind]) / 5 * (i - 1) + "";
                            }
                            else if (cmb_SelectMeasure.SelectedIndex == (int)DataConfig.Measurement.Temp)
                            {
                                Xtext = (YRange[(int)DataConfig.Measurement.Temp] % 5 != 0 ? (double)YRange[(int)DataConfig.Measurement.Temp] : YRange[(int)DataConfig.Measurement.Temp]) / 5 * (i - 1) + "";
                            }
                            else
                            {
                                // Humidity uses a fixed scale of 0 to 100 in steps of 20.
                                Xtext = 20 * (i - 1) + "";
                            }
                        }
                        Rectangle waku2 = new Rectangle((int)SubframeLeftUpX - 80, 10 + (int)((SubframeRightBottomY - SubframeLeftUpY) / 5) * (6 - i), 73, 45);
                        g.DrawString(Xtext, fnt10, Brushes.Black, waku2, FarCenter);
                    }
                }
                //横軸格盛文字
                for (int i = 0; i < 6; i++)
                {
                    // Each label is GRAPHXMAXI / 5 × i + first. With GRAPHXMAXI 60 and first 15
                    // the labels are 15, 27, 39, 51, 63 and 75. The F1 format applies only when
                    // GRAPHXMAXI is not a multiple of five.
                    if (DataConfig.GRAPHXMAXI % 5 != 0)
                    {
                        Xtext = (DataConfig.GRAPHXMAXI / 5 * i + first).ToString("F1");
                    }
                    else
                    {
                        Xtext = (DataConfig.GRAPHXMAXI / 5 * i + first).ToString();
                    }
                    Rectangle waku2 = new Rectangle((int)SubframeLeftUpX - 37 + (int)((SubframeRightBottomX - SubframeLeftUpX) / 5) * i, (int)SubframeRightBottomY + 4, 73, 45);
                    g.DrawString(Xtext, fnt10, Brushes.Black, waku2, CenterNear);
                }

                //格盛文字
                if (TableNum == 1)
                {
                    int j = 0;
                    for (int i = 0; i < MEASUREMENT_KIND; i++)
                    {
                        if (i == 0 && ckb_V.Checked)
                        {
                            Xtext = "V";
                        }
                        else if (i == 1 && ckb_T.Checked)
                        {
                            Xtext = "T";
                        }
                        else if (i == 2 && ckb_H.Checked)
                        {
                            Xtext = "H";
                        }
                        else
                            continue;
                        // The kind letter for each scale sits above the plot, halfway up the top
                        // margin.
                        Rectangle waku1 = new Rectangle((int)SubframeLeftUpX - 50 - (60 * j), (int)(SubframeLeftUpY / 2) - 23, 30, 45);
                        g.DrawString(Xtext, fnt10, Brushes.Black, waku1, FarCenter);

                        for (int k = 6; k > 0; k--)
                        {
                            if (k == 1)
                            {
                                Xtext = 0.ToString();
                            }
                            else
                            {
                                if (i == 0)
                                {
                                    Xtext = (YRange[(int)DataConfig.Measurement.Wind] % 5 != 0 ? (double)YRange[(int)DataConfig.Measurement.Wind] : YRange[(int)DataConfig.Measurement.Wind]) / 5 * (k - 1) + "";
                                }
                                else if (i == 1)
                                {
                                    Xtext = (YRange[(int)DataConfig.Measurement.Temp] % 5 != 0 ? (double)YRange[(int)DataConfig.Measurement.Temp] : YRange[(int)DataConfig.Measurement.Temp]) / 5 * (k - 1) + "";
                                }
                                else
                                {
                                    Xtext = 20 * (k - 1) + "";
                                }

                            }
                            Rectangle waku2 = new Rectangle((int)SubframeLeftUpX - 85 - (60 * j), 10 + (int)((SubframeRightBottomY - SubframeLeftUpY) / 5 * (6 - k)), 73, 45);
                            g.DrawString(Xtext, fnt10, Brushes.Black, waku2, FarCenter);
                            //1本目の線以外
                            if (i != 0 && j != 0)
                                g.DrawLine(pen[0], SubframeLeftUpX - 60 * j, SubframeLeftUpY + (int)((SubframeRightBottomY - SubframeLeftUpY) / 5 * (6 - k)), SubframeLeftUpX - 60 * j - 8, SubframeLeftUpY + (int)((SubframeRightBottomY - SubframeLeftUpY) / 5 * (6 - k)));
                        }
                        //1本目の線以外
                        if (i != 0 && j != 0)
                        {
                            // An extra vertical axis is drawn for every scale after the first,
                            // because the first scale uses the frame's own left line.
                            g.DrawLine(pen[0], SubframeLeftUpX - 60 * j, SubframeLeftUpY, SubframeLeftUpX - 60 * j, SubframeRightBottomY);
                        }
                        j++;
                    }
                }
                else
                {
                    // The single chart takes its axis letter from cmb_SelectMeasure: index 0 is V,
                    // 1 is T and any other index is H. The letter is centred vertically on the
                    // left.
                    if (cmb_SelectMeasure.SelectedIndex == 0)
                    {
                        Xtext = "V";
                    }
                    else if (cmb_SelectMeasure.SelectedIndex == 1)
                    {
                        Xtext = "T";
                    }
                    else
                    {
                        Xtext = "H";
                    }
                    Rectangle waku1 = new Rectangle((int)SubframeLeftUpX - 80, (int)(SubframeLeftUpY + (SubframeRightBottomY - SubframeLeftUpY) / 2) - 23, 30, 45);
                    g.DrawString(Xtext, fnt10, Brushes.Black, waku1, FarCenter);
                }
                //横軸説明文の文字
                Xtext = Properties.Resources.GraghXTitle;
                // The x-axis title is centred under the plot, 101 px wide.
                Rectangle waku3 = new Rectangle((int)(SubframeLeftUpX + (SubframeRightBottomX - SubframeLeftUpX) / 2) - 51, (int)SubframeRightBottomY + 30, 101, 45);
                g.DrawString(Xtext, fnt10, Brushes.Black, waku3, CenterNear);

                //グラフ終了部の文字
                int num = 0;
                // Legend entries stack down the right edge 25 px apart. Wratioh scales their
                // horizontal offset, and SizeCheck picks fnt10 when 0, fnt15 otherwise.
                if (TableNum == 1)
                {
                    for (int i = 0; i < MEASUREMENT_KIND; i++)
                    {
                        if (i == 0 && ckb_V.Checked)   //青
                        {
                            Xtext = "V";
                            // A wind speed unit equal to MeasureUnitW.FPM labels the V line in
                            // FPM; any other value labels it m/s.
                            if (DataConfig.dc_WindSpeedUnit == (byte)DataConfig.MeasureUnitW.FPM)//単位0がmps 1がFPM
                            {
                                Xtext += "(FPM)";
                            }
                            else
                            {
                                Xtext += "(m/s)";
                            }
                        }
                        else if (i == 1 && ckb_T.Checked )         //赤
                        {
                            Xtext = "T";
                            if (DataConfig.dc_TempratureUnit == 1)//単位0が℃ 1が℉
                            {
                                Xtext += "(゜F)";
                            }
                            else
                            {
                                Xtext += "(゜C)";
                            }
                        }
                        else if (i == 2 && ckb_H.Checked)//薄茶色
                        {
                            Xtext = "H(%RH)";
                        }
                        else
                            continue;
                        // Kind i uses pen[i + 1], matching the pen used for that line; pen[0] is
                        // kept for the frame and grid.
                        g.DrawLine(pen[i + 1], pictureBox1.Size.Width - 22 - (100 * Wratioh), 21 + (25 * num), pictureBox1.Size.Width - (100 * Wratioh), 21 + (25 * num));
                        Rectangle waku4 = new Rectangle((int)(pictureBox1.Size.Width - (90 * Wratioh)), 12 + (25 * num), 100, 20);
                        g.DrawString(Xtext, SizeCheck == 0 ? fnt10 : fnt15, Brushes.Black, waku4, NearCenter);
                        num++;
                    }
                }
                else
                {
                    // One legend entry is drawn for each selected channel, up to pen.Length - 1
                    // channels, using pen[i + 1]. In temperature view a channel whose probe Type
                    // string has no "T" is skipped, and in humidity view one without "H" is
                    // skipped, so the legend lists only channels that can plot that quantity.
                    for (int i = 0; i < pen.Length - 1; i++)
                    {
                        if (DataConfig.SaveBtnColor[cmb_SelectionHUB.SelectedIndex, i] == true)
                        {
                            if (Probe_Type[cmb_SelectionHUB.SelectedIndex].Type[i].IndexOf("T") < 0 && cmb_SelectMeasure.SelectedIndex == 1) continue;
                            else if (Probe_Type[cmb_SelectionHUB.SelectedIndex].Type[i].IndexOf("H") < 0 && cmb_SelectMeasure.SelectedIndex == 2) continue;
                            g.DrawLine(pen[i + 1], pictureBox1.Size.Width - 22 - (100 * Wratioh), 21 + (25 * num), pictureBox1.Size.Width - (100 * Wratioh), 21 + (25 * num));
                            Xtext = (i + 1).ToString("00") + "CH";
                            Rectangle waku4 = new Rectangle((int)(pictureBox1.Size.Width - (90 * Wratioh)), 12 + (25 * num), 100, 20);
                            g.DrawString(Xtext, SizeCheck == 0 ? fnt10 : fnt15, Brushes.Black, waku4, NearCenter);
                            num++;
                        }
                    }
                }

                #endregion 文字表示
                #endregion 背景描画

            }
            pictureBox1.Invalidate();
        }
        #endregion グラフ

        #region 追加メソッド
        /// <summary>
        /// 同じHUBに刺す時はこれを使う
        /// </summary>
        private void ComunicationFunc()
        {
            // The view and hub count are cleared, the menus and Start are disabled, both
            // connections are closed and flg_Connection is cleared before the search starts. None
            // of these are restored here; this method only starts the asynchronous search.
            GPB_ViewReset();
            toolStripTextBox1.Text = "";
            HUBmaxNum = 0;
            tsm_File.Enabled = false;
            tsm_ViewSelect.Enabled = false;
            tsm_Connection.Enabled = false;
            tsm_Setup.Enabled = false;
            btn_StartStop.Enabled = false;
            RS485.SerialClose();
            tcpSocket.Disconnect();
            DataConfig.flg_Connection = false;
            this.Cursor = Cursors.WaitCursor;
            //シリアルポート検索
            Com_Open_Async();
        }

        /// <summary>
        /// HUBの選択されているCHを返す
        /// </summary>
        /// <param name="HUBNum">HUBの番号を指定（HUB未接続の時は-1を引数に）</param>
        /// <returns>選択されているCHを返す</returns>
        private int[] SelectedButtonList(int HUBNum)
        {
            // The result always has MAX_BTNHUB_NUM entries. It holds the 1-based numbers of the
            // selected channels packed at the front, followed by zeros. For example, channels at
            // index 0 and 3 give [1, 4, 0, …]. A negative hub returns all zeros, so callers read
            // entry 0 minus one as the first selected channel, with -1 meaning none.
            int[] SelectNumList = new int[DataConfig.MAX_BTNHUB_NUM];
            if (HUBNum < 0)
            {
                return SelectNumList;
            }
            int SelectCount = 0;
            //HUBで選択されているCHを探す
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (DataConfig.SaveBtnColor[HUBNum, i])
                {
                    SelectNumList[SelectCount] = i + 1;
                    SelectCount++;
                }
            }
            return SelectNumList;
        }

        /// <summary>
        /// 選択のバトンの数を返す
        /// </summary>
        /// <param name="SelectButton">SelectedButtonListで取得した1Dintコレクション（存在しない時は要素を0）で入れてね</param>
        /// <returns>選択されているのを返す</returns>
        private int SelectedButtonNum(int[] SelectButton)
        {
            // Counts the nonzero entries, which for a list from SelectedButtonList is the number
            // of selected channels.
            int SelectedNum = 0;
            //BtnModesに応じて選択されているのを数える
            for (int i = 0; i < SelectButton.Length; i++)
            {
                if (SelectButton[i] != 0)
                {
                    SelectedNum++;
                }
            }
            return SelectedNum;
        }


        /// <summary>
        /// HUBから選択可能なプローブをチェックする
        /// </summary>
        /// <param name="HUBNum">選択中のHUB</param>
        private void Btn_EnabledChange(int HUBNum)
        {
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                // Enables a button when the probe's ID entry for that channel is not 0x63, whereas
                // Btn_EnabledTrue checks the CH entry instead.
                if (Probe_Type[HUBNum].ID[i] != 0x63)
                {
                    btn_Chxx[i].Enabled = true;
                }
                else
                {
                    btn_Chxx[i].Enabled = false;
                }
            }
        }

        /// <summary>
        ///コンボボックスを切り替えた時にプローブが編集されていなければ初期状態に戻す
        /// </summary>
        /// <param name="HUBNum">選択中のHUB</param>
        private void Btn_EnabledTrue(int HUBNum)
        {
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                // A channel whose probe CH entry equals 0x63 gets its button disabled; every other
                // channel's button is enabled.
                if (Probe_Type[HUBNum].CH[i] != 0x63)
                {
                    btn_Chxx[i].Enabled = true;
                }
                else
                {
                    btn_Chxx[i].Enabled = false;
                }
            }
        }
        /// <summary>
        /// ボタンの背景色を選択中か否かで切り替える
        /// </summary>
        /// <param name="HUBNum">選択中のHUB番号</param>
        private void Btn_ColorChange(int HUBNum)
        {
            // With no hub selected (index -1) the colours are left as they are. Disabled buttons
            // are always painted ControlLight, whatever their stored selection.
            if (HUBNum < 0)
            {
                return;
            }
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                if (!btn_Chxx[i].Enabled)
                {
                    btn_Chxx[i].BackColor = System.Drawing.SystemColors.ControlLight;
                }
                else btn_Chxx[i].BackColor = DataConfig.SaveBtnColor[HUBNum, i] ? System.Drawing.SystemColors.ActiveCaption : System.Drawing.SystemColors.ControlLight;

            }
        }

        /// <summary>
        /// selectBtnの選択されているボタンの状態を統計値の時は切り替える
        /// </summary>
        /// <param name="HUBNum"></param>
        private void SelectedButtonModifi(int HUBNum)
        {
            //統計表示の場合は13chにならないように調整
            if (tsm_StatisticsView.Checked)
            {
                // In statistics view more than 12 selected channels are trimmed, deselecting from
                // the highest channel downward until 12 remain. For example, 15 selected loses the
                // three highest.
                int SelectedNum = SelectedButtonNum(SelectedButtonList(HUBNum));
                while (SelectedNum > 12)
                {
                    for (int i = DataConfig.MAX_BTNHUB_NUM - 1; i >= 0; i--)
                    {
                        if (DataConfig.SaveBtnColor[HUBNum, i])
                        {
                            DataConfig.SaveBtnColor[HUBNum, i] = false;
                            SelectedNum--;
                        }
                        if (SelectedNum == 12)
                        {
                            break;
                        }
                    }
                }
                if (SelectedNum == 12)
                {
                    // Button enabled state is refreshed from the probe ID entries only when
                    // exactly 12 channels remain selected.
                    Btn_EnabledChange(HUBNum);
                }
            }
        }

        /// <summary>
        /// 対象のHUBの表示を選択中の表示形式で作り直す
        /// </summary>
        /// <param name="HUBNum"></param>
        private void InitialSetting(int HUBNum)
        {
            GPB_ViewReset();
            int[] SelectNumList = SelectedButtonList(HUBNum);
            // Builds whichever of the three views is checked. If none is checked, the group box is
            // left empty after the reset.
            if (tsm_NumberView.Checked)
            {
                DGV_Make();
            }
            else if (tsm_GraphView.Checked)
            {
                CRT_Make(SelectNumList);
            }
            else if (tsm_StatisticsView.Checked)
            {
                STATDGV_Make();
            }
        }
        #region 追加メソッド（切り替え前にリセットする）
        /// <summary>
        /// グループボックスにあるオブジェクトを消す
        /// </summary>
        private void GPB_ViewReset()
        {
            // Clearing the collection removes the controls without disposing them, so the grids
            // are disposed explicitly. The range button is added back only in graph view.
            gpb_MeasuredValueView.Controls.Clear();
            for (int i = 0; i < dataGridView.Length; i++)
            {
                if (dataGridView[i] != null)
                {
                    dataGridView[i].Dispose();
                }
            }
            if (tsm_GraphView.Checked)
            {
                gpb_MeasuredValueView.Controls.Add(btn_RangeSetup);
            }
        }
        #endregion 追加メソッド（切り替え前にリセットする）
        #endregion 追加メソッド
    }
}
