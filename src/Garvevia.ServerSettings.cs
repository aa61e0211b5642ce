/*
 * These form handlers configure a device over a serial link in two ways. The first is text
 * commands with a carriage return, sent to a radio module while DTR is raised. The second is
 * binary command packets for server domains and scripts, the send schedule, the poll period,
 * Ethernet addresses, the channel type, slave links, start/stop and remote control. Every binary
 * exchange follows the same order: build the header with SetCommonField, set Cmd and record it in
 * sendCmd, compute the CRC, set BytesWait to the expected reply size, reset WaitNKE, send, set
 * bWaitAnswer, wait with a timeout, and call ParsePacket only when WaitNKE was signalled in time.
 * Outcomes go to TslResult as status text.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        /// установка бодрейта
        private void SetComBaudRate(ushort bdr)
        {
            // Nothing is sent unless the external radio option bExRf is on and the port is open;
            // in either case the method returns silently.
            if (!bExRf) return;
            if (!ComPort.IsOpen) return;
            ComPort.DtrEnable = true;
            // For example, bdr = 2 produces the text "RM+BDR=2" followed by a carriage return.
            string sndST = string.Format("RM+BDR={0}\r", bdr);
            // The loop makes up to three attempts (i = 3, 2, 1) and stops early on the first
            // attempt that sets bCmdOK; if all three fail, nothing is reported to the caller.
            for (int i = 3; i != 0; i--)
            {
                // BytesWait, bCommand and bCmdOK are set again on every attempt, before the write,
                // so the state a reply is judged against is in place before any byte can arrive.
                BytesWait = 4;
                bCommand = true;
                bCmdOK = false;
                // WaitNKE is reset before writing so that a signal left over from an earlier
                // exchange cannot end this wait at once.
                WaitNKE.Reset();
                // Stale input is dropped so that bytes from earlier traffic are not taken as the
                // answer to this command.
                ComPort.DiscardInBuffer();
                ComPort.Write(sndST);
                // The wait uses DelayAnswer here, while the other radio commands in this file wait
                // a fixed 1000 ms.
                WaitNKE.WaitOne(DelayAnswer);
                if (bCmdOK)
                {
                    break;
                }
            }
            // DTR is lowered after the loop whether or not any attempt succeeded.
            ComPort.DtrEnable = false;
        }
        /// установка канала
        private void SetComChannel()
        {
            if (!bExRf) return;
            // The timing log is written after the bExRf check but before the port check, so it is
            // logged even when the port is closed; SetComDefault checks the port first.
            DbWriteTime("SetComChannel");
            if (!ComPort.IsOpen) return;
            // Code 5 is used whenever bChannal is false, whatever radio button is checked.
            // Otherwise rbt4 gives 5, rbt8 gives 8, rbt12 gives 12 and rbt15 gives 15; for example
            // rbt12 sends "RM+CH=12".
            byte code = 5; //конфигурация по умолчанию
            if (bChannal)
            {
                if (rbt4.Checked)
                    code = 5;
                else if (rbt8.Checked)
                    code = 8;
                else if (rbt12.Checked)
                    code = 12;
                else if (rbt15.Checked)
                    code = 15;
                else code = 5; //конфигурация по умолчанию
            }
            ComPort.DtrEnable = true;
            // The channel command gets its own three attempts, each waiting 1000 ms.
            for (int i = 3; i != 0; i--)
            {

                BytesWait = 4;
                bCommand = true;
                bCmdOK = false;
                WaitNKE.Reset();
                ComPort.DiscardInBuffer();

                ComPort.Write(string.Format("RM+CH={0}\r", code));
                WaitNKE.WaitOne(1000);
                if (bCmdOK)
                {
                    break;
                }

            }
            // DTR is dropped and raised again between the channel command and the length command,
            // giving each its own DTR-high window.
            ComPort.DtrEnable = false;
            ComPort.DtrEnable = true;
            // The length command is sent even if every channel attempt failed; the two sequences
            // do not depend on each other's result.
            for (int i = 3; i != 0; i--)
            {

                BytesWait = 4;
                bCommand = true;
                bCmdOK = false;
                WaitNKE.Reset();
                ComPort.DiscardInBuffer();
                // After the channel is set, the length is set to 0; SetComDefault sets it to 64
                // instead.
                ComPort.Write("RM+LEN=0\r");
                WaitNKE.WaitOne(1000);
                if (bCmdOK)
                {
                    break;
                }
            }
            ComPort.DtrEnable = false;

        }
        /// установка параметров радиомодуля по умолчанию
        private void SetComDefault()
        {
            if (!bExRf) return;
            if (!ComPort.IsOpen) return;
            // The log entry is written only after both guards pass.
            DbWriteTime("SetComDefault");
            // Three commands are sent in a fixed order (length 64, baud code 2, channel 0) inside
            // one DTR-high window. Each has up to three 1000 ms attempts, and a command that fails
            // all of them does not stop the later ones.
            ComPort.DtrEnable = true;
            for (int i = 3; i != 0; i--)
            {
                BytesWait = 4;
                bCommand = true;
                bCmdOK = false;
                WaitNKE.Reset();
                ComPort.DiscardInBuffer();
                ComPort.Write("RM+LEN=64\r");
                WaitNKE.WaitOne(1000);
                if (bCmdOK)
                {
                    break;
                }

            }
            for (int i = 3; i != 0; i--)
            {

                BytesWait = 4;
                bCommand = true;
                bCmdOK = false;
                WaitNKE.Reset();
                ComPort.DiscardInBuffer();
                // This is the same text SetComBaudRate(2) would send, but with a fixed 1000 ms
                // wait instead of DelayAnswer.
                ComPort.Write("RM+BDR=2\r");
                WaitNKE.WaitOne(1000);
                if (bCmdOK)
                {
                    break;
                }

            }
            for (int i = 3; i != 0; i--)
            {
                BytesWait = 4;
                bCommand = true;
                bCmdOK = false;
                WaitNKE.Reset();
                ComPort.DiscardInBuffer();

                ComPort.Write("RM+CH=0\r");
                WaitNKE.WaitOne(1000);
                if (bCmdOK)
                {
                    break;
                }

            }
            ComPort.DtrEnable = false;

        }
        //==================== GSM параметры =============================
        public void WriteLog(string txt)
        {
        }
        /// чтение GSM параметров
        private void btnGSMRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            // The boxes are cleared before reading, so a failed read leaves them empty rather than
            // showing values from a previous read.
            DomainBox.Text = "";
            RemotePortBox.Text = "";
            PinBox.Text = "";
            // Server number 0 selects the main domain and script commands; btnGSMAddRead passes 1
            // for the additional server.
            GSMRead(0);
        }

        private void btnGSMAddRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            DomainAddBox.Text = "";
            RemoteAddPortBox.Text = "";
            GSMRead(1);
        }

        /// <summary>
        /// This reads the server domain first and then the script. The script is requested only if
        /// the domain reply arrived and ParsePacket accepted it, so res ends as 0, FLAG_DOM or
        /// FLAG_SQR, never both flags.
        /// </summary>
        private unsafe void GSMRead(int server_nb)
        {
            byte res = 0x00;
            CmdMsg snd_packet = new CmdMsg();
            // The header's length is the packet size minus the header size, that is, the bytes
            // that follow the header.
            snd_packet.Head = SetCommonField(new CmdHead(), Marshal.SizeOf(snd_packet) - Marshal.SizeOf(new CmdHead()));
            if (server_nb == 0)
            {
                snd_packet.Cmd = (ushort)UdCmd.UD_RDOM;
                sendCmd = UdCmd.UD_RDOM;
            }
            else
            {
                snd_packet.Cmd = (ushort)UdCmd.UD_RDOM_ADD;
                sendCmd = UdCmd.UD_RDOM_ADD;
            }
            // The CRC covers just the two bytes starting at Cmd; it is recomputed further down
            // after Cmd is changed for the script request.
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 2);
            BytesWait = (uint)Marshal.SizeOf(new StringAck());
            bool ack;
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            // The domain request waits 2000 ms and the script request 3000 ms.
            ack = WaitNKE.WaitOne(2000);
            bWaitAnswer = false;
            if (ack)
            {
                ack = ParsePacket();
            }
            // A timeout and a rejected reply are both recorded as the same domain flag.
            if (!ack)
            {
                res |= FLAG_DOM;
            }
            else
            {
                if (server_nb == 0)
                {
                    snd_packet.Cmd = (ushort)UdCmd.UD_RSQR;
                    sendCmd = UdCmd.UD_RSQR;
                }
                else
                {
                    snd_packet.Cmd = (ushort)UdCmd.UD_RSQR_ADD;
                    sendCmd = UdCmd.UD_RSQR_ADD;
                }
                snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 2);
                WaitNKE.Reset();
                bWaitAnswer = true;
                BytesWait = (uint)Marshal.SizeOf(new StringAck());
                sndmsg = Serialize(snd_packet);
                SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
                ack = WaitNKE.WaitOne(3000);
                bWaitAnswer = false;
                if (ack)
                {
                    ack = ParsePacket();
                }
                if (!ack)
                {
                    res |= FLAG_SQR;
                }
            }
            // TslResult is not cleared in this method, so a res value that matches no case leaves
            // the previous status text in place.
            switch (res)
            {
                case 0x00:
                    TslResult.Text = CmdOK;
                    break;
                case 0x03:
                    TslResult.Text = WaitErr;
                    break;
                case FLAG_DOM:
                    TslResult.Text = "Ошибка чтения домена";
                    break;
                case FLAG_SQR:
                    TslResult.Text = "Ошибка чтения скрипта";
                    break;
                default:
                    break;
            }
        }

        /// запись GSM параметров
        private void btnGSMWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            // The length just read is saved before it is raised to 130 for the long string
            // packets, and written back after a failure or after GSMWrite, so the radio module
            // never keeps the temporary length.
            uint rflen = Flags;
            // The radio module's packet length is raised only when the serial port option and the
            // external radio option are both checked; otherwise GSMWrite runs directly.
            if (chbComport.Checked && rbtExRf.Checked)
            {
                // A successful read leaves the current length in Flags, which is kept in rflen so
                // it can be written back afterwards.
                ReadRfLenght();
                // If the length cannot be read, nothing is written at all, including the GSM
                // settings.
                if (!bParseTrue) return;
                rflen = Flags;
                RfLenBox.Text = "130";
                WriteRfLenght();
                // If raising the length fails, the old value is written back and GSMWrite is
                // skipped.
                if (!bParseTrue)
                {
                    RfLenBox.Text = rflen.ToString();
                    WriteRfLenght();
                    return;
                }
            }
            // GSMWrite's outcome is not checked; the length is restored whether or not the write
            // succeeded.
            GSMWrite(0);
            if (chbComport.Checked && rbtExRf.Checked)
            {
                RfLenBox.Text = rflen.ToString();
                WriteRfLenght();
            }
        }

        /// <summary>
        /// This is the same sequence as btnGSMWrite_Click, but for the additional server (number
        /// 1).
        /// </summary>
        private void btnGSMAddWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            uint rflen = Flags;
            if (chbComport.Checked && rbtExRf.Checked)
            {
                ReadRfLenght();
                if (!bParseTrue) return;
                rflen = Flags;
                RfLenBox.Text = "130";
                WriteRfLenght();
                if (!bParseTrue)
                {
                    RfLenBox.Text = rflen.ToString();
                    WriteRfLenght();
                    return;
                }
            }
            GSMWrite(1);
            if (chbComport.Checked && rbtExRf.Checked)
            {
                RfLenBox.Text = rflen.ToString();
                WriteRfLenght();
            }
        }

        private void GSMWrite(int server_nb)
        {
            TslResult.Text = "";
            string s;
            byte res = 0x00;
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            bool ack;
            string[] arr2;
            string[] arr1;
            if (server_nb == 0)
            {
                if (rbtSrvChron.Checked && !DomainBox.Text.EndsWith("/chronos.cgi"))
                    DomainBox.Text += "/bin/chronos.cgi";
                // Doubled slashes are collapsed, but not the scheme's "://".
                DomainBox.Text = System.Text.RegularExpressions.Regex.Replace(DomainBox.Text, "(?<!:)//", "/");
                arr1 = DomainBox.Text.Split(new string[] { "://" }, StringSplitOptions.RemoveEmptyEntries);
                // An empty domain box leaves arr1 empty: nothing is written.
                if (arr1.Length == 0)
                {
                    TslResult.Text = "Ошибка записи домена";
                    return;
                }
                // With no "://" there is one element, so the whole text is split. The split takes
                // at most two parts at the first '/', separating host from path and dropping the
                // leading slash.
                if (arr1.Length > 1)
                    arr2 = arr1[1].Split(new Char[] { '/' }, 2, StringSplitOptions.RemoveEmptyEntries);
                else
                    arr2 = arr1[0].Split(new Char[] { '/' }, 2, StringSplitOptions.RemoveEmptyEntries);
                s = arr2[0] + ";" + RemotePortBox.Text;
                ack = SendStringCmd(s, UdCmd.UD_WDOM);
            }
            else
            {
                if (rbtAddSrvChron.Checked && !DomainAddBox.Text.EndsWith("/chronos.cgi"))
                    DomainAddBox.Text += "/bin/chronos.cgi";
                DomainAddBox.Text = System.Text.RegularExpressions.Regex.Replace(DomainAddBox.Text, "(?<!:)//", "/");
                arr1 = DomainAddBox.Text.Split(new string[] { "://" }, StringSplitOptions.RemoveEmptyEntries);
                if (arr1.Length == 0)
                {
                    TslResult.Text = "Ошибка записи домена";
                    return;
                }
                if (arr1.Length > 1)
                    arr2 = arr1[1].Split(new Char[] { '/' }, 2, StringSplitOptions.RemoveEmptyEntries);
                else
                    arr2 = arr1[0].Split(new Char[] { '/' }, 2, StringSplitOptions.RemoveEmptyEntries);
                s = arr2[0] + ";" + RemoteAddPortBox.Text;
                ack = SendStringCmd(s, UdCmd.UD_WDOM_ADD);
            }
            // Unlike GSMRead, a domain failure does not stop the script write; both commands are
            // always attempted, so res can end with both flags set.
            if (!ack)
            {
                res = FLAG_DOM;
            }
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            try
            {
                // With no path after the host, the script text starts with ';', for example ";0"
                // for the additional server with its checkbox clear.
                s = arr2.Length > 1 ? arr2[1] : "";
                if (server_nb == 0)
                    s += ";" + PinBox.Text;
                else
                    s += ";" + (chkUseAdditionalSrv.Checked ? "1" : "0");

            }
            catch
            {
                MessageBox.Show("Ошибка записи скрипта");
                return;
            }
            ack = SendStringCmd(s, server_nb == 0 ? UdCmd.UD_WSQR : UdCmd.UD_WSQR_ADD);
            if (!ack)
            {
                res |= FLAG_SQR;
            }
            // TslResult was cleared at the start, so a res value no case matches leaves the status
            // empty.
            switch (res)
            {
                case 0x00:
                    TslResult.Text = CmdOK;
                    break;
                case 0x03:
                    TslResult.Text = WaitErr;
                    break;
                case FLAG_DOM:
                    TslResult.Text = "Ошибка записи домена";
                    break;
                case FLAG_SQR:
                    TslResult.Text = "Ошибка записи скрипта";
                    break;
                default:
                    break;
            }
        }
        //==================== Расписание отправки данных =============================
        private void btnPostRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            PostRead();
        }
        /// <summary>
        /// This reads the send schedule with a bare command packet (no value field); showing the
        /// reply is left entirely to ParsePacket.
        /// </summary>
        private unsafe void PostRead()
        {
            TslResult.Text = "";
            CmdMsg snd_packet = new CmdMsg();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new PostAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_RPOST;
            sendCmd = UdCmd.UD_RPOST;
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 2);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            // A timeout shows WaitErr; a reply that arrives but is rejected shows whatever
            // ParsePacket sets.
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }
        private void btnPostWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            PostWrite();
        }
        /// <summary>
        /// One 16-bit value is sent that holds two settings: the low six bits hold the POSTBox
        /// number and bits 6–7 hold the FreqBox index.
        /// </summary>
        private unsafe void PostWrite()
        {
            TslResult.Text = "";
            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(typeof(CmdOne)) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_WPOST;
            sendCmd = UdCmd.UD_WPOST;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            // Convert.ToUInt16 throws on text that is not a number in 0..65535. The byte cast then
            // keeps the low eight bits, for example 300 becomes 44.
            byte valPost = (byte)Convert.ToUInt16(POSTBox.Text);
            byte valFreq = (byte)FreqBox.SelectedIndex;

            // For example, POSTBox "10" with frequency index 2 gives 10 | (2 << 6) = 138 (0x8A).
            // Numbers above 63 lose their upper bits (70 gives 6), and an unselected FreqBox (-1)
            // gives 3 after masking.
            snd_packet.val = (ushort)((valPost & 0x3f) | ((valFreq & 0x3) << 6));
            // The CRC covers six bytes starting at Cmd, against two for the bare CmdMsg request.
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(2000);
            bWaitAnswer = false;
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }

        ///  Чтение периода опроса
        private void btnPeriodRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            ReadPeriod();
        }

        /// <summary>
        /// The read request carries the current PeriodBox index in val, the same way the write
        /// does; the reply is decoded only after ParsePacket accepts it.
        /// </summary>
        private unsafe void ReadPeriod()
        {
            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_RPERIOD;
            sendCmd = UdCmd.UD_RPERIOD;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            snd_packet.val = (ushort)PeriodBox.SelectedIndex;
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
            {
                if (ParsePacket())
                {
                    // The low four bits of Flags select the period entry and bit 7 is the
                    // even-hour flag; for example, Flags 0x83 selects index 3 and checks
                    // chbEvenHour.
                    PeriodBox.SelectedIndex = (int)(Flags & 0x0F);
                    chbEvenHour.Checked = (Flags & 128) == 0 ? false : true;
                }
            }
            else
                TslResult.Text = WaitErr;
        }
        /// Запись периода опроса
        private void btnPeriodWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            WritePeriod();
        }

        /// <summary>
        /// This is the inverse of ReadPeriod's decoding: the index goes in the low bits and 128 is
        /// added for even hours. For example, index 3 with even hours gives 131 (0x83).
        /// </summary>
        private unsafe void WritePeriod()
        {
            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_WPERIOD;
            sendCmd = UdCmd.UD_WPERIOD;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            snd_packet.val = (ushort)PeriodBox.SelectedIndex;
            if (chbEvenHour.Checked)
                snd_packet.val |= 128;
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
            {
                ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
        }
        //==================== Ethernet параметры =============================
        private void btnReadEth_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            ReadEth();
        }

        /// <summary>
        /// This reads the Ethernet settings into an EthAck-sized reply; the fields are filled only
        /// by ParsePacket, and the val field carries the PeriodBox index as in the other one-value
        /// requests.
        /// </summary>
        private unsafe void ReadEth()
        {
            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new EthAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_RETH;
            sendCmd = UdCmd.UD_RETH;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            snd_packet.val = (ushort)PeriodBox.SelectedIndex;
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
            {
                ack = ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
            bWaitAnswer = false;
        }

        private void btnWriteEth_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            WriteEth();
        }

        /// <summary>
        /// Five addresses are collected into form fields before the packet is built. Any address
        /// that fails to parse stops the method after ConvertIpAddress shows its error, so nothing
        /// is sent.
        /// </summary>
        private unsafe void WriteEth()
        {
            if (rbtIPAuto.Checked)
            {
                // Automatic addressing sends zero for the device address, gateway and mask; the
                // short-circuit on the manual branch stops parsing at the first bad box.
                my_ip = 0; ip_gateway = 0; ip_subnet = 0;
            }
            else if (
                !ConvertIpAddress(IpAddressBox.Text, out my_ip) ||
                !ConvertIpAddress(IpGatewayBox.Text, out ip_gateway) ||
                !ConvertIpAddress(IpMaskBox.Text, out ip_subnet))
                return;

            // The server address is zero unless it is entered by hand.
            if (!rbtHandIP.Checked)
                ip_server = 0;
            else
            if (!ConvertIpAddress(ipTextBox1.Text, out ip_server)) return;

            if (rbtAutoDNS.Checked)
                ip_dns = 0;
            else
            if (!ConvertIpAddress(PreferredBox.Text, out ip_dns)) return;


            CmdEth snd_packet = new CmdEth();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            // The length here subtracts the size of CmdHead2, while the other packets subtract
            // CmdHead.
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(new CmdHead2()));
            snd_packet.Cmd = (ushort)UdCmd.UD_WETH;
            sendCmd = UdCmd.UD_WETH;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            snd_packet.my_ip = my_ip;
            snd_packet.ip_gateway = ip_gateway;
            snd_packet.ip_subnet = ip_subnet;
            // The packet carries two CRCs: one over 16 bytes starting at Cmd, and one over 8 bytes
            // starting at ip_dns.
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 16); //blk2
            snd_packet.ip_server = ip_server;
            snd_packet.ip_dns = ip_dns;
            snd_packet.CRC_B3 = WMB_CRC((byte*)&snd_packet.ip_dns, 8); //blk3
            sndmsg = Serialize(snd_packet);
            WaitNKE.Reset();
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
            {
                ack = ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
            bWaitAnswer = false;
        }
        /// <summary>
        /// On failure res stays 0 and false is returned. Any parse exception shows a message box
        /// with the text, while an address that is not four bytes (for example IPv6) returns false
        /// with no message.
        /// </summary>
        private bool ConvertIpAddress(string addr, out UInt32 res)
        {
            res = 0; ;
            System.Net.IPAddress t;
            try
            {
                t = System.Net.IPAddress.Parse(addr);
            }
            catch (ArgumentNullException e)
            {
                MessageBox.Show(e.Message + ": " + addr, "Ошибка адреса", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (FormatException e)
            {
                MessageBox.Show(e.Message + ": " + addr, "Ошибка адреса", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + ": " + addr, "Ошибка адреса", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            byte[] barr = t.GetAddressBytes();
            if (barr.Length != 4)
            {
                return false;
            }
            res = (UInt32)(System.Net.IPAddress.NetworkToHostOrder((long)BitConverter.ToUInt32(barr, 0)) >> 32);

            return true;
        }
        private void rbtIPAuto_CheckedChanged(object sender, EventArgs e)
        {
            // The manual address, mask and gateway fields are enabled only when automatic
            // addressing is off.
            IpEnable(!rbtIPAuto.Checked);
        }
        private void IpEnable(bool en)
        {
            IpAddressBox.Enabled = en;
            IpMaskBox.Enabled = en;
            IpGatewayBox.Enabled = en;
            lblIpAddress.Enabled = en;
            lblIpMask.Enabled = en;
            lblIpGateway.Enabled = en;
        }
        private void rbtAutoDNS_CheckedChanged(object sender, EventArgs e)
        {
            rbtHandDNS.Enabled = rbtAutoDNS.Checked;
            // Both DNS handlers write groupBoxDNS.Enabled, so its final state after a toggle
            // depends on which handler runs last.
            groupBoxDNS.Enabled = rbtAutoDNS.Checked;
        }

        private void rbtHandIP_CheckedChanged(object sender, EventArgs e)
        {
            // The server address box and panel4 are always in opposite enabled states.
            ipTextBox1.Enabled = rbtHandIP.Checked;
            panel4.Enabled = !rbtHandIP.Checked;
        }

        private void rbtHandDNS_CheckedChanged(object sender, EventArgs e)
        {
            PreferredBox.Enabled = rbtHandDNS.Checked;
            groupBoxDNS.Enabled = rbtHandDNS.Checked;
        }

        private void btnReadGSM_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            ReadGSM();
        }

        /// <summary>
        /// This reads the channel type. Flags 0, 1 and 2 select radioButton1, rbtGSM and rbtEth;
        /// any other value leaves the radio buttons unchanged.
        /// </summary>
        private unsafe void ReadGSM()
        {
            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_RGSM;
            sendCmd = UdCmd.UD_RGSM;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            snd_packet.val = (ushort)PeriodBox.SelectedIndex;
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
            {
                if (ParsePacket())
                {

                    if (Flags == 0)
                        radioButton1.Checked = true;
                    else if (Flags == 1)
                        rbtGSM.Checked = true;
                    else if (Flags == 2)
                        rbtEth.Checked = true;
                }

            }
            else
                TslResult.Text = WaitErr;
        }

        private void btnWriteGSM_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            WriteGSM();
        }

        private unsafe void WriteGSM()
        {

            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            // If no button is checked, 0 is sent, the same as radioButton1; this matches ReadGSM's
            // mapping.
            ushort valuePCB = 0;
            if (radioButton1.Checked)
                valuePCB = 0;
            else if (rbtGSM.Checked)
                valuePCB = 1;
            else if (rbtEth.Checked)
                valuePCB = 2;
            // A false result from SendCmdOne is reported as a wait error, the same as a timeout in
            // the other methods.
            bool ack = SendCmdOne(UdCmd.UD_WGSM, valuePCB);

            if (ack)
            {
                ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
        }

        private void btnSlaweRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            ReadSlaveList();
        }
        /// <summary>
        /// The link list is read one entry per request, up to 40 requests. Each request asks for
        /// entry DevIndex + 1, starting at 0. DevIndex is not advanced here, so the index sent
        /// follows whatever the reply handling leaves in it.
        /// </summary>
        private unsafe void ReadSlaveList()
        {
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            SlaveView.Items.Clear();
            SlaveView.Refresh();
            // bEOF and DevIndex are reset before the loop, so a finished earlier listing does not
            // end this one at once.
            bEOF = false;
            DevIndex = -1;
            for (int i = 0; i < 40; i++)
            {
                BytesWait = (uint)Marshal.SizeOf(new ListAck());
                TslResult.Text = "";
                snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
                snd_packet.Cmd = (ushort)UdCmd.UD_RLINK;
                sendCmd = UdCmd.UD_RLINK;
                snd_packet.DIFS = DIF_VAR;
                snd_packet.VIFS = 0x7C;
                snd_packet.val = (ushort)(DevIndex + 1);
                snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
                WaitNKE.Reset();
                sndmsg = Serialize(snd_packet);
                SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
                bWaitAnswer = true;
                bool ack = WaitNKE.WaitOne(2000);
                bWaitAnswer = false;
                // The loop ends on a timeout, on a rejected reply, or when bEOF is set; otherwise
                // the parsed TDevice is added and the view repainted, so entries appear as they
                // arrive.
                if (!ack)
                {
                    TslResult.Text = WaitErr;
                    break;
                }
                else
                {
                    if (!ParsePacket() || bEOF)
                    {
                        break;
                    }
                    AddToSlaveView(TDevice);
                    SlaveView.Refresh();
                }
            }
        }

        private void AddToSlaveView(TempDev dev)
        {
            // The first column is the Id as eight hex digits (Id 0x12345678 shows "12345678"). The
            // second shows "RS485" when bit 0 of RSSI is set, otherwise "RF".
            ListViewItem ls = new ListViewItem(new string[] { string.Format("{0:X8}", dev.Device.Id),
                (dev.RSSI & 1) == 1 ? "RS485" : "RF" });
            // The TempDev is kept in Tag because DeleteFromSlave reads its Index from there to
            // address the entry on the device.
            ls.Tag = dev;
            // OK, warning and error results colour the row lime, yellow and orange; any other
            // value keeps the default window colour.
            switch ((ServerState)dev.result)
            {
                case ServerState.SERVER_STATE_OK: ls.BackColor = System.Drawing.Color.Lime; break;
                case ServerState.SERVER_STATE_WARNING: ls.BackColor = System.Drawing.Color.Yellow; break;
                case ServerState.SERVER_STATE_ERROR: ls.BackColor = System.Drawing.Color.Orange; break;
                default: ls.BackColor = System.Drawing.SystemColors.Window; break;
            }
            SlaveView.Items.Add(ls);
        }
        private void btnSlaveWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            WriteSlave();
        }

        /// <summary>
        /// This adds one link. The Id comes from SlaveBox through TextToBCD, the manufacturer field
        /// from "SET" through StringToMan, the type and version are fixed at 0x31 and 1, and
        /// DevFlag is 1 for an RS485 link. The list view is not refreshed; a new read shows the
        /// entry.
        /// </summary>
        private unsafe void WriteSlave()
        {
            TslResult.Text = "";
            CmdDevice snd_packet = new CmdDevice();
            CmdHead head = new CmdHead();
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_WLINK;
            sendCmd = UdCmd.UD_WLINK;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            snd_packet.Defin.Id = TextToBCD(SlaveBox.Text);
            snd_packet.Defin.Man = StringToMan("SET");
            snd_packet.Defin.Type = 0x31;
            snd_packet.Defin.Version = 0x01;
            snd_packet.DevFlag = (byte)(chb485.Checked ? 1 : 0);
            // The CRC covers 13 bytes starting at Cmd, the largest span among the one-block
            // packets here.
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 13);
            WaitNKE.Reset();
            sndmsg = Serialize(snd_packet);
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(2000);
            bWaitAnswer = false;
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;

        }

        private void btnSlaveDelete_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            DeleteFromSlave();
        }

        private unsafe void DeleteFromSlave()
        {

            CmdOne snd_packet = new CmdOne();
            CmdHead head = new CmdHead();
            if (SlaveView.SelectedItems.Count == 0) return; // No links selected!
            TempDev tdv;
            bool ack;
            // The selection is copied first because removing an item from Items while enumerating
            // SelectedItems would change the collection being iterated.
            ListViewItem[] selected = new ListViewItem[SlaveView.SelectedItems.Count];
            SlaveView.SelectedItems.CopyTo(selected, 0);
            foreach (ListViewItem item in selected)
            {
                BytesWait = (uint)Marshal.SizeOf(new SndAck());
                TslResult.Text = "";
                snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
                snd_packet.Cmd = (ushort)UdCmd.UD_DLINK;
                sendCmd = UdCmd.UD_DLINK;
                snd_packet.DIFS = DIF_VAR;
                snd_packet.VIFS = 0x7C;
                // The device is addressed by the Index stored in the row's Tag, not by the Id
                // text; the Id text goes into SlaveIDs.
                tdv = (TempDev)item.Tag;
                SlaveIDs = item.Text;
                snd_packet.val = tdv.Index;
                snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 6);
                WaitNKE.Reset();
                sndmsg = Serialize(snd_packet);
                SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));

                bWaitAnswer = true;
                ack = WaitNKE.WaitOne(2000);
                // The first timeout stops the whole batch, and the remaining selected rows stay in
                // the list.
                if (!ack)
                {
                    TslResult.Text = WaitErr;
                    break;
                }
                // A row is removed only when its reply is accepted. A rejected reply shows Flags
                // in hex and moves on to the next row, so several failures leave only the last
                // message visible.
                if (ParsePacket())
                {
                    SlaveView.Items.Remove(item);
                    SlaveView.Refresh();
                }
                else
                    TslResult.Text = string.Format("Ошибка стирания сектора по адресу {0:x4}", Flags);
            }
        }
        //================= Пуск/Стоп радиомодуля ======================
        private void btnTransmit_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen()) return;
            Transmit();
        }

        private unsafe void Transmit()
        {
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            // The SendCommand overload that takes just a command code returns whether an answer
            // arrived; false is shown as a wait error.
            bool ack = SendCommand(UdCmd.UD_TRANS);
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }

        private unsafe void btnTransmitOnly_Click(object sender, EventArgs e)
        {
            // The version check comes before the port check, so older devices are refused even
            // when the port is closed.
            if (Version < 6)
            {
                MessageBox.Show("Команда не поддерживается");
                return;
            }
            if (!CheckComOpen()) return;
            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            bool ack = SendCommand(UdCmd.UD_TRANS_ONLY);
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }
        //======================= Сетевые параметры
        private unsafe void btnReadMyIp_Click(object sender, EventArgs e)
        {
            // Reading the device's own address needs version 6 or later, and the reply is sized as
            // MyIpEthAck.
            if (Version < 6)
            {
                MessageBox.Show("Команда не поддерживается");
                return;
            }
            if (!CheckComOpen()) return;
            BytesWait = (uint)Marshal.SizeOf(new MyIpEthAck());
            bool ack = SendCommand(UdCmd.UD_MYIP);
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }

        private unsafe void btnRemoteRead_Click(object sender, EventArgs e)
        {
            // The remote control commands need version 7 or later.
            if (Version < 7)
            {
                MessageBox.Show("Команда не поддерживается");
                return;
            }
            if (!CheckComOpen()) return;
            BytesWait = (uint)Marshal.SizeOf(new EthRemCtrlAck());
            bool ack = SendCommand(UdCmd.UD_RETHREM);
            if (ack)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }
        private unsafe void btnRemoteWrite_Click(object sender, EventArgs e)
        {
            if (Version < 7)
            {
                MessageBox.Show("Команда не поддерживается");
                return;
            }
            if (!CheckComOpen()) return;
            // An unparsable remote address stops the write after its error, while
            // Convert.ToUInt16 on the port throws on invalid text.
            if (!ConvertIpAddress(RemotIpTextBox.Text, out ip_server))
                return;

            CmdEthRemCtrl snd_packet = new CmdEthRemCtrl();
            CmdHead head = new CmdHead();

            BytesWait = (uint)Marshal.SizeOf(new SndAck());
            snd_packet.Head = SetCommonField(head, Marshal.SizeOf(snd_packet) - Marshal.SizeOf(head));
            snd_packet.Cmd = (ushort)UdCmd.UD_WETHREM;
            sendCmd = UdCmd.UD_WETHREM;
            snd_packet.DIFS = DIF_VAR;
            snd_packet.VIFS = 0x7C;
            // The parsed address is stored in the form's ip_server field, the same field WriteEth
            // sends as the server address, so this write overwrites that value.
            snd_packet.ip_rem_ctrl = ip_server;
            snd_packet.port_rem_ctrl = Convert.ToUInt16(RemoteCtrlPortBox.Text);
            // The CRC covers ten bytes starting at Cmd.
            snd_packet.CRC_B2 = WMB_CRC((byte*)&snd_packet.Cmd, 10);

            sndmsg = Serialize(snd_packet);
            WaitNKE.Reset();
            SendCommand(sndmsg, 0, Marshal.SizeOf(snd_packet));
            bWaitAnswer = true;
            bool ack = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (ack)
            {
                ack = ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
            bWaitAnswer = false;
        }

        /// тест соединения
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            // The test runs for GSM or Ethernet only; with radioButton1 selected, nothing happens.
            if (rbtGSM.Checked)
                btnGsm_Click(sender, e);
            else if (rbtEth.Checked)
                btnEth_Click(sender, e);
        }
    }
}
