using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace RSCommunication
{
    /// <summary>
    /// シリアル(USB)通信。受信したバイト列を0xAA～0xABのフレームに切り分けてRcvData_Listに入れる
    /// </summary>
    public class Communication
    {
        public enum DATA_TYPE : byte
        {
            UNIT_INFO = 0x40,
            ASSIGN_PROBE = 0x41,
            MEASUREMENT_CH = 0x48,
            MEASUREMENT = 0x5A,
        }

        public BlockingCollection<byte[]> RcvData_List = new BlockingCollection<byte[]>();
        public bool ReadFlg = false;

        private SerialPort port = new SerialPort();
        private Thread reader;
        private List<byte> RcvData_Array = new List<byte>();
        private bool RcvData_Flg = false;

        public void CommCheck(ref string[] portname)
        {
            portname = SerialPort.GetPortNames();
        }

        public void SerialSetting(string name, int baudRate, int dataBits, int parity, int stopBits, int handshake, int encode)
        {
            SerialClose();
            port.PortName = name;
            port.BaudRate = baudRate;
            port.DataBits = dataBits;
            port.Parity = (Parity)parity;
            port.StopBits = (StopBits)stopBits;
            port.Handshake = (Handshake)handshake;
            port.Encoding = encode == 0 ? Encoding.ASCII : Encoding.GetEncoding(encode);
        }

        public bool SerialOpen()
        {
            try
            {
                SerialClose();
                RcvData_Array.Clear();
                RcvData_Flg = false;
                port.ReadTimeout = 100;
                port.Open();
                // 受信スレッド（Monoでは DataReceived が発生しないため読み込みを回す）
                reader = new Thread(ReadLoop) { IsBackground = true };
                reader.Start();
                return true;
            }
            catch (Exception ex)
            {
                DataConfig.WriteLineFunc(ex.Message);
                return false;
            }
        }

        public void SerialClose()
        {
            try
            {
                if (port.IsOpen) port.Close();
                reader?.Join(1000);
            }
            catch (Exception ex)
            {
                DataConfig.WriteLineFunc(ex.Message);
            }
        }

        public bool SerialWrite(byte[] data)
        {
            ReadFlg = false;
            try
            {
                if (!port.IsOpen) return false;
                port.Write(data, 0, data.Length);
                return true;
            }
            catch (Exception ex)
            {
                DataConfig.WriteLineFunc(ex.Message);
                return false;
            }
        }

        private void ReadLoop()
        {
            byte[] buf = new byte[4096];
            while (port.IsOpen)
            {
                int len;
                try
                {
                    len = port.Read(buf, 0, buf.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception ex)
                {
                    DataConfig.WriteLineFunc(ex.Message);
                    return;
                }
                for (int i = 0; i < len; i++)
                {
                    if (buf[i] == 0xAA) { RcvData_Flg = true; RcvData_Array.Clear(); }
                    if (!RcvData_Flg) continue;
                    RcvData_Array.Add(buf[i]);
                    if (buf[i] == 0xAB)
                    {
                        RcvData_List.TryAdd(RcvData_Array.ToArray());
                        RcvData_Array.Clear();
                        RcvData_Flg = false;
                        ReadFlg = true;
                    }
                }
            }
        }
    }
}
