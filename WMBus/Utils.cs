using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace WMBus
{
    public static class Utils
    {
        /// <summary>
        /// The CRC covers the bytes from index 3 onward when the buffer is longer than 3 bytes,
        /// otherwise the whole buffer. For a 5-byte input, only bytes 3 and 4 are summed and a
        /// 7-byte array comes back. A null buffer throws.
        /// </summary>
        public static byte[] AddCrc(byte[] buff)
        {
            byte[] data;
            if (buff.Length > 3)
            {
                data = new byte[buff.Length - 3];
                Array.Copy(buff, 3, data, 0, buff.Length - 3);
            }
            else
            {
                data = new byte[buff.Length];
                buff.CopyTo(data, 0);
            }
            // Array.Resize allocates a new array, so the caller's array is left unchanged and only
            // the returned array carries the CRC. The two CRC bytes go in the last two positions,
            // in the order the CRC helper returns them.
            Array.Resize(ref buff, buff.Length + 2);
            Crc16DNP.Calculate_CRC16(data).CopyTo(buff, buff.Length - 2);
            return buff;
        }
        /// <summary>
        /// Converts a string representation of a packet to its byte[] array.
        /// </summary>
        /// <param name="hexString">Packet (maybe contains a dashes) holds packet bytes in hexadecimal base.</param>
        /// <returns>Returns packet's byte[] array representation.</returns>
        public static byte[] ConvertHexStringToByteArray(string hexString)
        {
            // Null gives an empty array rather than an exception.
            if (hexString == null) return new byte[0];

            Regex dashRegex = new Regex("-");
            // All dashes are removed first, so "12-34" and "1234" both give { 0x12, 0x34 }.
            hexString = dashRegex.Replace(hexString, "");

            // If there is a odd amount of digits in the string, then it is invalid.
            if (hexString.Length % 2 != 0)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The binary key cannot have an odd number of digits: {0}", hexString));

            byte[] HexAsBytes = new byte[hexString.Length / 2];
            for (ushort index = 0; index < HexAsBytes.Length; index++)
            {
                string byteValue = hexString.Substring(index * 2, 2);
                // A pair that is not hex digits, or a space, makes byte.Parse throw a
                // FormatException.
                HexAsBytes[index] = byte.Parse(byteValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return HexAsBytes;
        }
        /// <summary>
        /// Converts a byte array to its hex string representation without dashes.
        /// </summary>
        /// <param name="ByteArray">Byte[] array of the packet.</param>
        /// <returns>Packet string representation.</returns>
        public static string ConvertByteArrayToHexString(byte[] ByteArray)
        {
            string DashedHexValue = "";
            if (ByteArray != null)
            {
                // Replace the dashes with empty characters.
                DashedHexValue = BitConverter.ToString(ByteArray);
                Regex dashRegex = new Regex("-");
                DashedHexValue = dashRegex.Replace(DashedHexValue, "");
            }

            return DashedHexValue;
        }
        /// <summary>
        /// Reads two bytes as big-endian: bytes 0x12, 0x34 at Index give 0x1234 = 4660.
        /// </summary>
        public static UInt16 BytesToUInt16(Byte[] buff, int Index)
        {
            Byte[] buff16 = new Byte[2];
            try
            {
                // If the range runs past the end, or buff is null, the copy throws before anything
                // is written and the exception is swallowed, so the result is 0.
                Array.Copy(buff, Index, buff16, 0, 2);
                Array.Reverse(buff16);
            }
            catch
            {
            }

            return BitConverter.ToUInt16(buff16, 0);
        }

        /// <summary>
        /// Big-endian four-byte read: 00 00 01 00 gives 256. An out-of-range or null buffer gives
        /// 0.
        /// </summary>
        public static UInt32 BytesToUInt32(Byte[] buff, int Index)
        {
            Byte[] buff32 = new Byte[4];
            try
            {
                Array.Copy(buff, Index, buff32, 0, 4);
                Array.Reverse(buff32);
            }
            catch
            {
            }

            return BitConverter.ToUInt32(buff32, 0);
        }

        /// <summary>
        /// Big-endian eight-byte read. An out-of-range or null buffer gives 0.
        /// </summary>
        public static UInt64 BytesToUInt64(Byte[] buff, int Index)
        {
            Byte[] buff64 = new Byte[8];
            try
            {
                Array.Copy(buff, Index, buff64, 0, 8);
                Array.Reverse(buff64);
            }
            catch
            {
            }

            return BitConverter.ToUInt64(buff64, 0);
        }
    }
}
