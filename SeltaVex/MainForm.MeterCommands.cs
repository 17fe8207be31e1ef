/*
 * Event handlers on the main form that send meter-management commands to the wireless M-Bus module
 * and log the module's replies in tb_answer. Each click handler converts the hex text in the meter
 * ID box, and for key writes the key box, to bytes. It calls a Cmd_ method on wMBusMod and reports
 * whether the command went out; a null wMBusMod is logged as no connection. The matching Answer
 * handlers take a Confirmation_LocalDataStruct and reach controls only through Invoke, so they can
 * run off the UI thread. RemoveMeterDeviceAnswer uses the shared needAddMeter flag to follow a
 * successful removal with an add of the focused found meter, and TelegramAvailableAnswer dumps a
 * telegram's fields and follows up on decryptable ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WMBus;

namespace SeltaVex
{
	public partial class MainForm : Form
	{
		#region Команды отправляемые пользователем на ИМП

        /// <summary>
        /// The request text is appended before the connection check, so the same log line is always
        /// finished by exactly one of the three endings below.
        /// </summary>
        void Bt_get_spec_keyClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Прочитать ключ шифрования измерителя по ID]: [" + tb_ID_meterdevice.Text + "]. ");

			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_GetMeterSpecificEncryptionKey(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
					tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
				else
					tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
			}
			else
				tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
		}

		/// <summary>
		/// An ACK reply prints the confirm code text, while an ANSWER reply prints the returned
		/// bytes via BitConverter.ToString, e.g. {0x1A, 0x2B} becomes "1A-2B". Any other _AskType
		/// writes nothing.
		/// </summary>
		void GetMeterSpecificEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			if (Data._AskType == wMBusModule.Command.ACK)
				tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования измерителя по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
			else if (Data._AskType == wMBusModule.Command.ANSWER)
				tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Прочитать ключ шифрования измерителя по ID]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
		}

		/// <summary>
		/// Both the meter ID and the key from tb_enc_key are parsed as hex before being passed to
		/// the module.
		/// </summary>
		void Bt_set_spec_keyClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Записать ключ шифрования измерителя по ID]: [" + tb_ID_meterdevice.Text + "] [" + tb_enc_key.Text + "]. ");

			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_SetMeterSpecificEncryptionKey(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text), Utils.ConvertHexStringToByteArray(tb_enc_key.Text)))
					tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
				else
					tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
			}
			else
				tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
		}

		/// <summary>
		/// Does not branch on _AskType: every reply is logged with its confirm code string.
		/// </summary>
		void SetMeterSpecificEncryptionKeyAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Записать ключ шифрования измерителя по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
		}

		/// <summary>
		/// Same send-and-log pattern as the key commands, with only the meter ID as argument.
		/// </summary>
		void Bt_removemeterdeviceClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Удалить измеритель по ID]: [" + tb_ID_meterdevice.Text + "]. ");

			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_RemoveMeterDevice(Utils.ConvertHexStringToByteArray(tb_ID_meterdevice.Text)))
					tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
				else
					tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
			}
			else
				tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
		}

		/// <summary>
		/// Besides logging, this handler can complete a remove-then-add sequence when needAddMeter
		/// was set before the remove was sent.
		/// </summary>
		void RemoveMeterDeviceAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Удалить измеритель по ID]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));

			// The add only follows a removal confirmed with code 0; the panels, report button and
			// labels tied to the previous meter are hidden first.
			if (needAddMeter && Data._ConfirmCode == 0)
			{
				gb_currvalues.Invoke(new MethodInvoker(delegate { gb_currvalues.Visible = false; }));
				gb_archvalues.Invoke(new MethodInvoker(delegate { gb_archvalues.Visible = false; }));
				gb_currvalues_turntable.Invoke(new MethodInvoker(delegate { gb_currvalues_turntable.Visible = false; }));
				bt_savereport.Invoke(new MethodInvoker(delegate { bt_savereport.Visible = false; }));
				lb_identificator_meter_value.Invoke(new MethodInvoker(delegate { lb_identificator_meter_value.Visible = false; }));
				lb_signal_q_value.Invoke(new MethodInvoker(delegate { lb_signal_q_value.Visible = false; }));
				// The add command runs inside lv_find_meter's Invoke so FocusedItem is read on the
				// UI thread. If nothing is focused, nothing is added.
				lv_find_meter.Invoke(new MethodInvoker(delegate
				{
					if (lv_find_meter.FocusedItem != null && wMBusMod.Cmd_AddMeterDevice(Utils.ConvertHexStringToByteArray(lv_find_meter.FocusedItem.Name), Utils.ConvertHexStringToByteArray(tb_enc_key.Text), null))
					{
						// Clears the third column (index 2) of every row so that afterwards only
						// the newly added row reads "подключен". Each pass also appends one space
						// to the identifier label's text.
						foreach (ListViewItem item in lv_find_meter.Items)
						{
							item.SubItems[2].Text = "";
							lb_identificator_meter_value.Invoke(new MethodInvoker(delegate { lb_identificator_meter_value.Text = lb_identificator_meter_value.Text + " "; }));
						}
						lv_find_meter.FocusedItem.SubItems[2].Text = "подключен";
					}
				}));
			}

			// The flag is cleared after any remove reply, successful or not, so a later removal
			// does not trigger another add.
			needAddMeter = false;
		}

		/// <summary>
		/// Takes no arguments; the count itself comes back later through
		/// GetNumberOfConnectedDevicesAnswer.
		/// </summary>
		void Bt_getcountdevicesClick(object sender, EventArgs e)
		{
			tb_answer.AppendText("Отправляем команду [Прочитать количество измерителей в памяти]. ");

			if (wMBusMod != null)
			{
				if (wMBusMod.Cmd_GetNumberOfConnectedDevices())
					tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
				else
					tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
			}
			else
				tb_answer.AppendText("Ошибка! Нет подключения!" + Environment.NewLine);
		}

		/// <summary>
		/// Same ACK/ANSWER split as the key read; the count arrives as raw bytes and is shown in
		/// dash-separated hex, not as a number.
		/// </summary>
		void GetNumberOfConnectedDevicesAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			if (Data._AskType == wMBusModule.Command.ACK)
				tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Прочитать количество измерителей в памяти]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
			else if (Data._AskType == wMBusModule.Command.ANSWER)
				tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Прочитать количество измерителей в памяти]: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
		}

		/// <summary>
		/// Logs replies labelled as belonging to an unrecognised command, with the same ACK/ANSWER
		/// split and silence for other reply types.
		/// </summary>
		void OtherAnswer(wMBusModule.Confirmation_LocalDataStruct Data)
		{
			if (Data._AskType == wMBusModule.Command.ACK)
				tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на нераспознанную команду: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
			else if (Data._AskType == wMBusModule.Command.ANSWER)
				tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на нераспознанную команду: [" + BitConverter.ToString(Data._Data) + "]" + Environment.NewLine); }));
		}

		/// <summary>
		/// Writes all log output in one Invoke, then outside it reacts to the telegram status:
		/// decryptable telegrams trigger an address request and update the signal level, and
		/// Couple_available triggers the clean-telegrams action.
		/// </summary>
		void TelegramAvailableAnswer(wMBusModule.Confirmation_LocalDataStruct Data, wMBusModule.TelegramStruct TelegramStruct)
		{
			tb_answer.Invoke(new MethodInvoker(delegate 
			{
				// Keeps the log within MaxLength: once full, the first tenth is dropped by integer
				// division, e.g. a MaxLength of 32767 removes the first 3276 characters.
				if (tb_answer.Text.Length >= tb_answer.MaxLength)
					tb_answer.Text = tb_answer.Text.Remove(0, tb_answer.MaxLength / 10);

				tb_answer.AppendText(Environment.NewLine);
				tb_answer.AppendText("Доступна телеграмма со статусом: [" + TelegramStruct._StatusTelegramStr + "]" + Environment.NewLine);
				tb_answer.AppendText("Значения полей:" + Environment.NewLine);
				tb_answer.AppendText("Request ID: [" + TelegramStruct._Req_TlgStr + "]" + Environment.NewLine);

				// Without _ExistMoreInfo only the status and request ID lines are printed, and no
				// telegram read is requested.
				if (TelegramStruct._ExistMoreInfo)
				{
					// ToString("X") gives uppercase hex with no prefix, e.g. 255 prints as "FF",
					// next to the decimal form.
					tb_answer.AppendText("Telegram ID: hex[ " + TelegramStruct._TlgID.ToString("X") + " ] dec[ " + TelegramStruct._TlgID.ToString() + " ]" + Environment.NewLine);
					tb_answer.AppendText("Meter ID: hex[ " + TelegramStruct._Meter_ID.ToString("X") + " ] dec[ " + TelegramStruct._Meter_ID.ToString() + " ]" + Environment.NewLine);
					tb_answer.AppendText("Control info: hex[ " + TelegramStruct._ControlInfo.ToString("X") + " ]" + Environment.NewLine);
					tb_answer.AppendText("Length: hex[ " + TelegramStruct._Length.ToString("X") + " ] dec[ " + TelegramStruct._Length.ToString() + " ]" + Environment.NewLine);
					tb_answer.AppendText("Access number: hex[ " + TelegramStruct._AccessNumber.ToString("X") + " ] dec[ " + TelegramStruct._AccessNumber.ToString() + " ]" + Environment.NewLine);
					tb_answer.AppendText("Flags:" + Environment.NewLine);
					tb_answer.AppendText("\t\tFlow control: [" + TelegramStruct._Flags._FlowControl.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAccess Demand: [" + TelegramStruct._Flags._AccessDemand.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tSignature: [" + TelegramStruct._Flags._SignatureStr + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tBidirectional: [" + TelegramStruct._Flags._Bidirectional.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAlways On: [" + TelegramStruct._Flags._AlwaysOn.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tHope counter: [" + TelegramStruct._Flags._HopCounter.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("Meter status:" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_BUSY: [" + TelegramStruct._StatusMeter._APL_STATUS_BUSY.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_INACTIVE: [" + TelegramStruct._StatusMeter._APL_STATUS_INACTIVE.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_INSTALL: [" + TelegramStruct._StatusMeter._APL_STATUS_INSTALL.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("\t\tAPL_STATUS_CONNECTED: [" + TelegramStruct._StatusMeter._APL_STATUS_CONNECTED.ToString() + "]" + Environment.NewLine);
					tb_answer.AppendText("Quality: hex[ " + TelegramStruct._Quality.ToString("X") + " ] dec[ " + TelegramStruct._Quality.ToString() + " ]" + Environment.NewLine);
					// For a telegram that can be decrypted, the full telegram is requested right
					// away by its _TlgID, inside the same Invoke so the send result follows the
					// field dump in the log.
					if (TelegramStruct._StatusTelegram == wMBusModule.StatusReceivedTelegramCode.Available_decrypt)
					{
						tb_answer.AppendText("Отправляем команду [Чтение телеграммы c номером]: [" + TelegramStruct._TlgID.ToString() + "]. ");
						if (wMBusMod.Cmd_ReadTheWholeTelegramAndDestroyItAfterwards(TelegramStruct._TlgID))
							tb_answer.AppendText("Команда отправлена." + Environment.NewLine);
						else
							tb_answer.AppendText("Ошибка! Команда не отправлена." + Environment.NewLine);
					}
				}
			}));

			// Runs only for decryptable telegrams and only when a module object exists; the
			// address request's result is not logged.
			if (TelegramStruct._StatusTelegram == wMBusModule.StatusReceivedTelegramCode.Available_decrypt && wMBusMod != null)
			{
				wMBusMod.Cmd_GetAddressOfMeterDevice(TelegramStruct._Meter_ID_HEX);

				// The quality value is shown negated as dBm, e.g. a quality of 75 displays "-75
				// dBm", and the same string without the unit is stored in
				// CurrentReport.SignalLevel.
				lb_signal_q_value.Invoke(new MethodInvoker(delegate { lb_signal_q_value.Text = (TelegramStruct._Quality * -1).ToString() + " dBm"; }));
				CurrentReport.SignalLevel = (TelegramStruct._Quality * -1).ToString();
			}

			// When the status is Couple_available, the clean-telegrams click handler is run on the
			// UI thread as if that button had been pressed.
			if (TelegramStruct._StatusTelegram == wMBusModule.StatusReceivedTelegramCode.Couple_available)
				bt_clean_telegrams.Invoke(new MethodInvoker(delegate { Bt_clean_telegramsClick(this, EventArgs.Empty); }));
		}
		#endregion
	}
}
