/*
 * Drives the main form's settings jobs by clicking its buttons against a hub process reached over
 * the TCP link, then checks both what the form shows and what the hub process logged. Each test
 * opens its own HubProcess and a connected FormDriver. Most jobs are checked as a round trip:
 * change the fields, write, clear or reset the fields, then read again, so a pass shows the values
 * came back from the hub and not from leftover text. The helpers run control access on the UI
 * thread through FormDriver. Logged polls the hub's log, and Count shows that a refused command
 * never reached the hub.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Garvevia.Tests
{
    /// <summary>Server, Ethernet, port, radio and service settings against the hub stand-in over the TCP link.</summary>
    public class SettingsJobsTests
    {
        /// <summary>
        /// Compared for exact equality with ui.Messages, so the text and its line break must match
        /// what the form shows when the hub refuses a command while it is transmitting over GSM.
        /// </summary>
        private const string Busy = "Команда не может быть выполнена, так как устройство находится в процессе передачи по каналу GSM.\r\nДождитесь окончания или прервите передачу";
        private const string NotSupported = "Команда не поддерживается";
        private const string Ok = "Операция завершена успешно";

        /// <summary>Waits until the stand-in has logged a line containing the text.</summary>
        private static string Logged(HubProcess hub, string text)
        {
            // Polls up to 50 times at 100 ms, so a command the hub logs after the click returns
            // still has about five seconds to appear.
            for (int i = 0; i < 50; i++)
            {
                // LastOrDefault takes the newest matching line, so a command written twice is
                // checked by its second write's arguments, as the domain writes below rely on.
                var line = hub.Lines().Split('\n').LastOrDefault(l => l.Contains(text));
                if (line != null)
                    return line;
                Thread.Sleep(100);
            }
            // The failure carries the whole log so a missing or misnamed command can be seen at
            // once.
            throw new Exception("the stand-in never logged \"" + text + "\":\n" + hub.Lines());
        }

        /// <summary>
        /// Matching is by substring, which is why searches end in a space: "UD_WDOM " does not
        /// count UD_WDOM_ADD lines, and "UD_TRANS " does not count UD_TRANS_ONLY.
        /// </summary>
        private static int Count(HubProcess hub, string text) => hub.Lines().Split('\n').Count(l => l.Contains(text));

        /// <summary>
        /// These four helpers read or set control state through ui.Ui so the control is touched on
        /// the thread that owns it.
        /// </summary>
        private static bool Checked(FormDriver ui, string name) => ui.Ui(() => ui.Get<RadioButton>(name).Checked);

        private static bool Ticked(FormDriver ui, string name) => ui.Ui(() => ui.Get<CheckBox>(name).Checked);

        private static int Index(FormDriver ui, string name) => ui.Ui(() => ui.Get<ComboBox>(name).SelectedIndex);

        private static void Pick(FormDriver ui, string name, int index) => ui.Ui(() => ui.Get<ComboBox>(name).SelectedIndex = index);

        /// <summary>Clicks a button as a user can: only while it is shown and enabled on its tab.</summary>
        private static void Press(FormDriver ui, string name) => ui.Act(name, c =>
        {
            // CanSelect is false when the button or any parent is hidden or disabled, so the test
            // fails if the form would not let a user press it, for example a service button whose
            // panel has not been revealed by its key combination.
            if (!((Button)c).CanSelect)
                throw new Exception(name + " is hidden or disabled");
            ((Button)c).PerformClick();
        });

        /// <summary>Picks a radio button as a user can: only while it and its panel are enabled.</summary>
        private static void Choose(FormDriver ui, string name)
        {
            // The Enabled check fails the test with the control's name before FormDriver changes a
            // radio button the user could not reach.
            Assert.True(ui.Ui(() => ui.Get<Control>(name).Enabled), name + " is disabled");
            ui.Check(name);
        }

        /// <summary>
        /// The service key combinations in the tests are sent after this call, with the tuning tab
        /// showing.
        /// </summary>
        private static void ServiceTab(FormDriver ui) => ui.Ui(() => ui.Get<TabControl>("tabControl1").SelectedTab = ui.Get<TabPage>("tabTuning"));

        /// <summary>
        /// The read jobs colour some fields; this helper lets the tests check those colours.
        /// </summary>
        private static Color Back(FormDriver ui, string name) => ui.Ui(() => ui.Get<Control>(name).BackColor);

        [Fact]
        public void Server_settings_are_written_and_read_back()
        {
            // HubJobsTests.Connected returns a form already linked to this hub process; disposing
            // both at the end stops the process and closes the form.
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                // The main read comes first; the older-version test shows that this read is what
                // makes the form enable or refuse the newer commands.
                Press(ui, "btnMainRead");

                Press(ui, "btnGSMRead");
                // The form shows host and path joined by "/", while the writes below send them as
                // two commands: host;port by UD_WDOM and path;pin by UD_WSQR.
                Assert.Equal("data.example.net/bin/chronos.cgi", ui.Text("DomainBox"));
                Assert.Equal("8080", ui.Text("RemotePortBox"));
                Assert.Equal("0000", ui.Text("PinBox"));
                Assert.Equal(Color.Lime, Back(ui, "DomainBox"));
                ui.Type("DomainBox", "new.example.org");
                ui.Type("RemotePortBox", "9090");
                ui.Type("PinBox", "4321");
                // With rbtSrvChron checked, the path written is bin/chronos.cgi even though only a
                // host was typed.
                ui.Check("rbtSrvChron");
                Press(ui, "btnGSMWrite");
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                Assert.Contains(":= \"new.example.org;9090\"", Logged(hub, "UD_WDOM "));
                Assert.Contains(":= \"bin/chronos.cgi;4321\"", Logged(hub, "UD_WSQR "));
                // Clearing the box first means the read below must refill it from the hub.
                ui.Type("DomainBox", "");
                Press(ui, "btnGSMRead");
                Assert.Equal("new.example.org/bin/chronos.cgi", ui.Text("DomainBox"));
                Assert.Equal("9090", ui.Text("RemotePortBox"));
                Assert.Equal("4321", ui.Text("PinBox"));
                ui.Check("rbtSrvOther");
                ui.Type("DomainBox", "http://srv.example.net/data/in.cgi");
                Press(ui, "btnGSMWrite");
                Assert.Contains(":= \"srv.example.net;9090\"", Logged(hub, "UD_WDOM "));
                Assert.Contains(":= \"data/in.cgi;4321\"", Logged(hub, "UD_WSQR "));
                Assert.Equal("http://srv.example.net/data/in.cgi", ui.Text("DomainBox"));
                ui.Type("DomainBox", "");
                // An empty domain is refused before sending: the status shows the domain write
                // error and UD_WDOM stays at the two earlier writes.
                Press(ui, "btnGSMWrite");
                Assert.Equal("Ошибка записи домена", HubJobsTests.Status(ui));
                Assert.Equal(2, Count(hub, "UD_WDOM "));

                Press(ui, "btnGSMAddRead");
                Assert.Equal("reserve.example.net/bin/chronos.cgi", ui.Text("DomainAddBox"));
                Assert.Equal("8081", ui.Text("RemoteAddPortBox"));
                Assert.False(Ticked(ui, "chkUseAdditionalSrv"));
                // Yellow rather than the main server's lime goes with the "use additional server"
                // box read unticked.
                Assert.Equal(Color.Yellow, Back(ui, "DomainAddBox"));
                // An https scheme is dropped too, as the read below shows.
                ui.Type("DomainAddBox", "https://spare.example.org/cgi/put");
                ui.Check("chkUseAdditionalSrv");
                Press(ui, "btnGSMAddWrite");
                // Unticking before the read means the tick seen afterwards came from the hub.
                ui.Check("chkUseAdditionalSrv", false);
                Press(ui, "btnGSMAddRead");
                Assert.Equal("spare.example.org/cgi/put", ui.Text("DomainAddBox"));
                Assert.True(Ticked(ui, "chkUseAdditionalSrv"));
                ui.Type("DomainAddBox", "");
                Press(ui, "btnGSMAddWrite");
                Assert.Equal("Ошибка записи домена", HubJobsTests.Status(ui));
                // Only the one good write of the additional domain reached the hub.
                Assert.Equal(1, Count(hub, "UD_WDOM_ADD"));

                Press(ui, "btnApnRead");
                Assert.Equal(new[] { "internet", "gdata", "gdata" }, new[] { ui.Text("apn_name"), ui.Text("apn_login"), ui.Text("apn_pass") });
                ui.Type("apn_name", "m2m.operator.ru");
                ui.Type("apn_login", "user");
                ui.Type("apn_pass", "secret");
                Press(ui, "btnApnWrite");
                ui.Type("apn_name", "");
                Press(ui, "btnApnRead");
                Assert.Equal(new[] { "m2m.operator.ru", "user", "secret" }, new[] { ui.Text("apn_name"), ui.Text("apn_login"), ui.Text("apn_pass") });

                Press(ui, "btnPostRead");
                Assert.Equal("30", ui.Text("POSTBox"));
                Assert.Equal(1, Index(ui, "FreqBox"));
                ui.Type("POSTBox", "10");
                // The hub logs the time byte built from both POSTBox and the FreqBox index; the
                // assertion pins the exact value for 10 with index 2.
                Pick(ui, "FreqBox", 2);
                Press(ui, "btnPostWrite");
                Assert.Contains("time := 0x8A", Logged(hub, "UD_WPOST"));
                Press(ui, "btnPostRead");
                Assert.Equal("10", ui.Text("POSTBox"));
                Assert.Equal(2, Index(ui, "FreqBox"));

                Press(ui, "btnPeriodRead");
                Assert.Equal(2, Index(ui, "PeriodBox"));
                Assert.False(Ticked(ui, "chbEvenHour"));
                // Both fields are then set to other values, so the read must restore index 9 and
                // the ticked even-hour box.
                Pick(ui, "PeriodBox", 9);
                ui.Check("chbEvenHour");
                Press(ui, "btnPeriodWrite");
                Pick(ui, "PeriodBox", 0);
                ui.Check("chbEvenHour", false);
                Press(ui, "btnPeriodRead");
                Assert.Equal(9, Index(ui, "PeriodBox"));
                Assert.True(Ticked(ui, "chbEvenHour"));

                // The link test follows the link kind last written: UD_TGSM while GSM is set and,
                // after rbtEth is written, UD_TETH.
                Press(ui, "btnReadGSM");
                Assert.True(Checked(ui, "rbtGSM"));
                Press(ui, "btnTestConnection");
                Assert.Equal("Тест прошел успешно", HubJobsTests.Status(ui));
                Logged(hub, "UD_TGSM");
                ui.Check("rbtEth");
                Press(ui, "btnWriteGSM");
                // radioButton1 is checked only to clear rbtEth, so the read must set it again.
                ui.Check("radioButton1");
                Press(ui, "btnReadGSM");
                Assert.True(Checked(ui, "rbtEth"));
                Press(ui, "btnTestConnection");
                Logged(hub, "UD_TETH");

                Press(ui, "btnNetModeRead");
                Assert.Equal(0, Index(ui, "NetModeBox"));
                // Index 2 is written, then 0 is picked locally, so only a real read gives 2 back.
                Pick(ui, "NetModeBox", 2);
                Press(ui, "btnNetModeWrite");
                Pick(ui, "NetModeBox", 0);
                Press(ui, "btnNetModeRead");
                Assert.Equal(2, Index(ui, "NetModeBox"));
            }
        }

        [Fact]
        public void Ethernet_addresses_are_written_read_and_shown_as_current()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                Press(ui, "btnMainRead");
                // From a fresh start the addresses typed are written without a read first.
                ui.Type("IpAddressBox", "192.0.2.60");
                ui.Type("IpMaskBox", "255.255.255.0");
                ui.Type("IpGatewayBox", "192.0.2.1");
                ui.Type("ipTextBox1", "203.0.113.5");
                // No message box means the form took all four addresses without asking for
                // anything.
                Press(ui, "btnWriteEth");
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                Assert.Empty(ui.Messages);
                // ipTextBox1 is cleared so the read must refill it with the address written.
                ui.Type("ipTextBox1", "");
                Press(ui, "btnReadEth");
                Assert.Equal(new[] { "192.0.2.60", "255.255.255.0", "192.0.2.1" },
                    new[] { ui.Text("IpAddressBox"), ui.Text("IpMaskBox"), ui.Text("IpGatewayBox") });
                // After a write of typed addresses, the read shows the fixed-address, manual-IP
                // and automatic-DNS choices.
                Assert.True(Checked(ui, "rbtIPAddress"));
                Assert.True(Checked(ui, "rbtHandIP"));
                Assert.True(Checked(ui, "rbtAutoDNS"));
                Assert.Equal("203.0.113.5", ui.Text("ipTextBox1"));

                // Choose asserts each option is enabled before it is checked, so these are picked
                // in the order a user could pick them.
                Choose(ui, "rbtIPAuto");
                Choose(ui, "rbtDNSIP");
                Choose(ui, "rbtHandDNS");
                ui.Type("PreferredBox", "192.0.2.53");
                Press(ui, "btnWriteEth");
                // One option is turned back and the preferred DNS cleared, so the read must
                // restore all three choices and the address.
                Choose(ui, "rbtAutoDNS");
                ui.Type("PreferredBox", "");
                Press(ui, "btnReadEth");
                Assert.True(Checked(ui, "rbtIPAuto"));
                Assert.True(Checked(ui, "rbtDNSIP"));
                Assert.True(Checked(ui, "rbtHandDNS"));
                Assert.Equal("192.0.2.53", ui.Text("PreferredBox"));

                // The current-values read fills four labels, each with its own prefix, from the
                // addresses the hub reports.
                Press(ui, "btnReadMyIp");
                Assert.Equal("IP: 192.0.2.77", ui.Text("lblMyIp"));
                Assert.Equal("Сервер: 203.0.113.10", ui.Text("lblMyServer"));
                Assert.Equal("DNS: 192.0.2.53", ui.Text("lblMyDns"));
                Assert.Equal("MAC: 02:53:45:54:00:01", ui.Text("lblMyMac"));

                Press(ui, "btnRemoteRead");
                Assert.Equal("198.51.100.20", ui.Text("RemotIpTextBox"));
                Assert.Equal("4001", ui.Text("RemoteCtrlPortBox"));
                ui.Type("RemotIpTextBox", "198.51.100.99");
                ui.Type("RemoteCtrlPortBox", "5002");
                Press(ui, "btnRemoteWrite");
                // The octet 256 is out of range, so the form shows one message ending in the bad
                // address and sends nothing; UD_WETHREM stays at one write.
                ui.Type("RemotIpTextBox", "10.0.0.256");
                Press(ui, "btnRemoteWrite");
                Assert.EndsWith(": 10.0.0.256", ui.Messages.Single());
                Assert.Equal(1, Count(hub, "UD_WETHREM"));
                Press(ui, "btnRemoteRead");
                Assert.Equal("198.51.100.99", ui.Text("RemotIpTextBox"));
                Assert.Equal("5002", ui.Text("RemoteCtrlPortBox"));
            }
        }

        [Fact]
        public void Port_settings_are_written_and_read_back_and_the_modem_escape_is_sent()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                Press(ui, "btnModemRead");
                // Index 6 is the modem speed the hub reports before anything is written.
                Assert.Equal(6, Index(ui, "ModemSpeedBox"));
                Pick(ui, "ModemSpeedBox", 10);
                Pick(ui, "ModemItfBox", 1);
                Pick(ui, "ModemParityBox", 2);
                Pick(ui, "ModemDatBox", 1);
                Press(ui, "btnModemWrite");
                // Speed index 10 is logged as 115200 Bd, and the interface, parity and data-bit
                // choices end up in one mode byte that the assertion pins.
                Assert.Contains("115200 Bd, Mode 0x32", Logged(hub, "UD_WMODEM"));
                Pick(ui, "ModemSpeedBox", 0);
                Pick(ui, "ModemItfBox", 0);
                Pick(ui, "ModemParityBox", 0);
                Pick(ui, "ModemDatBox", 0);
                Press(ui, "btnModemRead");
                // All six port boxes are compared, so the order and stop-bit boxes, never picked,
                // must also read back unchanged as index 0.
                Assert.Equal(new[] { 10, 1, 2, 0, 1, 0 }, new[] { "ModemSpeedBox", "ModemItfBox", "ModemParityBox", "ModemOrderBox", "ModemDatBox", "ModemStopBox" }.Select(b => Index(ui, b)));

                // The modem exit button makes the hub log the "+++" escape sequence.
                Press(ui, "btnModemExit");
                Logged(hub, "+++");

                Press(ui, "btnWaitRead");
                Assert.Equal(new[] { "30", "60", "300" }, new[] { ui.Text("WaitDataBox"), ui.Text("NoDataBox"), ui.Text("NoConnectBox") });
                ui.Type("WaitDataBox", "45");
                ui.Type("NoDataBox", "90");
                ui.Type("NoConnectBox", "600");
                Press(ui, "btnWaitWrite");
                // Clearing one box is enough to show the read refilled all three timeouts.
                ui.Type("WaitDataBox", "");
                Press(ui, "btnWaitRead");
                Assert.Equal(new[] { "45", "90", "600" }, new[] { ui.Text("WaitDataBox"), ui.Text("NoDataBox"), ui.Text("NoConnectBox") });

                Press(ui, "btnRead485");
                Assert.Equal(6, Index(ui, "cmbBdr485"));
                Assert.Equal("10", ui.Text("RSpauseBox"));
                Pick(ui, "cmbBdr485", 7);
                ui.Type("RSpauseBox", "25");
                Press(ui, "btnWrite485");
                // After an RS-485 write the status adds a reminder to press reset to the usual
                // success text.
                Assert.Equal(Ok + "  Не забудьте нажать сброс!", HubJobsTests.Status(ui));
                Pick(ui, "cmbBdr485", 0);
                ui.Type("RSpauseBox", "");
                Press(ui, "btnRead485");
                Assert.Equal(7, Index(ui, "cmbBdr485"));
                Assert.Equal("25", ui.Text("RSpauseBox"));
            }
        }

        [Fact]
        public void Radio_mode_flags_length_and_channel_are_set_and_the_radio_commands_answered()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                Press(ui, "btnMainRead");
                // rbtReceive is checked after the write so the read must bring rbtListen back.
                ui.Check("rbtListen");
                Press(ui, "btnWriteMode");
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                ui.Check("rbtReceive");
                Press(ui, "btnReadMode");
                Assert.True(Checked(ui, "rbtListen"));

                Press(ui, "btnReadFlag");
                Assert.False(Ticked(ui, "chkReceptAll") || Ticked(ui, "chkCommand"));
                ui.Check("chkReceptAll");
                ui.Check("chkCommand");
                // The set job sends the ticked flags and reports success.
                Press(ui, "btnSetFlag");
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                ui.Check("chkReceptAll", false);
                // The reset job clears on the hub only the flags still ticked, then shows what the
                // hub keeps: chkReceptAll comes back ticked and chkCommand does not.
                Press(ui, "btnResetFlag");
                Assert.True(Ticked(ui, "chkReceptAll"));
                Assert.False(Ticked(ui, "chkCommand"));
                ui.Check("chkReceptAll", false);
                Press(ui, "btnReadFlag");
                Assert.True(Ticked(ui, "chkReceptAll"));

                Press(ui, "btnReadDeviceLen");
                Assert.Equal("64", ui.Text("RfLenBox"));
                ui.Type("RfLenBox", "40");
                // 40 is the smallest length the form will send, as the under-40 test shows.
                Press(ui, "btnWriteDeviceLen");
                ui.Type("RfLenBox", "");
                Press(ui, "btnReadDeviceLen");
                Assert.Equal("40", ui.Text("RfLenBox"));

                Press(ui, "btnChanRead");
                Assert.True(Checked(ui, "rbt4"));
                ui.Check("rbt12");
                Press(ui, "btnChanWrite");
                ui.Check("rbt4");
                Press(ui, "btnChanRead");
                Assert.True(Checked(ui, "rbt12"));

                // Each radio command is pressed once, and the trailing space keeps UD_TRANS apart
                // from UD_TRANS_ONLY.
                Press(ui, "btnTransmit");
                Logged(hub, "UD_TRANS ");
                Press(ui, "btnTransmitOnly");
                Logged(hub, "UD_TRANS_ONLY");
                Press(ui, "btnReceptAll");
                Logged(hub, "UD_REQ ");
                Press(ui, "btnFromServer");
                // The from-server command is logged with val 1, and none of these commands showed
                // a message box.
                Assert.Contains("val 1", Logged(hub, "UD_LSERVER"));
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void Service_reads_tests_measures_and_sets_the_hub()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                Press(ui, "btnMainRead");
                Press(ui, "btnRFRead");
                Assert.Equal("10AF75", ui.Text("RfBox"));
                Assert.Equal(new[] { "0", "192", "-3" }, new[] { ui.Text("ChannalBox"), ui.Text("PATBox"), ui.Text("ThresBox") });
                Assert.Equal(new[] { 0, 1, 3, 0 }, new[] { "RxAttenBox", "DVGABox", "TAmpBox", "LNABox" }.Select(b => Index(ui, b)));
                // Pressing write with the values just read and then reset leaves the read,
                // UD_RRFP, as the last command logged before UD_RESET.
                Press(ui, "btnRFWrite");
                Press(ui, "btnReset");
                Logged(hub, "UD_RESET");
                var log = hub.Lines().Split('\n');
                Assert.StartsWith("UD_RRFP", log[Array.FindIndex(log, l => l.StartsWith("UD_RESET")) - 1]);

                ui.Type("TuneBox", "433800");
                Press(ui, "btnSetFreq");
                // The expected value is worked out as the form does: for 433800 it is 2 * 1093493
                // - (int)(433800 * 2.5206146), that is 2186986 - 1093442 = 1093544.
                Assert.Contains(":= " + (2 * 1093493 - (int)(433800f * 2.5206146f)), Logged(hub, "UD_WRCFR"));

                foreach (var test in new[] { "btnMeter", "btnMem", "btnGsm", "btnEth", "btnCan", "btn232", "btn485" })
                {
                    // The status is cleared before each test button so a success left by the
                    // previous press cannot pass the assertion.
                    ui.Ui(() => ui.Get<ToolStripItem>("TslResult").Text = "");
                    Press(ui, test);
                    Assert.Equal("Тест прошел успешно", HubJobsTests.Status(ui));
                }
                // Waiting for the last test's command first lets the counts below see every line;
                // each command was sent exactly once.
                Logged(hub, "UD_T485");
                Assert.All(new[] { "UD_MEAS", "UD_TMEM", "UD_TGSM", "UD_TETH", "UD_TCAN", "UD_T232", "UD_T485" }, c => Assert.Equal(1, Count(hub, c + " ")));

                Press(ui, "btnVRead");
                Assert.Equal(new[] { "12000", "3700", "4000" }, new[] { ui.Text("tbVOuter"), ui.Text("tbVAccum"), ui.Text("tbVGSM") });
                // Each voltage field turns lime after the read.
                Assert.All(new[] { "tbVOuter", "tbVAccum", "tbVGSM" }, b => Assert.Equal(Color.Lime, Back(ui, b)));

                ui.Check("chkGsmRSSI");
                // Ticking the RSSI box starts a form timer that polls the hub, so the label is
                // awaited for up to eight seconds.
                Assert.True(ui.Ui(() => ui.Get<System.Windows.Forms.Timer>("tmrGsmRssi").Enabled));
                for (int i = 0; i < 80 && ui.Text("lblGsmRssi") != "-75"; i++)
                    Thread.Sleep(100);
                Assert.Equal("-75", ui.Text("lblGsmRssi"));
                // A level of -75 is shown in green; unticking the box stops the timer.
                Assert.Equal(Color.Green, ui.Ui(() => ui.Get<Control>("lblGsmRssi").ForeColor));
                ui.Check("chkGsmRSSI", false);
                Assert.False(ui.Ui(() => ui.Get<System.Windows.Forms.Timer>("tmrGsmRssi").Enabled));

                Press(ui, "btnImulRead");
                Assert.Equal("1", ui.Text("ImulBox"));
                // The number is formatted on the UI thread, so the decimal separator matches the
                // culture the form uses to parse and show it.
                ui.Type("ImulBox", ui.Ui(() => 2.5f.ToString()));
                Press(ui, "btnImulWrite");
                ui.Type("ImulBox", "");
                Press(ui, "btnImulRead");
                Assert.Equal(ui.Ui(() => 2.5f.ToString()), ui.Text("ImulBox"));
                Press(ui, "btnIread");
                // The current read shows the value reported by the hub in the same culture.
                Assert.Equal(ui.Ui(() => 0.125f.ToString()), ui.Text("IresBox"));

                ServiceTab(ui);
                // Alt+N on the service tab brings out the identity fields.
                ui.Key(Keys.Alt | Keys.N);
                ui.Type("IdBox", "77700009");
                ui.Type("tbEdition", "4102");
                Press(ui, "btnSetID");
                Assert.Equal("77700009", ui.Text("ConfBox"));
                // The edition typed as 4102 is sent as 0x4102, so that box is read as hexadecimal;
                // the hub logs the change from 0x4105 and the new ID shows in ConfBox.
                Assert.Contains("-> 77700009, edition 0x4105 -> 0x4102", Logged(hub, "UD_WID"));
                ui.Type("VersBox", "");
                // VersBox is cleared so the main read must fill in the date the hub reports.
                Press(ui, "btnMainRead");
                Assert.Equal("15.03.2019", ui.Text("VersBox"));

                ServiceTab(ui);
                // Ctrl+Shift+F1 shows the protection group; setting protection is logged under
                // command 0xF009.
                ui.Key(Keys.Control | Keys.Shift | Keys.F1);
                Press(ui, "btnSetProtect");
                Assert.Contains("protection on", Logged(hub, "0xF009 "));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void While_the_hub_sends_over_GSM_a_write_is_refused_with_the_busy_message_and_reads_still_work()
        {
            // The hub process is started with --busy-ms 30000, so once it begins sending it stays
            // busy well past the rest of this test.
            using (var hub = new HubProcess("77700001", "--busy-ms 30000"))
            using (var ui = HubJobsTests.Connected(hub))
            {
                Press(ui, "btnTransmit");
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                ui.Check("rbt15");
                Press(ui, "btnChanWrite");
                ui.Check("rbtListen");
                Press(ui, "btnWriteMode");
                // Both writes are refused, each with its own busy message box, and the hub logs
                // the channel write as busy.
                Assert.Equal(new[] { Busy, Busy }, ui.Messages);
                Assert.Contains("busy", Logged(hub, "UD_WCHAN"));
                Press(ui, "btnChanRead");
                // The channel read still works and shows rbt4, so the refused rbt15 was never
                // stored.
                Assert.True(Checked(ui, "rbt4"));
            }
        }

        [Fact]
        public void An_RF_length_under_40_is_not_sent_and_a_flag_echo_other_than_the_bits_set_is_an_error()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                // 39 is one under the limit, so the form shows the size message and sends no
                // UD_WRFLEN.
                ui.Type("RfLenBox", "39");
                Press(ui, "btnWriteDeviceLen");
                Assert.Equal(new[] { "Размер данных не может быть меньше 40 байт" }, ui.Messages);
                Press(ui, "btnReadDeviceLen");
                // The read still goes through and shows the hub's 64.
                Assert.Equal("64", ui.Text("RfLenBox"));
                Logged(hub, "UD_RRFLEN");
                Assert.Equal(0, Count(hub, "UD_WRFLEN"));

                ui.Check("chkReceptAll");
                Press(ui, "btnSetFlag");
                Assert.Equal(Ok, HubJobsTests.Status(ui));
                ui.Check("chkReceptAll", false);
                ui.Check("chkCommand");
                Press(ui, "btnSetFlag");
                // The hub already had bit 0x1 from the first set, so the reply holds 0x3 rather
                // than the 0x2 just set, and the form reports the flag error.
                Logged(hub, "flags |= 0x2: 0x3");
                Assert.Equal("Ошибка установки флажков", HubJobsTests.Status(ui));
            }
        }

        [Fact]
        public void An_older_hub_version_is_refused_the_newer_commands_before_anything_is_sent()
        {
            // --version 5 makes the hub report an older version in the main read.
            using (var hub = new HubProcess("77700001", "--version 5"))
            using (var ui = HubJobsTests.Connected(hub))
            {
                Press(ui, "btnMainRead");
                // With the older version the additional-server group is disabled.
                Assert.False(ui.Ui(() => ui.Get<Control>("grpBoxAdditionalServer").Enabled));
                foreach (var button in new[] { "btnTransmitOnly", "btnReadMyIp", "btnRemoteRead", "btnRemoteWrite" })
                    Press(ui, button);
                // The checkbox is set directly with Act, without the helpers' checks, so that the
                // form's own refusal can be seen.
                ui.Act("chkGsmRSSI", c => ((CheckBox)c).Checked = true);
                // The four buttons and the RSSI box each give one not-supported message, and the
                // box is unticked again with its timer stopped.
                Assert.Equal(Enumerable.Repeat(NotSupported, 5), ui.Messages);
                Assert.False(Ticked(ui, "chkGsmRSSI"));
                Assert.False(ui.Ui(() => ui.Get<System.Windows.Forms.Timer>("tmrGsmRssi").Enabled));
                // A supported read still reaches the hub, while none of the five newer commands
                // was ever logged.
                Press(ui, "btnReadFlag");
                Logged(hub, "UD_READF");
                Assert.All(new[] { "UD_TRANS_ONLY", "UD_MYIP", "UD_RETHREM", "UD_WETHREM", "UD_GSMRSSI" }, c => Assert.Equal(0, Count(hub, c)));
            }
        }

        [Fact]
        public void Protection_reset_is_refused_while_no_service_password_is_set_and_three_refusals_hide_it()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                ServiceTab(ui);
                ui.Key(Keys.Control | Keys.Shift | Keys.F1);
                Press(ui, "btnSetProtect");
                // Each pass checks the group is visible, queues an answer that clicks the password
                // dialog's accept button with nothing typed, and presses reset.
                for (int i = 1; i <= 3; i++)
                {
                    Assert.True(ui.Ui(() => ui.Get<Control>("GroupProtect").Visible));
                    ui.Answer((Action<Form>)(f => ((SollaNor.pass)f).AcceptButton.PerformClick()));
                    Press(ui, "btnResetProtect");
                }
                // After the third refusal the group is hidden and the key combination no longer
                // shows it.
                Assert.False(ui.Ui(() => ui.Get<Control>("GroupProtect").Visible));
                ui.Key(Keys.Control | Keys.Shift | Keys.F1);
                Assert.False(ui.Ui(() => ui.Get<Control>("GroupProtect").Visible));
                Press(ui, "btnReadFlag");
                Logged(hub, "UD_READF");
                // The flag read shows the link still works, and the protection reset command
                // 0xF00A was never sent.
                Assert.Equal(0, Count(hub, "0xF00A"));
            }
        }
    }
}
