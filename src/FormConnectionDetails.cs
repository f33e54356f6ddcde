using System.Drawing;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    /// <summary>
    /// 接続状態画面で選択したプローブの詳細
    /// </summary>
    public class FormConnectionDetails : Form
    {
        private static readonly string[] StateText = { "接続", "異常", "未接続" };

        /// <param name="hubNo">HUBの並び順</param>
        /// <param name="probeNo">接続されているプローブの中での順番</param>
        public FormConnectionDetails(int hubNo, int probeNo, DataConfig.Dc_Conn[] hUnit, DataConfig.Dc_Probe[] probe)
        {
            DataConfig.Dc_Probe p = probe[hubNo];
            int ch = 0;
            for (int n = 0; ch < p.Connection.Length; ch++)
            {
                if (p.Connection[ch] != 2 && n++ == probeNo) break;
            }

            Text = "プローブ詳細";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 250);

            ListView list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            list.Columns.Add("", 120);
            list.Columns.Add("", 220);
            string[,] rows =
            {
                { "HUB", "HUB " + (hubNo + 1).ToString("00") + "  S/N " + hUnit[hubNo].SerialNo },
                { "チャンネル", "Ch " + (ch + 1).ToString("00") },
                { "シリアル番号", p.SerialNo[ch] },
                { "モデル名", p.ModelName[ch] },
                { "ファームウェア", p.FirmVer[ch] },
                { "校正日", p.CalibDate[ch] },
                { "計測項目", p.Type[ch] },
                { "風速レンジ", p.VR_D[ch] + " - " + p.VR_U[ch] },
                { "温度レンジ", p.TR_D[ch] + " - " + p.TR_U[ch] },
                { "湿度レンジ", p.HR_D[ch] + " - " + p.HR_U[ch] },
                { "状態", StateText[p.Connection[ch]] },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                list.Items.Add(new ListViewItem(new[] { rows[i, 0], rows[i, 1] }));
            }

            Button btn_Close = new Button { Text = "閉じる", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(list);
            Controls.Add(btn_Close);
            AcceptButton = btn_Close;
        }
    }
}
