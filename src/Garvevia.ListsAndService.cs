/*
 * Drives a device over the serial link from a WinForms form: it reads, clears and edits the main
 * and temporary device lists, reads RF settings, sets the device ID, protection and flags, and
 * runs hardware self-tests. Each operation sets BytesWait to the reply size it expects and sends a
 * request. Some use SendCommand or SendCmdOne; others build a packed command struct, checksum it
 * with WMB_CRC, reset WaitNKE and wait on it for up to DelayAnswer ms. On a reply, ParsePacket
 * decodes it into shared state such as Flags, bEOF and TDevice, and the caller turns that state
 * into list rows, checkbox states or a status-strip message. All commands share WaitNKE,
 * BytesWait, sendCmd and bWaitAnswer, so only one request can be in flight at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Timers;
using System.Threading;

namespace SollaNor
{
	public partial class Garvevia : System.Windows.Forms.Form
	{
	    #region Metoden
	    private static readonly byte[] _message = new byte[300];
        /// <summary>
        /// One auto-reset event serves every command, so each sender resets it before sending;
        /// otherwise a leftover signal from an earlier reply would end the next wait at once.
        /// </summary>
        private static readonly EventWaitHandle WaitNKE = new AutoResetEvent(false);

        /// <summary>
        /// Status-strip texts: WaitErr is shown when a wait times out or retries run out, CrcErr
        /// when Test gets a reply that fails ParsePacket, and CmdOK on success.
        /// </summary>
        private static String WaitErr  = "Операция не завершена - Гермес не отвечает";
        private static String CrcErr   = "Ошибка контрольной суммы в ответе";
        private static String CmdOK    = "Операция завершена успешно";
        private static String CmdUnknown= "Ответ с неопознанной командой";

        /// <summary>
        /// Holds a device name and its index on the bus.
        /// </summary>
        public class ItfDev
        {
            public ItfDev() { }
            /// <summary>
            /// Имя устройства
            /// </summary>
            public String Name { get; set; }
            /// <summary>
            /// Индекс устройства на шине
            /// </summary>
            public ushort Id { get; set; }
        }
        //-------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct DeviceID
        {
            /// <summary>
            /// With Pack = 1 the fields lie back to back with no padding (2 + 4 + 1 + 1 = 8 bytes),
            /// so the byte layout follows the field order exactly.
            /// </summary>
            public ushort Man;
            public uint Serial;
            public byte Vers;
            public byte Type;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RtcDataTime
        {
            /// <summary>
            /// Packed to 2 + 6 = 8 bytes: a 16-bit year followed by one byte each for month, day of
            /// month, day of week, hour, minute and second.
            /// </summary>
            public ushort year;
            public byte month;
            public byte day_of_month;
            public byte day_of_week;
            public byte hour;
            public byte min;
            public byte sec;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Parametr
        {
            /// <summary>
            /// These lists are object references, so the struct can't be blitted or taken with
            /// sizeof the way the fixed-size structs above can.
            /// </summary>
            public List<byte> ListDif;
            public List<byte> ListVif;
            public ulong Result;
            public float coeff;
            public ushort edId,titleId;
            public int prefixNum, postfixNum;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ValueStruct
        {
            public ushort edId,titleId;
            public string val,ValStr;
            public int prefixNum,postfixNum;
            public ulong result;
            public byte dif,size;
            public List<List<byte>> ListDif;
            public List<List<byte>> ListVif;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct FlagStruct
        {
            public ushort flag;
            public int prefixNum;
            public int postfixNum;
        }

        #endregion

        #region Main Device List
        /// <summary>
        /// Reads the main list one entry per request, for up to 128 entries, and adds each decoded
        /// TDevice as a row. Reading stops when ParsePacket reports bEOF, or when one entry fails 5
        /// times.
        /// </summary>
        unsafe void ReadMainList()
        {
            TslResult.Text = "";
            TslResult.Invalidate();
            DevView.Items.Clear();
            DevView.Refresh();
            // The end flag and index are reset before the loop; DevIndex starts at -1 so the first
            // request carries index 0.
            bEOF = false;
            DevIndex = -1;
            for (int c = 0; c < 128; c++)
            {
                BytesWait = sizeof(ListAck);
                // One counter covers both kinds of failure for the current entry: for example, 3
                // timeouts followed by 2 bad replies reach 5 and end the read without a timeout
                // message.
                int rpt = 0;
                for(;;)
                {
                    TslResult.Text = "";
                    bool result = SendCmdOne(UdCmd.UD_RMLIST,(ushort) ( DevIndex + 1));
                    if (result)
                    {
                        // A valid reply that is not the end marker adds a row and breaks out to
                        // request the next entry; the end marker stops the whole read.
                        if (ParsePacket() && !bEOF)
                        {
                            AddToDevView(TDevice);
                            DevView.Refresh();
                            break;
                        }
                        else if (bEOF)
                            return;
                        else
                            if (++rpt >= 5)
                                return;
                    }
                    else
                    {
                        if (++rpt >= 5)
                        {
                            TslResult.Text = WaitErr;
                            return;
                        }
                    }
                }
            }
        }

        private void btnMainDelete_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            DeleteFromMainList();
        }

        /// <summary>
        /// Sends a delete for each selected main-list row, using the index stored in the row's Tag.
        /// A row is deselected when the device rejects the delete, so the final loop removes only
        /// rows the device accepted.
        /// </summary>
        unsafe private void DeleteFromMainList()
        {
            foreach (int l in DevView.SelectedIndices)
            {
                TslResult.Text = "";
                BytesWait = sizeof(SndAck);
                TempDev tDev = (TempDev)DevView.Items[l].Tag;
                // The hex form of the device ID is built only for the error message.
                string dd = String.Format("{0:X8}", tDev.Device.Id);
                bool result = SendCmdOne(UdCmd.UD_DMLIST, tDev.Index);
                if (result)
                {
                    if (!ParsePacket())
                    {
                        TslResult.Text = String.Format("Ошибка удаления прибора № {0}", dd);
                        DevView.Items[l].Selected = false;
                    }
                    else
                    {
                        TslResult.Text = CmdOK;
                    }

                    TslResult.Invalidate();
                }
                else
                {
                    // After a timeout this row and the remaining selected rows, which are not sent,
                    // are deselected, so the loop below keeps them in the view.
                    for (int i = l; i < DevView.Items.Count; i++)
                        DevView.Items[i].Selected = false;
                    TslResult.Text = WaitErr;
                    break;
                }
            }

            // Only rows still selected after the sends are removed from the view.
            foreach (ListViewItem item in DevView.SelectedItems)
            {
                DevView.Items.Remove(item);
            }
        }

        private void btnClearMain_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            ClearMainList();
        }

        /// <summary>
        /// Clears the whole main list on the device; the view is emptied only if the reply parses.
        /// </summary>
        unsafe private void ClearMainList()
        {
            BytesWait = sizeof(SndAck);
            bool result = SendCommand(UdCmd.UD_CMLIST);
            if (result)
            {
                // On failure the message shows Flags as four hex digits.
                if (!ParsePacket())
                    TslResult.Text = String.Format("Ошибка записи сектора по адресу {0:x4}", Flags);
                else
                    DevView.Items.Clear();
            }
            else
                TslResult.Text = WaitErr;
        }
        #endregion

        #region Temporary Device List
        /// <summary>
        /// Copies the selected temporary devices into MoveToMainList before DeleteFromTempList
        /// runs, so the transfer uses the current selection.
        /// </summary>
        private void btnAddToMain_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            MoveToMainList.Clear();

            foreach (int l in TempView.SelectedIndices)
            {
                TempDev tDev = (TempDev)TempView.Items[l].Tag;
                MoveToMainList.Add(tDev.Device);
            }

            MoveToMain();
            DeleteFromTempList();
        }

        /// <summary>
        /// Adds the device to TemDevList and to the view in step; the TempDev is stored in Tag so
        /// the delete and move handlers can cast it back. The columns are type, 8-digit hex ID,
        /// version, manufacturer, RSSI and an empty last column.
        /// </summary>
        public void AddToTempView(TempDev dev)
        {
            TemDevList.Add(dev);
            string[] item1 = {
				ConvertTypeToString(dev.Device.Type),
				String.Format("{0:X8}", dev.Device.Id),
			    Convert.ToString(dev.Device.Version),
			    ManToString(dev.Device.Man),
			    Convert.ToString(dev.RSSI),
			    null
         };

            ListViewItem lvi = new ListViewItem(item1);
            lvi.Tag = dev;
            TempView.Items.Add(lvi);
        }
        /// <summary>
        /// Sorts ListView rows by one column, either as text or as integers. A SortOrder of None,
        /// the default, sorts ascending like Ascending; Descending negates the result.
        /// </summary>
        class ListViewItemComparer : IComparer
        {
            private readonly int col;
            private readonly SortOrder so;
            private readonly bool bText;

            public ListViewItemComparer()
            {
                col = 0;
            }
            public ListViewItemComparer(int column)
            {
                col = column;
            }
            public ListViewItemComparer(int column, SortOrder order)
            {
                col = column;
                so = order;
            }
            public ListViewItemComparer(int column, SortOrder order, bool btext)
            {
                col = column;
                so = order;
                bText = btext;
            }
            public int Compare(object x, object y)
            {
                int res;
                if(bText)
                    res = String.Compare(((ListViewItem) x).SubItems[col].Text, ((ListViewItem) y).SubItems[col].Text);
                else
                    res = Convert.ToInt32(((ListViewItem) x).SubItems[col].Text).CompareTo(Convert.ToInt32(((ListViewItem) y).SubItems[col].Text));
                return so == SortOrder.Descending ? -res : res;
            }
        }

        /// <summary>
        /// Only columns 0 (type) and 1 (hex address, eight digits), compared as text, and 4 (RSSI)
        /// can be sorted.
        /// </summary>
        private void TempView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            switch (e.Column)
            {
                case 0:
                case 1:
                case 4:
                    break;
                default:
                    return;
            }

            // The comparer gets the order stored before the toggle, and Sorting is then flipped
            // for the next click.
            SortOrder order = TempView.Sorting;

            TempView.ListViewItemSorter = new ListViewItemComparer(e.Column, order, e.Column != 4 ? true : false); 
            TempView.Sorting = order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            TempView.Sort();
        }

        private void btnTempRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            ReadTempList();
        }

        /// <summary>
        /// Works like ReadMainList but for the temporary list: up to 64 entries, giving up on an
        /// entry after 5 failures, or after 3 if the latest failure is a timeout. TemDevList is
        /// cleared too, because AddToTempView appends to it.
        /// </summary>
        unsafe private void ReadTempList()
        {
            TemDevList.Clear();
            TempView.Items.Clear();
            TempView.Refresh();
            bEOF = false;
            DevIndex = -1;

            for (int c = 0; c < 64; c++)
            {
                BytesWait = sizeof(ListAck);
                // The counter is shared: 2 bad replies followed by 1 timeout make rpt 3, which
                // reports a timeout and stops.
                for (int rpt=0;;)
                {
                    TslResult.Text = "";
                    bool result = SendCmdOne(UdCmd.UD_RTLIST, (ushort)(DevIndex + 1));
                    if (result)
                    {
                        if (ParsePacket() && !bEOF)
                        {
                            AddToTempView(TDevice);
                            TempView.Refresh();
                            break;
                        }
                        else if (bEOF )
                            return;
                        else
                            if (++rpt >= 5)
                                return;
                    }
                    else
                    {
                        if (++rpt >= 3)
                        {
                            TslResult.Text = WaitErr;
                            return;
                        }
                    }
                }
            }
        }

        private void btnTempDelete_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            DeleteFromTempList();
            // The list is read again after the deletes, so the view matches the device.
            ReadTempList();
        }

        private void btnTempClear_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            ClearTempList();
        }

        unsafe private void ClearTempList()
        {
            BytesWait = sizeof(SndAck);

            bool result = SendCommand(UdCmd.UD_CTLIST);
            if (result)
            {
                // Local copies are cleared only when the reply parses and Flags is 0; any other
                // reply leaves the view untouched and shows no message.
                if (ParsePacket() && Flags == 0)
                {
                    TemDevList.Clear();
                    TempView.Items.Clear(); 
                    TempView.Refresh();
                }
            }
            else
                TslResult.Text = WaitErr;
        }
        #endregion

        #region USPD
        private void btnRFRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            ReadRfConfig();
        }

        /// <summary>
        /// Requests the RF parameters; the reply is handled entirely inside ParsePacket, and its
        /// result isn't checked here.
        /// </summary>
        unsafe void ReadRfConfig()
        {
            BytesWait = sizeof(AckRF);
            bool result = SendCommand(UdCmd.UD_RRFP);
            if (result)
            {
                ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
        }

        private void btnRFWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            WriteRfConfig();
        }

        void WriteRfConfig()
        {
            // The text is read as hex and the top byte is forced to 0xFF: "1A" becomes 0xFF00001A.
            // Text that isn't valid hex makes Int32.Parse throw FormatException.
            int iPwr = Int32.Parse(RfBox.Text, System.Globalization.NumberStyles.HexNumber);
            uint uPwr = (uint) iPwr;
            uPwr |= 0xff000000;
        }
        #endregion

        #region Testing
        private void btnMeter_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            Test(UdCmd.UD_MEAS, 500);
        }

        private void btnSetFreq_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            // The text is parsed with the current culture, scaled by 2.5206146 and truncated, then
            // mirrored around 1093493: a scaled value of 1093503 gives n = 10 and a result of
            // 1093483.
            float ff = Convert.ToSingle(TuneBox.Text);
            int ifreq = (int) (ff * 2.5206146f);
            Int32 n = ifreq - 1093493;
            ifreq = 1093493 - n;

            if (CheckComOpen())
                SetFrCoeff(ifreq);
        }

        /// <summary>
        /// Sends a value command carrying the coefficient in RecInfo and reports only whether any
        /// reply arrived within DelayAnswer; the reply isn't parsed.
        /// </summary>
        unsafe void SetFrCoeff(int coef)
        {
            CmdVal cmd = new CmdVal();
            CmdHead h = new CmdHead();

            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(h, sizeof(CmdVal) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_WRCFR;
            sendCmd = UdCmd.UD_WRCFR;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 0x7c;
            cmd.RecInfo = (uint)coef;
            // The CRC covers 16 bytes starting at Cmd, so this count must change if the fields
            // after Cmd change.
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 16);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdVal));
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (result)
                TslResult.Text = CmdOK;
            else
                TslResult.Text = WaitErr;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            IdBox.Text = "77700001";
            tbEdition.Text = "4101";
            ConfBox.Text = "77700001";
        }

        private void btnSetID_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            SetID();
        }
        /// <summary>
        /// Writes the ID and the edition as BCD, with the type fixed to Dev_MUC and version 1. On a
        /// reply with Flags 0 it copies the ID into ConfBox and the status strip.
        /// </summary>
        unsafe void SetID()
        {
            CmdDevice cmd = new CmdDevice();
            CmdHead h = new CmdHead();

            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(h, sizeof(CmdDevice) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_WID;
            sendCmd = UdCmd.UD_WID;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 0x7c;
            cmd.Defin.Id = TextToBCD(IdBox.Text);
            // The BCD value is cast to ushort, so only its low 16 bits are sent.
            cmd.Defin.Man =(ushort) TextToBCD(tbEdition.Text);
            cmd.Defin.Type = Dev_MUC;
            cmd.Defin.Version = 1;
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 13);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdDevice));
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (result)
            {
                ParsePacket();
                if (Flags == 0)
                {
                    ConfBox.Text = IdBox.Text;
                    TslGarvevia.Text = String.Format("Гермес  Адрес: {0}", IdBox.Text);
                }
            }
            else
                TslResult.Text = WaitErr;
        }

        private void btnSetProtect_Click(object sender, EventArgs e)
        {
            SetProtect(true);
        }

        private void btnResetProtect_Click(object sender, EventArgs e)
        {
            // The password dialog opens at the form's location shifted by the group box's offset.
            // After 3 failed entries the protection group is hidden.
            pass pForm = new pass();

            pForm.StartPosition = FormStartPosition.Manual;
            pForm.Owner = this;
            Point P = Location;
            P.X += GroupProtect.Location.X;
            P.Y += GroupProtect.Location.Y;
            pForm.Location = P;
            pForm.ShowDialog();
            if (!pForm.passOK)
            {
                passcount++;
                if (passcount >= 3)
                    GroupProtect.Visible = false;
                return;
            }
            SetProtect(false);
        }

        /// <summary>
        /// Sends one of two raw command codes, 0xF009 to set protection or 0xF00A to reset it,
        /// while sendCmd records the matching enum value. It reports only a timeout; a reply is
        /// handed to ParsePacket.
        /// </summary>
        unsafe void SetProtect(bool bSet)
        {
            CmdOne cmd = new CmdOne();
            CmdHead h = new CmdHead();

            BytesWait = sizeof(SndAck);
            cmd.Head = (CmdHead)SetCommonField(h, sizeof(CmdOne) - 7);
            cmd.Cmd = (ushort)(bSet ? 0xF009 : 0xF00A);
            sendCmd = bSet ? UdCmd.UD_SETP : UdCmd.UD_RESETP;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 0x7c;
            // The CRC covers 6 bytes from Cmd onward; SetFlags and ResetFlags use the same CmdOne
            // layout and count.
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (result)
            {
                if (ParsePacket())
                    return;
            }
            else
                TslResult.Text = WaitErr;
        }
        #endregion

        #region Flags
        private void btnReadFlag_Click(object sender, EventArgs e)
        {
           TslResult.Text = "";
           TslResult.Invalidate();

            ReadFlags();
        }

        /// <summary>
        /// Requests the flag word. Bit 0 drives chkReceptAll and bit 1 drives chkCommand, so Flags
        /// = 2 leaves only chkCommand checked.
        /// </summary>
        unsafe private void ReadFlags()
        {
            CmdRequest cmd = new CmdRequest();
            CmdHead h = new CmdHead();

            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(h, sizeof(CmdRequest) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_READF;
            sendCmd = UdCmd.UD_READF;
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 2);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdRequest));
            // bWaitAnswer is raised only for the duration of the wait and cleared again on both
            // outcomes.
            bWaitAnswer = true;
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (result)
            {
                if (ParsePacket())
                {
                    chkReceptAll.Checked = (Flags & 1) == 1;
                    chkCommand.Checked = (Flags & 2) == 2;
                }
            }
            else
            {
                TslResult.Text = WaitErr;
            }
            bWaitAnswer = false;
        }

        private void btnResetFlag_Click(object sender, EventArgs e)
        {
            TslResult.Text = "";
            TslResult.Invalidate();

            ResetFlags();
        }

        /// <summary>
        /// Sends the checkbox state as a 2-bit mask and reloads both checkboxes from the Flags in
        /// the reply, so the boxes show what the device reports rather than what was sent.
        /// </summary>
        unsafe private void ResetFlags()
        {
            CmdOne cmd = new CmdOne();
            CmdHead h = new CmdHead();
			// chkReceptAll goes into bit 0 and chkCommand into bit 1: both checked gives 3, only
			// chkCommand gives 2.
			Int16 val = (Int16)((chkReceptAll.Checked?1:0) | ((chkCommand.Checked?1:0)<<1));

            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(h, sizeof(CmdOne) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_RESETF;
            sendCmd = UdCmd.UD_RESETF;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 0x7c;
			cmd.val = (UInt16) val; 
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;

            if (result)
            {
                if (ParsePacket())
                {
                    chkReceptAll.Checked = (Flags & 1) == 1;
                    chkCommand.Checked = (Flags & 2) == 2;
                }
                else
                    TslResult.Text = "Ошибка установки флажков";
            }
            else
            {
                TslResult.Text = WaitErr;
            }
            bWaitAnswer = false;
        }

        private void btnSetFlag_Click(object sender, EventArgs e)
        {
            TslResult.Text = "";
            TslResult.Invalidate();

            SetFlags();
        }

        /// <summary>
        /// Sends the same mask as ResetFlags and reports success only if the reply's Flags equals
        /// the mask. For example, with only chkCommand checked the mask is 2, and any other
        /// reported value shows the flag error.
        /// </summary>
        unsafe private void SetFlags()
        {
            CmdOne cmd = new CmdOne();
            CmdHead h = new CmdHead();

			Int16 val = (Int16) ((chkReceptAll.Checked ? 1 : 0) | ((chkCommand.Checked ? 1 : 0) << 1));
            cmd.Head = SetCommonField(h, sizeof(CmdOne) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_SETF;
            sendCmd = UdCmd.UD_SETF;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 0x7c;
			cmd.val = (UInt16) val; 
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;

            if (result)
            {
                if (ParsePacket())
                {
                    if ((ushort) Flags == val)
                        TslResult.Text = CmdOK;
                    else
                        TslResult.Text = "Ошибка установки флажков";
                }
            }
            else
            {
                TslResult.Text = WaitErr;
            }
            bWaitAnswer = false;
        }

        #endregion

        /// <summary>
        /// Requests power data with a VPwrAck-sized reply; a parsed reply shows CmdOK, and decoding
        /// the values is left to ParsePacket.
        /// </summary>
        private unsafe void btnVRead_Click(object sender, EventArgs e)
        {
            CmdRequest cmd = new CmdRequest();
            CmdHead h = new CmdHead();


            BytesWait = sizeof(VPwrAck);
            cmd.Head = SetCommonField(h, sizeof(CmdRequest) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_PWREAD;
            sendCmd = UdCmd.UD_PWREAD;
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 2);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdRequest));
            bWaitAnswer = true;
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (result)
            {
                if (ParsePacket())
                {
                    TslResult.Text = CmdOK;
                }
            }
            else
            {
                TslResult.Text = WaitErr;
            }
            bWaitAnswer = false;
        }

        private void btnMem_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            Test(UdCmd.UD_TMEM, 1000);
        }
        private void btnGsm_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            // This test waits up to 180000 ms (3 minutes), Ethernet up to 60000 ms, and memory,
            // CAN, RS-232 and RS-485 up to 1000 ms each.
            Test(UdCmd.UD_TGSM, 180000);
        }

        private void btnEth_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            
            Test(UdCmd.UD_TETH, 60000);
        }

        private void btnCan_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            Test(UdCmd.UD_TCAN, 1000);
        }
        private void btn232_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            Test(UdCmd.UD_T232, 1000);
        }
        private void btn485_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            Test(UdCmd.UD_T485, 1000);
        }
        /// <summary>
        /// Sends a bare test command and waits up to delay ms. Flags = 1 in the reply means the
        /// test passed; any other value means it failed, and a reply that fails ParsePacket shows
        /// CrcErr. The wait cursor is restored on every path.
        /// </summary>
        unsafe void Test(UdCmd tcmd, int delay)
        {
            Cursor.Current = Cursors.WaitCursor;
            CmdMsg cmd = new CmdMsg();
            CmdHead h = new CmdHead();

            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(h, sizeof(CmdMsg) - 7);
            cmd.Cmd = (ushort) tcmd;
            sendCmd = tcmd;
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 2);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdMsg));
            bWaitAnswer = true;
            bool result = WaitNKE.WaitOne(delay);
            bWaitAnswer = false;
            if (result)
            {
                if (ParsePacket())
                    TslResult.Text = Flags == 1 ? "Тест прошел успешно" : "Тест не прошел";
                else
                    TslResult.Text = CrcErr;
                Cursor.Current = Cursors.Default;
            }
            else
            {
                TslResult.Text = WaitErr;
                Cursor.Current = Cursors.Default;
            }
        }

        private void chkGsmRSSI_CheckedChanged(object sender, EventArgs e)
        {
			// Devices with Version below 6 refuse this command. Unchecking the box raises
			// CheckedChanged again, and that second call stops the timer.
			if (chkGsmRSSI.Checked)
			{
				if(Version < 6)
				{
                    MessageBox.Show("Команда не поддерживается");
					chkGsmRSSI.Checked = false;
					return;
				}
				tmrGsmRssi.Enabled = true;
			}
			else
				tmrGsmRssi.Enabled = false;
        }

		/// <summary>
		/// Polls the GSM signal level on each tick. Values below -91 are shown in red, values from
		/// -91 to -81 in yellow and values of -80 or more in green: -91 is yellow, -80 is green.
		/// </summary>
		unsafe private void tmrGsmRssi_Tick(object sender, EventArgs e)
		{
			if (!CheckComOpen())
				return;
			
			BytesWait = sizeof(SndAck);

			bool result = SendCommand(UdCmd.UD_GSMRSSI);
			if (result)
			{
				if (ParsePacket())
				{
					int pwr = (int) Flags;
					lblGsmRssi.Text = pwr.ToString();
                    if (pwr < -91)
                        lblGsmRssi.ForeColor = Color.Firebrick;
                    else if (pwr < -80)
                        lblGsmRssi.ForeColor = Color.Yellow;
                    else
                        lblGsmRssi.ForeColor = Color.Green;
				}
			}
			else
			{
				TslResult.Text = WaitErr;
				// A timeout shows 0 as the level, so the label doesn't keep a stale reading.
				lblGsmRssi.Text = "0";
			}
			// The timer follows the checkbox, so unchecking the box during a tick stops polling
			// after this tick.
			tmrGsmRssi.Enabled = chkGsmRSSI.Checked;
		}

        /// <summary>
        /// Reads the sensor multiplier; a parsed reply shows CmdOK, and its value is handled inside
        /// ParsePacket.
        /// </summary>
        unsafe private void btnImulRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            BytesWait = sizeof(SndAck);
            bool result = SendCommand(UdCmd.UD_RISENS_MUL);
            if (result)
            {
                if(ParsePacket())
                {
                    TslResult.Text = CmdOK;
                    return;
                }
            }
            else
                TslResult.Text = WaitErr;
        }

        unsafe private void btnImulWrite_Click(object sender, EventArgs e)
        {
            CmdVal1 cmd = new CmdVal1();
            CmdHead h = new CmdHead();

            cmd.Head = SetCommonField(h, sizeof(CmdVal1) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_WISENS_MUL;
            sendCmd = UdCmd.UD_WISENS_MUL;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 0x7c;
            // The text is parsed with the current culture, and the float's raw 4 bytes are copied
            // into RecInfo unchanged; the CRC then covers 8 bytes from Cmd.
            float f = float.Parse(ImulBox.Text);
            MemCpy((byte*)&cmd.RecInfo, (byte*)&(f), sizeof(float));
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 8);
            WaitNKE.Reset();
            sndmsg = Serialize(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdVal1));
            bWaitAnswer = true;
            bool result = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (result)
            {
                if (ParsePacket())
                    TslResult.Text = CmdOK;
            }
            else
                TslResult.Text = WaitErr;
            bWaitAnswer = false;
        }

        /// <summary>
        /// Reads the sensor value the same way as btnImulRead_Click, showing CmdOK only when the
        /// reply parses.
        /// </summary>
        unsafe private void btnIread_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            BytesWait = sizeof(SndAck);
            bool result = SendCommand(UdCmd.UD_RISENS);
            if (result)
            {
                if (ParsePacket())
                {
                    TslResult.Text = CmdOK;
                    return;
                }
            }
            else
                TslResult.Text = WaitErr;

        }
	}
}
