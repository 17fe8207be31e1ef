/*
 * Main window for a wireless M-Bus module on a serial port: it lists COM ports, opens the module,
 * sends commands from buttons and writes each step and reply to the tb_answer log. create_wmbm
 * builds the module object in wMBusMod for the chosen port, attaches the form's handlers to its
 * events, connects and pings. destroy_wmbm detaches the handlers and disposes the object. A null
 * wMBusMod means no connection, and each command button checks it before sending. Each button logs
 * only whether the command went out; the module's reply arrives later through the matching answer
 * handler, which updates controls through Invoke. GetAddressOfMeterDeviceAnswer also fills
 * CurrentReport and the found-meter list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WMBus;

namespace SeltaVex
{
    /// <summary>
    /// Класс главной формы
    /// </summary>
    public partial class MainForm : Form
    {

        /// <summary>
        /// Объект работы с wMBus модулем
        /// </summary>
        private WMBus.wMBusModule wMBusMod;
        /// <summary>
        /// Starting value for nudTimeoutToKill, copied into that control by the constructor.
        /// </summary>
        private ushort timeoutToKill = 60;
        private Boolean needAddMeter = false;
        /// <summary>
        /// Report on the meter being read. GetAddressOfMeterDeviceAnswer fills its type, version,
        /// identifiers and device name, and passes it to SaveDataToXML once its RAWdata is
        /// non-empty.
        /// </summary>
        private MainForm.ReceiveDataStruct CurrentReport = new MainForm.ReceiveDataStruct(1);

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
        private ListView lv_find_meter;
        private ColumnHeader ch_serialnumber;
        private ColumnHeader ch_type;
        private ColumnHeader ch_status;
        private Timer timerKillLostDevice;
        private ColumnHeader ch_lasttime;
        private Label lb_timeoutToKill;
        private NumericUpDown nudTimeoutToKill;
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
        private CheckBox cbkj2Gcal;
        private Label label35;
        private Label lb_currminusvolumevalue_t;
        private ColumnHeader ch_rssi;

        /// <summary>
        /// Конструктор
        /// </summary>
        public MainForm()
        {
            // InitializeComponent must come first, because RefreshComPorts and the lines below use
            // controls it creates.
            InitializeComponent();
            RefreshComPorts();

            // Re-parenting tabPage2 to tc_hide removes it from tc_main, so that page does not
            // appear among the main tabs.
            tabPage2.Parent = tc_hide;
            // The timer starts with the form, whether or not a module is connected.
            timerKillLostDevice.Enabled = true;

            // The ushort widens to the decimal Value; it must lie between the control's Minimum
            // and Maximum, or setting Value throws ArgumentOutOfRangeException.
            nudTimeoutToKill.Value = timeoutToKill;
        }


        #region Подключение к wMBus модулю
        /// <summary>
        /// Событие "Обновить список com-портов"
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_refresh_comsClick(object sender, EventArgs e)
        {
            RefreshComPorts();
        }

        /// <summary>
        /// Обновить список com-портов
        /// </summary>
        private void RefreshComPorts()
        {
            // The list is cleared before it is refilled, so ports that have disappeared do not
            // stay in the combo box.
            cb_coms.Items.Clear();
            cb_coms.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            // The first port becomes the selection. For example, ports COM3 and COM5 give "COM3";
            // with no ports the text is empty, and create_wmbm would then pass an empty name to
            // the wMBusModule constructor.
            cb_coms.Text = (cb_coms.Items.Count > 0) ? cb_coms.Items[0].ToString() : "";
        }

        /// <summary>
        /// Событие - создать объект для работы с wMbus модулем
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_create_wmb_objClick(object sender, EventArgs e)
        {
            create_wmbm();
        }

        /// <summary>
        /// Событие - закрыть порт и уничтожить объект для работы с wMbus модулем
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_destroy_wmb_objClick(object sender, EventArgs e)
        {
            destroy_wmbm();
        }

        /// <summary>
        /// Событие - закрытие формы. Закрыть порт.
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void MainFormFormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the form goes through the same teardown as the button. If no module was
            // created, destroy_wmbm only re-enables the port controls.
            destroy_wmbm();
        }

        /// <summary>
        /// Создать объект для работы с wMbus модулем
        /// </summary>
        private void create_wmbm()
        {
            // While a module object exists, further clicks do nothing; destroy_wmbm must set the
            // field back to null before a new connection can be made.
            if (wMBusMod == null)
            {
                try
                {
                    // The port controls are locked before the object is built, so the port cannot
                    // change under a live connection; every path through destroy_wmbm unlocks them
                    // again.
                    bt_create_wmb_obj.Enabled = false;
                    cb_coms.Enabled = false;
                    bt_refresh_coms.Enabled = false;

                    // The port name is the combo box text, so a name typed by hand is used as it
                    // stands.
                    wMBusMod = new WMBus.wMBusModule(cb_coms.Text);

                    // Every handler is attached before Connect, so a reply that arrives as soon as
                    // the port opens already has a handler. Each += here needs a matching -= in
                    // destroy_wmbm.
                    wMBusMod.onCmd_Ping                                 += PingAnswer;                //Команда "Пинг"
                    wMBusMod.onCmd_CleanUpLostTelegrams                 += CleanTelegramsAnswer;      //Команда "Очистить потерянные телеграммы"
                    wMBusMod.onCmd_GetConfig_EncryptionKey              += GetEncryptionKeyAnswer;    //Команда "Прочитать ключ шифрования модуля" - результат выполнения
                    wMBusMod.onCmd_SetConfig_EncryptionKey              += SetEncryptionKeyAnswer;    //Команда "Записать ключ шифрования модуля" - результат выполнения
                    wMBusMod.onCmd_AddMeterDevice                       += AddMeterDeviceWithKeyAnswer;     //Команда "Добавить измеритель с идентификатором" - результат выполнения
                    wMBusMod.onCmd_GetAddressOfMeterDevice              += GetAddressOfMeterDeviceAnswer;   //Команда "Прочитать идентификатор измерителя по ID" - результат выполнения
                    wMBusMod.onCmd_GetMeterSpecificEncryptionKey        += GetMeterSpecificEncryptionKeyAnswer;       //Команда "Прочитать ключ шифрования измерителя" - результат выполнения
                    wMBusMod.onCmd_SetMeterSpecificEncryptionKey        += SetMeterSpecificEncryptionKeyAnswer;       //Команда "Записать ключ шифрования измерителя" - результат выполнения
                    wMBusMod.onCmd_RemoveMeterDevice                    += RemoveMeterDeviceAnswer;                    //Команда "Удалить измеритель с идентификатором" - результат выполнения
                    wMBusMod.onCmd_GetNumberOfConnectedDevices          += GetNumberOfConnectedDevicesAnswer;          //Команда "Получить количество подключенных измерительных приборов" - результат выполнения

                    // These three are messages the module sends on its own, not replies to a
                    // button command.
                    wMBusMod.onCmd_Event_TelegramAvailable += TelegramAvailableAnswer;                            //Событие "Доступна телеграмма"
                    wMBusMod.onCmd_ReceiveAWholeTelegram   += ReceiveAWholeTelegramAnswer;                     //Принятая телеграмма
                    wMBusMod.onCmd_Event_NewMeter          += NewMeterAnswer;                                  //Событие "Обнаружен новый измеритель"
                    
                    // Replies that match none of the events above go to OtherAnswer.
                    wMBusMod.onUnknownAnswer               += OtherAnswer;                                     //Необработанный ответ

                    wMBusMod.Connect();

                    // Green here only means that Connect returned without throwing.
                    // pnl_connection_stick turns green later, in PingAnswer, when the module
                    // actually replies.
                    pnl_connection.BackColor = Color.Green;
                    // The bool result of this ping is not checked; if the send fails, the stick
                    // panel keeps its current colour.
                    wMBusMod.Cmd_Ping();
                }
                catch
                {
                    // A failure at any step, whether in the constructor, in Connect or in the
                    // ping, shows red. The teardown first releases whatever was created and unlocks
                    // the port controls; it greys the panels, so red is set after it.
                    destroy_wmbm();
                    pnl_connection.BackColor = Color.Red;
                    pnl_connection_stick.BackColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Отчистить и уничтожить объект для работы с wMbus модулем
        /// </summary>
        private void destroy_wmbm()
        {
            // If there is no object, only the unlock of the port controls at the end runs.
            if (wMBusMod != null)
            {
                try
                {
                    // Handlers are detached before Dispose, so events raised during or after
                    // disposal no longer reach the form. The list mirrors the subscriptions in
                    // create_wmbm.
                    wMBusMod.onCmd_Ping                          -= PingAnswer;
                    wMBusMod.onCmd_CleanUpLostTelegrams          -= CleanTelegramsAnswer;
                    wMBusMod.onCmd_GetConfig_EncryptionKey       -= GetEncryptionKeyAnswer;
                    wMBusMod.onCmd_SetConfig_EncryptionKey       -= SetEncryptionKeyAnswer;
                    wMBusMod.onCmd_AddMeterDevice                -= AddMeterDeviceWithKeyAnswer;
                    wMBusMod.onCmd_GetAddressOfMeterDevice       -= GetAddressOfMeterDeviceAnswer;
                    wMBusMod.onCmd_GetMeterSpecificEncryptionKey -= GetMeterSpecificEncryptionKeyAnswer;
                    wMBusMod.onCmd_SetMeterSpecificEncryptionKey -= SetMeterSpecificEncryptionKeyAnswer;
                    wMBusMod.onCmd_RemoveMeterDevice             -= RemoveMeterDeviceAnswer;
                    wMBusMod.onCmd_GetNumberOfConnectedDevices   -= GetNumberOfConnectedDevicesAnswer;
                    wMBusMod.onCmd_Event_TelegramAvailable       -= TelegramAvailableAnswer;
                    wMBusMod.onCmd_ReceiveAWholeTelegram         -= ReceiveAWholeTelegramAnswer;
                    wMBusMod.onCmd_Event_NewMeter                -= NewMeterAnswer;
                    wMBusMod.onUnknownAnswer                     -= OtherAnswer;

                    wMBusMod.Dispose();
                    // Clearing the field lets the create_wmbm guard allow a new connection and
                    // makes the command buttons report "no connection".
                    wMBusMod = null;

                    pnl_connection.BackColor = Color.Gray;
                    pnl_connection_stick.BackColor = Color.Gray;
                }
                catch
                {
                    // If teardown throws, the reference is still dropped and the panel shows red;
                    // pnl_connection_stick keeps whatever colour it had.
                    pnl_connection.BackColor = Color.Red;
                    wMBusMod = null;
                }
            }

            // This runs on every path, including after a failed create, so the port can always be
            // chosen again.
            bt_create_wmb_obj.Enabled = true;
            cb_coms.Enabled = true;
            bt_refresh_coms.Enabled = true;
        }
        #endregion

        #region Команды 1) Общие команды
        /// <summary>
        /// Команда 1.1 - Пинг
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_pingClick(object sender, EventArgs e)
        {
            // The send message ends without a newline, so the outcome is appended to the same log
            // line, for example "Отправляем команду [Пинг]. Команда отправлена.". Button handlers
            // run on the UI thread and append directly, without Invoke.
            tb_answer.AppendText("Отправляем команду [Пинг]. ");

            if (wMBusMod != null)
            {
                // A true result only means the command was sent; the module's reply comes later in
                // PingAnswer.
                if (wMBusMod.Cmd_Ping())
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена!" + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 1.1 - Пинг - результат выполнения
        /// </summary>
        /// <param name="ans">Данные ответа.</param>
        private void PingAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct ans)
        {
            // Invoke runs the append on the thread that owns the text box and waits for it, so
            // this works when the module raises the event from another thread.
            tb_answer.Invoke((MethodInvoker)delegate {tb_answer.AppendText("Ответ на команду [Пинг]: [" + ans._ConfirmCodeStr + "]" + Environment.NewLine); });
            // The stick indicator turns green on any ping reply, whatever its confirm code.
            pnl_connection_stick.Invoke((MethodInvoker)delegate { pnl_connection_stick.BackColor = Color.Green; });
        }

        /// <summary>
        /// Команда 1.2 - Перезагрузка модуля
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_resetClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Перезагрузка модуля]. ");

            if (wMBusMod != null)
            {
                // create_wmbm subscribes no reset-specific handler, so only the send result is
                // logged here.
                if (wMBusMod.Cmd_Reset())
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 1.3 - Очистить потерянные телеграммы
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_clean_telegramsClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Очистить потерянные телеграммы]. ");

            if (wMBusMod != null)
            {
                // The module's confirmation is logged by CleanTelegramsAnswer.
                if (wMBusMod.Cmd_CleanUpLostTelegrams())
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 1.3 - Очистить потерянные телеграммы - результат выполнения
        /// </summary>
        /// <param name="ans">Данные ответа.</param>
        private void CleanTelegramsAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct ans)
        {
            tb_answer.Invoke((MethodInvoker)delegate {tb_answer.AppendText("Ответ на [Очистить потерянные телеграммы]: [" + ans._ConfirmCodeStr + "]" + Environment.NewLine); });
        }

        /// <summary>
        /// Поле ad1 изменилось - собрать общую область из всех 4 полей
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Tb_ad1TextChanged(object sender, EventArgs e)
        {
                // The four parts are concatenated with no separator or checking; for example "01",
                // "02", "03", "04" give "01020304". The add-meter buttons send this text as a hex
                // address.
                tb_meteraddress.Text = tb_ad1.Text + tb_ad2.Text + tb_ad3.Text + tb_ad4.Text;
        }
        #endregion

        #region Команды2) Конфигурация RF

        #region Команды 2.1) Получить параметры конфигурации
        /// <summary>
        /// Кнопка "очистить log"
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_tb_log_clearClick(object sender, EventArgs e)
        {
            // Only the log is cleared; connection state and the lists are not touched.
            tb_answer.Clear();
        }

        /// <summary>
        /// Команда 2.1 - Прочитать ключ шифрования модуля
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_get_ekClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Прочитать ключ шифрования модуля]. ");

            if (wMBusMod != null)
            {
                // The reply may come as an ACK and then an ANSWER, both handled in
                // GetEncryptionKeyAnswer.
                if (wMBusMod.Cmd_GetConfiguration(WMBus.wMBusModule.ConfigurationCode.ENCRYPTION_KEY))
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 2.1 - Прочитать ключ шифрования модуля - результат выполнения
        /// </summary>
        /// <param name="Data">Данные ответа.</param>
        /// <param name="ConfigData">Данные конфигурации модуля.</param>
        private void GetEncryptionKeyAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct Data, WMBus.wMBusModule.ConfigurationStruct ConfigData)
        {
            // ACK replies log the confirm code; ANSWER replies log the key bytes. Any other reply
            // type is ignored without a log entry.
            if (Data._AskType == WMBus.wMBusModule.Command.ACK)
            {
                tb_answer.Invoke((MethodInvoker)delegate {tb_answer.AppendText("Ответ на [Прочитать ключ шифрования модуля]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine);});
            }
            else if (Data._AskType == WMBus.wMBusModule.Command.ANSWER)
            {
                // BitConverter.ToString writes bytes as dash-separated hex pairs; for example {
                // 0x01, 0xAB } becomes "01-AB".
                tb_answer.Invoke((MethodInvoker)delegate { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования модуля]: [" + BitConverter.ToString(ConfigData._ConfData) + "]" + Environment.NewLine); });
            }
        }
        #endregion

        #region Команды 2.1) Записать параметры конфигурации
        /// <summary>
        /// Команда 2.1 - Записать ключ шифрования модуля
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_set_ekClick(object sender, EventArgs e)
        {
            // The key is logged exactly as typed, before it is converted.
            tb_answer.AppendText("Отправляем команду [Записать ключ шифрования модуля]: [" + tb_enc_key.Text + "]. ");

            if (wMBusMod != null)
            {
                // The hex text is turned into bytes by Utils.ConvertHexStringToByteArray before it
                // is sent as the ENCRYPTION_KEY configuration value.
                if (wMBusMod.Cmd_SetConfiguration(WMBus.wMBusModule.ConfigurationCode.ENCRYPTION_KEY, WMBus.Utils.ConvertHexStringToByteArray(tb_enc_key.Text)))
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 2.1 - Записать ключ шифрования модуля - результат выполнения
        /// </summary>
        /// <param name="Data">Данные ответа.</param>
        private void SetEncryptionKeyAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct Data)
        {
            tb_answer.Invoke((MethodInvoker)delegate { tb_answer.AppendText("Ответ на [Записать ключ шифрования модуля]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); });
        }
        #endregion

        #endregion

        #region Команды 3) Регулировочные команды
        /// <summary>
        /// Команда 3.1 - Добавить измеритель с идентификатором
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_addmeterdeviceClick(object sender, EventArgs e)
        {
            // tb_meteraddress holds the text assembled by Tb_ad1TextChanged.
            tb_answer.AppendText("Отправляем команду [Добавить измеритель с идентификатором]: [" + tb_meteraddress.Text + "]. ");

            if (wMBusMod != null)
            {
                // Passing null for both the key and the last argument sends a plain add. The reply
                // goes to AddMeterDeviceWithKeyAnswer, the only handler on onCmd_AddMeterDevice.
                if (wMBusMod.Cmd_AddMeterDevice(WMBus.Utils.ConvertHexStringToByteArray(tb_meteraddress.Text), null, null))
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 3.2 - Добавить измеритель с идентификатором и ключом шифрования
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_addmeterdevicewithkeyClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Добавить измеритель с идентификатором и ключом шифрования]: [" + tb_meteraddress.Text + "] [" + tb_enc_key.Text + "]. ");

            if (wMBusMod != null)
            {
                // Same command as the plain add, but with the tb_enc_key bytes as the meter's key;
                // its reply goes to the same handler.
                if (wMBusMod.Cmd_AddMeterDevice(WMBus.Utils.ConvertHexStringToByteArray(tb_meteraddress.Text), WMBus.Utils.ConvertHexStringToByteArray(tb_enc_key.Text), null))
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 3.2 - Добавить измеритель с идентификатором и ключом шифрования - результат выполнения
        /// </summary>
        /// <param name="Data">Данные ответа.</param>
        private void AddMeterDeviceWithKeyAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct Data)
        {
            // Both add commands share this handler, so its log text covers the case with and
            // without a key.
            if (Data._AskType == WMBus.wMBusModule.Command.ACK)
            {
                tb_answer.Invoke((MethodInvoker)delegate {tb_answer.AppendText("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine);});
            }
            else if (Data._AskType == WMBus.wMBusModule.Command.ANSWER)
            {
                // For ANSWER the payload bytes in Data._Data are logged, not the confirm code.
                tb_answer.Invoke((MethodInvoker)delegate { tb_answer.AppendText("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); });
            }
        }

        /// <summary>
        /// Команда 3.3 - Прочитать идентификатор измерителя по ID
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        /// </summary>
        private void Bt_getaddressbyidClick(object sender, EventArgs e)
        {
            tb_answer.AppendText("Отправляем команду [Прочитать идентификатор измерителя по ID]: [" + tb_ID_meterdevice.Text + "]. ");

            if (wMBusMod != null)
            {
                // The ID text is converted from hex; the reply is handled in
                // GetAddressOfMeterDeviceAnswer.
                if (wMBusMod.Cmd_GetAddressOfMeterDevice(WMBus.Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
                    tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
                else
                    tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
            }
            else
                tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
        }

        /// <summary>
        /// Команда 3.3 - Прочитать идентификатор измерителя по ID - результат выполнения
        /// </summary>
        /// <param name="Data">Данные ответа.</param>
        /// <param name="IdentStruct">Полученные идентификаторы.</param>
        private void GetAddressOfMeterDeviceAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct Data, WMBus.wMBusModule.IdentificatorStruct IdentStruct)
        {
            // An ACK is only logged; the report, list and labels change only on an ANSWER.
            if (Data._AskType == WMBus.wMBusModule.Command.ACK)
            {
                tb_answer.Invoke((MethodInvoker)delegate 
                {
                    tb_answer.AppendText("Ответ на [Прочитать идентификатор измерителя по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine);
                });
            }
            else if (Data._AskType == WMBus.wMBusModule.Command.ANSWER)
            {
                tb_answer.Invoke((MethodInvoker)delegate { tb_answer.AppendText("Ответ на [Прочитать идентификатор измерителя по ID]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); });
                // When the identificator is in the newer manufacturer scheme, the hex of
                // _IdentNumber is shown; otherwise the decimal number that BytesToUInt32 reads
                // from the identificator at offset 2.
                lb_identificator_meter_value.Invoke((MethodInvoker)delegate { lb_identificator_meter_value.Text = (WMBus.VzljotwMBusDevices.IsNewManufIdent(IdentStruct._Identificator)) ? WMBus.Utils.ConvertByteArrayToHexString(IdentStruct._IdentNumber) : (WMBus.Utils.BytesToUInt32(IdentStruct._Identificator, 2)).ToString(); });
                CurrentReport.DeviceType = IdentStruct._Type;
                CurrentReport.Version = IdentStruct._Version;
                // The label is read after Invoke has set it; Invoke waits for the delegate, so
                // this is the value just computed.
                CurrentReport.Ident = lb_identificator_meter_value.Text;
                // FullIdent keeps the whole identificator as hex; the list below uses the same hex
                // string as a row key.
                CurrentReport.FullIdent = WMBus.Utils.ConvertByteArrayToHexString(IdentStruct._Identificator);

                // The report is written only once raw data is present in it.
                if (CurrentReport.RAWdata != "")
                {
                    SaveDataToXML(CurrentReport);
                }

                // The extra groups are shown only for a HEAT device and hidden for every other
                // type.
                gb_curr_ns_add.Invoke((MethodInvoker)delegate { gb_curr_ns_add.Visible = IdentStruct._Type == WMBus.wMBusModule.DeviceTypeCode.HEAT; });
                gb_arch_ns_add.Invoke((MethodInvoker)delegate { gb_arch_ns_add.Visible = IdentStruct._Type == WMBus.wMBusModule.DeviceTypeCode.HEAT; });

                // Row text follows the same rule as the identifier label: hex number for the newer
                // scheme, decimal otherwise.
                ListViewItem lv_item = new ListViewItem((WMBus.VzljotwMBusDevices.IsNewManufIdent(IdentStruct._Identificator)) ? (WMBus.Utils.ConvertByteArrayToHexString(IdentStruct._IdentNumber)) : (WMBus.Utils.BytesToUInt32(IdentStruct._Identificator, 2).ToString()));
                // The row's Name is the full identificator hex, and Items.Find below uses it as
                // the key, so a meter is matched by its whole identificator.
                lv_item.Name = WMBus.Utils.ConvertByteArrayToHexString(IdentStruct._Identificator);

                // The table entry must match the 16-bit manufacturer value read from
                // _ManufacturerID at offset 0, the type and the version; its Item4 becomes the
                // device name. With no match, the translated name of the type is used.
                if (WMBus.VzljotwMBusDevices.devices.Any(device => (device.Item1 == WMBus.Utils.BytesToUInt16(IdentStruct._ManufacturerID, 0)) && (device.Item2 == IdentStruct._Type) && (device.Item3 == IdentStruct._Version)))
                    CurrentReport.DeviceName = WMBus.VzljotwMBusDevices.devices.First(device => (device.Item1 == WMBus.Utils.BytesToUInt16(IdentStruct._ManufacturerID, 0)) && (device.Item2 == IdentStruct._Type) && (device.Item3 == IdentStruct._Version)).Item4;
                else
                    CurrentReport.DeviceName = IdentStruct._Type.ToStringXTranslate();

                // After the text, subitems are name, status and two blanks. The blanks make
                // indices 3 and 4 exist, and index 3 receives the timestamp below.
                lv_item.SubItems.Add(CurrentReport.DeviceName);
                lv_item.SubItems.Add("подключен");
                lv_item.SubItems.Add("");
                lv_item.SubItems.Add("");
                lv_find_meter.Invoke((MethodInvoker)delegate
                {
                    // Find with false matches by key only, not by subitem text.
                    ListViewItem[] ExistingMeter = lv_find_meter.Items.Find(lv_item.Name, false);
                    // A new meter is added as a row. For a known meter, the matching rows only get
                    // their time refreshed, and the new item is not added.
                    if (ExistingMeter.Length < 1)
                    {
                        lv_find_meter.Items.Add(lv_item);
                    }
                    else
                    {
                        foreach (ListViewItem exMeter in ExistingMeter)
                        {
                            exMeter.Tag = DateTime.Now;
                            exMeter.SubItems[3].Text = ((DateTime)exMeter.Tag).ToString();
                        }
                    }
                    // Tag holds the DateTime, and column 3 shows it as text; for a newly added row
                    // this is its first timestamp.
                    lv_item.Tag = DateTime.Now;
                    lv_item.SubItems[3].Text = ((DateTime)lv_item.Tag).ToString();
                }
                );

                // For a heat meter both value captions read accumulated heat; for any other type
                // they read accumulated volume.
                if (IdentStruct._Type == WMBus.wMBusModule.DeviceTypeCode.HEAT)
                {
                    lb_currvolumeheat.Invoke((MethodInvoker)delegate { lb_currvolumeheat.Text = "Накопленное тепло:"; });
                    lb_archvolumeheat.Invoke((MethodInvoker)delegate { lb_archvolumeheat.Text = "Накопленное тепло:"; });
                }
                else
                {
                    lb_currvolumeheat.Invoke((MethodInvoker)delegate { lb_currvolumeheat.Text = "Накопленный объем:"; });
                    lb_archvolumeheat.Invoke((MethodInvoker)delegate { lb_archvolumeheat.Text = "Накопленный объем:"; });
                }

            }
        }
        #endregion
    }
}
