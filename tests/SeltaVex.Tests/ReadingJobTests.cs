/*
 * Checks how telegrams the module stores are read and shown: log lines, heat and water panels,
 * fault colours, the text report, and the CSV and XML exports. Most tests add a meter and wait for
 * the line that starts with Identified, which follows a read telegram, before inspecting anything.
 * AFullStoreIsCleaned instead uses a raw module and checks the frame exchange itself. Files
 * written beside the executable are deleted before and after each test through Export.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WMBus;
using Xunit;

namespace SeltaVex.Tests
{
    public class ReadingJobTests
    {
        const string Heat = ConnectionJobTests.Heat, Water = ConnectionJobTests.Water;
        /// <summary>
        /// This is the prefix of the identification answer line. Tests wait on it, sometimes with
        /// part of the id appended, as the sign that a telegram has been processed.
        /// </summary>
        const string Identified = "Ответ на [Прочитать идентификатор измерителя по ID]: [";

        /// <summary>
        /// These are the eleven fault-panel indexes; 6 and 7 have no panels to check.
        /// </summary>
        static readonly int[] FaultPanels = { 0, 1, 2, 3, 4, 5, 8, 9, 10, 11, 12 };

        [Fact]
        public void AStoredTelegramIsLoggedReadAndItsMeterAsked()
        {
            using (Module module = Module.StandIn(Heat))
            using (App app = App.ConnectedTo(module))
            {
                app.AddMeter("5B4C000123452304");
                app.WaitLog(Identified + "5B-4C-00-01-23-45-23-04]");
                // The log is read once, so all asserts below see the same text.
                string log = app.Log;
                Assert.Contains("Доступна телеграмма со статусом: [Телеграмма доступна для чтения]", log);
                Assert.Contains("Telegram ID: hex[ 1 ] dec[ 1 ]", log);
                Assert.Contains("Meter ID: hex[ 1 ] dec[ 1 ]", log);
                Assert.Contains("APL_STATUS_CONNECTED: [True]", log);
                Assert.Contains("Отправляем команду [Чтение телеграммы c номером]: [1]. Команда отправлена.", log);
                Assert.Equal("-85 dBm", app.Text("lb_signal_q_value"));
            }
        }

        [Fact]
        public void AFullStoreIsCleaned()
        {
            // The app is created unconnected and the module is raw, so the test sees every frame
            // from the connection on.
            using (Module module = Module.Raw())
            using (App app = new App())
            {
                app.Connect(module);
                // Order of frames: the app's 0x01 on connect, the test's 0x80 frame carrying 0x01
                // 0x00, then the app's 0x03 reply. Only after that does the full-store status
                // reach the log.
                Assert.Equal(Module.Frame(0x01), module.ReadFrame());
                module.Write(Module.Frame(0x80, 0x01, 0x00));
                Assert.Equal(Module.Frame(0x03), module.ReadFrame());
                app.WaitLog("Доступна телеграмма со статусом: [Хранилище телеграмм заполнено]");
            }
        }

        [Fact]
        public void AHeatMetersTelegramFillsTheCurrentAndArchivePanels()
        {
            using (Module module = Module.StandIn(Heat))
            using (App app = App.ConnectedTo(module))
            {
                // The tab is looked at before the first telegram arrives.
                app.ShowTabOf("gb_currvalues");
                app.AddMeter("5B4C000123452304");
                app.WaitLog(Identified);
                Assert.True(app.Visible("gb_currvalues") && app.Visible("gb_archvalues"));
                // The message is shown if the group box's window belongs to a thread other than
                // the UI thread.
                Assert.True(app.OnUIThread("gb_currvalues"), "gb_currvalues has its window on another thread");
                Assert.Equal(new DateTime(2026, 12, 14, 10, 30, 0).ToString(), app.Text("lb_currtimevalue"));
                // The raw heat of 12345678 is divided by 4183453.23741 and printed with eight
                // decimals, as the app does while cbkj2Gcal is checked.
                Assert.Equal((12345678 / 4183453.23741d).ToString("F8") + " Гкал", app.Text("lb_currvolumeheatvalue"));
                Assert.Equal("1дн 01ч 01м 01с", app.Text("lb_currontimevalue"));
                Assert.Equal("1дн 00ч 00м 00с", app.Text("lb_currworktimevalue"));
                Assert.Equal(new DateTime(2026, 12, 1).ToString(), app.Text("lb_archtimevalue"));
                Assert.Equal("0дн 20ч 00м 00с", app.Text("lb_archworktimevalue"));
                // Bit 8 of both fault words is set: only panel 8 is red.
                foreach (int bit in FaultPanels)
                {
                    // Both fault words set bit 8, so the current and archive panels agree.
                    Assert.Equal(bit == 8 ? Color.Red : Color.Green, app.Color("pnl_c_" + bit));
                    Assert.Equal(bit == 8 ? Color.Red : Color.Green, app.Color("pnl_a_" + bit));
                }

                // The next telegram, with the kJ→Gcal switch off.
                app.Do(() => app.Get<CheckBox>("cbkj2Gcal").Checked = false);
                // The switch only shows on a later telegram, hence the waits; the archive's raw
                // heat is 12300000.
                Assert.True(Wait.Until(() => app.Text("lb_currvolumeheatvalue") == "12345678 кДж"));
                Assert.True(Wait.Until(() => app.Text("lb_archvolumeheatvalue") == "12300000 кДж"));
            }
        }

        [Fact]
        public void AWaterMetersTelegramFillsTheWaterPanel()
        {
            using (Module module = Module.StandIn(Water))
            using (App app = App.ConnectedTo(module))
            {
                app.ShowTabOf("gb_currvalues_turntable");
                app.AddMeter("5B4C000543212607");
                app.WaitLog(Identified);
                Assert.True(app.Visible("gb_currvalues_turntable"));
                Assert.True(app.OnUIThread("gb_currvalues_turntable"), "gb_currvalues_turntable has its window on another thread");
                Assert.False(app.Visible("gb_currvalues"));
                Assert.Equal("1234567 л", app.Text("lb_currvolumevalue_t"));
                Assert.Equal("1234 л", app.Text("lb_currminusvolumevalue_t"));
                Assert.Equal("1дн 01ч 01м 01с", app.Text("lb_currontimevalue_t"));
                Assert.Equal("1дн 00ч 00м 00с", app.Text("lb_currworktimevalue_t"));
                Assert.Equal(Color.Red, app.Color("pnl_c_1_t"));
                Assert.Equal("7890123456789", app.Text("lb_curr_ext_id"));
            }
        }

        [Fact]
        public void ViewTheReport()
        {
            using (Module module = Module.StandIn(Heat))
            using (App app = App.ConnectedTo(module))
            {
                app.AddMeter("5B4C000123452304");
                app.WaitLog(Identified);
                app.Click("Bt_tb_log_clearClick");
                app.Click("Bt_viewreportClick");
                string[] lines = app.Log.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("*** Данные для отчета ***", lines[0]);
                Assert.Equal(new[] { "00012345", "-85", new DateTime(2026, 12, 14, 10, 30, 0).ToString() }, lines.Skip(2).Take(3));
                // The eleven flags follow FaultPanels order, so the seventh, True, is panel 8, the
                // one shown red.
                Assert.Equal(new[] { "False", "False", "False", "False", "False", "False", "True", "False", "False", "False", "False" }, lines.Skip(8).Take(11));
            }
        }

        /// <summary>
        /// Removing any leftover file makes File.Exists and ReadAllLines see only this run's
        /// output; File.Delete ignores a missing file.
        /// </summary>
        static string Export(string name)
        {
            string path = Application.StartupPath + "\\" + name;
            File.Delete(path);
            return path;
        }

        [Fact]
        public void SaveTheReportAsCsvPerDevice()
        {
            string heat = Export("export_ТСР-К.csv"), water = Export("export_УС-1.csv"), none = Export("export_.csv");
            using (App idle = new App())
            {
                // With no meter read, the save must write no file under an empty device name.
                idle.Click("Bt_savereportClick");
                Assert.False(File.Exists(none));
            }
            using (Module module = Module.StandIn(Heat + Water))
            using (App app = App.ConnectedTo(module))
            {
                app.AddMeter("5B4C000123452304");
                app.WaitLog(Identified + "5B");
                app.Click("Bt_savereportClick");
                app.Click("Bt_savereportClick");
                string[] lines = File.ReadAllLines(heat);
                // The header plus one row per save: each of the two clicks appends a row rather
                // than rewriting the file.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("Дата/время получения данных;Идентификатор;Уровень сигнала;Дата/время текущие;Тепло текущее;", lines[0]);
                Assert.Contains(";00012345;-85;" + new DateTime(2026, 12, 14, 10, 30, 0) + ";", lines[1]);
                Assert.Equal(34, lines[1].Split(';').Length);

                // After removing all meters, reading the water meter makes the next save go to the
                // water file.
                app.Click("Bt_removeallmeterdeviceClick");
                app.AddMeter("5B4C000543212607");
                app.WaitLog(Identified + "5B-4C-00-05");
                app.Click("Bt_savereportClick");
                lines = File.ReadAllLines(water);
                Assert.StartsWith("Дата/время получения данных;Идентификатор;Уровень сигнала;Объем текущий;Объем текущий обратный;", lines[0]);
                // The row ends with the same values the water panel shows, including the external
                // id.
                Assert.EndsWith(";00054321;-70;1234567 л;1234 л;1дн 01ч 01м 01с;1дн 00ч 00м 00с;есть;7890123456789;", lines[1]);
            }
            File.Delete(heat);
            File.Delete(water);
        }

        [Fact]
        public void CheckedReportAppendsEachIdentifiedTelegramToTheExport()
        {
            string export = Export("export.asdp");
            using (Module module = Module.StandIn(Heat))
            using (App app = App.ConnectedTo(module))
            {
                // With the report box checked, every identified telegram is appended to the
                // export. Waiting for the second identification line ensures at least two
                // responses.
                app.Do(() => app.Get<CheckBox>("cb_report").Checked = true);
                app.AddMeter("5B4C000123452304");
                app.WaitLog(Identified, 2);
            }
            // The export is loaded only after the app and the module have been disposed.
            XmlDocument doc = new XmlDocument();
            doc.Load(export);
            XmlNodeList responses = doc.SelectNodes("/DataPackage/Responses/Response");
            Assert.True(responses.Count >= 2);
            // Dropping the first two space-separated tokens of Heat leaves the record bytes as one
            // hex string.
            string records = string.Concat(Heat.Split(' ').Skip(2)).Trim();
            Assert.Equal("5B4C000123452304", responses[1]["Ident"].InnerText);
            // The second response's Data holds those record bytes in reverse order, as hex.
            Assert.Equal(Utils.ConvertByteArrayToHexString(Utils.ConvertHexStringToByteArray(records).Reverse().ToArray()), responses[1]["Data"].InnerText);
            File.Delete(export);
        }
    }
}
