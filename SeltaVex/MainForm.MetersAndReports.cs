/*
 * Tracks wM-Bus meters that answer the module, connects a chosen meter, and exports received
 * reports to files. NewMeterAnswer makes every control update through Invoke, so it can be called
 * from a thread other than the UI thread. Each row in the found-meters list keeps its last-heard
 * time in Tag, and TimerKillLostDeviceTick drops rows that are older than timeoutToKill seconds.
 * Both connect paths first clear telegrams and then send the remove-all-meters command before any
 * meter is added. Reports in CurrentReport are appended as semicolon-separated lines to a CSV file
 * per device, and SaveDataToXML appends raw responses to export.asdp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using WMBus;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeltaVex
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Quality is shown negated as dBm, so a Quality of 85 prints as "-85". The first block
		/// runs only for an identificator whose hex text is not yet in the combo box, so a meter is
		/// announced once until that list is cleared.
		/// </summary>
		void	NewMeterAnswer(wMBusModule.Confirmation_LocalDataStruct 	Data, wMBusModule.IdentificatorStruct 					Address, byte Quality)
		{
			if(!cb_available_meter.Items.Contains	(Utils.ConvertByteArrayToHexString(Address._Identificator)))
			{
				cb_available_meter.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{cb_available_meter.Items.Add(Utils.ConvertByteArrayToHexString(Address._Identificator));
			}));
				tb_answer.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{tb_answer.AppendText("Доступен новый измеритель c уровнем сигнала [" + (Quality * (-1)).ToString() + " dBm]:"+Environment.NewLine);
			}));
				tb_answer.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{tb_answer.AppendText(" Адрес: ["      + BitConverter.ToString(Address._Identificator) + "]" + Environment.NewLine);
			}));
				tb_answer.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{tb_answer.AppendText(" Сериный номер: ["      + BitConverter.ToString(Address._IdentNumber) + "]" + Environment.NewLine);
			}));
				tb_answer.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{tb_answer.AppendText(" Версия: [" + Address._Version.ToString()  + "]" + Environment.NewLine);
			}));
				tb_answer.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{tb_answer.AppendText(" Тип: [" + Address._Type.ToStringXTranslate()      + "]" + Environment.NewLine);
			}));
				tb_answer.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{tb_answer.AppendText("Для подключения к нему, выберите его в списке \"Найденные измерители\"" + Environment.NewLine);
			}));
				// Items.Add appends at the end, so this selects the first entry in the combo box,
				// which is not always the meter just added.
				cb_available_meter.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{cb_available_meter.SelectedIndex = 0;
			}));
			}

			// The row text is the serial number as hex when IsNewManufIdent is true for the
			// identificator. Otherwise it is the identificator bytes read as a UInt32 from offset
			// 2, printed in decimal.
			ListViewItem	lv_item = new ListViewItem(VzljotwMBusDevices.IsNewManufIdent(Address._Identificator) ? Utils.ConvertByteArrayToHexString(Address._IdentNumber) : Utils.BytesToUInt32(Address._Identificator, 2).ToString());
			
			// Name holds the full hex identificator and is the key that Items.Find matches below,
			// so each identificator gets only one row.
			lv_item.Name = Utils.ConvertByteArrayToHexString(Address._Identificator);
			
			// A devices entry matches on manufacturer ID (read as a UInt16 from offset 0), type
			// and version, and its Item4 becomes the displayed name. With no match, the translated
			// type code is shown instead.
			if(VzljotwMBusDevices.devices.Any(device => device.Item1 == Utils.BytesToUInt16(Address._ManufacturerID, 0) && device.Item2 == Address._Type && device.Item3 == Address._Version))
			{
				lv_item.SubItems.Add(VzljotwMBusDevices.devices.First(device => device.Item1 == Utils.BytesToUInt16(Address._ManufacturerID, 0) && device.Item2 == Address._Type && device.Item3 == Address._Version).Item4);
			}
			else
			{
				lv_item.SubItems.Add(Address._Type.ToStringXTranslate());
			}
			// Subitem layout: 0 is the number, 1 is the name, 2 is left blank and is cleared again
			// on connect, 3 is the last-heard time and 4 is the signal level.
			lv_item.SubItems.Add("");
			lv_item.SubItems.Add("");
			lv_item.SubItems.Add((Quality * (-1)).ToString());
			
			// Find runs on the UI thread inside Invoke, with searchAllSubItems false, so it
			// compares only the Name key.
			this.lv_find_meter.Invoke(new System.Windows.Forms.MethodInvoker(()	=>	{ListViewItem[]	foundItems	= this.lv_find_meter.Items.Find(lv_item.Name, false);
				
				// A new row gets its Tag right after it is added. TimerKillLostDeviceTick casts
				// every Tag to DateTime, so a row added without a Tag would make that cast fail.
				if(foundItems.Length < 1)
				{
					lv_find_meter.Items.Add(lv_item);									// Add meter
					lv_item.Tag = DateTime.Now;											// Create Live Time record
					lv_item.SubItems[3].Text = ((DateTime)lv_item.Tag).ToString();		// Out time
				}
				else
				{
					// Mark Online
					foreach(ListViewItem i in foundItems)
					{
						i.Tag = DateTime.Now;											// Create Live Time record
						i.SubItems[3].Text = ((DateTime)i.Tag).ToString();				// Out time
						i.SubItems[4].Text = (Quality * (-1)).ToString();				// Out quality
					}
				}
				
			}));
			
		}
		
		/// <summary>
		/// Clears only the combo box of announced meters. Rows in the found-meters list and meters
		/// already added to the module are kept.
		/// </summary>
		void Bt_clear_available_meterClick(object sender, 	EventArgs e)
		{
			cb_available_meter.Items.Clear();
		}
		
		void Cb_available_meterSelectedIndexChanged(object sender, 	EventArgs e)
		{
			
		}
		
		/// <summary>
		/// The bool returned by Cmd_RemoveMeterDevice only decides which message is appended. A
		/// null wMBusMod is reported as having no connection.
		/// </summary>
		void Bt_removeallmeterdeviceClick(object sender,	EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Удалить все измерители]. ");
			if(wMBusMod != null)
			{
				if(wMBusMod.Cmd_RemoveMeterDevice(Utils.ConvertHexStringToByteArray("FF-FF")))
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
		/// Does nothing when no identificator is entered. Both the identificator and the encryption
		/// key are parsed as hex text, and no third argument is passed.
		/// </summary>
		void Bt_availablemeter_addClick(object sender,	EventArgs e)
		{
			if(cb_available_meter.Text.Length > 0)
			{
				tb_answer.AppendText(string.Format("Отправляем команду [Добавить измеритель с идентификатором и ключом шифрования]: [{0}] [{1}]. ", cb_available_meter.Text, tb_enc_key.Text));
				if(wMBusMod != null)
				{
					if(wMBusMod.Cmd_AddMeterDevice(Utils.ConvertHexStringToByteArray(cb_available_meter.Text), Utils.ConvertHexStringToByteArray(tb_enc_key.Text), null))
					{
						tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
						// On success the identificator is removed from the combo box. It comes
						// back only if NewMeterAnswer sees that meter again.
						cb_available_meter.Items.Remove(cb_available_meter.Text);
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
		}
		
		/// <summary>
		/// Checks the meter type and a decimal serial number, hides the result panels, clears
		/// telegrams and removes all meters. It then fills the address boxes tb_ad1 to tb_ad4 and
		/// sends the add command last.
		/// </summary>
		void Bt_meter_connectClick(object sender,	EventArgs e)
		{
			if(cb_meter_type.Text.Length == 0)
			{
				MessageBox.Show("Выберите тип подключаемого измерителя");
				return;
			}
			UInt32			serialNumber;
			if(!UInt32.TryParse(tb_meter_serial.Text, out serialNumber))
			{
				MessageBox.Show("Содержимое поля \"Серийный номер\" должно быть числом!");
				return;
			}
			gb_currvalues.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{gb_currvalues.Visible = false;
			}));
			gb_archvalues.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{gb_archvalues.Visible = false;
			}));
			gb_currvalues_turntable.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{gb_currvalues_turntable.Visible = false;
			}));
			bt_savereport.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{bt_savereport.Visible = false;
			}));
			lb_identificator_meter_value.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{lb_identificator_meter_value.Visible = false;
			}));
			lb_signal_q_value.Invoke(new System.Windows.Forms.MethodInvoker(()	=>{lb_signal_q_value.Visible = false;
			}));
			
			Bt_clean_telegramsClick(sender, e);
			Bt_removeallmeterdeviceClick(sender, e);
			// Blocks the calling thread, here the UI thread, for two seconds between the removal
			// and building the new address.
			Thread.Sleep(2000);
			
			tb_ad1.Text			= "5B4C";
			// The serial is padded to at least 8 decimal digits, and those digits are then read as
			// hex nibbles: 12345 becomes "00012345", which gives the bytes 00 01 23 45. Serials
			// above 99999999 give more than 8 digits.
			tb_ad2.Text			= Utils.ConvertByteArrayToHexString(Utils.ConvertHexStringToByteArray(string.Format("{0:d8}", serialNumber)));
			// Sets type and version bytes for each meter type; for example "ТСР-К" gives 23 and
			// 04. Any type not listed falls to the default, which uses the same values as
			// "УРСВ-011".
			switch(cb_meter_type.Text)
			{
				case "УРСВ-011":
					tb_ad3.Text	= "24";
					tb_ad4.Text	= "07";
					break;
				case "УРСВ-311":
					tb_ad3.Text	= "23";
					tb_ad4.Text = "07";
					break;
				case "ТСР-К":
					tb_ad3.Text	= "23";
					tb_ad4.Text = "04";
					break;
				case "УС-1":
					tb_ad3.Text	= "26";
					tb_ad4.Text = "07";
					break;
				default:
					tb_ad3.Text = "24";
					tb_ad4.Text = "07";
					break;
			}
			
			// Blanks column 2 of every found row. It also appends one space to the identificator
			// label for each row.
			foreach(ListViewItem litem in lv_find_meter.Items)
			{
				litem.SubItems[2].Text = "";
				lb_identificator_meter_value.Text += " ";
			}
			
			// Called only after all four address boxes have been filled above.
			Bt_addmeterdevicewithkeyClick(sender, e);
		}
		
		/// <summary>
		/// Empties the found-meters list. Rows reappear as meters answer again through
		/// NewMeterAnswer.
		/// </summary>
		void	Bt_find_meter_clearClick(object sender,	EventArgs e)
		{
			lv_find_meter.Items.Clear();
		}
		
		/// <summary>
		/// Only sets needAddMeter and sends the clear and remove commands. No add command is sent
		/// in this method.
		/// </summary>
		void	Bt_find_meter_connectClick(object sender,	EventArgs e)
		{
			needAddMeter = true;
			Bt_clean_telegramsClick(sender, e);
			Bt_removeallmeterdeviceClick(sender, e);
		}
		
		/// <summary>
		/// A double-click on the list works the same as the connect button.
		/// </summary>
		void	Lv_find_meterDoubleClick(object sender,	EventArgs e)
		{
			Bt_find_meter_connectClick(sender, e);
		}
		
		/// <summary>
		/// The rows are copied into an array first, because removing items while enumerating
		/// lv_find_meter.Items would break the enumeration. For example, with timeoutToKill at 30,
		/// a row last heard at 12:00:00 is removed on the first tick after 12:00:30.
		/// </summary>
		void TimerKillLostDeviceTick(object sender,	EventArgs e)
		{
			ListViewItem[]	rows = new ListViewItem[lv_find_meter.Items.Count]; 
			lv_find_meter.Items.CopyTo(rows, 0);
				
			foreach(ListViewItem i in rows)
			{
				if(((DateTime)i.Tag) < DateTime.Now - TimeSpan.FromSeconds(timeoutToKill))
				{	// Remove
					lv_find_meter.Items.Remove(i);
				}
			}
		}
		
		void NumericUpDownTimeoutToKillValueChanged(object sender,	EventArgs e)
		{
			// Decimal.ToUInt16 truncates the fraction and throws OverflowException for values
			// outside 0 to 65535.
			timeoutToKill = Decimal.ToUInt16(nudTimeoutToKill.Value);
		}
		
		void Pb_logoDoubleClick(object sender,	EventArgs e)
		{
			// Moves the tab page between the visible tab control and the hidden one, so each
			// double-click on the logo shows or hides it.
			tabPage2.Parent = tabPage2.Parent == tc_hide ? tc_main : tc_hide;
		}
		
		/// <summary>
		/// Prints the report fields one per line with no labels. They follow the column order of
		/// the default CSV header, from the receive time up to current NS11.
		/// </summary>
		void Bt_viewreportClick(object sender,	EventArgs e)
		{
			tb_answer.AppendText("*** Данные для отчета ***" + Environment.NewLine);
			
			tb_answer.AppendText("" + CurrentReport.DateTimeReceive + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.Ident + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.SignalLevel + Environment.NewLine);
			
			tb_answer.AppendText("" + CurrentReport.CurrentData.DateTime + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.Q_W + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.WorkTime + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.WorkTimeWOError + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS1 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS2 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS3 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS4 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS5 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS6 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS7 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS8 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS9 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS10 + Environment.NewLine);
			tb_answer.AppendText("" + CurrentReport.CurrentData.NS11 + Environment.NewLine);
		}
		
		void Bt_savereportClick(object sender,	EventArgs e)
		{
			// Does nothing when no device info has been received for the current report.
			if(CurrentReport.DeviceType == wMBusModule.DeviceTypeCode.NoDeviceInfo)
			{
				return;
			}
			
			// Each device name has its own CSV file in the application folder, and every save adds
			// one line to it.
			string	filename	= Application.StartupPath + "\\export_" + CurrentReport.DeviceName + ".csv";
			
			try
			{
				// With append set to true, StreamWriter creates a missing file. The length is then
				// read from disk before anything is flushed, so a new or empty file gets a header
				// first.
				using(StreamWriter	file = new StreamWriter(filename, true, Encoding.UTF8))
				{
					
					if(new FileInfo(filename).Length == 0) // Add header
					{
						// The header is chosen by device type first (Thermal) and then by Version
						// 0x26; anything else gets the default header.
						if(CurrentReport.DeviceType == wMBusModule.DeviceTypeCode.Thermal)
						{	// new header for PELVOMEX
							file.WriteLine("Дата/время получения данных;" +
							               "Идентификатор;" +
							               "Уровень сигнала;" +
							               "Дата/время текущие;" +
							               "Тепло текущее;" +
							               "Общее время наработки текущее;" +
							               "Общее время работы без ошибок текущее;" +
							               "НС1 текущая;" +
							               "НС2 текущая;" +
							               "НС3 текущая;" +
							               "НС4 текущая;" +
							               "НС5 текущая;" +
							               "НС6 текущая;" +
							               "НС7 текущая;" +
							               "НС8 текущая;" +
							               "НС9 текущая;" +
							               "НС10 текущая;" +
							               "НС11 текущая;" +
							               "Дата/время последней месячной архивной записи;" +
							               "Тепло арх. записи;" +
							               "Время наработки арх. записи;" +
							               "Время работы без ошибок арх. записи;" +
							               "НС1 арх. записи;" +
							               "НС2 арх. записи;" +
							               "НС3 арх. записи;" +
							               "НС4 арх. записи;" +
							               "НС5 арх. записи;" +
							               "НС6 арх. записи;" +
							               "НС7 арх. записи;" +
							               "НС8 арх. записи;" +
							               "НС9 арх. записи;" +
							               "НС10 арх. записи;" +
							               "НС11 арх. записи;"
							              );
						}
						else if(CurrentReport.Version == 0x26)
						{	// for old device
							file.WriteLine("Дата/время получения данных;" +
							               "Идентификатор;" +
							               "Уровень сигнала;" +
							               "Объем текущий;" +
							               "Объем текущий обратный;" +
							               "Общее время наработки текущее;" +
							               "Общее время работы без ошибок текущее;" +
							               "НС1 текущая;" +
							               "Номер;"
							              );
						}
						else
						{	// default
							file.WriteLine("Дата/время получения данных;" +
							               "Идентификатор;" +
							               "Уровень сигнала;" +
							               "Дата/время текущие;" +
							               "Объем текущий;" +
							               "Общее время наработки текущее;" +
							               "Общее время работы без ошибок текущее;" +
							               "НС1 текущая;" +
							               "НС2 текущая;" +
							               "НС3 текущая;" +
							               "НС4 текущая;" +
							               "НС5 текущая;" +
							               "НС6 текущая;" +
							               "НС7 текущая;" +
							               "НС8 текущая;" +
							               "НС9 текущая;" +
							               "НС10 текущая;" +
							               "НС11 текущая;" +
							               "Дата/время последней месячной архивной записи;" +
							               "Объем арх. записи;" +
							               "Время наработки арх. записи;" +
							               "Время работы без ошибок арх. записи;" +
							               "НС1 арх. записи;" +
							               "НС2 арх. записи;" +
							               "НС3 арх. записи;" +
							               "НС4 арх. записи;" +
							               "НС5 арх. записи;" +
							               "НС6 арх. записи;" +
							               "НС7 арх. записи;" +
							               "НС8 арх. записи;" +
							               "НС9 арх. записи;" +
							               "НС10 арх. записи;" +
							               "НС11 арх. записи;"
							              );
						}
					}
					
					// The data row depends only on Version. The 0x26 row has nine fields, in the
					// same order as the nine-column header above, and ends with FullIdentificator.
					if(CurrentReport.Version == 0x26)
					{	// for old device
						file.WriteLine(CurrentReport.DateTimeReceive + ";" +
						               CurrentReport.Ident + ";" +
						               CurrentReport.SignalLevel + ";" +
						               CurrentReport.CurrentData.Q_W + ";" +
						               CurrentReport.CurrentData.Q_minus + ";" +
						               CurrentReport.CurrentData.WorkTime + ";" +
						               CurrentReport.CurrentData.WorkTimeWOError + ";" +
						               (CurrentReport.CurrentData.NS1 ? "есть" : "нет") + ";" +
						               CurrentReport.CurrentData.FullIdentificator + ";"
						              );
					}
					else
					{	// default
						// Each NSx flag is written as "есть" for true and "нет" for false. The 33
						// fields follow the default header: current values, then the last monthly
						// archive record. Every line ends with a trailing semicolon.
						file.WriteLine(CurrentReport.DateTimeReceive + ";" +
						               CurrentReport.Ident + ";" +
						               CurrentReport.SignalLevel + ";" +
						               CurrentReport.CurrentData.DateTime + ";" +
						               CurrentReport.CurrentData.Q_W + ";" +
						               CurrentReport.CurrentData.WorkTime + ";" +
						               CurrentReport.CurrentData.WorkTimeWOError + ";" +
						               (CurrentReport.CurrentData.NS1 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS2 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS3 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS4 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS5 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS6 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS7 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS8 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS9 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS10 ? "есть" : "нет") + ";" +
						               (CurrentReport.CurrentData.NS11 ? "есть" : "нет") + ";" +
						               CurrentReport.ArchData.DateTime + ";" +
						               CurrentReport.ArchData.Q_W + ";" +
						               CurrentReport.ArchData.WorkTime + ";" +
						               CurrentReport.ArchData.WorkTimeWOError + ";" +
						               (CurrentReport.ArchData.NS1 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS2 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS3 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS4 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS5 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS6 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS7 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS8 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS9 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS10 ? "есть" : "нет") + ";" +
						               (CurrentReport.ArchData.NS11 ? "есть" : "нет") + ";"
						              );
					}
				}
			}
			catch
			{
				// The bare catch handles any exception from opening or writing the file and shows
				// only the file name.
				MessageBox.Show("Ошибка сохранения данных в файл \"" + filename + "\". Возможно нет доступа к файлу.");
			}
		}
		/// <summary>
		/// Returns at once unless cb_report is checked. On every call the whole export.asdp file is
		/// loaded, one Response is appended under DataPackage/Responses, and the whole file is
		/// saved back.
		/// </summary>
		void SaveDataToXML(ReceiveDataStruct Report)
		{
			if(!cb_report.Checked)
			{
				return;
			}
			XmlDocument		doc		= new XmlDocument();
			XmlNode			root;
			XmlNode			section;
			XmlNode			data;
			XmlAttribute	attr;
			
			// Создаем файл, если его нет
			if(!File.Exists(Application.StartupPath + "\\export.asdp"))
			{
				// A new file starts with an XML declaration, a DataPackage root with Version 1.0
				// and an empty Responses element. It is saved so that the Load below always finds
				// a file.
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
				
				root	=	doc.CreateElement("DataPackage");
				attr	=	doc.CreateAttribute("Version");
				attr.Value	=	"1.0";
				root.Attributes.Append(attr);
				
				doc.AppendChild(root);
				
				section	=	doc.CreateElement("Responses");
				root.AppendChild(section);
				
				doc.Save(Application.StartupPath + "\\export.asdp");
			}
			
			// Загружаем и добавляем наши данные
			doc.Load(Application.StartupPath + "\\export.asdp");
			// Searches the document's child nodes because the declaration can come before the
			// root. If DataPackage or Responses is missing, the method returns without writing
			// anything.
			root = null;
			foreach(XmlNode xn in doc.ChildNodes)
			{
				if(xn.Name == "DataPackage")
				{
					root = xn;
					break;
				}
			}
			if(root == null)
				return ;
			
			section = null;
			foreach(XmlNode xn in root.ChildNodes)
			{
				if(xn.Name == "Responses")
				{
					section = xn;
					break;
				}
			}
			if(section == null)
				return ;
			
			XmlNode	response = doc.CreateElement("Response");
			
			data = doc.CreateElement("TimeReceived");
			// The format gives day.month.year and 24-hour time with seven fraction digits, then
			// the literal text UTC and the offset, such as +03:00.
			data.InnerText = Report.DateTimeReceive.ToString("dd.MM.yyyy HH:mm:ss.fffffff \"UTC\"zzz");
			response.AppendChild(data);
			
			data = doc.CreateElement("Ident");
			data.InnerText = Report.FullIdent;
			response.AppendChild(data);
			
			data = doc.CreateElement("Data");
			data.InnerText = Report.RAWdata;
			response.AppendChild(data);
			
			section.AppendChild(response);
			
			// сохранем
			doc.Save(Application.StartupPath + "\\export.asdp");
		}
		
		/// <summary>
		/// The form's components container is disposed only when disposing is true, then base
		/// disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
