/*
 * Button handlers send commands to the module held in wMBusMod and log to tb_answer whether each
 * command went out, while the *Answer methods take the module's later replies and log them. The
 * replies go through Invoke, so they work even when called from a thread other than the UI thread;
 * the click handlers write directly. Removing and adding a meter are chained: when needAddMeter is
 * set, a successful removal reply adds the focused meter from lv_find_meter, and the flag is then
 * cleared. A telegram notice with a successful status leads to follow-up commands, and a buffer
 * overflow status runs the clean-telegrams handler.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

using Project_WMBus;

namespace Project_SeltaVex
{
	public partial class MainForm : Form
	{
		#region Команды отправляемые пользователем на ИМП
		/// <summary>
		/// The log line is opened before sending so that the outcome text finishes it on the same
		/// line; the meter ID text is parsed as hex, and the key itself arrives later in
		/// GetMeterSpecificEncryptionKeyAnswer.
		/// </summary>
		private void Bt_get_spec_keyClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Прочитать ключ шифрования измерителя по ID]: [" + tb_ID_meterdevice.Text + "]. ");
			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_GetMeterSpecificEncryptionKey(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
				{
					tb_answer.AppendText("Команда отправлена.\r\n");
				}
				else
				{
					tb_answer.AppendText("Ошибка! Команда не отправлена.\r\n");
				}
			}
			else
			{
				tb_answer.AppendText("Ошибка! Нет подключения!\r\n");
			}
		}
		/// <summary>
		/// An UNKNOWN_COMMAND reply carries only a confirmation code, shown as its text, while a
		/// LOCAL_DATA reply carries bytes, shown as dash-separated hex such as 01-A2-FF; a reply of
		/// any other type is not logged at all.
		/// </summary>
		private void GetMeterSpecificEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			if(Data._AskType == wMBusModule.Command.UNKNOWN_COMMAND)
				tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования измерителя по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
			else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
				tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования измерителя по ID]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
		}

		/// <summary>
		/// Both the meter ID and the key are converted from hex text; the reply comes back in
		/// SetMeterSpecificEncryptionKeyAnswer, which shows only the confirmation text.
		/// </summary>
		private void Bt_set_spec_keyClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Записать ключ шифрования измерителя по ID]: [" + tb_ID_meterdevice.Text + "] [" + tb_enc_key.Text + "]. ");
			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_SetMeterSpecificEncryptionKey(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text), Utils.ConvertHexStringToByteArray(tb_enc_key.Text)))
				{
					tb_answer.AppendText("Команда отправлена.\r\n");
				}
				else
				{
					tb_answer.AppendText("Ошибка! Команда не отправлена.\r\n");
				}
			}
			else
			{
				tb_answer.AppendText("Ошибка! Нет подключения!\r\n");
			}
		}
		private void SetMeterSpecificEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на [Записать ключ шифрования измерителя по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
		}

		/// <summary>
		/// The reply to this command arrives in RemoveMeterDeviceAnswer, which may go on to add a
		/// meter when needAddMeter is set.
		/// </summary>
		private void Bt_removemeterdeviceClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Удалить измеритель по ID]: [" + tb_ID_meterdevice.Text + "]. ");
			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_RemoveMeterDevice(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
				{
					tb_answer.AppendText("Команда отправлена.\r\n");
				}
				else
				{
					tb_answer.AppendText("Ошибка! Команда не отправлена.\r\n");
				}
			}
			else
			{
				tb_answer.AppendText("Ошибка! Нет подключения!\r\n");
			}
		}
		private void RemoveMeterDeviceAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			// Выводим ответ на команду
			tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на [Удалить измеритель по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));

			// Выполняем подключение измерителя
			if (needAddMeter && Data._ConfirmCode == 0)
			{
				// Only a confirmation code of 0 counts as success here; the current and archive
				// value panels, the report button and the meter identity and signal labels are
				// hidden before the new meter is added.
				gb_currvalues.Invoke(new MethodInvoker(delegate () { gb_currvalues.Visible = false; }));
				gb_archvalues.Invoke(new MethodInvoker(delegate () { gb_archvalues.Visible = false; }));
				gb_currvalues_turntable.Invoke(new MethodInvoker(delegate () { gb_currvalues_turntable.Visible = false; }));
				bt_savereport.Invoke(new MethodInvoker(delegate () { bt_savereport.Visible = false; }));
				lb_identificator_meter_value.Invoke(new MethodInvoker(delegate () { lb_identificator_meter_value.Visible = false; }));
				lb_signal_q_value.Invoke(new MethodInvoker(delegate () { lb_signal_q_value.Visible = false; }));

				lv_find_meter.Invoke(new MethodInvoker(delegate ()
					{
						// The add runs inside the list view's Invoke because it reads the focused
						// row; that row's Name is taken as the meter ID in hex and tb_enc_key as
						// its key. Nothing more happens when no row is focused or the add command
						// is not sent.
						if (lv_find_meter.FocusedItem != null && wMBusMod.Cmd_AddMeterDevice(Utils.ConvertHexStringToByteArray(lv_find_meter.FocusedItem.Name),
							Utils.ConvertHexStringToByteArray(tb_enc_key.Text), null))
						{
							// On success, column 2 of every row is cleared first, so that
							// afterwards only the focused row is marked as connected.
							foreach (ListViewItem item in lv_find_meter.Items)
							{
								item.SubItems[2].Text = "";
								lb_identificator_meter_value.Invoke(new MethodInvoker(delegate () { lb_identificator_meter_value.Text += " "; }));
							}
							lv_find_meter.FocusedItem.SubItems[2].Text = "подключен";
						}
					}
				));
			}

			// Сбрасываем указатель о подключении прибора
			needAddMeter = false;
		}

		/// <summary>
		/// No argument is needed; the count comes back in GetNumberOfConnectedDevicesAnswer.
		/// </summary>
		private void Bt_getcountdevicesClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Прочитать количество измерителей в памяти]. ");
			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_GetNumberOfConnectedDevices())
				{
					tb_answer.AppendText("Команда отправлена.\r\n");
				}
				else
				{
					tb_answer.AppendText("Ошибка! Команда не отправлена.\r\n");
				}
			}
			else
			{
				tb_answer.AppendText("Ошибка! Нет подключения!\r\n");
			}
		}
		/// <summary>
		/// Same split as the key read: a confirmation code for UNKNOWN_COMMAND, raw bytes as hex
		/// for LOCAL_DATA, nothing for other types.
		/// </summary>
		private void GetNumberOfConnectedDevicesAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			if (Data._AskType == wMBusModule.Command.UNKNOWN_COMMAND)
				tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на [Прочитать количество измерителей в памяти]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
			else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
				tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на [Прочитать количество измерителей в памяти]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
		}

		// Функция отвечает на нераспознанные ответные команды
		private void OtherAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			if (Data._AskType == wMBusModule.Command.UNKNOWN_COMMAND)
				tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на нераспознанную команду: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
			else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
				tb_answer.Invoke(new MethodInvoker(delegate () { tb_answer.AppendText("Ответ на нераспознанную команду: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
		}

		// Функция отвечает на локальные события
		private void TelegramAvailableAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.TelegramStruct TelegramStruct)
		{
			// Everything inside this delegate runs on the UI thread, including the read command
			// sent for a successfully received telegram.
			tb_answer.Invoke(new MethodInvoker(delegate ()
			{
				// When the log has reached MaxLength, the oldest tenth is dropped before
				// appending; for a MaxLength of 32767 the first 3276 characters are removed, since
				// the division is an integer one.
				if(tb_answer.Text.Length >= tb_answer.MaxLength)
				{
					tb_answer.Text = tb_answer.Text.Remove(0, tb_answer.MaxLength / 10);
				}

				tb_answer.AppendText(Environment.NewLine);
				tb_answer.AppendText("Доступна телеграмма со статусом: [" + TelegramStruct._StatusTelegramStr + "]" + Environment.NewLine);
				tb_answer.AppendText("Значения полей:" + Environment.NewLine);
				tb_answer.AppendText("Request ID: [" + TelegramStruct._Req_TlgStr + "]" + Environment.NewLine);
				// The detailed fields are printed only when _ExistMoreInfo is set; otherwise the
				// log shows just the status and the request ID. Numeric fields are printed in both
				// hex and decimal.
				if(TelegramStruct._ExistMoreInfo)
				{
					tb_answer.AppendText("Telegram ID: hex[ " + TelegramStruct._TlgID.ToString("X") + " ] dec[ " + TelegramStruct._TlgID + " ]" + Environment.NewLine);
					tb_answer.AppendText("Meter ID: hex[ " + TelegramStruct._Meter_ID.ToString("X") + " ] dec[ " + TelegramStruct._Meter_ID + " ]" + Environment.NewLine);
					tb_answer.AppendText("Control info: hex[ " + TelegramStruct._ControlInfo.ToString("X") + " ]" + Environment.NewLine);
					tb_answer.AppendText("Length: hex[ " + TelegramStruct._Length.ToString("X") + " ] dec[ " + TelegramStruct._Length + " ]" + Environment.NewLine);
					tb_answer.AppendText("Access number: hex[ " + TelegramStruct._AccessNumber.ToString("X") + " ] dec[ " + TelegramStruct._AccessNumber + " ]" + Environment.NewLine);
					tb_answer.AppendText("Flags:" + Environment.NewLine);
					tb_answer.AppendText("\t\tFlow control: [" + TelegramStruct._Flags._FlowControl.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAccess Demand: [" + TelegramStruct._Flags._AccessDemand.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tSignature: [" + TelegramStruct._Flags._SignatureStr + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tBidirectional: [" + TelegramStruct._Flags._Bidirectional.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAlways On: [" + TelegramStruct._Flags._AlwaysOn.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tHope counter: [" + TelegramStruct._Flags._HopeCounter + "]" + Environment.NewLine);
					tb_answer.AppendText("Meter status:" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_BUSY: [" + TelegramStruct._StatusMeter._APL_STATUS_BUSY.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_INACTIVE: [" + TelegramStruct._StatusMeter._APL_STATUS_INACTIVE.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_INSTALL: [" + TelegramStruct._StatusMeter._APL_STATUS_INSTALL.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_CONNECTED: [" + TelegramStruct._StatusMeter._APL_STATUS_CONNECTED.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("Quality: hex[ " + TelegramStruct._Quality.ToString("X") + " ] dec[ " + TelegramStruct._Quality + " ]" + Environment.NewLine);

					// The full telegram is requested by _TlgID only inside the _ExistMoreInfo
					// branch, so a successful telegram without extra info gets no read command
					// here.
					if(TelegramStruct._StatusTelegram == wMBusModule.StatusReceivedTelegramCode.SuccessfullyReceived)
					{
						tb_answer.AppendText("Отправляем команду [Чтение телеграммы c номером]: [" + TelegramStruct._TlgID + "]. ");
						if (wMBusMod.Cmd_ReadTheWholeTelegramAndDestroyItAfterwards(TelegramStruct._TlgID))
						{
							tb_answer.AppendText("Команда отправлена.\r\n");
						}
						else
						{
							tb_answer.AppendText("Ошибка! Команда не отправлена.\r\n");
						}
					}
				}
			}));

			// Outside the UI delegate, a successful telegram also triggers an address query for
			// the meter's hex ID and records the signal level, but only while a module is present.
			if(TelegramStruct._StatusTelegram == wMBusModule.StatusReceivedTelegramCode.SuccessfullyReceived)
			{
				if(wMBusMod != null)
				{
					wMBusMod.Cmd_GetAddressOfMeterDevice(TelegramStruct._Meter_ID_HEX);
					lb_signal_q_value.Invoke(new MethodInvoker(delegate ()
					{
						// _Quality is negated for display, so a quality of 85 shows as "-85 dBm";
						// the same negated number, without the unit, is stored in
						// CurrentReport.SignalLevel.
						lb_signal_q_value.Text = Convert.ToString(TelegramStruct._Quality * (-1)) + " dBm";
					}));
					this.CurrentReport.SignalLevel = Convert.ToString(TelegramStruct._Quality * (-1));
				}
			}

			// A buffer overflow status runs the clean-telegrams click handler on the UI thread
			// through the button's Invoke, passing the form as sender and empty event arguments.
			if (TelegramStruct._StatusTelegram == wMBusModule.StatusReceivedTelegramCode.BufferOverflow) {
				bt_clean_telegrams.Invoke(new MethodInvoker(delegate () { this.Bt_clean_telegramsClick(this, EventArgs.Empty); }));
			}
		}
		#endregion
	}
}
