using System;

namespace MultiChannelAnemomaster
{
    class HexCon
    {
        public static String ByteToString(Byte[] InBytes)
        {
            String OutString = "";
            foreach (Byte InByte in InBytes) OutString += String.Format("{0:X2} ", InByte);
            return OutString;
        }

        public static Byte[] StringToByte(String InString)
        {
            string[] ByteStrings = InString.Split(" ".ToCharArray());
            // Every token except the last becomes a byte, to match the trailing space ByteToString
            // writes. "1A 02 " gives {0x1A, 0x02}, but without the trailing space the final byte
            // is lost.
            Byte[] ByteOut = new Byte[ByteStrings.Length - 1];
            for (int i = 0; i < ByteStrings.Length - 1; i++) ByteOut[i] = Convert.ToByte("0x" + ByteStrings[i], 16);
            return ByteOut;

        }
        public static int NumCheck(int max, int min, int index)
        {
            if (index > max)
            {
                index = max;
            }
            else if (index < min)
            {
                index = min;
            }
            return index;
        }
    }
}
