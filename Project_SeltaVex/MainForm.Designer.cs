namespace Project_SeltaVex
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tc_main = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tc_hide = new System.Windows.Forms.TabControl();
			this.gb_connectionstatus = new System.Windows.Forms.GroupBox();
			this.label31 = new System.Windows.Forms.Label();
			this.pnl_connection_stick = new System.Windows.Forms.Panel();
			this.label30 = new System.Windows.Forms.Label();
			this.bt_destroy_wmb_obj = new System.Windows.Forms.Button();
			this.pnl_connection = new System.Windows.Forms.Panel();
			this.bt_create_wmb_obj = new System.Windows.Forms.Button();
			this.lb_coms = new System.Windows.Forms.Label();
			this.bt_refresh_coms = new System.Windows.Forms.Button();
			this.cb_coms = new System.Windows.Forms.ComboBox();
			this.pb_logo = new System.Windows.Forms.PictureBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.gb_available_meter = new System.Windows.Forms.GroupBox();
			this.bt_availablemeter_add = new System.Windows.Forms.Button();
			this.bt_clear_available_meter = new System.Windows.Forms.Button();
			this.cb_available_meter = new System.Windows.Forms.ComboBox();
			this.gb_answer = new System.Windows.Forms.GroupBox();
			this.bt_viewreport = new System.Windows.Forms.Button();
			this.tb_answer = new System.Windows.Forms.TextBox();
			this.bt_tb_log_clear = new System.Windows.Forms.Button();
			this.gb_commands = new System.Windows.Forms.GroupBox();
			this.bt_removeallmeterdevice = new System.Windows.Forms.Button();
			this.bt_getcountdevices = new System.Windows.Forms.Button();
			this.bt_set_spec_key = new System.Windows.Forms.Button();
			this.bt_removemeterdevice = new System.Windows.Forms.Button();
			this.bt_get_spec_key = new System.Windows.Forms.Button();
			this.bt_getaddressbyid = new System.Windows.Forms.Button();
			this.bt_addmeterdevicewithkey = new System.Windows.Forms.Button();
			this.bt_addmeterdevice = new System.Windows.Forms.Button();
			this.bt_set_ek = new System.Windows.Forms.Button();
			this.bt_get_ek = new System.Windows.Forms.Button();
			this.bt_clean_telegrams = new System.Windows.Forms.Button();
			this.bt_reset = new System.Windows.Forms.Button();
			this.bt_ping = new System.Windows.Forms.Button();
			this.gb_meterid = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tb_ID_meterdevice = new System.Windows.Forms.TextBox();
			this.gb_encryptionkey = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tb_enc_key = new System.Windows.Forms.TextBox();
			this.gb_identificator = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tb_ad4 = new System.Windows.Forms.TextBox();
			this.tb_ad3 = new System.Windows.Forms.TextBox();
			this.tb_ad2 = new System.Windows.Forms.TextBox();
			this.tb_ad1 = new System.Windows.Forms.TextBox();
			this.tb_meteraddress = new System.Windows.Forms.TextBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.cbkj2Gcal = new System.Windows.Forms.CheckBox();
			this.gb_find_meter = new System.Windows.Forms.GroupBox();
			this.lb_timeoutToKill = new System.Windows.Forms.Label();
			this.numericUpDownTimeoutToKill = new System.Windows.Forms.NumericUpDown();
			this.bt_find_meter_clear = new System.Windows.Forms.Button();
			this.bt_find_meter_connect = new System.Windows.Forms.Button();
			this.lv_find_meter = new System.Windows.Forms.ListView();
			this.ch_serialnumber = new System.Windows.Forms.ColumnHeader();
			this.ch_type = new System.Windows.Forms.ColumnHeader();
			this.ch_status = new System.Windows.Forms.ColumnHeader();
			this.ch_lasttime = new System.Windows.Forms.ColumnHeader();
			this.gb_meter = new System.Windows.Forms.GroupBox();
			this.bt_meter_connect = new System.Windows.Forms.Button();
			this.cb_meter_type = new System.Windows.Forms.ComboBox();
			this.label33 = new System.Windows.Forms.Label();
			this.tb_meter_serial = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.cb_report = new System.Windows.Forms.CheckBox();
			this.bt_savereport = new System.Windows.Forms.Button();
			this.lb_signal_q_value = new System.Windows.Forms.Label();
			this.lb_signal_q = new System.Windows.Forms.Label();
			this.lb_identificator_meter_value = new System.Windows.Forms.Label();
			this.lb_identificator_meter = new System.Windows.Forms.Label();
			this.gb_currvalues = new System.Windows.Forms.GroupBox();
			this.gb_curr_ns = new System.Windows.Forms.GroupBox();
			this.gb_curr_ns_add = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.pnl_c_12 = new System.Windows.Forms.Panel();
			this.pnl_c_11 = new System.Windows.Forms.Panel();
			this.pnl_c_10 = new System.Windows.Forms.Panel();
			this.pnl_c_9 = new System.Windows.Forms.Panel();
			this.pnl_c_8 = new System.Windows.Forms.Panel();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.pnl_c_5 = new System.Windows.Forms.Panel();
			this.pnl_c_4 = new System.Windows.Forms.Panel();
			this.pnl_c_3 = new System.Windows.Forms.Panel();
			this.pnl_c_2 = new System.Windows.Forms.Panel();
			this.pnl_c_1 = new System.Windows.Forms.Panel();
			this.pnl_c_0 = new System.Windows.Forms.Panel();
			this.lb_currworktimevalue = new System.Windows.Forms.Label();
			this.lb_currworktime = new System.Windows.Forms.Label();
			this.lb_currontimevalue = new System.Windows.Forms.Label();
			this.lb_currontime = new System.Windows.Forms.Label();
			this.lb_currvolumeheatvalue = new System.Windows.Forms.Label();
			this.lb_currvolumeheat = new System.Windows.Forms.Label();
			this.lb_currtimevalue = new System.Windows.Forms.Label();
			this.lb_currtime = new System.Windows.Forms.Label();
			this.gb_archvalues = new System.Windows.Forms.GroupBox();
			this.gb_arch_ns = new System.Windows.Forms.GroupBox();
			this.gb_arch_ns_add = new System.Windows.Forms.GroupBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.pnl_a_12 = new System.Windows.Forms.Panel();
			this.pnl_a_11 = new System.Windows.Forms.Panel();
			this.pnl_a_10 = new System.Windows.Forms.Panel();
			this.pnl_a_9 = new System.Windows.Forms.Panel();
			this.pnl_a_8 = new System.Windows.Forms.Panel();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.pnl_a_5 = new System.Windows.Forms.Panel();
			this.pnl_a_4 = new System.Windows.Forms.Panel();
			this.pnl_a_3 = new System.Windows.Forms.Panel();
			this.pnl_a_2 = new System.Windows.Forms.Panel();
			this.pnl_a_1 = new System.Windows.Forms.Panel();
			this.pnl_a_0 = new System.Windows.Forms.Panel();
			this.lb_archworktimevalue = new System.Windows.Forms.Label();
			this.lb_archworktime = new System.Windows.Forms.Label();
			this.lb_archontimevalue = new System.Windows.Forms.Label();
			this.lb_archontime = new System.Windows.Forms.Label();
			this.lb_archvolumeheatvalue = new System.Windows.Forms.Label();
			this.lb_archvolumeheat = new System.Windows.Forms.Label();
			this.lb_archtimevalue = new System.Windows.Forms.Label();
			this.lb_archtime = new System.Windows.Forms.Label();
			this.gb_currvalues_turntable = new System.Windows.Forms.GroupBox();
			this.lb_curr_ext_id = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label44 = new System.Windows.Forms.Label();
			this.pnl_c_1_t = new System.Windows.Forms.Panel();
			this.lb_currworktimevalue_t = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.lb_currontimevalue_t = new System.Windows.Forms.Label();
			this.label48 = new System.Windows.Forms.Label();
			this.lb_currvolumevalue_t = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.timerKillLostDevice = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tc_main.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.gb_connectionstatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_logo)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.gb_available_meter.SuspendLayout();
			this.gb_answer.SuspendLayout();
			this.gb_commands.SuspendLayout();
			this.gb_meterid.SuspendLayout();
			this.gb_encryptionkey.SuspendLayout();
			this.gb_identificator.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.gb_find_meter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeoutToKill)).BeginInit();
			this.gb_meter.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.gb_currvalues.SuspendLayout();
			this.gb_curr_ns.SuspendLayout();
			this.gb_curr_ns_add.SuspendLayout();
			this.gb_archvalues.SuspendLayout();
			this.gb_arch_ns.SuspendLayout();
			this.gb_arch_ns_add.SuspendLayout();
			this.gb_currvalues_turntable.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tc_main
			// 
			this.tc_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tc_main.Controls.Add(this.tabPage1);
			this.tc_main.Controls.Add(this.tabPage2);
			this.tc_main.Controls.Add(this.tabPage4);
			this.tc_main.Controls.Add(this.tabPage3);
			this.tc_main.Location = new System.Drawing.Point(2, 2);
			this.tc_main.Name = "tc_main";
			this.tc_main.SelectedIndex = 0;
			this.tc_main.Size = new System.Drawing.Size(914, 601);
			this.tc_main.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.tc_hide);
			this.tabPage1.Controls.Add(this.gb_connectionstatus);
			this.tabPage1.Controls.Add(this.lb_coms);
			this.tabPage1.Controls.Add(this.bt_refresh_coms);
			this.tabPage1.Controls.Add(this.cb_coms);
			this.tabPage1.Controls.Add(this.pb_logo);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(906, 575);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Связь";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tc_hide
			// 
			this.tc_hide.Location = new System.Drawing.Point(691, 18);
			this.tc_hide.Name = "tc_hide";
			this.tc_hide.SelectedIndex = 0;
			this.tc_hide.Size = new System.Drawing.Size(200, 100);
			this.tc_hide.TabIndex = 25;
			this.tc_hide.Visible = false;
			// 
			// gb_connectionstatus
			// 
			this.gb_connectionstatus.Controls.Add(this.label31);
			this.gb_connectionstatus.Controls.Add(this.pnl_connection_stick);
			this.gb_connectionstatus.Controls.Add(this.label30);
			this.gb_connectionstatus.Controls.Add(this.bt_destroy_wmb_obj);
			this.gb_connectionstatus.Controls.Add(this.pnl_connection);
			this.gb_connectionstatus.Controls.Add(this.bt_create_wmb_obj);
			this.gb_connectionstatus.Location = new System.Drawing.Point(17, 79);
			this.gb_connectionstatus.Name = "gb_connectionstatus";
			this.gb_connectionstatus.Size = new System.Drawing.Size(257, 140);
			this.gb_connectionstatus.TabIndex = 23;
			this.gb_connectionstatus.TabStop = false;
			this.gb_connectionstatus.Text = "Статус подключения";
			// 
			// label31
			// 
			this.label31.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label31.Location = new System.Drawing.Point(45, 49);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(206, 20);
			this.label31.TabIndex = 26;
			this.label31.Text = "статус подключения к модулю";
			// 
			// pnl_connection_stick
			// 
			this.pnl_connection_stick.BackColor = System.Drawing.Color.Gray;
			this.pnl_connection_stick.Location = new System.Drawing.Point(19, 47);
			this.pnl_connection_stick.Name = "pnl_connection_stick";
			this.pnl_connection_stick.Size = new System.Drawing.Size(20, 20);
			this.pnl_connection_stick.TabIndex = 25;
			// 
			// label30
			// 
			this.label30.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label30.Location = new System.Drawing.Point(45, 21);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(206, 20);
			this.label30.TabIndex = 24;
			this.label30.Text = "статус открытия COM порта";
			// 
			// bt_destroy_wmb_obj
			// 
			this.bt_destroy_wmb_obj.Location = new System.Drawing.Point(131, 80);
			this.bt_destroy_wmb_obj.Name = "bt_destroy_wmb_obj";
			this.bt_destroy_wmb_obj.Size = new System.Drawing.Size(110, 39);
			this.bt_destroy_wmb_obj.TabIndex = 20;
			this.bt_destroy_wmb_obj.Text = "Отключиться";
			this.bt_destroy_wmb_obj.UseVisualStyleBackColor = true;
			this.bt_destroy_wmb_obj.Click += new System.EventHandler(this.Bt_destroy_wmb_objClick);
			// 
			// pnl_connection
			// 
			this.pnl_connection.BackColor = System.Drawing.Color.Gray;
			this.pnl_connection.Location = new System.Drawing.Point(19, 19);
			this.pnl_connection.Name = "pnl_connection";
			this.pnl_connection.Size = new System.Drawing.Size(20, 20);
			this.pnl_connection.TabIndex = 23;
			// 
			// bt_create_wmb_obj
			// 
			this.bt_create_wmb_obj.Location = new System.Drawing.Point(15, 80);
			this.bt_create_wmb_obj.Name = "bt_create_wmb_obj";
			this.bt_create_wmb_obj.Size = new System.Drawing.Size(110, 39);
			this.bt_create_wmb_obj.TabIndex = 19;
			this.bt_create_wmb_obj.Text = "Подключиться";
			this.bt_create_wmb_obj.UseVisualStyleBackColor = true;
			this.bt_create_wmb_obj.Click += new System.EventHandler(this.Bt_create_wmb_objClick);
			// 
			// lb_coms
			// 
			this.lb_coms.Location = new System.Drawing.Point(17, 19);
			this.lb_coms.Name = "lb_coms";
			this.lb_coms.Size = new System.Drawing.Size(265, 21);
			this.lb_coms.TabIndex = 18;
			this.lb_coms.Text = "COM порт приемника (модуля) wMBus";
			// 
			// bt_refresh_coms
			// 
			this.bt_refresh_coms.Location = new System.Drawing.Point(184, 43);
			this.bt_refresh_coms.Name = "bt_refresh_coms";
			this.bt_refresh_coms.Size = new System.Drawing.Size(188, 21);
			this.bt_refresh_coms.TabIndex = 17;
			this.bt_refresh_coms.Text = "Обновить список COM портов";
			this.bt_refresh_coms.UseVisualStyleBackColor = true;
			this.bt_refresh_coms.Click += new System.EventHandler(this.Bt_refresh_comsClick);
			// 
			// cb_coms
			// 
			this.cb_coms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_coms.FormattingEnabled = true;
			this.cb_coms.Location = new System.Drawing.Point(24, 43);
			this.cb_coms.Name = "cb_coms";
			this.cb_coms.Size = new System.Drawing.Size(144, 21);
			this.cb_coms.TabIndex = 16;
			// 
			// pb_logo
			// 
			this.pb_logo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pb_logo.Image = ((System.Drawing.Image)(resources.GetObject("pb_logo.Image")));
			this.pb_logo.InitialImage = null;
			this.pb_logo.Location = new System.Drawing.Point(517, 183);
			this.pb_logo.Name = "pb_logo";
			this.pb_logo.Size = new System.Drawing.Size(383, 383);
			this.pb_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pb_logo.TabIndex = 24;
			this.pb_logo.TabStop = false;
			this.toolTip1.SetToolTip(this.pb_logo, "Показать/скрыть системные настройки");
			this.pb_logo.Click += new System.EventHandler(this.Pb_logoClick);
			this.pb_logo.DoubleClick += new System.EventHandler(this.Pb_logoDoubleClick);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.gb_available_meter);
			this.tabPage2.Controls.Add(this.gb_answer);
			this.tabPage2.Controls.Add(this.gb_commands);
			this.tabPage2.Controls.Add(this.gb_meterid);
			this.tabPage2.Controls.Add(this.gb_encryptionkey);
			this.tabPage2.Controls.Add(this.gb_identificator);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(906, 575);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Настройка";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// gb_available_meter
			// 
			this.gb_available_meter.Controls.Add(this.bt_availablemeter_add);
			this.gb_available_meter.Controls.Add(this.bt_clear_available_meter);
			this.gb_available_meter.Controls.Add(this.cb_available_meter);
			this.gb_available_meter.Location = new System.Drawing.Point(18, 105);
			this.gb_available_meter.Name = "gb_available_meter";
			this.gb_available_meter.Size = new System.Drawing.Size(376, 49);
			this.gb_available_meter.TabIndex = 5;
			this.gb_available_meter.TabStop = false;
			this.gb_available_meter.Text = "Найденные измерители";
			// 
			// bt_availablemeter_add
			// 
			this.bt_availablemeter_add.Location = new System.Drawing.Point(6, 17);
			this.bt_availablemeter_add.Name = "bt_availablemeter_add";
			this.bt_availablemeter_add.Size = new System.Drawing.Size(91, 23);
			this.bt_availablemeter_add.TabIndex = 2;
			this.bt_availablemeter_add.Text = "Добавить";
			this.bt_availablemeter_add.UseVisualStyleBackColor = true;
			this.bt_availablemeter_add.Click += new System.EventHandler(this.Bt_availablemeter_addClick);
			// 
			// bt_clear_available_meter
			// 
			this.bt_clear_available_meter.Location = new System.Drawing.Point(267, 17);
			this.bt_clear_available_meter.Name = "bt_clear_available_meter";
			this.bt_clear_available_meter.Size = new System.Drawing.Size(103, 23);
			this.bt_clear_available_meter.TabIndex = 1;
			this.bt_clear_available_meter.Text = "Очистить список";
			this.bt_clear_available_meter.UseVisualStyleBackColor = true;
			this.bt_clear_available_meter.Click += new System.EventHandler(this.Bt_clear_available_meterClick);
			// 
			// cb_available_meter
			// 
			this.cb_available_meter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_available_meter.FormattingEnabled = true;
			this.cb_available_meter.Location = new System.Drawing.Point(103, 19);
			this.cb_available_meter.Name = "cb_available_meter";
			this.cb_available_meter.Size = new System.Drawing.Size(158, 21);
			this.cb_available_meter.TabIndex = 0;
			this.cb_available_meter.SelectedIndexChanged += new System.EventHandler(this.Cb_available_meterSelectedIndexChanged);
			// 
			// gb_answer
			// 
			this.gb_answer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gb_answer.Controls.Add(this.bt_viewreport);
			this.gb_answer.Controls.Add(this.tb_answer);
			this.gb_answer.Controls.Add(this.bt_tb_log_clear);
			this.gb_answer.Location = new System.Drawing.Point(18, 160);
			this.gb_answer.Name = "gb_answer";
			this.gb_answer.Size = new System.Drawing.Size(598, 406);
			this.gb_answer.TabIndex = 4;
			this.gb_answer.TabStop = false;
			this.gb_answer.Text = "Ответы модуля";
			// 
			// bt_viewreport
			// 
			this.bt_viewreport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bt_viewreport.Location = new System.Drawing.Point(391, 377);
			this.bt_viewreport.Name = "bt_viewreport";
			this.bt_viewreport.Size = new System.Drawing.Size(201, 23);
			this.bt_viewreport.TabIndex = 20;
			this.bt_viewreport.Text = "Вывести данные для отчета";
			this.bt_viewreport.UseVisualStyleBackColor = true;
			this.bt_viewreport.Click += new System.EventHandler(this.Bt_viewreportClick);
			// 
			// tb_answer
			// 
			this.tb_answer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tb_answer.Location = new System.Drawing.Point(6, 19);
			this.tb_answer.MaxLength = 30000;
			this.tb_answer.Multiline = true;
			this.tb_answer.Name = "tb_answer";
			this.tb_answer.ReadOnly = true;
			this.tb_answer.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tb_answer.Size = new System.Drawing.Size(586, 352);
			this.tb_answer.TabIndex = 0;
			// 
			// bt_tb_log_clear
			// 
			this.bt_tb_log_clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bt_tb_log_clear.Location = new System.Drawing.Point(6, 377);
			this.bt_tb_log_clear.Name = "bt_tb_log_clear";
			this.bt_tb_log_clear.Size = new System.Drawing.Size(158, 23);
			this.bt_tb_log_clear.TabIndex = 19;
			this.bt_tb_log_clear.Text = "Очистить ответы модуля";
			this.bt_tb_log_clear.UseVisualStyleBackColor = true;
			this.bt_tb_log_clear.Click += new System.EventHandler(this.Bt_tb_log_clearClick);
			// 
			// gb_commands
			// 
			this.gb_commands.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gb_commands.Controls.Add(this.bt_removeallmeterdevice);
			this.gb_commands.Controls.Add(this.bt_getcountdevices);
			this.gb_commands.Controls.Add(this.bt_set_spec_key);
			this.gb_commands.Controls.Add(this.bt_removemeterdevice);
			this.gb_commands.Controls.Add(this.bt_get_spec_key);
			this.gb_commands.Controls.Add(this.bt_getaddressbyid);
			this.gb_commands.Controls.Add(this.bt_addmeterdevicewithkey);
			this.gb_commands.Controls.Add(this.bt_addmeterdevice);
			this.gb_commands.Controls.Add(this.bt_set_ek);
			this.gb_commands.Controls.Add(this.bt_get_ek);
			this.gb_commands.Controls.Add(this.bt_clean_telegrams);
			this.gb_commands.Controls.Add(this.bt_reset);
			this.gb_commands.Controls.Add(this.bt_ping);
			this.gb_commands.Location = new System.Drawing.Point(622, 15);
			this.gb_commands.Name = "gb_commands";
			this.gb_commands.Size = new System.Drawing.Size(275, 462);
			this.gb_commands.TabIndex = 3;
			this.gb_commands.TabStop = false;
			this.gb_commands.Text = "Команды";
			// 
			// bt_removeallmeterdevice
			// 
			this.bt_removeallmeterdevice.Location = new System.Drawing.Point(6, 393);
			this.bt_removeallmeterdevice.Name = "bt_removeallmeterdevice";
			this.bt_removeallmeterdevice.Size = new System.Drawing.Size(263, 23);
			this.bt_removeallmeterdevice.TabIndex = 64;
			this.bt_removeallmeterdevice.Text = "Удалить все измерители";
			this.bt_removeallmeterdevice.UseVisualStyleBackColor = true;
			this.bt_removeallmeterdevice.Click += new System.EventHandler(this.Bt_removeallmeterdeviceClick);
			// 
			// bt_getcountdevices
			// 
			this.bt_getcountdevices.Location = new System.Drawing.Point(6, 433);
			this.bt_getcountdevices.Name = "bt_getcountdevices";
			this.bt_getcountdevices.Size = new System.Drawing.Size(263, 23);
			this.bt_getcountdevices.TabIndex = 63;
			this.bt_getcountdevices.Text = "Прочитать количество измерителей в памяти";
			this.bt_getcountdevices.UseVisualStyleBackColor = true;
			this.bt_getcountdevices.Click += new System.EventHandler(this.Bt_getcountdevicesClick);
			// 
			// bt_set_spec_key
			// 
			this.bt_set_spec_key.Location = new System.Drawing.Point(6, 324);
			this.bt_set_spec_key.Name = "bt_set_spec_key";
			this.bt_set_spec_key.Size = new System.Drawing.Size(263, 23);
			this.bt_set_spec_key.TabIndex = 62;
			this.bt_set_spec_key.Text = "Записать ключ шифрования измерителя по ID";
			this.bt_set_spec_key.UseVisualStyleBackColor = true;
			this.bt_set_spec_key.Click += new System.EventHandler(this.Bt_set_spec_keyClick);
			// 
			// bt_removemeterdevice
			// 
			this.bt_removemeterdevice.Location = new System.Drawing.Point(6, 364);
			this.bt_removemeterdevice.Name = "bt_removemeterdevice";
			this.bt_removemeterdevice.Size = new System.Drawing.Size(263, 23);
			this.bt_removemeterdevice.TabIndex = 61;
			this.bt_removemeterdevice.Text = "Удалить измеритель по ID";
			this.bt_removemeterdevice.UseVisualStyleBackColor = true;
			this.bt_removemeterdevice.Click += new System.EventHandler(this.Bt_removemeterdeviceClick);
			// 
			// bt_get_spec_key
			// 
			this.bt_get_spec_key.Location = new System.Drawing.Point(6, 295);
			this.bt_get_spec_key.Name = "bt_get_spec_key";
			this.bt_get_spec_key.Size = new System.Drawing.Size(263, 23);
			this.bt_get_spec_key.TabIndex = 60;
			this.bt_get_spec_key.Text = "Прочитать ключ шифрования измерителя по ID";
			this.bt_get_spec_key.UseVisualStyleBackColor = true;
			this.bt_get_spec_key.Click += new System.EventHandler(this.Bt_get_spec_keyClick);
			// 
			// bt_getaddressbyid
			// 
			this.bt_getaddressbyid.Location = new System.Drawing.Point(5, 252);
			this.bt_getaddressbyid.Name = "bt_getaddressbyid";
			this.bt_getaddressbyid.Size = new System.Drawing.Size(263, 23);
			this.bt_getaddressbyid.TabIndex = 59;
			this.bt_getaddressbyid.Text = "Прочитать идентификатор измерителя по ID";
			this.bt_getaddressbyid.UseVisualStyleBackColor = true;
			this.bt_getaddressbyid.Click += new System.EventHandler(this.Bt_getaddressbyidClick);
			// 
			// bt_addmeterdevicewithkey
			// 
			this.bt_addmeterdevicewithkey.Location = new System.Drawing.Point(6, 199);
			this.bt_addmeterdevicewithkey.Name = "bt_addmeterdevicewithkey";
			this.bt_addmeterdevicewithkey.Size = new System.Drawing.Size(263, 36);
			this.bt_addmeterdevicewithkey.TabIndex = 58;
			this.bt_addmeterdevicewithkey.Text = "Добавить измеритель с идентификатором и ключом шифрования";
			this.bt_addmeterdevicewithkey.UseVisualStyleBackColor = true;
			this.bt_addmeterdevicewithkey.Click += new System.EventHandler(this.Bt_addmeterdevicewithkeyClick);
			// 
			// bt_addmeterdevice
			// 
			this.bt_addmeterdevice.Location = new System.Drawing.Point(6, 170);
			this.bt_addmeterdevice.Name = "bt_addmeterdevice";
			this.bt_addmeterdevice.Size = new System.Drawing.Size(263, 23);
			this.bt_addmeterdevice.TabIndex = 57;
			this.bt_addmeterdevice.Text = "Добавить измеритель с идентификатором";
			this.bt_addmeterdevice.UseVisualStyleBackColor = true;
			this.bt_addmeterdevice.Click += new System.EventHandler(this.Bt_addmeterdeviceClick);
			// 
			// bt_set_ek
			// 
			this.bt_set_ek.Location = new System.Drawing.Point(6, 129);
			this.bt_set_ek.Name = "bt_set_ek";
			this.bt_set_ek.Size = new System.Drawing.Size(263, 23);
			this.bt_set_ek.TabIndex = 56;
			this.bt_set_ek.Text = "Записать ключ шифрования модуля";
			this.bt_set_ek.UseVisualStyleBackColor = true;
			this.bt_set_ek.Click += new System.EventHandler(this.Bt_set_ekClick);
			// 
			// bt_get_ek
			// 
			this.bt_get_ek.Location = new System.Drawing.Point(6, 100);
			this.bt_get_ek.Name = "bt_get_ek";
			this.bt_get_ek.Size = new System.Drawing.Size(263, 23);
			this.bt_get_ek.TabIndex = 55;
			this.bt_get_ek.Text = "Прочитать ключ шифрования модуля";
			this.bt_get_ek.UseVisualStyleBackColor = true;
			this.bt_get_ek.Click += new System.EventHandler(this.Bt_get_ekClick);
			// 
			// bt_clean_telegrams
			// 
			this.bt_clean_telegrams.Location = new System.Drawing.Point(5, 55);
			this.bt_clean_telegrams.Name = "bt_clean_telegrams";
			this.bt_clean_telegrams.Size = new System.Drawing.Size(263, 23);
			this.bt_clean_telegrams.TabIndex = 18;
			this.bt_clean_telegrams.Text = "Очистить потерянные телеграммы";
			this.bt_clean_telegrams.UseVisualStyleBackColor = true;
			this.bt_clean_telegrams.Click += new System.EventHandler(this.Bt_clean_telegramsClick);
			// 
			// bt_reset
			// 
			this.bt_reset.Location = new System.Drawing.Point(103, 16);
			this.bt_reset.Name = "bt_reset";
			this.bt_reset.Size = new System.Drawing.Size(166, 23);
			this.bt_reset.TabIndex = 17;
			this.bt_reset.Text = "Перезагрузка модуля";
			this.bt_reset.UseVisualStyleBackColor = true;
			this.bt_reset.Click += new System.EventHandler(this.Bt_resetClick);
			// 
			// bt_ping
			// 
			this.bt_ping.Location = new System.Drawing.Point(6, 16);
			this.bt_ping.Name = "bt_ping";
			this.bt_ping.Size = new System.Drawing.Size(91, 23);
			this.bt_ping.TabIndex = 16;
			this.bt_ping.Text = "Пинг";
			this.bt_ping.UseVisualStyleBackColor = true;
			this.bt_ping.Click += new System.EventHandler(this.Bt_pingClick);
			// 
			// gb_meterid
			// 
			this.gb_meterid.Controls.Add(this.label2);
			this.gb_meterid.Controls.Add(this.tb_ID_meterdevice);
			this.gb_meterid.Location = new System.Drawing.Point(259, 60);
			this.gb_meterid.Name = "gb_meterid";
			this.gb_meterid.Size = new System.Drawing.Size(119, 42);
			this.gb_meterid.TabIndex = 2;
			this.gb_meterid.TabStop = false;
			this.gb_meterid.Text = "ID измерителя";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 56;
			this.label2.Text = "HEX";
			// 
			// tb_ID_meterdevice
			// 
			this.tb_ID_meterdevice.Location = new System.Drawing.Point(55, 18);
			this.tb_ID_meterdevice.Name = "tb_ID_meterdevice";
			this.tb_ID_meterdevice.Size = new System.Drawing.Size(44, 20);
			this.tb_ID_meterdevice.TabIndex = 37;
			this.tb_ID_meterdevice.Text = "00-00";
			// 
			// gb_encryptionkey
			// 
			this.gb_encryptionkey.Controls.Add(this.label1);
			this.gb_encryptionkey.Controls.Add(this.tb_enc_key);
			this.gb_encryptionkey.Location = new System.Drawing.Point(259, 15);
			this.gb_encryptionkey.Name = "gb_encryptionkey";
			this.gb_encryptionkey.Size = new System.Drawing.Size(265, 44);
			this.gb_encryptionkey.TabIndex = 1;
			this.gb_encryptionkey.TabStop = false;
			this.gb_encryptionkey.Text = "Ключ шифрования";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 13);
			this.label1.TabIndex = 55;
			this.label1.Text = "HEX";
			// 
			// tb_enc_key
			// 
			this.tb_enc_key.AccessibleDescription = "00112233445566778899AABBCCDDEEFF";
			this.tb_enc_key.Location = new System.Drawing.Point(44, 19);
			this.tb_enc_key.MaxLength = 32;
			this.tb_enc_key.Name = "tb_enc_key";
			this.tb_enc_key.Size = new System.Drawing.Size(215, 20);
			this.tb_enc_key.TabIndex = 54;
			this.tb_enc_key.Text = "00112233445566778899AABBCCDDEEFF";
			this.tb_enc_key.WordWrap = false;
			// 
			// gb_identificator
			// 
			this.gb_identificator.Controls.Add(this.label7);
			this.gb_identificator.Controls.Add(this.label6);
			this.gb_identificator.Controls.Add(this.label5);
			this.gb_identificator.Controls.Add(this.label4);
			this.gb_identificator.Controls.Add(this.label3);
			this.gb_identificator.Controls.Add(this.tb_ad4);
			this.gb_identificator.Controls.Add(this.tb_ad3);
			this.gb_identificator.Controls.Add(this.tb_ad2);
			this.gb_identificator.Controls.Add(this.tb_ad1);
			this.gb_identificator.Controls.Add(this.tb_meteraddress);
			this.gb_identificator.Location = new System.Drawing.Point(18, 15);
			this.gb_identificator.Name = "gb_identificator";
			this.gb_identificator.Size = new System.Drawing.Size(213, 84);
			this.gb_identificator.TabIndex = 0;
			this.gb_identificator.TabStop = false;
			this.gb_identificator.Text = "Идентификатор";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(25, 61);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(29, 13);
			this.label7.TabIndex = 56;
			this.label7.Text = "HEX";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(178, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(31, 13);
			this.label6.TabIndex = 44;
			this.label6.Text = "Type";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(136, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(42, 13);
			this.label5.TabIndex = 43;
			this.label5.Text = "Version";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(63, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 13);
			this.label4.TabIndex = 42;
			this.label4.Text = "Ident number";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(51, 13);
			this.label3.TabIndex = 41;
			this.label3.Text = "Manuf ID";
			// 
			// tb_ad4
			// 
			this.tb_ad4.Location = new System.Drawing.Point(180, 32);
			this.tb_ad4.MaxLength = 2;
			this.tb_ad4.Name = "tb_ad4";
			this.tb_ad4.Size = new System.Drawing.Size(23, 20);
			this.tb_ad4.TabIndex = 40;
			this.tb_ad4.Text = "07";
			this.tb_ad4.TextChanged += new System.EventHandler(this.Tb_ad1TextChanged);
			// 
			// tb_ad3
			// 
			this.tb_ad3.Location = new System.Drawing.Point(139, 32);
			this.tb_ad3.MaxLength = 2;
			this.tb_ad3.Name = "tb_ad3";
			this.tb_ad3.Size = new System.Drawing.Size(25, 20);
			this.tb_ad3.TabIndex = 39;
			this.tb_ad3.Text = "23";
			this.tb_ad3.TextChanged += new System.EventHandler(this.Tb_ad1TextChanged);
			// 
			// tb_ad2
			// 
			this.tb_ad2.Location = new System.Drawing.Point(63, 32);
			this.tb_ad2.MaxLength = 8;
			this.tb_ad2.Name = "tb_ad2";
			this.tb_ad2.Size = new System.Drawing.Size(61, 20);
			this.tb_ad2.TabIndex = 38;
			this.tb_ad2.Text = "80000001";
			this.tb_ad2.TextChanged += new System.EventHandler(this.Tb_ad1TextChanged);
			// 
			// tb_ad1
			// 
			this.tb_ad1.Location = new System.Drawing.Point(6, 32);
			this.tb_ad1.MaxLength = 4;
			this.tb_ad1.Name = "tb_ad1";
			this.tb_ad1.Size = new System.Drawing.Size(40, 20);
			this.tb_ad1.TabIndex = 37;
			this.tb_ad1.Text = "5B4C";
			this.tb_ad1.TextChanged += new System.EventHandler(this.Tb_ad1TextChanged);
			// 
			// tb_meteraddress
			// 
			this.tb_meteraddress.Location = new System.Drawing.Point(60, 58);
			this.tb_meteraddress.Name = "tb_meteraddress";
			this.tb_meteraddress.ReadOnly = true;
			this.tb_meteraddress.Size = new System.Drawing.Size(118, 20);
			this.tb_meteraddress.TabIndex = 36;
			this.tb_meteraddress.Text = "5B4C800000012307";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.cbkj2Gcal);
			this.tabPage4.Controls.Add(this.gb_find_meter);
			this.tabPage4.Controls.Add(this.gb_meter);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(906, 575);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Быстрая настройка";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// gb_find_meter
			// 
			this.gb_find_meter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.gb_find_meter.Controls.Add(this.lb_timeoutToKill);
			this.gb_find_meter.Controls.Add(this.numericUpDownTimeoutToKill);
			this.gb_find_meter.Controls.Add(this.bt_find_meter_clear);
			this.gb_find_meter.Controls.Add(this.bt_find_meter_connect);
			this.gb_find_meter.Controls.Add(this.lv_find_meter);
			this.gb_find_meter.Location = new System.Drawing.Point(21, 134);
			this.gb_find_meter.Name = "gb_find_meter";
			this.gb_find_meter.Size = new System.Drawing.Size(435, 432);
			this.gb_find_meter.TabIndex = 1;
			this.gb_find_meter.TabStop = false;
			this.gb_find_meter.Text = "Найденные измерители";
			// 
			// lb_timeoutToKill
			// 
			this.lb_timeoutToKill.AutoSize = true;
			this.lb_timeoutToKill.Location = new System.Drawing.Point(8, 16);
			this.lb_timeoutToKill.Name = "lb_timeoutToKill";
			this.lb_timeoutToKill.Size = new System.Drawing.Size(242, 13);
			this.lb_timeoutToKill.TabIndex = 4;
			this.lb_timeoutToKill.Text = "Таймаут удаления измерителя из списка, сек";
			// 
			// numericUpDownTimeoutToKill
			// 
			this.numericUpDownTimeoutToKill.Location = new System.Drawing.Point(265, 13);
			this.numericUpDownTimeoutToKill.Maximum = new decimal(new int[] {
            3601,
            0,
            0,
            0});
			this.numericUpDownTimeoutToKill.Name = "numericUpDownTimeoutToKill";
			this.numericUpDownTimeoutToKill.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownTimeoutToKill.TabIndex = 3;
			this.numericUpDownTimeoutToKill.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.numericUpDownTimeoutToKill.ValueChanged += new System.EventHandler(this.NumericUpDownTimeoutToKillValueChanged);
			// 
			// bt_find_meter_clear
			// 
			this.bt_find_meter_clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bt_find_meter_clear.Location = new System.Drawing.Point(323, 403);
			this.bt_find_meter_clear.Name = "bt_find_meter_clear";
			this.bt_find_meter_clear.Size = new System.Drawing.Size(106, 23);
			this.bt_find_meter_clear.TabIndex = 2;
			this.bt_find_meter_clear.Text = "Очистить список";
			this.bt_find_meter_clear.UseVisualStyleBackColor = true;
			this.bt_find_meter_clear.Click += new System.EventHandler(this.Bt_find_meter_clearClick);
			// 
			// bt_find_meter_connect
			// 
			this.bt_find_meter_connect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bt_find_meter_connect.Location = new System.Drawing.Point(6, 403);
			this.bt_find_meter_connect.Name = "bt_find_meter_connect";
			this.bt_find_meter_connect.Size = new System.Drawing.Size(106, 23);
			this.bt_find_meter_connect.TabIndex = 1;
			this.bt_find_meter_connect.Text = "Подключить";
			this.bt_find_meter_connect.UseVisualStyleBackColor = true;
			this.bt_find_meter_connect.Click += new System.EventHandler(this.Bt_find_meter_connectClick);
			// 
			// lv_find_meter
			// 
			this.lv_find_meter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lv_find_meter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.ch_serialnumber,
			this.ch_type,
			this.ch_status,
			this.ch_lasttime});
			this.lv_find_meter.FullRowSelect = true;
			this.lv_find_meter.GridLines = true;
			this.lv_find_meter.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lv_find_meter.Location = new System.Drawing.Point(8, 40);
			this.lv_find_meter.Name = "lv_find_meter";
			this.lv_find_meter.Size = new System.Drawing.Size(418, 357);
			this.lv_find_meter.TabIndex = 0;
			this.lv_find_meter.UseCompatibleStateImageBehavior = false;
			this.lv_find_meter.View = System.Windows.Forms.View.Details;
			this.lv_find_meter.SelectedIndexChanged += new System.EventHandler(this.Lv_find_meterSelectedIndexChanged);
			this.lv_find_meter.DoubleClick += new System.EventHandler(this.Lv_find_meterDoubleClick);
			// 
			// ch_serialnumber
			// 
			this.ch_serialnumber.Text = "Серийный номер";
			this.ch_serialnumber.Width = 102;
			// 
			// ch_type
			// 
			this.ch_type.Text = "Тип";
			this.ch_type.Width = 67;
			// 
			// ch_status
			// 
			this.ch_status.Text = "Статус";
			this.ch_status.Width = 70;
			// 
			// ch_lasttime
			// 
			this.ch_lasttime.Text = "Время последнего приема";
			this.ch_lasttime.Width = 158;
			// 
			// gb_meter
			// 
			this.gb_meter.Controls.Add(this.bt_meter_connect);
			this.gb_meter.Controls.Add(this.cb_meter_type);
			this.gb_meter.Controls.Add(this.label33);
			this.gb_meter.Controls.Add(this.tb_meter_serial);
			this.gb_meter.Controls.Add(this.label32);
			this.gb_meter.Location = new System.Drawing.Point(21, 17);
			this.gb_meter.Name = "gb_meter";
			this.gb_meter.Size = new System.Drawing.Size(275, 111);
			this.gb_meter.TabIndex = 0;
			this.gb_meter.TabStop = false;
			this.gb_meter.Text = "Информация о подключаемом измерителе";
			// 
			// bt_meter_connect
			// 
			this.bt_meter_connect.Location = new System.Drawing.Point(112, 82);
			this.bt_meter_connect.Name = "bt_meter_connect";
			this.bt_meter_connect.Size = new System.Drawing.Size(157, 23);
			this.bt_meter_connect.TabIndex = 4;
			this.bt_meter_connect.Text = "Подключить";
			this.bt_meter_connect.UseVisualStyleBackColor = true;
			this.bt_meter_connect.Click += new System.EventHandler(this.Bt_meter_connectClick);
			// 
			// cb_meter_type
			// 
			this.cb_meter_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_meter_type.FormattingEnabled = true;
			this.cb_meter_type.Items.AddRange(new object[] {
			"УРСВ-011",
			"УРСВ-311",
			"ТСР-К",
			"УС-1"});
			this.cb_meter_type.Location = new System.Drawing.Point(151, 48);
			this.cb_meter_type.Name = "cb_meter_type";
			this.cb_meter_type.Size = new System.Drawing.Size(118, 21);
			this.cb_meter_type.TabIndex = 3;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(118, 51);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(26, 13);
			this.label33.TabIndex = 2;
			this.label33.Text = "Тип";
			// 
			// tb_meter_serial
			// 
			this.tb_meter_serial.Location = new System.Drawing.Point(151, 25);
			this.tb_meter_serial.MaxLength = 8;
			this.tb_meter_serial.Name = "tb_meter_serial";
			this.tb_meter_serial.Size = new System.Drawing.Size(118, 20);
			this.tb_meter_serial.TabIndex = 1;
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(51, 28);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(93, 13);
			this.label32.TabIndex = 0;
			this.label32.Text = "Серийный номер";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.cb_report);
			this.tabPage3.Controls.Add(this.bt_savereport);
			this.tabPage3.Controls.Add(this.lb_signal_q_value);
			this.tabPage3.Controls.Add(this.lb_signal_q);
			this.tabPage3.Controls.Add(this.lb_identificator_meter_value);
			this.tabPage3.Controls.Add(this.lb_identificator_meter);
			this.tabPage3.Controls.Add(this.gb_currvalues);
			this.tabPage3.Controls.Add(this.gb_archvalues);
			this.tabPage3.Controls.Add(this.gb_currvalues_turntable);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(906, 575);
			this.tabPage3.TabIndex = 4;
			this.tabPage3.Text = "Показания";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// cb_report
			// 
			this.cb_report.Location = new System.Drawing.Point(554, 6);
			this.cb_report.Name = "cb_report";
			this.cb_report.Size = new System.Drawing.Size(188, 37);
			this.cb_report.TabIndex = 23;
			this.cb_report.Text = "Автоматически сохранять показания в файл \"export.asdp\"";
			this.cb_report.UseVisualStyleBackColor = true;
			// 
			// bt_savereport
			// 
			this.bt_savereport.Image = ((System.Drawing.Image)(resources.GetObject("bt_savereport.Image")));
			this.bt_savereport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bt_savereport.Location = new System.Drawing.Point(748, 5);
			this.bt_savereport.Name = "bt_savereport";
			this.bt_savereport.Size = new System.Drawing.Size(152, 38);
			this.bt_savereport.TabIndex = 22;
			this.bt_savereport.Text = "Сохранить текущие данные";
			this.bt_savereport.UseVisualStyleBackColor = true;
			this.bt_savereport.Visible = false;
			this.bt_savereport.Click += new System.EventHandler(this.Bt_savereportClick);
			// 
			// lb_signal_q_value
			// 
			this.lb_signal_q_value.AutoSize = true;
			this.lb_signal_q_value.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_signal_q_value.ForeColor = System.Drawing.Color.Gray;
			this.lb_signal_q_value.Location = new System.Drawing.Point(482, 8);
			this.lb_signal_q_value.Name = "lb_signal_q_value";
			this.lb_signal_q_value.Size = new System.Drawing.Size(52, 18);
			this.lb_signal_q_value.TabIndex = 21;
			this.lb_signal_q_value.Text = "0 dBm";
			this.lb_signal_q_value.Visible = false;
			// 
			// lb_signal_q
			// 
			this.lb_signal_q.AutoSize = true;
			this.lb_signal_q.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_signal_q.ForeColor = System.Drawing.Color.Gray;
			this.lb_signal_q.Location = new System.Drawing.Point(337, 8);
			this.lb_signal_q.Name = "lb_signal_q";
			this.lb_signal_q.Size = new System.Drawing.Size(136, 18);
			this.lb_signal_q.TabIndex = 20;
			this.lb_signal_q.Text = "Уровень сигнала:";
			// 
			// lb_identificator_meter_value
			// 
			this.lb_identificator_meter_value.AutoSize = true;
			this.lb_identificator_meter_value.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_identificator_meter_value.ForeColor = System.Drawing.Color.Gray;
			this.lb_identificator_meter_value.Location = new System.Drawing.Point(252, 8);
			this.lb_identificator_meter_value.Name = "lb_identificator_meter_value";
			this.lb_identificator_meter_value.Size = new System.Drawing.Size(64, 18);
			this.lb_identificator_meter_value.TabIndex = 19;
			this.lb_identificator_meter_value.Text = "0000000";
			this.lb_identificator_meter_value.Visible = false;
			this.lb_identificator_meter_value.Click += new System.EventHandler(this.Lb_identificator_meter_valueClick);
			// 
			// lb_identificator_meter
			// 
			this.lb_identificator_meter.AutoSize = true;
			this.lb_identificator_meter.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_identificator_meter.ForeColor = System.Drawing.Color.Gray;
			this.lb_identificator_meter.Location = new System.Drawing.Point(9, 8);
			this.lb_identificator_meter.Name = "lb_identificator_meter";
			this.lb_identificator_meter.Size = new System.Drawing.Size(233, 18);
			this.lb_identificator_meter.TabIndex = 18;
			this.lb_identificator_meter.Text = "Серийный номер измерителя:";
			// 
			// gb_currvalues
			// 
			this.gb_currvalues.Controls.Add(this.gb_curr_ns);
			this.gb_currvalues.Controls.Add(this.lb_currworktimevalue);
			this.gb_currvalues.Controls.Add(this.lb_currworktime);
			this.gb_currvalues.Controls.Add(this.lb_currontimevalue);
			this.gb_currvalues.Controls.Add(this.lb_currontime);
			this.gb_currvalues.Controls.Add(this.lb_currvolumeheatvalue);
			this.gb_currvalues.Controls.Add(this.lb_currvolumeheat);
			this.gb_currvalues.Controls.Add(this.lb_currtimevalue);
			this.gb_currvalues.Controls.Add(this.lb_currtime);
			this.gb_currvalues.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_currvalues.Location = new System.Drawing.Point(6, 42);
			this.gb_currvalues.Name = "gb_currvalues";
			this.gb_currvalues.Size = new System.Drawing.Size(437, 527);
			this.gb_currvalues.TabIndex = 16;
			this.gb_currvalues.TabStop = false;
			this.gb_currvalues.Text = "Текущие показания";
			this.gb_currvalues.Visible = false;
			// 
			// gb_curr_ns
			// 
			this.gb_curr_ns.Controls.Add(this.gb_curr_ns_add);
			this.gb_curr_ns.Controls.Add(this.label13);
			this.gb_curr_ns.Controls.Add(this.label12);
			this.gb_curr_ns.Controls.Add(this.label11);
			this.gb_curr_ns.Controls.Add(this.label10);
			this.gb_curr_ns.Controls.Add(this.label9);
			this.gb_curr_ns.Controls.Add(this.label8);
			this.gb_curr_ns.Controls.Add(this.pnl_c_5);
			this.gb_curr_ns.Controls.Add(this.pnl_c_4);
			this.gb_curr_ns.Controls.Add(this.pnl_c_3);
			this.gb_curr_ns.Controls.Add(this.pnl_c_2);
			this.gb_curr_ns.Controls.Add(this.pnl_c_1);
			this.gb_curr_ns.Controls.Add(this.pnl_c_0);
			this.gb_curr_ns.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_curr_ns.Location = new System.Drawing.Point(6, 166);
			this.gb_curr_ns.Name = "gb_curr_ns";
			this.gb_curr_ns.Size = new System.Drawing.Size(425, 356);
			this.gb_curr_ns.TabIndex = 6;
			this.gb_curr_ns.TabStop = false;
			this.gb_curr_ns.Text = "Нештатные ситуации";
			// 
			// gb_curr_ns_add
			// 
			this.gb_curr_ns_add.Controls.Add(this.label18);
			this.gb_curr_ns_add.Controls.Add(this.label17);
			this.gb_curr_ns_add.Controls.Add(this.label16);
			this.gb_curr_ns_add.Controls.Add(this.label15);
			this.gb_curr_ns_add.Controls.Add(this.label14);
			this.gb_curr_ns_add.Controls.Add(this.pnl_c_12);
			this.gb_curr_ns_add.Controls.Add(this.pnl_c_11);
			this.gb_curr_ns_add.Controls.Add(this.pnl_c_10);
			this.gb_curr_ns_add.Controls.Add(this.pnl_c_9);
			this.gb_curr_ns_add.Controls.Add(this.pnl_c_8);
			this.gb_curr_ns_add.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_curr_ns_add.Location = new System.Drawing.Point(6, 200);
			this.gb_curr_ns_add.Name = "gb_curr_ns_add";
			this.gb_curr_ns_add.Size = new System.Drawing.Size(413, 150);
			this.gb_curr_ns_add.TabIndex = 17;
			this.gb_curr_ns_add.TabStop = false;
			// 
			// label18
			// 
			this.label18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label18.Location = new System.Drawing.Point(31, 119);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(326, 20);
			this.label18.TabIndex = 20;
			this.label18.Text = "t1 - t2 < dt";
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label17.Location = new System.Drawing.Point(31, 93);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(326, 20);
			this.label17.TabIndex = 19;
			this.label17.Text = "Короткое замыкание ПТ2";
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label16.Location = new System.Drawing.Point(31, 67);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(326, 20);
			this.label16.TabIndex = 18;
			this.label16.Text = "Обрыв датчика ПТ2";
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label15.Location = new System.Drawing.Point(31, 41);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(326, 20);
			this.label15.TabIndex = 17;
			this.label15.Text = "Короткое замыкание датчика ПТ1";
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label14.Location = new System.Drawing.Point(31, 14);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(326, 20);
			this.label14.TabIndex = 16;
			this.label14.Text = "Обрыв датчика ПТ1";
			// 
			// pnl_c_12
			// 
			this.pnl_c_12.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_12.Location = new System.Drawing.Point(7, 119);
			this.pnl_c_12.Name = "pnl_c_12";
			this.pnl_c_12.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_12.TabIndex = 15;
			// 
			// pnl_c_11
			// 
			this.pnl_c_11.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_11.Location = new System.Drawing.Point(7, 93);
			this.pnl_c_11.Name = "pnl_c_11";
			this.pnl_c_11.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_11.TabIndex = 14;
			// 
			// pnl_c_10
			// 
			this.pnl_c_10.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_10.Location = new System.Drawing.Point(7, 67);
			this.pnl_c_10.Name = "pnl_c_10";
			this.pnl_c_10.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_10.TabIndex = 13;
			// 
			// pnl_c_9
			// 
			this.pnl_c_9.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_9.Location = new System.Drawing.Point(7, 41);
			this.pnl_c_9.Name = "pnl_c_9";
			this.pnl_c_9.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_9.TabIndex = 12;
			// 
			// pnl_c_8
			// 
			this.pnl_c_8.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_8.Location = new System.Drawing.Point(7, 14);
			this.pnl_c_8.Name = "pnl_c_8";
			this.pnl_c_8.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_8.TabIndex = 11;
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label13.Location = new System.Drawing.Point(39, 169);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(326, 33);
			this.label13.TabIndex = 16;
			this.label13.Text = "Принижение нижнего порога по расходу, заданного для универсального выхода №1";
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label12.Location = new System.Drawing.Point(39, 136);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(326, 33);
			this.label12.TabIndex = 15;
			this.label12.Text = "Превышение верхнего порога по расходу, заданного для универсального выхода №1";
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label11.Location = new System.Drawing.Point(39, 111);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(326, 20);
			this.label11.TabIndex = 14;
			this.label11.Text = "Расход больше максимального";
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label10.Location = new System.Drawing.Point(39, 83);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(326, 20);
			this.label10.TabIndex = 13;
			this.label10.Text = "Нет УЗС";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label9.Location = new System.Drawing.Point(39, 55);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(326, 20);
			this.label9.TabIndex = 12;
			this.label9.Text = "Напряжение батареи ниже заданного порога";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label8.Location = new System.Drawing.Point(39, 29);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(326, 20);
			this.label8.TabIndex = 11;
			this.label8.Text = "Аппаратная неисправность прибора";
			// 
			// pnl_c_5
			// 
			this.pnl_c_5.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_5.Location = new System.Drawing.Point(13, 174);
			this.pnl_c_5.Name = "pnl_c_5";
			this.pnl_c_5.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_5.TabIndex = 5;
			// 
			// pnl_c_4
			// 
			this.pnl_c_4.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_4.Location = new System.Drawing.Point(13, 141);
			this.pnl_c_4.Name = "pnl_c_4";
			this.pnl_c_4.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_4.TabIndex = 4;
			// 
			// pnl_c_3
			// 
			this.pnl_c_3.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_3.Location = new System.Drawing.Point(13, 109);
			this.pnl_c_3.Name = "pnl_c_3";
			this.pnl_c_3.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_3.TabIndex = 3;
			// 
			// pnl_c_2
			// 
			this.pnl_c_2.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_2.Location = new System.Drawing.Point(13, 81);
			this.pnl_c_2.Name = "pnl_c_2";
			this.pnl_c_2.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_2.TabIndex = 2;
			// 
			// pnl_c_1
			// 
			this.pnl_c_1.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_1.Location = new System.Drawing.Point(13, 55);
			this.pnl_c_1.Name = "pnl_c_1";
			this.pnl_c_1.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_1.TabIndex = 1;
			// 
			// pnl_c_0
			// 
			this.pnl_c_0.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_0.Location = new System.Drawing.Point(13, 29);
			this.pnl_c_0.Name = "pnl_c_0";
			this.pnl_c_0.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_0.TabIndex = 0;
			// 
			// lb_currworktimevalue
			// 
			this.lb_currworktimevalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currworktimevalue.Location = new System.Drawing.Point(191, 127);
			this.lb_currworktimevalue.Name = "lb_currworktimevalue";
			this.lb_currworktimevalue.Size = new System.Drawing.Size(240, 23);
			this.lb_currworktimevalue.TabIndex = 15;
			this.lb_currworktimevalue.Text = "0000";
			// 
			// lb_currworktime
			// 
			this.lb_currworktime.AutoSize = true;
			this.lb_currworktime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currworktime.Location = new System.Drawing.Point(7, 132);
			this.lb_currworktime.Name = "lb_currworktime";
			this.lb_currworktime.Size = new System.Drawing.Size(140, 32);
			this.lb_currworktime.TabIndex = 14;
			this.lb_currworktime.Text = "Общее время \r\nработы без ошибок:";
			// 
			// lb_currontimevalue
			// 
			this.lb_currontimevalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currontimevalue.Location = new System.Drawing.Point(191, 100);
			this.lb_currontimevalue.Name = "lb_currontimevalue";
			this.lb_currontimevalue.Size = new System.Drawing.Size(240, 22);
			this.lb_currontimevalue.TabIndex = 13;
			this.lb_currontimevalue.Text = "0000";
			// 
			// lb_currontime
			// 
			this.lb_currontime.AutoSize = true;
			this.lb_currontime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currontime.Location = new System.Drawing.Point(7, 104);
			this.lb_currontime.Name = "lb_currontime";
			this.lb_currontime.Size = new System.Drawing.Size(176, 16);
			this.lb_currontime.TabIndex = 12;
			this.lb_currontime.Text = "Общее время наработки:";
			// 
			// lb_currvolumeheatvalue
			// 
			this.lb_currvolumeheatvalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currvolumeheatvalue.Location = new System.Drawing.Point(191, 71);
			this.lb_currvolumeheatvalue.Name = "lb_currvolumeheatvalue";
			this.lb_currvolumeheatvalue.Size = new System.Drawing.Size(240, 23);
			this.lb_currvolumeheatvalue.TabIndex = 11;
			this.lb_currvolumeheatvalue.Text = "0000";
			// 
			// lb_currvolumeheat
			// 
			this.lb_currvolumeheat.AutoSize = true;
			this.lb_currvolumeheat.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currvolumeheat.Location = new System.Drawing.Point(8, 64);
			this.lb_currvolumeheat.Name = "lb_currvolumeheat";
			this.lb_currvolumeheat.Size = new System.Drawing.Size(106, 16);
			this.lb_currvolumeheat.TabIndex = 10;
			this.lb_currvolumeheat.Text = "Объем / Тепло";
			// 
			// lb_currtimevalue
			// 
			this.lb_currtimevalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currtimevalue.Location = new System.Drawing.Point(191, 37);
			this.lb_currtimevalue.Name = "lb_currtimevalue";
			this.lb_currtimevalue.Size = new System.Drawing.Size(199, 23);
			this.lb_currtimevalue.TabIndex = 9;
			this.lb_currtimevalue.Text = "00.00.0000 00:00:00";
			// 
			// lb_currtime
			// 
			this.lb_currtime.AutoSize = true;
			this.lb_currtime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currtime.Location = new System.Drawing.Point(7, 39);
			this.lb_currtime.Name = "lb_currtime";
			this.lb_currtime.Size = new System.Drawing.Size(113, 16);
			this.lb_currtime.TabIndex = 8;
			this.lb_currtime.Text = "Текущее время:";
			// 
			// gb_archvalues
			// 
			this.gb_archvalues.Controls.Add(this.gb_arch_ns);
			this.gb_archvalues.Controls.Add(this.lb_archworktimevalue);
			this.gb_archvalues.Controls.Add(this.lb_archworktime);
			this.gb_archvalues.Controls.Add(this.lb_archontimevalue);
			this.gb_archvalues.Controls.Add(this.lb_archontime);
			this.gb_archvalues.Controls.Add(this.lb_archvolumeheatvalue);
			this.gb_archvalues.Controls.Add(this.lb_archvolumeheat);
			this.gb_archvalues.Controls.Add(this.lb_archtimevalue);
			this.gb_archvalues.Controls.Add(this.lb_archtime);
			this.gb_archvalues.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_archvalues.Location = new System.Drawing.Point(451, 43);
			this.gb_archvalues.Name = "gb_archvalues";
			this.gb_archvalues.Size = new System.Drawing.Size(449, 527);
			this.gb_archvalues.TabIndex = 17;
			this.gb_archvalues.TabStop = false;
			this.gb_archvalues.Text = "Показания последней архивной записи";
			this.gb_archvalues.Visible = false;
			// 
			// gb_arch_ns
			// 
			this.gb_arch_ns.Controls.Add(this.gb_arch_ns_add);
			this.gb_arch_ns.Controls.Add(this.label24);
			this.gb_arch_ns.Controls.Add(this.label25);
			this.gb_arch_ns.Controls.Add(this.label26);
			this.gb_arch_ns.Controls.Add(this.label27);
			this.gb_arch_ns.Controls.Add(this.label28);
			this.gb_arch_ns.Controls.Add(this.label29);
			this.gb_arch_ns.Controls.Add(this.pnl_a_5);
			this.gb_arch_ns.Controls.Add(this.pnl_a_4);
			this.gb_arch_ns.Controls.Add(this.pnl_a_3);
			this.gb_arch_ns.Controls.Add(this.pnl_a_2);
			this.gb_arch_ns.Controls.Add(this.pnl_a_1);
			this.gb_arch_ns.Controls.Add(this.pnl_a_0);
			this.gb_arch_ns.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_arch_ns.Location = new System.Drawing.Point(6, 166);
			this.gb_arch_ns.Name = "gb_arch_ns";
			this.gb_arch_ns.Size = new System.Drawing.Size(437, 356);
			this.gb_arch_ns.TabIndex = 24;
			this.gb_arch_ns.TabStop = false;
			this.gb_arch_ns.Text = "Нештатные ситуации";
			// 
			// gb_arch_ns_add
			// 
			this.gb_arch_ns_add.Controls.Add(this.label19);
			this.gb_arch_ns_add.Controls.Add(this.label20);
			this.gb_arch_ns_add.Controls.Add(this.label21);
			this.gb_arch_ns_add.Controls.Add(this.label22);
			this.gb_arch_ns_add.Controls.Add(this.label23);
			this.gb_arch_ns_add.Controls.Add(this.pnl_a_12);
			this.gb_arch_ns_add.Controls.Add(this.pnl_a_11);
			this.gb_arch_ns_add.Controls.Add(this.pnl_a_10);
			this.gb_arch_ns_add.Controls.Add(this.pnl_a_9);
			this.gb_arch_ns_add.Controls.Add(this.pnl_a_8);
			this.gb_arch_ns_add.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_arch_ns_add.Location = new System.Drawing.Point(6, 200);
			this.gb_arch_ns_add.Name = "gb_arch_ns_add";
			this.gb_arch_ns_add.Size = new System.Drawing.Size(425, 150);
			this.gb_arch_ns_add.TabIndex = 17;
			this.gb_arch_ns_add.TabStop = false;
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label19.Location = new System.Drawing.Point(31, 119);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(326, 20);
			this.label19.TabIndex = 20;
			this.label19.Text = "t1 - t2 < dt";
			// 
			// label20
			// 
			this.label20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label20.Location = new System.Drawing.Point(31, 93);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(326, 20);
			this.label20.TabIndex = 19;
			this.label20.Text = "Короткое замыкание ПТ2";
			// 
			// label21
			// 
			this.label21.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label21.Location = new System.Drawing.Point(31, 67);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(326, 20);
			this.label21.TabIndex = 18;
			this.label21.Text = "Обрыв датчика ПТ2";
			// 
			// label22
			// 
			this.label22.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label22.Location = new System.Drawing.Point(31, 41);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(326, 20);
			this.label22.TabIndex = 17;
			this.label22.Text = "Короткое замыкание датчика ПТ1";
			// 
			// label23
			// 
			this.label23.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label23.Location = new System.Drawing.Point(31, 14);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(326, 20);
			this.label23.TabIndex = 16;
			this.label23.Text = "Обрыв датчика ПТ1";
			// 
			// pnl_a_12
			// 
			this.pnl_a_12.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_12.Location = new System.Drawing.Point(7, 119);
			this.pnl_a_12.Name = "pnl_a_12";
			this.pnl_a_12.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_12.TabIndex = 15;
			// 
			// pnl_a_11
			// 
			this.pnl_a_11.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_11.Location = new System.Drawing.Point(7, 93);
			this.pnl_a_11.Name = "pnl_a_11";
			this.pnl_a_11.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_11.TabIndex = 14;
			// 
			// pnl_a_10
			// 
			this.pnl_a_10.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_10.Location = new System.Drawing.Point(7, 67);
			this.pnl_a_10.Name = "pnl_a_10";
			this.pnl_a_10.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_10.TabIndex = 13;
			// 
			// pnl_a_9
			// 
			this.pnl_a_9.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_9.Location = new System.Drawing.Point(7, 41);
			this.pnl_a_9.Name = "pnl_a_9";
			this.pnl_a_9.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_9.TabIndex = 12;
			// 
			// pnl_a_8
			// 
			this.pnl_a_8.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_8.Location = new System.Drawing.Point(7, 14);
			this.pnl_a_8.Name = "pnl_a_8";
			this.pnl_a_8.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_8.TabIndex = 11;
			// 
			// label24
			// 
			this.label24.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label24.Location = new System.Drawing.Point(39, 169);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(326, 33);
			this.label24.TabIndex = 16;
			this.label24.Text = "Принижение нижнего порога по расходу, заданного для универсального выхода №1";
			// 
			// label25
			// 
			this.label25.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label25.Location = new System.Drawing.Point(39, 136);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(326, 33);
			this.label25.TabIndex = 15;
			this.label25.Text = "Превышение верхнего порога по расходу, заданного для универсального выхода №1";
			// 
			// label26
			// 
			this.label26.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label26.Location = new System.Drawing.Point(39, 111);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(326, 20);
			this.label26.TabIndex = 14;
			this.label26.Text = "Расход больше максимального";
			// 
			// label27
			// 
			this.label27.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label27.Location = new System.Drawing.Point(39, 83);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(326, 20);
			this.label27.TabIndex = 13;
			this.label27.Text = "Нет УЗС";
			// 
			// label28
			// 
			this.label28.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label28.Location = new System.Drawing.Point(39, 55);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(326, 20);
			this.label28.TabIndex = 12;
			this.label28.Text = "Напряжение батареи ниже заданного порога";
			// 
			// label29
			// 
			this.label29.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label29.Location = new System.Drawing.Point(39, 29);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(326, 20);
			this.label29.TabIndex = 11;
			this.label29.Text = "Аппаратная неисправность прибора";
			// 
			// pnl_a_5
			// 
			this.pnl_a_5.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_5.Location = new System.Drawing.Point(13, 174);
			this.pnl_a_5.Name = "pnl_a_5";
			this.pnl_a_5.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_5.TabIndex = 5;
			// 
			// pnl_a_4
			// 
			this.pnl_a_4.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_4.Location = new System.Drawing.Point(13, 141);
			this.pnl_a_4.Name = "pnl_a_4";
			this.pnl_a_4.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_4.TabIndex = 4;
			// 
			// pnl_a_3
			// 
			this.pnl_a_3.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_3.Location = new System.Drawing.Point(13, 109);
			this.pnl_a_3.Name = "pnl_a_3";
			this.pnl_a_3.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_3.TabIndex = 3;
			// 
			// pnl_a_2
			// 
			this.pnl_a_2.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_2.Location = new System.Drawing.Point(13, 81);
			this.pnl_a_2.Name = "pnl_a_2";
			this.pnl_a_2.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_2.TabIndex = 2;
			// 
			// pnl_a_1
			// 
			this.pnl_a_1.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_1.Location = new System.Drawing.Point(13, 55);
			this.pnl_a_1.Name = "pnl_a_1";
			this.pnl_a_1.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_1.TabIndex = 1;
			// 
			// pnl_a_0
			// 
			this.pnl_a_0.BackColor = System.Drawing.Color.Gray;
			this.pnl_a_0.Location = new System.Drawing.Point(13, 29);
			this.pnl_a_0.Name = "pnl_a_0";
			this.pnl_a_0.Size = new System.Drawing.Size(20, 20);
			this.pnl_a_0.TabIndex = 0;
			// 
			// lb_archworktimevalue
			// 
			this.lb_archworktimevalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archworktimevalue.Location = new System.Drawing.Point(191, 127);
			this.lb_archworktimevalue.Name = "lb_archworktimevalue";
			this.lb_archworktimevalue.Size = new System.Drawing.Size(252, 23);
			this.lb_archworktimevalue.TabIndex = 23;
			this.lb_archworktimevalue.Text = "0000";
			// 
			// lb_archworktime
			// 
			this.lb_archworktime.AutoSize = true;
			this.lb_archworktime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archworktime.Location = new System.Drawing.Point(8, 132);
			this.lb_archworktime.Name = "lb_archworktime";
			this.lb_archworktime.Size = new System.Drawing.Size(187, 16);
			this.lb_archworktime.TabIndex = 22;
			this.lb_archworktime.Text = "Время работы без ошибок:";
			// 
			// lb_archontimevalue
			// 
			this.lb_archontimevalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archontimevalue.Location = new System.Drawing.Point(191, 99);
			this.lb_archontimevalue.Name = "lb_archontimevalue";
			this.lb_archontimevalue.Size = new System.Drawing.Size(252, 23);
			this.lb_archontimevalue.TabIndex = 21;
			this.lb_archontimevalue.Text = "0000";
			// 
			// lb_archontime
			// 
			this.lb_archontime.AutoSize = true;
			this.lb_archontime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archontime.Location = new System.Drawing.Point(8, 102);
			this.lb_archontime.Name = "lb_archontime";
			this.lb_archontime.Size = new System.Drawing.Size(128, 16);
			this.lb_archontime.TabIndex = 20;
			this.lb_archontime.Text = "Время наработки:";
			// 
			// lb_archvolumeheatvalue
			// 
			this.lb_archvolumeheatvalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archvolumeheatvalue.Location = new System.Drawing.Point(191, 71);
			this.lb_archvolumeheatvalue.Name = "lb_archvolumeheatvalue";
			this.lb_archvolumeheatvalue.Size = new System.Drawing.Size(252, 23);
			this.lb_archvolumeheatvalue.TabIndex = 19;
			this.lb_archvolumeheatvalue.Text = "0000";
			// 
			// lb_archvolumeheat
			// 
			this.lb_archvolumeheat.AutoSize = true;
			this.lb_archvolumeheat.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archvolumeheat.Location = new System.Drawing.Point(8, 75);
			this.lb_archvolumeheat.Name = "lb_archvolumeheat";
			this.lb_archvolumeheat.Size = new System.Drawing.Size(106, 16);
			this.lb_archvolumeheat.TabIndex = 18;
			this.lb_archvolumeheat.Text = "Объем / Тепло";
			// 
			// lb_archtimevalue
			// 
			this.lb_archtimevalue.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archtimevalue.Location = new System.Drawing.Point(191, 37);
			this.lb_archtimevalue.Name = "lb_archtimevalue";
			this.lb_archtimevalue.Size = new System.Drawing.Size(199, 23);
			this.lb_archtimevalue.TabIndex = 17;
			this.lb_archtimevalue.Text = "00.00.0000 00:00:00";
			// 
			// lb_archtime
			// 
			this.lb_archtime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_archtime.Location = new System.Drawing.Point(8, 21);
			this.lb_archtime.Name = "lb_archtime";
			this.lb_archtime.Size = new System.Drawing.Size(168, 48);
			this.lb_archtime.TabIndex = 16;
			this.lb_archtime.Text = "Время последней месячной архивной записи:";
			// 
			// gb_currvalues_turntable
			// 
			this.gb_currvalues_turntable.Controls.Add(this.lb_curr_ext_id);
			this.gb_currvalues_turntable.Controls.Add(this.label34);
			this.gb_currvalues_turntable.Controls.Add(this.groupBox2);
			this.gb_currvalues_turntable.Controls.Add(this.lb_currworktimevalue_t);
			this.gb_currvalues_turntable.Controls.Add(this.label46);
			this.gb_currvalues_turntable.Controls.Add(this.lb_currontimevalue_t);
			this.gb_currvalues_turntable.Controls.Add(this.label48);
			this.gb_currvalues_turntable.Controls.Add(this.lb_currvolumevalue_t);
			this.gb_currvalues_turntable.Controls.Add(this.label50);
			this.gb_currvalues_turntable.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_currvalues_turntable.Location = new System.Drawing.Point(6, 42);
			this.gb_currvalues_turntable.Name = "gb_currvalues_turntable";
			this.gb_currvalues_turntable.Size = new System.Drawing.Size(437, 249);
			this.gb_currvalues_turntable.TabIndex = 24;
			this.gb_currvalues_turntable.TabStop = false;
			this.gb_currvalues_turntable.Text = "Текущие показания";
			this.gb_currvalues_turntable.Visible = false;
			// 
			// lb_curr_ext_id
			// 
			this.lb_curr_ext_id.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_curr_ext_id.Location = new System.Drawing.Point(191, 34);
			this.lb_curr_ext_id.Name = "lb_curr_ext_id";
			this.lb_curr_ext_id.Size = new System.Drawing.Size(240, 23);
			this.lb_curr_ext_id.TabIndex = 17;
			this.lb_curr_ext_id.Text = "0000";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label34.Location = new System.Drawing.Point(7, 36);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(51, 16);
			this.label34.TabIndex = 16;
			this.label34.Text = "Номер";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label44);
			this.groupBox2.Controls.Add(this.pnl_c_1_t);
			this.groupBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.groupBox2.Location = new System.Drawing.Point(6, 163);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(425, 59);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Нештатные ситуации";
			// 
			// label44
			// 
			this.label44.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label44.Location = new System.Drawing.Point(39, 29);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(326, 20);
			this.label44.TabIndex = 11;
			this.label44.Text = "Аппаратная неисправность прибора";
			// 
			// pnl_c_1_t
			// 
			this.pnl_c_1_t.BackColor = System.Drawing.Color.Gray;
			this.pnl_c_1_t.Location = new System.Drawing.Point(13, 29);
			this.pnl_c_1_t.Name = "pnl_c_1_t";
			this.pnl_c_1_t.Size = new System.Drawing.Size(20, 20);
			this.pnl_c_1_t.TabIndex = 0;
			// 
			// lb_currworktimevalue_t
			// 
			this.lb_currworktimevalue_t.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currworktimevalue_t.Location = new System.Drawing.Point(191, 124);
			this.lb_currworktimevalue_t.Name = "lb_currworktimevalue_t";
			this.lb_currworktimevalue_t.Size = new System.Drawing.Size(240, 23);
			this.lb_currworktimevalue_t.TabIndex = 15;
			this.lb_currworktimevalue_t.Text = "0000";
			// 
			// label46
			// 
			this.label46.AutoSize = true;
			this.label46.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label46.Location = new System.Drawing.Point(7, 129);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(140, 32);
			this.label46.TabIndex = 14;
			this.label46.Text = "Общее время \r\nработы без ошибок:";
			// 
			// lb_currontimevalue_t
			// 
			this.lb_currontimevalue_t.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currontimevalue_t.Location = new System.Drawing.Point(191, 97);
			this.lb_currontimevalue_t.Name = "lb_currontimevalue_t";
			this.lb_currontimevalue_t.Size = new System.Drawing.Size(240, 22);
			this.lb_currontimevalue_t.TabIndex = 13;
			this.lb_currontimevalue_t.Text = "0000";
			// 
			// label48
			// 
			this.label48.AutoSize = true;
			this.label48.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label48.Location = new System.Drawing.Point(7, 101);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(176, 16);
			this.label48.TabIndex = 12;
			this.label48.Text = "Общее время наработки:";
			// 
			// lb_currvolumevalue_t
			// 
			this.lb_currvolumevalue_t.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.lb_currvolumevalue_t.Location = new System.Drawing.Point(191, 68);
			this.lb_currvolumevalue_t.Name = "lb_currvolumevalue_t";
			this.lb_currvolumevalue_t.Size = new System.Drawing.Size(240, 23);
			this.lb_currvolumevalue_t.TabIndex = 11;
			this.lb_currvolumevalue_t.Text = "0000";
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this.label50.Location = new System.Drawing.Point(6, 70);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(54, 16);
			this.label50.TabIndex = 10;
			this.label50.Text = "Объем";
			// 
			// timerKillLostDevice
			// 
			this.timerKillLostDevice.Interval = 5000;
			this.timerKillLostDevice.Tick += new System.EventHandler(this.TimerKillLostDeviceTick);
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// cbkj2Gcal
			// 
			this.cbkj2Gcal.AutoSize = true;
			this.cbkj2Gcal.Checked = true;
			this.cbkj2Gcal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbkj2Gcal.Location = new System.Drawing.Point(302, 26);
			this.cbkj2Gcal.Name = "cbkj2Gcal";
			this.cbkj2Gcal.Size = new System.Drawing.Size(147, 17);
			this.cbkj2Gcal.TabIndex = 2;
			this.cbkj2Gcal.Text = "переводить кДж в Гкал";
			this.cbkj2Gcal.UseVisualStyleBackColor = true;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(918, 602);
			this.Controls.Add(this.tc_main);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(934, 641);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Монитор wMBus";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormFormClosed);
			this.tc_main.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.gb_connectionstatus.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb_logo)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.gb_available_meter.ResumeLayout(false);
			this.gb_answer.ResumeLayout(false);
			this.gb_answer.PerformLayout();
			this.gb_commands.ResumeLayout(false);
			this.gb_meterid.ResumeLayout(false);
			this.gb_meterid.PerformLayout();
			this.gb_encryptionkey.ResumeLayout(false);
			this.gb_encryptionkey.PerformLayout();
			this.gb_identificator.ResumeLayout(false);
			this.gb_identificator.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.gb_find_meter.ResumeLayout(false);
			this.gb_find_meter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeoutToKill)).EndInit();
			this.gb_meter.ResumeLayout(false);
			this.gb_meter.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.gb_currvalues.ResumeLayout(false);
			this.gb_currvalues.PerformLayout();
			this.gb_curr_ns.ResumeLayout(false);
			this.gb_curr_ns_add.ResumeLayout(false);
			this.gb_archvalues.ResumeLayout(false);
			this.gb_archvalues.PerformLayout();
			this.gb_arch_ns.ResumeLayout(false);
			this.gb_arch_ns_add.ResumeLayout(false);
			this.gb_currvalues_turntable.ResumeLayout(false);
			this.gb_currvalues_turntable.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
