/*
 * Builds binary command frames for a remote device, sends them over a serial port or a network
 * socket, and shows the outcome in the form's status strip. Every write follows one sequence: fill
 * a frame struct, stamp its header with SetCommonField, checksum the bytes from Cmd onward with
 * WMB_CRC, reset WaitNKE, serialize into sndmsg, call SendCommand, then wait on WaitNKE while
 * bWaitAnswer is raised, and call ParsePacket only if the wait succeeds. Simple reads instead set
 * BytesWait and call the SendCommand(UdCmd) overload, parsing only when it returns true. The
 * exchange state lives in shared fields (BytesWait, sendCmd, sndmsg, bWaitAnswer, WaitNKE), so
 * only one request can be outstanding at a time. Port opening and closing keep the colour
 * indicator, labels and button states in step.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;

namespace SollaNor
{ 
    public unsafe partial class Garvevia : Form
    {
        /// <summary>
        /// Sends the selected network mode index as the frame's 16-bit value. WMB_CRC gets a
        /// pointer to Cmd and a byte count (6 here), so the count must be raised if fields after
        /// Cmd are added. Otherwise the new fields fall outside the checksum.
        /// </summary>
        public unsafe void NetModeWrite()
        {
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdOne snd = new CmdOne();
            snd.Head = new CmdHead();
            // BytesWait is set to the size of the expected acknowledgement struct before anything
            // is sent.
            BytesWait = sizeof(SndAck);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdOne) - 7);
            snd.Cmd = (ushort)UdCmd.UD_WNMODE;
            sendCmd = UdCmd.UD_WNMODE;
            snd.DIFS = DIF_VAR;
            snd.VIFS = 124;
            snd.val = (ushort)NetModeBox.SelectedIndex;
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 6);
            // Any signal still set from an earlier reply would end the WaitOne below immediately,
            // so the event is cleared before the frame goes out.
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            // WaitOne returns false once DelayAnswer milliseconds pass with no signal; that case
            // shows WaitErr. CmdOK appears only when the reply arrives and ParsePacket returns
            // true.
            bool WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (WaitEvent)
            {
                if (ParsePacket()) TslResult.Text = CmdOK;
            }
            else TslResult.Text = WaitErr;
        }

        /// <summary>
        /// Read handlers set BytesWait to the reply struct size and parse only when SendCommand
        /// reports success. A failed send leaves the status text unchanged.
        /// </summary>
        private unsafe void btnWaitRead_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            BytesWait = sizeof(TimeOutAck);
            bool retCmd = SendCommand(UdCmd.UD_RTOUT);
            if (retCmd)
            {
                ParsePacket();
            }
        }

        private unsafe void btnWaitWrite_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdVal snd = new CmdVal();
            snd.Head = new CmdHead();
            BytesWait = sizeof(SndAck);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdVal) - 7);
            snd.Cmd = (ushort)UdCmd.UD_WTOUT;
            sendCmd = UdCmd.UD_WTOUT;
            snd.DIFS = DIF_VAR;
            snd.VIFS = 124;
            // Convert.ToUInt32 throws on empty, non-numeric or negative text, or on values above
            // UInt32.MaxValue. The exception leaves the handler before the frame is sent, with the
            // status text already cleared.
            snd.RecInfo = Convert.ToUInt32(WaitDataBox.Text);
            snd.val1 = Convert.ToUInt32(NoDataBox.Text);
            snd.val2 = Convert.ToUInt32(NoConnectBox.Text);
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 16);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdVal));
            bWaitAnswer = true;
            bool WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (WaitEvent)
            {
                if (ParsePacket()) TslResult.Text = CmdOK;
            }
            else TslResult.Text = WaitErr;
        }

        private unsafe void btnModemRead_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            BytesWait = sizeof(AckModem);
            bool retCmd = SendCommand(UdCmd.UD_RMODEM);
            if (retCmd)
            {
                ParsePacket();
            }
        }

        private unsafe void btnModemWrite_Click(object sender, EventArgs e)
        {
            if (CheckComOpen() == false) return;
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdModem snd = new CmdModem();
            snd.Head = new CmdHead();
            BytesWait = sizeof(SndAck);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdModem) - 7);
            snd.Cmd = (ushort)UdCmd.UD_WMODEM;
            sendCmd = UdCmd.UD_WMODEM;
            snd.DIFS = DIF_VAR;
            snd.VIFS = 124;
            UInt32 Baudrate;
            // Index 0 to 11 selects a rate from 300 up to 256000, for example index 7 gives 19200.
            // Any other index, including -1 when nothing is selected, falls back to 9600.
            switch (ModemSpeedBox.SelectedIndex)
            {
                case 0: Baudrate = 300; break;
                case 1: Baudrate = 600; break;
                case 2: Baudrate = 1200; break;
                case 3: Baudrate = 1800; break;
                case 4: Baudrate = 2400; break;
                case 5: Baudrate = 4800; break;
                case 6: Baudrate = 9600; break;
                case 7: Baudrate = 19200; break;
                case 8: Baudrate = 38400; break;
                case 9: Baudrate = 57600; break;
                case 10: Baudrate = 115200; break;
                case 11: Baudrate = 256000; break;
                default: Baudrate = 9600; break;
            };
            snd.Bdr = Baudrate;
            // Packs five combo box indexes into one byte: interface from bit 5 up, parity in bits
            // 3–4, order in bit 2, data bits in bit 1, stop bits in bit 0. For example, interface
            // 1, parity 2, order 0, data 1 and stop 0 give 32|16|0|2|0 = 50 (0x32). The cast keeps
            // only the low 8 bits.
            snd.Mode = (byte)((ModemItfBox.SelectedIndex << 5) | (ModemParityBox.SelectedIndex << 3) | (ModemOrderBox.SelectedIndex << 2) | (ModemDatBox.SelectedIndex << 1) | ModemStopBox.SelectedIndex);
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 9);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdModem));
            bWaitAnswer = true;
            bool WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (WaitEvent)
            {
                if (ParsePacket()) TslResult.Text = CmdOK;
            }
            else TslResult.Text = WaitErr;
        }

        /// <summary>
        /// Sends three plus signs over whichever link is active. In server mode they go to the
        /// socket, or a warning is shown if it is not connected. Otherwise they go to the COM port,
        /// after which the UI thread sleeps for one second.
        /// </summary>
        private void btnModemExit_Click(object sender, System.EventArgs e)
        {
            byte[] Par = { (byte)'+', (byte)'+', (byte)'+' };
            if (chbServer.Checked == true)
            {
                if (ServSocket.Connected)
                {
                    ServSocket.Send(Par, 3, SocketFlags.None);
                }
                else MessageBox.Show("Не установлено соединение ", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                ComPort.Write(Par, 0, 3);
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Reads two settings one after the other, each with its own reply size. The second request
        /// is sent even when the first fails.
        /// </summary>
        private unsafe void btnRead485_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            BytesWait = sizeof(FlagAck);
            bool retCmd = SendCommand(UdCmd.UD_R485BDR);
            if (retCmd) ParsePacket();
            BytesWait = sizeof(FlagAck);
            retCmd = SendCommand(UdCmd.UD_R485PAUSE);
            if (retCmd) ParsePacket();
        }

        /// <summary>
        /// Writes the RS-485 rate and then the pause as two separate exchanges. The second exchange
        /// is sent even if the first timed out.
        /// </summary>
        private unsafe void btnWrite485_Click(object sender, EventArgs e)
        {
            if (CheckComOpen() == false) return;
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdVal1 snd = new CmdVal1();
            snd.Head = new CmdHead();
            BytesWait = sizeof(FlagAck);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdVal1) - 7);
            snd.Cmd = 0x3102;
            sendCmd = UdCmd.UD_R485BDR;
            snd.DIFS = DIF_VAR;
            snd.VIFS = 124;
            UInt32 Bdr;
            // Same index-to-rate mapping as the modem write: out-of-range indexes give 9600.
            switch(cmbBdr485.SelectedIndex)
            {
                case 0: Bdr = 300; break;
                case 1: Bdr = 600; break;
                case 2: Bdr = 1200; break;
                case 3: Bdr = 1800; break;
                case 4: Bdr = 2400; break;
                case 5: Bdr = 4800; break;
                case 6: Bdr = 9600; break;
                case 7: Bdr = 19200; break;
                case 8: Bdr = 38400; break;
                case 9: Bdr = 57600; break;
                case 10: Bdr = 115200; break;
                case 11: Bdr = 256000; break;
                default: Bdr = 9600; break;
            }
            snd.RecInfo = Bdr;
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 8);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdVal1));
            bWaitAnswer = true;
            bool WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            // Keeps the first exchange's result so that the final success text, with its reset
            // reminder, appears only when both replies parsed.
            bool bdrWritten = false;
            if (WaitEvent) bdrWritten = ParsePacket();
            else TslResult.Text = WaitErr;
            CmdOne snd1 = new CmdOne();
            BytesWait = sizeof(SndAck);
            snd1.Head = SetCommonField(new CmdHead(), sizeof(CmdOne) - 7);
            snd1.Cmd = 0x3104;
            sendCmd = UdCmd.UD_R485PAUSE;
            snd1.DIFS = DIF_VAR;
            snd1.VIFS = 124;
            // Convert.ToUInt16 throws on text outside 0..65535 or on non-numeric text. By this
            // point the rate frame has already been sent and answered.
            snd1.val = Convert.ToUInt16(RSpauseBox.Text);
            snd1.CRC_B2 = WMB_CRC((byte*)&snd1.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd1);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            // bWaitAnswer is not set here: SendCommand raises it on the cable link before it
            // writes, and the network link reads the reply inside SendCommand.
            WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (WaitEvent)
            {
                if (ParsePacket() && bdrWritten) TslResult.Text = CmdOK + "  Не забудьте нажать сброс!";
            }
            else TslResult.Text = WaitErr;
        }


        #region Методы получения SerialNum
        /// <summary>
        /// Clears the device list and shows a wait cursor for the duration of the broadcast
        /// exchange.
        /// </summary>
        private void btnBroad_Click(object sender, EventArgs e)
        {
            if (CheckComOpen() == false) return;
            GarveviaView.Items.Clear();
            GarveviaView.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            SendBroad();
            Cursor.Current = Cursors.Default;
        }

        private unsafe void SendBroad()
        {
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdMsg snd = new CmdMsg();
            snd.Head = new CmdHead();
            BytesWait = sizeof(FlagAck);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdMsg) - 7);
            // IdNum is set to all ones after SetCommonField has filled the header. CRC1 is then
            // computed here over 16 bytes from CI_field, so the header checksum covers the changed
            // IdNum.
            snd.Head.IdNum = UInt32.MaxValue;
            snd.Head.CRC1 = WMB_CRC(&snd.Head.CI_field, 16);
            snd.Cmd = (ushort)UdCmd.UD_BROAD;
            sendCmd = UdCmd.UD_BROAD;
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 2);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdMsg));
            bWaitAnswer = true;
            // The broadcast waits a fixed 300 ms rather than DelayAnswer, and at most one reply is
            // parsed.
            bool WaitEvent = WaitNKE.WaitOne(300);
            if (WaitEvent)
            {
                ParsePacket();
                bWaitAnswer = true;
            }
            bWaitAnswer = false;
        }

        /// <summary>
        /// Copies the first selected device's text into ConfBox, then runs the full read as if its
        /// button had been pressed.
        /// </summary>
        private void GarveviaView_ItemActivate(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            ListView.SelectedIndexCollection indexes = GarveviaView.SelectedIndices;
            ConfBox.Text = GarveviaView.Items[indexes[0]].Text;
            EnableButtons();
            btnMainRead_Click(sender, e);
        }

        /// <summary>
        /// Closes the port if it is open, resets every open-state indicator to closed, and reloads
        /// the list of serial ports.
        /// </summary>
        private void btnScanPort_Click(object sender, System.EventArgs e)
        {
            if (ComPort.IsOpen == true) ComPort.Close();
            portopen = false;
            strOpen.BackColor = Color.Red;
            Tsl1.Text = "Откройте COM-порт";
            btnOpen.Text = "Открыть";
            btnOpen.ForeColor = Color.Black;
            SerialBox.Items.Clear();
            LoadSerialCombo();
        }

        private void btnOpen_Click(object sender, System.EventArgs e)
        {
            OpenPort();
        }

        private void strOpen_Click(object sender, System.EventArgs e)
        {
            btnOpen_Click(sender, e);
        }

        /// <summary>
        /// Toggles the port: an open port is closed and the UI is reset; a closed port is
        /// configured from the form and opened. Either way, server mode is switched off and
        /// bInfRead is cleared, so device info must be read again.
        /// </summary>
        private void OpenPort()
        {
            this.chbServer.Checked = false;
            TslGarvevia.Text = "";
            TslResult.Text = "";
            bInfRead = false;
            if (ComPort.IsOpen == true)
            {
                ComPort.Close();
                portopen = false;
                strOpen.BackColor = Color.Red;
                Tsl1.Text = "Откройте COM-порт";
                btnOpen.Text = "Открыть";
                btnOpen.ForeColor = Color.Black;
                EnableButtons();
            }
            else
            {
                ComPort.PortName = SerialBox.SelectedItem.ToString();
                // When bExRf is set, the rate is fixed at 57600; otherwise cmbI415's text is
                // parsed, and Convert.ToInt32 throws if it is not a number.
                if (bExRf) ComPort.BaudRate = 57600;
                else ComPort.BaudRate = Convert.ToInt32(cmbI415.Text);
                ComPort.DataBits = 8;
                ComPort.StopBits = StopBits.One;
                ComPort.Parity = Parity.None;
                // ReadTimeout is 50 ms and WriteTimeout is 5000 ms. With ReceivedBytesThreshold at
                // 4, SerialPort raises DataReceived only once at least 4 bytes are buffered.
                ComPort.ReadTimeout = 50;
                ComPort.WriteTimeout = 5000;
                ComPort.WriteBufferSize = BufferSize;
                ComPort.ReadBufferSize = BufferSize;
                ComPort.ReceivedBytesThreshold = 4;
                bool portUnauthor = false;
                // Any exception from Open, such as a port in use, removed or misnamed, is caught
                // and reported by the branch below.
                try { ComPort.Open(); }
                catch { portUnauthor = true; }
                if (portUnauthor)
                {
                    strOpen.BackColor = Color.Red;
                    Tsl1.Text = "Невозможно открыть " + ComPort.PortName;
                    MessageBox.Show(this, "Невозможно открыть COM порт.\r\n  Возможно он открыт другим приложением или был извлечен.", "COM порт недоступен", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    portopen = false;
                    EnableButtons();
                }
                else
                {
                    strOpen.BackColor = Color.ForestGreen;
                    Tsl1.Text = ComPort.PortName + " открыт";
                    // SetComDefault runs only after a successful open.
                    SetComDefault();
                    portopen = true;
                    EnableButtons();
                    btnOpen.ForeColor = Color.Red;
                    btnOpen.Text = "Закрыть";
                }
            }
        }

        /// <summary>
        /// Fails only when COM mode is checked and the port is closed. In that case it resets the
        /// UI to the closed state and shows an error. In network mode it always returns true. On
        /// success it clears the status text, and every caller returns when it gets false.
        /// </summary>
        private bool CheckComOpen()
        {
            if(chbComport.Checked == true && ComPort.IsOpen == false)
            { 
                TslResult.Text = "Для совершения операций откройте СОМ порт";
                TslResult.Invalidate();
                MessageBox.Show("Для совершения операций откройте СОМ порт", "СОМ порт закрыт", MessageBoxButtons.OK,MessageBoxIcon.Error);
                portopen = false;
                strOpen.BackColor = Color.Red;
                Tsl1.Text = "Откройте COM-порт";
                btnOpen.Text = "Открыть";
                btnOpen.ForeColor = Color.Black;
                EnableButtons();
                return false;
            }
            else
            {
                TslResult.Text = "";
                TslResult.Invalidate();
                return true;
            }
        }

        private void btnEthOpen_Click(object sender, System.EventArgs e)
        {
            // Copies chbComport into chbServer. When that turns server mode on while the serial
            // port is open, the port is closed and the indicators are reset.
            chbServer.Checked = chbComport.Checked;
            if (ComPort.IsOpen == true && this.chbServer.Checked == true)
            {
                ComPort.Close();
                portopen = false;
                strOpen.BackColor = Color.Red;
                Tsl1.Text = "Откройте COM-порт";
                btnOpen.Text = "Открыть";
                btnOpen.ForeColor = Color.Black;
            }
        }
        #endregion

        #region Методы чтения информации
        /// <summary>
        /// Requires a device number in ConfBox. ReadMainInfo runs first, and only if it succeeds
        /// are the views cleared and the GSM, mode and (when bChannal is set) channel reads run in
        /// that order. EnableButtons runs whether or not the read succeeded.
        /// </summary>
        private void btnMainRead_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            if (ConfBox.Text == "")
            {
                MessageBox.Show("Не введен номер конфигурируемого устройства", "Ошибка параметра", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ConfBox.Focus();
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            bInfRead = ReadMainInfo();
            if (bInfRead)
            {
                ClearAllView();
                TslResult.Text = "";
                TslResult.Invalidate();
                ReadGSM();
                ReadMode();
                if (bChannal) ChanRead();
            }
            Cursor.Current = Cursors.Default;
            EnableButtons();
        }
        #endregion

        /// <summary>
        /// Returns ParsePacket's result after a successful send. Returns false, with WaitErr shown,
        /// when SendCommand fails.
        /// </summary>
        private unsafe bool ReadMainInfo()
        {
            TslGarvevia.Text = "";
            TslGarvevia.Invalidate();
            BytesWait = sizeof(MainAck);
            bool retCmd = SendCommand(UdCmd.UD_RMAIN);
            if (retCmd)
            {
                retCmd = ParsePacket();
            }
            else TslResult.Text = WaitErr;
            return retCmd;
        }

        /// <summary>
        /// BytesWait is not set here, so the value left by the previous command stays in effect.
        /// The frame carries PeriodBox's index as its value.
        /// </summary>
        private unsafe void ReadMode()
        {
            CmdOne snd = new CmdOne();
            snd.Head = new CmdHead();
            snd.Head = SetCommonField(snd.Head, sizeof(CmdOne) - 7);
            snd.Cmd = (ushort)UdCmd.UD_ROMODE;
            sendCmd = UdCmd.UD_ROMODE;
            snd.DIFS = DIF_VAR;
            snd.VIFS = 124;
            snd.val = (ushort)PeriodBox.SelectedIndex;
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            bool WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (WaitEvent)
            {
                if (ParsePacket())
                {
                    // Bit 0 of Flags chooses the mode: 1 checks rbtListen, 0 checks rbtReceive, so
                    // exactly one of the two radio buttons ends up checked.
                    rbtReceive.Checked = ((Flags & 1) != 1);
                    rbtListen.Checked = ((Flags & 1) == 1);
                }
            }
            else TslResult.Text = WaitErr;
        }

        private void btnReadRTC_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            ReadRTC();
        }

        private unsafe void ReadRTC()
        {
            TslResult.Text = "";
            CmdMsg snd = new CmdMsg();
            snd.Head = new CmdHead();
            BytesWait = sizeof(AckTime);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdMsg) - 7);
            snd.Cmd = (ushort)UdCmd.UD_RRTC;
            sendCmd = UdCmd.UD_RRTC;
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 2);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdMsg));
            bWaitAnswer = true;
            // The clock read waits a fixed 2000 ms instead of DelayAnswer.
            bool WaitEvent = WaitNKE.WaitOne(2000);
            bWaitAnswer = false;
            if (WaitEvent) ParsePacket();
            else TslResult.Text = WaitErr;
        }

        private void btnWriteRTC_Click(object sender, System.EventArgs e)
        {
            if (CheckComOpen() == false) return;
            WriteRTC();
        }

        /// <summary>
        /// Sends the literal command 0x0082, but sets sendCmd and BytesWait exactly as ReadRTC
        /// does.
        /// </summary>
        private unsafe void WriteRTC()
        {
            TslResult.Text = "";
            CmdTime snd = new CmdTime();
            snd.Head = new CmdHead();
            BytesWait = sizeof(AckTime);
            snd.Head = SetCommonField(snd.Head, sizeof(CmdTime) - 7);
            snd.Cmd = 0x0082;
            sendCmd = UdCmd.UD_RRTC;
            snd.DIFS = DIF_VAR;
            snd.VIFS = 124;
            DateTime time;
            // With sync checked, the current local time is shifted by
            // Timezone[UTCBox.SelectedIndex] hours. For example, an entry of 3 turns 10:00 into
            // 13:00. Otherwise the picker's value is used.
            if (SynkCheck.Checked)
            {
                time = DateTime.Now;
                time=time.AddHours(Timezone[UTCBox.SelectedIndex]);
            }
            else time = DatTimePick.Value;
            // Year is stored as 16 bits and the other parts as single bytes. The checksum covers
            // 13 bytes from Cmd.
            snd.year = (UInt16)time.Year;
            snd.month = (Byte)time.Month;
            snd.day = (Byte)time.Day;
            snd.hour = (Byte)time.Hour;
            snd.minute = (Byte)time.Minute;
            snd.second = (Byte)time.Second;
            Byte DayOfWeek = (Byte)time.DayOfWeek;
            // .NET numbers Sunday as 0; it is mapped to 7, so the device receives 1 for Monday
            // through 7 for Sunday.
            if (DayOfWeek == 0) DayOfWeek = 7;
            snd.dayofweek = DayOfWeek;
            snd.report = 0;
            snd.CRC_B2 = WMB_CRC((byte*)&snd.Cmd, 13);
            WaitNKE.Reset();
            sndmsg = Serialize(snd);
            SendCommand(sndmsg, 0, sizeof(CmdTime));
            bWaitAnswer = true;
            bool WaitEvent = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (WaitEvent) ParsePacket();
            else TslResult.Text = WaitErr;
        }

        /// <summary>
        /// Designer components are disposed only when disposing is true. The base Form is disposed
        /// in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
