/*
 * Declares two private value types nested in MainForm that hold one received wireless M-Bus
 * telegram. ReceiveDataStruct carries the reception details (time, device type, version, raw text,
 * identifiers, signal level, name) plus two DataStruct records, one for current readings and one
 * for archived readings. Both constructors take an int they ignore and only set every field to an
 * empty string, false, zero or NoDeviceInfo, so strings start non-null.
 */
using System;
using System.Windows.Forms;
using WMBus;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;

namespace SeltaVex
{
    public partial class MainForm : Form
    {
        private struct DataStruct
        {
            public String DateTime;
            public String Q_W;
            public String Q_minus;
            public String WorkTime;
            public String WorkTimeWOError;
            public Boolean NS1;
            public Boolean NS2;
            public Boolean NS3;
            public Boolean NS4;
            public Boolean NS5;
            public Boolean NS6;
            public Boolean NS7;
            public Boolean NS8;
            public Boolean NS9;
            public Boolean NS10;
            public Boolean NS11;
            public String FullIdentificator;
            /// <summary>
            /// The int argument is ignored. Calling this instead of default(DataStruct) leaves
            /// every string empty rather than null, with every flag false.
            /// </summary>
            public DataStruct(int i) 
            { 
                DateTime = Q_W = Q_minus = WorkTime = WorkTimeWOError = FullIdentificator = "";
                NS1 = NS2 = NS3 = NS4 = NS5 = NS6 = NS7 = NS8 = NS9 = NS10 = NS11 = false;
            }
        }
        private struct ReceiveDataStruct
        {
            public DateTime DateTimeReceive;

            public wMBusModule.DeviceTypeCode DeviceType;
            public byte Version;
            public String RAWdata;

            public String FullIdent;
            public String Ident;
            public String SignalLevel;
            public String DeviceName;

            public DataStruct CurrentData;
            public DataStruct ArchData;

            public ReceiveDataStruct(int i)
            {
                // DateTime.Now gives the local clock time at the moment the struct is built.
                DateTimeReceive = DateTime.Now;
                DeviceType = wMBusModule.DeviceTypeCode.NoDeviceInfo;
                Version = 0;
                RAWdata = "";
                FullIdent = "";
                Ident = "";
                SignalLevel = "";
                DeviceName = "";
                // Each record is built through its own constructor so that its strings also start
                // empty, not null.
                CurrentData = new DataStruct(1);
                ArchData = new DataStruct(1);
            }
        }
    }
}
