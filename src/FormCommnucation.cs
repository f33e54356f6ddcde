/*
 * A settings dialog that chooses WiFi or Ethernet communication and edits the LAN address held in
 * the shared DataConfig settings. On load it copies DataConfig into the controls, splitting a
 * stored dotted address across four octet boxes. The octet boxes share handlers that take only
 * digits and backspace, select their text on entry, move focus on once full, and clamp to 0–255 on
 * leaving. OK writes the choice back to DataConfig and closes with DialogResult.OK, while Cancel
 * closes without touching DataConfig.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using RSCommunication;

namespace MultiChannelAnemomaster
{
    public partial class FormCommnucation : Form
    {
        const int PORT_MIN = 0;
        const int PORT_MAX = 65535;
        const int ADDRT_MIN = 0;
        const int ADDR_MAX = 255;

        public FormCommnucation()
        {
            InitializeComponent();
            Icon = Properties.Resources.MultiAnemo;
        }

        private void FormCommnucation_Load(object sender, EventArgs e)
        {
            // The host name and port boxes are always hidden, yet the port text is still loaded
            // here and saved on OK.
            lbl_HostName.Visible = false;
            txb_HostName.Visible = false;
            lbl_Port.Visible = false;
            txb_Port.Visible = false;

            //通信設定
            if (DataConfig.flg_ComSet == true)
            {
                rbtn_WiFi.Checked = true;
            }
            else
            {
                rbtn_Ethernet.Checked = true;
            }
            txb_Port.Text = DataConfig.DC_LAN_Port;
            IPAddress ip;
            // TryParse also accepts short forms such as "10.1", so the four-part split check is
            // what decides whether the octet boxes are filled; otherwise they keep their designer
            // text.
            if (IPAddress.TryParse(DataConfig.DC_LAN_IpAddress, out ip))
            {
                string[] address;
                address = DataConfig.DC_LAN_IpAddress.Split('.');
                if (address.Length == 4)
                {
                    txb_IPAddress1.Text = address[0];
                    txb_IPAddress2.Text = address[1];
                    txb_IPAddress3.Text = address[2];
                    txb_IPAddress4.Text = address[3];
                }
            }
        }

        //IPアドレスの部分の入力処理
        private void Number_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits fall through unhandled and backspace returns early, so both reach the box;
            // every other key is swallowed by setting Handled.
            if ('0' <= e.KeyChar && '9' >= e.KeyChar)
            {

            }
            else
            {
                if ('\b' == e.KeyChar)
                {
                    return;
                }
                e.Handled = true;
            }
        }

        //IPアドレスの部分の入力処理
        private void Number_Enter(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Text.Length > 0)
            {
                t.SelectAll();
            }
        }

        private void Address_Leave(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            // Clamping examples: "300" becomes "255", "-1" is impossible via keys, and an empty
            // box fails TryParse inside IsRange and so becomes "255".
            string s = IsRange(t.Text, ADDRT_MIN, ADDR_MAX);
            if (s != t.Text)
            {
                t.Text = s;
            }
        }

        private void Address_TextChanged(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            string s = t.Text;
            // MaxLength comes from the resources; reaching it moves focus forward in tab order,
            // wrapping past the last control.
            if (s.Length == t.MaxLength)
            {
                this.SelectNextControl((Control)sender, true, true, true, true);
            }
        }

        /// <summary>
        /// Returns false on an empty box, which stops the &amp;&amp; chain in btn_OK_Click;
        /// otherwise it rewrites the text without leading zeros, e.g. "007" becomes "7".
        /// </summary>
        private bool AddChk(TextBox txb)
        {
            if (txb.Text == "")
            {
                return false;
            }
            int a = 0;
            a = int.Parse(txb.Text);            
            txb.Text = (a).ToString();
            return true;
        }

        private void Txb_Port_Leave(object sender, EventArgs e)
        {
            string s = IsRange(txb_Port.Text, PORT_MIN, PORT_MAX);
            if (s != txb_Port.Text)
            {
                txb_Port.Text = s;
            }
        }

        /// <summary>
        /// Non-numeric text returns the upper bound; numbers below from or above to return that
        /// bound; in-range text is returned unchanged.
        /// </summary>
        private string IsRange(string text, int from, int to)
        {
            int num;
            if (!int.TryParse(text, out num)) return to.ToString();
            int a = int.Parse(text);
            if (from > a)
            {
                return from.ToString();
            }
            else if (a > to)
            {
                return to.ToString();
            }
            else return text;
        }

        /// <summary>
        /// Wired to CheckedChanged on both radio buttons, so it runs twice per switch; the result
        /// depends only on whether Ethernet is checked.
        /// </summary>
        private void LanSetUp(object sender, EventArgs e)
        {
            if (rbtn_Ethernet.Checked != true)
                {
                    txb_Port.Enabled = false;
                    txb_IPAddress1.Enabled = false;
                    txb_IPAddress2.Enabled = false;
                    txb_IPAddress3.Enabled = false;
                    txb_IPAddress4.Enabled = false;
                }
                else
                {
                    txb_Port.Enabled = true;
                    txb_IPAddress1.Enabled = true;
                    txb_IPAddress2.Enabled = true;
                    txb_IPAddress3.Enabled = true;
                    txb_IPAddress4.Enabled = true;
                }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (rbtn_WiFi.Checked == true)
            {
                //通信設定
                DataConfig.flg_ComSet = true;
                        
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if(rbtn_Ethernet.Checked == true)
            {
                // A fresh Communication instance closes the serial link and the form is disabled
                // before the new LAN settings are stored.
                Communication comm = new Communication();               
                comm.SerialClose();
                this.Enabled = false;

                //通信設定
                DataConfig.DC_LAN_Port = txb_Port.Text;
                // The stored address is only rebuilt when all four boxes are non-empty; otherwise
                // the previous address stays, though the port and flag are still saved.
                if (AddChk(txb_IPAddress1)
                    && AddChk(txb_IPAddress2)
                    && AddChk(txb_IPAddress3)
                    && AddChk(txb_IPAddress4))
                {
                    DataConfig.DC_LAN_IpAddress = txb_IPAddress1.Text + ".";
                    DataConfig.DC_LAN_IpAddress = DataConfig.DC_LAN_IpAddress + txb_IPAddress2.Text + ".";
                    DataConfig.DC_LAN_IpAddress = DataConfig.DC_LAN_IpAddress + txb_IPAddress3.Text + ".";
                    DataConfig.DC_LAN_IpAddress += txb_IPAddress4.Text;
                }
                DataConfig.flg_ComSet = false;               
                
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {            
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormCommnucation_Shown(object sender, EventArgs e)
        {
            // Puts focus on OK when the dialog first appears, so Enter confirms the loaded
            // settings.
            this.btn_OK.Focus();
        }
    }
}
