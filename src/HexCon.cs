/*
 * Converts between byte arrays and space-separated hex text, and clamps an integer into a range.
 */
using System;

namespace MultiChannelAnemomaster
{
    class HexCon
    {
        public static String ByteToString(Byte[] InBytes)
        {
            String OutString = "";
            // Each byte becomes two uppercase hex digits and a space, so {0x1A, 0x02} gives "1A 02
            // " and an empty array gives "".
            foreach (Byte InByte in InBytes) OutString += String.Format("{0:X2} ", InByte);
            return OutString;
        }

        public static Byte[] StringToByte(String InString)
        {
            string[] ByteStrings = InString.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Every token becomes a byte, with or without the trailing space ByteToString writes:
            // "1A 02 " and "1A  02" both give {0x1A, 0x02}.
            Byte[] ByteOut = new Byte[ByteStrings.Length];
            // A token that is not hex throws FormatException, and one above FF throws
            // OverflowException.
            for (int i = 0; i < ByteStrings.Length; i++) ByteOut[i] = Convert.ToByte("0x" + ByteStrings[i], 16);
            return ByteOut;

        }
        /// <summary>
        /// Max is tested first, so NumCheck(10, 0, 15) gives 10 and NumCheck(10, 0, -3) gives 0.
        /// </summary>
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
