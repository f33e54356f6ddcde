/*
 * Builds and decodes the framed binary messages sent over the RS485 link. An outgoing frame holds
 * the header 0xAA, a length byte, a command byte and its data, then a CRC over those bytes and the
 * tail 0xAB. The bytes 0xAA, 0xA9 and 0xAB are escaped everywhere between the header and the tail.
 * On receipt, Data_Cutting splits a byte stream into frames at each 0xAA, and Retrieve_Data undoes
 * the escaping, checks the CRC and turns the payload of each known command into strings. The 0x48
 * and 0xB3 replies are scaled with decimal-place tables that earlier 0x41 replies appended to
 * DataConfig.probe_dp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;

namespace MultiChannelAnemomaster
{
    class RS485Command
    {
        /// <summary>
        /// Start-of-frame marker written at index 0 of every outgoing frame; Retrieve_Data checks
        /// index 0 for the same value and Data_Cutting splits on it.
        /// </summary>
        private const byte Header = 0xAA;
        /// <summary>
        /// Escape pairs: a reserved byte is replaced by 0xA9 and a code (0x01 for 0xAA, 0x00 for
        /// 0xA9, 0x02 for 0xAB). This keeps the header and tail values out of the frame body and
        /// leaves the escape byte itself unambiguous.
        /// </summary>
        byte[] ChgAA_A9 = { 0xA9, 0x01 };  //0xAA
        byte[] ChgA9_A9 = { 0xA9, 0x00 };  //0xA9
        byte[] ChgAB_A9 = { 0xA9, 0x02 };  //0xAB

        /// <summary>
        /// CRC16 returns the checksum as a hex string, which StringToBytes turns into bytes; on
        /// both sending and receiving only the first two of them form the CRC field.
        /// </summary>
        CRC_Calc.CRC16_CCITTCalc CRCCalc = new CRC_Calc.CRC16_CCITTCalc();
        CRC_Calc.CRC16Calc CRCCalc16 = new CRC_Calc.CRC16Calc();

        /// <summary>
        /// String→Byte数配列に変換
        /// </summary>
        /// <param name="str">string文字列</param>
        /// <returns>Byte配列</returns>
        public Byte[] StringToBytes(String str)
        {
            // Parses the string two hex characters at a time, so "1A2B" gives {0x1A, 0x2B}. A
            // trailing odd character is dropped by the integer division, a non-hex pair makes
            // Convert.ToByte throw FormatException, and a null string throws
            // NullReferenceException.
            List<byte> Data = new List<byte>();

            for (int i = 0; i < str.Length / 2; i++)
            {
                Data.Add(Convert.ToByte(str.Substring(i * 2, 2), 16));
            }
            return Data.ToArray();
        }

        /// <summary>
        /// Dataの置き換え
        /// byte 0xAAをチェンジして送信します
        /// byte 0xA9をチェンジして送信します
        /// byte 0xABをチェンジして送信します
        /// </summary>
        /// <param name="ChgData"></param>
        /// <returns></returns>
        public byte[] DataChg(byte[] ChgData)
        {
            // Escapes every byte except the first and the last, which are copied unchanged so the
            // 0xAA header and 0xAB tail survive. Example: AA 05 AA 12 AB becomes AA 05 A9 01 12
            // AB, which is one byte longer for each reserved byte. An empty array throws
            // IndexOutOfRangeException at ChgData[0].
            List<byte> Data = new List<byte>();

            Data.Add(ChgData[0]);
            for (int i = 1; i < ChgData.Length - 1; i++)
            {
                if (ChgData[i] == 0xAA)
                {
                    Data.Add(ChgAA_A9[0]);
                    Data.Add(ChgAA_A9[1]);
                }
                else if (ChgData[i] == 0xA9)
                {
                    Data.Add(ChgA9_A9[0]);
                    Data.Add(ChgA9_A9[1]);
                }
                else if (ChgData[i] == 0xAB)
                {
                    Data.Add(ChgAB_A9[0]);
                    Data.Add(ChgAB_A9[1]);
                }
                else
                {
                    Data.Add(ChgData[i]);
                }
            }
            Data.Add(ChgData[ChgData.Length - 1]);

            return Data.ToArray();
        }

        /// <summary>
        /// Dataのbyte置き換えを戻す
        /// </summary>
        /// <param name="ChgData"></param>
        /// <returns></returns>
        public byte[] DataReChg(byte[] ChgData)
        {
            // Reverses DataChg. Inside the body, each 0xA9 followed by 0x01, 0x00 or 0x02
            // collapses back to 0xAA, 0xA9 or 0xAB, and i skips the code byte. A 0xA9 followed by
            // any other byte is copied unchanged, and the first and last bytes are copied as they
            // are.
            List<byte> Data = new List<byte>();

            Data.Add(ChgData[0]);
            for (int i = 1; i < ChgData.Length - 1; i++)
            {
                if ((ChgData[i] == ChgAA_A9[0]) && (ChgData[i + 1] == ChgAA_A9[1]))
                {
                    Data.Add(0xAA);
                    i++;
                }
                else if ((ChgData[i] == ChgA9_A9[0]) && (ChgData[i + 1] == ChgA9_A9[1]))
                {
                    Data.Add(0xA9);
                    i++;
                }
                else if ((ChgData[i] == ChgAB_A9[0]) && (ChgData[i + 1] == ChgAB_A9[1]))
                {
                    Data.Add(0xAB);
                    i++;
                }
                else
                {
                    Data.Add(ChgData[i]);
                }
            }
            Data.Add(ChgData[ChgData.Length - 1]);

            return Data.ToArray();
        }

        
        /// <summary>
        /// ビッグエンディアン、リトルエンディアンの変換
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        private byte[] Byte_Reverse(byte[] Data)
        {
            // Reverses the array in place on little-endian hosts and returns the same array, so
            // BitConverter reads the frame's big-endian bytes. For example, {0x01, 0x2C} becomes
            // {0x2C, 0x01} and ToUInt16 gives 300. The argument itself is changed as well as
            // returned.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(Data);

            return Data;
        }

        /// <summary>
        /// 送信コマンド作成
        /// </summary>
        /// <param name="Length"></param>
        /// <param name="Command"></param>
        /// <param name="SendData"></param>
        /// <returns></returns>
        public byte[] SendCommand(int Length, byte Command, byte[] SendData)
        {
            int Length_Cnt = 0;
            // Length is the frame size before the CRC and tail: header, length byte, command and
            // data. SendData must fit in Length - 3 bytes or the copy throws
            // IndexOutOfRangeException; unfilled bytes stay 0 and are still covered by the CRC.
            byte[] SendBuf = new byte[Length];

            SendBuf[0] = Header;
            // Convert.ToByte throws OverflowException for a Length above 255, so only the one-byte
            // length form is produced here.
            SendBuf[1] = Convert.ToByte(Length);
            SendBuf[2] = Command;
            for (int i = 0; i < SendData.Length; i++)
                SendBuf[3 + i] = SendData[i];

            // The CRC covers the unescaped bytes because DataChg runs afterwards, which is why
            // Retrieve_Data must undo the escaping before checking it.
            string strData = CRCCalc.CRC16(SendBuf);
            byte[] CRCBytes = StringToBytes(strData);

            // For Length above 0xFC (252), two extra bytes are inserted before the CRC and stay 0;
            // otherwise the CRC follows the data directly.
            if (Length > 0xFC)
                Length_Cnt = 5;
            else
                Length_Cnt = 3;

            // Example: Length 4, Command 0x20 and SendData {0x01} give AA 04 20 01, which is
            // resized to 7 bytes and then receives CRC1, CRC2 and AB at indices 4, 5 and 6.
            Array.Resize(ref SendBuf, Length + Length_Cnt);

            SendBuf[Length + Length_Cnt - 3] = CRCBytes[0];                //CRC1
            SendBuf[Length + Length_Cnt - 3 + 1] = CRCBytes[1];                //CRC2
            SendBuf[Length + Length_Cnt - 3 + 2] = 0xAB;                //Tail
           
            // Escaping runs last, so it covers the length byte, data and CRC but leaves the header
            // and tail untouched; the result can therefore be longer than Length + 3.
            SendBuf = DataChg( SendBuf);

            return SendBuf;
         }

        /// <summary>
        /// 受信データの読み込み 
        /// </summary>
        /// <param name="Data">受信データ</param>
        /// <returns></returns>
        public string[] Retrieve_Data(byte[] Data)
        {
            // Returns the decoded fields of one frame as strings, in wire order. An empty array
            // comes back for a CRC mismatch, a first byte other than 0xAA, an unlisted command, or
            // any exception while decoding. Callers cannot tell these cases apart from the result;
            // only the CRC case is logged.
            List<string> Data_Format = new List<string>();
            byte[] Check_Data;
            int Send_Data_Length = 0;
            int Send_Data_Cnt = 0;
            int Command_Cnt = 0;
            int probe_num_Cnt = 0;
            int HUB_num_Cnt = 0;
            int Split_Length = 0;
            double resolution = 0;
            int Check_Sum = 0;

            try
            {
                // Unescaping must come first because the CRC and every payload offset below refer
                // to the raw bytes; from here on Data is the unescaped frame.
                Data = DataReChg(Data);
                //CRC_Data切り取り
                Check_Data = new byte[Data.Length - 3];
                // Everything except the last three bytes (CRC1, CRC2 and tail) is checksummed,
                // matching what SendCommand covered.
                for (int i = 0; i < Data.Length - 3; i++)
                    Check_Data[i] = Data[i];


                //CRC領域作成  

                string strData = CRCCalc.CRC16(Check_Data);
                byte[] CRCBytes = StringToBytes(strData);

                // The received CRC sits just before the tail, and its two bytes are compared in
                // the order SendCommand writes them.
                if ((CRCBytes[0] != Data[Data.Length - 3]) || (CRCBytes[1] != Data[Data.Length - 2]))
                {
                    //CRC Error

                    for (int i = 0; i < Data.Length; i++)
                    {
                        // On a mismatch the whole unescaped frame is logged as space-separated
                        // hex, followed by the error line.
                        DataConfig.WriteFunc(Data[i].ToString("X2") + " ");
                    }
                    DataConfig.WriteLineFunc("CRCエラー");
                }

                else if (Data[0] == 0xAA)
                {
                    // Frames shorter than 255 bytes carry a one-byte length at index 1, with the
                    // command at index 2. Longer frames carry a three-byte big-endian length at
                    // indices 1 to 3, widened with a leading 0, and the command sits at index 4.
                    // For example, 00 01 2C gives 300.
                    if (Data.Length < 0xFF)
                    {
                        Send_Data_Length = Convert.ToInt32(Data[1]);
                        Send_Data_Cnt = 2;
                    }
                    else
                    {
                        Check_Data = new byte[4];
                        Check_Data[0] = 0x00;
                        Check_Data[1] = (Data[1]);
                        Check_Data[2] = (Data[2]);
                        Check_Data[3] = (Data[3]);
                        Check_Data = Byte_Reverse(Check_Data);
                        Send_Data_Length = Convert.ToInt32(BitConverter.ToInt32(Check_Data, 0));
                        Send_Data_Cnt = 4;
                    }

                    // Send_Data_Cnt now points at the first payload byte. Offsets in the cases
                    // below are relative to it, except the checksum reads in 0x48 and 0xB3.
                    Command_Cnt = Data[Send_Data_Cnt];
                    Send_Data_Cnt = Send_Data_Cnt + 1;

                    switch (Command_Cnt)
                    {
                        case 0x20:
                            //ProbeSerialNumber
                            Check_Data = new byte[4];
                            for (int j = 0; j < 4; j++)
                                Check_Data[j] = (Data[j + Send_Data_Cnt]);
                            // Formats the four bytes as lowercase two-digit hex joined by dots;
                            // for example, 0A 1B 2C 3D gives "0a.1b.2c.3d".
                            Data_Format.Add(Check_Data[0].ToString("x2") + "." +
                                            Check_Data[1].ToString("x2") + "." +
                                            Check_Data[2].ToString("x2") + "." +
                                            Check_Data[3].ToString("x2"));
                            break;

                        case 0x21:
                            //ProbeSerialNumber
                            Check_Data = new byte[4];
                            for (int j = 0; j < 4; j++)
                                Check_Data[j] = (Data[j + Send_Data_Cnt]);
                            Data_Format.Add(Check_Data[0].ToString("00") + "." +
                                            Check_Data[1].ToString("00") + "." +
                                            Check_Data[2].ToString("00") + "." +
                                            Check_Data[3].ToString("00"));
                            break;


                        // Adds five entries: payload bytes 0 and 1 in decimal, a 24-bit big-endian
                        // number from bytes 2 to 4, byte 5 in decimal, and bytes 6 to 9 as dotted
                        // decimal.
                        case 0x40:
                            //DiscNumber
                            for (int j = 0; j < 2; j++)
                                Data_Format.Add((Data[j + Send_Data_Cnt]).ToString());
                            
                            //HUBID
                            Check_Data = new byte[4];
                            // The leading 0 widens the three-byte field to four bytes so that
                            // BitConverter.ToInt32 can read it after reversal.
                            Check_Data[0] = 0x00;
                            for (int j = 1; j < 3 + 1; j++)
                                Check_Data[j] = (Data[j + 1 + Send_Data_Cnt]);
                            Check_Data = Byte_Reverse(Check_Data);
                            Data_Format.Add(BitConverter.ToInt32(Check_Data, 0).ToString());
                            Data_Format.Add((Data[5 + Send_Data_Cnt]).ToString()); //reserve
                            
                            //SerialNumber
                            Check_Data = new byte[4];
                            Check_Data[0] = (Data[6 + Send_Data_Cnt]);
                            Check_Data[1] = (Data[7 + Send_Data_Cnt]);
                            Check_Data[2] = (Data[8 + Send_Data_Cnt]);
                            Check_Data[3] = (Data[9 + Send_Data_Cnt]);
                            Data_Format.Add(Check_Data[0].ToString("00") + "." +
                                            Check_Data[1].ToString("00") + "." +
                                            Check_Data[2].ToString("00") + "." +
                                            Check_Data[3].ToString("00"));
                            break;

                        case 0x41:
                            //MeasParameters
                            int[,] Frac_Dp = new int[12, 4];
                            
                            // Payload byte 0 is the probe number; the rest of the payload is a run
                            // of 46-byte records, one per HUB.
                            probe_num_Cnt = Data[Send_Data_Cnt];
                            Data_Format.Add(probe_num_Cnt.ToString());

                            

                            // The four bytes before the records (header, length, command and probe
                            // byte) are excluded. A length field of 96 therefore gives (96 - 4) /
                            // 46 = 2 records, and any remainder is ignored.
                            Split_Length = (Send_Data_Length - 4) / 46;
                            for (int j = 0; j < Split_Length; j++)
                            {
                                // Each record holds, in order: the HUB number, a 24-bit big-endian
                                // ID, four groups of win1 and win2 (big-endian ushorts) plus a
                                // decimal-places byte, 8 ASCII characters, 4 version bytes and 10
                                // ASCII characters. That makes 46 bytes in all.
                                HUB_num_Cnt = Data[46 * j + 1 + Send_Data_Cnt];
                                Data_Format.Add(HUB_num_Cnt.ToString());
                                
                                // From here Command_Cnt is reused as the byte offset within the
                                // current record.
                                Command_Cnt = 2;
                                Check_Data = new byte[4];
                                Check_Data[0] = 0x00;
                                for (int k = 0; k < 3; k++)
                                    Check_Data[k + 1] = Data[46 * j + k + Command_Cnt + Send_Data_Cnt];
                                Check_Data = Byte_Reverse(Check_Data);

                                Data_Format.Add(BitConverter.ToInt32(Check_Data, 0).ToString(""));

                                Command_Cnt = 5;
                                for(int k = 0; k < 4; k++)
                                {
                                    Check_Data = new byte[2];
                                    for (int l = 0; l < 2; l++)
                                        Check_Data[l] = Data[46 * j + l + Command_Cnt + Send_Data_Cnt];
                                    Check_Data = Byte_Reverse(Check_Data);
                                    
                                    Data_Format.Add(BitConverter.ToUInt16(Check_Data, 0).ToString());   //win1
                                    Command_Cnt += 2;
                                    Check_Data = new byte[2];
                                    for (int l = 0; l < 2; l++)
                                        Check_Data[l] = Data[46 * j + l + Command_Cnt + Send_Data_Cnt];
                                    Check_Data = Byte_Reverse(Check_Data);

                                    Data_Format.Add(BitConverter.ToUInt16(Check_Data, 0).ToString());   //win2
                                    Command_Cnt += 2;
                                    Check_Data = new byte[1];
                                    for (int l = 0; l < 1; l++)
                                        Check_Data[l] = Data[46 * j + l + Command_Cnt + Send_Data_Cnt];
                                    Command_Cnt++;
                                    //frac
                                    resolution = Math.Pow(10, -1 * Check_Data[0]);
                                    // The HUB number selects the row of the 12-by-4 table and k
                                    // the column. A HUB number outside 1 to 12 throws, and through
                                    // the catch it empties the whole result.
                                    Frac_Dp[HUB_num_Cnt - 1, k] = Check_Data[0];
                                    // The two values just added are rescaled by 10 to the power of
                                    // minus the decimal-places byte; for example, win1 = 1234 with
                                    // 2 places becomes 12.34.
                                    Data_Format[Data_Format.Count() - 2] = (Int32.Parse(Data_Format[Data_Format.Count() - 2]) * resolution).ToString();
                                    Data_Format[Data_Format.Count() - 1] = (Int32.Parse(Data_Format[Data_Format.Count() - 1]) * resolution).ToString();
                                }
                                //MessageID[8]
                                Check_Data = new byte[8];
                                for (int k = 0; k < 8; k++)
                                    Check_Data[k] = Data[46 * j + k + Command_Cnt + Send_Data_Cnt];
                                Command_Cnt = Command_Cnt + 8;
                                Data_Format.Add(Encoding.ASCII.GetString(Check_Data));

                                Check_Data = new byte[4];
                                for (int k = 0; k < 4; k++)
                                    Check_Data[k] = Data[46 * j + k + Command_Cnt + Send_Data_Cnt];
                                Command_Cnt = Command_Cnt + 4;


                                Data_Format.Add(Check_Data[0].ToString("00") + "." +
                                                Check_Data[1].ToString("00") + "." +
                                                Check_Data[2].ToString("00") + "." +
                                                Check_Data[3].ToString("00")); //FirmwareVersion[4]


                                Check_Data = new byte[10];
                                for (int k = 0; k < 10; k++)
                                    Check_Data[k] = Data[46 * j + k + Command_Cnt + Send_Data_Cnt];
                                Command_Cnt = Command_Cnt + 10;
                                Data_Format.Add(Encoding.ASCII.GetString(Check_Data));

                            }
                            // Reached only when every record decoded. Each 0x41 reply appends one
                            // more table to this shared list, which FracFunc later indexes to
                            // scale 0x48 and 0xB3 readings.
                            DataConfig.probe_dp.Add(Frac_Dp);
                            break;

                        case 0x42:
                            //STTMode
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Data_Format.Add((Data[1 + Send_Data_Cnt]).ToString());

                            // Payload byte 2 gives the HUB count that sizes the next two loops;
                            // the remaining fields sit at fixed offsets.
                            HUB_num_Cnt = Data[2 + Send_Data_Cnt];
                            Data_Format.Add((Data[2 + Send_Data_Cnt]).ToString());

                            // Reads three blocks of floats, 68 bytes apart and starting at payload
                            // offset 3, with one float per HUB in each. These floats skip
                            // Byte_Reverse, so they are read in host byte order.
                            Check_Data = new byte[4];
                            for (int j = 0; j < 3; j++)
                            {
                                for (int k = 0; k < HUB_num_Cnt; k++)
                                {
                                    for (int l = 0; l < 4; l++)
                                        Check_Data[l] = Data[68 * j + 4 * k + l + 3 + Send_Data_Cnt];
                                    Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());
                                }
                            }
                            Check_Data = new byte[2];
                            // Per-HUB update rates are big-endian ushorts starting at payload
                            // offset 207.
                            for (int j = 0; j < HUB_num_Cnt; j++)
                            {
                                for (int k = 0; k < 2; k++)
                                    Check_Data[k] = Data[2 * j + k + 207 + Send_Data_Cnt];
                                Check_Data = Byte_Reverse(Check_Data);
                                Data_Format.Add(BitConverter.ToUInt16(Check_Data, 0).ToString()); //UpdateRate[HUB_Max]
                            }
                            Check_Data = new byte[2];
                            for (int j = 0; j < 2; j++)
                            {
                                for (int k = 0; k < 2; k++)
                                    Check_Data[k] = Data[2 * j + k + 241 + Send_Data_Cnt];
                                Check_Data = Byte_Reverse(Check_Data);
                                Data_Format.Add(BitConverter.ToUInt16(Check_Data, 0).ToString()); //sndrcvTime[2]
                            }
                            Check_Data = new byte[4];
                            for (int j = 0; j < 2; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                    Check_Data[k] = Data[2 * j + k + 245 + Send_Data_Cnt];
                                Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString()); //TempOffset
                            }
                            Data_Format.Add((Data[251 + Send_Data_Cnt]).ToString());
                            Check_Data = new byte[4];
                            // Reads three float arrays and one ushort array, each with
                            // DataConfig.MAX_BTNHUB_NUM entries, at offsets 254, 302, 350 and 398.
                            // The 48-byte spacing leaves room for 12 floats per array.
                            for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                    Check_Data[k] = Data[4 * j + k + 254 + Send_Data_Cnt];
                                Data_Format.Add(BitConverter.ToSingle(Check_Data,0).ToString());
                            }
                            Check_Data = new byte[4];
                            for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                    Check_Data[k] = Data[4 * j + k + 302 + Send_Data_Cnt];
                                Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());
                            }
                            Check_Data = new byte[4];
                            for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                    Check_Data[k] = Data[4 * j + k + 350 + Send_Data_Cnt];
                                Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());
                            }
                            Check_Data = new byte[2];
                            for (int j = 0; j < DataConfig.MAX_BTNHUB_NUM; j++)
                            {
                                for (int k = 0; k < 2; k++)
                                    Check_Data[k] = Data[2 * j + k + 398 + Send_Data_Cnt];
                                Check_Data = Byte_Reverse(Check_Data);
                                Data_Format.Add(BitConverter.ToUInt16(Check_Data, 0).ToString());
                            }
                            break;

                        case 0x43:
                            //probeInfo
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Data_Format.Add((Data[1 + Send_Data_Cnt]).ToString());

                            // Payload byte 2 is skipped; two host-order floats follow at offsets 3
                            // and 7.
                            Check_Data = new byte[4];
                            for (int j = 0; j < 4; j++)
                                Check_Data[j] = Data[j + 3 + Send_Data_Cnt];
                            Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());

                            Check_Data = new byte[4];
                            for (int j = 0; j < 4; j++)
                                Check_Data[j] = Data[j + 7 + Send_Data_Cnt];
                            Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());
                            break;
                        case 0x44:
                            //STTInfoW
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Data_Format.Add((Data[1 + Send_Data_Cnt]).ToString());
                            
                            // Reads five big-endian ushorts at offsets 2 to 11, five host-order
                            // floats at 12 to 31, and two more floats at 32 and 36, giving 14
                            // entries with the two leading bytes.
                            Check_Data = new byte[2];
                            for (int j = 0; j < 5; j++)
                            {
                                for (int k = 0; k < 2; k++)
                                    Check_Data[k] = Data[2 * j + k + 2 + Send_Data_Cnt];
                                Check_Data = Byte_Reverse(Check_Data);
                                Data_Format.Add(BitConverter.ToUInt16(Check_Data, 0).ToString());
                            }
                            Check_Data = new byte[4];
                            for (int j = 0; j < 5; j++)
                            {
                                for (int k = 0; k < 4; k++)
                                    Check_Data[k] = Data[4 * j + k + 12 + Send_Data_Cnt];
                                Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());
                            }
                            Check_Data = new byte[4];
                            for (int k = 0; k < 4; k++)
                                Check_Data[k] = Data[k + 32 + Send_Data_Cnt];
                            Data_Format.Add(BitConverter.ToSingle(Check_Data,0).ToString());
                            Check_Data = new byte[4];
                            for (int k = 0; k < 4; k++)
                                Check_Data[k] = Data[k + 36 + Send_Data_Cnt];
                            Data_Format.Add(BitConverter.ToSingle(Check_Data, 0).ToString());
                            break;
                        case 0x48:

                            // Only the low five bits of payload byte 0 are passed to FracFunc as
                            // the probe number, while the full byte is reported.
                            probe_num_Cnt = Data[Send_Data_Cnt] & 0b00011111;
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            // Each 7-byte record holds a channel number and three big-endian
                            // ushorts. The two trailing checksum bytes fall away in the integer
                            // division, so a length field of 20 gives (20 - 4) / 7 = 2 records.
                            Split_Length = (Send_Data_Length - 4) / 7;

                            for (int j = 0; j < Split_Length; j++)
                            {
                                HUB_num_Cnt = Data[7 * j + 1 + Send_Data_Cnt];
                                Data_Format.Add((Data[7 * j + 1 + Send_Data_Cnt]).ToString());


                                Command_Cnt = 2;
                                for (int k = 0; k < 3; k++)
                                {
                                    Check_Data = new byte[2];
                                    for (int l = 0; l < 2; l++)
                                        Check_Data[l] = Data[7 * j + l + Command_Cnt + Send_Data_Cnt];
                                    Check_Data = Byte_Reverse(Check_Data);
                                    // Each reading is scaled by the decimal places that an earlier
                                    // 0x41 reply stored for this probe, channel and k. If no table
                                    // is found the lookup throws and the catch empties the result.
                                    // Example: raw 300 with 1 place gives "30.00".
                                    double FracRate = FracFunc(probe_num_Cnt, HUB_num_Cnt, k);
                                    double BitsRate = double.Parse(BitConverter.ToUInt16(Check_Data, 0).ToString());
                                    Data_Format.Add((BitsRate * FracRate).ToString("0.00"));
                                    
                                    // The two raw bytes are also reported as decimal text, in
                                    // their reversed order; on a little-endian host, wire bytes 01
                                    // 2C give "4401".
                                    string data_tmp = "";
                                    for (int l = 0; l < 2; l++)
                                    {
                                        data_tmp += Check_Data[l].ToString("00");
                                    }
                                    Data_Format.Add(data_tmp);
                                    Command_Cnt += 2;
                                }
                            }

                            // These indices are absolute, not payload-relative: they are the last
                            // two bytes counted by the length field, just before the CRC. They are
                            // combined big-endian, so 12 34 gives 4660.
                            Check_Sum = Data[Send_Data_Length - 2];
                            Check_Sum <<= 8;
                            Check_Sum |= Data[Send_Data_Length - 1];
                            Data_Format.Add(Check_Sum.ToString());

                            break;
                        case 0x47:
                            // Reports payload byte 0 in decimal, then a big-endian ushort from
                            // bytes 1 and 2.
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Check_Data = new byte[2];
                            for (int j = 0; j < 2; j++)
                            {
                                Check_Data[j] = Data[j + Send_Data_Cnt + 1];
                            }
                            Check_Data = Byte_Reverse(Check_Data);
                            int SuccessNum = (BitConverter.ToUInt16(Check_Data, 0));
                            Data_Format.Add(SuccessNum.ToString());
                            break;
                        // Reads two ASCII fields of 8 and 6 bytes directly from the payload.
                        case 0x4E:
                            Check_Data = new byte[8];
                            for (int j = 0; j < 8; j++)
                                Check_Data[j] = Data[j + Send_Data_Cnt];
                            Data_Format.Add(Encoding.ASCII.GetString(Check_Data));
                            Check_Data = new byte[6];
                            for (int j = 0; j < 6; j++)
                                Check_Data[j] = Data[j + 8 + Send_Data_Cnt];
                            Data_Format.Add(Encoding.ASCII.GetString(Check_Data));
                            
                            break;
                        // These replies carry two status bytes, reported in decimal.
                        case 0x50:
                        case 0x55:
                        case 0x5a:
                        case 0x5b:
                        case 0x5e:
                        case 0x5f:
                        case 0xa0:
                            //response message
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Data_Format.Add((Data[Send_Data_Cnt + 1]).ToString());
                            break;

                        // These replies carry three status bytes, reported in decimal.
                        case 0x30:
                        case 0x52:
                        case 0x53:
                        case 0x54:
                            //response message
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Data_Format.Add((Data[Send_Data_Cnt + 1]).ToString());
                            Data_Format.Add((Data[Send_Data_Cnt + 2]).ToString());
                            break;

                        // Decoded exactly like 0x48, including the FracFunc scaling and the
                        // trailing checksum.
                        case 0xb3:
                            //DiscVelocityLegacy
                            probe_num_Cnt = Data[Send_Data_Cnt] & 0b00011111;
                            Data_Format.Add((Data[Send_Data_Cnt]).ToString());
                            Split_Length = (Send_Data_Length - 4) / 7;

                            for (int j = 0; j < Split_Length; j++)
                            {
                                HUB_num_Cnt = Data[7 * j + 1 + Send_Data_Cnt];
                                Data_Format.Add((Data[7 * j + 1 + Send_Data_Cnt]).ToString());


                                Command_Cnt = 2;
                                for (int k = 0; k < 3; k++)
                                {
                                    Check_Data = new byte[2];
                                    for (int l = 0; l < 2; l++)
                                        Check_Data[l] = Data[7 * j + l + Command_Cnt + Send_Data_Cnt];
                                    Check_Data = Byte_Reverse(Check_Data);
                                    double FracRate = FracFunc(probe_num_Cnt, HUB_num_Cnt, k);
                                    double BitsRate = double.Parse(BitConverter.ToUInt16(Check_Data, 0).ToString());
                                    Data_Format.Add((BitsRate * FracRate).ToString("0.00"));

                                    string data_tmp = "";
                                    for (int l = 0; l < 2; l++)
                                    {
                                        data_tmp += Check_Data[l].ToString("00");
                                    }
                                    Data_Format.Add(data_tmp);
                                    Command_Cnt += 2;
                                }
                            }

                            Check_Sum = Data[Send_Data_Length - 2];
                            Check_Sum <<= 8;
                            Check_Sum |= Data[Send_Data_Length - 1];
                            Data_Format.Add(Check_Sum.ToString());

                            break;
                        // Any other command adds nothing, so the returned array is empty.
                        default:
                            
                            break;
                    }
                }
            }
            catch
            {
                // Any exception, such as an index past the end of a short frame or a failed lookup
                // in FracFunc, discards the fields already decoded.
                Data_Format.Clear();
            }
            return Data_Format.ToArray();
        }

        /// <summary>
        /// ReceiveData Cut 
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public byte[][] Data_Cutting(byte[] Data)
        {
            // Splits a received stream into frames, starting a new frame at every 0xAA after index
            // 0; since escaping keeps 0xAA out of frame bodies, each cut falls on a header.
            // Example: AA 01 AB AA 02 AB gives {AA 01 AB} and {AA 02 AB}. Bytes before the first
            // 0xAA form a frame of their own, and an empty input yields one empty frame.
            List<byte> CutData = new List<byte>();
            byte[][] Recv_Data = new byte[0][];
            int j = 0;

            for (int i = 0; i < Data.Length; i++)
            {
                if (i != 0)
                {
                    if (Data[i] == 0xAA)
                    {
                        Array.Resize(ref Recv_Data, Recv_Data.Length + 1);
                        // Recv_Data[j] ends up as a copy of the bytes gathered since the previous
                        // cut. CutData is never empty here, because it gains Data[i] on every
                        // pass.
                        for (int k = 0; k < CutData.Count; k++)
                        {
                            Array.Resize(ref Recv_Data[j], CutData.Count());
                            Recv_Data[j] = CutData.ToArray();
                        }
                        j++;
                        // A fresh list keeps the stored frame separate from the next one; the 0xAA
                        // that triggered the cut is added to the new list just below.
                        CutData = new List<byte>();
                    }
                }
                CutData.Add(Data[i]);
            }
            // The bytes after the last cut are stored as the final frame, even if they do not end
            // with 0xAB.
            Array.Resize(ref Recv_Data, Recv_Data.Length + 1);
            Array.Resize(ref Recv_Data[j], CutData.Count());
            Recv_Data[j] = CutData.ToArray();

            return Recv_Data.ToArray();
        }

        /// <summary>
        /// Looks up the decimal places for one reading and returns 10 to the power of minus that
        /// count. Retrieve_Data passes the probe number first and the channel second. Example:
        /// probe 3, channel 2 and k = 2 read DataConfig.probe_dp[DataConfig.ComposiArray[0]][1, 3],
        /// and a stored 2 gives 0.01.
        /// </summary>
        private double FracFunc(int HUBNum, int CHNum, int k)
        {
            double Frac =  new double();
            int HUBID, BitIdx, FracExp;
            // Readings 0 and 1 map to table columns 0 and 1, and reading 2 maps to column 3, so
            // column 2 of the 0x41 table is not read here.
            if (k > 1)
                k++;

            // A probe number below 3 gives a negative index, which throws.
            HUBID = HUBNum - 3; //default HUB_Num start number 3

            //FracExp
            BitIdx = CHNum - 1;

            // ComposiArray maps the probe to a position in probe_dp, so the matching 0x41 reply
            // must already have been decoded; the channel minus 1 picks the row.
            FracExp = DataConfig.probe_dp[DataConfig.ComposiArray[HUBID]][BitIdx, k];
            Frac = Math.Pow(10, -1 * FracExp);
            return Frac;
        }
    }
}
