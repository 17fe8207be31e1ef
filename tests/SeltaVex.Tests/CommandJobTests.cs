using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SeltaVex.Tests
{
    public class CommandJobTests
    {
        const string Key = "00112233445566778899AABBCCDDEEFF";
        const string AddAnswer = "Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: ";

        [Fact]
        public void LogoDoubleClickShowsTheSettingsTabAndPingAnswers()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                // The logo's place in the designer: 383×383 at 517,183 on the 906×575 page, anchored
                // to its bottom right. A double-click at its centre must reach the logo.
                Assert.True(app.Do(() =>
                {
                    TabPage page = app.Get<TabPage>("tabPage1");
                    Point centre = new Point(page.Width - (906 - 517) + 383 / 2, page.Height - (575 - 183) + 383 / 2);
                    return page.GetChildAtPoint(centre) == app.Get<PictureBox>("pb_logo");
                }), "the logo does not cover its place");
                app.Click("Pb_logoDoubleClick");
                Assert.Same(app.Get<TabControl>("tc_main"), app.Do(() => app.Get<TabPage>("tabPage2").Parent));
                app.Click("Bt_pingClick");
                app.WaitLog("Ответ на команду [Пинг]: [Выполнено]", 2);
            }
        }

        [Fact]
        public void ResetIsAnsweredAsAnUnrecognisedCommand()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Click("Bt_resetClick");
                app.WaitLog("Ответ на нераспознанную команду: [Выполнено]");
            }
        }

        [Fact]
        public void CleanUpLostTelegrams()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Click("Bt_clean_telegramsClick");
                app.WaitLog("Ответ на [Очистить потерянные телеграммы]: [Выполнено]");
            }
        }

        [Fact]
        public void ReadTheModuleKey()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Click("Bt_get_ekClick");
                app.WaitLog("Ответ на [Прочитать ключ шифрования модуля]: [" + BitConverter.ToString(new byte[16]) + "]");
            }
        }

        [Fact]
        public void WriteTheModuleKeyThenReadIt()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Type("tb_enc_key", Key);
                app.Click("Bt_set_ekClick");
                app.WaitLog("Ответ на [Записать ключ шифрования модуля]: [Выполнено]");
                app.Click("Bt_get_ekClick");
                app.WaitLog("Ответ на [Прочитать ключ шифрования модуля]: [00-11-22-33-44-55-66-77-88-99-AA-BB-CC-DD-EE-FF]");
            }
        }

        [Fact]
        public void AddMetersByIdentificatorFields()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Type("tb_ad1", "5B4C");
                app.Type("tb_ad2", "00012345");
                app.Type("tb_ad3", "23");
                app.Type("tb_ad4", "04");
                Assert.Equal("5B4C000123452304", app.Text("tb_meteraddress"));
                app.Click("Bt_addmeterdeviceClick");
                app.WaitLog(AddAnswer + "[00-01]");
                app.Type("tb_ad2", "00054321");
                app.Click("Bt_addmeterdeviceClick");
                app.WaitLog(AddAnswer + "[00-02]");
            }
        }

        [Fact]
        public void AddAMeterWithTheKeyThenReadItsKey()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Type("tb_enc_key", Key);
                app.AddMeter("5B4C000123452304");
                app.WaitLog(AddAnswer + "[00-01]");
                app.Type("tb_ID_meterdevice", "0001");
                app.Click("Bt_get_spec_keyClick");
                app.WaitLog("Ответ на [Прочитать ключ шифрования измерителя по ID]: [00-11-22-33-44-55-66-77-88-99-AA-BB-CC-DD-EE-FF]");
            }
        }

        [Fact]
        public void WriteAMetersKeyByID()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Type("tb_meteraddress", "5B4C000123452304");
                app.Click("Bt_addmeterdeviceClick");
                app.WaitLog(AddAnswer + "[00-01]");
                app.Type("tb_ID_meterdevice", "0001");
                app.Type("tb_enc_key", Key);
                app.Click("Bt_set_spec_keyClick");
                app.WaitLog("Ответ на [Записать ключ шифрования измерителя по ID]: [Выполнено]");
                app.Click("Bt_get_spec_keyClick");
                app.WaitLog("[00-11-22-33-44-55-66-77-88-99-AA-BB-CC-DD-EE-FF]");
            }
        }

        [Fact]
        public void ReadMetersIdentificatorsByID()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.AddMeter("5B4C000123452304");
                app.AddMeter("1234000003E90107");
                app.WaitLog(AddAnswer + "[00-02]");

                app.Type("tb_ID_meterdevice", "0001");
                app.Click("Bt_getaddressbyidClick");
                app.WaitLog("Ответ на [Прочитать идентификатор измерителя по ID]: [5B-4C-00-01-23-45-23-04]");
                Assert.True(Wait.Until(() => app.Rows.Length == 1));
                Assert.Equal("00012345", app.Text("lb_identificator_meter_value"));
                Assert.Equal(new[] { "00012345", "ТСР-К", "подключен" }, app.Rows[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
                Assert.Equal("5B4C000123452304", app.Rows[0].Name);

                // Another maker's meter: its number in decimal, its type's name.
                app.Type("tb_ID_meterdevice", "0002");
                app.Click("Bt_getaddressbyidClick");
                Assert.True(Wait.Until(() => app.Rows.Length == 2));
                Assert.Equal("1001", app.Text("lb_identificator_meter_value"));
                Assert.Equal("Прочие модули", app.Rows[1].SubItems[1].Text);

                app.Type("tb_ID_meterdevice", "0009");
                app.Click("Bt_getaddressbyidClick");
                app.WaitLog("Ответ на [Прочитать идентификатор измерителя по ID]: [Нет такого измерителя]");
            }
        }

        [Fact]
        public void RemoveAMeterByID()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.AddMeter("5B4C000123452304");
                app.WaitLog(AddAnswer + "[00-01]");
                app.Type("tb_ID_meterdevice", "0001");
                app.Click("Bt_removemeterdeviceClick");
                app.WaitLog("Ответ на [Удалить измеритель по ID]: [Выполнено]");
                app.Click("Bt_removemeterdeviceClick");
                app.WaitLog("Ответ на [Удалить измеритель по ID]: [Нет такого измерителя]");
            }
        }

        [Fact]
        public void RemoveAllMetersThenCountThem()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.AddMeter("5B4C000123452304");
                app.AddMeter("5B4C000543212607");
                app.WaitLog(AddAnswer + "[00-02]");
                app.Click("Bt_getcountdevicesClick");
                app.WaitLog("Ответ на [Прочитать количество измерителей в памяти]: [00-02]");
                app.Click("Bt_removeallmeterdeviceClick");
                app.WaitLog("Ответ на [Удалить измеритель по ID]: [Выполнено]");
                app.Click("Bt_getcountdevicesClick");
                app.WaitLog("Ответ на [Прочитать количество измерителей в памяти]: [00-00]");
            }
        }

        [Fact]
        public void ClearTheLog()
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                app.Click("Bt_tb_log_clearClick");
                Assert.Equal("", app.Log);
            }
        }

        [Fact]
        public void EveryCommandWithoutAConnectionSaysSo()
        {
            string[] commands =
            {
                "Bt_pingClick", "Bt_resetClick", "Bt_clean_telegramsClick", "Bt_get_ekClick", "Bt_set_ekClick",
                "Bt_addmeterdeviceClick", "Bt_addmeterdevicewithkeyClick", "Bt_getaddressbyidClick", "Bt_get_spec_keyClick",
                "Bt_set_spec_keyClick", "Bt_removemeterdeviceClick", "Bt_removeallmeterdeviceClick", "Bt_getcountdevicesClick",
            };
            using (App app = new App())
            {
                foreach (string command in commands)
                {
                    app.Click(command);
                    Assert.EndsWith("Ошибка! Нет подключения!" + Environment.NewLine, app.Log);
                }
            }
        }
    }
}
