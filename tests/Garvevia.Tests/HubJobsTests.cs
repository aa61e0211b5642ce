/*
 * Drives the main form through FormDriver against a HubProcess over loopback TCP, covering the
 * serial and network links, the broadcast search, the main read, the clock, the main, heard and
 * interface meter lists, and the slave hubs. Every test starts its own HubProcess and connects
 * with Connected. The nested usings dispose the form before the hub, and whatever the hub stores,
 * such as lists or its clock, stays inside one test. Status, TempFile and FreePort supply the
 * status text, import files and an unused port. Steps depend on order: a read must fill a list
 * view before rows can be selected, and the main read must run before the interface tab is used.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using SollaNor;
using Xunit;

namespace Garvevia.Tests
{
    /// <summary>The cable and network links, the hub search, main data, clock, meter lists and slave hubs against the hub stand-in over the TCP link.</summary>
    public class HubJobsTests
    {
        /// <summary>The form connected as a client to the stand-in, as a user connects it.</summary>
        internal static FormDriver Connected(HubProcess hub)
        {
            // The boxes are filled before the click, so the open handler sees the loopback address
            // and the port HubProcess reports.
            var ui = new FormDriver();
            ui.Type("ipServerBox", "127.0.0.1");
            ui.Type("ServerPortBox", hub.Port.ToString());
            ui.Click("btnEthOpen");
            return ui;
        }

        /// <summary>
        /// Read on the UI thread through ui.Ui. ToolStripItem is not a Control, so it is looked up
        /// by name as its own type.
        /// </summary>
        internal static string Status(FormDriver ui) => ui.Ui(() => ui.Get<ToolStripItem>("TslResult").Text);

        internal static string TempFile(string text)
        {
            // A Guid name keeps files from different tests apart. The text is written in code page
            // 1251, the Windows Cyrillic code page, so the Cyrillic type names in the import rows
            // are stored one byte per letter.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            File.WriteAllText(path, text, System.Text.Encoding.GetEncoding(1251));
            return path;
        }

        [Fact]
        public void Cable_link_lists_the_ports_and_asks_for_an_open_one()
        {
            // socat joins two pseudo-terminals and links them as /dev/ttyS77 and /dev/ttyS78, so
            // the port scan finds a serial device without hardware.
            var pair = System.Diagnostics.Process.Start("socat", "pty,raw,echo=0,link=/dev/ttyS77 pty,raw,echo=0,link=/dev/ttyS78");
            try
            {
                // Waits up to 50 × 100 ms = 5 s for the link to appear and stops early once it
                // exists. If it never appears, the scan assertion fails.
                for (int i = 0; i < 50 && !File.Exists("/dev/ttyS77"); i++)
                    System.Threading.Thread.Sleep(100);
                using (var ui = new FormDriver())
                {
                    // With no COM port open, the main read produces exactly one message box and
                    // nothing else.
                    ui.Click("btnMainRead");
                    Assert.Equal("Для совершения операций откройте СОМ порт", ui.Messages.Single());

                    ui.Click("btnScanPort");
                    Assert.Contains("/dev/ttyS77", ui.Ui(() => ui.Get<ComboBox>("SerialBox").Items.Cast<string>().ToArray()));
                    Assert.Equal("Откройте COM-порт", ui.Ui(() => ui.Get<ToolStripItem>("Tsl1").Text));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the socat pair does not outlive the test.
                pair.Kill();
            }
        }

        [Fact]
        public void Network_link_connects_keeps_alive_and_disconnects_and_listens()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                // One button both opens and closes the link. While connected it offers to close,
                // the address box turns green and the keep-alive timer runs.
                Assert.Equal("Закрыть", ui.Text("btnEthOpen"));
                Assert.Equal(Color.LawnGreen, ui.Ui(() => ui.Get<Control>("ipServerBox").BackColor));
                Assert.True(ui.Ui(() => ui.Get<Timer>("tmrConnection").Enabled));
                // The tick handler is called directly instead of waiting for the timer interval.
                // After one tick chbServer is checked.
                ui.Call("tmrConnection_Tick", null, EventArgs.Empty);
                Assert.True(ui.Ui(() => ui.Get<CheckBox>("chbServer").Checked));

                // A second click on the same button closes the link. The button text goes back,
                // ServSocket is released and the timer stops.
                ui.Click("btnEthOpen");
                Assert.Equal("Открыть", ui.Text("btnEthOpen"));
                Assert.Null(ui.Get<Socket>("ServSocket"));
                Assert.False(ui.Ui(() => ui.Get<Timer>("tmrConnection").Enabled));

                // Leaving the timeout box with no link open connects nowhere.
                ui.Act("tbTimeout", c => FormDriver.Raise(c, "OnLeave", EventArgs.Empty));
                // With ServSocket null, leaving tbTimeout creates no socket and raises no message.
                Assert.Null(ui.Get<Socket>("ServSocket"));
                Assert.Empty(ui.Messages);

                // Listen mode waits for the hub to connect; nothing is sent before it has.
                ui.Check("rbtServer");
                // FreePort gives a port nobody listens on, so the form can bind it in listen mode.
                ui.Type("ServerPortBox", FreePort().ToString());
                ui.Click("btnEthOpen");
                Assert.Equal("Закрыть", ui.Text("btnEthOpen"));
                // The listener is bound as soon as the click returns. No message appears because
                // no peer has connected yet.
                Assert.True(ui.Get<Socket>("ListenSocket").IsBound);
                Assert.Empty(ui.Messages);
                ui.Click("btnEthOpen");
                Assert.Null(ui.Get<Socket>("ListenSocket"));

                // A hub that connects while the timeout box holds no number gets the connection
                // error box, shown from the accepting thread.
                ui.Type("tbTimeout", "abc");
                // A fresh port is taken each time, because the previous listener has only just
                // been closed.
                ui.Type("ServerPortBox", FreePort().ToString());
                ui.Click("btnEthOpen");
                using (var client = new TcpClient())
                {
                    // Connects to the endpoint the form's socket actually bound, read back from
                    // ListenSocket.
                    client.Connect((System.Net.IPEndPoint)ui.Get<Socket>("ListenSocket").LocalEndPoint);
                    Form box = null;
                    // Checks Application.OpenForms for the error box by its title up to 50 times.
                    // The for-iterator sleeps 100 ms after each check, so the wait is about 5 s at
                    // most.
                    for (int i = 0; i < 50 && box == null; i++, System.Threading.Thread.Sleep(100))
                        box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Ошибка подключения");
                    Assert.NotNull(box);
                    // The box belongs to the accepting thread, so it is closed through its own
                    // Invoke. Setting DialogResult ends its modal loop.
                    box.Invoke((Action)(() => box.DialogResult = DialogResult.OK));
                }
                // Closes the listener before the client-mode check.
                ui.Click("btnEthOpen");

                // A port that is not a number is a failed connection, not an error.
                ui.Check("rbtClient");
                // A non-numeric port still goes through the connect path. It ends in a single
                // failure message and the link stays closed.
                ui.Type("ServerPortBox", "порт");
                ui.Click("btnEthOpen");
                Assert.StartsWith("Попытка установить соединение была безуспешной", ui.Messages.Single());
                Assert.Equal("Открыть", ui.Text("btnEthOpen"));
            }
        }

        /// <summary>
        /// Binding port 0 on loopback makes the OS choose an unused port. The port is read back and
        /// then released, so it is free only at the moment of return.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void Broadcast_lists_the_hub_and_activating_it_reads_it()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                // The broadcast lists exactly one hub, the one HubProcess answers as.
                ui.Click("btnBroad");
                Assert.Equal(new[] { "77700001" }, ui.Rows("GarveviaView"));
                // ConfBox is cleared first, so the later assertion proves that activation wrote
                // the number.
                ui.Type("ConfBox", "");
                ui.Select("GarveviaView", "77700001");
                // Raising OnItemActivate stands in for activating the row. The form copies the
                // row's number into ConfBox and reads that hub, which fills VersBox.
                ui.Act("GarveviaView", c => FormDriver.Raise(c, "OnItemActivate", EventArgs.Empty));
                Assert.Equal("77700001", ui.Text("ConfBox"));
                Assert.Equal("15.03.2019", ui.Text("VersBox"));
            }
        }

        [Fact]
        public void Main_read_fills_the_data_and_inserts_the_interface_tab()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                // One main read fills the edit, version and software boxes, inserts tabItf as the
                // fourth tab, sets the radio buttons from the reply and sets bChannal.
                ui.Click("btnMainRead");
                Assert.Equal("41.05", ui.Text("EditBox"));
                Assert.Equal("15.03.2019", ui.Text("VersBox"));
                Assert.Equal("0x0009", ui.Text("SoftBox"));
                Assert.Equal("tabItf", ui.Ui(() => ui.Get<TabControl>("tabControl1").TabPages[3].Name));
                Assert.True(ui.Ui(() => ui.Get<RadioButton>("rbtReceive").Checked));
                Assert.True(ui.Ui(() => ui.Get<RadioButton>("rbtGSM").Checked));
                Assert.True(ui.Ui(() => ui.Get<RadioButton>("rbt4").Checked));
                Assert.True(ui.Get<bool>("bChannal"));
            }
        }

        [Fact]
        public void A_reply_from_another_hub_is_refused()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                // ParsePacket is called again on the last reply. It passes while ConfBox names the
                // hub that sent it, and fails once ConfBox names another hub.
                ui.Click("btnMainRead");
                Assert.True((bool)ui.Call("ParsePacket"));
                ui.Type("ConfBox", "77700002");
                Assert.False((bool)ui.Call("ParsePacket"));
            }
        }

        [Fact]
        public void Clock_is_written_read_and_synchronised_with_an_offset()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                var set = new DateTime(2021, 6, 15, 10, 20, 30);
                // With SynkCheck off, the picker's value is what gets written.
                ui.Check("SynkCheck", false);
                ui.Ui(() => ui.Get<DateTimePicker>("DatTimePick").Value = set);
                ui.Click("btnWriteRTC");
                // The picker is reset to 2000, so only the following read can bring it back near
                // the written time.
                ui.Ui(() => ui.Get<DateTimePicker>("DatTimePick").Value = new DateTime(2000, 1, 1));
                ui.Click("btnReadRTC");
                var read = ui.Ui(() => ui.Get<DateTimePicker>("DatTimePick").Value);
                // Allows up to 5 s for the hub clock to run between the write and the read.
                Assert.InRange((read - set).TotalSeconds, 0, 5);

                // With SynkCheck on, the written time follows the PC clock shifted by the UTCBox
                // entry instead of the picker. Index 14 is expected to give local time plus two
                // hours, so a local 12:00:00 reads back as about 14:00:00, within 5 s.
                ui.Check("SynkCheck");
                ui.Ui(() => ui.Get<ComboBox>("UTCBox").SelectedIndex = 14);
                ui.Click("btnWriteRTC");
                ui.Click("btnReadRTC");
                read = ui.Ui(() => ui.Get<DateTimePicker>("DatTimePick").Value);
                Assert.InRange((read - DateTime.Now.AddHours(2)).TotalSeconds, -5, 5);
            }
        }

        [Fact]
        public void Main_list_is_read_added_to_deleted_and_cleared()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnReadDevice");
                // Only the first five columns are compared: index, type, number, version and
                // manufacturer.
                Assert.Equal(new[] { "0|HM|20190001|1|TPL", "1|EM|20190002|2|ELE" }, ui.Rows("DevView").Select(r => string.Join("|", r.Split('|').Take(5))));

                // Answer sets up a handler for the next modal dialog. Here it fills AddDeviceDlg,
                // and type index 4 appears in the list as WM.
                ui.Answer((Action<Form>)(f =>
                {
                    var d = (AddDeviceDlg)f;
                    d.cmbType.SelectedIndex = 4;
                    d.txbNum.Text = "20190009";
                    d.txbVers.Text = "3";
                    d.txbMan.Text = "VOD";
                    d.DialogResult = DialogResult.OK;
                }));
                ui.Click("btnAddDevice");
                Assert.Contains("2|WM|20190009|3|VOD", ui.Rows("DevView").Select(r => string.Join("|", r.Split('|').Take(5))));

                ui.Answer(TempFile("// список\r\nWM;20190010;1;vod\r\nXX;123;1;ABC\r\nHM;20190011;2;TPL\r\n"), DialogResult.OK);
                ui.Click("btnFromFile");
                Assert.Contains(ui.Messages, m => m.StartsWith("Ошибка в строке 3"));
                ui.Click("btnReadDevice");
                // Re-reading from the hub proves the added rows reached it. They come back in
                // number order.
                Assert.Equal(new[] { "20190001", "20190002", "20190009", "20190010", "20190011" }, ui.Rows("DevView").Select(r => r.Split('|')[2]));

                // The selection is by the index column, so row "1" is the meter 20190002.
                ui.Select("DevView", "1");
                ui.Click("btnMainDelete");
                ui.Click("btnReadDevice");
                Assert.DoesNotContain(ui.Rows("DevView"), r => r.Contains("20190002"));

                ui.Click("btnClearMain");
                // Clearing empties both the view and the hub, as the re-read shows.
                Assert.Empty(ui.Rows("DevView"));
                ui.Click("btnReadDevice");
                Assert.Empty(ui.Rows("DevView"));
            }
        }

        [Fact]
        public void A_meter_already_in_a_list_is_not_added_again()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnReadDevice");
                ui.Answer((Action<Form>)(f =>
                {
                    var d = (AddDeviceDlg)f;
                    d.cmbType.SelectedIndex = 2;
                    // 20190001 is already in the main list, so the dialog's OK adds nothing and
                    // the list keeps its two rows.
                    d.txbNum.Text = "20190001";
                    d.txbMan.Text = "TPL";
                    d.DialogResult = DialogResult.OK;
                }));
                ui.Click("btnAddDevice");
                Assert.Equal(2, ui.Rows("DevView").Length);

                // The main read comes first so the interface tab exists before its list is read.
                // 00123456 is already on that list, so the add is refused with a status message.
                ui.Click("btnMainRead");
                ui.Click("btnItfListRead");
                ui.Type("DevSerialBox", "00123456");
                ui.Type("ItfVersBox", "1");
                ui.Type("ItfManBox", "ELE");
                ui.Type("DevAddrBox", "1");
                ui.Click("btnDevAdd");
                Assert.Single(ui.Rows("ItfView"));
                Assert.Equal("Прибор с номером \"00123456\" есть в списке", Status(ui));
            }
        }

        [Fact]
        public void Main_list_is_saved_as_csv_and_sorted_by_column()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnReadDevice");
                var csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                ui.Answer(csv);
                // The saved lines are type;number;version;manufacturer, without the index column.
                ui.Click("btnSaveList");
                Assert.Equal(new[] { "HM;20190001;1;TPL", "EM;20190002;2;ELE" }, File.ReadAllLines(csv));

                // Column 1 sorts by type, so EM comes before HM. Because the expected order on
                // column 0 is 1 before 0, that click does not sort the index column in ascending
                // order.
                ui.ColumnClick("DevView", 1);
                Assert.Equal(new[] { "EM", "HM" }, ui.Rows("DevView").Select(r => r.Split('|')[1]));
                ui.ColumnClick("DevView", 0);
                Assert.Equal(new[] { "1", "0" }, ui.Rows("DevView").Select(r => r.Split('|')[0]));
                // A number the hub reports with hex letters sorts after the decimal ones.
                ui.Call("AddToDevView", new TempDev { Device = new DevDefin { Id = 0x2019000A, Type = 7 }, Index = 2 });
                ui.ColumnClick("DevView", 2);
                Assert.Equal(new[] { "20190001", "20190002", "2019000A" }, ui.Rows("DevView").Select(r => r.Split('|')[2]));
            }
        }

        [Fact]
        public void Heard_list_is_read_moved_to_main_deleted_saved_and_sorted()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnTempRead");
                // Heard rows are type, number, version, manufacturer and signal strength.
                Assert.Equal(new[] { "GM|20190004|1|GAZ|-82", "WM|20190003|1|VOD|-67", "WWM|20190005|1|VOD|-90" },
                    ui.Rows("TempView").Select(r => string.Join("|", r.Split('|').Take(5))));

                // Two clicks on the same column give opposite orders.
                ui.ColumnClick("TempView", 4);
                Assert.Equal(new[] { "-90", "-82", "-67" }, ui.Rows("TempView").Select(r => r.Split('|')[4]));
                ui.ColumnClick("TempView", 4);
                Assert.Equal(new[] { "-67", "-82", "-90" }, ui.Rows("TempView").Select(r => r.Split('|')[4]));

                // Moving WM to main puts it on the hub's main list and takes it off the heard
                // list, which re-reads with two rows.
                ui.Select("TempView", "WM");
                ui.Click("btnAddToMain");
                ui.Click("btnReadDevice");
                Assert.Contains(ui.Rows("DevView"), r => r.Contains("20190003"));
                ui.Click("btnTempRead");
                Assert.Equal(2, ui.Rows("TempView").Length);

                ui.Select("TempView", "GM");
                ui.Click("btnTempDelete");
                // The view drops the deleted row without a re-read.
                Assert.Equal(new[] { "WWM" }, ui.Rows("TempView").Select(r => r.Split('|')[0]));

                var csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                File.WriteAllText(csv, "прежнее\r\n", System.Text.Encoding.Default);
                // The file already holds a line. The Yes answer makes the save append, so the old
                // line stays first. The save then empties the heard list both in the view and on
                // the hub.
                ui.Answer(csv, DialogResult.Yes);
                ui.Click("btnSaveTemp");
                var lines = File.ReadAllLines(csv, System.Text.Encoding.Default);
                Assert.Equal("прежнее", lines[0]);
                Assert.Equal("WWM;20190005;1;VOD;-90", lines.Last());
                Assert.Empty(ui.Rows("TempView"));
                ui.Click("btnTempRead");
                Assert.Empty(ui.Rows("TempView"));

                foreach (var id in new uint[] { 0x2019000A, 0x20190009 })
                    ui.Call("AddToTempView", new TempDev { Device = new DevDefin { Id = id, Type = 7 }, RSSI = -70 });
                ui.ColumnClick("TempView", 1);
                Assert.Equal(new[] { "20190009", "2019000A" }, ui.Rows("TempView").Select(r => r.Split('|')[1]));
            }
        }

        [Fact]
        public void A_delete_the_hub_does_not_answer_keeps_the_rows_it_never_sent()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnMainRead");
                ui.Click("btnReadDevice");
                ui.Click("btnItfListRead");
                ui.Type("DevSerialBox", "00654321");
                ui.Type("ItfVersBox", "2");
                ui.Type("ItfManBox", "TPL");
                ui.Type("DevAddrBox", "5");
                ui.Click("btnDevAdd");
                Assert.Equal(2, ui.Rows("ItfView").Length);
                // The timeout is applied on leave. After hub.Pause the hub stops answering, so
                // both deletes end unfinished and both lists keep their two rows.
                ui.Type("tbTimeout", "300");
                ui.Act("tbTimeout", c => FormDriver.Raise(c, "OnLeave", EventArgs.Empty));
                hub.Pause();

                ui.Select("DevView", "0", "1");
                ui.Click("btnMainDelete");
                Assert.StartsWith("Операция не завершена", Status(ui));
                Assert.Equal(2, ui.Rows("DevView").Length);
                ui.Select("ItfView", "0", "1");
                ui.Click("btnItfListDelete");
                Assert.Equal(2, ui.Rows("ItfView").Length);
            }
        }

        [Fact]
        public void Interface_meters_are_read_added_loaded_polled_deleted_and_cleared()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnMainRead");
                ui.Click("btnItfListRead");
                // Interface rows are index, type name, serial, version, manufacturer, interface,
                // address and speed.
                Assert.Equal(new[] { "0|Счетчик электроэнергии|00123456|1|ELE|RS485|1|9600" }, ui.Rows("ItfView"));

                // Type index 1 shows as Теплосчетчик and interface index 2 as CAN, as the row
                // assertion shows.
                ui.Ui(() => ui.Get<ComboBox>("DevTypeBox").SelectedIndex = 1);
                ui.Type("DevSerialBox", "00654321");
                ui.Type("ItfVersBox", "2");
                ui.Type("ItfManBox", "TPL");
                ui.Type("DevAddrBox", "5");
                ui.Ui(() => ui.Get<ComboBox>("DevItfBox").SelectedIndex = 2);
                ui.Click("btnDevAdd");
                Assert.Contains("1|Теплосчетчик|00654321|2|TPL|CAN|5|9600", ui.Rows("ItfView"));

                // The third line ends in 9601 and is the only one refused, with one message naming
                // that value. The two lines before it are added.
                ui.Answer(TempFile("Счетчик воды;00777777;1;VOD;RS232;7;9600\r\nСчетчик газа;00888888;1;GAZ;RS485;8;9600\r\nТеплосчетчик;00999999;1;TPL;RS485;9;9601\r\n"));
                ui.Click("btnAddItfFromFile");
                Assert.Contains("Неизвестный интерфейс [ 9601 ]", ui.Messages.Single());
                Assert.Equal(new[] { "00123456", "00654321", "00777777", "00888888" }, ui.Rows("ItfView").Select(r => r.Split('|')[2]));

                ui.Select("ItfView", "0");
                // A meter that answers its poll turns its row Lime. After polling all and
                // re-reading, every row is Lime.
                ui.Click("btnPoll");
                Assert.Equal(Color.Lime, ui.Ui(() => ui.Get<ListView>("ItfView").Items[0].BackColor));
                ui.Click("btnPollAll");
                ui.Click("btnItfListRead");
                Assert.All(ui.Ui(() => ui.Get<ListView>("ItfView").Items.Cast<ListViewItem>().Select(i => i.BackColor).ToArray()), c => Assert.Equal(Color.Lime, c));

                ui.Select("ItfView", "1");
                // Row "1" is the CAN meter added above, so it no longer appears after the re-read.
                ui.Click("btnItfListDelete");
                ui.Click("btnItfListRead");
                Assert.DoesNotContain(ui.Rows("ItfView"), r => r.Contains("00654321"));

                var csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                ui.Answer(csv);
                // The saved lines drop the index column and are read back in Encoding.Default.
                ui.Click("btnSaveItf");
                Assert.Equal("Счетчик электроэнергии;00123456;1;ELE;RS485;1;9600", File.ReadAllLines(csv, System.Text.Encoding.Default)[0]);

                // Clearing asks for confirmation first, and Yes lets it empty the hub's list.
                ui.Answer(DialogResult.Yes);
                ui.Click("btnItfListClear");
                ui.Click("btnItfListRead");
                Assert.Empty(ui.Rows("ItfView"));
            }
        }

        [Fact]
        public void Slave_hubs_are_read_written_and_deleted()
        {
            using (var hub = new HubProcess())
            using (var ui = Connected(hub))
            {
                ui.Click("btnSlaweRead");
                // Slave rows are the hub number and its link.
                Assert.Equal(new[] { "77700002|RS485" }, ui.Rows("SlaveView"));

                ui.Type("SlaveBox", "77700003");
                // With chb485 unchecked, the written slave is listed with the RF link.
                ui.Check("chb485", false);
                ui.Click("btnSlaveWrite");
                ui.Click("btnSlaweRead");
                Assert.Equal(new[] { "77700002|RS485", "77700003|RF" }, ui.Rows("SlaveView"));

                // The slave is selected by its number before the delete.
                ui.Select("SlaveView", "77700002");
                ui.Click("btnSlaveDelete");
                ui.Click("btnSlaweRead");
                Assert.Equal(new[] { "77700003|RF" }, ui.Rows("SlaveView"));
            }
        }
    }
}
