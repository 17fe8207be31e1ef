/*
 * Checks how the main form handles meters heard on air, driving it through App against a Module
 * loaded with the Heat and Water records shared with ConnectionJobTests. Heard meters that the
 * module does not hold yet show up in the available combo and the found-meters list. From there
 * they can be added or connected, by type and serial or from a row, and a timer drops them once
 * they go unheard. Each test opens the module, then an App connected to it, and disposes both in
 * reverse order. Controls are read and set through app.Do, and awaited log lines order the clicks
 * against the module's answers.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SeltaVex.Tests
{
    public class OnAirJobTests
    {
        /// <summary>
        /// Reuses the connection tests' records so every test here hears the same meters.
        /// </summary>
        const string Heat = ConnectionJobTests.Heat, Water = ConnectionJobTests.Water;

        /// <summary>
        /// ToArray copies the combo items, so later asserts compare a fixed list rather than a live
        /// collection.
        /// </summary>
        static string[] Available(App app)
        {
            return app.Do(() => app.Get<ComboBox>("cb_available_meter").Items.Cast<string>().ToArray());
        }

        [Fact]
        public void MetersNotInTheModuleAreListedWithTheirSignal()
        {
            using (Module module = Module.StandIn(Heat + Water))
            using (App app = App.ConnectedTo(module))
            {
                // Waiting for the announcement line ensures both lists are filled before they are
                // read.
                app.WaitLog("Доступен новый измеритель c уровнем сигнала [-70 dBm]");
                Assert.Equal(new[] { "5B4C000123452304", "5B4C000543212607" }, Available(app));
                Assert.Equal(2, app.Rows.Length);
                // Subitem 3 is left out of the comparison. The first row is the heat meter, with
                // an empty third column and a signal of -85.
                Assert.Equal(new[] { "00012345", "ТСР-К", "", "-85" }, app.Rows[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Where((s, i) => i != 3).Select(s => s.Text));
                Assert.Equal(new[] { "00054321", "УС-1" }, app.Rows[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(2).Select(s => s.Text));
                Assert.Contains(" Тип: [Теплосчетчик]", app.Log);
            }
        }

        [Fact]
        public void AddTheChosenAvailableMeterThenClearTheList()
        {
            using (Module module = Module.StandIn(Heat + Water))
            using (App app = App.ConnectedTo(module))
            {
                // Wait.Until returns whether the condition came true, so a timeout fails here
                // instead of in the selection below.
                Assert.True(Wait.Until(() => Available(app).Length == 2));
                app.Do(() => app.Get<ComboBox>("cb_available_meter").SelectedItem = "5B4C000543212607");
                app.Click("Bt_availablemeter_addClick");
                app.WaitLog("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [00-01]");
                // The added id must have left the available list. The later telegram line then
                // shows the module now holds it.
                Assert.DoesNotContain("5B4C000543212607", Available(app));
                app.WaitLog("Доступна телеграмма");

                app.Click("Bt_clear_available_meterClick");
                // Clearing empties the combo even while meters are still heard.
                Assert.Empty(Available(app));
            }
        }

        [Fact]
        public void ConnectAMeterByTypeAndSerial()
        {
            using (Module module = Module.StandIn(Heat))
            using (App app = App.ConnectedTo(module))
            {
                // A meter is in the module first, so connecting must swap it out. The removal
                // answer is followed by an add answered 00-02.
                app.AddMeter("5B4C000543212607");
                app.Do(() => app.Get<ComboBox>("cb_meter_type").SelectedItem = "ТСР-К");
                app.Type("tb_meter_serial", "12345");
                app.Click("Bt_meter_connectClick");
                // Type ТСР-К with serial 12345 gives the address 5B4C000123452304, where the
                // serial appears zero-padded as 00012345.
                Assert.Equal("5B4C000123452304", app.Text("tb_meteraddress"));
                app.WaitLog("Ответ на [Удалить измеритель по ID]: [Выполнено]");
                app.WaitLog("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [00-02]");
                Assert.True(Wait.Until(() => app.Visible("gb_currvalues")), app.Log);
            }
        }

        [Theory]
        [InlineData("", "12345", "Выберите тип подключаемого измерителя")]
        [InlineData("УС-1", "12a45", "Содержимое поля \"Серийный номер\" должно быть числом!")]
        public void ConnectWithoutTypeOrWithAWrongSerialShowsAMessage(string type, string serial, string message)
        {
            using (Module module = Module.StandIn(""))
            using (App app = App.ConnectedTo(module))
            {
                // An empty type in the data stands for no selection at all.
                app.Do(() => app.Get<ComboBox>("cb_meter_type").SelectedItem = type == "" ? null : type);
                app.Type("tb_meter_serial", serial);
                // The handler is posted with BeginInvoke, so the modal message box it opens does
                // not hold up the test.
                app.Form.BeginInvoke(app.Handler("Bt_meter_connectClick"));

                Form box = null;
                // The message box is taken to be the first open form that is not the MainForm.
                Assert.True(Wait.Until(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm))) != null), "no message box");
                // The text is found among the box's private instance string fields by reflection.
                Assert.Contains(message, box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(box) as string));
                box.Invoke((Action)box.Close);
                // Rejected input must send no command to the module.
                Assert.DoesNotContain("Отправляем команду", app.Log);
            }
        }

        [Fact]
        public void ConnectTheMeterChosenInTheFoundListThenClearIt()
        {
            using (Module module = Module.StandIn(Heat + Water))
            using (App app = App.ConnectedTo(module))
            {
                Assert.True(Wait.Until(() => app.Rows.Length == 2));
                // With no row focused the removal re-adds nothing: the answers before a later
                // ping hold no add.
                app.Click("Bt_find_meter_connectClick");
                app.WaitLog("Ответ на [Удалить измеритель по ID]: [Выполнено]");
                app.Click("Bt_pingClick");
                app.WaitLog("Ответ на команду [Пинг]: [Выполнено]", 2);
                Assert.DoesNotContain("Ответ на [Добавить измеритель", app.Log);

                app.AddMeter("5B4C000123452304");
                Assert.True(app.Visible("lv_find_meter"));
                // Focusing the second row, the water meter, picks what the double-click handler
                // connects.
                app.Do(() => app.Get<ListView>("lv_find_meter").FocusedItem = app.Get<ListView>("lv_find_meter").Items[1]);
                app.Click("Lv_find_meterDoubleClick");
                app.WaitLog("Ответ на [Удалить измеритель по ID]: [Выполнено]", 2);
                app.WaitLog("Ответ на [Добавить измеритель с идентификатором (и ключом шифрования)]: [00-02]");
                // Only the focused row's status column reads as connected.
                Assert.Equal(new[] { "", "подключен" }, app.Rows.Select(row => row.SubItems[2].Text));
                Assert.True(Wait.Until(() => app.Visible("gb_currvalues_turntable")));

                // The clear handler runs in the same app.Do call as the count, so the count
                // reflects the clear before anything else touches the list.
                Action clear = app.Handler("Bt_find_meter_clearClick");
                Assert.Equal(0, app.Do(() =>
                {
                    clear();
                    return app.Get<ListView>("lv_find_meter").Items.Count;
                }));
            }
        }

        [Fact]
        public void TheTimerDropsMetersNotHeardWithinTheTimeout()
        {
            using (Module module = Module.StandIn(Heat, 3))
            using (App app = App.ConnectedTo(module))
            {
                Assert.True(Wait.Until(() => app.Rows.Length == 1));
                // A tick under the starting timeout keeps a meter that was heard just now.
                app.Click("TimerKillLostDeviceTick");
                Assert.Single(app.Rows);
                // A timeout of 1 followed by a 1500 ms sleep leaves the meter's last hearing older
                // than the limit, so the next tick drops it.
                app.Do(() => app.Get<NumericUpDown>("nudTimeoutToKill").Value = 1);
                Thread.Sleep(1500);
                app.Click("TimerKillLostDeviceTick");
                Assert.Empty(app.Rows);
            }
        }
    }
}
