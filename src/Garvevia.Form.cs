/*
 * Handles the main form's diagnostic and link work: a log pane, offline parsing of two kinds of
 * capture file, serial receive, key filters for numeric boxes, and a socket link to a hub.
 * Form1_Load starts a Parser worker thread, and port_DataReceived later pushes time-stamped copies
 * of incoming frames into its msgQueue. Received bytes land in ComBuf and are routed by the shared
 * flags bCommand, sendCmd and bWaitAnswer, with WaitNKE waking whoever waits for a reply. Daily
 * data files pass through MsgBuf to ParseRecord, and RSSI files pass through _message to
 * ParseRssiRecord. Garvevia_FormClosing stops and joins the worker before the port is closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace SollaNor
{
	public partial class Garvevia : Form
	{
		/// <summary>
		/// Raw bytes from the serial port are read into this buffer. Its size, BufferSize, also
		/// bounds the read loop in port_DataReceived, so a burst can never write past its end.
		/// </summary>
		public byte[] ComBuf = new byte[BufferSize];
		private string DatFilter = "Файлы данных (*.dat)|*.dat|Файлы прослушки (*.rss)|*.rss|All files (*.*)|*.*";
		private string RssFilter = "Файлы прослушки (*.rss)|*.rss|All files (*.*)|*.*";
		private string GrmFilter = "Файлы Гермеса (*.csv)|*.csv|All files (*.*)|*.*";
		private uint ModemDefLen = 64;
		public byte[] RfBuf = new byte[300];
		private int DelayAnswer = 2000;

		public sbyte[] Timezone = new sbyte[] { -12, -11, -10, -9, -8, -7, -6, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
		string path = string.Empty;
		public byte[] DeviceData = new byte[300];
		public ushort Version = 1;
		private readonly List<ValueStruct> TechValue = new List<ValueStruct>();
		private List<byte> ListDif = new List<byte>();
		private List<ValueStruct> ListValue = new List<ValueStruct>();
		private List<byte> ListVif = new List<byte>();
		/// <summary>
		/// Holds one daily data record at a time. ParseData reads Leng+2 bytes into it, and
		/// ParseRecord takes its first 8 bytes as the device header. A record that would not fit in
		/// 400 bytes ends parsing of the file.
		/// </summary>
		public byte[] MsgBuf = new byte[400];
		readonly byte[] body = new byte[2048];
		byte[] RF_Buff = new byte[300];
		public string SendingFilePath = string.Empty;
		public string head = string.Empty;
		public string header = string.Empty;
		/// <summary>
		/// All three parts use the boundary Config999. The CMD part carries the text DevVal, and
		/// the DATA part is declared as octet-stream and left open so binary content can follow it.
		/// The tail string closes the boundary.
		/// </summary>
		public string pattern =
				"\r\nContent-Type: multipart/form-data; boundary=Config999\r\nContent-Length: ZYX       \r\n\r\n" +
				"--Config999\r\nContent-Disposition: form-data; name=\"CMD\"\r\nContent-Type: text/plain\r\n\r\nDevVal\r\n" +
				"--Config999\r\nContent-Disposition: form-data; name=\"DATA\"\r\nContent-Type: application/octet-stream\r\n\r\n";
		/// <summary>
		/// Holds the same two part headers as pattern, without the leading Content-Type and
		/// Content-Length lines.
		/// </summary>
		public string bodyStart =
												"--Config999\r\nContent-Disposition: form-data; name=\"CMD\"\r\nContent-Type: text/plain\r\n\r\nDevVal\r\n" +
												"--Config999\r\nContent-Disposition: form-data; name=\"DATA\"\r\nContent-Type: application/octet-stream\r\n\r\n";
		public string tail = "\r\n--Config999--";

		readonly byte[] prog = new byte[140];

		public List<ItfDev> itflist = new List<ItfDev>();
		public ItfDevice IDevice = new ItfDevice();
		readonly List<object> MoveToMainList = new List<object>();
		readonly List<int> MovedList = new List<int>();
		readonly List<object> TemDevList = new List<object>();
		public TempDev TDevice = new TempDev();

		#region -----------------------------  начало блока событий ---------------------------

		/// <summary>
		/// Cross-thread checks are switched off because port_DataReceived and ClientConnect run off
		/// the UI thread and still write to controls.
		/// </summary>
		public Garvevia()
		{
			InitializeComponent();
			Control.CheckForIllegalCrossThreadCalls = false;
			RfView.MouseWheel += RfView_MouseWheel;
		}

		public Garvevia(string scom)
		{
			InitializeComponent();
			Control.CheckForIllegalCrossThreadCalls = false;
			RfView.MouseWheel += RfView_MouseWheel;
		}


		void RfView_MouseWheel(object sender, MouseEventArgs e)
		{
			if (Control.ModifierKeys == Keys.Control)
			{
				// Delta is divided as an integer, so one wheel notch of 120 adds or removes one
				// point. For example, 10 pt with a delta of -240 gives 8, and larger steps are
				// clamped to the range 8 to 24.
				float f = RfView.Font.Size + (e.Delta / 100);
				if (f < 8)
					f = 8;
				if (f > 24)
					f = 24;
				RfView.Font = new Font(RfView.Font.FontFamily, f, FontStyle.Bold);
			}
		}

		// функция вывода в журнал сообщений
		private void OutLogStr(string str)
		{
			// Messages are dropped, not queued, while logging is switched off.
			if (!chkLog.Checked) return;

			RfView.AppendText(str);
		}

		// очистка журнала
		private void btnClearView_Click(object sender, EventArgs e)
		{
			RfView.Clear();
		}

		private void chkVisibleBox_CheckedChanged(object sender, EventArgs e)
		{
			// The button caption follows the pane's new visibility, so it always names the action
			// the next click performs.
			RfView.Visible = !RfView.Visible;
			chkVisibleBox.Text = RfView.Visible ? "Скрыть" : "Показать";
		}

		void btnSaveView_MouseClick(object sender, MouseEventArgs e)
		{
			// The suggested file name comes from the configured device number, so a ConfBox value
			// of 1234 proposes V1234.csv.
			saveFileDialog1.FileName = string.Format("V{0}.csv", ConfBox.Text);
			DialogResult res = saveFileDialog1.ShowDialog();
			if (res != DialogResult.OK)
				return;
			string fname = saveFileDialog1.FileName;

			// If the old file cannot be deleted, a warning is shown and nothing is written, so the
			// file on disk stays as it was.
			if (File.Exists(fname))
			{
				try
				{
					File.Delete(fname);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, string.Format("Ошибка удаления файла: {0}", fname), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
			{
				sw.Write(RfView.Text);
			}
		}

		// Прсоединение файла к конфигурации устройства
		void btnParseData_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = DatFilter;

			DialogResult res = openFileDialog1.ShowDialog();
			if (res != DialogResult.OK)
				return;
			// ParseData reads the chosen file through the shared newFileName field.
			newFileName = openFileDialog1.FileName;
			ParseData();
		}

		// молотит файл суточных данных для привязки к базе
		private void ParseData()
		{
			long nrec = 0;

			using FileStream fs = new FileStream(newFileName, FileMode.Open, FileAccess.Read);
			while (true)
			{
				// DoEvents keeps the window responsive while a large file is processed record by
				// record.
				Application.DoEvents();
				byte[] buf = new byte[2];
				int res = fs.Read(buf, 0, 2);
				if (res != 2)
					break;
				// Each record in the daily data file is a 2-byte little-endian length, then that
				// many bytes plus 2 more. For example, bytes 0x1A 0x01 give 26 + 1*256 = 282, so
				// 284 bytes are read into MsgBuf. A short read at either step, or a record longer
				// than MsgBuf, ends the loop, so a truncated last record is dropped silently.
				int Leng = buf[0] + (((int)(buf[1])) * 256);
				// читай весь пакет сразу.
				res = Leng + 2 <= MsgBuf.Length ? fs.Read(MsgBuf, 0, Leng+2) : 0;
				if (res != Leng+2)
					break;

				// nrec counts records read so far, so the error text shows nrec - 1, the
				// zero-based index of the failing record.
				nrec += 1;
				try
				{
					ParseRecord(Leng);
				}
				catch (Exception ex)
				{
					RfView.AppendText(String.Format("Ошибка записи {0}  {1}", nrec - 1, ex.Message));
				}
			}
			fs.Close();
		}

		/// <summary>
		/// Expects MsgBuf to hold a full record, with its 8-byte header first. Values are read from
		/// offset 8 onward, up to len. logStr is then emptied, so the second OutLogStr prints only
		/// what calcSummFromTarifs leaves in it.
		/// </summary>
		public void ParseRecord(int len)
		{
			byte[] hr = new Byte[8];
			Buffer.BlockCopy(MsgBuf, 0, hr, 0, 8);
			DeviceID dev = Deserialize<DeviceID>(hr);
			logStr = String.Format("\r\nТип: {0:X2} ({1}), Производитель: {2},  Версия: = {3:X2}, ID: {4:X8}\r\n\r\n", dev.Type, getDevTypeNameText(dev.Type), ManToString(dev.Man), dev.Vers, dev.Serial);
			OutLogStr(logStr);
			MsgIndex = 8;

			readValuesFromMessage(MsgIndex, len, ref dev);
			logStr = "";

			calcSummFromTarifs(ref dev, ref ListValue);
			OutLogStr(logStr);
		}

		void btnParseRSSI_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = RssFilter;

			DialogResult res = openFileDialog1.ShowDialog();
			if (res != DialogResult.OK)
				return;
			newFileName = openFileDialog1.FileName;
			ParseRSSI();
		}

		private void ParseRSSI()
		{
			// Each RSSI record is exactly 20 bytes. A shorter tail at the end of the file ends the
			// loop and is not shown.
			FileStream ofs = new FileStream(newFileName, FileMode.Open, FileAccess.Read);
			while (true)
			{
				Application.DoEvents();
				int res = ofs.Read(_message, 0, 20);
				if (res != 20)
					break;
				ParseRssiRecord();
			}
			ofs.Close();
		}

		private void ParseRssiRecord()
		{
			// The raw 20 bytes are dumped in hex before decoding, so even an empty or damaged
			// record is visible in the log.
			RfView.AppendText("\r\n\r\n");
			for (int i = 0; i < 20; i++)
				RfView.AppendText(String.Format("{0:X2} ", _message[i]));
			RfView.AppendText("\r\n");

			DateTime curTime = DateTime.Now;
			Record crec = Deserialize<Record>(_message);
			// пустая запись.
			if (crec.GermID == 0xFFFFFFFF)
				return;
			// The clamps catch only coarse ranges. Values such as hour 24, day 0 or 31 February
			// still get through, make the DateTime constructor throw, and are then replaced by the
			// current time in the catch.
			if (crec.trs.year > 2050)
				crec.trs.year = 1970;
			if (crec.trs.month > 12)
				crec.trs.month = 1;
			if (crec.trs.day > 31)
				crec.trs.day = 1;
			if (crec.trs.hour > 24)
				crec.trs.hour = 0;
			if (crec.trs.min > 59)
				crec.trs.min = 0;
			if (crec.trs.sec > 59)
				crec.trs.sec = 0;

			try
			{
				curTime = new DateTime(crec.trs.year, crec.trs.month, crec.trs.day,
													crec.trs.hour, crec.trs.min, crec.trs.sec);
			}
			catch (Exception)
			{
				curTime = DateTime.Now;
			}
			logStr = String.Format("{0:dd/MM/yyy  HH:mm:ss} Концентратор: {1:X8}",
					curTime, crec.GermID);
			logStr += String.Format("\r\nТип: {0:X2} ({1}), Производитель: {2},  Версия: = {3:X2}, ID: {4:X8}",
					crec.Type, getDevTypeNameText(crec.Type), ManToString(crec.Man), crec.Vers, crec.DevID);
			logStr += String.Format("\r\nУровень: {0}\r\n", crec.trs.rssi.ToString());
			RfView.AppendText(logStr);
		}
		#endregion -------------------------------начало блока событий---------------------------

		// вывод результата процесса чтения/записи в строку состояния
		public void SetTslResult(string msg)
		{
			TslResult.Text = msg;
		}


		void TslTeh_Click(object sender, EventArgs e)
		{
			ShowTechnolTab();
		}

		void tabPage1_DoubleClick(object sender, EventArgs e)
		{
			ShowTechnolTab();
		}

		/// <summary>
		/// Each call toggles whether the hidden tab is present. Adding it also selects it, and
		/// removing it needs no further step.
		/// </summary>
		private void ShowTechnolTab()
		{
			if (tabControl1.TabPages.IndexOf(tabTechno) == -1)
			{
				tabControl1.TabPages.Add(tabTechno);
				tabControl1.SelectTab(tabTechno);
			}
			else
				tabControl1.TabPages.Remove(tabTechno);
		}

		private void Garvevia_KeyDown(object sender, KeyEventArgs e)
		{
			// Alt+N on the tuning tab toggles the new-device button and its ID box together.
			if (tabControl1.SelectedTab.Name == "tabTuning" && e.KeyCode == Keys.N && e.Alt)
			{
				btnNew.Visible = !btnNew.Visible;
				EetIdBox.Visible = !EetIdBox.Visible;
				return;
			}
			// This combination is checked before plain F1, so Ctrl+Shift+F1 opens the protection
			// group instead of also starting help.
			if (e.KeyCode == Keys.F1 && e.Shift && e.Control)
			{
				ShowProtect();
				return;
			}

			if (e.KeyCode == Keys.F1) // -- вызов help из среды приложения
			{
				Process.Start("SollaNor.chm");
			}
		}


		void ShowTuningTab()
		{
		}

		/// <summary>
		/// Acts only on the tuning tab. Once passcount reaches 3, the protection group is forced
		/// hidden and can no longer be toggled.
		/// </summary>
		private void ShowProtect()
		{
			if (tabControl1.SelectedTab.Name != "tabTuning") return;
			if (passcount >= 3)
			{
				GroupProtect.Visible = false;
				return;
			}
			if (GroupProtect.Visible)
				GroupProtect.Visible = false;
			else
				GroupProtect.Visible = true;

		}

		private void Form1_Load(object sender, EventArgs e)
		{
			statusStrip1.Items.AddRange(new ToolStripItem[] { strOpen, Tsl1, TslGarvevia, TslResult, TslTeh });
			ipServerBox.Text = "192.168.100.204";
			// The worker thread must exist before any frame arrives, because port_DataReceived
			// enqueues to workerObject.msgQueue without a null check.
			workerObject = new Parser(this);
			workerThread = new Thread(workerObject.DoWork);
			workerThread.Start();

			strOpen.BackColor = Color.Red;
			Tsl1.Text = "Откройте COM-порт";
			TslResult.Text = "Для справки нажмите F1";
			TslTeh.Spring = true;

			LoadItfCombo();
			LoadSerialCombo();

			DatTimePick.CustomFormat = "dd.MM.yyyy    HH:mm:ss";

			DomainBox.Text = String.Empty;
			RemotePortBox.Text = String.Empty;
			PinBox.Text = String.Empty;
			POSTBox.Text = String.Empty;

			EnableButtons();

			// These SelectedIndex defaults index into the item lists of the combo boxes, so
			// reordering those items changes the startup selections.
			UTCBox.SelectedIndex = 6;

			DevTypeBox.SelectedIndex = 0;
			DevItfBox.SelectedIndex = 0;
			DevBaudBox.SelectedIndex = 5;

			//пути к файлу
			openFileDialog1.Filter = GrmFilter;

			openFileDialog1.FileName = string.Empty;

			ItfView.ListViewItemSorter = new ListViewItemComparer(0, SortOrder.Ascending, false);
			ItfView.Sorting = SortOrder.Ascending;
			DevView.ListViewItemSorter = new ListViewItemComparer(0, SortOrder.Ascending, false);
			DevView.Sorting = SortOrder.Ascending;
			path = Directory.GetCurrentDirectory();

			RxAttenBox.SelectedIndex = 0;
			DVGABox.SelectedIndex = 1;
			LNABox.SelectedIndex = 0;
			TAmpBox.SelectedIndex = 3;
			bExRf = rbtExRf.Checked;
			ModemSpeedBox.SelectedIndex = 6;
			ModemItfBox.SelectedIndex = 0;
			ModemStopBox.SelectedIndex = 0;
			ModemDatBox.SelectedIndex = 0;
			ModemOrderBox.SelectedIndex = 0;
			ModemParityBox.SelectedIndex = 0;
			cmbI415.SelectedIndex = 9;
		}

		/// <summary>
		/// Runs on the serial port's event thread. It reads byte by byte until BufferSize is
		/// reached or ReadByte times out, so count is what arrived within the read timeout, not
		/// just the first BytesToRead.
		/// </summary>
		void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			if (!ComPort.IsOpen)
				return;
			int count;
			count = ComPort.BytesToRead;
			// A pending count above BufferSize, or a zero count, empties the driver buffer and
			// ignores the event.
			if (count > BufferSize || count == 0)
			{
				ComPort.DiscardInBuffer();
				return;
			}
			count = 0;
			for (; count < BufferSize; count++)
			{
				try
				{
					ComBuf[count] = (byte)ComPort.ReadByte();
				}
				catch (TimeoutException)
				{
					break;
				}
			}
			if (count > 28 && chkLog.Checked)
			{
				DateTime dt = DateTime.Now;
				// The logged frame uses 9 header bytes: the year as two bytes low first, then
				// month, day, hour, minute and second, then milliseconds as two bytes. For
				// example, 700 ms (0x02BC) becomes BC 02. The payload starts at index 9, and the
				// one extra byte at the end stays zero.
				byte[] data = new byte[10 + count];
				data[0] = (byte)(dt.Year & 0xFF);
				data[1] = (byte)((dt.Year & (0xFF00)) >> 8);
				data[2] = (byte)(dt.Month & 0xFF);
				data[3] = (byte)(dt.Day & 0xFF);
				data[4] = (byte)(dt.Hour & 0xFF);
				data[5] = (byte)(dt.Minute & 0xFF);
				data[6] = (byte)(dt.Second & 0xFF);
				data[7] = (byte)(dt.Millisecond & 0xFF);
				data[8] = (byte)((dt.Millisecond & (0xFF00)) >> 8);
				Array.Copy(ComBuf, 0, data, 9, count);
				workerObject.msgQueue.Enqueue(data);
			}
			// если ищет или устанавливает режим, то здесь это игнорируется
			if (bCommand)
			{
				bCommand = false;
				if ((ComBuf[0] == (byte)'O') && (ComBuf[1] == (byte)'K'))
				{
					bCmdOK = true;
					WaitNKE.Set();
				}
				return;
			}

			if (sendCmd == UdCmd.UD_BROAD)
			{
				ParsePacket();
				return;
			}
			// bWaitAnswer is read before WaitNKE.Set. The CRC check then depends on the state when
			// the frame arrived, not on what a woken waiter sets afterwards.
			bool waitAnswer = bWaitAnswer;
			WaitNKE.Set();
			if (!waitAnswer)
				CheckPaketCRC();
		}

		private void Garvevia_FormClosing(object sender, FormClosingEventArgs e)
		{

			// освободить поток

			workerObject.RequestStop();
			// Join blocks until the worker has left DoWork, so it no longer uses the queue when
			// the port settings are reset and the port is closed.
			workerThread.Join();
			SetComDefault();
			if (ComPort != null)
				ComPort.Close();
		}

		private void LoadSerialCombo()
		{
			SerialBox.Items.Clear();
			// Each port name is assigned to ComPort in turn, so PortName ends up as the last name
			// listed, while the combo box selects the first.
			foreach (string s in SerialPort.GetPortNames())
			{
				ComPort.PortName = s;
				SerialBox.Items.Add(s);
			}
			if (SerialBox.Items.Count != 0)
				SerialBox.SelectedIndex = 0;
		}

		// длину между тарифами для устройств с ЦНС
		private int GetWmMessageLenght(byte l)
		{
			// The length l minus 9 is split into 16-byte blocks, each counted as 18 bytes, on top
			// of a base of 12. A partial block adds its size plus 2. For example, l = 45 gives 36,
			// which is 2 blocks with 4 left over: 12 + 36 + 6 = 54.
			int len = l - 9, blocks, rest;
			blocks = len / 16; 
			rest = len % 16; 
			len = 12 + (blocks * 18);
			if (rest != 0) len += rest + 2;
			return len;
		}

		/// <summary>
		/// Navigation keys, space and the two period keys are always allowed. Other keys whose code
		/// maps to a letter, symbol, whitespace or punctuation character are blocked only when no
		/// modifier is held. Digit keys D0 to D9 map to the characters '0' to '9' and pass.
		/// </summary>
		private void AllowConfBox(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.PageDown:
				case Keys.PageUp:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Delete:
					e.SuppressKeyPress = false;
					return;
			}
			if (e.KeyCode == Keys.Space || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
			{
				e.SuppressKeyPress = false;
				return;
			}
			char chr = (char)e.KeyCode;
			bool b = e.Control || e.Alt || e.Shift;

			// The key code is cast straight to a char, and letter keys share their codes with the
			// characters 'A' to 'Z'.
			b = char.IsLetter(chr) || char.IsSymbol(chr) || char.IsWhiteSpace(chr) || char.IsPunctuation(chr);
			if (e.Modifiers == 0)
			{
				if (b)
					e.SuppressKeyPress = true;
			}

			if (e.Control && e.KeyCode == Keys.V)
			{
				// запретить вставку любых не цифр
				string str = Clipboard.GetText();
				string sstr = "";
				for (int i = 0; i < str.Length; i++)
				{
					if (char.IsDigit(str[i]))
						sstr += str[i].ToString();
				}
				// If the clipboard held anything other than digits, the normal paste is
				// suppressed. The digits alone replace the selection, and the caret moves past
				// them. For example, pasting 12-34 inserts 1234, while an all-digit paste proceeds
				// normally.
				if (sstr != str)
				{
					// была вставка не цифры
					e.SuppressKeyPress = true;

					TextBox tb = (TextBox)sender;
					int ss = tb.SelectionStart;
					string stmp = tb.Text;
					stmp = stmp.Remove(tb.SelectionStart, tb.SelectionLength);
					stmp = stmp.Insert(tb.SelectionStart, sstr);
					tb.Text = stmp;
					tb.SelectionStart = ss + sstr.Length;
					return;
				}
				e.SuppressKeyPress = false;
			}
		}

		/// <summary>
		/// Differs from AllowConfBox in two ways: any held modifier lets a key through, and space
		/// and period are not specially allowed.
		/// </summary>
		private void AllowDigit(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.PageDown:
				case Keys.PageUp:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Delete:
					e.SuppressKeyPress = false;
					return;
			}
			char chr = (char)e.KeyCode;
			bool b = e.Control || e.Alt || e.Shift;

			bool isChar = char.IsLetter(chr) || char.IsSymbol(chr) || char.IsWhiteSpace(chr) || char.IsPunctuation(chr);
			if (!b)
			{
				if (isChar)
					e.SuppressKeyPress = true;
			}
			if (e.Control && e.KeyCode == Keys.V)
			{
				// запретить вставку любых не цифр
				string str = Clipboard.GetText();
				string sstr = "";
				for (int i = 0; i < str.Length; i++)
				{
					if (char.IsDigit(str[i]))
						sstr += str[i].ToString();
				}
				if (sstr != str)
				{
					// была вставка не цифры
					e.SuppressKeyPress = true;

					TextBox tb = (TextBox)sender;
					int ss = tb.SelectionStart;
					string stmp = tb.Text;
					stmp = stmp.Remove(tb.SelectionStart, tb.SelectionLength);
					stmp = stmp.Insert(tb.SelectionStart, sstr);
					tb.Text = stmp;
					tb.SelectionStart = ss + sstr.Length;
					return;
				}
				e.SuppressKeyPress = false;
			}
		}

		private void ConfBox_KeyDown(object sender, KeyEventArgs e)
		{
			AllowConfBox(sender, e);
		}

		private void ReportBox_KeyDown(object sender, KeyEventArgs e)
		{
			AllowDigit(sender, e);
		}

		void ClearAllView()
		{
			DevView.Items.Clear();
			DevView.Refresh();
			TempView.Items.Clear();
			TempView.Refresh();
			txtDevCount.Text = "";
		}

		void EnableButtons()
		{
			// enable is fixed at true, so only btnMainRead depends on anything: it is enabled only
			// when ConfBox is not empty.
			bool enable = true;
			if (enable && ConfBox.Text.Length != 0)
				btnMainRead.Enabled = true;
			else
				btnMainRead.Enabled = false;
			btnBroad.Enabled = true;
			btnReadRTC.Enabled = enable;
			btnWriteRTC.Enabled = enable;
			btnTempRead.Enabled = enable;
			btnTempDelete.Enabled = enable;
			btnTempClear.Enabled = enable;
			btnAddToMain.Enabled = enable;
			btnAddDevice.Enabled = enable;
			btnFromFile.Enabled = enable;

			btnReadDevice.Enabled = enable;
			btnMainDelete.Enabled = enable;
			btnClearMain.Enabled = enable;

			btnGSMRead.Enabled = enable;
			btnGSMWrite.Enabled = enable;
			btnPostRead.Enabled = enable;
			btnPostWrite.Enabled = enable;

			btnPeriodRead.Enabled = enable;
			btnPeriodWrite.Enabled = enable;
			btnSlaveWrite.Enabled = enable;
			btnSlaweRead.Enabled = enable;
			btnSlaveDelete.Enabled = enable;

			btnReadGSM.Enabled = enable;
			btnWriteGSM.Enabled = enable;
			btnTransmit.Enabled = enable;
			btnReadEth.Enabled = enable;
			btnWriteEth.Enabled = enable;

			btnDevAdd.Enabled = enable;
			btnItfListRead.Enabled = enable;
			btnItfListDelete.Enabled = enable;
			btnItfListClear.Enabled = enable;
			btnAddItfFromFile.Enabled = enable;
			btnReadMode.Enabled = enable;
			btnWriteMode.Enabled = enable;
			btnClearJournal.Enabled = enable;
			btnDownLoad.Enabled = enable;
			btnReadDeviceLen.Enabled = enable;
			btnWriteDeviceLen.Enabled = enable;
			btnLoadProg.Enabled = enable;

			btnOldLoad.Enabled = enable;
			btnReset.Enabled =  enable;
			btnRFRead.Enabled = enable;
		}

		private void rbtExRf_CheckedChanged(object sender, EventArgs e)
		{
			// Switching the radio button also resets the reply wait to 2000.
			bExRf = rbtExRf.Checked;
			DelayAnswer = 2000;
		}
		
		
		// запретить указывать период в четные часы для периодов меньше 1 часа
		private void PeriodBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			chbEvenHour.Visible = (PeriodBox.SelectedIndex > 1);
		}

		private void chbChange_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// Moving to any tab other than the one titled Эфир clears chbChange.
			if (e.TabPage.Text != "Эфир" && chbChange.Checked)
				chbChange.Checked = false;
		}


		/// <summary>
		/// The fields are stored in the shared split array, and the manufacturer field is
		/// uppercased in place there. Every failed check shows a dialog. Cancel returns at once;
		/// any other answer turns the result into Ignore, and the remaining checks still run. OK is
		/// returned only when all checks pass. For example, WM;12345;1;abc passes, with the
		/// manufacturer field becoming ABC.
		/// </summary>
		private DialogResult CheckLine(int linecount, string line)
		{
			DialogResult dr = DialogResult.OK;
			split = line.Split(new Char[] { ';' });
			int n = split.Length;
			if (n < 4)
			{
				dr = LineErrorMsg(linecount, line + "\r\nНедостаточно параметров");
				if (dr == DialogResult.Cancel)
					return dr;
				return DialogResult.Ignore;
			}

			// trim' мируем
			for (int i = 0; i < n; i++)
				split[i] = split[i].Trim();
			// проверка первого параметра - тип устройства.
			byte t = ConvertStringToType(split[0]);
			if (t != Dev_Electro && t != Dev_Gas && t != Dev_Teplo && t != Dev_GorVoda && t != Dev_Voda && t != Dev_HolVoda && t != Dev_Impulse_Counter)
			{
				dr = LineErrorMsg(linecount, line + "\r\nПараметр 'Тип' [ " + split[0] + " ]\r\nДолжен содержать:\r\nEM - Электричество\r\nGM - Газ\r\nHM - Тепло\r\nWWM - Горячая вода\r\nWM - Вода\r\nCWM - Холодная вода");
				if (dr == DialogResult.Cancel)
					return dr;
				dr = DialogResult.Ignore;
			}
			// The pattern also accepts an empty field, because * allows zero digits.
			bool isValidText = Regex.IsMatch(split[1], "^[0-9]*$");
			if (!isValidText)
			{
				dr = LineErrorMsg(linecount, line + "\r\nПараметр 'Номер' [ " + split[1] + " ]\r\nДолжен содержать только цифры");
				if (dr == DialogResult.Cancel)
					return dr;
				dr = DialogResult.Ignore;
			}
			isValidText = Regex.IsMatch(split[2], "^[0-9]*$");
			if (!isValidText)
			{
				dr = LineErrorMsg(linecount, line + "\r\nПараметр 'Версия' [ " + split[2] + " ]\r\nДолжен содержать только цифры");
				if (dr == DialogResult.Cancel)
					return dr;
				dr = DialogResult.Ignore;
			}
			split[3] = split[3].ToUpper();
			isValidText = Regex.IsMatch(split[3], "^[a-zA-Z]+$");
			if (!isValidText)
			{
				dr = LineErrorMsg(linecount, line + "\r\nПараметр 'Производитель' [ " + split[3] + " ]\r\nДолжен содержать только латинские буквы");
				if (dr == DialogResult.Cancel)
					return dr;
				dr = DialogResult.Ignore;
			}
			return dr;
		}

		private void ConfBox_Enter(object sender, EventArgs e)
		{
			btnMainRead.Enabled = true;
		}

		/// <summary>
		/// With text present, the read button is enabled only if the port is open. Empty or
		/// whitespace-only text shows the error and disables the button.
		/// </summary>
		private void ConfBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (ConfBox.Text.Trim().Length == 0)
			{
				errorProvider.SetError(ConfBox, "Введите номер конфигурируемого Гермеса");
				btnMainRead.Enabled = false;
			}
			else
			{
				errorProvider.SetError(ConfBox, "");
				if (portopen) btnMainRead.Enabled = true;
			}
		}

		private void ConfBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Calling with null arguments is harmless here, because the validating handler reads
			// neither of them.
			ConfBox_Validating(null, null);
		}

		private void ThresBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			int t;
			// The error marker stays until the text parses as a number from -8 to 7. Focus is
			// never held back, because e.Cancel is not set.
			if (!int.TryParse(ThresBox.Text, out t) || t < -8 || t > 7)
			{
				errorProvider.SetError(ThresBox, "Число длжно быть в пределах -8 ... +7");
			}
			else
				errorProvider.SetError(ThresBox, "");
		}

		private void ItfManBox_Leave(object sender, EventArgs e)
		{
			ItfManBox.Text = ItfManBox.Text.ToUpper();
		}

		private void btnDebug_Click(object sender, EventArgs e)
		{
		}

		private void chbComport_CheckedChanged(object sender, EventArgs e)
		{
			// The two boxes are kept opposite. Setting one fires the other's handler, and that
			// stops after one round because the second assignment changes nothing.
			chbServer.Checked = !chbComport.Checked;
		}

		private void chbServer_CheckedChanged(object sender, EventArgs e)
		{
			chbComport.Checked = !chbServer.Checked;

			// These boxes follow chbComport, so the timeout, address and port fields are locked
			// while the server link is checked.
			tbTimeout.Enabled = chbComport.Checked;
			ipServerBox.Enabled = chbComport.Checked & rbtClient.Checked;
			ServerPortBox.Enabled = chbComport.Checked;

			if (chbServer.Checked)
			{
				// On a failed connect, the box is unchecked again, which re-enters this handler
				// and runs the disconnect branch.
				if (!ServerConnect())
				{
					MessageBox.Show(this, "Попытка установить соединение была безуспешной.\r\n  Возможно неправильно указаны IP-адрес или порт сервера.",
													"Концентратор недоступен", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					chbServer.Checked = false;
					return;
				}
				btnBroad.Enabled = true;
				btnEthOpen.Text = "Закрыть";
				btnEthOpen.ForeColor = Color.Red;
				GarveviaView.Items.Clear();
				GarveviaView.Refresh();
				// In listen mode no hub has connected yet: "Поиск" sends the broadcast once one has.
				if (rbtClient.Checked)
					SendBroad();
			}
			else
			{
				tmrConnection.Enabled = false;
				DisconnectServer();
				btnEthOpen.Text = "Открыть";
				btnEthOpen.ForeColor = Color.Black;
			}
		}

		private void btnConnect_Click(object sender, EventArgs e)
		{
		}

		private void tbTimeout_Leave(object sender, EventArgs e)
		{
			// A change to the timeout forces a reconnect of an open link, so the new value is applied
			// to a fresh socket.
			if (ServSocket != null && ServSocket.Connected)
			{
				DisconnectServer();
				ServerConnect();
			}
		}

		private void rbtEx485_CheckedChanged(object sender, EventArgs e)
		{
			cmbI415.Visible = rbtEx485.Checked;
		}

		private void rbtServer_CheckedChanged(object sender, EventArgs e)
		{
			ipServerBox.Enabled = rbtClient.Checked;
		}


		void tmrConnection_Tick(object sender, EventArgs e)
		{
			// Calls Send with a size of 0, which sends no payload. Any exception from it unchecks
			// chbServer, which runs the disconnect path.
			byte[] buf = new byte[2];
			if (ServSocket != null)
			{
				try
				{
					ServSocket.Send(buf, 0, SocketFlags.None);
				}
				catch
				{
					chbServer.Checked = false;
				}
			}
		}

		/// <summary>
		/// Runs when a pending accept on ListenSocket completes. If the link was switched off in
		/// the meantime, the result is ignored. A green address box shows that a hub has connected.
		/// </summary>
		void ClientConnect(IAsyncResult AR)
		{
			if (chbServer.Checked)
			{
				try
				{
					ServSocket = ListenSocket.EndAccept(AR);
					// The timeout text is taken as milliseconds for both directions. Text that is
					// not a number is reported like a socket error.
					ServSocket.ReceiveTimeout = Convert.ToInt32(tbTimeout.Text);
					ServSocket.SendTimeout = Convert.ToInt32(tbTimeout.Text);
				}
				catch (Exception Ex) when (Ex is SocketException || Ex is FormatException)
				{
					MessageBox.Show(Ex.Message, "Ошибка подключения", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				ipServerBox.BackColor = Color.LawnGreen;
			}
		}
	}
}
