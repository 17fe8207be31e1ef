using System;
using System.Linq;
using System.Text;
using WMBus;
using Xunit;

namespace SeltaVex.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void CrcIsEn13757OverThePayloadOrTheHeader()
        {
            Assert.Equal(new byte[] { 0xC2, 0xB7 }, Crc16DNP.Calculate_CRC16(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(new byte[] { 0xFF, 0xFF }, Crc16DNP.Calculate_CRC16(new byte[0]));

            byte[] frame = { 0xFF, 0x07, 0x09, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39 };
            Assert.Equal(frame.Concat(new byte[] { 0xC2, 0xB7 }), Utils.AddCrc(frame));
            Assert.Equal(12, frame.Length);
            byte[] header = { 0xFF, 0x01, 0x00 };
            Assert.Equal(header.Concat(Crc16DNP.Calculate_CRC16(header)), Utils.AddCrc(header));
        }

        [Fact]
        public void HexConversions()
        {
            Assert.Equal(new byte[] { 0x12, 0xAB }, Utils.ConvertHexStringToByteArray("12-ab"));
            Assert.Equal(new byte[] { 0x12, 0xAB }, Utils.ConvertHexStringToByteArray("12AB"));
            Assert.Empty(Utils.ConvertHexStringToByteArray(null));
            Assert.Throws<ArgumentException>(() => Utils.ConvertHexStringToByteArray("123"));
            Assert.Throws<FormatException>(() => Utils.ConvertHexStringToByteArray("zz"));
            Assert.Equal("0ABC", Utils.ConvertByteArrayToHexString(new byte[] { 0x0A, 0xBC }));
            Assert.Equal("", Utils.ConvertByteArrayToHexString(null));
        }

        [Fact]
        public void BigEndianReadsGiveZeroPastTheEnd()
        {
            byte[] buff = { 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE, 0xF0 };
            Assert.Equal(0x3456, Utils.BytesToUInt16(buff, 1));
            Assert.Equal(0x12345678u, Utils.BytesToUInt32(buff, 0));
            Assert.Equal(0x123456789ABCDEF0ul, Utils.BytesToUInt64(buff, 0));
            Assert.Equal(0, Utils.BytesToUInt16(buff, 7));
            Assert.Equal(0u, Utils.BytesToUInt32(null, 0));
            Assert.Equal(0ul, Utils.BytesToUInt64(buff, 1));
        }

        [Fact]
        public void EnumTextsFallBackToDescriptionThenName()
        {
            Assert.Equal("Нештатные ситуации отсутствуют", VzljotwMBusDevices.NS.NoERROR.ToStringX());
            Assert.Equal("SVS_ALARM, NO_UZS", (VzljotwMBusDevices.NS.SVS_ALARM | VzljotwMBusDevices.NS.NO_UZS).ToStringX());
            Assert.Equal("Обрыв датчика ПТ1", VzljotwMBusDevices.NS.PT1_OBR.ToStringXTranslate());
            Assert.Equal("Прочие модули", wMBusModule.DeviceTypeCode.OtherThermalModules.ToStringXTranslate());
            Assert.Equal("85", ((wMBusModule.DeviceTypeCode)85).ToStringXTranslate());
            Assert.Equal("л", wMBusModule.PrimaryVIFCode.Volume_1e_3m3.ToStringXMeasureTranslate());
            Assert.Equal("EnhancedIdentification", wMBusModule.PrimaryVIFCode.EnhancedIdentification.ToStringXMeasureTranslate());
            Assert.Equal("нет данных", wMBusModule.DataLengthAndCodingCode._NoDataNoTXData.ToStringXTranslate());
        }

        [Fact]
        public void NewManufacturerIdentIsTheFirstTwoBytes()
        {
            Assert.False(VzljotwMBusDevices.IsNewManufIdent(null));
            Assert.False(VzljotwMBusDevices.IsNewManufIdent(new byte[] { 0x5B }));
            Assert.True(VzljotwMBusDevices.IsNewManufIdent(new byte[] { 0x5B, 0x4C, 0x00 }));
            Assert.False(VzljotwMBusDevices.IsNewManufIdent(new byte[] { 0x4C, 0x5B }));
        }

        [Fact]
        public void TypeIDateKeepsOnlyItsBits()
        {
            Assert.Equal(new DateTime(2026, 12, 14, 10, 30, 0), wMBusModule.TypeIToDateTime(new byte[] { 0x00, 0x1E, 0x0A, 0x4E, 0x3C, 0x00 }));
            // Flag bits beside second, minute and hour are not part of the time.
            Assert.Equal(new DateTime(2099, 1, 31, 23, 59, 59), wMBusModule.TypeIToDateTime(new byte[] { 0xFB, 0xFB, 0xF7, 0x7F, 0xC1, 0xFF }));
        }
    }
}
