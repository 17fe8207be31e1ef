/*
 * Drives a wireless M-Bus receiver module over a serial port from a Windows Forms window: the user
 * picks a port, creates a module object, sends commands with buttons and reads the replies in one
 * shared log box. Each command button calls a Cmd_ method whose bool only says whether the request
 * was sent; the reply comes later as a module event, whose handler marshals its text and label
 * changes onto the UI thread through Invoke. Identification answers and received telegrams both
 * fill one shared report object, CurrentReport, and a found-meters list keyed by full identifier;
 * the report buttons then show or save that object. A module object must exist before any command
 * is sent, and destroy_wmbm detaches every handler and disposes it on demand or when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Project_WMBus;
using System.Threading;

namespace Project_SeltaVex
{
    public partial class MainForm : Form
    {
        #region Fields
        /// <summary>
        /// Null whenever no module is open: create_wmbm only builds one while it is null,
        /// destroy_wmbm sets it back to null, and every command button checks it and logs a
        /// no-connection error instead of sending.
        /// </summary>
        private wMBusModule wMBusMod = null;
        /// <summary>
        /// Kept in step with numericUpDownTimeoutToKill: the constructor pushes this value into the
        /// control, and the control's ValueChanged handler writes any user change back here, cast
        /// to ushort.
        /// </summary>
        private ushort timeoutToKill = 60; // таймаут в минутах для удаления из списка потерянных измерителей
        private bool needAddMeter = false; // надо ли автоматически добавлять соединившийся измеритель
        /// <summary>
        /// One report instance shared by the whole form. GetAddressOfMeterDeviceAnswer writes the
        /// device type, version, name and identifiers into it, ReceiveAWholeTelegramAnswer
        /// overwrites the measured values with each telegram, and the view and save buttons pass it
        /// on in whatever state those handlers last left it.
        /// </summary>
        private ReceiveDataStruct CurrentReport = new ReceiveDataStruct(1);
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components;
        private ComboBox cb_coms;
        private Label lb_coms;
        private Button bt_refresh_coms;
        private Button bt_create_wmb_obj;
        private TabControl tc_main;
        private TabPage tabPage1;
        private Button bt_destroy_wmb_obj;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private GroupBox gb_identificator;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private TextBox tb_ad4;
        private TextBox tb_ad3;
        private TextBox tb_ad2;
        private TextBox tb_ad1;
        private TextBox tb_meteraddress;
        private GroupBox gb_encryptionkey;
        private TextBox tb_enc_key;
        private GroupBox gb_meterid;
        private TextBox tb_ID_meterdevice;
        private GroupBox gb_commands;
        private Button bt_ping;
        private Button bt_reset;
        private Button bt_clean_telegrams;
        private GroupBox gb_answer;
        /// <summary>
        /// The log box that every button and every answer handler appends to: directly from the UI
        /// thread in the click handlers, and through Invoke from the module's callbacks.
        /// </summary>
        public TextBox tb_answer;
        private Button bt_tb_log_clear;
        private Button bt_get_ek;
        private Button bt_set_ek;
        private Button bt_addmeterdevice;
        private Button bt_addmeterdevicewithkey;
        private Button bt_getaddressbyid;
        private Button bt_get_spec_key;
        private Button bt_removemeterdevice;
        private Button bt_set_spec_key;
        private Button bt_getcountdevices;
        private Label label2;
        private Label label1;
        private Label label7;
        private Label lb_currtimevalue;
        private Label lb_currtime;
        private Label lb_archworktimevalue;
        private Label lb_archworktime;
        private Label lb_archontimevalue;
        private Label lb_archontime;
        private Label lb_archvolumeheatvalue;
        private Label lb_archvolumeheat;
        private Label lb_archtimevalue;
        private Label lb_archtime;
        private Label lb_currworktimevalue;
        private Label lb_currworktime;
        private Label lb_currontimevalue;
        private Label lb_currontime;
        private Label lb_currvolumeheatvalue;
        private Label lb_currvolumeheat;
        private GroupBox gb_archvalues;
        private GroupBox gb_currvalues;
        private GroupBox gb_curr_ns;
        private Panel pnl_c_12;
        private Panel pnl_c_11;
        private Panel pnl_c_10;
        private Panel pnl_c_9;
        private Panel pnl_c_8;
        private Panel pnl_c_5;
        private Panel pnl_c_4;
        private Panel pnl_c_3;
        private Panel pnl_c_2;
        private Panel pnl_c_1;
        private Panel pnl_c_0;
        private GroupBox gb_arch_ns;
        private GroupBox gb_arch_ns_add;
        private Label label19;
        private Label label20;
        private Label label21;
        private Label label22;
        private Label label23;
        private Panel pnl_a_12;
        private Panel pnl_a_11;
        private Panel pnl_a_10;
        private Panel pnl_a_9;
        private Panel pnl_a_8;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label label29;
        private Panel pnl_a_5;
        private Panel pnl_a_4;
        private Panel pnl_a_3;
        private Panel pnl_a_2;
        private Panel pnl_a_1;
        private Panel pnl_a_0;
        private GroupBox gb_curr_ns_add;
        private Label label18;
        private Label label17;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private GroupBox gb_connectionstatus;
        private Label label30;
        private Panel pnl_connection;
        private Label lb_identificator_meter_value;
        private Label lb_identificator_meter;
        private Label lb_signal_q_value;
        private Label lb_signal_q;
        private GroupBox gb_available_meter;
        private ComboBox cb_available_meter;
        private Button bt_clear_available_meter;
        private Button bt_removeallmeterdevice;
        private Button bt_availablemeter_add;
        private PictureBox pb_logo;
        private TabPage tabPage4;
        private Label label31;
        private Panel pnl_connection_stick;
        private GroupBox gb_meter;
        private Button bt_meter_connect;
        private ComboBox cb_meter_type;
        private Label label33;
        private TextBox tb_meter_serial;
        private Label label32;
        private GroupBox gb_find_meter;
        private Button bt_find_meter_clear;
        private Button bt_find_meter_connect;
        /// <summary>
        /// Found-meters list. Each item's Name is the full identifier in hex and is the key used by
        /// Find; the subitems hold the shown meter number, the device name, a status text and the
        /// last-seen time, and that time is also kept as a DateTime in Tag.
        /// </summary>
        private ListView lv_find_meter;
        private ColumnHeader ch_serialnumber;
        private ColumnHeader ch_type;
        private ColumnHeader ch_status;
        private System.Windows.Forms.Timer timerKillLostDevice;
        private ColumnHeader ch_lasttime;
        private Label lb_timeoutToKill;
        private NumericUpDown numericUpDownTimeoutToKill;
        private ToolTip toolTip1;
        private Button bt_viewreport;
        private Button bt_savereport;
        private TabControl tc_hide;
        private CheckBox cb_report;
        private GroupBox gb_currvalues_turntable;
        private GroupBox groupBox2;
        private Label label44;
        private Panel pnl_c_1_t;
        private Label lb_currworktimevalue_t;
        private Label label46;
        private Label lb_currontimevalue_t;
        private Label label48;
        private Label lb_currvolumevalue_t;
        private Label label50;
        private Label lb_curr_ext_id;
        private Label label34;
        /// <summary>
        /// When checked, heat-meter readings are shown as the raw count with a kJ unit plus a
        /// second value converted to Gcal; when clear, the raw count is shown with a Gcal unit and
        /// no second value.
        /// </summary>
        private CheckBox cbkj2Gcal;
        #endregion
        #region Constructor
        /// <summary>
        /// InitializeComponent must run first because it creates every control that the following
        /// lines touch. The port list is filled at once, so the first port found is already
        /// selected when the window appears.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            RefreshComPorts();
            // Setting Parent to tc_hide takes tabPage2 out of tc_main's tab pages, so it cannot be
            // reached from the main tab strip.
            tabPage2.Parent = tc_hide;
            timerKillLostDevice.Enabled = true;  // запуск процесса удаления из списка потерянных измерителей
            // Setting Value raises ValueChanged, which writes the same number back into
            // timeoutToKill, so field and control start out equal.
            numericUpDownTimeoutToKill.Value = timeoutToKill;
        }
        #endregion
        #region CommonHandlers
        /// <summary>
        /// Lets the user rescan the ports, for example after plugging in a receiver; the list is
        /// rebuilt from scratch each time.
        /// </summary>
        private void Bt_refresh_comsClick(object sender, EventArgs e)
        {
            RefreshComPorts();
        }
        #endregion
        #region CommonFunctions
        /// <summary>
        /// обновляет список портов в combobox-е
        /// </summary>
        private void RefreshComPorts()
        {
            // Clearing first keeps ports from piling up over repeated refreshes. The first name
            // returned becomes the selection, so COM3 and COM5 give COM3; with no ports the text
            // is left empty, and create_wmbm would pass that empty name on.
            cb_coms.Items.Clear();
            cb_coms.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            cb_coms.Text = cb_coms.Items.Count > 0 ? cb_coms.Items[0].ToString() : "";
        }
        #endregion
        #region Create/Destroy Object
        private void Bt_create_wmb_objClick(object sender, EventArgs e)
        {
            create_wmbm();
        }
        private void Bt_destroy_wmb_objClick(object sender, EventArgs e)
        {
            destroy_wmbm();
        }
        /// <summary>
        /// Closing the form releases the module and its port through the same teardown as the
        /// Destroy button; when no module exists, destroy_wmbm only re-enables the port controls.
        /// </summary>
        private void MainFormFormClosed(object sender, FormClosedEventArgs e)
        {
            destroy_wmbm();
        }
        /// <summary>
        /// Opens the module on the port shown in cb_coms, only while none exists. The port controls
        /// are disabled first so the port cannot change while a module is open; destroy_wmbm
        /// enables them again. Handlers are attached before Connect so replies, including the reply
        /// to the ping sent right after, already have a subscriber. A green pnl_connection means
        /// Connect returned; pnl_connection_stick turns green only once PingAnswer runs.
        /// </summary>
        void create_wmbm()
        {
            if (wMBusMod == null)
            {
                try
                {
                    bt_create_wmb_obj.Enabled = false;
                    cb_coms.Enabled = false;
                    bt_refresh_coms.Enabled = false;
                    // The module takes an array of port names; only the single selected port is
                    // passed.
                    wMBusMod = new wMBusModule(new string[] { cb_coms.Text });
                    wMBusMod.onCmd_Ping += new wMBusModule.GetAnswer(PingAnswer);
                    wMBusMod.onCmd_CleanUpLostTelegrams += new wMBusModule.GetAnswer(CleanTelegramsAnswer);
                    wMBusMod.onCmd_GetConfig_EncryptionKey += new wMBusModule.GetConfigurationAnswer(GetEncryptionKeyAnswer);
                    wMBusMod.onCmd_SetConfig_EncryptionKey += new wMBusModule.GetAnswer(SetEncryptionKeyAnswer);
                    wMBusMod.onCmd_AddMeterDevice += new wMBusModule.GetAnswer(AddMeterDeviceWithKeyAnswer);
                    wMBusMod.onCmd_GetAddressOfMeterDevice += new wMBusModule.GetAddressOfMeterDeviceAnswer(GetAddressOfMeterDeviceAnswer);
                    wMBusMod.onCmd_GetMeterSpecificEncryptionKey += new wMBusModule.GetAnswer(GetMeterSpecificEncryptionKeyAnswer);
                    wMBusMod.onCmd_SetMeterSpecificEncryptionKey += new wMBusModule.GetAnswer(SetMeterSpecificEncryptionKeyAnswer);
                    wMBusMod.onCmd_RemoveMeterDevice += new wMBusModule.GetAnswer(RemoveMeterDeviceAnswer);
                    wMBusMod.onCmd_GetNumberOfConnectedDevices += new wMBusModule.GetAnswer(GetNumberOfConnectedDevicesAnswer);
                    wMBusMod.onCmd_Event_TelegramAvailable += new wMBusModule.GetEvent_TelegramAvailableAnswer(TelegramAvailableAnswer);
                    wMBusMod.onCmd_ReceiveAWholeTelegram += new wMBusModule.GetReceiveAWholeTelegram(ReceiveAWholeTelegramAnswer);
                    wMBusMod.onCmd_Event_NewMeter += new wMBusModule.GetEvent_NewMeter(NewMeterAnswer);
                    wMBusMod.onUnknownAnswer += new wMBusModule.GetAnswer(OtherAnswer);
                    wMBusMod.Connect();
                    pnl_connection.BackColor = Color.Green;
                    // The bool result is ignored here; a working module shows up only when its
                    // reply reaches PingAnswer and turns the stick panel green.
                    wMBusMod.Cmd_Ping();
                }
                catch
                {
                    // Any failure while creating, connecting or pinging tears the object down, so
                    // the user can retry, and then marks the link red: the teardown greys it.
                    destroy_wmbm();
                    pnl_connection.BackColor = Color.Red;
                    pnl_connection_stick.BackColor = Color.Gray;
                }
            }
        }
        /// <summary>
        /// Detaches every handler attached in create_wmbm, disposes the module and clears wMBusMod.
        /// Removing with new delegate instances works because two delegates are equal when they
        /// wrap the same method on the same object. If any step throws, pnl_connection turns red
        /// and the field is still cleared, so a new module can be created. The port controls are
        /// re-enabled in every case, even when no module existed.
        /// </summary>
        void destroy_wmbm()
        {
            if (wMBusMod != null)
            {
                try
                {
                    wMBusMod.onCmd_Ping -= new wMBusModule.GetAnswer(PingAnswer);
                    wMBusMod.onCmd_CleanUpLostTelegrams -= new wMBusModule.GetAnswer(CleanTelegramsAnswer);
                    wMBusMod.onCmd_GetConfig_EncryptionKey -= new wMBusModule.GetConfigurationAnswer(GetEncryptionKeyAnswer);
                    wMBusMod.onCmd_SetConfig_EncryptionKey -= new wMBusModule.GetAnswer(SetEncryptionKeyAnswer);
                    wMBusMod.onCmd_AddMeterDevice -= new wMBusModule.GetAnswer(AddMeterDeviceWithKeyAnswer);
                    wMBusMod.onCmd_GetAddressOfMeterDevice -= new wMBusModule.GetAddressOfMeterDeviceAnswer(GetAddressOfMeterDeviceAnswer);
                    wMBusMod.onCmd_GetMeterSpecificEncryptionKey -= new wMBusModule.GetAnswer(GetMeterSpecificEncryptionKeyAnswer);
                    wMBusMod.onCmd_SetMeterSpecificEncryptionKey -= new wMBusModule.GetAnswer(SetMeterSpecificEncryptionKeyAnswer);
                    wMBusMod.onCmd_RemoveMeterDevice -= new wMBusModule.GetAnswer(RemoveMeterDeviceAnswer);
                    wMBusMod.onCmd_GetNumberOfConnectedDevices -= new wMBusModule.GetAnswer(GetNumberOfConnectedDevicesAnswer);
                    wMBusMod.onCmd_Event_TelegramAvailable -= new wMBusModule.GetEvent_TelegramAvailableAnswer(TelegramAvailableAnswer);
                    wMBusMod.onCmd_ReceiveAWholeTelegram -= new wMBusModule.GetReceiveAWholeTelegram(ReceiveAWholeTelegramAnswer);
                    wMBusMod.onCmd_Event_NewMeter -= new wMBusModule.GetEvent_NewMeter(NewMeterAnswer);
                    wMBusMod.onUnknownAnswer -= new wMBusModule.GetAnswer(OtherAnswer);
                    // Dispose runs only after all handlers are detached, so none of this form's
                    // handlers is still attached while the module is being released.
                    wMBusMod.Dispose();
                    wMBusMod = null;
                    pnl_connection.BackColor = Color.Gray;
                    pnl_connection_stick.BackColor = Color.Gray;
                }
                catch
                {
                    pnl_connection.BackColor = Color.Red;
                    wMBusMod = null;
                }
            }
            bt_create_wmb_obj.Enabled = true;
            cb_coms.Enabled = true;
            bt_refresh_coms.Enabled = true;
        }
        #endregion
        #region Ping
        /// <summary>
        /// Every command button follows this pattern: log the intent, then, if a module exists,
        /// call its Cmd_ method. The bool only tells whether the request went out; the module's
        /// reply arrives later through the matching event handler and is logged on its own line, so
        /// the log reads as a request line followed by an answer line.
        /// </summary>
        private void Bt_pingClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Пинг]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_Ping())
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена!" + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        /// <summary>
        /// Raised by the module through onCmd_Ping; each Invoke runs its update on the UI thread
        /// and waits for it. Any reply, whatever its confirm code, turns pnl_connection_stick
        /// green, because the module has answered.
        /// </summary>
        void PingAnswer(wMBusModule.Confirmation_LocalDataStruct ans)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на команду [Пинг]: [" + ans._ConfirmCodeStr + "]" + Environment.NewLine); }));
            pnl_connection_stick.Invoke(new MethodInvoker(() => { pnl_connection_stick.BackColor = Color.Green; }));
        }
        #endregion
        #region Reset
        /// <summary>
        /// Only the send result is logged; create_wmbm subscribes no reset-specific answer event.
        /// </summary>
        private void Bt_resetClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Перезагрузка модуля]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_Reset())
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        #endregion
        #region CleanTelegrams
        /// <summary>
        /// The module's reply comes back through CleanTelegramsAnswer, which logs the confirm code
        /// text.
        /// </summary>
        private void Bt_clean_telegramsClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Очистить потерянные телеграммы]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_CleanUpLostTelegrams())
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        void CleanTelegramsAnswer(wMBusModule.Confirmation_LocalDataStruct ans)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Очистить потерянные телеграммы]: [" + ans._ConfirmCodeStr + "]" + Environment.NewLine); }));
        }
        #endregion
        #region UpdateidentAddress
        /// <summary>
        /// Builds the full meter address by joining the four part boxes in order, so 12, 34, 56 and
        /// 78 give 12345678. Nothing pads or checks the parts, so an empty box simply makes the
        /// result shorter.
        /// </summary>
        private void Tb_ad1TextChanged(object sender, EventArgs e)
        {
            tb_meteraddress.Text = tb_ad1.Text + tb_ad2.Text + tb_ad3.Text + tb_ad4.Text;
        }
        #endregion
        #region Log
        private void Bt_tb_log_clearClick(object sender, EventArgs e)
        {
            tb_answer.Clear();
        }
        #endregion
        #region Encryption Key
        /// <summary>
        /// Requests the module's EncryptionKey configuration item; the key or a status code comes
        /// back in GetEncryptionKeyAnswer.
        /// </summary>
        private void Bt_get_ekClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Прочитать ключ шифрования модуля]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_GetConfiguration(wMBusModule.ConfigurationCode.EncryptionKey))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        /// <summary>
        /// Handles both kinds of reply the module raises for this request. An _AskType of zero
        /// carries only a confirm code, which is logged as text; LOCAL_DATA carries the key in
        /// ConfigData._ConfData, which is logged as dash-separated hex such as 0A-1B-2C. Any other
        /// _AskType is ignored.
        /// </summary>
        void GetEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.ConfigurationStruct ConfigData)
        {
            if ((byte)Data._AskType == 0)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования модуля]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }
            else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования модуля]: [" + BitConverter.ToString(ConfigData._ConfData) + "]" + Environment.NewLine); }));
            }
        }
        /// <summary>
        /// Sends the text of tb_enc_key, converted from hex to bytes by
        /// Utils.ConvertHexStringToByteArray, as the module's EncryptionKey configuration. The
        /// typed text is logged before the conversion, so the log shows what was attempted even
        /// when sending fails.
        /// </summary>
        private void Bt_set_ekClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Записать ключ шифрования модуля]: [" + tb_enc_key.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_SetConfiguration(wMBusModule.ConfigurationCode.EncryptionKey, Utils.ConvertHexStringToByteArray(tb_enc_key.Text)))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        /// <summary>
        /// Logs only the confirm code; whether the key was accepted has to be read from that code.
        /// </summary>
        void SetEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Записать ключ шифрования модуля]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
        }
        #endregion
        #region Add Meter Devices
        /// <summary>
        /// Adds a meter by the address built from the four part boxes, without a key: the second
        /// and third arguments are null. The reply goes to AddMeterDeviceWithKeyAnswer, which the
        /// keyed variant shares.
        /// </summary>
        private void Bt_addmeterdeviceClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Добавить измеритель с идентификатором]: [" + tb_meteraddress.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_AddMeterDevice(Utils.ConvertHexStringToByteArray(tb_meteraddress.Text), null, null))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        /// <summary>
        /// The same command as above, but tb_enc_key's bytes are also passed as the meter's key;
        /// the address and the key text are both logged first.
        /// </summary>
        private void Bt_addmeterdevicewithkeyClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Добавить измеритель с идентификатором и ключом шифрования]: [" + tb_meteraddress.Text + "] [" + tb_enc_key.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_AddMeterDevice(Utils.ConvertHexStringToByteArray(tb_meteraddress.Text), Utils.ConvertHexStringToByteArray(tb_enc_key.Text), null))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        /// <summary>
        /// Serves both add-meter buttons, which is why its log text names both variants. A zero
        /// _AskType logs the confirm code; LOCAL_DATA logs the raw reply bytes from Data._Data as
        /// hex.
        /// </summary>
        void AddMeterDeviceWithKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            if ((byte)Data._AskType == 0)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }
            else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
            }
        }
        #endregion
        #region GetAddressByID
        /// <summary>
        /// Asks the module for the full identification of the meter whose ID is in
        /// tb_ID_meterdevice, the box that a double click in the found-meters list fills. The
        /// answer drives GetAddressOfMeterDeviceAnswer, which updates the report and the list.
        /// </summary>
        private void Bt_getaddressbyidClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Прочитать идентификатор измерителя по ID]: [" + tb_ID_meterdevice.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_GetAddressOfMeterDevice(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        /// <summary>
        /// On a data reply this is where a meter becomes known to the form: it shows the meter's
        /// number, stores type, version and identifiers in CurrentReport, saves the report to XML,
        /// switches the heat or volume labels and adds or refreshes the meter in lv_find_meter.
        /// Every control change goes through Invoke because the module raises this event itself.
        /// </summary>
        void GetAddressOfMeterDeviceAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.IdentificatorStruct IdentStruct)
        {
            if ((byte)Data._AskType == 0)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать идентификатор измерителя по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }
            else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать идентификатор измерителя по ID]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
                // The shown number depends on the identifier format. When IsNewManufIdent accepts
                // _Identificator, _IdentNumber is shown as hex; otherwise four bytes of
                // _Identificator from offset 2 are read as an unsigned 32-bit number and shown in
                // decimal.
                lb_identificator_meter_value.Invoke(new MethodInvoker(() => { lb_identificator_meter_value.Text = VzljotwMBusDevices.IsNewManufIdent(IdentStruct._Identificator) ? Utils.ConvertByteArrayToHexString(IdentStruct._IdentNumber) : Utils.BytesToUInt32(IdentStruct._Identificator, 2).ToString(); }));
                CurrentReport.DeviceType = IdentStruct._Type;
                CurrentReport.Version = IdentStruct._Version;
                // Invoke waits for the UI thread, so the label already holds the number computed
                // above when its text is copied into the report.
                CurrentReport.Ident = lb_identificator_meter_value.Text;
                CurrentReport.FullIdent = Utils.ConvertByteArrayToHexString(IdentStruct._Identificator);
                // The report is saved as soon as the identity is known, before any measured values
                // from a telegram are in it.
                SaveDataToXML(CurrentReport);

                // The additional heat groups are shown only for device type Heat and hidden for
                // every other type.
                gb_curr_ns_add.Invoke(new MethodInvoker(() => { gb_curr_ns_add.Visible = IdentStruct._Type == wMBusModule.DeviceTypeCode.Heat; }));
                gb_arch_ns_add.Invoke(new MethodInvoker(() => { gb_arch_ns_add.Visible = IdentStruct._Type == wMBusModule.DeviceTypeCode.Heat; }));

                ListViewItem lv_item = new ListViewItem(VzljotwMBusDevices.IsNewManufIdent(IdentStruct._Identificator) ? Utils.ConvertByteArrayToHexString(IdentStruct._IdentNumber) : Utils.BytesToUInt32(IdentStruct._Identificator, 2).ToString());
                // Name holds the full identifier in hex, a more specific key than the shown
                // number, and the Find call below matches on it.
                lv_item.Name = Utils.ConvertByteArrayToHexString(IdentStruct._Identificator);
                // The device name is taken from the first known-devices entry whose manufacturer
                // ID (two bytes read from offset 0), type and version all match; with no match the
                // type's translated name is used. Any and First test the same condition, so First
                // always finds an entry when it runs.
                if (VzljotwMBusDevices.devices.Any(device => device.Item1 == Utils.BytesToUInt16(IdentStruct._ManufacturerID, 0) && device.Item2 == IdentStruct._Type && device.Item3 == IdentStruct._Version))
                {
                    CurrentReport.DeviceName = VzljotwMBusDevices.devices.First(device => device.Item1 == Utils.BytesToUInt16(IdentStruct._ManufacturerID, 0) && device.Item2 == IdentStruct._Type && device.Item3 == IdentStruct._Version).Item4;
                }
                else
                {
                    CurrentReport.DeviceName = IdentStruct._Type.ToStringXTranslate();
                }
                // The subitems follow the text column: device name, the status text meaning
                // connected, and an empty last-seen column that is filled just below.
                lv_item.SubItems.Add(CurrentReport.DeviceName);
                lv_item.SubItems.Add("подключен");
                lv_item.SubItems.Add("");
                lv_find_meter.Invoke(new MethodInvoker(() => {
                    // Runs on the UI thread. If no item has this Name yet, the new item is added;
                    // otherwise every matching item gets the current time in Tag and in column 3
                    // and the new item is not added, so repeated answers for one meter refresh its
                    // time instead of adding rows.
                    ListViewItem[] FindResult = lv_find_meter.Items.Find(lv_item.Name, false);
                    if (FindResult.Length < 1)
                    {
                        lv_find_meter.Items.Add(lv_item);
                    }
                    else
                    {
                        foreach (var item in FindResult)
                        {
                            item.Tag = DateTime.Now;
                            item.SubItems[3].Text = ((DateTime)item.Tag).ToString();
                        }
                    }
                    // The new item gets its time either way; when it was not added to the list,
                    // this has no visible effect.
                    lv_item.Tag = DateTime.Now;
                    lv_item.SubItems[3].Text = ((DateTime)lv_item.Tag).ToString();
                }));
                // The total-value labels read accumulated heat for Heat meters and accumulated
                // volume for every other type.
                if (IdentStruct._Type == wMBusModule.DeviceTypeCode.Heat)
                {
                    lb_currvolumeheat.Invoke(new MethodInvoker(() => { lb_currvolumeheat.Text = "Накопленное тепло:"; }));
                    lb_archvolumeheat.Invoke(new MethodInvoker(() => { lb_archvolumeheat.Text = "Накопленное тепло:"; }));
                }
                else
                {
                    lb_currvolumeheat.Invoke(new MethodInvoker(() => { lb_currvolumeheat.Text = "Накопленный объем:"; }));
                    lb_archvolumeheat.Invoke(new MethodInvoker(() => { lb_archvolumeheat.Text = "Накопленный объем:"; }));
                }
            }
        }
        #endregion

        private void lv_hist_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #region MeterSpecificEncryptionKey
        /// <summary>
        /// Reads the meter-specific key of the meter whose ID is in tb_ID_meterdevice;
        /// GetMeterSpecificEncryptionKeyAnswer logs the reply, either a confirm code or the key
        /// bytes in hex.
        /// </summary>
        private void Bt_get_spec_keyClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Прочитать спец. ключ шифрования измерителя]: [" + tb_ID_meterdevice.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_GetMeterSpecificEncryptionKey(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        void GetMeterSpecificEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            if ((byte)Data._AskType == 0)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать спец. ключ шифрования измерителя]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }
            else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать спец. ключ шифрования измерителя]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
            }
        }
        /// <summary>
        /// Writes tb_enc_key as the specific key of the meter in tb_ID_meterdevice; both boxes are
        /// converted from hex, and both texts are logged first.
        /// </summary>
        private void Bt_set_spec_keyClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Записать спец. ключ шифрования измерителя]: [" + tb_ID_meterdevice.Text + "] [" + tb_enc_key.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_SetMeterSpecificEncryptionKey(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text), Utils.ConvertHexStringToByteArray(tb_enc_key.Text)))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        void SetMeterSpecificEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Записать спец. ключ шифрования измерителя]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
        }
        #endregion
        #region RemoveMeterDevice
        /// <summary>
        /// Removes the meter whose ID is in tb_ID_meterdevice from the module; this handler leaves
        /// lv_find_meter as it is.
        /// </summary>
        private void Bt_removemeterdeviceClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Удалить измеритель с идентификатором]: [" + tb_ID_meterdevice.Text + "]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_RemoveMeterDevice(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        void RemoveMeterDeviceAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Удалить измеритель с идентификатором]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
        }
        #endregion
        #region GetNumberConnectedDevices
        /// <summary>
        /// The count comes back only as the confirm code text that
        /// GetNumberOfConnectedDevicesAnswer logs.
        /// </summary>
        private void Bt_getcountdevicesClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Получить количество подключенных измерителей]. ");
            if (wMBusMod != null)
            {
                if (wMBusMod.Cmd_GetNumberOfConnectedDevices())
                {
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                }
                else
                {
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
                }
            }
            else
            {
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
            }
        }
        void GetNumberOfConnectedDevicesAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Получить количество подключенных измерителей]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
        }
        /// <summary>
        /// Only logs that a telegram has arrived; its contents reach the form separately, through
        /// onCmd_ReceiveAWholeTelegram.
        /// </summary>
        void TelegramAvailableAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Событие [Принята телеграмма от измерителя]." + Environment.NewLine); }));
        }
        #endregion
        /// <summary>
        /// Logs the event only; a meter reaches the found-meters list only through
        /// GetAddressOfMeterDeviceAnswer.
        /// </summary>
        void NewMeterAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.IdentificatorStruct ident)
        {
            tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Событие [Найден измеритель]." + Environment.NewLine); }));
        }
        #region Telegram
        /// <summary>
        /// пришла телеграмма
        /// </summary>
        void ReceiveAWholeTelegramAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.TelegramStruct TelegramStruct)
        {
            // A CONFIRM reply carries only a status code; LOCAL_DATA carries the telegram itself,
            // which is parsed below. Any other value is ignored.
            if (Data._AskType == wMBusModule.Command.CONFIRM)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать телеграмму]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }
            else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
            {
                tb_answer.Invoke(new MethodInvoker(() => { tb_answer.AppendText("Ответ на [Прочитать телеграмму]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
                // The same number rule as for identification: hex _IdentNumber for identifiers
                // IsNewManufIdent accepts, otherwise four bytes from offset 2 shown in decimal.
                string _ident = VzljotwMBusDevices.IsNewManufIdent(TelegramStruct._MBusData._Identificator) ? Utils.ConvertByteArrayToHexString(TelegramStruct._MBusData._IdentNumber) : Utils.BytesToUInt32(TelegramStruct._MBusData._Identificator, 2).ToString();
                ushort _ServerIntervalTime;
                // Sized like the archive-time field so it can take the archive date that the
                // archive branch copies out of _Data0.
                byte[] _HeatMeterCurrArchTime = new byte[TelegramStruct._MeteoDataStruct._ArchTime.Length];
                // All parsing runs inside this UI-thread delegate. The inner Invoke calls on other
                // controls then run at once on that same thread, so CurrentReport is updated and
                // shown in one pass.
                lv_hist.Invoke((MethodInvoker)delegate {
                    tb_logreceive.Invoke((MethodInvoker)delegate {
                        // Log line: time, meter number, type name, then the count of the slave's
                        // additional bytes and its first two bytes, each formatted by
                        // ToXString(2). Reading bytes 0 and 1 needs at least two additional bytes.
                        tb_logreceive.AppendText(DateTime.Now.ToString() + ": " + _ident + " (" + TelegramStruct._Type.ToStringXTranslate() + ", " + TelegramStruct._MBusData._AdditionalBytes_FromSlave.Length.ToXString(2) + "-" + TelegramStruct._MBusData._AdditionalBytes_FromSlave[0].ToXString(2) + (TelegramStruct._MBusData._AdditionalBytes_FromSlave[1]).ToXString(2) + ")" + Environment.NewLine);
                        // The count of additional bytes selects the layout: 2 carries nothing
                        // more; 4 and 5 carry a 16-bit value at offset 2; only 5 carries the
                        // status byte whose bits choose current or archive data. Any other count
                        // is ignored.
                        switch (TelegramStruct._MBusData._AdditionalBytes_FromSlave.Length) {
                            case 2:
                                break;
                            case 4:
                                _ServerIntervalTime = Utils.BytesToUInt16(TelegramStruct._MBusData._AdditionalBytes_FromSlave, 2);
                                break;
                            case 5:
                                switch (TelegramStruct._Type) {
                                    case wMBusModule.HeatOrAttachedHeatTypeCode.HeatCostAllocator:
                                        break;
                                    case wMBusModule.HeatOrAttachedHeatTypeCode.Heat:
                                        // For heat meters every shown value is first reset to a
                                        // placeholder, so fields that this telegram does not fill
                                        // show placeholders rather than an earlier meter's values.
                                        lb_timervalue.Invoke(new MethodInvoker(() => { lb_timervalue.Text = "гггг.мм.дд чч:мм:сс"; }));
                                        lb_currontimevalue.Invoke(new MethodInvoker(() => { lb_currontimevalue.Text = "--- ч"; }));
                                        lb_currworktimevalue.Invoke(new MethodInvoker(() => { lb_currworktimevalue.Text = "--- ч"; }));
                                        lb_currvolumeheatvalue.Invoke(new MethodInvoker(() => { lb_currvolumeheatvalue.Text = "?"; }));

                                        lb_archontimevalue.Invoke(new MethodInvoker(() => { lb_archontimevalue.Text = "--- ч"; }));
                                        lb_archworktimevalue.Invoke(new MethodInvoker(() => { lb_archworktimevalue.Text = "--- ч"; }));
                                        lb_archvolumeheatvalue.Invoke(new MethodInvoker(() => { lb_archvolumeheatvalue.Text = "? "; }));
                                        break;
                                    case wMBusModule.HeatOrAttachedHeatTypeCode.TripPlug:
                                        break;
                                    case wMBusModule.HeatOrAttachedHeatTypeCode.TurntableValue:
                                        break;
                                    default:
                                        break;
                                }
                                _ServerIntervalTime = Utils.BytesToUInt16(TelegramStruct._MBusData._AdditionalBytes_FromSlave, 2);
                                // Bit 5 of the last additional byte clear means a current-values
                                // telegram, from which current and archive fields are both read
                                // out of _MeteoDataStruct. When bit 5 is set the telegram is
                                // treated as an archive record, handled only if bit 4 is also set.
                                if (!TelegramStruct._MBusData._AdditionalBytes_FromSlave.Last().GetBit(5)) {
                                    if (TelegramStruct._Type == wMBusModule.HeatOrAttachedHeatTypeCode.Heat)
                                    {
                                        if (cbkj2Gcal.Checked)
                                        {
                                            // kJ mode: the raw heat count is shown with a kJ unit,
                                            // and the second text divides it by the energy
                                            // denominator times 1000, rounded to two places. The
                                            // denominator is DeviceConfig's value for device type
                                            // 0x23 or its value for all other types. A raw 2500
                                            // with a denominator of 1 gives 2500 / 1000 = 2.5
                                            // Gcal; a raw zero gives the no-data text.
                                            CurrentReport.CurrentOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._CurrentOnTime, true).ToString() + " ч";
                                            CurrentReport.CurrentWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._CurrentWorkTime, true).ToString() + " ч";
                                            // The heat bytes are reordered by ReverseByteArray
                                            // with arguments 2 and 2 and then read from offset 2;
                                            // the archive heat and the archive branch use the same
                                            // steps, so any change to this layout has to be made
                                            // in every copy.
                                            CurrentReport.CurrentHeat = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._CurrentHeat, 2, 2), 2, true).ToString("0.00") + " кДж";
                                            CurrentReport.CurrentHeat2 = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._CurrentHeat, 2, 2), 2, true) == 0 ? "НЕТ ДАННЫХ" : (Utils.Round((double)Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._CurrentHeat, 2, 2), 2, true) / (CurrentReport.DeviceType == (byte)0x23 ? DeviceConfig.HeatMeter_EnergyDenominator_For_DeviceType_23 * (double)1000 : DeviceConfig.HeatMeter_EnergyDenominator_For_DeviceType_Not_23 * (double)1000), 2).ToString() + " Гкал");
                                            // ArchDate keeps the raw 16-bit value rather than
                                            // text, unlike the other report fields.
                                            CurrentReport.ArchDate = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchTime, true);
                                            CurrentReport.ArchOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchOnTime, true).ToString() + " ч";
                                            CurrentReport.ArchWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchWorkTime, true).ToString() + " ч";
                                            CurrentReport.ArchHeat = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true).ToString("0.00") + " кДж";
                                            CurrentReport.ArchHeat2 = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true) == 0 ? "НЕТ ДАННЫХ" : (Utils.Round((double)Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true) / (CurrentReport.DeviceType == (byte)0x23 ? DeviceConfig.HeatMeter_EnergyDenominator_For_DeviceType_23 * (double)1000 : DeviceConfig.HeatMeter_EnergyDenominator_For_DeviceType_Not_23 * (double)1000), 2).ToString() + " Гкал");
                                        }
                                        else
                                        {
                                            // Gcal mode: the raw count gets a Gcal unit directly
                                            // and both second texts are empty, so each label shows
                                            // a single value.
                                            CurrentReport.CurrentOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._CurrentOnTime, true).ToString() + " ч";
                                            CurrentReport.CurrentWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._CurrentWorkTime, true).ToString() + " ч";
                                            CurrentReport.CurrentHeat = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._CurrentHeat, 2, 2), 2, true).ToString("0.00") + " Гкал";
                                            CurrentReport.CurrentHeat2 = "";
                                            CurrentReport.ArchDate = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchTime, true);
                                            CurrentReport.ArchOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchOnTime, true).ToString() + " ч";
                                            CurrentReport.ArchWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchWorkTime, true).ToString() + " ч";
                                            CurrentReport.ArchHeat = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true).ToString("0.00") + " Гкал";
                                            CurrentReport.ArchHeat2 = "";
                                        }

                                        // The labels are filled from the report fields just set,
                                        // so the screen and the saved report hold the same text.
                                        lb_currontimevalue.Invoke(new MethodInvoker(() => { lb_currontimevalue.Text = CurrentReport.CurrentOnTime; }));
                                        lb_currworktimevalue.Invoke(new MethodInvoker(() => { lb_currworktimevalue.Text = CurrentReport.CurrentWorkTime; }));

                                        lb_currvolumeheatvalue.Invoke(new MethodInvoker(() => { lb_currvolumeheatvalue.Text = CurrentReport.CurrentHeat + "   " + CurrentReport.CurrentHeat2; }));

                                        lb_archontimevalue.Invoke(new MethodInvoker(() => { lb_archontimevalue.Text = CurrentReport.ArchOnTime; }));
                                        lb_archworktimevalue.Invoke(new MethodInvoker(() => { lb_archworktimevalue.Text = CurrentReport.ArchWorkTime; }));
                                        lb_archvolumeheatvalue.Invoke(new MethodInvoker(() => { lb_archvolumeheatvalue.Text = CurrentReport.ArchHeat + "   " + CurrentReport.ArchHeat2; }));
                                    }
                                    else if (TelegramStruct._Type == wMBusModule.HeatOrAttachedHeatTypeCode.TurntableValue) {
                                        // For turntable meters each of the four Q values is stored
                                        // with the translated name of its angle code, and their
                                        // sum is shown with one decimal: 1.2, 0.5, 0 and 3.1 give
                                        // 4.8.
                                        CurrentReport.Q1 = TelegramStruct._MeteoDataStruct._Q1.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q1).ToStringXTranslate();
                                        CurrentReport.Q2 = TelegramStruct._MeteoDataStruct._Q2.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q2).ToStringXTranslate();
                                        CurrentReport.Q3 = TelegramStruct._MeteoDataStruct._Q3.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q3).ToStringXTranslate();
                                        CurrentReport.Q4 = TelegramStruct._MeteoDataStruct._Q4.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q4).ToStringXTranslate();
                                        CurrentReport.CurrentOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._CurrentOnTime, true).ToString() + " ч";
                                        CurrentReport.CurrentWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._CurrentWorkTime, true).ToString() + " ч";
                                        lb_currontimevalue_t.Invoke(new MethodInvoker(() => { lb_currontimevalue_t.Text = CurrentReport.CurrentOnTime; }));
                                        lb_currworktimevalue_t.Invoke(new MethodInvoker(() => { lb_currworktimevalue_t.Text = CurrentReport.CurrentWorkTime; }));

                                        lb_currvolumevalue_t.Invoke(new MethodInvoker(() => { lb_currvolumevalue_t.Text = (TelegramStruct._MeteoDataStruct._Q1 + TelegramStruct._MeteoDataStruct._Q2 + TelegramStruct._MeteoDataStruct._Q3 + TelegramStruct._MeteoDataStruct._Q4).ToString("0.0"); }));
                                    }
                                }
                                else
                                {
                                    if (TelegramStruct._MBusData._AdditionalBytes_FromSlave.Last().GetBit(4)) //непрерывная загрузка архива
                                    {
                                        // In an archive record the date comes from bytes 3 and 4
                                        // of _Data0 rather than from _ArchTime; the target buffer
                                        // must hold at least two bytes for this copy.
                                        Array.Copy(TelegramStruct._MBusData._Data0, 3, _HeatMeterCurrArchTime, 0, 2);
                                        CurrentReport.ArchDate = Utils.BytesToUInt16E(_HeatMeterCurrArchTime, true);

                                        // Only archive fields change in this branch; the current
                                        // labels keep whatever the placeholder reset or an earlier
                                        // telegram left.
                                        if (TelegramStruct._Type == wMBusModule.HeatOrAttachedHeatTypeCode.Heat) {
                                            if (cbkj2Gcal.Checked)
                                            {
                                                CurrentReport.ArchOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchOnTime, true).ToString() + " ч";
                                                CurrentReport.ArchWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchWorkTime, true).ToString() + " ч";
                                                CurrentReport.ArchHeat = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true).ToString("0.00") + " кДж";
                                                CurrentReport.ArchHeat2 = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true) == 0 ? "НЕТ ДАННЫХ" : (Utils.Round((double)Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true) / (CurrentReport.DeviceType == (byte)0x23 ? DeviceConfig.HeatMeter_EnergyDenominator_For_DeviceType_23 * (double)1000 : DeviceConfig.HeatMeter_EnergyDenominator_For_DeviceType_Not_23 * (double)1000), 2).ToString() + " Гкал");
                                            }
                                            else
                                            {
                                                CurrentReport.ArchOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchOnTime, true).ToString() + " ч";
                                                CurrentReport.ArchWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchWorkTime, true).ToString() + " ч";
                                                // In Gcal mode the unit is stored in ArchHeat2
                                                // rather than in ArchHeat, so the label still reads
                                                // value, spaces, Gcal.
                                                CurrentReport.ArchHeat = Utils.BytesToUInt32E(Utils.ReverseByteArray(TelegramStruct._MeteoDataStruct._ArchHeat, 2, 2), 2, true).ToString("0.00");
                                                CurrentReport.ArchHeat2 = " Гкал";
                                            }

                                            lb_archontimevalue.Invoke(new MethodInvoker(() => { lb_archontimevalue.Text = CurrentReport.ArchOnTime; }));
                                            lb_archworktimevalue.Invoke(new MethodInvoker(() => { lb_archworktimevalue.Text = CurrentReport.ArchWorkTime; }));
                                            lb_archvolumeheatvalue.Invoke(new MethodInvoker(() => { lb_archvolumeheatvalue.Text = CurrentReport.ArchHeat + "   " + CurrentReport.ArchHeat2; }));
                                        }
                                        else if(TelegramStruct._Type == wMBusModule.HeatOrAttachedHeatTypeCode.TurntableValue) {
                                            // Turntable archive: the archived Q values are stored
                                            // with their angle names and their sum is shown with
                                            // one decimal. The timer bar gets the absolute value
                                            // of a signed 16-bit reading, so -15 and 15 both show
                                            // as 15.
                                            CurrentReport.Q1T = TelegramStruct._MeteoDataStruct._ArchQ1.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q1).ToStringXTranslate();
                                            CurrentReport.Q2T = TelegramStruct._MeteoDataStruct._ArchQ2.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q2).ToStringXTranslate();
                                            CurrentReport.Q3T = TelegramStruct._MeteoDataStruct._ArchQ3.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q3).ToStringXTranslate();
                                            CurrentReport.Q4T = TelegramStruct._MeteoDataStruct._ArchQ4.ToString() + "   " + ((byte)wMBusModule.AddAngleTypeCode.Q4).ToStringXTranslate();
                                            CurrentReport.ArchOnTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchOnTime, true).ToString() + " ч";
                                            CurrentReport.ArchWorkTime = Utils.BytesToUInt16E(TelegramStruct._MeteoDataStruct._ArchWorkTime, true).ToString() + " ч";
                                            tb_timer.Invoke(new MethodInvoker(() => { tb_timer.Value = Math.Abs(Utils.BytesToInt16E(TelegramStruct._MeteoDataStruct._TImer, true)); }));
                                            lb_archontimevalue_t.Invoke(new MethodInvoker(() => { lb_archontimevalue_t.Text = CurrentReport.ArchOnTime; }));
                                            lb_archworktimevalue_t.Invoke(new MethodInvoker(() => { lb_archworktimevalue_t.Text = CurrentReport.ArchWorkTime; }));
                                            lb_archvolumevalue_t.Invoke(new MethodInvoker(() => { lb_archvolumevalue_t.Text = (TelegramStruct._MeteoDataStruct._ArchQ1 + TelegramStruct._MeteoDataStruct._ArchQ2 + TelegramStruct._MeteoDataStruct._ArchQ3 + TelegramStruct._MeteoDataStruct._ArchQ4).ToString("0.0"); }));
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    });
                });
            }
        }
        #endregion
        private void cb_report_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the report window modally for CurrentReport. The click already runs on the UI
        /// thread, so Invoke runs the delegate at once and returns only after the dialog closes.
        /// </summary>
        private void bt_viewreport_Click(object sender, EventArgs e)
        {
            this.tabPage3.Invoke(new MethodInvoker(() =>
            {
                Project_SeltaVex.Reports ObjReports = new Project_SeltaVex.Reports(CurrentReport);
                ObjReports.ShowDialog();
            }));
        }

        /// <summary>
        /// Sets the output to report2.pdf, a relative path resolved against the working directory,
        /// and builds the report on a separate named thread so the window stays responsive. The
        /// thread is a foreground thread, so the process keeps running until it ends, even after
        /// the form closes.
        /// </summary>
        private void bt_savereport_Click(object sender, EventArgs e)
        {
            CurrentReport.ReportPath = "report2.pdf";
            Thread thread = new Thread(delegate () { Report1(CurrentReport); });
            thread.Name = "SeltaVex-Report";
            thread.Start();
        }

        /// <summary>
        /// The decimal value is cast to ushort, so the control must stay within 0 to 65535; a value
        /// outside that range would make the cast throw.
        /// </summary>
        private void numericUpDownTimeoutToKill_ValueChanged(object sender, EventArgs e)
        {
            timeoutToKill = (ushort)numericUpDownTimeoutToKill.Value;
        }

        /// <summary>
        /// Double-clicking a meter whose status column reads connected switches to tabPage1 and
        /// puts the item's Name, its full hex identifier, into tb_ID_meterdevice, ready for the
        /// ID-based commands. Rows with any other status, and clicks with nothing selected, are
        /// ignored.
        /// </summary>
        private void lv_find_meter_DoubleClick(object sender, EventArgs e)
        {
            if (this.lv_find_meter.SelectedItems.Count > 0)
            {
                if (this.lv_find_meter.SelectedItems[0].SubItems[2].Text == "подключен")
                {
                    tc_main.SelectedTab = tabPage1;
                    tb_ID_meterdevice.Text = this.lv_find_meter.SelectedItems[0].Name;
                }
            }
        }

        /// <summary>
        /// Builds a fresh report stamped with the current time and meter number 1234 and saves it
        /// through SaveDataToXML, leaving CurrentReport untouched.
        /// </summary>
        private void bt_meter_connect_Click(object sender, EventArgs e)
        {
            ReceiveDataStruct meterreport = new ReceiveDataStruct(1);
            meterreport.DateRecive = DateTime.Now;
            meterreport.NumberMeter = 1234;
            SaveDataToXML(meterreport);
        }
    }
}
