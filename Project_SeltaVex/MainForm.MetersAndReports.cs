/*
 * Tracks meters announced through wMBusModule, lets the user register or remove them on the
 * module, and writes received readings to files. NewMeterAnswer adds each unseen identificator to
 * cb_available_meter. It also inserts or refreshes a row in lv_find_meter, keyed by the hex
 * identificator, and stamps the row's Tag with the time it was last seen. TimerKillLostDeviceTick
 * later drops rows whose stamp is older than timeoutToKill seconds. Both connect handlers clear
 * telegrams and send the remove-all command first. CurrentReport feeds a text dump and a
 * per-device CSV file, while SaveDataToXML appends raw telegrams to a shared XML package file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Project_WMBus;
using System.Xml;

namespace Project_SeltaVex
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Each UI update goes through Invoke, so control access runs on the thread that owns the
		/// control. The combo box and the log are touched only the first time an identificator is
		/// seen. The list view row is built every call and either added or used only to refresh the
		/// timestamp of the existing row.
		/// </summary>
		private void NewMeterAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.IdentificatorStruct Address, Byte Quality)
		{
			// The combo box holds identificators as hex strings, so the same conversion is used
			// for the lookup and the insert; otherwise duplicates would slip in.
			if (!cb_available_meter.Items.Contains(Utils.ConvertByteArrayToHexString(Address._Identificator)))
			{
				cb_available_meter.Invoke(new MethodInvoker(delegate {cb_available_meter.Items.Add(Utils.ConvertByteArrayToHexString(Address._Identificator));}));

				// Quality is a byte and is printed negated: a Quality of 70 is shown as -70 dBm.
				tb_answer.Invoke(new MethodInvoker(delegate {tb_answer.AppendText("Доступен новый измеритель c уровнем сигнала [" + Quality*-1 + " dBm]:" +Environment.NewLine);}));
				tb_answer.Invoke(new MethodInvoker(delegate {tb_answer.AppendText(" Адрес: [" + BitConverter.ToString(Address._Identificator) + "]" + Environment.NewLine);}));
				tb_answer.Invoke(new MethodInvoker(delegate {tb_answer.AppendText(" Сериный номер: [" + BitConverter.ToString(Address._IdentNumber) + "]" + Environment.NewLine);}));
				tb_answer.Invoke(new MethodInvoker(delegate {tb_answer.AppendText(" Версия: [" + Address._Version + "]" + Environment.NewLine);}));
				tb_answer.Invoke(new MethodInvoker(delegate {tb_answer.AppendText(" Тип: [" + Address._Type.ToStringXTranslate() + "]" + Environment.NewLine);}));
				tb_answer.Invoke(new MethodInvoker(delegate {tb_answer.AppendText("Для подключения к нему, выберите его в списке \"Найденные измерители\"" + Environment.NewLine);}));

				// Selects the first entry, so the combo box text is non-empty, which
				// Bt_availablemeter_addClick requires before it sends anything.
				cb_available_meter.Invoke(new MethodInvoker(delegate {cb_available_meter.SelectedIndex = 0;}));
			}
			
			// Row caption is the hex IdentNumber when IsNewManufIdent is true, otherwise a 32-bit
			// value read from the identificator starting at byte offset 2.
			ListViewItem lv_item=new ListViewItem(VzljotwMBusDevices.IsNewManufIdent(Address._Identificator)?Utils.ConvertByteArrayToHexString(Address._IdentNumber):Utils.BytesToUInt32(Address._Identificator, 2).ToString());
			// Name is the key that Items.Find matches below, so it must use the same hex form as
			// the combo box entries.
			lv_item.Name = Utils.ConvertByteArrayToHexString(Address._Identificator);
			
			// A known model is matched on manufacturer ID (16 bits from offset 0), type and
			// version together; its Item4 becomes the type column text. Without a match, the
			// translated type code is used.
			if (VzljotwMBusDevices.devices.Any(device => device.Item1 == Utils.BytesToUInt16(Address._ManufacturerID, 0) && device.Item2 == Address._Type && device.Item3 == Address._Version))
			{
			    lv_item.SubItems.Add(VzljotwMBusDevices.devices.First(device => device.Item1 == Utils.BytesToUInt16(Address._ManufacturerID, 0) && device.Item2 == Address._Type && device.Item3 == Address._Version).Item4);
			}
			else
			{
			    lv_item.SubItems.Add(Address._Type.ToStringXTranslate());
			}
			
			// Two empty sub-items pad the row to four columns, so SubItems[2] (cleared in
			// Bt_meter_connectClick) and SubItems[3] (the last-seen time) exist.
			lv_item.SubItems.Add("");
			lv_item.SubItems.Add("");

			lv_find_meter.Invoke(new MethodInvoker(delegate{
			                                       	// Find searches only item Names, not sub-items, so a
			                                       	// match means this identificator already has a row.
			                                       	ListViewItem[] foundItems= lv_find_meter.Items.Find(lv_item.Name, false) ;
			                                       	if (foundItems.Length<1)
			                                       	{
			                                       		lv_find_meter.Items.Add(lv_item);

			                                       		// Tag carries the last-seen DateTime that
			                                       		// TimerKillLostDeviceTick casts and compares; every
			                                       		// row added here gets it before the timer can see
			                                       		// the row.
			                                       		lv_item.Tag = DateTime.Now;
			                                       		lv_item.SubItems[3].Text = ((DateTime)lv_item.Tag).ToString();
			                                       	}
			                                       	else
			                                       	{
			                                       		// For a known meter, only the timestamp is
			                                       		// refreshed; the freshly built lv_item is discarded.
			                                       		foreach (ListViewItem v in foundItems)
			                                       		{
			                                       			v.Tag = DateTime.Now;
			                                       			v.SubItems[3].Text = ((DateTime)v.Tag).ToString();
			                                       		}				
			                                       	}
			                                       })
			         );
		}
		
		private void Bt_clear_available_meterClick(object sender, EventArgs e)
		{
			cb_available_meter.Items.Clear();
		}
		
		private void Cb_available_meterSelectedIndexChanged(object sender, EventArgs e)
		{
		}
		
		private void Bt_removeallmeterdeviceClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Удалить все измерители]. ");
			if (wMBusMod!=null)
			{
				// Sends the two-byte value FF FF as the identificator argument of
				// Cmd_RemoveMeterDevice; the boolean result only decides which log line is
				// written.
				if (wMBusMod.Cmd_RemoveMeterDevice(Utils.ConvertHexStringToByteArray("FF-FF"))) tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
				else tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
			}
			else tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
			
		}
		
		private void Bt_availablemeter_addClick(object sender, EventArgs e)
		{
			if (cb_available_meter.Text.Length > 0)
			{
				tb_answer.AppendText("Отправляем команду [Добавить измеритель с идентификатором и ключом шифрования]: [" + cb_available_meter.Text + "] [" + tb_enc_key.Text + "]. ");

				if (wMBusMod!=null)
				{
					// Both the identificator and the key are parsed from hex text; the third
					// argument is passed as null.
					if (wMBusMod.Cmd_AddMeterDevice(Utils.ConvertHexStringToByteArray(cb_available_meter.Text), Utils.ConvertHexStringToByteArray(tb_enc_key.Text), null))
					{
						tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
						// The entry leaves the combo box only after a successful send, so a failed
						// attempt can be retried with the same selection.
						cb_available_meter.Items.Remove(cb_available_meter.Text);
					}
					else tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
				}
				else tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
			}
		}

		/// <summary>
		/// Validates the type and serial, clears telegrams, removes all meters on the module, fills
		/// the four address fields, and then calls Bt_addmeterdevicewithkeyClick.
		/// </summary>
		private void Bt_meter_connectClick(object sender, EventArgs e)
		{
			if (cb_meter_type.Text.Length==0) {MessageBox.Show("Выберите тип подключаемого измерителя"); return;}
			uint serialNumber;
			if (!UInt32.TryParse(tb_meter_serial.Text, out serialNumber)) {MessageBox.Show("Содержимое поля \"Серийный номер\" должно быть числом!"); return;}

			byte[] serial= new byte[8] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
			Bt_clean_telegramsClick(sender, e);

			Bt_removeallmeterdeviceClick(sender, e);
			// Pauses two seconds after the remove-all command; as this runs in a click handler,
			// the form does not respond during the wait.
			Thread.Sleep(2000);

			tb_ad1.Text="5B4C";

			// The serial's decimal digits, zero-padded to 8, are read as hex, so each byte holds
			// two digits: 1234567 gives "01234567" and bytes 01 23 45 67. Serials above 99999999
			// give more than 8 digits.
			serial= Utils.ConvertHexStringToByteArray(string.Format("{0:d8}", serialNumber));
			tb_ad2.Text=Utils.ConvertByteArrayToHexString(serial);

			// Each meter type sets a fixed pair of tb_ad3 and tb_ad4 values; an unlisted type gets
			// the same pair as "УРСВ-011".
			switch (cb_meter_type.Text)
			{
				case "УРСВ-011":
					tb_ad3.Text="24";
					tb_ad4.Text="07";
					break;

				case "УРСВ-311":
					tb_ad3.Text="23";
					tb_ad4.Text="07";
					break;

				case "ТСР-К":
					tb_ad3.Text="23";
					tb_ad4.Text="04";
					break;
					
				case "УС-1":
					tb_ad3.Text="26";
					tb_ad4.Text="07";
					break;
					
				default:
					tb_ad3.Text="24";
					tb_ad4.Text="07";
					break;
			}

            // Empties column 2 of every discovered-meter row before the add is issued.
            foreach (ListViewItem item in lv_find_meter.Items)
            {
                item.SubItems[2].Text = "";
                lb_identificator_meter_value.Text += " ";
            }

			Bt_addmeterdevicewithkeyClick(sender, e);
		}

		private void Bt_find_meter_clearClick(object sender, EventArgs e)
		{
			lv_find_meter.Items.Clear();
		}

		private void Bt_find_meter_connectClick(object sender, EventArgs e)
		{
			// The flag is set before telegrams are cleared and all meters removed; this handler
			// itself sends no add command.
			this.needAddMeter = true;
			Bt_clean_telegramsClick(sender, e);
			Bt_removeallmeterdeviceClick(sender, e);
		}

		/// <summary>
		/// Double-clicking a row behaves exactly like the connect button.
		/// </summary>
		private void Lv_find_meterDoubleClick(object sender, EventArgs e)
		{
			Bt_find_meter_connectClick(sender, e);
		}

		private void TimerKillLostDeviceTick(object sender, EventArgs e)
		{
			foreach (ListViewItem v in lv_find_meter.Items)
			{
				// A row is dropped once its last-seen time plus timeoutToKill seconds is in the
				// past: with a 30-second timeout and a row last seen at 12:00:00, the first tick
				// after 12:00:30 removes it.
				if (((DateTime)v.Tag).AddSeconds(this.timeoutToKill)<DateTime.Now) {lv_find_meter.Items.Remove(v);}
			}
		}

		private void NumericUpDownTimeoutToKillValueChanged(object sender, EventArgs e)
		{
			// decimal.ToUInt16 drops any fraction and throws OverflowException for values outside
			// 0 to 65535.
			this.timeoutToKill=decimal.ToUInt16(numericUpDownTimeoutToKill.Value);
		}

		private void Pb_logoDoubleClick(object sender, EventArgs e)
		{
			// Double-clicking the logo moves tabPage2 between tc_main and tc_hide, which shows or
			// hides the tab.
			tabPage2.Parent = tabPage2.Parent==tc_hide?tc_main:tc_hide;
		}

		/// <summary>
		/// Writes the current report's receive fields, then the current data block and its eleven
		/// NS flags, one value per line, to the log.
		/// </summary>
		private void Bt_viewreportClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("*** Данные для отчета ***" + Environment.NewLine);
			tb_answer.AppendText(this.CurrentReport.DateTimeReceive + Environment.NewLine);
			tb_answer.AppendText(this.CurrentReport.Ident + Environment.NewLine);
			tb_answer.AppendText(this.CurrentReport.SignalLevel + Environment.NewLine);

			tb_answer.AppendText(this.CurrentReport.CurrentData.DateTime + Environment.NewLine);
			tb_answer.AppendText(this.CurrentReport.CurrentData.Q_W + Environment.NewLine);
			tb_answer.AppendText(this.CurrentReport.CurrentData.WorkTime + Environment.NewLine);
			tb_answer.AppendText(this.CurrentReport.CurrentData.WorkTimeWOError + Environment.NewLine);
			
			tb_answer.AppendText(CurrentReport.CurrentData.NS1.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS2.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS3.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS4.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS5.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS6.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS7.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS8.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS9.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS10.ToString() + Environment.NewLine);
			tb_answer.AppendText(CurrentReport.CurrentData.NS11.ToString() + Environment.NewLine);
		}

		private void Bt_savereportClick(object sender, EventArgs e)
		{
			// Nothing is saved until a report with a device type has been received.
			if (this.CurrentReport.DeviceType==wMBusModule.DeviceTypeCode.NoDevice) return;

			// Appends to export_<DeviceName>.csv in the application folder, so each device name
			// gets its own file, and readings build up across runs.
			using (StreamWriter sw = new StreamWriter(Application.StartupPath+@"\export_" + CurrentReport.DeviceName + @".csv", true, System.Text.Encoding.UTF8))
			{
				FileInfo fi = new FileInfo(Application.StartupPath+@"\export_" + CurrentReport.DeviceName + @".csv");
				// Opening in append mode creates a missing file, so a zero length here means a new
				// file, and the header is written exactly once.
				if (fi.Length==0)
				{
					// Heat devices get the heat header; otherwise the UR_15 version gets the short
					// volume header and every other version gets the full volume header.
					if (CurrentReport.DeviceType==wMBusModule.DeviceTypeCode.Heat)
					{
						sw.WriteLine("Дата/время получения данных;Идентификатор;Уровень сигнала;Дата/время текущие;Тепло текущее;Общее время наработки текущее;Общее время работы без ошибок текущее;НС1 текущая;НС2 текущая;НС3 текущая;НС4 текущая;НС5 текущая;НС6 текущая;НС7 текущая;НС8 текущая;НС9 текущая;НС10 текущая;НС11 текущая;Дата/время последней месячной архивной записи;Тепло арх. записи;Время наработки арх. записи;Время работы без ошибок арх. записи;НС1 арх. записи;НС2 арх. записи;НС3 арх. записи;НС4 арх. записи;НС5 арх. записи;НС6 арх. записи;НС7 арх. записи;НС8 арх. записи;НС9 арх. записи;НС10 арх. записи;НС11 арх. записи;");
					}
					else if (this.CurrentReport.Version==wMBusModule.Heat_Meter_Version.UR_15)
					{
						sw.WriteLine("Дата/время получения данных;Идентификатор;Уровень сигнала;Объем текущий;Общее время наработки текущее;Общее время работы без ошибок текущее;НС1 текущая;Номер;");
					}
					else
					{
						sw.WriteLine("Дата/время получения данных;Идентификатор;Уровень сигнала;Дата/время текущие;Объем текущий;Общее время наработки текущее;Общее время работы без ошибок текущее;НС1 текущая;НС2 текущая;НС3 текущая;НС4 текущая;НС5 текущая;НС6 текущая;НС7 текущая;НС8 текущая;НС9 текущая;НС10 текущая;НС11 текущая;Дата/время последней месячной архивной записи;Объем арх. записи;Время наработки арх. записи;Время работы без ошибок арх. записи;НС1 арх. записи;НС2 арх. записи;НС3 арх. записи;НС4 арх. записи;НС5 арх. записи;НС6 арх. записи;НС7 арх. записи;НС8 арх. записи;НС9 арх. записи;НС10 арх. записи;НС11 арх. записи;");
						
					}
				}
				// The row layout is chosen by version alone: UR_15 writes 8 fields including
				// FullIdentificator, and all others write 33 fields (3 receive fields, 4 current
				// values, 11 current flags, 4 archive values, 11 archive flags). Every field is
				// terminated by a semicolon, and each boolean flag is written as the word "есть"
				// when true and "нет" when false.
				if (this.CurrentReport.Version==wMBusModule.Heat_Meter_Version.UR_15)
				{
					sw.WriteLine(CurrentReport.DateTimeReceive + ";"
					             + CurrentReport.Ident + ";"
					             + CurrentReport.SignalLevel + ";"
					             + CurrentReport.CurrentData.Q_W + ";"
					             + CurrentReport.CurrentData.WorkTime + ";"
					             + CurrentReport.CurrentData.WorkTimeWOError + ";"
					             + (CurrentReport.CurrentData.NS1 ? "есть" : "нет") + ";"
					             + CurrentReport.CurrentData.FullIdentificator + ";");
				}
				else
				{
					sw.WriteLine(CurrentReport.DateTimeReceive + ";"
					             + CurrentReport.Ident + ";"
					             + CurrentReport.SignalLevel + ";"
					
					             + CurrentReport.CurrentData.DateTime + ";"					             
					             + CurrentReport.CurrentData.Q_W + ";"
					             + CurrentReport.CurrentData.WorkTime + ";"
					             + CurrentReport.CurrentData.WorkTimeWOError + ";"
					
					             + (CurrentReport.CurrentData.NS1 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS2 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS3 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS4 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS5 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS6 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS7 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS8 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS9 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS10 ? "есть" : "нет") + ";"
					             + (CurrentReport.CurrentData.NS11 ? "есть" : "нет") + ";"
					
					             + CurrentReport.ArchData.DateTime + ";"
					             + CurrentReport.ArchData.Q_W + ";"
					             + CurrentReport.ArchData.WorkTime + ";"
					             + CurrentReport.ArchData.WorkTimeWOError + ";"
					             + (CurrentReport.ArchData.NS1 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS2 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS3 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS4 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS5 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS6 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS7 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS8 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS9 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS10 ? "есть" : "нет") + ";"
					             + (CurrentReport.ArchData.NS11 ? "есть" : "нет") + ";"
					            );
				}
			}
		}

		private void Pb_logoClick(object sender, EventArgs e)
		{
			
		}
		
			        
		/// <summary>
		/// Runs only when cb_report is checked. Each call loads the whole export.asdp file, appends
		/// one Response, and saves it all back, so the cost grows with the file.
		/// </summary>
		private void SaveDataToXML(ReceiveDataStruct Report)
		{
			if (!cb_report.Checked) return;
			
			XmlDocument documentCategories = new XmlDocument();
			// A null resolver stops XmlDocument from fetching external resources while loading.
			documentCategories.XmlResolver = null;
			
			
			// On first use, a skeleton is written: an XML declaration and a DataPackage root with
			// Version 1.0 holding an empty Responses element.
			if (!File.Exists(Application.StartupPath+"\\export.asdp"))
			{
				documentCategories.AppendChild(documentCategories.CreateXmlDeclaration("1.0", "UTF-8", null));
				
				XmlNode categoryList = documentCategories.CreateElement("DataPackage");

				var categoryAttributes = documentCategories.CreateAttribute("Version");
		        categoryAttributes.Value = "1.0";
		        categoryList.Attributes.Append(categoryAttributes);

				documentCategories.AppendChild(categoryList);
		
				XmlNode responsesList = documentCategories.CreateElement("Responses");
				categoryList.AppendChild(responsesList);
	
				documentCategories.Save(Application.StartupPath+"\\export.asdp");
			}
			
			documentCategories.Load(Application.StartupPath+"\\export.asdp");
			
			XmlNode categoryListFind=null;
			// Only top-level nodes are searched for DataPackage, and only its direct children for
			// Responses. If either is missing, the method returns without writing.
			foreach (XmlNode v in documentCategories.ChildNodes)
			{
				if (v.Name=="DataPackage")
				{
					categoryListFind=v;
					break;
				}
			}
			if (categoryListFind==null) return;
			
			XmlNode subcategoryListFind=null;
			foreach (XmlNode v in categoryListFind.ChildNodes )
			{
				if (v.Name=="Responses")
				{
					subcategoryListFind=v;
					break;
				}
				
			}
			if (subcategoryListFind==null) return;
			
			XmlNode subcategoryList,param1;
			subcategoryList = documentCategories.CreateElement("Response");
			
				param1 = documentCategories.CreateElement("TimeReceived");
				// The time is written as day.month.year and 24-hour time with seven fractional
				// digits, followed by the literal text UTC and the offset, such as +03:00.
				param1.InnerText = Report.DateTimeReceive.ToString("dd.MM.yyyy HH:mm:ss.fffffff \"UTC\"zzz");
				subcategoryList.AppendChild(param1);
				
				param1 = documentCategories.CreateElement("Ident");
				param1.InnerText = Report.FullIdent;
				subcategoryList.AppendChild(param1);
				
				param1 = documentCategories.CreateElement("Data");
				// RAWdata is stored as element text, so XmlDocument escapes any markup characters
				// in it on save.
				param1.InnerText = Report.RAWdata;
				subcategoryList.AppendChild(param1);
	
				subcategoryListFind.AppendChild(subcategoryList);
			
			documentCategories.Save(Application.StartupPath+"\\export.asdp");
		}

		private void Lb_identificator_meter_valueClick(object sender, EventArgs e)
		{

		}

		private void Lv_find_meterSelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on the explicit Dispose path; base.Dispose
			// runs in both cases and must come last.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
