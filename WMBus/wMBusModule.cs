using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace WMBus
{
    /// <summary>
    /// wMBus модуль на последовательном порту. Кадр в обе стороны: 0xFF, код команды, длина N,
    /// N байт данных и CRC от Utils.AddCrc. Ответ несёт код запроса; его данные начинаются с вида
    /// ответа (Command). Ответы и события модуля читает фоновый поток; события onCmd_* он вызывает
    /// в потоке подписчика (см. Raise).
    /// </summary>
    public class wMBusModule : IDisposable
    {
        #region Коды и структуры
        //вид ответа модуля
        public enum Command : byte
        {
            ACK = 0x00,
            ANSWER = 0x01,
        }

        //параметры конфигурации модуля
        public enum ConfigurationCode : byte
        {
            ENCRYPTION_KEY = 0x01,
        }

        //тип измерителя, последний байт идентификатора
        public enum DeviceTypeCode : byte
        {
            [DescTranslate("Нет информации об устройстве")]
            NoDeviceInfo = 0x00,
            [DescTranslate("Теплосчетчик")]
            HEAT = 0x04,
            [DescTranslate("Теплосчетчик")]
            Thermal = 0x04,
            [DescTranslate("Теплосчетчик")]
            HumidityPressureTempermaturesSensor = 0x04,
            [DescTranslate("Прочие модули")]
            OtherThermalModules = 0x07,
        }

        //статус принятой телеграммы
        public enum StatusReceivedTelegramCode : byte
        {
            [DescTranslate("Телеграмма доступна для чтения")]
            Available_decrypt = 0x00,
            [DescTranslate("Хранилище телеграмм заполнено")]
            Couple_available = 0x01,
        }

        //поле данных DIF (EN 13757-3)
        public enum DataLengthAndCodingCode : byte
        {
            [DescTranslate("нет данных")]
            _NoDataNoTXData = 0x0,
            _2BytesIntegerBinaryLSB = 0x2,
            _4BytesIntegerBinaryLSB = 0x4,
            TypeF_6BytesBoolean = 0x6,
            _8BytesIntegerBinaryLSB = 0x7,
        }

        //первичный VIF (EN 13757-3)
        public enum PrimaryVIFCode : byte
        {
            [DescMeasureTranslate("мл")]
            Volume_1e_6m3 = 0x10,
            [DescMeasureTranslate("x10 мл")]
            Volume_1e_5m3 = 0x11,
            [DescMeasureTranslate("x100 мл")]
            Volume_1e_4m3 = 0x12,
            [DescMeasureTranslate("л")]
            Volume_1e_3m3 = 0x13,
            [DescMeasureTranslate("x10 л")]
            Volume_1e_2m3 = 0x14,
            [DescMeasureTranslate("x100 л")]
            Volume_1e_1m3 = 0x15,
            [DescMeasureTranslate("м3")]
            Volume_m3 = 0x16,
            [DescMeasureTranslate("x10 м3")]
            Volume_10m3 = 0x17,
            [DescMeasureTranslate("с")]
            OnTime_s = 0x20,
            [DescMeasureTranslate("мин")]
            OnTime_min = 0x21,
            [DescMeasureTranslate("ч")]
            OnTime_h = 0x22,
            [DescMeasureTranslate("сут")]
            OnTime_d = 0x23,
            [DescMeasureTranslate("с")]
            OperatingTime_s = 0x24,
            [DescMeasureTranslate("мин")]
            OperatingTime_min = 0x25,
            [DescMeasureTranslate("ч")]
            OperatingTime_h = 0x26,
            [DescMeasureTranslate("сут")]
            OperatingTime_d = 0x27,
            TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU = 0x6D,
            EnhancedIdentification = 0x79,
            // Единица задана самим полем данных: кДж.
            [DescMeasureTranslate("кДж")]
            DIFUnitOnly = 0x7F,
        }

        //как читать данные записи
        public enum AdditionalDataTypeCode : byte
        {
            TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU = 0x01,
        }

        //код подтверждения модуля
        private enum ConfirmCode : byte
        {
            [DescTranslate("Выполнено")]
            Done = 0x00,
            [DescTranslate("Кадр или команда не распознаны")]
            NotUnderstood = 0x01,
            [DescTranslate("Неверная длина")]
            WrongLength = 0x02,
            [DescTranslate("Нет такого измерителя")]
            NoSuchMeter = 0x03,
            [DescTranslate("Нет такой телеграммы")]
            NoSuchTelegram = 0x04,
            [DescTranslate("Таблица измерителей заполнена")]
            MeterTableFull = 0x05,
        }

        public struct Confirmation_LocalDataStruct
        {
            public Command _AskType;
            public byte _ConfirmCode;
            public string _ConfirmCodeStr;
            public byte[] _Data;
            public byte[] _DataReverse;
        }

        public struct ConfigurationStruct
        {
            public byte[] _ConfData;
        }

        public struct IdentificatorStruct
        {
            public byte[] _Identificator;
            public byte[] _ManufacturerID;
            public byte[] _IdentNumber;
            public byte _Version;
            public DeviceTypeCode _Type;
        }

        public struct TelegramFlagsStruct
        {
            public bool _FlowControl;
            public bool _AccessDemand;
            public string _SignatureStr;
            public bool _Bidirectional;
            public bool _AlwaysOn;
            public byte _HopCounter;
        }

        public struct MeterStatusStruct
        {
            public bool _APL_STATUS_BUSY;
            public bool _APL_STATUS_INACTIVE;
            public bool _APL_STATUS_INSTALL;
            public bool _APL_STATUS_CONNECTED;
        }

        public struct TelegramStruct
        {
            public StatusReceivedTelegramCode _StatusTelegram;
            public string _StatusTelegramStr;
            public string _Req_TlgStr;
            public bool _ExistMoreInfo;
            public UInt16 _TlgID;
            public UInt16 _Meter_ID;
            public byte[] _Meter_ID_HEX;
            public byte _ControlInfo;
            public byte _Length;
            public byte _AccessNumber;
            public TelegramFlagsStruct _Flags;
            public MeterStatusStruct _StatusMeter;
            public byte _Quality;
        }

        public struct DIFStruct
        {
            public DataLengthAndCodingCode _Length;
        }

        public struct VIFStruct
        {
            public PrimaryVIFCode _UnitAndMultiplier;
            public AdditionalDataTypeCode _AdditionalDataType;
        }

        public struct VIFEStruct
        {
            public byte _UnitAndMultiplier;
        }

        public struct VDBStruct
        {
            public DIFStruct _DIF;
            public VIFStruct _VIF;
            public VIFEStruct[] _VIFEs;
            public byte[] _Data;
        }
        #endregion

        #region События
        public delegate void GetAnswer(Confirmation_LocalDataStruct Data);
        public delegate void GetConfigurationAnswer(Confirmation_LocalDataStruct Data, ConfigurationStruct ConfigData);
        public delegate void GetAddressOfMeterDeviceAnswer(Confirmation_LocalDataStruct Data, IdentificatorStruct IdentStruct);
        public delegate void GetEvent_TelegramAvailableAnswer(Confirmation_LocalDataStruct Data, TelegramStruct TelegramStruct);
        public delegate void GetReceiveAWholeTelegram(Confirmation_LocalDataStruct Data, VDBStruct[] VDBs);
        public delegate void GetEvent_NewMeter(Confirmation_LocalDataStruct Data, IdentificatorStruct Address, byte Quality);

        public event GetAnswer onCmd_Ping;
        public event GetAnswer onCmd_CleanUpLostTelegrams;
        public event GetConfigurationAnswer onCmd_GetConfig_EncryptionKey;
        public event GetAnswer onCmd_SetConfig_EncryptionKey;
        public event GetAnswer onCmd_AddMeterDevice;
        public event GetAddressOfMeterDeviceAnswer onCmd_GetAddressOfMeterDevice;
        public event GetAnswer onCmd_GetMeterSpecificEncryptionKey;
        public event GetAnswer onCmd_SetMeterSpecificEncryptionKey;
        public event GetAnswer onCmd_RemoveMeterDevice;
        public event GetAnswer onCmd_GetNumberOfConnectedDevices;
        public event GetReceiveAWholeTelegram onCmd_ReceiveAWholeTelegram;
        public event GetEvent_TelegramAvailableAnswer onCmd_Event_TelegramAvailable;
        public event GetEvent_NewMeter onCmd_Event_NewMeter;
        //ответ без своего события
        public event GetAnswer onUnknownAnswer;
        #endregion

        //длина данных записи по полю данных DIF; -1: длину задаёт первый байт данных
        private static readonly int[] DataLengths = { 0, 1, 2, 3, 4, 4, 6, 8, 0, 1, 2, 3, 4, -1, 6, 0 };

        private readonly SerialPort port;
        private readonly List<byte> received = new List<byte>();
        private readonly object reading = new object();
        private volatile bool disposed;

        /// <summary>
        /// The port is only described here; Connect opens it.
        /// </summary>
        public wMBusModule(string PortName)
        {
            port = new SerialPort(PortName, 115200, Parity.None, 8, StopBits.One);
            port.Handshake = Handshake.None;
            // Reads wake up now and then, so the reading thread sees Dispose.
            port.ReadTimeout = 100;
        }

        /// <summary>
        /// Opens the port, or throws when it can't be opened, and starts the reading thread. The
        /// thread is ours because Mono's SerialPort raises no DataReceived event.
        /// </summary>
        public void Connect()
        {
            port.Open();
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Closes the port once the reading thread is out of its read, so that no late read takes
        /// bytes from a port opened next under the same descriptor. It does not wait for a
        /// handler: one may be waiting in Control.Invoke for the UI thread that calls this.
        /// </summary>
        public void Dispose()
        {
            disposed = true;
            lock (reading) port.Close();
        }

        #region Команды
        public bool Cmd_Ping()
        {
            return Send(0x01);
        }

        public bool Cmd_Reset()
        {
            return Send(0x02);
        }

        public bool Cmd_CleanUpLostTelegrams()
        {
            return Send(0x03);
        }

        public bool Cmd_GetConfiguration(ConfigurationCode Code)
        {
            return Send(0x04, new byte[] { (byte)Code });
        }

        public bool Cmd_SetConfiguration(ConfigurationCode Code, byte[] Value)
        {
            return Send(0x05, new byte[] { (byte)Code }, Value);
        }

        /// <summary>
        /// The key and the last part are sent only when they are not null.
        /// </summary>
        public bool Cmd_AddMeterDevice(byte[] Identificator, byte[] Key, byte[] Extra)
        {
            return Send(0x06, Identificator, Key, Extra);
        }

        public bool Cmd_GetAddressOfMeterDevice(byte[] MeterID)
        {
            return Send(0x07, MeterID);
        }

        public bool Cmd_GetMeterSpecificEncryptionKey(byte[] MeterID)
        {
            return Send(0x08, MeterID);
        }

        public bool Cmd_SetMeterSpecificEncryptionKey(byte[] MeterID, byte[] Key)
        {
            return Send(0x09, MeterID, Key);
        }

        /// <summary>
        /// Meter ID FF FF removes every meter.
        /// </summary>
        public bool Cmd_RemoveMeterDevice(byte[] MeterID)
        {
            return Send(0x0A, MeterID);
        }

        public bool Cmd_GetNumberOfConnectedDevices()
        {
            return Send(0x0B);
        }

        public bool Cmd_ReadTheWholeTelegramAndDestroyItAfterwards(UInt16 TelegramID)
        {
            return Send(0x0C, new byte[] { (byte)(TelegramID >> 8), (byte)TelegramID });
        }

        /// <summary>
        /// Builds the frame from the parts that are not null and writes it. False when the port is
        /// not open or the write fails.
        /// </summary>
        private bool Send(byte Code, params byte[][] Parts)
        {
            byte[] payload = Parts.Where(part => part != null).SelectMany(part => part).ToArray();
            byte[] frame = Utils.AddCrc(new byte[] { 0xFF, Code, (byte)payload.Length }.Concat(payload).ToArray());
            // The UI thread and the reading thread both send; one frame is written at a time.
            lock (port)
            {
                try
                {
                    if (!port.IsOpen) return false;
                    port.Write(frame, 0, frame.Length);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion

        #region Приём
        private void ReadLoop()
        {
            byte[] buff = new byte[256];
            while (!disposed)
            {
                int count;
                try
                {
                    lock (reading) count = disposed ? 0 : port.Read(buff, 0, buff.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch
                {
                    // The port was closed.
                    return;
                }
                received.AddRange(buff.Take(count));

                byte code;
                byte[] payload;
                while (TakeFrame(out code, out payload))
                {
                    try
                    {
                        Dispatch(code, payload);
                    }
                    catch
                    {
                        // A handler's fault, or a form closed meanwhile, must not end the reading
                        // thread and with it the program.
                    }
                }
            }
        }

        /// <summary>
        /// Takes the next whole frame from the received bytes. Bytes before a 0xFF are skipped, a
        /// frame whose CRC does not match is dropped, and a frame that is not all here yet waits.
        /// </summary>
        private bool TakeFrame(out byte Code, out byte[] Payload)
        {
            while (true)
            {
                Code = 0;
                Payload = null;
                int start = received.IndexOf(0xFF);
                received.RemoveRange(0, start < 0 ? received.Count : start);
                if (received.Count < 3 || received.Count < 5 + received[2]) return false;

                int length = received[2];
                byte[] frame = Utils.AddCrc(received.Take(3 + length).ToArray());
                bool crcOk = frame[3 + length] == received[3 + length] && frame[4 + length] == received[4 + length];
                Code = received[1];
                Payload = received.Skip(3).Take(length).ToArray();
                received.RemoveRange(0, 5 + length);
                if (crcOk) return true;
            }
        }

        private void Dispatch(byte Code, byte[] Payload)
        {
            if (Code == 0x80)
            {
                Raise(onCmd_Event_TelegramAvailable, Confirmation(Command.ANSWER, Payload), ToTelegram(Payload));
                return;
            }
            if (Code == 0x81)
            {
                Raise(onCmd_Event_NewMeter, Confirmation(Command.ANSWER, Payload), ToIdentificator(Payload), Part(Payload, 8, 1)[0]);
                return;
            }

            Confirmation_LocalDataStruct data = Confirmation((Command)Part(Payload, 0, 1)[0], Part(Payload, 1, Payload.Length - 1));
            bool answer = data._AskType == Command.ANSWER;
            GetAnswer handler = null;
            switch (Code)
            {
                case 0x01: handler = onCmd_Ping; break;
                case 0x03: handler = onCmd_CleanUpLostTelegrams; break;
                case 0x04:
                    ConfigurationStruct config = new ConfigurationStruct();
                    // Ответ: код параметра, затем его значение.
                    config._ConfData = answer ? Part(data._Data, 1, data._Data.Length - 1) : new byte[0];
                    Raise(onCmd_GetConfig_EncryptionKey, data, config);
                    return;
                case 0x05: handler = onCmd_SetConfig_EncryptionKey; break;
                case 0x06: handler = onCmd_AddMeterDevice; break;
                case 0x07:
                    Raise(onCmd_GetAddressOfMeterDevice, data, answer ? ToIdentificator(data._Data) : new IdentificatorStruct());
                    return;
                case 0x08: handler = onCmd_GetMeterSpecificEncryptionKey; break;
                case 0x09: handler = onCmd_SetMeterSpecificEncryptionKey; break;
                case 0x0A: handler = onCmd_RemoveMeterDevice; break;
                case 0x0B: handler = onCmd_GetNumberOfConnectedDevices; break;
                case 0x0C:
                    Raise(onCmd_ReceiveAWholeTelegram, data, answer ? ToVDBs(data._Data) : new VDBStruct[0]);
                    return;
                default: handler = onUnknownAnswer; break;
            }
            Raise(handler, data);
        }

        /// <summary>
        /// Calls each handler on its subscriber's thread: one whose target is a control, such as
        /// the form, through that control's Invoke, so that the controls it shows get their windows
        /// on the UI thread; any other here. No lock is held while Invoke waits, so Dispose on the
        /// UI thread never waits for it.
        /// </summary>
        private static void Raise(Delegate Handler, params object[] Args)
        {
            if (Handler == null) return;
            foreach (Delegate each in Handler.GetInvocationList())
            {
                ISynchronizeInvoke target = each.Target as ISynchronizeInvoke;
                if (target != null && target.InvokeRequired) target.Invoke(each, Args);
                else each.DynamicInvoke(Args);
            }
        }

        private static Confirmation_LocalDataStruct Confirmation(Command AskType, byte[] Data)
        {
            Confirmation_LocalDataStruct result = new Confirmation_LocalDataStruct();
            result._AskType = AskType;
            result._Data = Data;
            result._DataReverse = Data.Reverse().ToArray();
            // Код подтверждения есть только в ACK.
            result._ConfirmCode = AskType == Command.ACK ? Part(Data, 0, 1)[0] : (byte)0;
            result._ConfirmCodeStr = ((ConfirmCode)result._ConfirmCode).ToStringXTranslate();
            return result;
        }

        /// <summary>
        /// Производитель (2), номер (4), версия (1), тип (1).
        /// </summary>
        private static IdentificatorStruct ToIdentificator(byte[] Data)
        {
            IdentificatorStruct ident = new IdentificatorStruct();
            ident._Identificator = Part(Data, 0, 8);
            ident._ManufacturerID = Part(Data, 0, 2);
            ident._IdentNumber = Part(Data, 2, 4);
            ident._Version = ident._Identificator[6];
            ident._Type = (DeviceTypeCode)ident._Identificator[7];
            return ident;
        }

        /// <summary>
        /// Status and request always; the other fields only when the module sends them.
        /// </summary>
        private static TelegramStruct ToTelegram(byte[] Data)
        {
            TelegramStruct telegram = new TelegramStruct();
            telegram._StatusTelegram = (StatusReceivedTelegramCode)Part(Data, 0, 1)[0];
            telegram._StatusTelegramStr = telegram._StatusTelegram.ToStringXTranslate();
            telegram._Req_TlgStr = Part(Data, 1, 1)[0].ToString("X2");
            telegram._ExistMoreInfo = Data.Length >= 12;
            if (telegram._ExistMoreInfo)
            {
                telegram._TlgID = Utils.BytesToUInt16(Data, 2);
                telegram._Meter_ID = Utils.BytesToUInt16(Data, 4);
                telegram._Meter_ID_HEX = Part(Data, 4, 2);
                telegram._ControlInfo = Data[6];
                telegram._Length = Data[7];
                telegram._AccessNumber = Data[8];

                byte flags = Data[9];
                telegram._Flags._FlowControl = (flags & 0x01) != 0;
                telegram._Flags._AccessDemand = (flags & 0x02) != 0;
                telegram._Flags._SignatureStr = ((flags >> 2) & 0x03).ToString();
                telegram._Flags._Bidirectional = (flags & 0x10) != 0;
                telegram._Flags._AlwaysOn = (flags & 0x20) != 0;
                telegram._Flags._HopCounter = (byte)(flags >> 6);

                byte status = Data[10];
                telegram._StatusMeter._APL_STATUS_BUSY = (status & 0x01) != 0;
                telegram._StatusMeter._APL_STATUS_INACTIVE = (status & 0x02) != 0;
                telegram._StatusMeter._APL_STATUS_INSTALL = (status & 0x04) != 0;
                telegram._StatusMeter._APL_STATUS_CONNECTED = (status & 0x08) != 0;

                telegram._Quality = Data[11];
            }
            return telegram;
        }

        /// <summary>
        /// Splits a telegram into its data records (DIF, DIFEs, VIF, VIFEs, data). DIFEs are
        /// skipped; a record cut short ends the list.
        /// </summary>
        private static VDBStruct[] ToVDBs(byte[] Data)
        {
            List<VDBStruct> records = new List<VDBStruct>();
            int i = 0;
            while (i < Data.Length)
            {
                VDBStruct record = new VDBStruct();
                byte dif = Data[i++];
                record._DIF._Length = (DataLengthAndCodingCode)(dif & 0x0F);
                for (byte dife = dif; (dife & 0x80) != 0 && i < Data.Length; ) dife = Data[i++];
                if (i >= Data.Length) break;

                byte vif = Data[i++];
                // 0xFB и 0xFD остаются целыми, у прочих VIF и у VIFE - младшие 7 бит.
                record._VIF._UnitAndMultiplier = (PrimaryVIFCode)(vif == 0xFB || vif == 0xFD ? vif : vif & 0x7F);
                List<VIFEStruct> vifes = new List<VIFEStruct>();
                for (byte vife = vif; (vife & 0x80) != 0 && i < Data.Length; )
                {
                    vife = Data[i++];
                    vifes.Add(new VIFEStruct { _UnitAndMultiplier = (byte)(vife & 0x7F) });
                }
                record._VIFEs = vifes.ToArray();

                int length = DataLengths[dif & 0x0F];
                if (length < 0) length = i < Data.Length ? Data[i++] : 0;
                if (i + length > Data.Length) break;
                record._Data = Part(Data, i, length);
                i += length;

                if (record._VIF._UnitAndMultiplier == PrimaryVIFCode.TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU && length == 6)
                    record._VIF._AdditionalDataType = AdditionalDataTypeCode.TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU;
                records.Add(record);
            }
            return records.ToArray();
        }

        /// <summary>
        /// Count bytes from Index; what the buffer does not hold stays 0.
        /// </summary>
        private static byte[] Part(byte[] Data, int Index, int Count)
        {
            byte[] result = new byte[Math.Max(Count, 0)];
            for (int i = 0; i < result.Length && Index + i < Data.Length; i++) result[i] = Data[Index + i];
            return result;
        }
        #endregion

        /// <summary>
        /// Date and time type I: second, minute, hour, day, month and year bits of 6 bytes, LSB
        /// first.
        /// </summary>
        public static DateTime TypeIToDateTime(byte[] Data)
        {
            int year = 2000 + (((Data[4] & 0xF0) >> 1) | ((Data[3] & 0xE0) >> 5));
            return new DateTime(year, Data[4] & 0x0F, Data[3] & 0x1F, Data[2] & 0x1F, Data[1] & 0x3F, Data[0] & 0x3F);
        }
    }
}
