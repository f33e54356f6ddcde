/*
 * Keeps one TCP connection to the device and exchanges framed commands over it. Connect starts
 * AcceptMessage on a long-running task, which passes arriving bytes to DataList. DataList
 * assembles frames from 0xAA to 0xAB and queues them in RcvData_TCP. Read takes the next queued
 * frame while that task runs, and Write_Read_Data sends a command, waits, reads, and tries up to
 * three times in all. Timeouts are counted in the shared Timeup field, which timer callbacks
 * increment.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Permissions;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    class TCPSocket
    {
        public Socket clientSocket;
        public Thread thread;
        public NetworkStream netStream;

        /// <summary>
        /// Reset and incremented from both the Read timer and the Write_Read_Data timer, so during
        /// Write_Read_Data both timers advance it.
        /// </summary>
        private int Timeup;
        private const int TimeoutCnt = 3;
        /// <summary>
        /// The partial frame and its in-frame flag persist across DataList calls, so a frame split
        /// over several socket reads is joined.
        /// </summary>
        public List<byte> RcvData_Array = new List<byte>();    //受信(リードデータ)
        public bool RcvData_Flg = false;
        public byte[] buffer = new byte[4096];			//受信データ
        /// <summary>
        /// Holds completed frames, produced by the receive task and consumed by Read.
        /// </summary>
        public BlockingCollection<byte[]> RcvData_TCP = new BlockingCollection<byte[]>();
        public bool running = false;
        Task RcvTask = null;

        public bool Connect(string serverIP, int serverPort)
        {
            IPAddress ipAddress = IPAddress.Parse(serverIP);
            IPEndPoint remoteEp = new IPEndPoint(ipAddress, serverPort);
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Disables Nagle buffering so that short commands are sent at once.
            clientSocket.NoDelay = true;
            try
            {
                clientSocket.Connect(remoteEp);
                netStream = new NetworkStream(clientSocket);
                // ReadTimeout is in milliseconds, so reads on this stream wait 3 ms.
                netStream.ReadTimeout = TimeoutCnt;
                // Set before the task starts so that AcceptMessage does not exit at once; it also
                // switches Read over to the queue.
                running = true; // 受信実行時の変数のチェック用
                RcvTask = Task.Factory.StartNew(AcceptMessage, TaskCreationOptions.LongRunning);

                DataConfig.WriteLineFunc("Socket connect 成功");
                return true;
            }
            catch
            {
                DataConfig.WriteLineFunc("Socket connect 失敗...");
                clientSocket.Close();
                return false;
            }
        }

        public void Disconnect()
        {
            try
            {
                // The socket is closed before running is cleared. The receive loop then ends
                // through its catch once Connected is false, or at its next check of running.
                clientSocket.Shutdown(SocketShutdown.Both);
                clientSocket.Close();
                running = false;
                RcvTask = null;
                System.Threading.Thread.Sleep(500);

                DataConfig.WriteLineFunc("Socket close 成功");
            }
            catch
            {
                DataConfig.WriteLineFunc("Socket close 失敗...");
            }
        }

        #region 受信データ
        /// <summary>
        /// Replaces bReadDataBuf with a new array of 0xFF, which stays when no reply comes, and
        /// polls until one Read returns data or Timeup exceeds 3. A single Read may return fewer
        /// bytes than requested. While the background task reads the stream, its next frame is
        /// the reply.
        /// </summary>
        public byte[] Read(ref byte[] bReadDataBuf, int WriteBytesLength)
        {
            bReadDataBuf = Enumerable.Repeat((byte)0xFF, WriteBytesLength).ToArray();
            int iReadIndex = 0;
            // The timer's due time of 0 makes the first tick immediate, so with only this timer
            // running the loop gives up after about three seconds.
            Timeup = 0;
            System.Threading.TimerCallback timeCallback = new System.Threading.TimerCallback(TimeUpCnt);
            System.Threading.Timer Timer = new System.Threading.Timer(timeCallback, null, 0, 1000);

            while (true)
            {
                try
                {
                    // The loop polls without pausing and wraps the socket in a new stream on every
                    // pass.
                    NetworkStream rcvStream = new NetworkStream(clientSocket);

                    if (running)
                    {
                        // The queued frame replaces the buffer, so the returned array has the
                        // frame's length rather than WriteBytesLength.
                        if (RcvData_TCP.TryTake(out byte[] frame)) { bReadDataBuf = frame; iReadIndex = frame.Length; }
                    }
                    else if (rcvStream.DataAvailable)
                    {
                        // Used only while the receive task is stopped; a zero-byte read keeps the
                        // loop going until the timeout.
                        iReadIndex = rcvStream.Read(bReadDataBuf, 0, bReadDataBuf.Length);
                        Application.DoEvents();
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    DataConfig.WriteLineFunc("配列長さを超過しています...");
                }
                catch
                {
                    DataConfig.WriteLineFunc("AcceptMessage失敗...");
                }
                if (iReadIndex != 0)
                {
                    break;
                }
                if (Timeup > TimeoutCnt)
                {
                    DataConfig.WriteLineFunc("AcceptMessageタイムアウト...");

                    break;
                }
            }

            Timer.Dispose();
            return bReadDataBuf;
        }

        public bool SendData(byte[] cWriteDataBuf, int WriteDataLength)
        {
            bool bRet = false;

            try
            {
                NetworkStream netStream = new NetworkStream(clientSocket);
                netStream.WriteTimeout = 1000;
                netStream.Write(cWriteDataBuf, 0, WriteDataLength);

                bRet = true;
            }
            catch (Exception ex)
            {
                DataConfig.WriteLineFunc(ex.ToString());
            }
            return bRet;
        }
        #endregion

        /// <summary>
        /// Returns true as soon as a reply passes ErrorCheck, with at most three sends. If
        /// clientSocket is null, nothing is sent and false is returned after three passes.
        /// </summary>
        public bool Write_Read_Data(byte[] cWriteDataBuf, int iWriteDataLength, ref byte[] bReadDataBuf, int iReadDataLength,int WaitTime)
        {
            bool bRet = false;
            int TryCnt = 0;

            Timeup = 0;
            System.Threading.TimerCallback timeCallback = new System.Threading.TimerCallback(TimeUpCnt);
            System.Threading.Timer Timer = new System.Threading.Timer(timeCallback, null, 0, 100);

            do
            {
                TryCnt++;
                // The buffer is refilled with 0xFF before each attempt, the value ErrorCheck
                // treats as no reply.
                bReadDataBuf = Enumerable.Repeat((byte)0xFF, iReadDataLength).ToArray();
                if (clientSocket != null)
                {                   
                    SendData(cWriteDataBuf, iWriteDataLength);
                    // WaitTime is in milliseconds and elapses before Read starts polling.
                    System.Threading.Thread.Sleep(WaitTime);
                    Read(ref bReadDataBuf, iReadDataLength);

                    bRet = ErrorCheck(cWriteDataBuf, bReadDataBuf);
                }
            } while ((bRet == false) && (TryCnt < 3));

            Timer.Dispose();            
            return bRet;
        }

        /// <summary>
        /// Copies bytes from each 0xAA through the next 0xAB into RcvData_Array and queues each
        /// completed frame; bytes outside a frame are dropped. Example: the chunks AA 04 20 and 01
        /// C1 C2 AB yield one 7-byte frame on the second call.
        /// </summary>
        public void DataList(byte[] RecvData)
        {
            int i = 0;
            while (i < RecvData.Length)
            {
                if (RecvData[i] == 0xAA)
                {
                    RcvData_Flg = true;
                }
                if (RcvData_Flg == true)
                {
                    RcvData_Array.Add(RecvData[i]);
                }
                try
                {
                    if (RcvData_Flg == true && RecvData[i] == 0xAB )
                    {
                        // Logs the result of TryAdd as True or False.
                        DataConfig.WriteLineFunc(RcvData_TCP.TryAdd(RcvData_Array.ToArray()).ToString());
                        RcvData_Array = new List<byte>();
                        RcvData_Flg = false;
                    }
                }
                catch
                {
                    RcvData_Array.Clear();
                }
                i++;
            }
        }

        public void TimeUpCnt(Object o)
        {
            Timeup++;
        }

        /// <summary>
        /// The result depends only on the read buffer: it passes when the buffer holds more than
        /// one byte and its first byte is not the 0xFF filler.
        /// </summary>
        private bool ErrorCheck(byte[] cWriteDataBuf, byte[] bReadDataBuf)
        {
            bool bRet = false;

            if (bReadDataBuf.Length == 0)
            {
                return bRet;
            }
            else
            {
                if ((bReadDataBuf.Length > 1) && (bReadDataBuf[0] != 0xFF))
                {
                    bRet = true;
                }
                else
                {
                    bRet = false;
                }
                return bRet;
            }
        }


        
        /// <summary>
        /// Runs until running is false, polling DataAvailable without pausing and reading at most
        /// 4096 bytes at a time.
        /// </summary>
        public void AcceptMessage()
        {
            
            while (running == true)
            {
                try
                {
                    if (netStream.DataAvailable)
                    {
                        var bytes = netStream.Read(buffer, 0, buffer.Length);

                        // Only the bytes actually read are passed on, and the buffer is then
                        // replaced by a fresh 4096-byte array.
                        DataList(buffer.Take(bytes).ToArray());

                        buffer = new byte[4096];
                        Application.DoEvents();
                    }
                }
                catch
                {
                    // Errors are ignored while the socket is still connected; the loop returns
                    // here only once it is disconnected.
                    if (clientSocket.Connected == false) return;                   
                }
            }           
        }
    }
}
