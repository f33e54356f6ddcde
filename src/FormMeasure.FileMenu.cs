/*
 * Handles the File and View menus of the measurement form. It covers reset (New), loading a saved
 * CSV (Open), writing CSV (Save), closing, and opening the view, connection and setup dialogs.
 * Open reads the file line by line: a section label in column 0 sets a state value `flg`, and the
 * following rows go to the `Open_*` parsers, each of which returns true on failure. Measurement
 * rows fill `RecvData` at `RecvCount` and advance `Numbering`. After reading, `Numbering` sizes
 * the per-HUB, per-channel V/T/H arrays and statistics, with sentinel codes 65531 and above left
 * out. `ControlInitFunc` caches each control's starting layout (row 0) and that layout scaled by
 * the given factors (row 1).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Text;
using System.Timers;
using System.Threading;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MultiChannelAnemomaster
{
    public partial class FormMeasure : Form
    {
        /// <summary>
        /// Records each control's designer geometry once in row 0 of `ControlLocation`,
        /// `ControlSize` and `GroupBoxForm`. Row 1 holds the same values multiplied by `W`
        /// (horizontal) and `H` (vertical), truncated by the int cast; for example, a location
        /// (100, 40) with W 1.5 and H 1.25 becomes (150, 50). A zero X, Height or width means "not
        /// yet recorded", so each row is filled only on the first call that finds it empty. Later
        /// calls with other factors leave both rows unchanged.
        /// </summary>
        private void ControlInitFunc(int flg, float W, float H)
        {
            // The check is made on slot 0 only, so the whole row of locations is captured or
            // skipped together. Slots 0 to 10 are the fixed controls and slots 11 onward are the
            // channel buttons.
            if (ControlLocation[0][0].X == 0)
            {
                ControlLocation[0][0] = gpb_Operation.Location;
                ControlLocation[0][1] = cmb_SelectionHUB.Location;
                ControlLocation[0][2] = btn_NonSelected.Location;
                ControlLocation[0][3] = btn_AllSelect.Location;
                ControlLocation[0][4] = btn_StartStop.Location;
                ControlLocation[0][5] = gpb_MeasuredValueView.Location;
                ControlLocation[0][6] = ckb_V.Location;
                ControlLocation[0][7] = ckb_T.Location;
                ControlLocation[0][8] = ckb_H.Location;
                ControlLocation[0][9] = btn_RangeSetup.Location;
                ControlLocation[0][10] = cmb_SelectMeasure.Location;
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    ControlLocation[0][11 + i] = btn_Chxx[i].Location;
                }
            }

            // Scaled locations are derived from row 0, so row 0 must be filled first, which the
            // block above ensures.
            if (ControlLocation[1][0].X == 0)
            {
                ControlLocation[1][0] = new Point((int)(ControlLocation[0][0].X * W), (int)(ControlLocation[0][0].Y * H));
                ControlLocation[1][1] = new Point((int)(ControlLocation[0][1].X * W), (int)(ControlLocation[0][1].Y * H));
                ControlLocation[1][2] = new Point((int)(ControlLocation[0][2].X * W), (int)(ControlLocation[0][2].Y * H));
                ControlLocation[1][3] = new Point((int)(ControlLocation[0][3].X * W), (int)(ControlLocation[0][3].Y * H));
                ControlLocation[1][4] = new Point((int)(ControlLocation[0][4].X * W), (int)(ControlLocation[0][4].Y * H));
                ControlLocation[1][5] = new Point((int)(ControlLocation[0][5].X * W), (int)(ControlLocation[0][5].Y * H));
                ControlLocation[1][6] = new Point((int)(ControlLocation[0][6].X * W), (int)(ControlLocation[0][6].Y * H));
                ControlLocation[1][7] = new Point((int)(ControlLocation[0][7].X * W), (int)(ControlLocation[0][7].Y * H));
                ControlLocation[1][8] = new Point((int)(ControlLocation[0][8].X * W), (int)(ControlLocation[0][8].Y * H));
                ControlLocation[1][9] = new Point((int)(ControlLocation[0][9].X * W), (int)(ControlLocation[0][9].Y * H));
                ControlLocation[1][10] = new Point((int)(ControlLocation[0][10].X * W), (int)(ControlLocation[0][10].Y * H));
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    ControlLocation[1][11 + i] = new Point((int)(ControlLocation[0][11 + i].X * W), (int)(ControlLocation[0][11 + i].Y * H));
                }
            }

            // The size table has no entries for the two group boxes: slots 0 to 8 are the other
            // fixed controls and channel buttons start at slot 9. The group box dimensions are
            // kept separately in `GroupBoxForm`.
            if (ControlSize[0][0].Height == 0)
            {
                ControlSize[0][0] = cmb_SelectionHUB.Size;
                ControlSize[0][1] = btn_NonSelected.Size;
                ControlSize[0][2] = btn_AllSelect.Size;
                ControlSize[0][3] = btn_StartStop.Size;
                ControlSize[0][4] = ckb_V.Size;
                ControlSize[0][5] = ckb_T.Size;
                ControlSize[0][6] = ckb_H.Size;
                ControlSize[0][7] = btn_RangeSetup.Size;
                ControlSize[0][8] = cmb_SelectMeasure.Size;
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    ControlSize[0][9 + i] = btn_Chxx[i].Size;
                }
            }
            
            if (ControlSize[1][0].Height == 0)
            {
                ControlSize[1][0] = new Size((int)(ControlSize[0][0].Width * W), (int)(ControlSize[0][0].Height * H));
                ControlSize[1][1] = new Size((int)(ControlSize[0][1].Width * W), (int)(ControlSize[0][1].Height * H));
                ControlSize[1][2] = new Size((int)(ControlSize[0][2].Width * W), (int)(ControlSize[0][2].Height * H));
                ControlSize[1][3] = new Size((int)(ControlSize[0][3].Width * W), (int)(ControlSize[0][3].Height * H));
                ControlSize[1][4] = new Size((int)(ControlSize[0][4].Width * W), (int)(ControlSize[0][4].Height * H));
                ControlSize[1][5] = new Size((int)(ControlSize[0][5].Width * W), (int)(ControlSize[0][5].Height * H));
                ControlSize[1][6] = new Size((int)(ControlSize[0][6].Width * W), (int)(ControlSize[0][6].Height * H));
                ControlSize[1][7] = new Size((int)(ControlSize[0][7].Width * W), (int)(ControlSize[0][7].Height * H));
                ControlSize[1][8] = new Size((int)(ControlSize[0][8].Width * W), (int)(ControlSize[0][8].Height * H));
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    ControlSize[1][9 + i] = new Size((int)(ControlSize[0][9 + i].Width * W), (int)(ControlSize[0][9 + i].Height * H));
                }
            }

            // `GroupBoxForm` holds [operation width, operation height, view width, view height].
            // Row 1 scales widths by `W` and heights by `H`.
            if (GroupBoxForm[0][0] == 0)
            {
                GroupBoxForm[0][0] = gpb_Operation.Width;
                GroupBoxForm[0][1] = gpb_Operation.Height;
                GroupBoxForm[0][2] = gpb_MeasuredValueView.Width;
                GroupBoxForm[0][3] = gpb_MeasuredValueView.Height;
            }

            if (GroupBoxForm[1][0] == 0)
            {
                GroupBoxForm[1][0] = (int)(GroupBoxForm[0][0] * W);
                GroupBoxForm[1][1] = (int)(GroupBoxForm[0][1] * H);
                GroupBoxForm[1][2] = (int)(GroupBoxForm[0][2] * W);
                GroupBoxForm[1][3] = (int)(GroupBoxForm[0][3] * H);
            }

            // The scaled font size uses the field `Wratioh`, not the `W` or `H` parameters, so it
            // depends on that field being set before the first call.
            if (RangeSetupFont[0] == 0)
                RangeSetupFont[0] = btn_RangeSetup.Font.Size;
            if (RangeSetupFont[1] == 0)
                RangeSetupFont[1] = RangeSetupFont[0] * Wratioh;
        }

        /// <summary>
        /// Clears the receive counters, per-channel error counts and send state, and rebuilds
        /// `RecvNumberList` with one entry per sample, each a list of `HUBmaxNum` ones. Connection
        /// states are reset and the form is redrawn for the selected HUB. The title returns to the
        /// bare form name and Save is disabled until data is loaded again.
        /// </summary>
        private void Tsm_FileNew_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                RecvCount[i] = 0;
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    for (int k = 0; k < MEASUREMENT_KIND; k++)
                        ErrBuffCount[i, j][k] = 0;
                }
            }
            SendCount = 0;
            SendErrorCount = false;
            SendTaskFlg = false;
            LackNumberList = new List<int>();
            LackCountList = new List<int>();
            for (int l = 0; l < SampleCntMax; l++)
            {
                List<int> restlist = new List<int>();
                for (int i = 0; i < HUBmaxNum; i++)
                {
                    restlist.Add(1);
                }
                RecvNumberList[l] = restlist;
            }

            RecvDataClear();

            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                {
                    // State 2 is what `Open_ProbeConStat` sets for anything other than "OK" or
                    // "NG", and channels in that state are skipped when data is loaded. It
                    // therefore survives the reset; an "NG" channel (1) goes back to 0.
                    if (Probe_Type[i].Connection[j] != 2)
                        Probe_Type[i].Connection[j] = 0;
                }
            }

            Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);
            ViewChecked();
            Btn_ColorChange(cmb_SelectionHUB.SelectedIndex);
            InitialSetting(cmb_SelectionHUB.SelectedIndex);

            Text = FormName;
            tsm_FileSave.Enabled = false;
            flg_Save = true;
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Asks for a CSV file, clears the current probe, unit and receive state, and parses the
        /// file section by section. If every row is accepted and at least one measurement row was
        /// read, it rebuilds the per-channel value arrays and statistics and refreshes the form.
        /// All form controls are disabled while loading and re-enabled afterwards, whether or not
        /// parsing succeeded.
        /// </summary>
        private void Tsm_FileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog()
            {
                FileName = "*.csv",
                Filter = Resources.FILE_FILTER,
                FilterIndex = 1,
                Title = Resources.FILE_OPEN,
                RestoreDirectory = true
            };

            // An empty stored directory falls back to the user's documents folder.
            if (DataConfig.File_Directory == "")
            {
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                ofd.InitialDirectory = DataConfig.File_Directory;
            }

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                flg_Save = true;
                // The chosen directory is remembered before the file is opened, so it is kept even
                // if opening fails below.
                DataConfig.File_Directory = Path.GetDirectoryName(ofd.FileName);
                System.IO.Stream stream;
                try
                {
                    // Only an `IOException` is reported here; it leaves `stream` null and the load
                    // is skipped.
                    stream = ofd.OpenFile();
                }
                catch (IOException ex)
                {
                    DialogResult result = MessageBox.Show(this,
                        ex.Message,
                        Resources.MSG_ERROR_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    stream = null;
                }
                if (stream != null)
                {
                    System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("utf-8"));

                    Btn_NonSelected_Click(null, null);
                    foreach (Control item in this.Controls)
                    {
                        item.Enabled = false;
                    }
                    Cursor = Cursors.WaitCursor;
                    // -1 means no section label has been seen yet. Rows in that state reach
                    // neither parser switch, because no case in the second switch matches and -1
                    // is not above 14.
                    int flg = -1;
                    DataConfig.flg_Connection = false;
                    Probe_TypeClear();
                    Unit_TypeClear();
                    RecvDataClear();
                    for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                    {
                        RecvCount[i] = 0;
                        for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                        {
                            for (int k = 0; k < MEASUREMENT_KIND; k++)
                                ErrBuffCount[i, j][k] = 0;
                        }
                    }
                    SendCount = 0;
                    // `openerrnom` counts the header rows handled by the setup and probe parsers.
                    // A complete file supplies six: one setup row plus the S/N, model, object,
                    // calibration and connection rows.
                    bool openerr = false;
                    int openerrnom = 0;
                    while (sr.EndOfStream == false)
                    {
                        string line = sr.ReadLine();
                        string[] data = line.Split(',');
                        // Labels ending in `continue` mark a section whose label row holds no
                        // data. The Probe rows use `break` because their label row itself carries
                        // the 36-per-HUB columns and is passed straight to its parser.
                        switch (data[0])
                        {
                            case "Start":
                                flg = 1;
                                continue;
                            case "HUB Unit":
                                flg = 4;
                                continue;
                            case "Probe S/N":
                                flg = 5;
                                break;
                            case "Probe No.":
                                flg = 6;
                                break;
                            case "Measurement Object":
                                flg = 7;
                                break;
                            case "Lastest Calibration Date":
                                flg = 8;
                                break;
                            case "Connection Status":
                                flg = 9;
                                break;
                            case "Max":
                                flg = 10;
                                continue;
                            case "Min":
                                flg = 11;
                                continue;
                            case "Ave":
                                flg = 12;
                                continue;
                            case "Dev":
                                flg = 13;
                                continue;
                            case "Date&Time":
                                flg = 14;
                            continue;
                            default:
                                {
                                    // The first unlabelled row after "Start" becomes the setup row
                                    // (flg 2), and later unlabelled rows while flg is still 2 are
                                    // skipped. The first row after "Date&Time" moves flg from 14
                                    // to 15. From then on every row stays above 14 and is read as
                                    // measurement data.
                                    if (flg == 1)
                                    {
                                        flg = 2;
                                    }
                                    else if (flg == 2)
                                    {
                                        continue;
                                    }
                                    if (flg == 14)
                                        flg++;
                                }
                                break;
                        }
                        var result = false;
                        // Rows under Max, Min, Ave and Dev (flg 10 to 13) match no case and are
                        // not above 14, so the file's stored statistics are ignored; they are
                        // recomputed from the data below.
                        switch (flg)
                        {
                            case 2:
                                result = Open_MeasurementSetup(data);
                                openerrnom++;
                                break;
                            case 5:
                                result = Open_ProbeSN(data);
                                openerrnom++;
                                break;
                            case 6:
                                result = Open_ProbeModelNum(data);
                                openerrnom++;
                                break;
                            case 7:
                                result = Open_ProbeObject(data);
                                openerrnom++;
                                break;
                            case 8:
                                result = Open_ProbeCali(data);
                                openerrnom++;
                                break;
                            case 9:
                                result = Open_ProbeConStat(data);
                                openerrnom++;
                                break;
                            default:
                                // Measurement rows arriving before all six header rows have been
                                // parsed are treated as a failed file.
                                if (flg > 14)
                                {
                                    if (openerrnom < 6)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        result = Open_MeasurementData(data);
                                    }
                                }
                                break;
                        }
                        // The first failing row shows one warning and stops reading. The state
                        // cleared above stays cleared, and the value arrays are not rebuilt.
                        if (result == true)
                        {
                            MessageBox.Show(Resources.MSG_OPEN_ERROR,
                                  Resources.MSG_WARNING_TITLE,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Warning);

                            openerr = true;
                            break;
                        }
                    }

                    if (openerr == false)
                    {
                        // A file that parsed cleanly but contained no measurement rows is also
                        // reported as unreadable.
                        if (Numbering == 0)
                        {
                            MessageBox.Show(Resources.MSG_OPEN_ERROR,
                                  Resources.MSG_WARNING_TITLE,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Warning);
                        }
                        else
                        {
                            // Every HUB and channel slot gets fresh arrays sized to the number of
                            // rows read. Statistics arrays hold one entry per quantity: V, T and
                            // H.
                            for (int hubref = 0; hubref < DataConfig.MAX_BTNHUB_NUM; hubref++)
                            {
                                for (int chansw = 0; chansw < DataConfig.MAX_BTNHUB_NUM; chansw++)
                                {
                                    VList[hubref, chansw] = new double[Numbering];
                                    TList[hubref, chansw] = new double[Numbering];
                                    HList[hubref, chansw] = new double[Numbering];
                                    CalcuVList[hubref, chansw] = new List<double>();
                                    CalcuTList[hubref, chansw] = new List<double>();
                                    CalcuHList[hubref, chansw] = new List<double>();
                                    Max[hubref, chansw] = new double[MEASUREMENT_KIND];
                                    // `Min` starts at 65535 rather than 0. That value remains when
                                    // a channel has no valid samples for a quantity, because the
                                    // statistics below then throw and are skipped.
                                    Min[hubref, chansw] = new double[]
                                    {65535.0, 65535.0, 65535.0};
                                    Ave[hubref, chansw] = new double[MEASUREMENT_KIND];
                                    Dev[hubref, chansw] = new double[MEASUREMENT_KIND];
                                    Sig[hubref, chansw] = new double[MEASUREMENT_KIND];
                                }
                            }

                            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                            {
                                // Open_ProbeObject sets a HUB's ID to its index plus one when any
                                // of its channels names an object. A HUB whose ID equals
                                // `DataConfig.Normal_Msg_99` gets no arrays filled from
                                // `RecvData`.
                                if (HUnit_Type[i].ID != DataConfig.Normal_Msg_99)
                                {
                                    for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                                    {
                                        if (Probe_Type[i].Connection[j] != 2)
                                        {
                                            for (int k = 0; k < MEASUREMENT_KIND; k++)
                                            {
                                                // Pass k reads quantity k (V, T, H) and then
                                                // computes its statistics.
                                                if (k == 0)
                                                for (int l = 0; l < Numbering; l++)
                                                {
                                                    VList[i, j][l] = RecvData[l][i, j][0];
                                                    // Values below 65531 are real readings. The codes
                                                    // 65531 to 65535 are written by
                                                    // `Open_MeasurementData` for error strings; such
                                                    // samples stay in `VList` for display but are kept
                                                    // out of the statistics list. They are counted in
                                                    // `ErrBuffCount` and move an "OK" channel (0) to
                                                    // "NG" (1).
                                                    if (RecvData[l][i, j][0] < 65531)
                                                    {
                                                        CalcuVList[i, j].Add(RecvData[l][i, j][0]);
                                                    }
                                                    else
                                                    {
                                                        ErrBuffCount[i, j][0]++;
                                                        if (Probe_Type[i].Connection[j] == 0)
                                                            Probe_Type[i].Connection[j] = 1;
                                                    }
                                                }
                                                // Same filtering for temperature, stored at index 1
                                                // of each `RecvData` sample.
                                                if (k == 1)
                                                for (int l = 0; l < Numbering; l++)
                                                {
                                                    TList[i, j][l] = RecvData[l][i, j][1];
                                                    if (RecvData[l][i, j][1] < 65531)
                                                    {
                                                        CalcuTList[i, j].Add(RecvData[l][i, j][1]);
                                                    }
                                                    else
                                                    {
                                                        ErrBuffCount[i, j][1]++;
                                                        if (Probe_Type[i].Connection[j] == 0)
                                                            Probe_Type[i].Connection[j] = 1;
                                                    }
                                                }
                                                // Same filtering for humidity, stored at index 2 of
                                                // each `RecvData` sample.
                                                if (k == 2)
                                                for (int l = 0; l < Numbering; l++)
                                                {
                                                    HList[i, j][l] = RecvData[l][i, j][2];
                                                    if (RecvData[l][i, j][2] < 65531)
                                                    {
                                                        CalcuHList[i, j].Add(RecvData[l][i, j][2]);
                                                    }
                                                    else
                                                    {
                                                        ErrBuffCount[i, j][2]++;
                                                        if (Probe_Type[i].Connection[j] == 0)
                                                            Probe_Type[i].Connection[j] = 1;
                                                    }
                                                }

                                                // The deviation is the population form, mean of
                                                // squares minus square of mean. For values 2 and 4:
                                                // squares sum to 20, 20/2 = 10, mean 3, 10 − 9 = 1,
                                                // deviation 1. `Math.Max(0, …)` stops rounding error
                                                // from giving a tiny negative variance and a NaN
                                                // root. An empty list makes `Max()` throw
                                                // `InvalidOperationException`; the catch then leaves
                                                // that quantity's `Max`, `Ave` and `Dev` at 0 and
                                                // `Min` at 65535.
                                                try
                                                {
                                                    double sum;
                                                    double variance;
                                                    // k is 1 for temperature and 2 for humidity; the
                                                    // default branch handles k 0, wind speed.
                                                    switch (k)
                                                    {
                                                        case 1:
                                                            Max[i, j][k] = CalcuTList[i, j].Max();
                                                            Min[i, j][k] = CalcuTList[i, j].Min();
                                                            Ave[i, j][k] = CalcuTList[i, j].Average();
                                                            sum = CalcuTList[i, j].Select(a => a * a).Sum();
                                                            variance = sum / CalcuTList[i, j].Count - Ave[i, j][k] * Ave[i, j][k];
                                                            Dev[i, j][k] = Math.Sqrt(Math.Max(0, variance));
                                                            break;
                                                        case 2:
                                                            Max[i, j][k] = CalcuHList[i, j].Max();
                                                            Min[i, j][k] = CalcuHList[i, j].Min();
                                                            Ave[i, j][k] = CalcuHList[i, j].Average();
                                                            sum = CalcuHList[i, j].Select(a => a * a).Sum();
                                                            variance = sum / CalcuHList[i, j].Count - Ave[i, j][k] * Ave[i, j][k];
                                                            Dev[i, j][k] = Math.Sqrt(Math.Max(0, variance));
                                                            break;
                                                        default:
                                                            Max[i, j][k] = CalcuVList[i, j].Max();
                                                            Min[i, j][k] = CalcuVList[i, j].Min();
                                                            Ave[i, j][k] = CalcuVList[i, j].Average();
                                                            sum = CalcuVList[i, j].Select(a => a * a).Sum();
                                                            variance = sum / CalcuVList[i, j].Count - Ave[i, j][k] * Ave[i, j][k];
                                                            Dev[i, j][k] = Math.Sqrt(Math.Max(0, variance));
                                                            break;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The view is redrawn in whichever mode the View menu currently has
                            // checked, using the same mode numbers as `TsmViewClick`.
                            Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);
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
                            Btn_ColorChange(cmb_SelectionHUB.SelectedIndex);
                            InitialSetting(cmb_SelectionHUB.SelectedIndex);
                            Text = FormName;
                            // The title shows the loaded file name, for example "<form name> <<
                            // run.csv >>".
                            Text = Text + " << " + Path.GetFileName(ofd.FileName) + " >>";
                            btn_RangeSetup.Enabled = true;
                            HUBSelection();
                            cmb_SelectionHUB.Enabled = true;
                            btn_NonSelected.Enabled = true;
                            btn_AllSelect.Enabled = true;
                            tsm_FileSave.Enabled = true;
                        }
                    }
                    // Pending window messages are processed before the controls are re-enabled.
                    Application.DoEvents();
                    foreach (Control item in this.Controls)
                    {
                        item.Enabled = true;
                    }
                    Cursor = Cursors.Default;

                    sr.Close();
                    stream.Close();

                    // After loading, every channel is selected, whether or not the file was
                    // accepted.
                    Btn_AllSelect_Click(null, null);
                }
            }
        }
        /// <summary>
        /// Parses the single setup row after "Start" and returns true if anything is wrong; the row
        /// must have exactly 7 fields. A bad field marks failure but does not stop the other fields
        /// from being applied. Dates and numbers are parsed with the current culture. The sampling
        /// time is interval × number, for example 0.5 × 120 = 60. If a field was rejected, the time
        /// is computed from the previously stored value.
        /// </summary>
        private bool Open_MeasurementSetup(string[] data)
        {
            var result = false;
            if (data.Length != 7)
            {
                return true;
            }
            try
            {
                DateTime tmpDate = new DateTime();
                if (DateTime.TryParse(data[0], out tmpDate))
                {
                    StartTime = tmpDate;
                }
                else
                {
                    result = true;
                }
                if (DateTime.TryParse(data[1], out tmpDate))
                {
                    EndTime = tmpDate;
                }
                else
                {
                    result = true;
                }
                // Any wind unit text other than "FPM" selects unit 0, and any temperature text
                // other than "℃" selects unit 1.
                if (data[2] == "FPM")
                {
                    DataConfig.dc_WindSpeedUnit = 1;
                }
                else
                {
                    DataConfig.dc_WindSpeedUnit = 0;
                }
                if (data[3] == "℃")
                {
                    DataConfig.dc_TempratureUnit = 0;
                }
                else
                {
                    DataConfig.dc_TempratureUnit = 1;
                }

                if (decimal.TryParse(data[4], out decimal tmpInterval))
                {
                    // The interval is accepted from 0.1 to 6553 inclusive. The sample count is
                    // accepted from 1 to `SampleCntMax`.
                    if (tmpInterval >= 0.1m && tmpInterval <= 6553)
                    {
                        DataConfig.dc_SamplingInterval = tmpInterval;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
                if (decimal.TryParse(data[5], out decimal tmpNumber))
                {
                    if (tmpNumber >= 1 && tmpNumber <= SampleCntMax)
                    {
                        DataConfig.dc_SamplingNumber = tmpNumber;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
                DataConfig.dc_SamplingTime = DataConfig.dc_SamplingInterval * DataConfig.dc_SamplingNumber;
            }
            catch
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Reads one probe serial number per channel from a row laid out as a label in column 0,
        /// then 36 columns per HUB: 12 channels × 3 columns each. Only the first column of each
        /// triple is used. The data length (columns after the label) must be a positive multiple of
        /// 36. Column i belongs to HUB (i − 1) / 36; for example, column 37 is HUB 1, channel 0.
        /// `flgnum` counts channels 0 to 11 and wraps at each HUB boundary. A HUB index outside
        /// `Probe_Type` throws and is reported as failure.
        /// </summary>
        private bool Open_ProbeSN(string[] data)
        {
            var result = false;
            int datalen = data.Length - 1;
            int flgnum = 0;
            if (datalen < 36 || (datalen % 36 != 0))
            {
                return true;
            }
            try
            {
                flgnum = 0;
                for (int i = 1; i < datalen; i += 3)
                {
                    int huref = ((i - 1) / 36);
                    Probe_Type[huref].SerialNo[flgnum] = data[i];

                    flgnum++;
                    if (flgnum > 11)
                    {
                        flgnum = 0;
                    }
                }
            }
            catch
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Same 36-column-per-HUB layout as `Open_ProbeSN`, storing the first column of each triple
        /// as the channel's model name.
        /// </summary>
        private bool Open_ProbeModelNum(string[] data)
        {
            var result = false;
            int datalen = data.Length - 1;
            int flgnum = 0;
            if (datalen < 36 || (datalen % 36 != 0))
            {
                return true;
            }
            try
            {
                flgnum = 0;
                for (int i = 1; i < datalen; i += 3)
                {
                    int huref = ((i - 1) / 36);
                    Probe_Type[huref].ModelName[flgnum] = data[i];

                    flgnum++;
                    if (flgnum > 11)
                    {
                        flgnum = 0;
                    }
                }
            }
            catch
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Same layout, but each object must be "V", "VT", "VTH" or empty, otherwise parsing stops
        /// with failure. A non-empty object resets the channel's `CH` to 0 and gives its HUB the ID
        /// index + 1. That ID is what the loader later checks against `Normal_Msg_99` to decide
        /// which HUBs to rebuild.
        /// </summary>
        private bool Open_ProbeObject(string[] data)
        {
            var result = false;
            int datalen = data.Length - 1;
            int flgnum = 0;
            if (datalen < 36 || (datalen % 36 != 0))
            {
                return true;
            }
            try
            {
                flgnum = 0;
                for (int i = 1; i < datalen; i += 3)
                {
                    int huref = ((i - 1) / 36);
                    if (data[i] != "V" && data[i] != "VT" && data[i] != "VTH" && data[i] != "")
                    {
                        result = true;
                        break;
                    }
                    Probe_Type[huref].Type[flgnum] = data[i];

                    if (data[i] != "")
                    {
                        Probe_Type[huref].CH[flgnum] = 0;
                        HUnit_Type[huref].ID = huref + 1;
                    }
                    flgnum++;
                    if (flgnum > 11)
                    {
                        flgnum = 0;
                    }
                }
            }
            catch
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Same layout, copying the calibration date text of each channel without parsing it.
        /// </summary>
        private bool Open_ProbeCali(string[] data)
        {
            var result = false;
            int datalen = data.Length - 1;
            int flgnum = 0;
            if (datalen < 36 || (datalen % 36 != 0))
            {
                return true;
            }
            try
            {
                flgnum = 0;
                for (int i = 1; i < datalen; i += 3)
                {
                    int huref = ((i - 1) / 36);
                    Probe_Type[huref].CalibDate[flgnum] = data[i];
                    flgnum++;
                    if (flgnum > 11)
                    {
                        flgnum = 0;
                    }
                }
            }
            catch
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Same layout. "OK" maps to connection state 0 and "NG" to 1, and both reset the probe
        /// `ID` to 0. Any other text, including empty, gives state 2, which the data parser and
        /// loader skip, and leaves `ID` untouched.
        /// </summary>
        private bool Open_ProbeConStat(string[] data)
        {
            var result = false;
            int datalen = data.Length - 1;
            int flgnum = 0;
            if (datalen < 36 || (datalen % 36 != 0))
            {
                return true;
            }
            try
            {
                flgnum = 0;
                for (int i = 1; i < datalen; i += 3)
                {
                    int huref = ((i - 1) / 36);
                    switch (data[i])
                    {
                        case "OK":
                            Probe_Type[huref].Connection[flgnum] = 0;
                            Probe_Type[huref].ID[flgnum] = 0;
                            break;
                        case "NG":
                            Probe_Type[huref].Connection[flgnum] = 1;
                            Probe_Type[huref].ID[flgnum] = 0;
                            break;
                        default:
                            Probe_Type[huref].Connection[flgnum] = 2;
                            break;
                    }
                    flgnum++;
                    if (flgnum > 11)
                    {
                        flgnum = 0;
                    }
                }
            }
            catch
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Reads one measurement row, the V, T and H values for every channel of every HUB, using
        /// the same 36-column-per-HUB layout as the probe rows. All three columns of each triple
        /// are used. Values go to `RecvData` at each HUB's current `RecvCount` and to the point
        /// lists used for graphs. Channels in connection state 2 are skipped entirely. Returns true
        /// on an unknown value or any exception.
        /// </summary>
        private bool Open_MeasurementData(string[] data)
        {
            var result = false;
            int datalen = data.Length - 1;
            int flgnum = 0;
            if (datalen < 36 || (datalen % 36 != 0))
            {
                return true;
            }
            try
            {
                flgnum = 0;
                for (int i = 1; i < datalen; i += 3)
                {
                    int huref = ((i - 1) / 36);
                    // Skipped channels store nothing, so their `RecvData` slot for this row keeps
                    // whatever `RecvDataClear` left there.
                    if (Probe_Type[huref].Connection[flgnum] != 2)
                    {
                        // Text that is not a number must be one of the known status strings. Each
                        // maps to a code of 65531 or above, which the loader excludes from
                        // statistics, so "over range" reads as 65534 and "power error" as 65531.
                        // Any other text ends the row with failure.
                        if (double.TryParse(data[i], out double tmpvalV) == false)
                        {

                            if (data[i] == ValueOver)
                            {
                                tmpvalV = 65534;
                            }
                            else if (data[i] == SensorError)
                            {
                                tmpvalV = 65533;
                            }
                            else if (data[i] == HardwareError)
                            {
                                tmpvalV = 65532;
                            }
                            else if (data[i] == PowerError)
                            {
                                tmpvalV = 65531;
                            }
                            else if (data[i] == ValueError || data[i] == ValueNothing)
                            {
                                tmpvalV = 65535;
                            }
                            else
                            {
                                result = true;
                                break;
                            }
                        }
                        RecvData[RecvCount[huref]][huref, flgnum][0] = tmpvalV;

                        if (double.TryParse(data[i + 1], out double tmpvalT) == false)
                        {
                            if (data[i + 1] == ValueOver)
                            {
                                tmpvalT = 65534;
                            }
                            else if (data[i + 1] == SensorError)
                            {
                                tmpvalT = 65533;
                            }
                            else if (data[i + 1] == HardwareError)
                            {
                                tmpvalT = 65532;
                            }
                            else if (data[i + 1] == PowerError)
                            {
                                tmpvalT = 65531;
                            }
                            else if (data[i + 1] == ValueError || data[i + 1] == ValueNothing)
                            {
                                tmpvalT = 65535;
                            }
                            else
                            {
                                result = true;
                                break;
                            }
                        }
                        RecvData[RecvCount[huref]][huref, flgnum][1] = tmpvalT;

                        if (double.TryParse(data[i + 2], out double tmpvalH) == false)
                        {
                            if (data[i + 2] == ValueOver)
                            {
                                tmpvalH = 65534;
                            }
                            else if (data[i + 2] == SensorError)
                            {
                                tmpvalH = 65533;
                            }
                            else if (data[i + 2] == HardwareError)
                            {
                                tmpvalH = 65532;
                            }
                            else if (data[i + 2] == PowerError)
                            {
                                tmpvalH = 65531;
                            }
                            else if (data[i + 2] == ValueError || data[i + 2] == ValueNothing)
                            {
                                tmpvalH = 65535;
                            }
                            else
                            {
                                result = true;
                                break;
                            }
                        }
                        RecvData[RecvCount[huref]][huref, flgnum][2] = tmpvalH;

                        // The graph point lists keep at most the latest 1000 values per channel;
                        // on the 1001st the oldest is dropped.
                        pointVDataList[huref, flgnum].Add((float)RecvData[RecvCount[huref]][huref, flgnum][0]);
                        pointTDataList[huref, flgnum].Add((float)RecvData[RecvCount[huref]][huref, flgnum][1]);
                        pointHDataList[huref, flgnum].Add((float)RecvData[RecvCount[huref]][huref, flgnum][2]);

                        if (pointVDataList[huref, flgnum].Count > 1000)
                            pointVDataList[huref, flgnum].RemoveAt(0);
                        if (pointTDataList[huref, flgnum].Count > 1000)
                            pointTDataList[huref, flgnum].RemoveAt(0);
                        if (pointHDataList[huref, flgnum].Count > 1000)
                            pointHDataList[huref, flgnum].RemoveAt(0);
                    }
                    flgnum++;
                    if (flgnum > 11)
                    {
                        flgnum = 0;
                    }
                }
            }
            catch
            {
                result = true;
            }
            // Every HUB's `RecvCount` and `Numbering` advance once per row, even when the row
            // failed. One CSV row is therefore one sample index shared by all HUBs, and
            // `Numbering` becomes the length of the arrays rebuilt in the loader.
            for (int hubref = 0; hubref < DataConfig.MAX_BTNHUB_NUM; hubref++)
            {
                RecvCount[hubref]++;
            }
            Numbering++;
            return result;
        }
        /// <summary>
        /// Saves the current data through the same path as `SaveDoubleData`.
        /// </summary>
        private void Tsm_FileSave_Click(object sender, EventArgs e)
        {
            SaveDoubleData();
        }
        /// <summary>
        /// Asks for a target file name, refreshes the statistics, then writes either a time-series
        /// or a statistics CSV. The default name is the current time as 12 digits, year through
        /// minute. If the stored directory no longer exists, the dialog opens in the documents
        /// folder instead.
        /// </summary>
        private void SaveDoubleData()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = Resources.FILE_SAVE;

            DateTime timeval = System.DateTime.Now;
            sfd.FileName = timeval.ToString("yyyyMMddHHmm");
            sfd.Filter = Resources.FILE_FILTER;

            if (DataConfig.File_Directory == "")
            {
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                DirectoryInfo fol = new DirectoryInfo(DataConfig.File_Directory);
                bool dir_exists = fol.Exists;
                if (dir_exists)
                {
                    sfd.InitialDirectory = DataConfig.File_Directory;
                }
                else
                {
                    sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
            }

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                flg_Save = true;
                DataConfig.File_Directory = Path.GetDirectoryName(sfd.FileName);
                string fname = Path.GetFileName(sfd.FileName);
                // A trailing ".csv" in any letter case is removed and ".csv" is added back below,
                // so "run.CSV" becomes "run.csv" and "run" becomes "run.csv". A name of exactly
                // ".csv" is not stripped and becomes ".csv.csv".
                if (fname.Length > 4)
                {
                    if (fname.Substring(fname.Length - 4).ToLower() == ".csv")
                    {
                        fname = fname.Substring(0, fname.Length - 4);
                    }
                }
                string fullname = DataConfig.File_Directory + "\\" + fname;

                CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                // Statistics are recalculated before writing so the statistics layout reflects the
                // current data.
                StatisticsCalcu();
                // An existing file is overwritten. Rows are formatted by LinearData (time series)
                // or StatisticsData, as chosen in CheckSaveForm, using the current thread culture.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fullname + ".csv", false, Encoding.GetEncoding("utf-8")))
                {
                    List<string> document = new List<string>();
                    // The writer is already open here, so the target file is created or truncated
                    // before `CheckSaveForm` asks for the format. A return of 2 selects the
                    // statistics layout; any other value selects the time series.
                    document = CheckSaveForm.ShowMiniForm() == 2 ? StatisticsData(ci) : LinearData(ci);
                    for (int i = 0; i < document.Count; i++)
                    {
                        sw.Write(document[i]);
                        sw.Write("\r\n");//多行なので改行コード
                    }
                }
            }
        }

        private void Tsm_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing is refused while a measurement is running. Otherwise the measurement status
        /// write (only when connected and not in demo mode) and `FileWrite` run before
        /// `TaskExitFlg` is set and before the serial port and TCP socket are closed.
        /// `PowerManage.EnableSuspend` is called last.
        /// </summary>
        private void FormMeasure_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (flg_Measure == true)
            {
                e.Cancel = true;
            }
            else
            {
                if (DataConfig.flg_Connection && !DataConfig.flg_DemoMode) WriteMeasureStatus(0);

                FileWrite();
                TaskExitFlg = true;
                RS485.SerialClose();
                tcpSocket.Disconnect();

                PowerManage.EnableSuspend();
            }
        }

        /// <summary>
        /// Maps the clicked View item to display mode 0 (numbers), 1 (graph) or 2 (statistics).
        /// Only the statistics view recalculates statistics on selection. `CollectInvokeFlg` keeps
        /// `InitialSetting` from running again while a call from here is already in progress, and
        /// is cleared right after.
        /// </summary>
        private void TsmViewClick(object sender, EventArgs e)
        {
            Btn_EnabledTrue(cmb_SelectionHUB.SelectedIndex);
            if (tsm_NumberView == sender)
            {
                CKB_Change(0);
            }
            else if (tsm_GraphView == sender)
            {
                CKB_Change(1);
            }
            else if (tsm_StatisticsView == sender)
            {
                CKB_Change(2);
                StatisticsCalcu();
            }
            Btn_ColorChange(cmb_SelectionHUB.SelectedIndex);
            if (CollectInvokeFlg == false)
            {
                CollectInvokeFlg = true;
                InitialSetting(cmb_SelectionHUB.SelectedIndex);
                CollectInvokeFlg = false;
            }
        }

        /// <summary>
        /// Hands the form's current `Probe_Type` and `HUnit_Type` to the modal connection dialog
        /// and waits for it to close.
        /// </summary>
        private void TsmConnectionClick(object sender, EventArgs e)
        {
            FormConnection form = new FormConnection();
            form.Probe_Value = Probe_Type;
            form.HUnit_Value = HUnit_Type;
            form.ShowDialog();
        }

        /// <summary>
        /// After the modal setup dialog closes, `InitialSetting` is applied again for the selected
        /// HUB so that changed settings show on the form.
        /// </summary>
        private void Tsm_MeasureSetup_Click(object sender, EventArgs e)
        {
            FormMeasureSetup form = new FormMeasureSetup();
            form.ShowDialog();
            InitialSetting(cmb_SelectionHUB.SelectedIndex);
        }
    }
}
