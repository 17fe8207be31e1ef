/*
 * Turns a decoded wireless M-Bus answer into on-screen values and into the fields of
 * CurrentReport. ReceiveAWholeTelegramAnswer first checks the answer type. A send confirmation
 * only logs its code. A local-data answer logs the raw bytes, then picks a layout by block count:
 * ten blocks for current plus archive values, or six for the turntable view. Control changes go
 * through Invoke, and report fields are copied from a control's text or color right after, so the
 * report follows what the form shows. Blocks are read by fixed position, so their order in the
 * telegram is part of the contract.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Project_WMBus;

namespace Project_SeltaVex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Takes the parsed answer header and its data blocks and changes only UI controls and
        /// CurrentReport. Any answer type other than the two handled here does nothing. A
        /// local-data answer whose block count is neither 10 nor 6 only gets its log lines, RAWdata
        /// and the two visible labels, with no value labels changed.
        /// </summary>
        private void ReceiveAWholeTelegramAnswer(wMBusModule.Confirmation_LocalDataStruct Data,
                                                wMBusModule.VDBStruct[] VDBs)
        {
            /* проверка нужна чтобы получить код подтверждения данных, это дает гарантии, что устройство вообще услышало наш запрос от станции передачи данных и теперь отправит ответ */
            if (Data._AskType == wMBusModule.Command.CONFIRMATION_SND_NR)
            {
                // Invoke runs the append on the UI thread and waits for it to finish, so the log
                // lines keep the order in which this method writes them.
                tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Чтение телеграммы c номером]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }
            /* если в ответе содержатся местные данные, то отображаем их */
            else if (Data._AskType == wMBusModule.Command.LOCAL_DATA)
            {
                tb_answer.Invoke(new MethodInvoker(delegate 
                {
                    // BitConverter.ToString prints the reversed payload as dash-separated hex
                    // pairs; for example, bytes 0x1A, 0x2B become "1A-2B".
                    tb_answer.AppendText("Ответ на [Чтение телеграммы c номером]: [" + BitConverter.ToString(Data._DataReverse) + "]" + Environment.NewLine); 
                }));

                tb_answer.Invoke(new MethodInvoker(delegate
                {
                    // The block count logged here is the same value that selects the layout
                    // further down.
                    tb_answer.AppendText("Количество блоков информации в телеграмме: [" + VDBs.Length.ToString() + "]" + Environment.NewLine);
                }));

                // The raw payload is stored before the block-count check, so every local-data
                // answer updates RAWdata even when no layout matches.
                CurrentReport.RAWdata = Utils.ConvertByteArrayToHexString(Data._DataReverse);

                // The identifier and signal labels are made visible for any local-data answer;
                // their text is not set in this method.
                lb_identificator_meter_value.Invoke(new MethodInvoker(delegate { lb_identificator_meter_value.Visible=true; }));
                lb_signal_q_value.Invoke(new MethodInvoker(delegate { lb_signal_q_value.Visible=true; }));

                /* если количество блоков данных в телеграмме = 10, то отображаются текущие и архивные значения
                   если количество блоков данных = 6, то это поворотный столик */

                if (VDBs.Length == 10)
                {
                    // Switching the group boxes leaves the ten-block layout as the only visible
                    // one, and the save button appears once a telegram with a recognised layout
                    // has arrived.
                    gb_currvalues.Invoke(new MethodInvoker(delegate { gb_currvalues.Visible=true; }));
                    gb_archvalues.Invoke(new MethodInvoker(delegate { gb_archvalues.Visible=true; }));
                    gb_currvalues_turntable.Invoke(new MethodInvoker(delegate { gb_currvalues_turntable.Visible = false; }));
                    bt_savereport.Invoke(new MethodInvoker(delegate { bt_savereport.Visible=true; }));

                    // The receive time is the local PC clock at processing time, not a time taken
                    // from the telegram.
                    CurrentReport.DateTimeReceive = DateTime.Now;

                    if((VDBs[0]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i48bit) && (VDBs[0]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.DateTime) && (VDBs[0]._VIF._AdditionalDataType == wMBusModule.AdditionalDataTypeCode.TypeI))
                    {
                        lb_currtimevalue.Invoke(new MethodInvoker(delegate { lb_currtimevalue.Text = wMBusModule.TypeIToDateTime(VDBs[0]._Data).ToString(); }));
                    }
                    else if(VDBs[0]._DIF._Length == 0)
                    {
                        lb_currtimevalue.Invoke(new MethodInvoker(delegate { lb_currtimevalue.Text = EnumExtenders.ToStringXTranslate(VDBs[0]._DIF._Length); }));
                    }

                    // Invoke has already returned here, so the label holds the text set above, and
                    // the report field takes exactly that text.
                    CurrentReport.CurrentData.DateTime = lb_currtimevalue.Text;

                    if (VDBs[1]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i64bit)
                    {
                        lb_currvolumeheatvalue.Invoke(new MethodInvoker(delegate
                        {
                            string Val = "";
                            // Only a value with the Energy_J_3 VIF can be converted. Other units
                            // print the signed 64-bit raw integer followed by the translated unit
                            // name.
                            if (VDBs[1]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.Energy_J_3)
                            {
                                if (cbkj2Gcal.Checked)
                                {
                                    // With the checkbox on, the raw integer is divided by the
                                    // fixed factor and printed with eight decimals. For example,
                                    // raw 41834532 gives 9.99999991 Гкал; the decimal separator
                                    // follows the current culture. The checkbox is read when the
                                    // delegate runs on the UI thread.
                                    Val = (Convert.ToDouble(BitConverter.ToInt64(VDBs[1]._Data, 0)) / 4.18345323741e+06).ToString("F8") + " Гкал";
                                }
                                else
                                {
                                    Val = BitConverter.ToInt64(VDBs[1]._Data, 0) + " " + EnumExtenders.ToStringXMeasureTranslate(VDBs[1]._VIF._UnitAndMultiplier);
                                }
                            }
                            else
                            {
                                Val = BitConverter.ToInt64(VDBs[1]._Data, 0) + " " + EnumExtenders.ToStringXMeasureTranslate(VDBs[1]._VIF._UnitAndMultiplier);
                            }
                            lb_currvolumeheatvalue.Text = Val;
                        }));
                    }

                    else if (VDBs[1]._DIF._Length == 0)
                    {
                        // A zero-length block shows the translated length code in place of a
                        // value.
                        lb_currvolumeheatvalue.Invoke(new MethodInvoker(delegate { lb_currvolumeheatvalue.Text = EnumExtenders.ToStringXTranslate(VDBs[1]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.Q_W = lb_currvolumeheatvalue.Text;

                    if (VDBs[2]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i32bit)
                    {
                        // The 32-bit block is a count of seconds, cast to int for the TimeSpan
                        // constructor. With the escaped format, 90061 s prints as "1дн 01ч 01м
                        // 01с": days are unpadded and hours, minutes and seconds use two digits.
                        TimeSpan TS = new TimeSpan(0,0,(int)BitConverter.ToUInt32(VDBs[2]._Data, 0));
                        lb_currontimevalue.Invoke(new MethodInvoker(delegate { lb_currontimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[2]._DIF._Length == 0)
                    {
                        lb_currontimevalue.Invoke(new MethodInvoker(delegate { lb_currontimevalue.Text = EnumExtenders.ToStringXTranslate(VDBs[2]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.WorkTime = lb_currontimevalue.Text;

                    if (VDBs[3]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i32bit)
                    {
                        // Same seconds-to-text conversion as block 2, here for the counter stored
                        // as WorkTimeWOError.
                        TimeSpan TS = new TimeSpan(0,0,(int)BitConverter.ToUInt32(VDBs[3]._Data, 0));
                        lb_currworktimevalue.Invoke(new MethodInvoker(delegate { lb_currworktimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if(VDBs[3]._DIF._Length == 0)
                    {
                        lb_currworktimevalue.Invoke(new MethodInvoker(delegate { lb_currworktimevalue.Text = EnumExtenders.ToStringXTranslate(VDBs[3]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.WorkTimeWOError = lb_currworktimevalue.Text;

                    /* блок формирования признаков */
                    if ((VDBs[4]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i16bit) && (VDBs[4]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.SecondExtensionOfVIFCodes) && (VDBs[4]._VIFEs.Length > 0))
                    {
                        // Block 4 counts as flags only when it is 16-bit and carries the second
                        // VIF extension, and its first VIFE equals 0x17. If that VIFE differs, the
                        // panels keep their previous colors and the report copies them.
                        if(VDBs[4]._VIFEs[0]._UnitAndMultiplier == 0x17)
                        {
                            // ToUInt16 reads the first two data bytes in machine byte order, and
                            // the result is cast to the NS flag enum.
                            VzljotwMBusDevices.NS NSFlags = (VzljotwMBusDevices.NS)BitConverter.ToUInt16(VDBs[4]._Data, 0);

                            // Each panel turns red when its flag bit is set and green when it is
                            // clear. Panels 6 and 7 are not driven from this value.
                            pnl_c_0.Invoke(new MethodInvoker(delegate { pnl_c_0.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.ERROR_TDC) ? Color.Red : Color.Green; }));
                            pnl_c_1.Invoke(new MethodInvoker(delegate { pnl_c_1.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.SVS_ALARM) ? Color.Red : Color.Green; }));
                            pnl_c_2.Invoke(new MethodInvoker(delegate { pnl_c_2.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.NO_UZS) ? Color.Red : Color.Green; }));
                            pnl_c_3.Invoke(new MethodInvoker(delegate { pnl_c_3.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.OVF_QT) ? Color.Red : Color.Green; }));
                            pnl_c_4.Invoke(new MethodInvoker(delegate { pnl_c_4.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.OVF_QLIM_HIGH1) ? Color.Red : Color.Green; }));
                            pnl_c_5.Invoke(new MethodInvoker(delegate { pnl_c_5.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.OVF_QLIM_LOW1) ? Color.Red : Color.Green; }));
                            pnl_c_8.Invoke(new MethodInvoker(delegate { pnl_c_8.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT1_OBR) ? Color.Red : Color.Green; }));
                            pnl_c_9.Invoke(new MethodInvoker(delegate { pnl_c_9.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT1_KZ) ? Color.Red : Color.Green; }));
                            pnl_c_10.Invoke(new MethodInvoker(delegate { pnl_c_10.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT2_OBR) ? Color.Red : Color.Green; }));
                            pnl_c_11.Invoke(new MethodInvoker(delegate { pnl_c_11.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT2_KZ) ? Color.Red : Color.Green; }));
                            pnl_c_12.Invoke(new MethodInvoker(delegate { pnl_c_12.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.T1_MINUS_T2_LESS_dT) ? Color.Red : Color.Green; }));
                        }
                    }
                    else if(VDBs[4]._DIF._Length == 0)
                    {
                        // A zero-length block turns all eleven panels grey, so no state is shown
                        // for missing data.
                        pnl_c_0.Invoke(new MethodInvoker(delegate { pnl_c_0.BackColor = Color.Gray; }));
                        pnl_c_1.Invoke(new MethodInvoker(delegate { pnl_c_1.BackColor = Color.Gray; }));
                        pnl_c_2.Invoke(new MethodInvoker(delegate { pnl_c_2.BackColor = Color.Gray; }));
                        pnl_c_3.Invoke(new MethodInvoker(delegate { pnl_c_3.BackColor = Color.Gray; }));
                        pnl_c_4.Invoke(new MethodInvoker(delegate { pnl_c_4.BackColor = Color.Gray; }));
                        pnl_c_5.Invoke(new MethodInvoker(delegate { pnl_c_5.BackColor = Color.Gray; }));
                        pnl_c_8.Invoke(new MethodInvoker(delegate { pnl_c_8.BackColor = Color.Gray; }));
                        pnl_c_9.Invoke(new MethodInvoker(delegate { pnl_c_9.BackColor = Color.Gray; }));
                        pnl_c_10.Invoke(new MethodInvoker(delegate { pnl_c_10.BackColor = Color.Gray; }));
                        pnl_c_11.Invoke(new MethodInvoker(delegate { pnl_c_11.BackColor = Color.Gray; }));
                        pnl_c_12.Invoke(new MethodInvoker(delegate { pnl_c_12.BackColor = Color.Gray; }));
                    }

                    // Report flags come from panel colors, and only red counts as set, so green
                    // and grey both store false. NS7 to NS11 map to panels 8 to 12.
                    CurrentReport.CurrentData.NS1 = (pnl_c_0.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS2 = (pnl_c_1.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS3 = (pnl_c_2.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS4 = (pnl_c_3.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS5 = (pnl_c_4.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS6 = (pnl_c_5.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS7 = (pnl_c_8.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS8 = (pnl_c_9.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS9 = (pnl_c_10.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS10 = (pnl_c_11.BackColor == Color.Red);
                    CurrentReport.CurrentData.NS11 = (pnl_c_12.BackColor == Color.Red);

                    /* блок формирования архивных данных */
                    if ((VDBs[5]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i48bit) && (VDBs[5]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.DateTime) && (VDBs[5]._VIF._AdditionalDataType == wMBusModule.AdditionalDataTypeCode.TypeI))
                    {
                        // Blocks 5 to 9 repeat the layout of blocks 0 to 4 for the archive record.
                        // They feed the archive labels, the pnl_a panels and
                        // CurrentReport.ArchData, under the same length and VIF checks.
                        lb_archtimevalue.Invoke(new MethodInvoker(delegate { lb_archtimevalue.Text = wMBusModule.TypeIToDateTime(VDBs[5]._Data).ToString(); }));
                    }
                    else if(VDBs[5]._DIF._Length == 0)
                    {
                        lb_archtimevalue.Invoke(new MethodInvoker(delegate { lb_archtimevalue.Text = EnumExtenders.ToStringXTranslate(VDBs[5]._DIF._Length); }));
                    }

                    CurrentReport.ArchData.DateTime = lb_archtimevalue.Text;

                    if (VDBs[6]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i64bit)
                    {
                        lb_archvolumeheatvalue.Invoke(new MethodInvoker(delegate
                        {
                            string Val = "";
                            if (VDBs[6]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.Energy_J_3)
                            {
                                if (cbkj2Gcal.Checked)
                                {
                                    // Same conversion as the current energy value, so one checkbox
                                    // state applies to both values of a telegram.
                                    Val = (Convert.ToDouble(BitConverter.ToInt64(VDBs[6]._Data, 0)) / 4.18345323741e+06).ToString("F8") + " Гкал";
                                }
                                else
                                {
                                    Val = BitConverter.ToInt64(VDBs[6]._Data, 0) + " " + EnumExtenders.ToStringXMeasureTranslate(VDBs[6]._VIF._UnitAndMultiplier);
                                }
                            }
                            else
                            {
                                Val = BitConverter.ToInt64(VDBs[6]._Data, 0) + " " + EnumExtenders.ToStringXMeasureTranslate(VDBs[6]._VIF._UnitAndMultiplier);
                            }
                            lb_archvolumeheatvalue.Text = Val;
                        }));
                    }
                    else if(VDBs[6]._DIF._Length == 0)
                    {
                        lb_archvolumeheatvalue.Invoke(new MethodInvoker(delegate { lb_archvolumeheatvalue.Text = EnumExtenders.ToStringXTranslate(VDBs[6]._DIF._Length); }));
                    }

                    CurrentReport.ArchData.Q_W = lb_archvolumeheatvalue.Text;

                    if (VDBs[7]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i32bit)
                    {
                        TimeSpan TS = new TimeSpan(0,0,(int)BitConverter.ToUInt32(VDBs[7]._Data, 0));
                        // As with the current values, a length other than 32-bit or zero leaves
                        // the previous label text, which then goes into the report.
                        lb_archontimevalue.Invoke(new MethodInvoker(delegate { lb_archontimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[7]._DIF._Length == 0)
                    {
                        lb_archontimevalue.Invoke(new MethodInvoker(delegate { lb_archontimevalue.Text = EnumExtenders.ToStringXTranslate(VDBs[7]._DIF._Length); }));
                    }

                    CurrentReport.ArchData.WorkTime = lb_archontimevalue.Text;

                    if (VDBs[8]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i32bit)
                    {
                        TimeSpan TS = new TimeSpan(0,0,(int)BitConverter.ToUInt32(VDBs[8]._Data, 0));
                        lb_archworktimevalue.Invoke(new MethodInvoker(delegate { lb_archworktimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if(VDBs[8]._DIF._Length == 0)
                    {
                        lb_archworktimevalue.Invoke(new MethodInvoker(delegate { lb_archworktimevalue.Text = EnumExtenders.ToStringXTranslate(VDBs[8]._DIF._Length); }));
                    }

                    CurrentReport.ArchData.WorkTimeWOError = lb_archworktimevalue.Text;

                    /* блок формирования признаков */
                    if ((VDBs[9]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i16bit) && (VDBs[9]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.SecondExtensionOfVIFCodes) && (VDBs[9]._VIFEs.Length > 0))
                    {
                        if(VDBs[9]._VIFEs[0]._UnitAndMultiplier == 0x17)
                        {
                            VzljotwMBusDevices.NS NSFlags = (VzljotwMBusDevices.NS)BitConverter.ToUInt16(VDBs[9]._Data, 0);

                            // The archive flag panels use the same bit-to-panel mapping as the
                            // current ones, including the gap at panels 6 and 7.
                            pnl_a_0.Invoke(new MethodInvoker(delegate { pnl_a_0.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.ERROR_TDC) ? Color.Red : Color.Green; }));
                            pnl_a_1.Invoke(new MethodInvoker(delegate { pnl_a_1.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.SVS_ALARM) ? Color.Red : Color.Green; }));
                            pnl_a_2.Invoke(new MethodInvoker(delegate { pnl_a_2.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.NO_UZS) ? Color.Red : Color.Green; }));
                            pnl_a_3.Invoke(new MethodInvoker(delegate { pnl_a_3.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.OVF_QT) ? Color.Red : Color.Green; }));
                            pnl_a_4.Invoke(new MethodInvoker(delegate { pnl_a_4.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.OVF_QLIM_HIGH1) ? Color.Red : Color.Green; }));
                            pnl_a_5.Invoke(new MethodInvoker(delegate { pnl_a_5.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.OVF_QLIM_LOW1) ? Color.Red : Color.Green; }));
                            pnl_a_8.Invoke(new MethodInvoker(delegate { pnl_a_8.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT1_OBR) ? Color.Red : Color.Green; }));
                            pnl_a_9.Invoke(new MethodInvoker(delegate { pnl_a_9.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT1_KZ) ? Color.Red : Color.Green; }));
                            pnl_a_10.Invoke(new MethodInvoker(delegate { pnl_a_10.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT2_OBR) ? Color.Red : Color.Green; }));
                            pnl_a_11.Invoke(new MethodInvoker(delegate { pnl_a_11.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.PT2_KZ) ? Color.Red : Color.Green; }));
                            pnl_a_12.Invoke(new MethodInvoker(delegate { pnl_a_12.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.T1_MINUS_T2_LESS_dT) ? Color.Red : Color.Green; }));
                        }
                    }
                    else if(VDBs[9]._DIF._Length == 0)
                    {
                        pnl_a_0.Invoke(new MethodInvoker(delegate { pnl_a_0.BackColor = Color.Gray; }));
                        pnl_a_1.Invoke(new MethodInvoker(delegate { pnl_a_1.BackColor = Color.Gray; }));
                        pnl_a_2.Invoke(new MethodInvoker(delegate { pnl_a_2.BackColor = Color.Gray; }));
                        pnl_a_3.Invoke(new MethodInvoker(delegate { pnl_a_3.BackColor = Color.Gray; }));
                        pnl_a_4.Invoke(new MethodInvoker(delegate { pnl_a_4.BackColor = Color.Gray; }));
                        pnl_a_5.Invoke(new MethodInvoker(delegate { pnl_a_5.BackColor = Color.Gray; }));
                        pnl_a_8.Invoke(new MethodInvoker(delegate { pnl_a_8.BackColor = Color.Gray; }));
                        pnl_a_9.Invoke(new MethodInvoker(delegate { pnl_a_9.BackColor = Color.Gray; }));
                        pnl_a_10.Invoke(new MethodInvoker(delegate { pnl_a_10.BackColor = Color.Gray; }));
                        pnl_a_11.Invoke(new MethodInvoker(delegate { pnl_a_11.BackColor = Color.Gray; }));
                        pnl_a_12.Invoke(new MethodInvoker(delegate { pnl_a_12.BackColor = Color.Gray; }));
                    }

                    CurrentReport.ArchData.NS1 = (pnl_a_0.BackColor == Color.Red);
                    CurrentReport.ArchData.NS2 = (pnl_a_1.BackColor == Color.Red);
                    CurrentReport.ArchData.NS3 = (pnl_a_2.BackColor == Color.Red);
                    CurrentReport.ArchData.NS4 = (pnl_a_3.BackColor == Color.Red);
                    CurrentReport.ArchData.NS5 = (pnl_a_4.BackColor == Color.Red);
                    CurrentReport.ArchData.NS6 = (pnl_a_5.BackColor == Color.Red);
                    CurrentReport.ArchData.NS7 = (pnl_a_8.BackColor == Color.Red);
                    CurrentReport.ArchData.NS8 = (pnl_a_9.BackColor == Color.Red);
                    CurrentReport.ArchData.NS9 = (pnl_a_10.BackColor == Color.Red);
                    CurrentReport.ArchData.NS10 = (pnl_a_11.BackColor == Color.Red);
                    CurrentReport.ArchData.NS11 = (pnl_a_12.BackColor == Color.Red);

                    // Marks as connected every row in the meter list whose first column exactly
                    // equals the identifier label's text. Any such row must have at least three
                    // columns, because SubItems[2] is written.
                    lv_find_meter.Invoke(new MethodInvoker(delegate
                    {
                        foreach(ListViewItem item in lv_find_meter.Items)
                        {
                            if(item.Text == lb_identificator_meter_value.Text)
                            {
                                item.SubItems[2].Text = "подключен";
                            }
                        }
                    }));
                }
                /* если количество блоков данных = 6, то это поворотный столик */
                if (VDBs.Length == 6)
                {
                    // Six blocks switch to the turntable layout and hide both meter group boxes.
                    // Block 0 is not read in this layout.
                    gb_currvalues.Invoke(new MethodInvoker(delegate { gb_currvalues.Visible=false; }));
                    gb_archvalues.Invoke(new MethodInvoker(delegate { gb_archvalues.Visible=false; }));
                    gb_currvalues_turntable.Invoke(new MethodInvoker(delegate { gb_currvalues_turntable.Visible = true; }));
                    bt_savereport.Invoke(new MethodInvoker(delegate { bt_savereport.Visible=true; }));

                    CurrentReport.DateTimeReceive = DateTime.Now;

                    if (VDBs[1]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i64bit)
                    {
                        // Here the 64-bit block is read as unsigned and always printed with its
                        // unit; the checkbox conversion is not applied.
                        lb_currvolumevalue_t.Invoke(new MethodInvoker(delegate { lb_currvolumevalue_t.Text = BitConverter.ToUInt64(VDBs[1]._Data, 0) + " " + EnumExtenders.ToStringXMeasureTranslate(VDBs[1]._VIF._UnitAndMultiplier); }));
                    }
                    else if(VDBs[1]._DIF._Length == 0)
                    {
                        lb_currvolumevalue_t.Invoke(new MethodInvoker(delegate { lb_currvolumevalue_t.Text = EnumExtenders.ToStringXTranslate(VDBs[1]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.Q_W = lb_currvolumevalue_t.Text;

                    if (VDBs[2]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i32bit)
                    {
                        TimeSpan TS = new TimeSpan(0,0,(int)BitConverter.ToUInt32(VDBs[2]._Data, 0));
                        // Blocks 2 and 3 use the same seconds-to-text format as the ten-block
                        // layout, but write to the turntable labels.
                        lb_currontimevalue_t.Invoke(new MethodInvoker(delegate { lb_currontimevalue_t.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[2]._DIF._Length == 0)
                    {
                        lb_currontimevalue_t.Invoke(new MethodInvoker(delegate { lb_currontimevalue_t.Text = EnumExtenders.ToStringXTranslate(VDBs[2]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.WorkTime = lb_currontimevalue_t.Text;

                    if (VDBs[3]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i32bit)
                    {
                        TimeSpan TS = new TimeSpan(0,0,(int)BitConverter.ToUInt32(VDBs[3]._Data, 0));
                        lb_currworktimevalue_t.Invoke(new MethodInvoker(delegate { lb_currworktimevalue_t.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if(VDBs[3]._DIF._Length == 0)
                    {
                        lb_currworktimevalue_t.Invoke(new MethodInvoker(delegate { lb_currworktimevalue_t.Text = EnumExtenders.ToStringXTranslate(VDBs[3]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.WorkTimeWOError = lb_currworktimevalue_t.Text;

                    /* блок формирования признаков */
                    if ((VDBs[4]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i16bit) && (VDBs[4]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.SecondExtensionOfVIFCodes) && (VDBs[4]._VIFEs.Length > 0))
                    {
                        if(VDBs[4]._VIFEs[0]._UnitAndMultiplier == 0x17)
                        {
                            VzljotwMBusDevices.NS NSFlags = (VzljotwMBusDevices.NS)BitConverter.ToUInt16(VDBs[4]._Data, 0);

                            // Only the ERROR_TDC bit is shown for the turntable, on a single
                            // panel.
                            pnl_c_1_t.Invoke(new MethodInvoker(delegate { pnl_c_1_t.BackColor = NSFlags.HasFlag(VzljotwMBusDevices.NS.ERROR_TDC) ? Color.Red : Color.Green; }));
                        }
                    }
                    else if(VDBs[4]._DIF._Length == 0)
                    {
                        pnl_c_1_t.Invoke(new MethodInvoker(delegate { pnl_c_1_t.BackColor = Color.Gray; }));
                    }

                    // Only NS1 is updated in this layout; the other report flags keep whatever
                    // values they already had.
                    CurrentReport.CurrentData.NS1 = (pnl_c_1_t.BackColor == Color.Red);

                    // Block 5 is taken as an extended identifier only when it is 64-bit with the
                    // Identification VIF. Otherwise FullIdentificator and the label are left
                    // unchanged.
                    if ((VDBs[5]._DIF._Length == wMBusModule.DataLengthAndCodingCode.i64bit) && (VDBs[5]._VIF._UnitAndMultiplier == wMBusModule.PrimaryVIFCode.Identification))
                    {
                        UInt64 Ext_ID = BitConverter.ToUInt64(VDBs[5]._Data, 0);
                        lb_curr_ext_id.Invoke(new MethodInvoker(delegate { lb_curr_ext_id.Text = Ext_ID.ToString(); }));
                        // Read after Invoke returns, so it holds the decimal text of Ext_ID.
                        CurrentReport.CurrentData.FullIdentificator = lb_curr_ext_id.Text;
                    }

                    // Same connection marking as in the ten-block layout, matched against the same
                    // identifier label.
                    lv_find_meter.Invoke(new MethodInvoker(delegate
                    {
                        foreach (ListViewItem item in lv_find_meter.Items)
                        {
                            if (item.Text == lb_identificator_meter_value.Text)
                            {
                                item.SubItems[2].Text = "подключен";
                            }
                        }
                    }));
                }
            }
        }
    }
}
