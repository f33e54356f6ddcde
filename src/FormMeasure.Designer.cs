using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    public partial class FormMeasure
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsm_File;
        private System.Windows.Forms.ToolStripMenuItem tsm_FileNew;
        private System.Windows.Forms.ToolStripMenuItem tsm_FileOpen;
        private System.Windows.Forms.ToolStripMenuItem tsm_FileSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsm_Exit;
        private System.Windows.Forms.ToolStripMenuItem tsm_ViewSelect;
        private System.Windows.Forms.ToolStripMenuItem tsm_NumberView;
        private System.Windows.Forms.ToolStripMenuItem tsm_GraphView;
        private System.Windows.Forms.ToolStripMenuItem tsm_StatisticsView;
        private System.Windows.Forms.ToolStripMenuItem tsm_Connection;
        private System.Windows.Forms.ToolStripMenuItem tsm_ConnectionState;
        private System.Windows.Forms.ToolStripMenuItem tsm_Setup;
        private System.Windows.Forms.ToolStripMenuItem tsm_MeasureSetup;
        private System.Windows.Forms.ToolStripMenuItem tsm_AnalogSetup;
        private System.Windows.Forms.ToolStripMenuItem Tsm_commnucationSetup;
        private System.Windows.Forms.ToolStripMenuItem tsm_Help;
        private System.Windows.Forms.ToolStripMenuItem tsm_VersionInfo;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripMenuItem tsm_ConnectionInfo;
        private System.Windows.Forms.GroupBox gpb_Operation;
        private System.Windows.Forms.Button btn_NonSelected;
        private System.Windows.Forms.Button btn_AllSelect;
        private System.Windows.Forms.Button btn_StartStop;
        private System.Windows.Forms.ComboBox cmb_SelectionHUB;
        private System.Windows.Forms.Button btn_RangeSetup;
        private System.Windows.Forms.CheckBox ckb_H;
        private System.Windows.Forms.CheckBox ckb_T;
        private System.Windows.Forms.CheckBox ckb_V;
        private System.Windows.Forms.GroupBox gpb_MeasuredValueView;
        private System.Windows.Forms.ComboBox cmb_SelectMeasure;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Timer upKeepTimer;

        //コードで作成する表示部品
        private DataGridView[] dataGridView;
        private Label[] lbl_Kind;
        private List<PointF>[] pointList;
        private List<float>[,] pointVDataList;
        private List<float>[,] pointTDataList;
        private List<float>[,] pointHDataList;

        private TimerClass MeasureTimer;
        private System.Windows.Forms.Timer CheckTimer;
        private DateTime StartTime;
        private DateTime EndTime;
        public static int SampleCntMax = 65535;
        private IntPtr handle;
        private Task DataReqTsk;

        //プローブの接続状態 0:OK 1:NG 2:NA
        private enum attribution { Miss = 0, measure = 1, Invalid = 2 }

        private const int WM_NCDESTROY = 0x82;

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr User32FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr User32SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// タイトルが一致するウィンドウを探す（user32が無い環境では開いているフォームから探す）
        /// </summary>
        private static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            try
            {
                return User32FindWindow(lpClassName, lpWindowName);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Text == lpWindowName) return form.Handle;
                }
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// このプロセスのフォームはフォーム自身で閉じ、それ以外のウィンドウだけuser32へ送る
        /// </summary>
        private static IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            if (Msg == WM_NCDESTROY && Control.FromHandle(hWnd) is Form form)
            {
                form.BeginInvoke((Action)form.Close);
                return IntPtr.Zero;
            }
            try
            {
                return User32SendMessage(hWnd, Msg, wParam, lParam);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                return IntPtr.Zero;
            }
        }
    }
}
