/*
 * Turns a parsed wireless M-Bus reply into text on the form and into fields of CurrentReport; the
 * reply is a confirmation record plus an array of decoded data blocks. An acknowledgement is only
 * logged. A data answer is logged, stored as hex, and then decoded by fixed block position, with
 * the array length choosing the layout: ten blocks fill the current and archive groups, and seven
 * blocks fill the alternate current group. Every control change goes through Invoke, which waits
 * for the delegate to run on the control's thread, so each report field can be copied from a label
 * right after that label is set. Last, matching rows in the meter list are marked as connected.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.Schema;
using WMBus;

namespace SeltaVex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Data carries the answer kind, its confirmation code and the payload bytes; VDBs holds
        /// the decoded blocks in telegram order. Each block is read only by its index, so what
        /// VDBs[i] means depends entirely on which length branch runs.
        /// </summary>
        private void ReceiveAWholeTelegramAnswer(WMBus.wMBusModule.Confirmation_LocalDataStruct Data, WMBus.wMBusModule.VDBStruct[] VDBs)
        {
            // The ACK and ANSWER checks are separate ifs rather than else-if, but one Data has one
            // _AskType, so at most one of them runs. Any other type leaves the form untouched.
            if (Data._AskType == WMBus.wMBusModule.Command.ACK)
            {
                // For an acknowledgement only the confirmation code string is logged, and VDBs is
                // not read at all.
                tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Чтение телеграммы c номером]: [" + Data._ConfirmCodeStr + "]" + Environment.NewLine); }));
            }

            // Everything below runs only for a data answer; the decoding of values happens only
            // when the block count is exactly 10 or 7.
            if (Data._AskType == WMBus.wMBusModule.Command.ANSWER)
            {
                // BitConverter.ToString writes the payload bytes as dash-separated hex pairs, so
                // bytes 0x01, 0xA2 are logged as "01-A2".
                tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Ответ на [Чтение телеграммы c номером]: [" + BitConverter.ToString(Data._DataReverse) + "]" + Environment.NewLine); }));
                // The block count logged here is the same value that picks the layout below. Any
                // count other than 10 or 7 still gets this log line, the raw hex and the two
                // visible labels, but no decoded values.
                tb_answer.Invoke(new MethodInvoker(delegate { tb_answer.AppendText("Количество блоков информации в телеграмме: [" + VDBs.Length + "]" + Environment.NewLine); }));

                // The raw payload is stored in the report before the layout check, so it is kept
                // even when the block count matches neither layout.
                CurrentReport.RAWdata = Utils.ConvertByteArrayToHexString(Data._DataReverse);

                // Both labels are made visible for every data answer, but this method never sets
                // their text.
                lb_identificator_meter_value.Invoke(new MethodInvoker(delegate { lb_identificator_meter_value.Visible = true; }));
                
                // Made visible together with the identificator label, independent of the block
                // layout.
                lb_signal_q_value.Invoke(new MethodInvoker(delegate { lb_signal_q_value.Visible = true; }));

                // Ten-block layout. Block 0 is a time point, block 1 a heat counter, blocks 2 and
                // 3 second counters and block 4 a status word; blocks 5 to 9 repeat the same five
                // kinds for the archive group.
                if (VDBs.Length == 10)
                {
                    // Shows the current and archive groups and hides the group used by the
                    // seven-block layout, so only one layout is visible at a time.
                    gb_currvalues.Invoke(new MethodInvoker(delegate { gb_currvalues.Visible = true; }));
                    gb_archvalues.Invoke(new MethodInvoker(delegate { gb_archvalues.Visible = true; }));
                    // Hiding this group matters when a seven-block answer was shown before;
                    // otherwise both layouts would stay on screen.
                    gb_currvalues_turntable.Invoke(new MethodInvoker(delegate { gb_currvalues_turntable.Visible = false; }));

                    // The save button appears only after one of the two known layouts has been
                    // decoded.
                    bt_savereport.Invoke(new MethodInvoker(delegate { bt_savereport.Visible = true; }));

                    // The receive time comes from the local clock at decode time, not from any
                    // time inside the telegram.
                    CurrentReport.DateTimeReceive = DateTime.Now;

                    if (VDBs[0]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode.TypeF_6BytesBoolean &&
                        VDBs[0]._VIF._UnitAndMultiplier == WMBus.wMBusModule.PrimaryVIFCode.TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU &&
                        VDBs[0]._VIF._AdditionalDataType == WMBus.wMBusModule.AdditionalDataTypeCode.TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU)
                    {
                        //Дата/время последнего обращения к прибору (Текущие данные)
                        lb_currtimevalue.Invoke(new MethodInvoker(delegate { lb_currtimevalue.Text = wMBusModule.TypeIToDateTime(VDBs[0]._Data).ToString(); }));
                    }
                    else if (VDBs[0]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currtimevalue.Invoke(new MethodInvoker(delegate { lb_currtimevalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[0]._DIF._Length); }));
                    }

                    // Invoke has already returned, so on a match the label holds the new text. If
                    // block 0 matches neither branch, the label keeps the text from the previous
                    // reading, and that old text is what gets copied into the report.
                    CurrentReport.CurrentData.DateTime = lb_currtimevalue.Text;

                    // Only an eight-byte integer is decoded for the heat counter. Any other length
                    // falls through to the no-data check, or leaves the label unchanged.
                    if (VDBs[1]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._8BytesIntegerBinaryLSB)
                    {
                        //объем тепла счетчик до перезагрузки
                        lb_currvolumeheatvalue.Invoke(new MethodInvoker(delegate 
                        {
                            // The whole string is built inside the delegate because it reads
                            // cbkj2Gcal.Checked, a control state, on the control's own thread.
                            string reading = "";

                            // The Гкал conversion is offered only when the VIF says the unit comes
                            // from the DIF. Any other VIF shows the raw integer with that VIF's
                            // unit text.
                            if (VDBs[1]._VIF._UnitAndMultiplier == WMBus.wMBusModule.PrimaryVIFCode.DIFUnitOnly)
                            {
                                // The checkbox state is read at the moment the answer is decoded.
                                // Toggling it later does not redraw a value that is already shown.
                                if (cbkj2Gcal.Checked)
                                {
                                    // The signed 64-bit value is divided by the fixed constant and
                                    // printed with eight decimals using the current culture's
                                    // separator; a raw 0 gives "0.00000000 Гкал" or "0,00000000
                                    // Гкал". ToInt64 needs at least eight bytes in _Data.
                                    reading = (BitConverter.ToInt64(VDBs[1]._Data, 0) / 4183453.23741d).ToString("F8") + " Гкал";
                                }
                                else
                                {
                                    // With the checkbox off, the raw integer is shown unscaled,
                                    // followed by a space and the unit text the library returns
                                    // for the VIF code.
                                    reading = BitConverter.ToInt64(VDBs[1]._Data, 0).ToString() + " " + WMBus.EnumExtenders.ToStringXMeasureTranslate(VDBs[1]._VIF._UnitAndMultiplier);
                                }
                            }
                            else
                            {
                                // This gives the same output as the unchecked case: the raw
                                // integer plus the library's unit text for this VIF.
                                reading = BitConverter.ToInt64(VDBs[1]._Data, 0).ToString() + " " + WMBus.EnumExtenders.ToStringXMeasureTranslate(VDBs[1]._VIF._UnitAndMultiplier);
                            }
                            
                            lb_currvolumeheatvalue.Text = reading;
                        }));
                    }
                    else if (VDBs[1]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currvolumeheatvalue.Invoke(new MethodInvoker(delegate { lb_currvolumeheatvalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[1]._DIF._Length); }));
                    }

                    // Copied after Invoke returns, so the report holds exactly what the label
                    // shows, including the Гкал text when the conversion is on.
                    CurrentReport.CurrentData.Q_W = lb_currvolumeheatvalue.Text;

                    // Second counters are four-byte unsigned values read from offset 0. Each
                    // becomes a TimeSpan of that many seconds.
                    if (VDBs[2]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //наработка за время наблюдения
                        TimeSpan TS = new TimeSpan(0, 0, (int)BitConverter.ToUInt32(VDBs[2]._Data, 0));
                        // The format prints days unpadded and hours, minutes and seconds as two
                        // digits with Cyrillic unit letters. For example, 90061 seconds is 1 day,
                        // 1 h, 1 min and 1 s, shown as "1дн 01ч 01м 01с".
                        lb_currontimevalue.Invoke(new MethodInvoker(delegate { lb_currontimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[2]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currontimevalue.Invoke(new MethodInvoker(delegate { lb_currontimevalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[2]._DIF._Length); }));
                    }

                    // Each report field is copied right after its block is handled, in the same
                    // order as the label updates, so the report mirrors the screen.
                    CurrentReport.CurrentData.WorkTime = lb_currontimevalue.Text;

                    // Block 3 is decoded exactly like block 2, but it goes to the work-time label
                    // and the WorkTimeWOError field.
                    if (VDBs[3]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //наработка за время работы
                        TimeSpan TS = new TimeSpan(0, 0, (int)BitConverter.ToUInt32(VDBs[3]._Data, 0));
                        // This uses the same day/hour/minute/second format as the previous
                        // counter, so both durations read alike.
                        lb_currworktimevalue.Invoke(new MethodInvoker(delegate { lb_currworktimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[3]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currworktimevalue.Invoke(new MethodInvoker(delegate { lb_currworktimevalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[3]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.WorkTimeWOError = lb_currworktimevalue.Text;

                    // The status block must be two bytes, its VIF must have the raw value 253, and
                    // it must have at least one VIFE. The Length check keeps the VIFEs[0] read
                    // below from an out-of-range index.
                    if (VDBs[4]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._2BytesIntegerBinaryLSB &&
                        (int)VDBs[4]._VIF._UnitAndMultiplier == 253 &&
                        VDBs[4]._VIFEs.Length > 0)
                    {
                        // Only a first VIFE with raw value 23 is decoded. Any other value leaves
                        // all eleven panels with their previous colors, and those colors then flow
                        // into the report unchanged.
                        if (VDBs[4]._VIFEs[0]._UnitAndMultiplier == 23)
                        {
                            //Данные/состояния, накопленные на текущий момент
                            WMBus.VzljotwMBusDevices.NS NSFlags = (WMBus.VzljotwMBusDevices.NS)BitConverter.ToUInt16(VDBs[4]._Data, 0);

                            //С0 - аппаратная неисправность прибора
                            pnl_c_0.Invoke(new MethodInvoker(delegate { pnl_c_0.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.ERROR_TDC) ? Color.Red : Color.Green; }));
                            //С1 - напряжение батареи ниже порога
                            pnl_c_1.Invoke(new MethodInvoker(delegate { pnl_c_1.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.SVS_ALARM) ? Color.Red : Color.Green; }));
                            //С2 - нет УЗС
                            pnl_c_2.Invoke(new MethodInvoker(delegate { pnl_c_2.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.NO_UZS) ? Color.Red : Color.Green; }));
                            //С3 - расход больше максимального
                            pnl_c_3.Invoke(new MethodInvoker(delegate { pnl_c_3.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.OVF_QT) ? Color.Red : Color.Green; }));
                            //С4 - превышение верхнего порога расхода, выход №1
                            pnl_c_4.Invoke(new MethodInvoker(delegate { pnl_c_4.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.OVF_QLIM_HIGH1) ? Color.Red : Color.Green; }));
                            //С5 - принижение нижнего порога расхода, выход №1
                            pnl_c_5.Invoke(new MethodInvoker(delegate { pnl_c_5.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.OVF_QLIM_LOW1) ? Color.Red : Color.Green; }));
                            //С8 - обрыв датчика ПТ1
                            pnl_c_8.Invoke(new MethodInvoker(delegate { pnl_c_8.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT1_OBR) ? Color.Red : Color.Green; }));
                            //С9 - короткое замыкание датчика ПТ1
                            pnl_c_9.Invoke(new MethodInvoker(delegate { pnl_c_9.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT1_KZ) ? Color.Red : Color.Green; }));
                            //С10 - обрыв датчика ПТ2
                            pnl_c_10.Invoke(new MethodInvoker(delegate { pnl_c_10.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT2_OBR) ? Color.Red : Color.Green; }));
                            //С11 - короткое замыкание датчика ПТ2
                            pnl_c_11.Invoke(new MethodInvoker(delegate { pnl_c_11.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT2_KZ) ? Color.Red : Color.Green; }));
                            //С12 - t1 - t2 < dt
                            pnl_c_12.Invoke(new MethodInvoker(delegate { pnl_c_12.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.T1_MINUS_T2_LESS_dT) ? Color.Red : Color.Green; }));
                        }
                    }
                    else if (VDBs[4]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        pnl_c_0.Invoke(new MethodInvoker(delegate { pnl_c_0.BackColor = Color.Gray; }));
                        // Gray marks a block with no data. The report flags below test for Red
                        // only, so gray panels are saved as false, the same as green.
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

                    // The eleven flags NS1 to NS11 map in order to panels C0–C5 and C8–C12, so NS7
                    // corresponds to C8. Each flag is true only for a red panel.
                    CurrentReport.CurrentData.NS1 = pnl_c_0.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS2 = pnl_c_1.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS3 = pnl_c_2.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS4 = pnl_c_3.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS5 = pnl_c_4.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS6 = pnl_c_5.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS7 = pnl_c_8.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS8 = pnl_c_9.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS9 = pnl_c_10.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS10 = pnl_c_11.BackColor == Color.Red;
                    CurrentReport.CurrentData.NS11 = pnl_c_12.BackColor == Color.Red;

                    // The archive time block uses the same three-way match as block 0, and it
                    // writes to the archive label instead.
                    if (VDBs[5]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode.TypeF_6BytesBoolean &&
                        VDBs[5]._VIF._UnitAndMultiplier == WMBus.wMBusModule.PrimaryVIFCode.TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU &&
                        VDBs[5]._VIF._AdditionalDataType == WMBus.wMBusModule.AdditionalDataTypeCode.TimePointTypeI_6BytesYYMMDDhhmmss_1NaNSU)
                    {
                        //Дата/время последнего обращения к прибору (Архив)
                        lb_archtimevalue.Invoke(new MethodInvoker(delegate { lb_archtimevalue.Text = wMBusModule.TypeIToDateTime(VDBs[5]._Data).ToString(); }));
                    }
                    else if (VDBs[5]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_archtimevalue.Invoke(new MethodInvoker(delegate { lb_archtimevalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[5]._DIF._Length); }));
                    }

                    // As with the current time, an unmatched block leaves the earlier label text,
                    // and that text is copied into the archive section.
                    CurrentReport.ArchData.DateTime = lb_archtimevalue.Text;

                    // The archive heat counter follows the same rules as block 1: eight bytes
                    // only, with the optional Гкал conversion.
                    if (VDBs[6]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._8BytesIntegerBinaryLSB)
                    {
                        //объем тепла из памяти прибора
                        lb_archvolumeheatvalue.Invoke(new MethodInvoker(delegate
                        {
                            string reading = "";

                            // The conversion again applies only when the VIF says the unit comes
                            // from the DIF.
                            if (VDBs[6]._VIF._UnitAndMultiplier == WMBus.wMBusModule.PrimaryVIFCode.DIFUnitOnly)
                            {
                                // The same checkbox governs both heat labels, so current and
                                // archive heat decoded from one answer always share the same unit.
                                if (cbkj2Gcal.Checked)
                                {
                                    // This uses the same division and eight-decimal formatting as
                                    // the current heat value, so the two figures are directly
                                    // comparable.
                                    reading = (BitConverter.ToInt64(VDBs[6]._Data, 0) / 4183453.23741d).ToString("F8") + " Гкал";
                                }
                                else
                                {
                                    reading = BitConverter.ToInt64(VDBs[6]._Data, 0).ToString() + " " + WMBus.EnumExtenders.ToStringXMeasureTranslate(VDBs[6]._VIF._UnitAndMultiplier);
                                }
                            }
                            else
                            {
                                // A non-DIF unit is shown raw with the library's unit text, as for
                                // block 1.
                                reading = BitConverter.ToInt64(VDBs[6]._Data, 0).ToString() + " " + WMBus.EnumExtenders.ToStringXMeasureTranslate(VDBs[6]._VIF._UnitAndMultiplier);
                            }

                            lb_archvolumeheatvalue.Text = reading;
                        }));
                    }
                    else if (VDBs[6]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_archvolumeheatvalue.Invoke(new MethodInvoker(delegate { lb_archvolumeheatvalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[6]._DIF._Length); }));
                    }

                    // Copied after the label update, so an unmatched block 6 repeats the previous
                    // archive heat text in the report.
                    CurrentReport.ArchData.Q_W = lb_archvolumeheatvalue.Text;

                    // The archive second counters at blocks 7 and 8 are decoded like blocks 2 and
                    // 3.
                    if (VDBs[7]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //наработка за время наблюдения
                        TimeSpan TS = new TimeSpan(0, 0, (int)BitConverter.ToUInt32(VDBs[7]._Data, 0));
                        // For example, 3600 seconds is shown as "0дн 01ч 00м 00с".
                        lb_archontimevalue.Invoke(new MethodInvoker(delegate { lb_archontimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[7]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_archontimevalue.Invoke(new MethodInvoker(delegate { lb_archontimevalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[7]._DIF._Length); }));
                    }

                    // Archive data gets its own WorkTime field, separate from the current data.
                    CurrentReport.ArchData.WorkTime = lb_archontimevalue.Text;

                    // Block 8 mirrors block 3 for the archive group.
                    if (VDBs[8]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //наработка за время работы
                        TimeSpan TS = new TimeSpan(0, 0, (int)BitConverter.ToUInt32(VDBs[8]._Data, 0));
                        lb_archworktimevalue.Invoke(new MethodInvoker(delegate { lb_archworktimevalue.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[8]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_archworktimevalue.Invoke(new MethodInvoker(delegate { lb_archworktimevalue.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[8]._DIF._Length); }));
                    }

                    // This completes the archive duration fields before the archive status word is
                    // handled.
                    CurrentReport.ArchData.WorkTimeWOError = lb_archworktimevalue.Text;

                    // These are the same three guards as for block 4, including the VIFE count
                    // check that protects the VIFEs[0] read.
                    if (VDBs[9]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._2BytesIntegerBinaryLSB &&
                        (int)VDBs[9]._VIF._UnitAndMultiplier == 253 &&
                        VDBs[9]._VIFEs.Length > 0)
                    {
                        // Only a first VIFE of 23 updates the archive panels; any other value
                        // keeps their old colors.
                        if (VDBs[9]._VIFEs[0]._UnitAndMultiplier == 23)
                        {
                            //Накопленные часовые данные/состояния
                            WMBus.VzljotwMBusDevices.NS NSFlags = (WMBus.VzljotwMBusDevices.NS)BitConverter.ToUInt16(VDBs[9]._Data, 0);

                            //А0 - аппаратная неисправность прибора
                            pnl_a_0.Invoke(new MethodInvoker(delegate { pnl_a_0.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.ERROR_TDC) ? Color.Red : Color.Green; }));
                            //А1 - напряжение батареи ниже порога
                            pnl_a_1.Invoke(new MethodInvoker(delegate { pnl_a_1.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.SVS_ALARM) ? Color.Red : Color.Green; }));
                            //А2 - нет УЗС
                            pnl_a_2.Invoke(new MethodInvoker(delegate { pnl_a_2.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.NO_UZS) ? Color.Red : Color.Green; }));
                            //А3 - расход больше максимального
                            pnl_a_3.Invoke(new MethodInvoker(delegate { pnl_a_3.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.OVF_QT) ? Color.Red : Color.Green; }));
                            //А4 - превышение верхнего порога расхода, выход №1
                            pnl_a_4.Invoke(new MethodInvoker(delegate { pnl_a_4.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.OVF_QLIM_HIGH1) ? Color.Red : Color.Green; }));
                            //А5 - принижение нижнего порога расхода, выход №1
                            pnl_a_5.Invoke(new MethodInvoker(delegate { pnl_a_5.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.OVF_QLIM_LOW1) ? Color.Red : Color.Green; }));
                            //А8 - обрыв датчика ПТ1
                            pnl_a_8.Invoke(new MethodInvoker(delegate { pnl_a_8.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT1_OBR) ? Color.Red : Color.Green; }));
                            //А9 - короткое замыкание датчика ПТ1
                            pnl_a_9.Invoke(new MethodInvoker(delegate { pnl_a_9.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT1_KZ) ? Color.Red : Color.Green; }));
                            //А10 - обрыв датчика ПТ2
                            pnl_a_10.Invoke(new MethodInvoker(delegate { pnl_a_10.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT2_OBR) ? Color.Red : Color.Green; }));
                            //А11 - короткое замыкание датчика ПТ2
                            pnl_a_11.Invoke(new MethodInvoker(delegate { pnl_a_11.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.PT2_KZ) ? Color.Red : Color.Green; }));
                            //А12 - t1 - t2 < dt
                            pnl_a_12.Invoke(new MethodInvoker(delegate { pnl_a_12.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.T1_MINUS_T2_LESS_dT) ? Color.Red : Color.Green; }));
                        }
                    }
                    else if (VDBs[9]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        pnl_a_0.Invoke(new MethodInvoker(delegate { pnl_a_0.BackColor = Color.Gray; }));
                        // Gray here also means no data, and it is saved as false in the archive
                        // flags below.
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

                    // Archive flags use the same panel-to-flag order as the current flags: A0–A5
                    // map to NS1–NS6, and A8–A12 map to NS7–NS11.
                    CurrentReport.ArchData.NS1 = pnl_a_0.BackColor == Color.Red;
                    CurrentReport.ArchData.NS2 = pnl_a_1.BackColor == Color.Red;
                    CurrentReport.ArchData.NS3 = pnl_a_2.BackColor == Color.Red;
                    CurrentReport.ArchData.NS4 = pnl_a_3.BackColor == Color.Red;
                    CurrentReport.ArchData.NS5 = pnl_a_4.BackColor == Color.Red;
                    CurrentReport.ArchData.NS6 = pnl_a_5.BackColor == Color.Red;
                    CurrentReport.ArchData.NS7 = pnl_a_8.BackColor == Color.Red;
                    CurrentReport.ArchData.NS8 = pnl_a_9.BackColor == Color.Red;
                    CurrentReport.ArchData.NS9 = pnl_a_10.BackColor == Color.Red;
                    CurrentReport.ArchData.NS10 = pnl_a_11.BackColor == Color.Red;
                    CurrentReport.ArchData.NS11 = pnl_a_12.BackColor == Color.Red;

                    // The loop runs on the list's thread, and it reads the identificator label
                    // there as well.
                    lv_find_meter.Invoke(new MethodInvoker(delegate
                    {
                        foreach (ListViewItem lvi in lv_find_meter.Items)
                        {
                            // The comparison is exact string equality with each row's first
                            // column. Every matching row is updated, not only the first.
                            if (lvi.Text == lb_identificator_meter_value.Text)
                            {
                                // SubItems[2] is the third column of the row.
                                lvi.SubItems[2].Text = "подключен";
                            }
                        }
                    }));
                }

                // Seven-block layout. Block 0 is not read; blocks 1 and 2 are volumes, 3 and 4
                // second counters, 5 a status word and 6 an extended identifier. Because the
                // counts 10 and 7 exclude each other, at most one layout runs per answer.
                if (VDBs.Length == 7)
                {
                    // This reverses the ten-block visibility: the current and archive groups are
                    // hidden and the alternate group is shown.
                    gb_currvalues.Invoke(new MethodInvoker(delegate { gb_currvalues.Visible = false; }));
                    gb_archvalues.Invoke(new MethodInvoker(delegate { gb_archvalues.Visible = false; }));
                    gb_currvalues_turntable.Invoke(new MethodInvoker(delegate { gb_currvalues_turntable.Visible = true; }));

                    // Save button visibility and receive time are set just as in the ten-block
                    // layout.
                    bt_savereport.Invoke(new MethodInvoker(delegate { bt_savereport.Visible = true; }));

                    CurrentReport.DateTimeReceive = DateTime.Now;

                    // Volume is read as an unsigned 32-bit integer with the library's unit text.
                    // Unlike the heat counter, there is no conversion option here.
                    if (VDBs[1]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //+ положительный объем(V1)
                        lb_currvolumevalue_t.Invoke(new MethodInvoker(delegate { lb_currvolumevalue_t.Text = BitConverter.ToUInt32(VDBs[1]._Data, 0).ToString() + " " + WMBus.EnumExtenders.ToStringXMeasureTranslate(VDBs[1]._VIF._UnitAndMultiplier); }));
                    }
                    else if (VDBs[1]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currvolumevalue_t.Invoke(new MethodInvoker(delegate { lb_currvolumevalue_t.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[1]._DIF._Length); }));
                    }

                    // The positive volume goes into the same Q_W field that the ten-block layout
                    // uses for heat, so the meaning of that field depends on which layout arrived.
                    CurrentReport.CurrentData.Q_W = lb_currvolumevalue_t.Text;

                    // The negative volume is decoded the same way: four unsigned bytes plus unit
                    // text.
                    if (VDBs[2]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //- отрицательный объем(V1)
                        lb_currminusvolumevalue_t.Invoke(new MethodInvoker(delegate { lb_currminusvolumevalue_t.Text = BitConverter.ToUInt32(VDBs[2]._Data, 0).ToString() + " " + WMBus.EnumExtenders.ToStringXMeasureTranslate(VDBs[2]._VIF._UnitAndMultiplier); }));
                    }
                    else if (VDBs[2]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currminusvolumevalue_t.Invoke(new MethodInvoker(delegate { lb_currminusvolumevalue_t.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[2]._DIF._Length); }));
                    }

                    // Q_minus is written only by this layout; a ten-block answer never touches it.
                    CurrentReport.CurrentData.Q_minus = lb_currminusvolumevalue_t.Text;

                    // The second counters sit at blocks 3 and 4 here, one position earlier than in
                    // the ten-block layout.
                    if (VDBs[3]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //наработка за время наблюдения
                        TimeSpan TS = new TimeSpan(0, 0, (int)BitConverter.ToUInt32(VDBs[3]._Data, 0));
                        lb_currontimevalue_t.Invoke(new MethodInvoker(delegate { lb_currontimevalue_t.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[3]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currontimevalue_t.Invoke(new MethodInvoker(delegate { lb_currontimevalue_t.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[3]._DIF._Length); }));
                    }

                    // These fill the same WorkTime and WorkTimeWOError fields as the ten-block
                    // current data.
                    CurrentReport.CurrentData.WorkTime = lb_currontimevalue_t.Text;

                    if (VDBs[4]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._4BytesIntegerBinaryLSB)
                    {
                        //наработка за время работы
                        TimeSpan TS = new TimeSpan(0, 0, (int)BitConverter.ToUInt32(VDBs[4]._Data, 0));
                        // This uses the same duration format as the other counters.
                        lb_currworktimevalue_t.Invoke(new MethodInvoker(delegate { lb_currworktimevalue_t.Text = TS.ToString(@"d\д\н\ hh\ч\ mm\м\ ss\с"); }));
                    }
                    else if (VDBs[4]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        lb_currworktimevalue_t.Invoke(new MethodInvoker(delegate { lb_currworktimevalue_t.Text = WMBus.EnumExtenders.ToStringXTranslate(VDBs[4]._DIF._Length); }));
                    }

                    CurrentReport.CurrentData.WorkTimeWOError = lb_currworktimevalue_t.Text;

                    // These are the same guards as the other status blocks, so an empty VIFE list
                    // skips decoding.
                    if (VDBs[5]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._2BytesIntegerBinaryLSB &&
                        (int)VDBs[5]._VIF._UnitAndMultiplier == 253 &&
                        VDBs[5]._VIFEs.Length > 0)
                    {
                        // Only the hardware-fault bit is shown here; the other flags in the word
                        // are decoded but not displayed.
                        if (VDBs[5]._VIFEs[0]._UnitAndMultiplier == 23)
                        {
                            //Данные/состояния, накопленные на текущий момент
                            WMBus.VzljotwMBusDevices.NS NSFlags = (WMBus.VzljotwMBusDevices.NS)BitConverter.ToUInt16(VDBs[5]._Data, 0);

                            //С0 - аппаратная неисправность прибора
                            pnl_c_1_t.Invoke(new MethodInvoker(delegate { pnl_c_1_t.BackColor = NSFlags.HasFlag(WMBus.VzljotwMBusDevices.NS.ERROR_TDC) ? Color.Red : Color.Green; }));
                        }
                    }
                    else if (VDBs[5]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._NoDataNoTXData)
                    {
                        //нет данных
                        pnl_c_1_t.Invoke(new MethodInvoker(delegate { pnl_c_1_t.BackColor = Color.Gray; }));
                    }

                    // Only NS1 is written in this layout. NS2 to NS11 keep whatever values
                    // CurrentReport.CurrentData already held.
                    CurrentReport.CurrentData.NS1 = pnl_c_1_t.BackColor == Color.Red;
                    
                    // The identifier is taken only when the block is eight bytes and its VIF is
                    // EnhancedIdentification. Otherwise the label and FullIdentificator are left
                    // as they were.
                    if (VDBs[6]._DIF._Length == WMBus.wMBusModule.DataLengthAndCodingCode._8BytesIntegerBinaryLSB &&
                        VDBs[6]._VIF._UnitAndMultiplier == WMBus.wMBusModule.PrimaryVIFCode.EnhancedIdentification)
                    {
                        //Отображение расширенного идентификатора. Тип I. По стандарту EN 13757-3:2013
                        ulong Ext_ID = BitConverter.ToUInt64(VDBs[6]._Data, 0);
                        // The eight bytes are read by BitConverter in the machine's byte order and
                        // shown as an unsigned decimal number.
                        lb_curr_ext_id.Invoke(new MethodInvoker(delegate { lb_curr_ext_id.Text = Ext_ID.ToString(); }));

                        // The copy sits inside the branch, so a block that does not match never
                        // overwrites an earlier identifier in the report.
                        CurrentReport.CurrentData.FullIdentificator = lb_curr_ext_id.Text;
                    }

                    // This is the same connected-marking step as in the ten-block layout, run
                    // after all labels are filled.
                    lv_find_meter.Invoke(new MethodInvoker(delegate
                    {
                        foreach (ListViewItem lvi in lv_find_meter.Items)
                        {
                            // This compares against the identificator label's current text; that
                            // label is not updated by this method.
                            if (lvi.Text == lb_identificator_meter_value.Text)
                            {
                                // Rows that do not match keep their existing status text; nothing
                                // is reset here.
                                lvi.SubItems[2].Text = "подключен";
                            }
                        }
                    }));
                }
            }
        }
        
    }
}
