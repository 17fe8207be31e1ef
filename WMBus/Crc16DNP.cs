/*
 * Computes a 16-bit CRC with polynomial 0x3D65, starting from zero and processing each byte
 * most-significant bit first, then inverts the result.
 */
using System;
using System.Linq;
using System.Text;

namespace WMBus
{
    public static class Crc16DNP
    {
        public const ushort POLYNOM = 0x3D65;

        private static ushort Crc16(ushort crcValue, byte newByte)
        {
            for (ushort i = 0; i < 8; i++)
            {
                // CRC bit 15 shifted down to bit 7 meets the data's top bit; if they differ, the
                // polynomial is XORed into the shifted CRC.
                crcValue = ((crcValue & 0x8000) >> 8 ^ (newByte & 0x80)) > 0
                   ? (ushort)((crcValue << 1 ^ POLYNOM) & 0xFFFF) : (ushort)((crcValue << 1) & 0xFFFF);
                newByte = (byte)((newByte << 1) & 0xFF);

            }
            return crcValue;
        }

 
        public static byte[] Calculate_CRC16(byte[] bytes)
        {
            ushort crcValue = 0;
            for (ushort cnt = 0; cnt < bytes.Length; cnt++)
            {
                crcValue = Crc16(crcValue, bytes[cnt]);
            }
            // Reversing puts the high byte first on little-endian hosts.
            return BitConverter.GetBytes((ushort)(crcValue ^ 0xFFFF)).Reverse().ToArray();
        }


    }
}
