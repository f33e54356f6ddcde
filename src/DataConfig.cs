using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

/// <summary>
/// 共通設定・定数・計測中の共有データ
/// </summary>
public static class DataConfig
{
    public const int MAX_BTNHUB_NUM = 12;
    public const int SEC_15000 = 15000;
    public const int SEC1000 = 1000;
    public const int MIL100 = 100;
    public const int MIL500 = 500;
    public const int MILISECOND500 = 500;
    public const int MAX_1 = 1;
    public const int MAX_5 = 5;
    public const int MAX_10 = 10;
    public const int ARRAY3 = 3;
    public const int ARRAY8 = 8;
    public const int VAL128 = 128;
    public const int Normal_Msg_99 = 99;
    public const int DATACOUNT_FEEM8 = 8;

    public enum ConnectStatus { NoActive = 0, PowerOff = 2 }
    public enum ConnectType { A_UNIT1 = 3 }
    public enum ConnectCount { CASH_13 = 13 }
    public enum Measurement { Wind = 0, Temp = 1, Humi = 2 }
    public enum MeasureUnitW { MPS = 0, FPM = 1 }
    public enum SHIFT { EIGHT = 8 }

    //グラフ縦軸の手動レンジ（先頭の数値がフルスケール）
    public static string[] Item_MS = { "5 m/s", "10 m/s", "20 m/s", "30 m/s", "50 m/s" };
    public static string[] Item_FPM = { "1000 FPM", "2000 FPM", "4000 FPM", "6000 FPM", "10000 FPM" };
    public static string[] Item_C = { "60 ℃", "100 ℃", "120 ℃" };
    public static string[] Item_F = { "140 ℉", "212 ℉", "248 ℉" };

    public struct Dc_Probe
    {
        public int[] ID, CH, VRange, TRange, HRange, Connection;
        public string[] SerialNo, FirmVer, ModelName, CalibDate, Type;
        public double[] VR_D, VR_U, VT_D, VT_U, TR_D, TR_U, HR_D, HR_U;
    }

    public struct Dc_Conn
    {
        public int ID;
        public int Type;
        public string SerialNo;
        public string FWVer;
    }

    public static List<int> ComposiArray = new List<int>();
    public static List<int> ComposiCheck = new List<int>();
    public static List<int[,]> probe_dp = new List<int[,]>();
    public static bool[,] SaveBtnColor = new bool[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static int WirelessFlg = 0;

    //通信設定 true:USB false:LAN
    public static bool flg_ComSet = true;
    public static bool flg_Connection = false;
    public static bool flg_DemoMode = false;
    public static string DC_LAN_IpAddress = "192.168.1.0";
    public static string DC_LAN_Port = "9000";
    public static string DC_USB_Port = "";
    public static string File_Directory = "";

    //計測設定
    public static int GRAPHXMAXI = 60;
    public static decimal dc_SamplingInterval = 0.1m;
    public static decimal dc_SamplingNumber = 1;
    public static decimal dc_SamplingTime = 0.1m;
    public static decimal dc_AverageMode = 1;
    public static int dc_WindSpeedUnit = 0;
    public static int dc_TempratureUnit = 0;
    public static int dc_flg_AverageMode = 0;
    public static int dc_flg_Trigger = 0;
    public static int dc_flg_MeasureSave = 0;
    public static int dc_AutoManual = 0;
    public static int dc_SelectionIndexV = 0;
    public static int dc_SelectionIndexT = 0;
    public static int dc_Xaxis_Minimum = 0;
    public static int dc_Xaxis_Maximum = 1000;

    //アナログ出力設定
    public static int[,] dc_HUBNum = new int[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static int[,] dc_ChaNum = new int[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static int[,] dc_VTHNum = new int[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static int[,] dc_ANA_IV = new int[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static int[,] dc_Range = new int[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static bool[,] dc_Checked = new bool[MAX_BTNHUB_NUM, MAX_BTNHUB_NUM];
    public static bool[] dc_AnaFlg = new bool[MAX_BTNHUB_NUM];

    /// <summary>
    /// 未保存の変更がある画面を閉じる時の確認
    /// </summary>
    public static DialogResult DC_NonSaveDialog()
    {
        return MessageBox.Show(MultiChannelAnemomaster.Properties.Resources.MSG_SAVE,
                               MultiChannelAnemomaster.Properties.Resources.MSG_SAVE_TITLE,
                               MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
    }

    //デバッグ出力
    public static void WriteLineFunc(string str)
    {
        Debug.WriteLine(str);
    }

    public static void WriteFunc(string str)
    {
        Debug.Write(str);
    }
}
