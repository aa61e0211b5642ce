/*
 * Manages the device lists kept on a connected unit over the serial link, and the form controls
 * that show them: the interface list (add, read, delete, clear, poll, bulk load from a
 * semicolon-separated file) and additions to the main list. Each exchange follows one pattern. It
 * sets BytesWait to the size of the reply struct and fills a command struct whose header comes
 * from SetCommonField. It computes the CRC fields with WMB_CRC once every other field is set,
 * resets WaitNKE, serializes and sends. It then waits with bWaitAnswer held true and calls
 * ParsePacket. Results come back through shared form state rather than return values: after
 * ParsePacket the callers read Flags, IDevice, DevIndex and bEOF, and TslResult.Text holds the
 * success or error text that callers compare with CmdOK. The split field is also shared: line
 * parsers fill it and their callers read fields from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;             // StreamReader
using System.Linq;
using System.Runtime.InteropServices; // структура в массив
using System.Text.RegularExpressions;  // isNumeric();
using System.Text;
using System.Windows.Forms;
using iptb;

namespace SollaNor
{
	public partial class Garvevia : Form
	{
		#region	Utilities

        #region	Tabs
        /// <summary>
        /// Fills itflist from devmodel.csv, read as code page 1251, and then binds DevTypeBox to
        /// it, showing Name and using Id as the value. Each line other than blank lines and lines
        /// starting with "//" must be "Id;Name"; a line such as "12 ; Meter" gives Id 12 and Name
        /// "Meter". A non-numeric Id, an Id above 65535 or a line with no ';' throws inside the
        /// try, so reading stops at that line and a message is shown.
        /// </summary>
        private void LoadItfCombo()
        {
            try
            {
                using StreamReader sr = new StreamReader("devmodel.csv", Encoding.GetEncoding(1251));

                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length == 0) continue;
                    if (line.StartsWith("//"))  continue;
                    // split is the form-level field that CheckItfLine also fills, so this loop
                    // overwrites whatever an earlier file load left there.
                    split = line.Split(';');
                    for (int i = 0; i < split.Length; i++)
                    split[i] = split[i].Trim();

                    itflist.Add(new ItfDev {Id = Convert.ToUInt16(split[0]), Name = split[1]});
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Файл devmodel.csv отсутствует или повреждён");
            }

            // The binding runs after the catch, so entries read before a failure still appear in
            // the combo.
            DevTypeBox.DataSource	 = itflist;
            DevTypeBox.DisplayMember = "Name";
            DevTypeBox.ValueMember	 = "Id";
        }

        /// <summary>
        /// Sets up the interface tab from a 16-bit device code: the high byte selects the device
        /// family and the low byte selects which interface check boxes are ticked.
        /// </summary>
        private void SetChkBoxItf(ushort Device)
        {
            // Example: Device 0x4105 gives numtype 0x41 and numitf 0x05, which ticks RS485, CAN,
            // GSM and Ethernet and leaves RS232 clear.
            var numtype = (byte)((Device & 0xFF00) >> 8);
            var numitf  = (byte)(Device & 0x00FF);

            // For high byte 0x37 only the two load buttons are switched, and the method returns
            // before the radio buttons, the server group or the interface tab are touched.
            if (numtype == 0x37)
            {
                btnOldLoad.Visible = true;
                btnLoadProg.Visible = false;
                return;
            }

            // Both radio buttons start disabled, so after this point only a ticked GSM or Ethernet
            // box can enable one.
            rbtGSM.Enabled = false;
            rbtEth.Enabled = false;

            // Only high byte 0x41 changes the check boxes. Any other family keeps the boxes as
            // they were and still goes through the enabling logic and tab insertion below.
            if (numtype == 0x41)
            {
                btnOldLoad.Visible = false;
                btnLoadProg.Visible = true;
                groupBox29.Visible  = true;

                grBoxSendToServer.Enabled = false;
                groupEth.Enabled = false;

                // Low-byte values not listed here leave all five boxes unchanged.
                switch (numitf)
                	{
                        case 0x00:
                        case 0x07:
                        	ChkBox485.Checked = false;
                        	ChkBox232.Checked = false;
                        	ChkBoxCan.Checked = false;
                        	ChkBoxGSM.Checked = false;
                        	ChkBoxEth.Checked = false;
                        	break;
                        case 0x01:
                        case 0x08:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = false;
                            ChkBoxCan.Checked = true;
                            ChkBoxGSM.Checked = false;
                            ChkBoxEth.Checked = false;
                        	break;
                        case 0x02:
                        case 0x09:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = true;
                            ChkBoxCan.Checked = false;
                            ChkBoxGSM.Checked = false;
                            ChkBoxEth.Checked = false;
                        	break;
                        case 0x03:
                        case 0x10:
                        	ChkBox485.Checked = false;
                            ChkBox232.Checked = false;
                            ChkBoxCan.Checked = false;
                            ChkBoxGSM.Checked = true;
                            ChkBoxEth.Checked = false;
                        	break;
                        case 0x04:
                        case 0x11:
                        	ChkBox485.Checked = false;
                            ChkBox232.Checked = false;
                            ChkBoxCan.Checked = false;
                            ChkBoxGSM.Checked = false;
                            ChkBoxEth.Checked = true;
                        	break;
                        case 0x05:
                        case 0x12:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = false;
                            ChkBoxCan.Checked = true;
                            ChkBoxGSM.Checked = true;
                            ChkBoxEth.Checked = true;
                        	break;
                        case 0x06:
	                    case 0x13:
	                    case 0x20:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = true;
                            ChkBoxCan.Checked = false;
                            ChkBoxGSM.Checked = true;
                            ChkBoxEth.Checked = true;
                        	break;
	                    case 0x14:
	                    	ChkBox485.Checked = true;
                            ChkBox232.Checked = false;
                            ChkBoxCan.Checked = true;
                            ChkBoxGSM.Checked = true;
                            ChkBoxEth.Checked = false;
                        	break;
	                    case 0x15:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = true;
                            ChkBoxCan.Checked = false;
                            ChkBoxGSM.Checked = true;
                            ChkBoxEth.Checked = false;
                        	break;
	                    case 0x16:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = false;
                            ChkBoxCan.Checked = true;
                            ChkBoxGSM.Checked = false;
                            ChkBoxEth.Checked = true;
                        	break;
	                    case 0x17:
                        	ChkBox485.Checked = true;
                            ChkBox232.Checked = true;
                            ChkBoxCan.Checked = false;
                            ChkBoxGSM.Checked = false;
                            ChkBoxEth.Checked = true;
                        	break;
                    }
            }

            // grBoxSendToServer is only ever enabled here. For high byte 0x41 it was disabled
            // above, so it stays disabled unless GSM or Ethernet is ticked.
            if (ChkBoxGSM.Checked || ChkBoxEth.Checked)  grBoxSendToServer.Enabled = true;
            if (ChkBoxGSM.Checked) rbtGSM.Enabled = true;

            if (ChkBoxEth.Checked)
            {
                rbtEth.Enabled   = true;
                groupEth.Enabled = true;
            }

            // The tab is inserted only when it is absent from the control, so repeated calls do
            // not add it twice, and InitItfBox runs only on that first insertion.
            int idx = tabControl1.TabPages.IndexOf(tabItf);
            if (idx == -1)
            {
                tabControl1.TabPages.Insert(3, tabItf);
                InitItfBox();
            }
        }

        /// <summary>
        /// The order RS485, RS232, CAN makes each item's index equal to the code GetItfType returns
        /// for it, and AddToItfList depends on this because it sends SelectedIndex directly as the
        /// interface code.
        /// </summary>
        private void InitItfBox()
        {
            DevItfBox.Items.Clear();
            DevItfBox.Items.Add("RS485");
            DevItfBox.Items.Add("RS232");
            DevItfBox.Items.Add("CAN");
            if (DevItfBox.Items.Count > 0)  DevItfBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps the text of the interface combo item at index i to its code: for example i = 1
        /// gives "RS232", which maps to 0x01. Text that is not one of the three names gives 0xFF,
        /// and an index outside the items throws from the indexer.
        /// </summary>
        byte GetItfType(int i)
        {
            string type = DevItfBox.Items[i].ToString();

            switch (type)
            {
	            case "RS485" :
	            	return 0x00;
	            case "RS232" :
	            	return 0x01;
	            case "CAN" :
	            	return 0x02;
            }
            return 0xFF;
        }
        #endregion

        #region	Interface tab
        /// <summary>
        /// Sends the add command and, only if TslResult afterwards equals CmdOK, copies the form
        /// values into IDevice and appends a row to ItfView.
        /// </summary>
        private void btnDevAdd_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;

            AddToItfList();

            // AddToItfList reports its outcome only through TslResult.Text, so this text
            // comparison is the success test. The "already listed" message and WaitErr both stop
            // here.
            if (TslResult.Text != CmdOK)
            	return;

            itflist.Find(pt => (pt.Id == DevTypeBox.SelectedIndex));

            // dev_type takes the combo position, and itf_type is mapped from the interface item
            // text by GetItfType.
            IDevice.dev_type   = (byte) DevTypeBox.SelectedIndex;
            IDevice.itf_type   = GetItfType(DevItfBox.SelectedIndex);
            // Convert.ToUInt32 and Convert.ToUInt16 throw on non-numeric text, and the exception
            // leaves the click handler.
            IDevice.net_adr    = Convert.ToUInt32(DevAddrBox.Text);
            IDevice.uart_bdr   = Convert.ToUInt32(DevBaudBox.Text);
            IDevice.serial     = TextToBCD(DevSerialBox.Text);
            IDevice.Man        = StringToMan(ItfManBox.Text);
            IDevice.Version    = Convert.ToUInt16(ItfVersBox.Text);

            // Column order must match AddToItfView and btnPoll_Click, which read columns 1 to 7 by
            // position. Column 0 here is Flags rather than a device index.
            var nument = new[]
            	{
				Flags.ToString(),
                DevTypeBox.Text,
                DevSerialBox.Text,
                ItfVersBox.Text,
                ItfManBox.Text.ToUpper(),
                DevItfBox.Items[DevItfBox.SelectedIndex].ToString(),
                DevAddrBox.Text,
                DevBaudBox.Text
            };

            // Tag holds the boxed Flags value here, while rows built by AddToItfView hold an
            // ItfDevice, so code reading Tag must handle both.
            var item = new ListViewItem(nument) {Tag = Flags};

            ItfView.Items.Add(item);
        }

        /// <summary>
        /// Builds and sends one CmdSerial add request from the form fields and reports the outcome
        /// in TslResult.Text: CmdOK, an "already in the list" message when Flags is exactly
        /// 0xC0000000, or WaitErr on timeout. A reply that fails to parse leaves TslResult
        /// unchanged.
        /// </summary>
        private unsafe void AddToItfList()
        {
            var cm_add    = new CmdSerial();
            var aHeadd    = new CmdHead();
            var search_name = DevTypeBox.Text;
            // The type is looked up by the combo text; if no itflist entry has that name,
            // find_item is null and reading its Id throws.
            var find_item = itflist.Find(pt => (pt.Name == search_name));
            
            // BytesWait is set to the size of the reply struct expected for this command before
            // anything is sent.
            BytesWait	  = Marshal.SizeOf(typeof (SndAck));
            // The length given to SetCommonField is derived from Marshal.SizeOf, so it follows
            // CmdSerial's layout automatically; the constant 9 differs from the 7 used with CmdOne
            // and CmdDevice.
            cm_add.Head   = SetCommonField(aHeadd, Marshal.SizeOf(typeof (CmdSerial)) - 9);
            cm_add.Cmd    = (ushort)UdCmd.UD_WILIST;

            // Every exchange in this file sets sendCmd to the same command code it puts in the
            // struct.
            sendCmd 	  = UdCmd.UD_WILIST;
            cm_add.DIFS   = DIF_VAR;
            cm_add.VIFS   = 0x7C;
            cm_add.dev_type = (byte)find_item.Id;
            cm_add.itf_type = (byte)DevItfBox.SelectedIndex;
            cm_add.uart_bdr = Convert.ToUInt32(DevBaudBox.Text);
            cm_add.serial   = TextToBCD(DevSerialBox.Text);
            cm_add.net_adr  = Convert.ToUInt32(DevAddrBox.Text);
            // The manufacturer text is upper-cased before conversion, matching the upper-cased
            // column btnDevAdd_Click shows.
            cm_add.Man      = StringToMan(ItfManBox.Text.ToUpper());
            cm_add.Version 	= Convert.ToUInt16(ItfVersBox.Text);

            unsafe
            {
                const int count = 16;
                // CRC_B2 covers 16 bytes starting at Cmd, and CRC_B3 covers 6 bytes starting at
                // dev_type. Both depend on CmdSerial's field order, and both must stay after the
                // field assignments or they would cover stale values.
                cm_add.CRC_B2 = WMB_CRC((byte*)&cm_add.Cmd, count);

                cm_add.CRC_B3 = WMB_CRC(&cm_add.dev_type, 6);
            }			
			
            // WaitNKE is reset before sending so that a signal left over from an earlier reply is
            // not taken as the answer to this request.
            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdSerial>(cm_add);
            SendCommand(sndmsg, 0, Marshal.SizeOf(typeof (CmdSerial)));

            // bWaitAnswer is held true only for the wait and is cleared right after, whether or
            // not a reply arrived within DelayAnswer.
            bWaitAnswer = true;
            bool bWaitId = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;

            if (bWaitId)
            {
                bool result = ParsePacket();
                if (result)
                {
                    // Exact match only: other Flags values, including ones with just some of those
                    // bits set, count as success. The serial is formatted as 8 lowercase hex
                    // digits, so 0x00123456 shows as "00123456".
                    if (Flags == 0xC0000000)
                        TslResult.Text = string.Format("Прибор с номером \"{0:x8}\" есть в списке", cm_add.serial);
                    else
                        TslResult.Text = Garvevia.CmdOK;
                }
            }
            else
            {
                TslResult.Text = WaitErr;
            }
        }

        private void btnItfListRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            ReadItfList();
        }

        /// <summary>
        /// Reads the interface list entry by entry, up to 512 entries, and rebuilds ItfView. Each
        /// request asks for index DevIndex + 1. This method only sets DevIndex to -1 at the start,
        /// so the read moves forward only as DevIndex changes during reply handling. The read stops
        /// at bEOF, after 10 failed tries for one index, or when the user declines an unknown
        /// entry.
        /// </summary>
        private unsafe void ReadItfList()
        {
            const int maxCount = 512;
            var cm_read = new CmdOne();
            var aHeadr	= new CmdHead();

            // The view is emptied first, and rows are then added one at a time as entries arrive.
            ItfView.Items.Clear();
            ItfView.Refresh();

            // With DevIndex at -1, the first request carries val 0.
            bEOF	 = false;
            DevIndex = -1;

            for (int j = 0; j < maxCount; j++)
            {
                BytesWait = Marshal.SizeOf(typeof (ItfListAck));

                // Each list index is tried up to 10 times. A timeout or a failed parse on
                // the last try ends the whole read with WaitErr.
                for (int i = 0; i < 10; i++)
                {
                    TslResult.Text = "";
                    // DoEvents lets the cleared status text and the rows added so far repaint
                    // between requests.
                    Application.DoEvents();

					cm_read.Head  = SetCommonField(aHeadr, Marshal.SizeOf(typeof (CmdOne)) - 7);
                    cm_read.Cmd   = (ushort)UdCmd.UD_RILIST;

                    sendCmd     = UdCmd.UD_RILIST;
                    cm_read.DIFS = DIF_VAR;
                    cm_read.VIFS = 0x7C;

                    cm_read.val = (ushort)(DevIndex + 1);

					unsafe
					{    
                		// For CmdOne the CRC covers the 6 bytes starting at Cmd, and it is
                		// computed after val is set.
                		cm_read.CRC_B2 = WMB_CRC((byte*)&cm_read.Cmd, 6);
					}

                    WaitNKE.Reset();
                    sndmsg = this.Serialize<CmdOne>(cm_read);
                    SendCommand(sndmsg, 0, Marshal.SizeOf(typeof (CmdOne)));

                    bWaitAnswer = true;
                    bool bWaitId = WaitNKE.WaitOne(DelayAnswer);
                    bWaitAnswer = false;

                    if (bWaitId)
                    {
                        bool result = ParsePacket();
                        // A parsed reply with bEOF set ends the whole read. A reply that parses
                        // without EOF is checked and shown, then the retry loop is left for the
                        // next index.
                        if (result && !bEOF)
                        {
                            // A type or interface index beyond the known lists would make the
                            // lookups in AddToItfView fail. Answering Yes skips this
                            // entry and moves on to the next index.
                            if (itflist.Count <= IDevice.dev_type)
                            {
								if (MessageBox.Show("Неизвестный прибор. Продолжить?", "Неизвестный прибор", MessageBoxButtons.YesNo) == DialogResult.No)
                               		return;
                               		break;
                            }

                            if (DevItfBox.Items.Count <= IDevice.itf_type)
                            {
                                if (MessageBox.Show("Неизвестный интерфейс. Продолжить?", "Неизвестный интерфейс", MessageBoxButtons.YesNo) == DialogResult.No)
                                    return;
                                break;
                            }
                            // break leaves only the retry loop, so the outer loop goes on to
                            // request the next index.
                            AddToItfView(IDevice);
                            ItfView.Refresh();
                            break;
                        }
                        else
                        {
                            // A reply that fails to parse counts as a failed try, the same as a
                            // timeout. Tries 0 to 8 repeat the request and the tenth gives up.
                            if (bEOF) return;
                            if (i < 9) continue;
                            TslResult.Text = WaitErr;
                            return;
                        }
                    }
                    else
                    {
                        if (i < 9) continue;
                        TslResult.Text = WaitErr;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row built from dev. Column 0 is the current DevIndex, column 1 is the
        /// itflist name whose Id equals dev_type, and column 5 is the interface combo text at
        /// dev.itf_type. If no itflist Id matches, find_item is null and building column 1 throws.
        /// </summary>
        public void AddToItfView(ItfDevice dev)
        {
            var lv = new string[8];

            var find_item = itflist.Find(pt => (pt.Id == dev.dev_type));

            lv[0]	= DevIndex.ToString();
            lv[1]	= find_item.Name;
            // X8 gives 8 uppercase hex digits, so serial 0x1A2B shows as "00001A2B".
            lv[2]	= string.Format("{0:X8}", dev.serial);
            lv[3]	= string.Format("{0}", dev.Version);
            lv[4]	= ManToString(dev.Man);
            lv[5]	= DevItfBox.Items[dev.itf_type].ToString();
            lv[6]	= dev.net_adr.ToString();
            lv[7]	= dev.uart_bdr.ToString();

            var itm = new ListViewItem(lv) { Tag = dev };
            // Version is the form's field, not dev.Version. Only at 6 or above is the row coloured
            // from dev.result: Lime for non-zero, Yellow for zero.
            if (Version >= 6)
            	itm.BackColor = (dev.result != 0) ? Color.Lime : Color.Yellow;

            ItfView.Items.Add(itm);
        }

        private void btnItfListDelete_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            DeleteFromItfList();
        }

        /// <summary>
        /// Sends one delete request per selected row, using the number in that row's first column,
        /// and then removes from the view every row still selected. A row whose reply fails to
        /// parse is deselected and kept. A timeout deselects the current row and all later rows and
        /// stops sending.
        /// </summary>
        private unsafe void DeleteFromItfList()
        {
            var cm_del = new CmdOne();
            var aHead  = new CmdHead();

            foreach (int idx in ItfView.SelectedIndices)
            {
                BytesWait = Marshal.SizeOf(typeof (SndAck));
                TslResult.Text = "";

				cm_del.Head = SetCommonField(aHead, Marshal.SizeOf(typeof (CmdOne)) - 7);
                cm_del.Cmd  = (ushort)UdCmd.UD_DILIST;

                sendCmd 	   = UdCmd.UD_DILIST;
                cm_del.DIFS    = DIF_VAR;
                cm_del.VIFS    = 0x7C;
                // Column 0 must parse as a 16-bit unsigned number; Convert.ToUInt16 throws
                // otherwise.
                cm_del.val     = Convert.ToUInt16(ItfView.Items[idx].Text);
				
				unsafe
                {
					const int count = 6;
                    cm_del.CRC_B2 = WMB_CRC((byte*)&cm_del.Cmd, count);
				}

                WaitNKE.Reset();
                sndmsg = this.Serialize<CmdOne>(cm_del);
                SendCommand(sndmsg, 0, Marshal.SizeOf(typeof (CmdOne)));

                bWaitAnswer = true;
                bool bWaitId = WaitNKE.WaitOne(DelayAnswer);
                bWaitAnswer = false;
                if (bWaitId)
                {
                    bool result = ParsePacket();
                    if (!result)
                    {
                        // Flags is shown as 4 lowercase hex digits, and the status text keeps only
                        // the last failure when several rows fail.
                        TslResult.Text = string.Format("Ошибка стирания сектора по адресу {0:x4}", Flags);
                        ItfView.Items[idx].Selected = false;
                    }
                }
                else
                {
                    // Rows sent before the timeout stay selected and are still removed below. Rows
                    // from this index onward are kept.
                    for (int i = idx; i < ItfView.Items.Count; i++)
                        ItfView.Items[i].Selected = false;
                    TslResult.Text = WaitErr;
                    break;
                }
            }
            // Removal waits until all requests are sent, so the indices used in the loop above
            // keep pointing at the same rows.
            foreach (ListViewItem item in ItfView.SelectedItems)
            {
                ItfView.Items.Remove(item);
            }
            ItfView.Refresh();
        }

        private void btnItfListClear_Click(object sender, EventArgs e)
        {
            // The confirmation is asked before the port check, so it appears even when the port is
            // closed.
            if(MessageBox.Show("Удалить все приборы из списка?", "Удаление приборов", MessageBoxButtons.YesNo) == DialogResult.No)
            	return;
            if (!CheckComOpen()) return;
            ClearItfList();
        }

        /// <summary>
        /// Sends the clear command through the SendCommand overload that returns whether a reply
        /// came. ItfView is emptied only when the reply parses and Flags is 0; any other outcome
        /// leaves the view as it is.
        /// </summary>
        private unsafe void ClearItfList()
        {
            BytesWait = Marshal.SizeOf(typeof (SndAck));
            bool result = SendCommand(UdCmd.UD_CILIST);

            if (result)
            {
                result = ParsePacket();
                if (result && (Flags == 0))
                {
                    ItfView.Items.Clear();
                    ItfView.Refresh();
                }
            }
            else
            {
                TslResult.Text = WaitErr;
            }
        }

        /// <summary>
        /// Loads interface devices from a semicolon-separated file read as code page 1251. The
        /// fields are type name, number, version, manufacturer, interface, address and baud. Each
        /// valid line is pushed into the form controls and sent with AddToItfList, which reads the
        /// values back from those controls. After the file is done, ReadItfList rebuilds the view
        /// from the unit.
        /// </summary>
        private void btnAddItfFromFile_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;

            DialogResult res = openFileDialog1.ShowDialog();
            if (res != DialogResult.OK)  return;

            // The view is cleared first. A Cancel at any line returns before the final
            // ReadItfList, so the view stays empty.
            ItfView.Items.Clear();

            String path		= openFileDialog1.FileName;
            using var sr	= new StreamReader(path, Encoding.GetEncoding(1251));
            // lineCount also counts blank and comment lines, so error messages show the line's
            // position in the file.
            int lineCount	= 0;

            String line;
            while ((line = sr.ReadLine()) != null)
            {
                lineCount++;
                if (line.Length == 0) continue;
                if (line.StartsWith("//")) continue;

                // CheckItfLine fills the shared split array with trimmed fields, which the rest of
                // this loop reads.
                res = CheckItfLine(lineCount, line);
                if (res == DialogResult.Cancel) return;
                if (res == DialogResult.Ignore) continue;

                bool bDev = false;
                TslResult.Text = line;
                TslResult.Invalidate();
                
                var dev	   = null as ItfDev;
                // The type name must equal an itflist Name exactly, case included.
                dev		   = itflist.Find(pt => (pt.Name == split[0]));

                // LineErrorMsg returns only OK or Cancel: OK skips this line and Cancel ends the
                // load.
                if (dev == null)
                {
                    res = LineErrorMsg(lineCount, line + "\r\nНеизвестный прибор [ " + split[0] + " ]");
                    if (res == DialogResult.Cancel) return;
                    if (res == DialogResult.OK) continue;
                }

                // DevTypeBox is bound to itflist, so its items are the same ItfDev objects and
                // IndexOf(dev) gives the position to select.
                DevTypeBox.SelectedIndex = DevTypeBox.Items.IndexOf(dev);
                DevTypeBox.Items.IndexOf(dev);
                DevTypeBox.Refresh();

                // Only fields 1 to 3 are checked by CheckItfLine. The address and baud text reach
                // Convert.ToUInt32 in AddToItfList, which throws on non-digits.
                DevSerialBox.Text = split[1];
                ItfVersBox.Text   = split[2];
                ItfManBox.Text    = split[3];
                bDev = false;
                // The interface text must match one of the combo items exactly, such as "RS485";
                // otherwise the line goes to the error prompt.
                for (int i = 0; i < DevItfBox.Items.Count; i++)
                {
                    if (split[4] != DevItfBox.Items[i].ToString()) continue;

                    DevItfBox.SelectedIndex = i;
                    bDev = true;
                    break;
                }

                if (!bDev)
                {
                    res = LineErrorMsg(lineCount, line + "\r\nУ концентратора нет интерфейса [ " + split[4] + " ]");
                    if (res == DialogResult.Cancel) return;
                    if (res == DialogResult.OK) continue;
                }
                DevAddrBox.Text = split[5];
                bDev = false;
                // The baud text must match a DevBaudBox item exactly.
                for (int i = 0; i < DevBaudBox.Items.Count; i++)
                {
                    if (split[6] != DevBaudBox.Items[i].ToString()) continue;

                    DevBaudBox.SelectedIndex = i;
                    bDev = true;
                    break;
                }
                if (!bDev)
                {
                    res = LineErrorMsg(lineCount, line + "\r\nНеизвестный интерфейс [ " + split[6] + " ]");
                    if (res == DialogResult.Cancel) return;
                    if (res == DialogResult.OK) continue;
                }
                TslResult.Text = "";
                TslResult.Invalidate();

                // On CmdOK the status line is cleared for the next line. Any other message stays
                // until the next line's text replaces it.
                AddToItfList();
                {
                    if (TslResult.Text == CmdOK)
                    {
                        TslResult.Text = "";
                        TslResult.Invalidate();
                    }
                }
            }
            // The view is rebuilt from the unit's own list, so it shows what the unit accepted
            // rather than the file contents.
            ReadItfList();
        }

        /// <summary>
        /// Splits line into the shared split array and validates it. Fewer than 7 fields gives
        /// Ignore, or Cancel if the user cancels. The number and version must be digits only, and
        /// the manufacturer must be Latin letters only, after upper-casing. Each failed check shows
        /// its own prompt: Cancel returns at once, while OK turns the result into Ignore and
        /// checking continues, so one line can raise up to three prompts. Example:
        /// "X;12a;3;abc;RS485;1;9600" fails on the number and returns Ignore once OK is pressed.
        /// </summary>
        private DialogResult CheckItfLine(int linecount, string line)
        {
            var res = DialogResult.OK;

            split = line.Split(';');

            int count = split.Length;
            if (count < 7)
            {
                res = LineErrorMsg(linecount, line + "\r\nНедостаточно параметров");
                if (res == DialogResult.Cancel) return res;
                return DialogResult.Ignore;
            }
            int i;
            // Fields are trimmed only after the count check, so a line with too few fields leaves
            // split untrimmed.
            for (i = 0; i < count; i++)
                split[i] = split[i].Trim();

            bool isNumeric = Regex.IsMatch(split[1], @"^[0-9]*$");
            if (!isNumeric)
            {
                res = LineErrorMsg(linecount, line + "\r\nПараметр 'Номер' [ " + split[1] + " ]\r\nДолжен содержать только цифры");
                if (res == DialogResult.Cancel) return res;
                res = DialogResult.Ignore;
            }
            isNumeric = Regex.IsMatch(split[2], @"^[0-9]*$");
            if (!isNumeric)
            {
                res = LineErrorMsg(linecount, line + "\r\nПараметр 'Версия' [ " + split[2] + " ]\r\nДолжен содержать только цифры");
                if (res == DialogResult.Cancel) return res;
                res = DialogResult.Ignore;
            }

            // The upper-cased manufacturer stays in split for the caller.
            split[3] = split[3].ToUpper();
            isNumeric = Regex.IsMatch(split[3], @"^[a-zA-Z]+$");
            if (!isNumeric)
            {
                res = LineErrorMsg(linecount, line + "\r\nПараметр 'Производитель' [ " + split[3] + " ]\r\nДолжен содержать только латинские буквы");
                if (res == DialogResult.Cancel) return res;
                res = DialogResult.Ignore;
            }
            return res;
        }

        /// <summary>
        /// Shows an OK/Cancel prompt headed by the line number i. OK means skip the line and go on,
        /// and Cancel means stop the load; these are the only two results.
        /// </summary>
        private DialogResult LineErrorMsg(int i, string msg)
        {
            string res = "\r\nНажмите 'OK' для игнорирования ошибочной строки и продолжения загрузки" +
                         "\r\nили 'Отмена' для прерывания загрузки";
            return MessageBox.Show(string.Format("Ошибка в строке {0}\r\n", i) + msg + res, "Ошибка", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Polls each selected interface row in turn and colours it Lime if RDEV_res is set after
        /// its poll and Yellow if not, then deselects it.
        /// </summary>
        private void btnPoll_Click(object sender, EventArgs e)
        {
            // One ItfDevice is reused for all rows; every field PollDevice reads is overwritten on
            // each pass.
            ItfDevice idev = new ItfDevice();
			
			byte itf_type;
			
            foreach (int idx in ItfView.SelectedIndices)
            	{
                // RDEV_res is cleared before each poll and read after it. PollDevice's own code
                // never assigns it, so its value comes from reply handling.
                RDEV_res = false;
                ListViewItem item = ItfView.Items[idx];

                // Each selected row is rebuilt into an ItfDevice from its text columns, so the
                // column order must stay the same as in AddToItfView.
                var rdev = itflist.Find(pt => (pt.Name == item.SubItems[1].Text));
                // The row holds the type name, so the Id is found again by Name; a name missing
                // from itflist leaves rdev null and this line throws.
                idev.dev_type  = (byte) rdev.Id;
                idev.serial    = TextToBCD(item.SubItems[2].Text);
                idev.Version   = Convert.ToUInt16(item.SubItems[3].Text);
                idev.Man       = StringToMan(item.SubItems[4].Text);

                // Unknown interface text becomes 255, the same as GetItfType's 0xFF.
                itf_type = 255;
                switch (item.SubItems[5].Text)
                	{
                		case "RS485":
                			itf_type = 0;
                			break;
                		case "RS232":
                			itf_type = 1;
                			break;
                		case "CAN":
                			itf_type = 2;
                			break;
                	}
                idev.itf_type = itf_type;
                idev.net_adr   = Convert.ToUInt32(item.SubItems[6].Text);
                idev.uart_bdr  = Convert.ToUInt32(item.SubItems[7].Text);

                PollDevice(idev);

                item.BackColor = RDEV_res ? Color.Lime : Color.Yellow;

                item.Selected = false;
                ItfView.Refresh();
            }
        }

        /// <summary>
        /// Sends a read-device request built like AddToItfList's add request, with the same two CRC
        /// ranges. It then keeps parsing replies until one parses with Flags equal to 1. Any single
        /// wait longer than 20000 ms ends with WaitErr.
        /// </summary>
        private unsafe void PollDevice(ItfDevice idev)
        {
            var a_cmd 	 = new CmdSerial();
            var aHeadr 	 = new CmdHead();

            TslResult.Text = "";
            TslResult.Invalidate();

            BytesWait = Marshal.SizeOf(typeof(SndAck));

            a_cmd.Head = SetCommonField(aHeadr, Marshal.SizeOf(typeof (CmdSerial)) - 9);
            a_cmd.Cmd  = (ushort)UdCmd.UD_RDEV;

            sendCmd  = UdCmd.UD_RDEV;
            a_cmd.DIFS        = DIF_VAR;
            a_cmd.VIFS        = 0x7C;
            a_cmd.dev_type    = idev.dev_type;
            a_cmd.itf_type    = idev.itf_type;
            a_cmd.uart_bdr    = idev.uart_bdr;
            a_cmd.serial      = idev.serial;
            a_cmd.net_adr     = idev.net_adr;
            a_cmd.Man         = idev.Man;
            a_cmd.Version     = idev.Version;

            unsafe
            {
                const int count = 16;
                // The CRC ranges match AddToItfList: 16 bytes from Cmd and 6 bytes from dev_type.
                a_cmd.CRC_B2 = WMB_CRC((byte*)&a_cmd.Cmd, count);

                a_cmd.CRC_B3 = WMB_CRC(&a_cmd.dev_type, 6);
            }

            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdSerial>(a_cmd);

            bWaitAnswer = true;
            bool bWaitId = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;

            SendCommand(sndmsg, 0, Marshal.SizeOf(typeof (CmdSerial)));
            // Flags is cleared after sending so that a value of 1 left from an earlier exchange
            // cannot end the loop before a new reply is parsed.
            Flags = 0;
            while (true)
            {
                bWaitAnswer	   = true;
                // Each wait allows 20000 ms instead of DelayAnswer. Replies that parse with other
                // Flags values, or fail to parse, keep the loop going without limit as long as
                // each arrives in time.
                bWaitId = WaitNKE.WaitOne(20000);
                bWaitAnswer	   = false;
                if (bWaitId)
                {
                    bool result = ParsePacket();
                    if (result && (Flags == 1))
                        break;
                }
                else
                {
                    TslResult.Text = WaitErr;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the first-column text of the row under the pointer; a double-click on empty space
        /// clears the selection.
        /// </summary>
        private void ItfView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = ItfView.HitTest(e.X, e.Y);
            ListViewItem item = info.Item;

            if (item != null)
                MessageBox.Show("The selected Item Name is: " + item.Text);
            else
            {
                ItfView.SelectedItems.Clear();
                MessageBox.Show("No Item is selected");
            }
        }

        /// <summary>
        /// Sends the poll-all command only when Version is at least 6, the same threshold
        /// AddToItfView uses for colouring. The parse result is not checked, and only a missing
        /// reply is reported, with WaitErr.
        /// </summary>
        private unsafe void btnPollAll_Click(object sender, EventArgs e)
        {
            if (Version < 6)
            {
                MessageBox.Show("Команда не поддерживается");
                return;
            }
            if (!CheckComOpen()) return;

            BytesWait = Marshal.SizeOf(typeof(SndAck));
            bool result = SendCommand(UdCmd.UD_RD_ALL_SERIAL);
            if (result)
            {
                ParsePacket();
            }
            else
            {
                TslResult.Text = WaitErr;
            }
        }
        #endregion
        
        #region	Memory tab
        /// <summary>
        /// Appends a main-list row and updates the row count. Columns are filled out of order: 0
        /// index, 1 type text, 2 Id, 3 version, 4 manufacturer; columns 5 to 7 stay null.
        /// </summary>
        private void AddToDevView(TempDev dev)
        {
            var lv = new string[8];
            lv[0]  = dev.Index.ToString();
            lv[4]  = ManToString(dev.Device.Man);
            // X8 gives 8 uppercase hex digits, so an Id of 0x1234 shows as "00001234".
            lv[2]  = string.Format("{0:X8}", dev.Device.Id);
            lv[3]  = Convert.ToString(dev.Device.Version);
            lv[1]  = ConvertTypeToString(dev.Device.Type);

            var itm = new ListViewItem(lv) { Tag = dev };
            // dev.result is cast to ServerState: OK is Lime, WARNING is Yellow, ERROR is Red, and
            // any other value uses the default window colour.
            switch ((ServerState)dev.result)
            {
	            case ServerState.SERVER_STATE_OK :
	                itm.BackColor = Color.Lime;
	                break;
	            case ServerState.SERVER_STATE_WARNING :
	                itm.BackColor = Color.Yellow;
	                break;
	            case ServerState.SERVER_STATE_ERROR :
	                itm.BackColor = Color.Red;
	                break;
	            default :
	                itm.BackColor = System.Drawing.SystemColors.Window;
	                break;
            }
            DevView.Items.Add(itm);
            txtDevCount.Text = DevView.Items.Count.ToString();
            txtDevCount.Refresh();
        }

        private void DevView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
			// Columns 1 (type) and 2 (hex number) are sorted as text, and columns 0 to 2 are the
			// only sortable ones. Each click flips the direction from the current Sorting.
			var byText = e.Column != 0;

			if (e.Column > 2)  return;

			SortOrder o = DevView.Sorting;

            // The comparer gets the order in effect before this click, and Sorting is then
            // flipped, so successive clicks alternate between Ascending and Descending, starting
            // from whatever Sorting currently is.
            DevView.ListViewItemSorter = new ListViewItemComparer(e.Column,o,byText);
            DevView.Sorting = (o == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            DevView.Sort();
        }
		#endregion
		
        #region	Add device (tab)
        /// <summary>
        /// Adds one device to the main list from AddDeviceDlg and shows it in DevView if the unit
        /// accepts it.
        /// </summary>
        private void btnAddDevice_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;

            var f = new AddDeviceDlg();
            DialogResult res = f.ShowDialog();

            if (res == DialogResult.Cancel)
	            return;

            int idx = f.cmbType.SelectedIndex;
            string dev = f.cmbType.Items[idx].ToString();
            string[] split1;
            // The type comes from the text before the first space of the chosen item; an item "X1
            // abc" gives "X1" for ConvertStringToType.
            split1    = dev.Split(' ');
            split1[0] = split1[0].Trim();
            byte type = ConvertStringToType(split1[0]);

            uint num    = TextToBCD(f.txbNum.Text);
            // The version is parsed as Int16 and then truncated to a byte, so 300 becomes 44; text
            // outside the Int16 range throws.
            var  vers   = (byte)Convert.ToInt16(f.txbVers.Text);
            ushort man  = StringToMan(f.txbMan.Text.ToUpper());

			var dev_here		  = new DevDefin();
			dev_here.Man      = man;
			dev_here.Id       = num;
			dev_here.Version  = vers;
			dev_here.Type     = type;
			
            byte Flg   = 0;
            bool bResult = AddToMainList(dev_here, Flg);
            // A row is added only when the reply parses and neither of the top two bits of Flags
            // is set. The low 16 bits of Flags become the row index, so Flags 0x00000005 gives
            // index 5.
            if (bResult && ((Flags & 0xC0000000) == 0))
            {
                TempDev d = new TempDev();
                d.Device = dev_here;
                d.Index  = (ushort)Flags;
                AddToDevView(d);
                DevView.Refresh();
            }
        }

        /// <summary>
        /// Sends one main-list add request carrying dev and flag. It returns false with WaitErr on
        /// timeout, and otherwise returns ParsePacket's result; callers then read Flags for the
        /// assigned index.
        /// </summary>
        private unsafe bool AddToMainList(DevDefin dev, byte flag)
        {
            // MovedList is emptied before each add request is sent.
            MovedList.Clear();
			var cm_add   = new CmdDevice();
            var aHeadadd = new CmdHead();

            BytesWait		= Marshal.SizeOf(typeof (SndAck));
            cm_add.Head		= SetCommonField(aHeadadd, Marshal.SizeOf(typeof (CmdDevice)) - 7);
            cm_add.Cmd		= (ushort)UdCmd.UD_WMLIST;

            sendCmd	   		= UdCmd.UD_WMLIST;
            cm_add.DIFS		= DIF_VAR;
            cm_add.VIFS		= 0x7C;
            cm_add.Defin	= dev;
            cm_add.DevFlag	= flag;

            unsafe
            {
                const int count = 13;
                // For CmdDevice the CRC covers 13 bytes starting at Cmd, and it is computed after
                // Defin and DevFlag are set.
                cm_add.CRC_B2 = WMB_CRC((byte*)&cm_add.Cmd, count);
            }

            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdDevice>(cm_add);
            SendCommand(sndmsg, 0, Marshal.SizeOf(typeof (CmdDevice)));

            bWaitAnswer	   = true;
            bool bWaitId = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer	   = false;
            if (!bWaitId)
            {
                TslResult.Text = WaitErr;
                return false;
            }

            return ParsePacket();
        }
		
        /// <summary>
        /// Loads main-list devices from a file chosen through the GrmFilter dialog and adds them
        /// one by one, trying each device up to five times. A row is added for each device the unit
        /// accepts.
        /// </summary>
        private void btnFromFile_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;

            openFileDialog1.Filter = GrmFilter;

            DialogResult res = openFileDialog1.ShowDialog();
            if (res != DialogResult.OK) return;

            String path = openFileDialog1.FileName;

            // FileInfo.OpenText decodes as UTF-8, not code page 1251 as the interface loaders do.
            var listFile = new FileInfo(path);
            using StreamReader sr = listFile.OpenText();

            int lineCount = 0;

            String line;
            while ((line = sr.ReadLine()) != null)
            {
                lineCount++;
                if (line.Length == 0) continue;
                if (line.StartsWith("//")) continue;

                // CheckLine decides whether a line is used, and the fields below come from the
                // shared split array after it runs: 0 type, 1 number, 2 version, 3 manufacturer.
                res = CheckLine(lineCount, line);
                if (res == DialogResult.Cancel) return;
                if (res == DialogResult.Ignore) continue;
				
				ConvertStringToType(split[0]);

                TextToBCD(split[1]);
                 
                 System.Convert.ToInt16(split[2]);
                
                StringToMan(split[3]);

				var DevDef	  = new DevDefin();   
                DevDef.Man     = StringToMan(split[3]);
                DevDef.Id      = TextToBCD(split[1]);
                // The version goes through Int16 and is truncated to a byte, as in
                // btnAddDevice_Click.
                DevDef.Version = (byte)Convert.ToInt16(split[2]);
                DevDef.Type    = ConvertStringToType(split[0]);

                byte Flg = 0;
                int iCount = 0;
                bool bResult;

                // A timeout or a failed parse triggers another attempt, up to five in all. If all
                // five fail, bResult stays false and no row is added for this line.
                do
                {
                    bResult = AddToMainList(DevDef, Flg);
                    if (bResult) break;
                    iCount++;
                } while (iCount < 5);
                // Same acceptance rule as btnAddDevice_Click: neither of the top two bits of Flags
                // may be set, and the low 16 bits become the index.
                if (bResult && ((Flags & 0xC0000000) == 0))
                {
                    TempDev d = new TempDev();
                    d.Device = DevDef;
                    d.Index  = (ushort)Flags;
                    AddToDevView(d);
                    DevView.Refresh();
                }
            }
            sr.Close();

            return;
        }

        private void btnMListRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            ReadMainList();
        }
		#endregion

		#endregion
	}
}
