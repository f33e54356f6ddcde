/*
 * Builds and lays out the measuring window for a multi-channel anemometer, sets up the serial link
 * to the measuring unit, and keeps the buffers that received readings go into. The constructor
 * allocates every per-hub, per-channel buffer, creates twelve channel buttons and fills the
 * default serial settings. When the form is shown, it clears the buffers, starts the long-running
 * Recv task and connects. Com_Open scans serial ports, sends one query, waits for a reply and
 * accepts the port only when Ver_Check finds all four version fields. Resize events go through
 * PanelsViewCheck, which scales the stored control positions and sizes and then redraws the
 * current view.
 */
using MultiChannelAnemomaster.Properties;
using RSCommunication;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public partial class FormMeasure : Form
    {
        /// <summary>
        /// Reference client size. PanelsViewCheck divides the live Height and Width by these to get
        /// the scale ratios.
        /// </summary>
        private float InitFormWidth = 1002;
        private float InitFormHeight = 600;
        /// <summary>
        /// Current height and width scale factors relative to the reference size. They are 1 in the
        /// normal layout.
        /// </summary>
        private float Hratioh = 1;
        private float Wratioh = 1;
        /// <summary>
        /// Chooses which layout slot is in use: 0 for the reference size, 1 for an enlarged window.
        /// It indexes RangeSetupFont, ControlLocation, ControlSize and GroupBoxForm.
        /// </summary>
        private int SizeCheck = 0;
        float[] RangeSetupFont = new float[2];
        /// <summary>
        /// The 23 locations per slot are used as follows: 0 to 10 for the fixed controls and 11 to
        /// 22 for the twelve channel buttons. The 21 sizes work the same way: 0 to 8 for the fixed
        /// controls and 9 to 20 for the buttons.
        /// </summary>
        Point[][] ControlLocation = new Point[2][];
        Size[][] ControlSize = new Size[2][];
        int[][] GroupBoxForm = new int[2][];
        /// <summary>
        /// The last enlarged size. Slot 1 is cleared only when a new enlarged size differs from
        /// this one.
        /// </summary>
        int MaximizedSizeWidth = 0;
        int MaximizedSizeHeight = 0;
        /// <summary>
        /// Set when the window shrinks below the reference size. The next resize then returns
        /// without any layout pass.
        /// </summary>
        private bool minimize = false;
        /// <summary>
        /// MAX_BTNHUB_NUM sizes both the hub and the channel dimension. The 12-element initializers
        /// in Probe_TypeClear only compile if it is 12.
        /// </summary>
        Button[] btn_Chxx = new Button[DataConfig.MAX_BTNHUB_NUM];
        Label lbl_KindGraph = new Label();
        int[,] CRT_VTHSave = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        Boolean ckb_flg = false;

        private int TimerCount = 0;
        private int Timeup = 0;
        /// <summary>
        /// Indexed as [sample][hub, channel][measurement kind]. Each reading slot starts at 65535,
        /// both here and in RecvDataClear.
        /// </summary>
        private double[][,][] RecvData = new double[SampleCntMax][,][];
        private string[][,][] RecvDataByte = new string[SampleCntMax][,][];
        private int SendCount = 0;
        private int[,][] ErrBuffCount = new int[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] Max = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] Min = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] Ave = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] Dev = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] Sig = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] VList = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] TList = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private double[,][] HList = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];
        private int[] RecvCount = new int[DataConfig.MAX_BTNHUB_NUM];
        private List<double>[,] CalcuVList = new List<double>[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        private List<double>[,] CalcuTList = new List<double>[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        private List<double>[,] CalcuHList = new List<double>[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        /// <summary>
        /// Per-channel queues for averaging. They are rebuilt in RecvDataClear with dc_AverageMode
        /// as the initial capacity only, which does not limit their length.
        /// </summary>
        private Queue<double>[,] RecvDataAve_V = new Queue<double>[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        private Queue<double>[,] RecvDataAve_T = new Queue<double>[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        private Queue<double>[,] RecvDataAve_H = new Queue<double>[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM];
        private Boolean flg_Measure = false;
        private Boolean flg_MeasureStop = false;
        Random rand = new Random(100);
        string FormName = null;
        Boolean flg_Save = false;

        Communication RS485 = new Communication();
        TCPSocket tcpSocket = new TCPSocket();

        /// <summary>
        /// Struct RS485 communication settings
        /// </summary>
        private struct RS485_Setting
        {
            public int BaudRate; // Baud rate
            public int DataBits; // Data bits
            public int StopBits; // Stop bits
            public int Parity;   // Parity
            public int Handshake;// Hardware flow control
            public int Encode;   // Character encoding
        }
        /// <summary>
        /// Filled in the constructor and passed to SerialSetting for every port that Com_Open
        /// tries.
        /// </summary>
        private RS485_Setting rS485_Setting = new RS485_Setting();
        List<byte[]> RcvData_List = new List<byte[]>();

        DataConfig.Dc_Probe[] Probe_Type = new DataConfig.Dc_Probe[DataConfig.MAX_BTNHUB_NUM];
        DataConfig.Dc_Conn[] HUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];
        DataConfig.Dc_Conn[] AUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];
        List<byte[]> Check_List = new List<byte[]>();
        DataConfig.Dc_Probe[] Check_Probe = new DataConfig.Dc_Probe[DataConfig.MAX_BTNHUB_NUM];
        DataConfig.Dc_Conn[] Check_HUnit = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];
        DataConfig.Dc_Conn[] Check_AUnit = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];
        Boolean ConCheckFlg = false;

        int HUBmaxNum = 0; // The max number of linked HUBs
        Boolean proNum = false;
        Boolean DataReqFlg = false;
        Boolean TaskExitFlg = false;
        Boolean SendTaskFlg = false;
        List<byte[]> WiFiComposi = new List<byte[]>();
        List<Boolean> WiFiHubFlg = new List<Boolean>();
        int WiFiBlockNum = 0;
        Boolean SendErrorCount = false;

        /// <summary>
        /// Strings shown in place of a value for the matching condition.
        /// </summary>
        string ValueOver = "over";
        string SensorError = "S-Error";
        string HardwareError = "H-Error";
        string PowerError = "P-Error";
        string ValueNothing = "----";
        string ValueError = "Error";
        Boolean ConnectAsyncFlg = false;
        Boolean GUILockFlg = false;

        private int ViewerCount = 0;
        private bool upKeepFlg = false;

        private int Numbering = 0;
        private List<int>[] RecvNumberList = new List<int>[SampleCntMax];
        private List<int> LackNumberList = new List<int>();
        private List<int> LackCountList = new List<int>();
        int SkipNum = 0;
        int SkipAna = 0;
        /// <summary>
        /// Thirteen pens, built from ChartLineColor in the same order. The point lists get one
        /// entry fewer (pen.Length - 1 = 12), so pen 12 has no pointList slot.
        /// </summary>
        Pen[] pen = new Pen[13];
        PictureBox pictureBox1 = new PictureBox();
        /// <summary>
        /// Bottom-right corner of the chart frame. PanelsViewCheck recomputes it from 586 by 338
        /// times the width and height ratios.
        /// </summary>
        float frameRightBottomX = 586;
        float frameRightBottomY = 338;
        float SubframeLeftUpX = 81;
        float SubframeLeftUpY = 23;
        float SubframeRightBottomX = 586;
        float SubframeRightBottomY = 328;
        Font fnt15 = new Font("Meiryo UI", 15);
        Font fnt10 = new Font("Meiryo UI", 10);
        Font fnt8 = new Font("Meiryo UI", 8);
        StringFormat CenterNear = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near };
        StringFormat FarCenter = new StringFormat() { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
        StringFormat NearCenter = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
        /// <summary>
        /// Index i gives the colour of pen[i]. ChartPointBrush below uses the same order, so line
        /// and point colours of a series match.
        /// </summary>
        List<Color> ChartLineColor = new List<Color>()
        {
            Color.Black,
            Color.Brown,
            Color.Red,
            Color.Orange,
            Color.Gold,
            Color.MediumAquamarine,
            Color.DeepSkyBlue,
            Color.BlueViolet,
            Color.Gray,
            Color.Khaki,
            Color.Black,
            Color.Violet,
            Color.MediumAquamarine,
        };
        List<Brush> ChartPointBrush = new List<Brush>()
        {
            Brushes.Black,
            Brushes.Brown,
            Brushes.Red,
            Brushes.Orange,
            Brushes.Gold,
            Brushes.MediumAquamarine,
            Brushes.DeepSkyBlue,
            Brushes.BlueViolet,
            Brushes.Gray,
            Brushes.Khaki,
            Brushes.Black,
            Brushes.Violet,
            Brushes.MediumAquamarine,
        };
        PointF point = new PointF();
        float[] YRange = new float[2];
        private bool CollectInvokeFlg = false;
        private System.ComponentModel.IContainer components = null;
        
        public FormMeasure()
        {
            // GetCommandLineArgs puts the executable path at index 0. Length 2 therefore means
            // exactly one argument, and demo mode needs it to be "/S".
            string[] cmdname = System.Environment.GetCommandLineArgs();
            if (cmdname.Length == 2 && cmdname[1] == "/S")
            {
                DataConfig.flg_DemoMode = true;
            }

            // Every sample, hub and channel gets its own MEASUREMENT_KIND array, so no two
            // channels share storage.
            for (int i = 0; i < RecvData.Length; i++)
            {
                RecvData[i] = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];

                for (int m = 0; m < DataConfig.MAX_BTNHUB_NUM; m++)
                {
                    for (int n = 0; n < DataConfig.MAX_BTNHUB_NUM; n++)
                    {
                        RecvData[i][m, n] = new double[MEASUREMENT_KIND];

                        for (int k = 0; k < MEASUREMENT_KIND; k++)
                        {
                            RecvData[i][m, n][k] = 65535;
                        }
                    }
                }
            }

            // The point lists are 12 by 12 (pen.Length - 1). The loop below fills them over
            // MAX_BTNHUB_NUM, which is also 12.
            pointVDataList = new List<float>[pen.Length - 1, pen.Length - 1];
            pointTDataList = new List<float>[pen.Length - 1, pen.Length - 1];
            pointHDataList = new List<float>[pen.Length - 1, pen.Length - 1];
            for (int m = 0; m < DataConfig.MAX_BTNHUB_NUM; m++)
            {
                for (int n = 0; n < DataConfig.MAX_BTNHUB_NUM; n++)
                {
                    ErrBuffCount[m, n] = new int[MEASUREMENT_KIND];

                    DataConfig.dc_HUBNum[m, n] = 0;
                    DataConfig.dc_ChaNum[m, n] = 0;
                    DataConfig.dc_VTHNum[m, n] = 0;
                    DataConfig.dc_ANA_IV[m, n] = 1;
                    DataConfig.dc_Range[m, n] = 0;
                    DataConfig.probe_dp = new List<int[,]>();

                    Max[m, n] = new double[MEASUREMENT_KIND];
                    Min[m, n] = new double[MEASUREMENT_KIND];
                    Ave[m, n] = new double[MEASUREMENT_KIND];
                    Dev[m, n] = new double[MEASUREMENT_KIND];
                    Sig[m, n] = new double[MEASUREMENT_KIND];
                    VList[m, n] = new double[(int)DataConfig.dc_SamplingNumber];
                    TList[m, n] = new double[(int)DataConfig.dc_SamplingNumber];
                    HList[m, n] = new double[(int)DataConfig.dc_SamplingNumber];
                    CalcuVList[m, n] = new List<double>();
                    CalcuTList[m, n] = new List<double>();
                    CalcuHList[m, n] = new List<double>();
                    pointVDataList[m, n] = new List<float>();
                    pointTDataList[m, n] = new List<float>();
                    pointHDataList[m, n] = new List<float>();               
                }
            }

            // The chart bitmap is sized from the client rectangle after the picture box is set to
            // 742 by 400.
            pictureBox1.Size = new System.Drawing.Size(742, 400);
            int nWidth = pictureBox1.ClientRectangle.Width;
            int nHeight = pictureBox1.ClientRectangle.Height;
            pictureBox1.Image = new System.Drawing.Bitmap(nWidth, nHeight);
            pointList = new List<PointF>[pen.Length-1];
            // Creates all thirteen pens. Only the first twelve indices get a point list, because
            // of the i < pointList.Length guard.
            for (int i=0;i<13;i++)
            {
                pen[i] = new Pen(ChartLineColor[i], 1);
                if (i<pointList.Length) pointList[i] = new List<PointF>();
            }

            lbl_Kind = new Label[DataConfig.MAX_BTNHUB_NUM];
            dataGridView = new DataGridView[DataConfig.MAX_BTNHUB_NUM];
            for (int m = 0; m < DataConfig.MAX_BTNHUB_NUM; m++)
            {
                for (int n = 0; n < DataConfig.MAX_BTNHUB_NUM; n++)
                {
                    CRT_VTHSave[m, n] = 7;
                }
            }

            // Runs before InitializeComponent because it touches only Probe_Type and DataConfig,
            // not designer controls.
            Probe_TypeClear();

            InitializeComponent();

            // Icon, title, menus and combo boxes exist only after InitializeComponent, so these
            // lines must follow it.
            this.Icon = Resources.MultiAnemo;

            this.Text = Resources.AppTitle;

            toolStripTextBox1.Text = "";

            // Lays out two columns of six buttons, 60 pixels apart. For example, b_cnt 7 is placed
            // at x 6 + 96 = 102 and y 44 + (7 - 6) * 60 = 104, with the text "08 CH".
            for (int b_cnt = 0; b_cnt < DataConfig.MAX_BTNHUB_NUM; b_cnt++)
            {
                btn_Chxx[b_cnt] = new Button();
                btn_Chxx[b_cnt].Location = new Point(6 + ((b_cnt < 6) ? 0 : 96), 44 + ((b_cnt < 6) ? b_cnt * 60 : (b_cnt - 6) * 60) );
                btn_Chxx[b_cnt].Size = new Size(92, 54);
                btn_Chxx[b_cnt].BackColor = System.Drawing.SystemColors.ControlLight;
                btn_Chxx[b_cnt].BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
                btn_Chxx[b_cnt].Font = new Font("MS UI Gothic", 14, FontStyle.Bold);
                btn_Chxx[b_cnt].Text = (b_cnt + 1).ToString("00") + " CH";
                btn_Chxx[b_cnt].UseVisualStyleBackColor = false;
                btn_Chxx[b_cnt].TabIndex = b_cnt + 1;
                // Every channel button shares Btn_Click. The handler has to tell them apart from
                // the sender.
                btn_Chxx[b_cnt].Click += new EventHandler(this.Btn_Click);
                gpb_Operation.Controls.Add(btn_Chxx[b_cnt]);
            }

            FormName = this.Text;
            tsm_FileSave.Enabled = false;

            // SelectHub maximum number initialize.
            cmb_SelectionHUB.SelectedIndex = 0;
            cmb_SelectMeasure.SelectedIndex = 0;
            CKB_Change(0);


            FileConfig();

            
            // Menus and the start button start out disabled. They are not enabled anywhere in this
            // constructor.
            tsm_File.Enabled = false;
            tsm_ViewSelect.Enabled = false;
            tsm_Connection.Enabled = false;
            tsm_Setup.Enabled = false;
            btn_StartStop.Enabled = false;

            //Parameter initialize
            for (int b_cnt = 0; b_cnt < DataConfig.MAX_BTNHUB_NUM; b_cnt++)
            {
                // Each channel's parameters are initialised before its button colour is set from
                // them.
                InitialSetting(b_cnt);
                //Default setting to button initialization.
                Btn_ColorChange(b_cnt);
            }

            //RS485 interface initialization
            rS485_Setting.BaudRate = 115200;
            rS485_Setting.DataBits = 8;
            rS485_Setting.StopBits = 1;
            rS485_Setting.Parity = 0;
            rS485_Setting.Handshake = 0;
            rS485_Setting.Encode = 0;

            toolStripTextBox1.Visible = false;
            tsm_ConnectionInfo.Visible = false;

            // The timer is set up and started from the constructor, before the form is shown.
            CheckTimerSetUp();
            CheckTimer.Start();

            // Allocates both layout slots with every entry zeroed. PanelsViewCheck later fills
            // them through ControlInitFunc.
            for (int count = 0; count < 2; count++)
            {
                ControlLocation[count] = new Point[23];
                ControlSize[count] = new Size[21];
                GroupBoxForm[count] = new int[4];
                for (int count2 = 0; count2 < 23; count2++)
                {
                    if (count2 < 4)
                    {
                        GroupBoxForm[count][count2] = 0;
                    }
                    if (count2 < 21)
                    {
                        ControlSize[count][count2] = new Size();
                    }
                    ControlLocation[count][count2] = new Point();
                }
            }
            

        }


        //COM port Opening
        private Boolean Com_Open()
        {
            // Com_Port is reused. First it marks that a port opened and took the status write; it
            // is then reset and finally marks the version match.
            Boolean Com_Port = false;
            string[] portname = new string[0];
            RS485Command RS485_Command = new RS485Command();
            int sendAdrs;
            byte command;
            byte[] sendData = new byte[0];
            byte[] RcvData = new byte[0];

            // Cleared first, so a failed attempt never leaves an earlier connection flag standing.
            DataConfig.flg_Connection = false;

            //Unit check
            sendAdrs = 3;
            command = 0x20;
            sendData = new byte[0];
            // The query frame (address 3, command 0x20, no payload) is built once here. It is only
            // written after a port has opened.
            byte[] asked = RS485_Command.SendCommand(sendAdrs, command, sendData);


            // With port scanning on, every available port is tried. The last port that worked is
            // moved to the front so it is tried first.
            if (DataConfig.flg_ComSet)
            {
                RS485.CommCheck(ref portname);

                // list
                List<String> portNameList = new List<String>();
                for (int i = 0; i < portname.Length; i++)
                {
                    portNameList.Add(portname[i]);
                }
                if (DataConfig.DC_USB_Port != "")
                {
                    // Remove followed by Insert keeps the stored port from appearing twice in the
                    // list.
                    portNameList.Remove(DataConfig.DC_USB_Port);
                    portNameList.Insert(0, DataConfig.DC_USB_Port);
                }

                foreach (var name in portNameList)
                {
                    RS485.SerialSetting(name,
                        rS485_Setting.BaudRate,
                        rS485_Setting.DataBits,
                        rS485_Setting.Parity,
                        rS485_Setting.StopBits,
                        rS485_Setting.Handshake,
                        rS485_Setting.Encode
                        );
                    DataConfig.WriteLineFunc(name);
                    // A port counts as opened only if both opening it and writing status 0x01
                    // succeed. Otherwise it is closed and the next name is tried.
                    if (ComOpen())
                    {
                        // Green LED
                        if (WriteMeasureStatus(0x01))
                        {
                            Com_Port = true;
                            // The working port name is stored so the next scan tries it first.
                            DataConfig.DC_USB_Port = name;
                            break;
                        }
                    }
                    RS485.SerialClose();
                }
            }
            else
            {
                // Without scanning, the port settings already held by RS485 are used unchanged.
                if (ComOpen())
                {
                    // Green LED
                    if (WriteMeasureStatus(0x01))
                    {
                        Com_Port = true;
                    }
                }
            }

            if (Com_Port == true)
            {
                // Reset here because from now on Com_Port means the unit answered with a matching
                // version.
                Com_Port = false;
                RcvData_List.Clear();
                RcvDataClear();
                // Old replies are discarded and there is a 100 ms pause, so only replies to this
                // query are collected.
                System.Threading.Thread.Sleep(100);
                CommandWrite(asked);

                Timeup = 0;

                TimerCallback mildlg = new System.Threading.TimerCallback(TimeUpCnt);
                // The timer fires at once and then once a second. Timeup passes 5 about five
                // seconds after the query is sent.
                System.Threading.Timer timer = new System.Threading.Timer(mildlg, null, 0, 1000);

                // Polls without sleeping until a reply with 0x20 in byte 2 arrives or the time
                // runs out. Frames with other command bytes are dropped.
                while (true)
                {
                    if (Timeup > 5)
                    {
                        break;
                    }
                    else
                    {
                        if (RcvDataTryTake(ref RcvData))
                        {
                            if(RcvData[2] ==  0x20) RcvData_List.Add(RcvData);
                        }
                    }
                    if (RcvData_List.Count > 0)
                    {
                        break;
                    }
                }
                timer.Dispose();

                // Only a reply with exactly four matching version fields accepts the port.
                if (RcvData_List.Count != 0)
                {
                    int ver = 0;

                    for (int i = 0; i < RcvData_List.Count; i++)
                    {
                        ver = Ver_Check(RcvData_List[i]);
                        if (ver == 4)
                        {
                            Com_Port = true;
                        }
                    }
                }
            }

            // On any failure the stored port name is cleared and the port is closed, so the next
            // attempt starts with a full scan.
            if (Com_Port == false)
            {
                DataConfig.DC_USB_Port = "";
                ComClose();
            }

            return Com_Port;
        }

        /// <summary>
        /// Firmware check
        /// </summary>
        /// <param name="RcvData">Received data</param>
        /// <returns>Number of version fields matching the expected values</returns>
        private int Ver_Check(byte[] RcvData)
        {
            // An empty frame returns 0 without calling Retrieve_Data.
            RS485Command RS485_Command = new RS485Command();
            int Ver_Count = 0;

            if (RcvData.Length != 0)
            {
                string[] parameter;
                parameter = RS485_Command.Retrieve_Data(RcvData);

                int iPoint_Num = 0;

                // split firmware # (only digit part)
                for (int cnt = 0; cnt < 4; cnt++)
                {
                    //index = version number.Indexof(char) :corresponds to "." among version number.Indexof(char) :"3.07.0" s="3" version number(int) : 2, s = 7, version number(int):3, 2 countup
                    int index = parameter[0].IndexOf('.', iPoint_Num);
                    if (cnt != 0)
                    {
                        // On field 0 a missing dot is not replaced, so the string must contain at
                        // least one dot.
                        if (index == -1) index = parameter[0].Length;
                    }

                    // Each field is compared with all four values regardless of its position. Four
                    // fields in a different order also count 4.
                    if (parameter[0].Substring(iPoint_Num, index - iPoint_Num) == "12" ||
                        parameter[0].Substring(iPoint_Num, index - iPoint_Num) == "34" ||
                        parameter[0].Substring(iPoint_Num, index - iPoint_Num) == "56" ||
                        parameter[0].Substring(iPoint_Num, index - iPoint_Num) == "78")
                    {
                        Ver_Count++;
                    }

                    // Moves past the dot, so the next search and Substring start at the next
                    // field.
                    iPoint_Num = index + 1;

                }
            }

            return Ver_Count;
        }




        //++++++++++++++++++++++++++++++++++++
        //++　ファイル名：TimeUpCnt
        //++　関数名　　：TimeUpCnt
        //++　概　要　　：起動時通信確認用カウンタ

        //++++++++++++++++++++++++++++++++++++
        private void TimeUpCnt(object o)
        {
            // Runs on a thread-pool thread from the System.Threading.Timer in Com_Open, once per
            // period.
            Timeup++;
        }




        //+++++++++++++++++++++++++++++++++++
        //++　ファイル名：FormMain_Shown
        //++　関数名　　：FormMain_Shown
        //++　概　要　　：描画完了

        //++++++++++++++++++++++++++++++++++++
        private void FormMeasure_Shown(object sender, EventArgs e)
        {
            // The window handle is captured before the receive task starts.
            handle = this.Handle; //Get handle

            // Buffers are reset before Recv starts, so the task never sees data left from before.
            RecvDataClear();
            DataReqTsk = Task.Factory.StartNew(Recv, TaskCreationOptions.LongRunning);
            if (!tsm_GraphView.Checked)
            {
                try
                {
                    // Clearing the grid selection may throw if the grid is not built yet; that
                    // exception is ignored.
                    dataGridView[0].CurrentCell = null;
                }
                catch { }
            }

            this.Cursor = Cursors.WaitCursor;

            // The connection attempt starts after the wait cursor is set.
            Com_Open_Async();

            PowerManage.DisableSuspend_OFF();
        }

        private void FormMeasure_SizeChanged(object sender, EventArgs e)
        {
            // Exceptions from the layout pass are caught and dropped. The form keeps whatever
            // state the layout had reached.
            try
            {
                PanelsViewCheck();
            }
            catch
            {
            }
        }

        private void Probe_TypeClear()
        {
            // Each hub gets fresh arrays, so code still holding the old arrays keeps the old
            // values.
            for (int Hub_Num = 0; Hub_Num < DataConfig.MAX_BTNHUB_NUM; Hub_Num++)
            {
                // ID and CH start at 99 and Connection at 2 for every channel. The other arrays
                // keep their default values.
                Probe_Type[Hub_Num].ID = new int[DataConfig.MAX_BTNHUB_NUM] { 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
                Probe_Type[Hub_Num].CH = new int[DataConfig.MAX_BTNHUB_NUM] { 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
                Probe_Type[Hub_Num].SerialNo = new string[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].VR_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].VR_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].VRange = new int[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].VT_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].VT_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].TR_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].TR_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].TRange = new int[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].HR_D = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].HR_U = new double[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].HRange = new int[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].FirmVer = new string[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].ModelName = new string[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].CalibDate = new string[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].Type = new string[DataConfig.MAX_BTNHUB_NUM];
                Probe_Type[Hub_Num].Connection = new int[DataConfig.MAX_BTNHUB_NUM] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };

                for (int Ch_Num = 0; Ch_Num < DataConfig.MAX_BTNHUB_NUM; Ch_Num++)
                {
                    DataConfig.SaveBtnColor[Hub_Num, Ch_Num] = false;
                }
            }

            //List Composition Clear
            DataConfig.probe_dp = new List<int[,]>();
        }

        private void Unit_TypeClear()
        {
            // Clears both unit ID tables and the shared composition. It also sets the hub count to
            // 0, so hub detection starts over.
            for (int Hub_Num = 0; Hub_Num < DataConfig.MAX_BTNHUB_NUM; Hub_Num++)
            {
                HUnit_Type[Hub_Num].ID = DataConfig.Normal_Msg_99;
                AUnit_Type[Hub_Num].ID = DataConfig.Normal_Msg_99;
            }
            DataConfig.ComposiArray.Clear();
            DataConfig.WirelessFlg = 0;
            HUBmaxNum = 0;
        }

        /// <summary>
        /// Called before the receive task starts and again after a port opens in Com_Open. It gives
        /// every buffer new storage rather than clearing the old arrays in place.
        /// </summary>
        private void RecvDataClear()
        {
            for (int i6 = 0; i6 < RecvData.Length; i6++)
            {
                RecvData[i6] = new double[DataConfig.MAX_BTNHUB_NUM, DataConfig.MAX_BTNHUB_NUM][];

                for (int y = 0; y < DataConfig.MAX_BTNHUB_NUM; y++)
                {
                    for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                    {
                        RecvData[i6][y, i] = new double[MEASUREMENT_KIND];

                        for (int r = 0; r < MEASUREMENT_KIND; r++)
                        {
                            RecvData[i6][y, i][r] = 65535;
                        }
                    }
                }
            }
            
            pointVDataList = new List<float>[pen.Length - 1, pen.Length - 1];
            pointTDataList = new List<float>[pen.Length - 1, pen.Length - 1];
            pointHDataList = new List<float>[pen.Length - 1, pen.Length - 1];
            for (int y = 0; y < DataConfig.MAX_BTNHUB_NUM; y++)
            {
                for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
                {
                    Max[y, i] = new double[MEASUREMENT_KIND];
                    // Min is seeded with 65535 while Max, Ave, Dev and Sig start at 0.
                    Min[y, i] = new double[] { 65535, 65535, 65535, 65535 };
                    Ave[y, i] = new double[MEASUREMENT_KIND];
                    Dev[y, i] = new double[MEASUREMENT_KIND];
                    Sig[y, i] = new double[MEASUREMENT_KIND];
                    VList[y, i] = new double[(int)DataConfig.dc_SamplingNumber];
                    TList[y, i] = new double[(int)DataConfig.dc_SamplingNumber];
                    HList[y, i] = new double[(int)DataConfig.dc_SamplingNumber];
                    CalcuVList[y, i] = new List<double>();
                    CalcuTList[y, i] = new List<double>();
                    CalcuHList[y, i] = new List<double>();

                    // The per-sample history arrays have length dc_SamplingNumber, and each slot
                    // starts at 65535.
                    for (int r = 0; r < DataConfig.dc_SamplingNumber; r++)
                    {
                        VList[y, i][r] = 65535;
                        TList[y, i][r] = 65535;
                        HList[y, i][r] = 65535;
                    }
                    RecvDataAve_V[y, i] = new Queue<double>((int)DataConfig.dc_AverageMode);
                    RecvDataAve_T[y, i] = new Queue<double>((int)DataConfig.dc_AverageMode);
                    RecvDataAve_H[y, i] = new Queue<double>((int)DataConfig.dc_AverageMode);
                    pointVDataList[y, i] = new List<float>();
                    pointTDataList[y, i] = new List<float>();
                    pointHDataList[y, i] = new List<float>();
                }
            }
            // Viewer and numbering counters and the raw reply list are reset together with the
            // buffers.
            ViewerCount = 0;
            Numbering = 0;
            RcvData_List.Clear();
        }

        private void PanelsViewCheck()
        {
            // The size is an int divided by a float, so the ratios are fractional. Exactly the
            // reference size in both dimensions means the window is back to normal. The last
            // enlargement ratio is then inverted; the ratios go back to 1 after the layout below.
            if (this.Height / InitFormHeight == 1 && this.Width / InitFormWidth == 1)
            {
                if (minimize)
                {
                    minimize = false;
                    return;
                }
                SizeCheck = 0;
                Hratioh = 1.0f/Hratioh;
                Wratioh = 1.0f/Wratioh;
            }
            else if (this.Height / InitFormHeight > 1 || this.Width / InitFormWidth > 1)
            {
                if (minimize)
                {
                    minimize = false;
                    return;
                }
                SizeCheck = 1;
                // Slot 1 is zeroed only when the enlarged size changed, so ControlInitFunc
                // receives an empty slot for the new size.
                if (!(this.Height == MaximizedSizeHeight && this.Width == MaximizedSizeWidth)) 
                {
                    int count = 1;
                    for (int count2 = 0; count2 < 23; count2++)
                    {
                        if (count2 < 4)
                        {
                            GroupBoxForm[count][count2] = 0;
                        }
                        if (count2 < 21)
                        {
                            ControlSize[count][count2] = new Size();
                        }
                        ControlLocation[count][count2] = new Point();
                    }
                    RangeSetupFont[count] = 0;
                }

                MaximizedSizeWidth = this.Width;
                MaximizedSizeHeight = this.Height;

                // For example, 1200 by 1503 gives Hratioh 1200 / 600 = 2.0 and Wratioh 1503 / 1002
                // = 1.5.
                Hratioh = this.Height / InitFormHeight;
                Wratioh = this.Width / InitFormWidth;
            }
            else
            {
                // Smaller than the reference in both dimensions, for example minimized. No layout
                // is done, and the next resize also returns early.
                minimize = true;
                return;
            }


            // Fills the slot for SizeCheck from the ratios. Everything below only copies values
            // out of that slot.
            ControlInitFunc(SizeCheck, Wratioh, Hratioh);

            gpb_Operation.Width = GroupBoxForm[SizeCheck][0];
            gpb_Operation.Height = GroupBoxForm[SizeCheck][1];
            gpb_Operation.Location = ControlLocation[SizeCheck][0];
            cmb_SelectionHUB.Location = ControlLocation[SizeCheck][1];
            cmb_SelectionHUB.Size = ControlSize[SizeCheck][0];
            //ChCtrl Size, Location Defined
            for (int i = 0; i < DataConfig.MAX_BTNHUB_NUM; i++)
            {
                // Button i takes location 11 + i and size 9 + i. Twelve buttons fill locations 11
                // to 22 and sizes 9 to 20.
                btn_Chxx[i].Location = ControlLocation[SizeCheck][11 + i];
                btn_Chxx[i].Size = ControlSize[SizeCheck][9 + i];
            }
            btn_NonSelected.Location = ControlLocation[SizeCheck][2];
            btn_NonSelected.Size = ControlSize[SizeCheck][1];
            btn_AllSelect.Location = ControlLocation[SizeCheck][3];
            btn_AllSelect.Size = ControlSize[SizeCheck][2];
            btn_StartStop.Location = ControlLocation[SizeCheck][4];
            btn_StartStop.Size = ControlSize[SizeCheck][3];

            //GroupBox Position Setup
            gpb_MeasuredValueView.Width = GroupBoxForm[SizeCheck][2];
            gpb_MeasuredValueView.Height = GroupBoxForm[SizeCheck][3];
            gpb_MeasuredValueView.Location = ControlLocation[SizeCheck][5];
            ckb_V.Location = ControlLocation[SizeCheck][6];
            ckb_V.Size = ControlSize[SizeCheck][4];
            ckb_T.Location = ControlLocation[SizeCheck][7];
            ckb_T.Size = ControlSize[SizeCheck][5];
            ckb_H.Location = ControlLocation[SizeCheck][8];
            ckb_H.Size = ControlSize[SizeCheck][6];
            btn_RangeSetup.Location = ControlLocation[SizeCheck][9];
            btn_RangeSetup.Size = ControlSize[SizeCheck][7];
            // The font size comes from the slot. A value still at 0 would be passed to the Font
            // constructor as is.
            btn_RangeSetup.Font = new Font("MS UI Gothic", RangeSetupFont[SizeCheck], FontStyle.Bold);
            cmb_SelectMeasure.Location = ControlLocation[SizeCheck][10];
            cmb_SelectMeasure.Size = ControlSize[SizeCheck][8];

            // The frame corner is set from its reference size, so earlier ratios do not add up.
            frameRightBottomX = 586 * (SizeCheck == 0 ? 1.0f : Wratioh);
            frameRightBottomY = 338 * (SizeCheck == 0 ? 1.0f : Hratioh);
            GPB_ViewReset();

            int[] Btn_id = SelectedButtonList(cmb_SelectionHUB.SelectedIndex);

            // After a return to the reference size the ratios are set back to 1, so the next
            // enlargement divides from a clean state.
            if (SizeCheck == 0)
            {
                Wratioh = 1.0f;
                Hratioh = 1.0f;
            }

            // Only one view is rebuilt, checked in this order: numbers, then graph, then
            // statistics. The graph also needs the selected button list built above.
            if (tsm_NumberView.Checked)
            {
                DGV_Make();
            }
            else if (tsm_GraphView.Checked)
            {
                CRT_Make(Btn_id);
            }
            else if (tsm_StatisticsView.Checked)
            {
                STATDGV_Make();
            }
        }
    }
}
