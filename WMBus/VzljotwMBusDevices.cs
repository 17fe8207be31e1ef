/*
 * Holds data for this family of meters: a check on a two-byte identifier, a table of known
 * devices, and the NS status flags whose Description texts are read through
 * EnumExtenders.ToStringX.
 */
using System;
using System.Collections.Generic;
namespace WMBus
{
    public static class VzljotwMBusDevices
    {
        /// <summary>
        /// Returns false for null or for arrays shorter than two bytes instead of throwing; only
        /// the first two bytes are compared, so a longer array passes when it starts with 91, 76.
        /// </summary>
        public static bool IsNewManufIdent(byte[] ident)
        {
            if(ident==null||ident.Length<2)return false;
            return ident[0]==91 && ident[1]==76;
        }

        /// <summary>
        /// Each row maps an int, a device type and a byte to a model name; model names repeat
        /// across rows, and the same int and type appear with different byte values (23372 with
        /// OtherThermalModules has 0x23, 0x24 and 0x26), so a lookup needs all three fields to pick
        /// one row.
        /// </summary>
        public static List<Tuple<int, wMBusModule.DeviceTypeCode, byte, string>> devices = new List<Tuple<int, wMBusModule.DeviceTypeCode, byte, string>>{
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(52890, wMBusModule.DeviceTypeCode.OtherThermalModules     , 0x23,"УРСВ-011"),
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(52890, wMBusModule.DeviceTypeCode.HumidityPressureTempermaturesSensor    , 0x23,"ТСР-К"),
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(23372, wMBusModule.DeviceTypeCode.OtherThermalModules     , 0x23,"УРСВ-311"),
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(23372, wMBusModule.DeviceTypeCode.HumidityPressureTempermaturesSensor     , 0x23,"ТСР-К"),
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(23372, wMBusModule.DeviceTypeCode.OtherThermalModules     , 0x24,"УРСВ-011"),
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(23372, wMBusModule.DeviceTypeCode.HumidityPressureTempermaturesSensor     , 0x25,"ТСР-К"),
            new Tuple<int, wMBusModule.DeviceTypeCode, byte, string>(23372, wMBusModule.DeviceTypeCode.OtherThermalModules        , 0x26,"УС-1"),
        };


        /// <summary>
        /// Flags are combined with OR; a value with two or more bits set has no single field, so
        /// ToStringX returns the comma-joined member names rather than the Description texts.
        /// </summary>
        [Flags]
        public enum NS : UInt32
        {
            /// <summary>
            /// Zero means no alarm; Enum.ToString prints NoERROR only when no bit is set.
            /// </summary>
            [System.ComponentModel.Description("Нештатные ситуации отсутствуют")]
            NoERROR = 0x0000000,
            [System.ComponentModel.Description("Аппаратная неисправность прибора")]
            ERROR_TDC = 0x00000001,
            [System.ComponentModel.Description("Напряжение батареи ниже заданного порога")]
            SVS_ALARM = 0x00000002,
            [System.ComponentModel.Description("Нет УЗС")]
            NO_UZS = 0x00000004,
            [System.ComponentModel.Description("Расход больше максимального")]
            OVF_QT = 0x00000008,
            [System.ComponentModel.Description("Превышение верхнего порога по расходу, заданного для универсального выхода №1")]
            OVF_QLIM_HIGH1 = 0x00000010,
            [System.ComponentModel.Description("Принижение нижнего порога по расходу, заданного для универсального выхода №1")]
            OVF_QLIM_LOW1 = 0x00000020,
            [System.ComponentModel.Description("Превышение верхнего порога по расходу, заданного для универсального выхода №2")]
            OVF_QLIM_HIGH2 = 0x00000040,
            [System.ComponentModel.Description("Принижение нижнего порога по расходу, заданного для универсального выхода №2")]
            OVF_QLIM_LOW2 = 0x00000080,
            [System.ComponentModel.Description("Обрыв датчика ПТ1")]
            PT1_OBR = 0x00000100,
            [System.ComponentModel.Description("Короткое замыкание датчика ПТ1")]
            PT1_KZ = 0x00000200,
            [System.ComponentModel.Description("Обрыв датчика ПТ2")]
            PT2_OBR = 0x00000400,
            [System.ComponentModel.Description("Короткое замыкание датчика ПТ2")]
            PT2_KZ = 0x00000800,
            /// <summary>
            /// Defined bits stop at 0x8000, and the top three are reserved; higher bits of the
            /// UInt32 have no names, so a value with any of them set prints as a number.
            /// </summary>
            [System.ComponentModel.Description("Разница температур прямого и обратного трубопроводов меньше дельты (t1 -t2 < dt)")]
            T1_MINUS_T2_LESS_dT = 0x00001000,
            [System.ComponentModel.Description("Резерв")]
            Reserved_0 = 0x00002000,
            [System.ComponentModel.Description("Резерв")]
            Reserved_1 = 0x00004000,
            [System.ComponentModel.Description("Резерв")]
            Reserved_2 = 0x00008000,
        }
    }

}
