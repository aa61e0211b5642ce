/*
 * Drives the hub application's form through FormDriver, mostly against a HubProcess that logs what
 * it receives and keeps files in its Folder. The tests cover journal downloads, the log view, the
 * parsing of .dat and .rss files, upload to a separately started DataServer.exe, firmware loading,
 * the technical tab and the record parser's value rules. Dialog answers are queued with Answer
 * before the click that opens the dialog. Form members are read, set and called by name, and
 * WaitFor polls for work that runs on other threads. The parser facts fill MsgBuf directly and
 * call ParseRecord.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SollaNor;
using Xunit;

namespace Garvevia.Tests
{
    /// <summary>
    /// The journal download, log view and file parsing, data-server upload, firmware load,
    /// technical tab and help, and the rules the record parser rests on.
    /// </summary>
    public class JournalAndFilesTests
    {
        /// <summary>
        /// Builds a fresh temp path from a 32-hex-digit GUID plus the extension, so tests never
        /// share a file; only some tests delete what they create.
        /// </summary>
        private static string NewPath(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        /// <summary>
        /// Checks the condition before the clock, so a condition that turns true at the last poll
        /// still passes; it polls every 50 ms and throws after ms milliseconds, naming what it
        /// waited for.
        /// </summary>
        private static void WaitFor(Func<bool> done, string what, int ms = 20000)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms)
                    throw new TimeoutException("waited in vain for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Queues a file dialog's answer. FormDriver forgets the dialog it answered last only on a
        /// timer tick that finds it closed; when the job behind a dialog ends before such a tick, the
        /// next opening of the same dialog would go unanswered, so that memory is cleared here.
        /// </summary>
        private static void Download(FormDriver ui, string path)
        {
            // The answer is queued before the click so that the save dialog the download opens
            // finds it; the caller reads the file as soon as the click returns.
            ui.Answer(path);
            ui.Click("btnDownLoad");
        }

        /// <summary>
        /// Selecting the listen option and writing the mode makes the next download produce listen
        /// records, which the tests save as .rss.
        /// </summary>
        private static void ListenMode(FormDriver ui)
        {
            ui.Check("rbtListen");
            ui.Click("btnWriteMode");
        }

        /// <summary>The meter numbers of the records of a downloaded .dat file, walking their L bytes.</summary>
        private static uint[] DatSerials(byte[] dat)
        {
            // Each record starts with a 2-byte length L and takes L + 4 bytes, with the meter
            // number at offset 4. For example, L = 0x0E gives an 18-byte record.
            var serials = new List<uint>();
            int pos = 0;
            while (pos < dat.Length)
            {
                serials.Add(BitConverter.ToUInt32(dat, pos + 4));
                pos += BitConverter.ToUInt16(dat, pos) + 4;
            }
            // The walk must end exactly at the file's end; a partial last record would leave pos
            // past dat.Length and fail here.
            Assert.Equal(dat.Length, pos);
            return serials.ToArray();
        }

        private static string Log(FormDriver ui) => ui.Text("RfView");

        private static string[] LogLines(FormDriver ui) =>
            Log(ui).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();

        [Fact]
        public async Task Journal_downloads_unsent_records_walks_all_addresses_until_aborted_and_is_cleared()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                // chkLog is cleared so the downloads do not fill the log view.
                ui.Check("chkLog", false);
                var dat = NewPath(".dat");
                Download(ui, dat);
                // The default mode returns exactly the three records the hub holds, in order.
                Assert.Equal(new uint[] { 0x20190001, 0x20190002, 0x20190003 }, DatSerials(File.ReadAllBytes(dat)));
                Assert.Equal("Выгрузка закончена", HubJobsTests.Status(ui));

                // "All" mode: each request goes to the address after the record just received,
                // rounded up to 64 (the first record is 65 bytes long), then every 64-byte address
                // is asked for until the abort; each record is written once, in order.
                ui.Check("rbtAll");
                var all = NewPath(".dat");
                // The download runs on its own task because in this mode it only ends when
                // aborted.
                var run = Task.Run(() => Download(ui, all));
                try
                {
                    // 0x140 is a 64-byte-aligned address past the three records, so the hub
                    // reporting none there shows that the walk went on past the last record.
                    WaitFor(() => hub.Lines().Contains("record 0x00000140: none"), "the walk past the last record");
                }
                finally
                {
                    // Abort is clicked in finally, so the download task is told to stop even when
                    // the wait timed out.
                    ui.Click("btnAbortDownLoad");
                    // Task.WhenAny races the download against a 20 s delay, so a download that
                    // ignores the abort fails the assertion instead of hanging the run.
                    Assert.True(await Task.WhenAny(run, Task.Delay(20000)) == run, "the download did not stop on abort");
                }
                Assert.Equal("Выгрузка прервана", HubJobsTests.Status(ui));
                // Walking past the end must not write a record twice or add empty records.
                Assert.Equal(new uint[] { 0x20190001, 0x20190002, 0x20190003 }, DatSerials(File.ReadAllBytes(all)));

                // Answering No to the confirmation must leave the journal untouched on the hub.
                ui.Answer(DialogResult.No);
                ui.Click("btnClearJournal");
                Assert.DoesNotContain("journal emptied", hub.Lines());
                ui.Answer(DialogResult.Yes);
                ui.Click("btnClearJournal");
                Assert.Contains("Вы действительно хотите удалить все данные из журнала?", ui.Messages);
                // The hub reports how much it removed, which shows that both the plain and the
                // listen records were cleared.
                Assert.Contains("journal emptied (3 records, 3 listen records removed)", hub.Lines());
                // After the clear, the unsent-records mode finds nothing, so the saved file is
                // empty.
                ui.Check("rbtNotSended");
                var empty = NewPath(".rss");
                Download(ui, empty);
                Assert.Empty(File.ReadAllBytes(empty));
            }
        }

        [Fact]
        public void Log_shows_the_exchange_and_parsed_files_and_is_saved_zoomed_hidden_and_cleared()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                // Waits for the connection's broadcast, then sleeps 300 ms so that late lines land
                // before the clear and not after it.
                WaitFor(() => Log(ui).Length > 0, "the connection's broadcast in the log");
                Thread.Sleep(300);
                ui.Click("btnClearView");
                ui.Click("btnReadMode");
                WaitFor(() => LogLines(ui).Length >= 2, "the exchange in the log");
                var exchange = LogLines(ui);
                Assert.Equal(2, exchange.Length);
                // Each line is a dd.MM.yyyy timestamp with milliseconds, followed by the message
                // bytes in uppercase hex.
                Assert.All(exchange, l => Assert.Matches(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d\.\d{3}( [0-9A-F]{2})+$", l));
                Assert.Equal("53", exchange[0].Split(' ')[3]);  // C field of a request
                Assert.Equal("00", exchange[1].Split(' ')[3]);  // C field of a reply
                // A request logged after a longer one shows only its own bytes.
                ui.Click("btnReadDevice");
                Thread.Sleep(500);
                ui.Click("btnClearView");
                ui.Click("btnReadRTC");
                WaitFor(() => LogLines(ui).Length >= 2, "the clock read in the log");
                // Subtracting 2 removes the date and time tokens, leaving the count of logged
                // bytes.
                Assert.Equal(34, LogLines(ui)[0].Split(' ').Length - 2);

                // Both file kinds are produced with logging off, then logging is turned back on
                // and cleared, so the parse output stands alone in the view.
                ui.Check("chkLog", false);
                var dat = NewPath(".dat");
                Download(ui, dat);
                ListenMode(ui);
                var rss = NewPath(".rss");
                Download(ui, rss);
                ui.Check("chkLog");
                ui.Click("btnClearView");

                ui.Answer(dat);
                ui.Click("btnParseData");
                var parsed = LogLines(ui);
                Assert.Contains("Тип: 04 (Тепло (счетчик)), Производитель: TPL,  Версия: = 01, ID: 20190001", parsed);
                Assert.Contains("Тепловая энергия: 12345 кВт.час", parsed);
                // The date is printed day/month/year with two spaces before the time.
                Assert.Contains("Date and Time: 01/03/2024  00:00:00", parsed);
                Assert.Contains("Электроэнергия(тариф 1): 1234.56 кВт.час", parsed);
                Assert.Contains("Электроэнергия(тариф 2): 654.32 кВт.час", parsed);
                Assert.Contains("Электроэнергия: 1888.88 кВт.час", parsed);
                Assert.Contains("Уровень сигнала: -67 дБм", parsed);

                ui.Click("btnClearView");
                ui.Answer(rss);
                ui.Click("btnParseRSSI");
                var heard = LogLines(ui);
                Assert.Contains("01/03/2024  10:07:05 Концентратор: 77700001", heard);
                Assert.Contains("Тип: 03 (Газ (счетчик)), Производитель: GAZ,  Версия: = 01, ID: 20190004", heard);
                // The listen file's three signal levels come out in file order.
                Assert.Equal(new[] { "Уровень: -67", "Уровень: -82", "Уровень: -90" }, heard.Where(l => l.StartsWith("Уровень")));

                var saved = NewPath(".csv");
                ui.Answer(saved);
                // Save reacts to a left mouse click, so OnMouseClick is raised with the left
                // button rather than a plain Click.
                ui.Act("btnSaveView", c => FormDriver.Raise(c, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                // The saved file must hold exactly the text shown, with no header or reformatting.
                Assert.Equal(Log(ui), File.ReadAllText(saved));

                float Size() => ui.Ui(() => ui.Get<TextBox>("RfView").Font.Size);
                // Delta 240 is two standard wheel notches.
                void Wheel() => ui.Act("RfView", c => FormDriver.Raise(c, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 240)));
                float before = Size();
                Wheel();
                // Without Ctrl held, the wheel must not change the font size.
                Assert.Equal(before, Size());
                // Ctrl is pressed on the display through xdotool, because the raised wheel event
                // itself carries no modifier. It is released in finally, so a failed wheel cannot
                // leave it held.
                Xdotool("keydown ctrl");
                try
                {
                    Wheel();
                }
                finally
                {
                    Xdotool("keyup ctrl");
                }
                // With Ctrl held, the same wheel event enlarges the font by 2 points.
                Assert.Equal(before + 2, Size());

                // Unchecking hides the log view and changes the caption; checking it shows the
                // view again.
                ui.Check("chkVisibleBox", false);
                Assert.False(ui.Ui(() => ui.Get<TextBox>("RfView").Visible));
                Assert.Equal("Показать", ui.Text("chkVisibleBox"));
                ui.Check("chkVisibleBox");
                Assert.True(ui.Ui(() => ui.Get<TextBox>("RfView").Visible));
                Assert.Equal("Скрыть", ui.Text("chkVisibleBox"));

                ui.Click("btnClearView");
                Assert.Equal("", Log(ui));

                // A reply longer than one 300-byte read is logged whole.
                ui.Click("btnEthOpen");
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                client.Connect(listener.LocalEndpoint);
                using (var peer = listener.AcceptSocket())
                {
                    // Sends 400 bytes cycling through 1..255, so no byte is zero.
                    peer.Send(Enumerable.Range(0, 400).Select(i => (byte)(i % 255 + 1)).ToArray());
                    // The pause lets all 400 bytes arrive before ReadServer reads them.
                    Thread.Sleep(200);
                    // The form's ServSocket is replaced with the connected client, and ReadServer
                    // is called directly, without a real server connection.
                    ui.Set("ServSocket", client);
                    ui.Call("ReadServer");
                    WaitFor(() => LogLines(ui).Length > 0, "the long reply in the log");
                    // All 400 bytes must appear on the first line, although a single read takes
                    // only 300.
                    Assert.Equal(400, LogLines(ui)[0].Split(' ').Length - 2);
                }
                listener.Stop();
            }
        }

        private static void Xdotool(string args)
        {
            // Needs xdotool on PATH and an X display; the process gets up to 10 s to exit, and the
            // 200 ms pause lets the key event reach the form.
            using (var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                p.WaitForExit(10000);
            Thread.Sleep(200);
        }

        [Fact]
        public void Data_file_is_posted_to_the_data_server()
        {
            int port = HubJobsTests.FreePort();
            // The server runs in its own temp folder, where it stores what it receives, and the
            // folder is deleted in finally.
            var folder = Path.Combine(Path.GetTempPath(), "dataserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var lines = new List<string>();
            var server = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataServer.exe")}\" {port}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            });
            // Output lines arrive on another thread, so the list is locked both here and in every
            // WaitFor that reads it.
            server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            server.BeginOutputReadLine();
            try
            {
                // Nothing is sent until the server prints its listening line.
                WaitFor(() => { lock (lines) return lines.Any(l => l.StartsWith("listening")); }, "the data server");
                var data = new byte[3200];
                // Seed 16 makes the 3200 random bytes the same on every run.
                new Random(16).NextBytes(data);
                var file = NewPath(".dat");
                File.WriteAllBytes(file, data);
                using (var ui = new FormDriver())
                {
                    // A failed connection stops the send after its error.
                    ui.Type("DomainBox", "http://127.0.0.1/bin/chronos.cgi");
                    // A second free port that nothing listens on makes the first send fail to
                    // connect.
                    ui.Type("RemotePortBox", HubJobsTests.FreePort().ToString());
                    ui.Answer(file);
                    ui.Click("btnFileToSave");
                    ui.Click("btnSendToServer");
                    // The failed send must leave exactly one message, and it must not be the
                    // completion message.
                    Assert.DoesNotContain("Передача завершена", ui.Messages.Single());
                    ui.Type("RemotePortBox", port.ToString());
                    ui.Answer(file);
                    ui.Click("btnFileToSave");
                    // After choosing the file, its path is shown in FileBox.
                    Assert.Equal(file, ui.Text("FileBox"));
                    ui.Click("btnSendToServer");
                    Assert.Equal("Передача завершена", ui.Messages.Last());
                }
                // The server prints the stored file's name; its bytes must equal the sent data
                // exactly.
                WaitFor(() => { lock (lines) return lines.Any(l => l.StartsWith("received-1.dat")); }, "the stored file");
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "received-1.dat")));
            }
            finally
            {
                // The server is killed and awaited before its folder is deleted.
                server.Kill();
                server.WaitForExit(5000);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task Encoded_firmware_is_loaded_block_by_block_and_a_load_is_cancelled_from_the_progress_dialog()
        {
            using (var hub = new HubProcess())
            using (var ui = HubJobsTests.Connected(hub))
            {
                ui.Check("chkLog", false);
                var rnd = new Random(18);
                // 4000 blocks of 135 bytes, so the load is long enough to be cancelled while it
                // runs.
                var big = new byte[135 * 4000];
                rnd.NextBytes(big);
                var bigFile = NewPath(".gec");
                File.WriteAllBytes(bigFile, big);
                ui.Answer(bigFile);
                // The click runs on another task because it returns only when the load ends, and
                // the progress dialog must be reached meanwhile.
                var run = Task.Run(() => ui.Click("btnLoadProg"));
                ProgDlg dlg = null;
                // Captures the open ProgDlg on the form's thread and waits until its sent count
                // leaves "0", so the cancel comes after sending has started.
                WaitFor(() => (dlg = ui.Ui(() => Application.OpenForms.OfType<ProgDlg>().FirstOrDefault())) != null
                              && ui.Ui(() => dlg.txtBoxSend.Text) != "0",
                    "the sent count to move");
                // The dialog's only button is clicked by raising OnClick on the form's thread.
                ui.Ui(() => FormDriver.Raise(dlg.Controls.OfType<Button>().Single(), "OnClick", EventArgs.Empty));
                Assert.True(await Task.WhenAny(run, Task.Delay(30000)) == run, "the load did not stop on cancel");
                Assert.Equal("Программирование прервано пользователем", ui.Messages.Last());
                // After a cancel, the hub must never receive UD_PLEND.
                Assert.DoesNotContain("UD_PLEND", hub.Lines());
                File.Delete(bigFile);

                // 3 full blocks and one of 9 bytes: 7 in str1, 2 in str2.
                var image = new byte[135 * 3 + 9];
                rnd.NextBytes(image);
                var file = NewPath(".gec");
                File.WriteAllBytes(file, image);
                ui.Answer(file);
                ui.Click("btnLoadProg");
                Assert.StartsWith("Загрузка программы закончена.", ui.Messages.Last());
                // The hub writes what it received to firmware.bin, which must match the image byte
                // for byte, the 9-byte tail included.
                Assert.Equal(image, File.ReadAllBytes(Path.Combine(hub.Folder, "firmware.bin")));
                // The load leaves chkLog unchecked, just as it was set before.
                Assert.False(ui.Ui(() => ui.Get<CheckBox>("chkLog").Checked));
            }
        }

        [Fact]
        public void Old_text_loader_sends_the_file_line_by_line_over_the_network_link()
        {
            using (var hub = new HubProcess("77700001", "--device 0x3705"))
            using (var ui = HubJobsTests.Connected(hub))
            {
                ui.Click("btnMainRead");
                // The text includes a short line, an empty line and a 60-character line, all
                // ending in CRLF.
                var text = ":10000000C0DEC0DE\r\nA\r\n\r\n" + new string('F', 60) + "\r\n";
                var file = NewPath(".hex");
                File.WriteAllText(file, text);
                ui.Answer(file);
                ui.Click("btnOldLoad");
                Assert.Equal("Загрузка программы эакончена", ui.Messages.Last());
                // The hub's file must equal the text exactly, including the empty line and the
                // line endings.
                Assert.Equal(text, File.ReadAllText(Path.Combine(hub.Folder, "firmware.bin")));
            }
        }

        [Fact]
        public void Technical_tab_is_shown_and_hidden_from_the_status_bar_and_by_double_click()
        {
            using (var ui = new FormDriver())
            {
                // The tab counts as shown only while it is among the tab control's pages, not
                // merely hidden.
                bool Shown() => ui.Ui(() => ui.Get<TabControl>("tabControl1").TabPages.Contains(ui.Get<TabPage>("tabTechno")));
                // TslTeh toggles the tab, and showing it also selects it.
                ui.Click("TslTeh");
                Assert.True(Shown());
                Assert.Equal("tabTechno", ui.Ui(() => ui.Get<TabControl>("tabControl1").SelectedTab.Name));
                ui.Click("TslTeh");
                Assert.False(Shown());
                // A double click on tabMain toggles the same tab.
                ui.Act("tabMain", c => FormDriver.Raise(c, "OnDoubleClick", EventArgs.Empty));
                Assert.True(Shown());
                ui.Act("tabMain", c => FormDriver.Raise(c, "OnDoubleClick", EventArgs.Empty));
                Assert.False(Shown());
            }
        }

        // ------------------------------------------------------------------ parser rules

        /// <summary>Parses one record (DeviceID of the given type, then the data records) as ParseData does.</summary>
        private static string[] Parse(FormDriver ui, byte type, params byte[] data) =>
            ParseAs(ui, new byte[] { 0x0C, 0x52, 0x01, 0x00, 0x19, 0x20, 1, type }, data);  // TPL 20190001 v1

        private static string[] ParseAs(FormDriver ui, byte[] id, byte[] data)
        {
            // Runs on the form's thread. MsgBuf is zeroed so bytes from an earlier parse cannot
            // show, the 8-byte DeviceID goes at offset 0 and the data at offset 8, and the log is
            // cleared. MsgBuf must hold 8 + data.Length bytes.
            ui.Ui(() =>
            {
                var buf = ui.Get<byte[]>("MsgBuf");
                Array.Clear(buf, 0, buf.Length);
                id.CopyTo(buf, 0);
                data.CopyTo(buf, 8);
                ui.Get<TextBox>("RfView").Clear();
            });
            // The length passed covers the ID and the data, so ParseRecord stops at the last given
            // byte.
            ui.Call("ParseRecord", 8 + data.Length);
            return LogLines(ui);
        }

        /// <summary>The value lines of a parse; a value that follows its record's "VAL: 0x" on the same line is taken from there.</summary>
        private static string[] Values(string[] log) => log.Select(l => l.Split(new[] { "VAL: 0x   " }, StringSplitOptions.None).Last()).Where(l => !l.StartsWith("DIB") && !l.StartsWith("Тип") && !l.StartsWith("---")).ToArray();

        [Fact]
        public void Vif_groups_give_the_unit_and_the_decimal_scaling()
        {
            using (var ui = new FormDriver())
            {
                // The worked values are little-endian. For 0x3039 = 12345 Wh, VIF 03 gives 12.345
                // kWh, and VIF 07 gives 12345·10^4 Wh = 123450 kWh. 5·10^6 J is 5000 kJ, 0x04D2 =
                // 1234 kg is 1.234 t, 0x1B8A = 7050 is 70.50 °С, 0x7B = 123 is 1.23 and 0x05DC =
                // 1500 h.
                Assert.Equal(new[]
                {
                    "Тепловая энергия: 12.345 кВт.час",       // 03: Wh 10^0 -> kWh
                    "Тепловая энергия: 123450 кВт.час",       // 07: Wh 10^4 -> kWh, zeros appended
                    "Тепловая энергия: 5000 кДж",             // 0E: J 10^6 -> kJ
                    "Масса воды: 1.234 т",                    // 1B: kg 10^0 -> t for a heat meter
                    "Температура на подающем трубопроводе: 70.50 °С", // 59: 2 exponent bits
                    "Температура(трубопровод 2): 70.50 °С",   // 59 in the second pipeline group
                    "Давление: 1.23 кг/см.кв",                // 69: heat meter pressure unit
                    "Время работы: 1500 час",                 // 22: hours, not scaled
                }, Values(Parse(ui, 4,
                    0x04, 0x03, 0x39, 0x30, 0x00, 0x00,
                    0x04, 0x07, 0x39, 0x30, 0x00, 0x00,
                    0x01, 0x0E, 0x05,
                    0x02, 0x1B, 0xD2, 0x04,
                    0x02, 0x59, 0x8A, 0x1B,
                    0x82, 0x50, 0x59, 0x8A, 0x1B,
                    0x02, 0x69, 0x7B, 0x00,
                    0x02, 0x22, 0xDC, 0x05)));

                var log = Parse(ui, 7,
                    0x06, 0x13, 0x14, 0x1A, 0x99, 0xBE, 0x1C, 0x00,        // 48-bit 123456789012 l
                    0x07, 0x13, 0x40, 0xE2, 0x01, 0, 0, 0, 0, 0,           // 64-bit 123456 l
                    0x05, 0x13, 0x00, 0x00, 0xC0, 0xBF,                    // float -1.5 l
                    0x05, 0x13, 0xC0, 0xE1, 0x64, 0x4B,                    // float 1.5E+07 l
                    0x02, 0x1B, 0x4B, 0x1B,                                // kg 10^0 -> kg for a water meter
                    0x01, 0xFF, 0x17, 0xBD);                               // signal level -67 dBm
                // The raw 48-bit value is printed most significant byte first.
                Assert.Contains("DIB: 0x06  VIB: 0x13  VAL: 0x001cbe991a14", log);
                // With VIF 13 (litres), 123456789012 l is 123456789.012 м.куб. Float 0xBFC00000 =
                // -1.5 l is -0.0015, and 0x1B4B = 6987 kg stays in kg for a water meter.
                Assert.Equal(new[] { "Объем воды: 123456789.012 м.куб", "Объем воды: 123.456 м.куб", "Объем воды: -0.0015 м.куб", "Объем воды: 15000.000 м.куб", "Масса воды: 6987 кг", "Уровень сигнала: -67 дБм" }, Values(log));
                // 0xBD read as a signed byte is -67, and it is also stored as the last entry of
                // ListValue.
                Assert.Equal("-67", ui.Get<List<SollaNor.Garvevia.ValueStruct>>("ListValue").Last().val);
            }
        }

        [Fact]
        public void Bcd_values_are_read_as_their_decimal_digits()
        {
            using (var ui = new FormDriver())
            {
                // The BCD bytes are read low byte first. For example, 45 23 01 gives 012345, which
                // is 12.345 м.куб. 78 56 34 12 with VIF 06 gives 12345678 кВт.час, and 32 54 76 98
                // with VIF 03 gives 98765432 Wh, which is 98765.432 кВт.час. DIF 00 carries no
                // data and prints an empty value.
                Assert.Equal(new[]
                    {
                        "Объем воды: 12.345 м.куб", "Объем воды: 0.000 м.куб", "Энергия: 12345678 кВт.час", "Энергия: 98765.432 кВт.час",
                        "Объем воды: 0.045 м.куб", "Объем воды: 2.345 м.куб", "Объем воды:  м.куб", "Объем воды: 7890123.456 м.куб"
                    },
                    Values(Parse(ui, 7,
                        0x0B, 0x13, 0x45, 0x23, 0x01,
                        0x0C, 0x13, 0x00, 0x00, 0x00, 0x00,
                        0x0C, 0x06, 0x78, 0x56, 0x34, 0x12,
                        0x0C, 0x03, 0x32, 0x54, 0x76, 0x98,                  // top digit 9: no sign
                        0x09, 0x13, 0x45,                                    // 2, 4 and 12 digits
                        0x0A, 0x13, 0x45, 0x23,
                        0x00, 0x13,                                          // no data
                        0x0E, 0x13, 0x56, 0x34, 0x12, 0x90, 0x78, 0x00)));
            }
        }

        [Fact]
        public void Dates_unpack_from_16_32_and_48_bit_values_and_an_impossible_one_gives_now()
        {
            using (var ui = new FormDriver())
            {
                // ParseDate is an instance method, found by reflection through its (int, ulong)
                // signature. It returns 0 on success, and it leaves the date it unpacked in
                // TimeResult.
                var parse = typeof(SollaNor.Garvevia).GetMethod("ParseDate", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(ulong) }, null);
                ushort Unpack(int size, ulong v) => ui.Ui(() => (ushort)parse.Invoke(ui.Form, new object[] { size, v }));
                DateTime Result() => ui.Get<DateTime>("TimeResult");

                // Going by the expected result, 0x1A2F has day 15 in bits 0-4, month 10 in bits
                // 8-11, and year 9 from bits 12-15 (1) above bits 5-7 (1).
                Assert.Equal(0, Unpack(16, 0x1A2F));
                Assert.Equal(new DateTime(2009, 10, 15), Result());
                // 32 bits: the century (1) in bits 13-14 on top of 1900, the year's 3 low bits in 21-23.
                Assert.Equal(0, Unpack(32, 0x2BF8242D));
                Assert.Equal(new DateTime(2023, 11, 24, 4, 45, 0), Result());
                Assert.Equal(0, Unpack(48, 0x2A69171E3B));
                Assert.Equal(new DateTime(2019, 10, 9, 23, 30, 59), Result());
                // Day 0 is rejected with 0x9E, and TimeResult becomes the current time.
                Assert.Equal(0x9E, Unpack(16, 0x1A20));    // day 0
                Assert.InRange((DateTime.Now - Result()).TotalSeconds, 0, 5);
                // A 24-bit size is rejected with the same code.
                Assert.Equal(0x9E, Unpack(24, 0x1A2F));

                // A 16-bit date-time record prints the date with a zero time.
                Assert.Contains("Date and Time: 15/10/2009  00:00:00", Parse(ui, 7, 0x02, 0x6D, 0x2F, 0x1A));
                // An impossible date logs an error line with its unpacked parts and no Date and
                // Time line.
                var impossible = Parse(ui, 7, 0x02, 0x6D, 0x20, 0x1A);
                Assert.Contains("Ошибка параметра времени", impossible);
                Assert.Contains("День: 0, Месяц: 10, Год: 2009, Час: 0, Мин: 0, Сек: 0", impossible);
                Assert.DoesNotContain(impossible, l => l.StartsWith("Date and Time"));
                Assert.DoesNotContain(Parse(ui, 7, 0x03, 0x6D, 0x2F, 0x1A, 0x00), l => l.StartsWith("Date and Time"));  // 24 bits
            }
        }

        [Fact]
        public void A_truncated_record_keeps_the_values_before_it_and_a_truncated_file_record_is_dropped()
        {
            using (var ui = new FormDriver())
            {
                // A complete 4-byte volume of 12345 l. The record appended after it needs 4 bytes
                // but gets 3.
                var water = new byte[] { 0x04, 0x13, 0x39, 0x30, 0x00, 0x00 };
                Assert.Equal(new[] { "Объем воды: 12.345 м.куб" }, Values(Parse(ui, 7, water.Concat(new byte[] { 0x04, 0x13, 0x01, 0x02, 0x03 }).ToArray())));
                var id = new SollaNor.Garvevia.DeviceID { Type = 7 };
                // Reading up to the end of the cut record returns 0xA5 and keeps only the value
                // before it.
                Assert.Equal((ushort)0xA5, (ushort)ui.Call("readValuesFromMessage", 8, 8 + water.Length + 5, id));
                Assert.Single(ui.Get<List<SollaNor.Garvevia.ValueStruct>>("ListValue"));
                // A bare DIF and VIF with no data prints no --- line, and reading that range
                // returns 0xB5.
                Assert.DoesNotContain(Parse(ui, 7, 0x00, 0x13), l => l.StartsWith("---"));
                Assert.Equal((ushort)0xB5, (ushort)ui.Call("readValuesFromMessage", 8, 10, id));

                // Length 0x0E makes an 18-byte file record: 4 header bytes, the DeviceID rest, the
                // volume and two zero bytes. The file repeats only its first 12 bytes, so the
                // second record is cut short and must be dropped.
                var record = new byte[] { 0x0E, 0x00, 0xE4, 0x59, 0x03, 0x00, 0x19, 0x20, 1, 7 }.Concat(water).Concat(new byte[] { 0, 0 }).ToArray();
                var file = NewPath(".dat");
                File.WriteAllBytes(file, record.Concat(record.Take(12)).ToArray());
                ui.Ui(() => ui.Get<TextBox>("RfView").Clear());
                ui.Answer(file);
                ui.Click("btnParseData");
                var log = LogLines(ui);
                Assert.Single(log, l => l.StartsWith("Тип"));
                Assert.Equal(new[] { "Объем воды: 12.345 м.куб" }, Values(log));
            }
        }

        [Fact]
        public void Ascii_unit_0x6E_and_a_binary_firmware_word_each_get_their_own_log_line()
        {
            using (var ui = new FormDriver())
            {
                // Manufacturer 0x4ED4 = 20180 and version 128 here, instead of the TPL ID that
                // Parse uses.
                var log = ParseAs(ui, new byte[] { 0xD4, 0x4E, 0x01, 0x00, 0x19, 0x20, 128, 2 },  // manufacturer 20180, version 128
                    new byte[]
                    {
                        0x04, 0x7C, 3, (byte)'h', (byte)'W', (byte)'k', 0x39, 0x30, 0x00, 0x00,  // "kWh" stored reversed, 12345
                        0x01, 0x6E, 0x05,
                        0x02, 0xFD, 0x0E, 0x02, 0x01,                                            // firmware word 0x0102, not BCD
                        0x01, 0x13, 0x05
                    });
                // VIF 7C takes a length byte and then that many unit characters, stored reversed.
                Assert.Contains("Value: 12345 kWh", log);
                Assert.Contains("Value: 5", log);
                // The firmware word 0x0102 is shown as 258 on its own line, not read as BCD.
                Assert.Contains("258", log);
                // Parsing goes on after these special records to the plain one that follows.
                Assert.Contains(log, l => l.StartsWith("DIB: 0x01  VIB: 0x13"));
            }
        }

        [Fact]
        public void Tariff_sum_is_left_out_when_a_total_is_there_for_other_meters_and_for_a_negative_reading()
        {
            using (var ui = new FormDriver())
            {
                // Tariff 1 is 0x01E240 = 123456 at VIF 04 (10 Wh), which is 1234.56 кВт.час.
                // Tariff 2 is 0xFF98 = 65432, which is 654.32 кВт.час.
                var tariffs = new byte[] { 0x84, 0x10, 0x04, 0x40, 0xE2, 0x01, 0x00, 0x84, 0x20, 0x04, 0x98, 0xFF, 0x00, 0x00 };
                // For meter type 2, a total record (DIF 04, VIF 04) present suppresses the sum.
                Assert.DoesNotContain(Parse(ui, 2, tariffs.Concat(new byte[] { 0x04, 0x04, 0x01, 0x00, 0x00, 0x00 }).ToArray()), l => l.StartsWith("Сумма"));
                // A heat meter (type 4) gets no tariff sum.
                Assert.DoesNotContain(Parse(ui, 4, tariffs), l => l.StartsWith("Сумма"));
                // A negative float reading (-1.5) also suppresses the sum.
                Assert.DoesNotContain(Parse(ui, 2, tariffs.Concat(new byte[] { 0x85, 0x30, 0x04, 0x00, 0x00, 0xC0, 0xBF }).ToArray()), l => l.StartsWith("Сумма"));
                Assert.Contains(Parse(ui, 2, tariffs), l => l.StartsWith("Сумма"));
                // Tariff 2 in kJ is converted to the first row's unit before it is added.
                Assert.Contains("Электроэнергия: 1234.83778 кВт.час", Parse(ui, 2, tariffs.Take(7).Concat(new byte[] { 0x81, 0x20, 0x0E, 0x01 }).ToArray()));
                // 5 Mcal is 5.815 kWh; the sum is also the last reading of the list.
                Assert.Contains("Электроэнергия: 1240.375 кВт.час", Parse(ui, 2, tariffs.Take(7).Concat(new byte[] { 0x84, 0x20, 0xFB, 0x0D, 0x05, 0x00, 0x00, 0x00 }).ToArray()));
                Assert.Equal("1240.375", ui.Get<List<SollaNor.Garvevia.ValueStruct>>("ListValue").Last().val);
                // A Russian culture (it flows into the form's thread) reads a float and sums the same.
                var culture = Thread.CurrentThread.CurrentCulture;
                // ru-RU uses a comma as the decimal separator; the printed values must still use a
                // point.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                try
                {
                    // Float 1.5 at VIF 03 is 1.5 Wh = 0.0015 кВт.час, and 1000 kJ adds about
                    // 0.27778, giving 0.27928.
                    Assert.Equal(new[] { "Электроэнергия(тариф 1): 0.0015 кВт.час", "Электроэнергия(тариф 2): 1000 кДж", "Сумма показаний по тарифам...", "Электроэнергия: 0.27928 кВт.час" },
                        Values(Parse(ui, 2, 0x85, 0x10, 0x03, 0x00, 0x00, 0xC0, 0x3F, 0x81, 0x20, 0x0E, 0x01)));
                }
                finally
                {
                    // The culture is restored in finally, so later tests on this thread keep the
                    // culture they started with.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
    }
}
