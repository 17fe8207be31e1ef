using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SeltaVex.Tests
{
    public class ConnectionJobTests
    {
        // Heat meter ТСР-К 00012345 and water meter УС-1 00054321, as the module hears them.
        public const string Heat = "5B4C000123452304 85 066D001E0A4E3C00 077F4E61BC0000000000 0420CD5F0100 042480510100 02FD170001 466D000000413C00 477FE0AEBB0000000000 442080510100 442440190100 42FD170001\n";
        public const string Water = "5B4C000543212607 70 066D001E0A4E3C00 041387D61200 04933CD2040000 0420CD5F0100 042480510100 02FD170100 0779158101102D070000\n";

        [Fact]
        public void RefreshListsTheModulesPort()
        {
            using (Module module = Module.StandIn(""))
            using (App app = new App())
            {
                app.Click("Bt_refresh_comsClick");
                Assert.Contains(module.Port, app.Do(() => app.Get<ComboBox>("cb_coms").Items.Cast<object>().ToArray()));
            }
        }

        [Fact]
        public void ConnectOpensThePortAndPingsTheModule()
        {
            using (Module module = Module.StandIn(""))
            using (App app = new App())
            {
                app.Connect(module);
                app.WaitLog("Ответ на команду [Пинг]: [Выполнено]");
                Assert.Equal(Color.Green, app.Do(() => app.Get<Panel>("pnl_connection").BackColor));
                Assert.Equal(Color.Green, app.Do(() => app.Get<Panel>("pnl_connection_stick").BackColor));
                Assert.False(app.Do(() => app.Get<Button>("bt_create_wmb_obj").Enabled));
            }
        }

        [Fact]
        public void APortThatCannotBeOpenedShowsRedAndUnlocks()
        {
            using (App app = new App())
            {
                Module module = Module.StandIn("");
                app.Click("Bt_refresh_comsClick");
                module.Dispose();
                app.Do(() => app.Get<ComboBox>("cb_coms").SelectedItem = module.Port);
                app.Click("Bt_create_wmb_objClick");
                Assert.Equal(Color.Red, app.Do(() => app.Get<Panel>("pnl_connection").BackColor));
                Assert.True(app.Do(() => app.Get<Button>("bt_create_wmb_obj").Enabled && app.Get<ComboBox>("cb_coms").Enabled));
            }
        }

        [Fact]
        public void DisconnectAndClosingReleaseTheModule()
        {
            using (Module module = Module.StandIn(""))
            {
                using (App app = new App())
                {
                    app.Connect(module);
                    app.WaitLog("Ответ на команду [Пинг]");
                    app.Click("Bt_destroy_wmb_objClick");
                    Assert.Equal(Color.Gray, app.Do(() => app.Get<Panel>("pnl_connection").BackColor));
                    Assert.True(app.Do(() => app.Get<Button>("bt_create_wmb_obj").Enabled));
                    app.Click("Bt_pingClick");
                    Assert.EndsWith("Ошибка! Нет подключения!\r\n".Replace("\r\n", System.Environment.NewLine), app.Log);

                    app.Connect(module);
                    app.WaitLog("Ответ на команду [Пинг]", 2);
                    app.Do(() => app.Form.Close());
                    Assert.Null(app.Get<object>("wMBusMod"));
                }
            }
        }
    }
}
