using System.Drawing;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public partial class FormConnection : Form
    {
        public DataConfig.Dc_Probe[] Probe_Value { get => Probe_Type; set => Probe_Type = value; }
        public DataConfig.Dc_Conn[] HUnit_Value { get => HUnit_Type; set => HUnit_Type = value; }

        #region Variable

        private DataConfig.Dc_Probe[] Probe_Type = new DataConfig.Dc_Probe[DataConfig.MAX_BTNHUB_NUM];
        private DataConfig.Dc_Conn[] HUnit_Type = new DataConfig.Dc_Conn[DataConfig.MAX_BTNHUB_NUM];

        // プローブの接続状態
        private string[] ConnectionStateString = new string[3] { 
            "OK", 
            "NG", 
            "NA" };
        private System.Drawing.Bitmap[] ConnectionStateBitmap = new Bitmap[3] 
        {
            Properties.Resources.ConnectionOK,
            Properties.Resources.ConnectionNG,
            Properties.Resources.ConnectionNA 
        };

        #endregion Variable

        #region FormConnection

        public FormConnection()
        {
            InitializeComponent();

            this.Icon = MultiChannelAnemomaster.Properties.Resources.MultiAnemo;
        }

        private void FormConnection_Load(object sender, System.EventArgs e)
        {

            cmb_SelectionHUB.Items.Clear();
            for (int index = 0; index < DataConfig.MAX_BTNHUB_NUM; index++)
            {
                if (HUnit_Type[index].ID != DataConfig.Normal_Msg_99)
                {
                    cmb_SelectionHUB.Items.Add("HUB " + (index + 1).ToString("00"));
                }
            }
            // With no hub listed there is nothing to select or show.
            if (cmb_SelectionHUB.Items.Count > 0) cmb_SelectionHUB.SelectedIndex = 0;
            btn_detailcheck.Visible = false;
            if (cmb_SelectionHUB.Items.Count > 0) Display();
        }

        /// <summary>The hub shown: the list skips hubs with ID 99, so its entry text names the hub.</summary>
        private int SelectedHub => int.Parse(((string)cmb_SelectionHUB.SelectedItem).Substring(4)) - 1;

        // 切り替えたときの再表示
        private void Display()
        {
            int hub = SelectedHub;
            SerialNolabel.Text = HUnit_Type[hub].SerialNo;

            if (Probe_Type[hub].Connection[0] != 2) lbl_Ch01_Btn.Text = Probe_Type[hub].SerialNo[0].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[0];
            else lbl_Ch01_Btn.Text = "                         ";

            if (Probe_Type[hub].Connection[1] != 2) lbl_Ch02_Btn.Text = Probe_Type[hub].SerialNo[1].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[1];
            else lbl_Ch02_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[2] != 2) lbl_Ch03_Btn.Text = Probe_Type[hub].SerialNo[2].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[2];
            else lbl_Ch03_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[3] != 2) lbl_Ch04_Btn.Text = Probe_Type[hub].SerialNo[3].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[3];
            else lbl_Ch04_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[4] != 2) lbl_Ch05_Btn.Text = Probe_Type[hub].SerialNo[4].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[4];
            else lbl_Ch05_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[5] != 2) lbl_Ch06_Btn.Text = Probe_Type[hub].SerialNo[5].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[5];
            else lbl_Ch06_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[6] != 2) lbl_Ch07_Btn.Text = Probe_Type[hub].SerialNo[6].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[6];
            else lbl_Ch07_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[7] != 2) lbl_Ch08_Btn.Text = Probe_Type[hub].SerialNo[7].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[7];
            else lbl_Ch08_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[8] != 2) lbl_Ch09_Btn.Text = Probe_Type[hub].SerialNo[8].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[8];
            else lbl_Ch09_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[9] != 2) lbl_Ch10_Btn.Text = Probe_Type[hub].SerialNo[9].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[9];
            else lbl_Ch10_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[10] != 2) lbl_Ch11_Btn.Text = Probe_Type[hub].SerialNo[10].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[10];
            else lbl_Ch11_Btn.Text = "                         ";
            if (Probe_Type[hub].Connection[11] != 2) lbl_Ch12_Btn.Text = Probe_Type[hub].SerialNo[11].PadLeft(7, '0') + " " + Probe_Type[hub].ModelName[11];
            else lbl_Ch12_Btn.Text = "                         ";

            lbl_01State.Text = ConnectionStateString[Probe_Type[hub].Connection[0]];
            lbl_02State.Text = ConnectionStateString[Probe_Type[hub].Connection[1]];
            lbl_03State.Text = ConnectionStateString[Probe_Type[hub].Connection[2]];
            lbl_04State.Text = ConnectionStateString[Probe_Type[hub].Connection[3]];
            lbl_05State.Text = ConnectionStateString[Probe_Type[hub].Connection[4]];
            lbl_06State.Text = ConnectionStateString[Probe_Type[hub].Connection[5]];
            lbl_07State.Text = ConnectionStateString[Probe_Type[hub].Connection[6]];
            lbl_08State.Text = ConnectionStateString[Probe_Type[hub].Connection[7]];
            lbl_09State.Text = ConnectionStateString[Probe_Type[hub].Connection[8]];
            lbl_10State.Text = ConnectionStateString[Probe_Type[hub].Connection[9]];
            lbl_11State.Text = ConnectionStateString[Probe_Type[hub].Connection[10]];
            lbl_12State.Text = ConnectionStateString[Probe_Type[hub].Connection[11]];

            pcb_01.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[0]];
            pcb_02.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[1]];
            pcb_03.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[2]];
            pcb_04.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[3]];
            pcb_05.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[4]];
            pcb_06.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[5]];
            pcb_07.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[6]];
            pcb_08.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[7]];
            pcb_09.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[8]];
            pcb_10.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[9]];
            pcb_11.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[10]];
            pcb_12.Image = ConnectionStateBitmap[Probe_Type[hub].Connection[11]];
        }

        // [Btn] 閉じるボタンをクリックしたとき
        private void Btn_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        // [Lbl] プローブチャンネルをクリックしたとき
        private void LabelClick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Label lbl = (System.Windows.Forms.Label)sender;
            int HUBNo = SelectedHub;
            int ProbeNo = lbl.TabIndex;
            int chOffsetNum = 0; // Ch番号を決めるオフセット数値

            // 接続されているプローブが接続されていない場合
            for (int i = 0; i < ProbeNo; i++)
            {
                if (Probe_Type[HUBNo].Connection[i] == 2) // 接続されていないChがあった場合
                {
                    chOffsetNum++;
                }
            }
            ProbeNo -= chOffsetNum;

            // プローブが接続されていないチャンネルは別ウィンドウを表示しない
            if (lbl.Text == "                         ") return;

            // プローブ詳細を表示
            FormConnectionDetails frm_Details = new FormConnectionDetails(HUBNo, ProbeNo, this.HUnit_Type, this.Probe_Type);
            frm_Details.ShowDialog();
            frm_Details.Dispose();
        }

        #endregion FormConnection

        private void FormConnection_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == System.Windows.Forms.Keys.D) && e.Control)
            {
                btn_detailcheck.Visible = !btn_detailcheck.Visible;
            }
        }

        private void Btn_detailcheck_Click(object sender, System.EventArgs e)
        {
            FormErrorState frm_errorState = new FormErrorState();
            frm_errorState.ShowDialog();
            frm_errorState.Dispose();
        }

        private void Cmb_SelectionHUB_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Display();
        }
    }
}
