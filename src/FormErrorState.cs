using System.Drawing;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// 通信の状態（接続状態画面の詳細ボタンから表示）
    /// </summary>
    public class FormErrorState : Form
    {
        public FormErrorState()
        {
            Text = "通信状態";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 160);

            TextBox txb_State = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };
            txb_State.Lines = new[]
            {
                "通信方式: " + (DataConfig.flg_ComSet ? "USB " + DataConfig.DC_USB_Port : "LAN " + DataConfig.DC_LAN_IpAddress + ":" + DataConfig.DC_LAN_Port),
                "接続: " + (DataConfig.flg_Connection ? "接続中" : "未接続"),
                "ユニット数: " + DataConfig.ComposiArray.Count,
                "無線グループ数: " + DataConfig.WirelessFlg,
                "デモモード: " + (DataConfig.flg_DemoMode ? "ON" : "OFF"),
            };
            Button btn_Close = new Button { Text = "閉じる", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(txb_State);
            Controls.Add(btn_Close);
            AcceptButton = btn_Close;
        }
    }
}
