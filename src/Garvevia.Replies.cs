/*
 * Decodes replies from the device and sends single command frames for the Garvevia form. Each
 * sender fills a frame, records the command in sendCmd, resets WaitNKE, sends the frame and blocks
 * on WaitNKE for DelayAnswer. When WaitNKE is signalled, ParsePacket reads ComBuf. It picks the
 * reply struct by switching on sendCmd rather than on any field in the reply, then copies the
 * values into form controls or into shared fields such as Flags, TDevice, IDevice, DevIndex and
 * bEOF, which callers like MoveToMain read afterwards. sendCmd must therefore be set before a
 * frame goes out and stay unchanged until parsing ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using iptb;
using System.IO.Ports;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        #region 03.00 СЕРВИСНЫЕ Методы

        #region Helpers

        /// <summary>
        /// Validates the reply held in ComBuf against the last command sent and applies it to the
        /// form. It returns true and sets bParseTrue only when the header checks pass and sendCmd
        /// has a case below. Unknown commands and rejected headers return false.
        /// </summary>
        unsafe bool ParsePacket()
        {
            // Cleared first so that every early return below leaves bParseTrue false. Only the
            // final lines set it back to true.
            bParseTrue = false;

            // A true result from CheckPaketCRC rejects the packet, except after UD_RDEV, whose
            // reply goes on to be decoded either way.
            if (CheckPaketCRC() && sendCmd != UdCmd.UD_RDEV)
                return false;
            // The common header is decoded once here. It feeds the address check below and
            // supplies the device id that the UD_BROAD case lists.
            AckHead ack = Deserialize<AckHead>(ComBuf);
            // Except for broadcast and UD_TVAL, a reply is accepted only when all of these hold:
            // AccNum is 0 or equals sendAccNum, C_field is 0, and IdNum equals the BCD form of the
            // number typed in ConfBox. A reply from any other device is rejected.
            if (sendCmd != UdCmd.UD_BROAD && sendCmd != UdCmd.UD_TVAL)
                if ((ack.AccNum != 0 && ack.AccNum != sendAccNum) ||
                    ack.link.C_field != 0 || ack.link.IdNum != TextToBCD(ConfBox.Text)) return false;

            // The branch is chosen by the command that was sent, not by anything in the reply. A
            // reply that arrives after sendCmd has changed is decoded with the wrong struct.
            switch (sendCmd)
            {
                case UdCmd.UD_TVAL:
                    {
                        // RecInfo equal to uint.MaxValue is the only case that changes the port
                        // speed, through SetComBaudRate(4), before the record is saved.
                        if (RecInfo == uint.MaxValue)
                        {
                            SetComBaudRate(4);
                        }
                        // RecLength takes whatever SaveDownloadRecord returns. This case also
                        // leaves TslResult alone, because the code after the switch skips UD_TVAL.
                        RecLength = SaveDownloadRecord();
                        break;
                    }
                case UdCmd.UD_RMAIN:
                    {
                        // Copies the main device description into the form's fields before the
                        // build date is derived from BuildNum.
                        MainAck mainAck = Deserialize<MainAck>(ComBuf);
                        Device = mainAck.Device;
                        Version = mainAck.Version;
                        SoftId = mainAck.SoftID;
                        BuildNum = mainAck.BuildNum;
                        // BuildNum packs the build date: bits 0-4 hold the year offset from 2000,
                        // bits 5-9 the month, and the upper bits the day, shifted right by
                        // 10. For example, a year field of 19 gives 2019.
                        UInt16 year = (UInt16)((UInt16)(BuildNum & 0x1F) + 2000);
                        // The month uses 5 bits and the day 6 bits, so month values up to 31 and
                        // day values up to 63 can come out. Values that are not valid dates are
                        // caught below.
                        UInt16 month = (UInt16)((UInt16)(BuildNum & 0x3E0) >> 5);
                        UInt16 day = (UInt16)((UInt16)(BuildNum & 0xFC00) >> 10);
                        try
                        {
                            // Example: BuildNum 0x7CF3 gives year 0x13 + 2000 = 2019, month (0xE0
                            // >> 5) = 7 and day (0x7C00 >> 10) = 31, which is 31.07.2019. That
                            // date falls after the cutoff, so the channel group is shown.
                            DateTime dt = new DateTime(year, month, day);
                            DateTime channelCutoff = new DateTime(2018, 7, 31);
                            // The comparison is strict, so a build dated exactly 31.07.2018 hides
                            // the group and sets bChannal to false.
                            if (dt > channelCutoff)
                            {
                                groupBox30.Visible = bChannal = true;
                            }
                            else
                            {
                                groupBox30.Visible = bChannal = false;
                            }
                        }
                        catch (Exception)
                        {

                            // An impossible date makes the DateTime constructor throw. The error
                            // box appears, bChannal and groupBox30 keep their earlier state, and
                            // the rest of the case still runs.
                            MessageBox.Show("Ошибка даты версии ПО", "ОШИБКА", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                        Hourtime = mainAck.Time;
                        // Shows the high and low bytes of Device as two hex pairs. For example,
                        // 0x0A03 shows as "0A.03".
                        EditBox.Text = String.Format("{0:X2}.{1:X2}", (byte)((Device & 0xff00) >> 8), (byte)(Device & 0xff));
                        // Shows the decoded day, month and year even when they failed to form a
                        // valid date above.
                        VersBox.Text = String.Format("{0:D2}.{1:D2}.{2:D4}", day, month, year);
                        SoftBox.Text = String.Format("0x{0:X4}", Version);
                        TslGarvevia.Text = string.Format("Гермес  Зав. № {0:X}           ", mainAck.Head.link.IdNum);
                        btnOldLoad.Visible = true;
                        btnLoadProg.Visible = false;
                        if (Device != 0)
                            SetChkBoxItf(Device);
                        // The additional server group is enabled only for Version 0x09 or higher.
                        grpBoxAdditionalServer.Enabled = Version >= 0x09 ? true : false;
                        break;
                    }
                case UdCmd.UD_RRTC:
                    {
                        AckTime ackTime = Deserialize<AckTime>(ComBuf);
                        int year = ackTime.year, month = ackTime.month, day = ackTime.day,
                            hour = ackTime.hour, min = ackTime.minute, sec = ackTime.second;
                        // If the RTC fields do not form a valid date, the picker shows the PC's
                        // current time instead, after the error box is closed.
                        DateTime dt = new DateTime();
                        try
                        {
                            dt = new DateTime(year, month, day, hour, min, sec);
                        }
                        catch
                        {
                            string curErr = string.Format("Ошибка счетчика реального времени\r\nДень: {0}" +
                                ", Месяц: {1}, Год: {2}, Час: {3}, Мин: {4}, Сек: {5}", day, month, year, hour, min, sec);
                            MessageBox.Show(curErr, "ОШИБКА RTC", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            dt = DateTime.Now;
                        }
                        DatTimePick.Value = dt;
                        break;
                    }
                case UdCmd.UD_RDOM:
                    {
                        StringAck stringAck = Deserialize<StringAck>(ComBuf);
                        // The flags byte sets the domain box colour: OK is green, WARNING is
                        // yellow, ERROR is orange, and any other value gives the default window
                        // colour.
                        ServerState serverState = (ServerState)stringAck.flags;
                        switch (serverState)
                        {
                            case ServerState.SERVER_STATE_OK:
                                DomainBox.BackColor = Color.Lime;
                                break;
                            case ServerState.SERVER_STATE_WARNING:
                                DomainBox.BackColor = Color.Yellow;
                                break;
                            case ServerState.SERVER_STATE_ERROR:
                                DomainBox.BackColor = Color.Orange;
                                break;
                            default:
                                DomainBox.BackColor = System.Drawing.SystemColors.Window;
                                break;
                        }
                        string str = GetStringFromStringAck();
                        // The reply has the form "host;port". fields[1] throws
                        // IndexOutOfRangeException if the string has no ';'.
                        string[] fields = str.Split(';');
                        DomainBox.Text = fields[0];
                        RemotePortBox.Text = fields[1];
                        break;
                    }
                case UdCmd.UD_RDOM_ADD:
                    {
                        StringAck stringAck = Deserialize<StringAck>(ComBuf);
                        ServerState serverState = (ServerState)stringAck.flags;
                        switch (serverState)
                        {
                            case ServerState.SERVER_STATE_OK:
                                DomainAddBox.BackColor = Color.Lime;
                                break;
                            case ServerState.SERVER_STATE_WARNING:
                                DomainAddBox.BackColor = Color.Yellow;
                                break;
                            case ServerState.SERVER_STATE_ERROR:
                                DomainAddBox.BackColor = Color.Orange;
                                break;
                            default:
                                DomainAddBox.BackColor = System.Drawing.SystemColors.Window;
                                break;
                        }
                        string str = GetStringFromStringAck();
                        // Same "host;port" split as the main server, so a reply without ';' throws
                        // here as well.
                        string[] fields = str.Split(';');
                        DomainAddBox.Text = fields[0];
                        RemoteAddPortBox.Text = fields[1];
                        break;
                    }
                case UdCmd.UD_RSQR:
                    {
                        string str = GetStringFromStringAck();
                        // This case appends to DomainBox instead of replacing its text, so it
                        // expects UD_RDOM to have filled in the host first. It adds a '/' unless
                        // the path already starts with one. An empty string throws at str[0].
                        if (str[0] != '/')
                            DomainBox.Text += "/";
                        string[] fields = str.Split(';');
                        DomainBox.Text += fields[0];
                        PinBox.Text = fields[1];
                        break;
                    }
                case UdCmd.UD_RSQR_ADD:
                    {
                        string str = GetStringFromStringAck();
                        if (str[0] != '/')
                            DomainAddBox.Text += "/";
                        string[] fields = str.Split(';');
                        DomainAddBox.Text += fields[0];
                        // The second field checks the additional server box only when it is
                        // exactly "1". Any other text unchecks it.
                        chkUseAdditionalSrv.Checked = (fields[1] == "1");
                        break;
                    }
                case UdCmd.UD_RAPN:
                    {
                        string str = GetStringFromStringAck();
                        // Expects "name;login;password". Fewer than three fields throws when
                        // fields[1] or fields[2] is read.
                        string[] fields = str.Split(';');
                        apn_name.Text = fields[0];
                        apn_login.Text = fields[1];
                        apn_pass.Text = fields[2];
                        break;
                    }
                case UdCmd.UD_RPERIOD:
                case UdCmd.UD_RGSM:
                case UdCmd.UD_ROMODE:
                case UdCmd.UD_RRFLEN:
                case UdCmd.UD_WID:
                case UdCmd.UD_WPERIOD:
                case UdCmd.UD_WGSM:
                case UdCmd.UD_WMLIST:
                case UdCmd.UD_DMLIST:
                case UdCmd.UD_CMLIST:
                case UdCmd.UD_WDOM:
                case UdCmd.UD_WDOM_ADD:
                case UdCmd.UD_WSQR:
                case UdCmd.UD_WSQR_ADD:
                case UdCmd.UD_WAPN:
                case UdCmd.UD_WPOST:
                case UdCmd.UD_WILIST:
                case UdCmd.UD_DTLIST:
                case UdCmd.UD_DILIST:
                case UdCmd.UD_DLINK:
                case UdCmd.UD_CJOURNAL:
                case UdCmd.UD_WRFLEN:
                case UdCmd.UD_WLINK:
                case UdCmd.UD_TRANS:
                case UdCmd.UD_REQ:
                case UdCmd.UD_CTLIST:
                case UdCmd.UD_CILIST:
                case UdCmd.UD_PLSTART:
                case UdCmd.UD_PLLOAD:
                case UdCmd.UD_WOMODE:
                case UdCmd.UD_WISENS_MUL:
                case UdCmd.UD_READF:
                case UdCmd.UD_RESETF:
                case UdCmd.UD_SETF:
                case UdCmd.UD_TRANS_ONLY:
                case UdCmd.UD_RD_ALL_SERIAL:
                case UdCmd.UD_MEAS:
                case UdCmd.UD_LSERVER:
                case UdCmd.UD_WETH:
                case UdCmd.UD_WETHREM:
                case UdCmd.UD_SPROT:
                case UdCmd.UD_RCHAN:
                case UdCmd.UD_WCHAN:
                case UdCmd.UD_RPROT:
                case UdCmd.UD_RESET:
                case UdCmd.UD_TMEM:
                case UdCmd.UD_TGSM:
                case UdCmd.UD_RALL:
                case UdCmd.UD_TETH:
                case UdCmd.UD_TCAN:
                case UdCmd.UD_T232:
                case UdCmd.UD_T485:
                case UdCmd.UD_GSMRSSI:
                case UdCmd.UD_RNMODE:
                case UdCmd.UD_WNMODE:
                case UdCmd.UD_WMODEM:
                case UdCmd.UD_WRCFR:
                case UdCmd.UD_WTOUT:
                    {
                        // Every write and test command shares this reply. Its Flags value is
                        // stored in the form-wide Flags field, where callers such as MoveToMain
                        // read it after ParsePacket returns.
                        SndAck sndAck = Deserialize<SndAck>(ComBuf);
                        Flags = sndAck.Flags;
                        // Only the exact value 0x80008000 produces the warning that the device is
                        // busy transmitting over GSM. Other values are stored without any message.
                        if (Flags == 0x80008000)
                        {
                            MessageBox.Show("Команда не может быть выполнена, так как устройство находится в процессе передачи по каналу GSM.\r\nДождитесь окончания или прервите передачу"
                            , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                    }
                case UdCmd.UD_RISENS_MUL:
                    {
                        SndAck sndAck = Deserialize<SndAck>(ComBuf);
                        Single val = 0;
                        // The four bytes of Flags are reinterpreted as an IEEE 754 float, not
                        // converted numerically. For example, Flags 0x3F800000 shows as 1.
                        MemCpy((byte*)&val, (byte*)&sndAck.Flags, 4);
                        ImulBox.Text = val.ToString();
                        break;
                    }
                case UdCmd.UD_RISENS:
                    {
                        SndAck sndAck = Deserialize<SndAck>(ComBuf);
                        Single val = 0;
                        MemCpy((byte*)&val, (byte*)&sndAck.Flags, 4);
                        IresBox.Text = val.ToString();
                        break;
                    }
                case UdCmd.UD_RPOST:
                    {
                        PostAck postAck = Deserialize<PostAck>(ComBuf);
                        // The low 6 bits hold the period, so it ranges from 0 to 63.
                        int period = postAck.time & 0x3F; // period у прибора в минутах
                        POSTBox.Text = period.ToString();
                        // Bits 6-7 become the frequency index 0-3. For example, time 0x4F gives a
                        // period of 15 and index 1.
                        int freq = (postAck.time & 0xC0) >> 6;
                        FreqBox.SelectedIndex = freq;
                        break;
                    }
                case UdCmd.UD_RMLIST:
                case UdCmd.UD_RTLIST:
                case UdCmd.UD_RLINK:  // ListAck
                    {
                        ListAck lack = Deserialize<ListAck>(ComBuf);
                        // Flags 26 marks the end of the list by setting bEOF, but the record
                        // fields below are still copied from this reply.
                        if (lack.fack.Flags == 26)
                            bEOF = true;
                        TDevice.Device = lack.Device;
                        TDevice.RecFlags = lack.RecFlags;
                        TDevice.RSSI = lack.RSSI;
                        TDevice.Index = lack.index;
                        TDevice.result = (Byte)lack.fack.Flags;
                        DevIndex = (short)lack.index;
                        break;
                    }
                case UdCmd.UD_RILIST: // ItfListAck
                    {
                        ItfListAck ilack = Deserialize<ItfListAck>(ComBuf);
                        // An end-of-list flag or an index above 512 sets bEOF and skips the copy,
                        // leaving IDevice and DevIndex as they were. The method still returns
                        // true.
                        if (ilack.fl.Flags == 26 || ilack.index > 512)
                        {
                            bEOF = true; break;
                        }
                        DevIndex = (short)ilack.index;
                        IDevice.dev_type = ilack.dev_type;
                        IDevice.itf_type = ilack.itf_type;
                        IDevice.net_adr = ilack.net_adr;
                        IDevice.uart_bdr = ilack.uart_bdr;
                        IDevice.serial = ilack.serial;
                        IDevice.Man = ilack.Man;
                        IDevice.Version = ilack.Version;
                        IDevice.result = (Byte)ilack.fl.Flags;
                        break;
                    }
                case UdCmd.UD_RRFP:
                    {
                        // The OK status is set here before decoding. The code after the switch
                        // sets it again.
                        TslResult.Text = CmdOK;
                        TslResult.Invalidate();
                        AckRF rfack = Deserialize<AckRF>(ComBuf);
                        // The raw Carrier value is scaled by 1 / 2.5206146 for display. For
                        // example, 1000 shows as about 396.73, and RfBox shows the raw value in
                        // hex.
                        RfFreqBox.Text = ((float)rfack.Carrier / 2.5206146f).ToString();
                        RfBox.Text = string.Format("{0:X}", rfack.Carrier);
                        ChannalBox.Text = (rfack.Channel).ToString();
                        PATBox.Text = (rfack.PAValue).ToString();
                        RxAttenBox.SelectedIndex = rfack.RXAtten;
                        DVGABox.SelectedIndex = rfack.DVGA;
                        TAmpBox.SelectedIndex = rfack.Amplitude;
                        ThresBox.Text = rfack.Thresold.ToString();
                        LNABox.SelectedIndex = rfack.LNA;
                        break;
                    }
                case UdCmd.UD_RETH:
                    {
                        EthAck ethAck = Deserialize<EthAck>(ComBuf);
                        // A zero address is shown as "..." instead of being converted.
                        IpAddressBox.Text = ethAck.my_ip == 0 ? "..." : LongToIP(ethAck.my_ip);
                        IpMaskBox.Text = ethAck.ip_subnet == 0 ? "..." : LongToIP(ethAck.ip_subnet);
                        IpGatewayBox.Text = ethAck.ip_gateway == 0 ? "..." : LongToIP(ethAck.ip_gateway);
                        ipTextBox1.Text = ethAck.ip_server == 0 ? "..." : LongToIP(ethAck.ip_server);
                        PreferredBox.Text = ethAck.ip_dns == 0 ? "..." : LongToIP(ethAck.ip_dns);
                        // Each zero field also selects the automatic option of its radio pair, and
                        // each non-zero field selects the manual one.
                        if (ethAck.my_ip == 0)
                            rbtIPAuto.Checked = true;
                        else
                            rbtIPAddress.Checked = true;
                        if (ethAck.ip_dns == 0)
                            rbtAutoDNS.Checked = true;
                        else
                            rbtHandDNS.Checked = true;
                        if (ethAck.ip_server == 0)
                            rbtDNSIP.Checked = true;
                        else
                            rbtHandIP.Checked = true;
                        break;
                    }
                case UdCmd.UD_MYIP:
                    {
                        MyIpEthAck ethAck = Deserialize<MyIpEthAck>(ComBuf);
                        lblMyIp.Text = ethAck.my_ip == 0 ? "IP: -" : "IP: " + LongToIP(ethAck.my_ip);
                        lblMyMask.Text = ethAck.ip_subnet == 0 ? "Маска: -" : "Маска: " + LongToIP(ethAck.ip_subnet);
                        lblMyGetway.Text = ethAck.ip_gateway == 0 ? "Шлюз: -" : "Шлюз: " + LongToIP(ethAck.ip_gateway);
                        lblMyDns.Text = ethAck.ip_dns == 0 ? "DNS: -" : "DNS: " + LongToIP(ethAck.ip_dns);
                        lblMyServer.Text = ethAck.ip_server == 0 ? "Сервер: -" : "Сервер: " + LongToIP(ethAck.ip_server);
                        lblMyMac.Text = "MAC: ";
                        // Writes the first five MAC bytes as two hex digits, each followed by ':',
                        // then the sixth byte without a separator, for example "MAC:
                        // 00:1A:2B:3C:4D:5E".
                        for (int i = 0; i < 5; i++)
                            lblMyMac.Text += String.Format("{0:X2}", ethAck.mac[i]) + ":";
                        lblMyMac.Text += String.Format("{0:X2}", ethAck.mac[5]);
                        break;
                    }
                case UdCmd.UD_RETHREM:
                    {
                        EthRemCtrlAck ethAck = Deserialize<EthRemCtrlAck>(ComBuf);
                        RemotIpTextBox.Text = LongToIP((long)ethAck.ip_rem_ctrl);
                        RemoteCtrlPortBox.Text = ethAck.port_rem_ctrl.ToString();
                        break;
                    }
                case UdCmd.UD_PWREAD:
                    {
                        VPwrAck power = Deserialize<VPwrAck>(ComBuf);
                        tbVOuter.Text = power.VPwr.ToString();
                        // Outer supply: values below 7000 or above 24000 show red, 7000 to 8999
                        // yellow, and 9000 to 24000 green.
                        if (power.VPwr < 7000 || power.VPwr > 24000)
                            tbVOuter.BackColor = Color.Red;
                        else if (power.VPwr < 9000)
                            tbVOuter.BackColor = Color.Yellow;
                        else
                            tbVOuter.BackColor = Color.Lime;

                        tbVAccum.Text = power.VBat.ToString();
                        // Battery: below 3000 shows red, 3000 to 3299 yellow, and 3300 or more
                        // green.
                        if (power.VBat < 3000)
                            tbVAccum.BackColor = Color.Red;
                        else if (power.VBat < 3300)
                            tbVAccum.BackColor = Color.Yellow;
                        else
                            tbVAccum.BackColor = Color.Lime;

                        tbVGSM.Text = power.VGsm.ToString();
                        // The GSM supply is green only strictly between 3600 and 4500, and yellow
                        // otherwise, with no red state.
                        tbVGSM.BackColor = (power.VGsm > 3600) && (power.VGsm < 4500) ? Color.Lime : Color.Yellow;
                        break;
                    }
                case UdCmd.UD_RDEV:
                    {
                        StringAck stringAck = Deserialize<StringAck>(ComBuf);
                        Flags = 1;
                        // An empty string (strsize 0) counts as a reply from the device. Flags is
                        // set to 1 in either case.
                        RDEV_res = stringAck.strsize == 0 ? true : false;
                        SetTslResult(RDEV_res ? "Получен ответ от прибора" : "Прибор не отвечает");
                        break;
                    }
                case UdCmd.UD_BROAD:
                    {
                        // The header for this reply was already decoded into ack above, so
                        // clearing the first 35 bytes does not lose the id that is listed below.
                        Array.Clear(ComBuf, 0, 35);
                        // Set back to true so that more broadcast replies can be received after
                        // this one.
                        bWaitAnswer = true;
                        // Each reply adds a row with the device id as 8 hex digits. Duplicate
                        // replies add duplicate rows.
                        ListViewItem itemDev = new ListViewItem(String.Format("{0:X8}", ack.link.IdNum));
                        GarveviaView.Items.Add(itemDev);
                        if (chbServer.Checked)
                        {
                            ConfBox.Text = itemDev.Text;
                            EnableButtons();
                        }
                        break;
                    }
                case UdCmd.UD_RMODEM:
                    {
                        AckModem modem = Deserialize<AckModem>(ComBuf);
                        // Maps the speed in Flags to list positions 0-11, from 300 to 256000.
                        switch(modem.Head.Flags)
                        { 
                            case 300:
                            ModemSpeedBox.SelectedIndex=0;
                            break;
                            case 600:
                            ModemSpeedBox.SelectedIndex=1;
                            break;
                            case 1200:
                            ModemSpeedBox.SelectedIndex=2;
                            break;
                            case 1800:
                            ModemSpeedBox.SelectedIndex=3;
                            break;
                            case 2400:
                            ModemSpeedBox.SelectedIndex=4;
                            break;
                            case 4800:
                            ModemSpeedBox.SelectedIndex=5;
                            break;
                            case 9600:
                            ModemSpeedBox.SelectedIndex=6;
                            break;
                            case 19200:
                            ModemSpeedBox.SelectedIndex=7;
                            break;
                            case 38400:
                            ModemSpeedBox.SelectedIndex=8;
                            break;
                            case 57600:
                            ModemSpeedBox.SelectedIndex=9;
                            break;
                            case 115200:
                            ModemSpeedBox.SelectedIndex=10;
                            break;
                            case 256000:
                            ModemSpeedBox.SelectedIndex=11;
                            break;
                            default:
                            // Any speed not in the table selects position 6, the same as 9600.
                            ModemSpeedBox.SelectedIndex=6;
                            break;
                            
                        }
                        // Mode bits: 5-6 interface, 3-4 parity, 2 order, 1 data bits, 0 stop bits.
                        // For example, Mode 0x2D gives interface 1, parity 1, order 1, data 0 and
                        // stop 1.
                        ModemItfBox.SelectedIndex=(modem.Mode & 0x60)>>5;
                        ModemParityBox.SelectedIndex=(modem.Mode & 0x18)>>3;
                        ModemOrderBox.SelectedIndex=(modem.Mode & 0x04)>>2;
                        ModemDatBox.SelectedIndex=(modem.Mode & 0x02)>>1;
                        ModemStopBox.SelectedIndex=(modem.Mode & 0x01);
                        break;
                    }
                case UdCmd.UD_R485BDR:
                    {
                        FlagAck bitrate = Deserialize<FlagAck>(ComBuf);
                        switch (bitrate.Flags)
                        {
                            case 300:
                                cmbBdr485.SelectedIndex = 0;
                                break;
                            case 600:
                                cmbBdr485.SelectedIndex = 1;
                                break;
                            case 1200:
                                cmbBdr485.SelectedIndex = 2;
                                break;
                            case 1800:
                                cmbBdr485.SelectedIndex = 3;
                                break;
                            case 2400:
                                cmbBdr485.SelectedIndex = 4;
                                break;
                            case 4800:
                                cmbBdr485.SelectedIndex = 5;
                                break;
                            case 9600:
                                cmbBdr485.SelectedIndex = 6;
                                break;
                            case 19200:
                                cmbBdr485.SelectedIndex = 7;
                                break;
                            case 38400:
                                cmbBdr485.SelectedIndex = 8;
                                break;
                            case 57600:
                                cmbBdr485.SelectedIndex = 9;
                                break;
                            case 115200:
                                cmbBdr485.SelectedIndex = 10;
                                break;
                            case 256000:
                                cmbBdr485.SelectedIndex = 11;
                                break;
                            default:
                                // Unlike the modem table, an unknown RS-485 speed falls back to
                                // position 9, which is 57600.
                                cmbBdr485.SelectedIndex = 9;
                                break;
                        }
                        break;
                    }
                case UdCmd.UD_R485PAUSE:
                    {
                        FlagAck rs485offtime = Deserialize<FlagAck>(ComBuf);
                        RSpauseBox.Text = rs485offtime.Flags.ToString();
                        break;
                    }
                case UdCmd.UD_RTOUT:
                    {
                        TimeOutAck timeOutAck = Deserialize<TimeOutAck>(ComBuf);
                        WaitDataBox.Text = timeOutAck.WaitData.ToString();
                        NoDataBox.Text = timeOutAck.NoData.ToString();
                        NoConnectBox.Text = timeOutAck.NoConnect.ToString();
                        break;
                    }
                default:
                    {
                        // Commands with no case here leave bParseTrue false and return false.
                        TslResult.Text = CmdUnknown;
                        return false;
                    }
            } /*endswitch(sendCmd);*/

            #endregion

            // UD_TVAL and UD_RDEV keep the status text set in their own cases. Every other
            // accepted reply ends with the OK status.
            if (sendCmd != UdCmd.UD_TVAL && sendCmd != UdCmd.UD_RDEV)
            {
                TslResult.Text = CmdOK;
                TslResult.Invalidate();
            }
            bParseTrue = true;
            return true;
        }


       


        #endregion

        #region Servise methods


        public static string LongToIP(long longIP)
        {
            string ipString = String.Empty;
            for (int i = 0; i < 4; ++i)
            {
                // The division by 256^(3-i) is done in double and truncated to int. The
                // subtraction then leaves the lower bytes for the next loop pass.
                int part = (int)(longIP / Math.Pow(256, (3 - i)));
                longIP = (long)(longIP - part * Math.Pow(256, (3 - i)));
                if (i == 0)
                    ipString += part.ToString();
                else
                    ipString += "." + part.ToString();
            }
            return ipString;
        }

        /// <summary>
        /// Copies num bytes one at a time. The caller must make sure both pointers have at least
        /// num bytes, and num 0 copies nothing.
        /// </summary>
        unsafe public void MemCpy(byte* destptr, byte* srcptr, UInt16 num)
        {
            for (int i = 0; i < num; ++i)
                destptr[i] = srcptr[i];
            return;
        }


        #endregion

        #region 03.01 Методы протокола обмена МБ ББ. Кадры - ЗАПРОС КОМАНДЫ. Класс CmdRequest

        /// <summary>
        /// Sends a command that has no argument and waits for its reply. On a signal, ParsePacket
        /// decodes it; on a timeout, only the WaitErr status is set.
        /// </summary>
        unsafe private void SendCmdRequest(UdCmd command)
        {
            CmdRequest cmd = new CmdRequest();
            // The length field is the struct size minus 7, the same rule every frame builder in
            // this code uses.
            cmd.Head = SetCommonField(new CmdHead(), sizeof(CmdRequest) - 7);
            cmd.Cmd = (ushort)command;
            // Set before sending because ParsePacket picks its decoder from sendCmd.
            sendCmd = command;
            // The CRC covers only the 2 command bytes.
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 2);
            // Resetting before the send keeps an earlier signal from ending the wait early.
            WaitNKE.Reset();
            sndmsg = Serialize<CmdRequest>(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdRequest));
            bWaitAnswer = true;
            // Blocks the calling thread for at most DelayAnswer. bWaitAnswer is raised only for
            // the length of this wait.
            Boolean rc = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (rc)
            {
                // The result of ParsePacket does not change what happens next, since the method
                // returns either way.
                if (ParsePacket())
                    return;
            }
            else
                TslResult.Text = WaitErr;
        }

        #endregion
        #region 03.02 Методы протокола обмена МБ ББ. Кадры - ЗАПИСЬ ПАРАМ. Класс CmdOne

        /// <summary>
        /// Writes the operating mode with a one-value frame: 0 when the receive option is checked,
        /// 1 otherwise. The reply is decoded through the shared SndAck case.
        /// </summary>
        unsafe void WriteMode()
        {
            CmdOne cmd = new CmdOne();
            CmdHead hd = new CmdHead();

            // BytesWait is set to the size of the SndAck reply before the frame is sent.
            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(hd, sizeof(CmdOne) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_WOMODE;
            sendCmd = UdCmd.UD_WOMODE;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 124;
            cmd.val = Convert.ToUInt16(rbtReceive.Checked ? 0 : 1);
            // The CRC covers 6 bytes starting at Cmd.
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, (uint)7 - 1);
            WaitNKE.Reset();
            sndmsg = Serialize<CmdOne>(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            Boolean rc = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (rc)
            {
                ParsePacket();
            }
            else
                TslResult.Text = WaitErr;
            return;
        }

        /// <summary>
        /// Turns receiving of all packets on (1) or off (0) from the check box, using the same
        /// frame layout as WriteMode.
        /// </summary>
        unsafe void ReceptAll()
        {
            CmdOne cmd = new CmdOne();
            CmdHead hd = new CmdHead();

            BytesWait = sizeof(SndAck);
            cmd.Head = SetCommonField(hd, sizeof(CmdOne) - 7);
            cmd.Cmd = (ushort)UdCmd.UD_RALL;
            sendCmd = UdCmd.UD_RALL;
            cmd.DIFS = DIF_VAR;
            cmd.VIFS = 124;
            cmd.val = Convert.ToUInt16(chkReceptAll.Checked ? 1 : 0);
            cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, (uint)7 - 1);
            WaitNKE.Reset();
            sndmsg = Serialize<CmdOne>(cmd);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            Boolean rc = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            // A reply that arrives is not passed to ParsePacket. Flags, bParseTrue and the status
            // text are left unchanged, and only a timeout writes to the status.
            if (rc)
            {
            }
            else
                TslResult.Text = WaitErr;
            return;
        }
        #endregion
        #region 03.03 Методы протокола обмена МБ ББ. Кадры - ЛОГИРОВАНИЕ. Класс DiagRequest

        /// <summary>
        /// Queues the current RF buffer for logging when logging is checked. The 300-byte record
        /// starts with a 9-byte timestamp (year and milliseconds as two little-endian bytes, then
        /// month, day, hour, minute and second), and bytes 289-299 stay zero.
        /// </summary>
        private void RfOut()
        {
            if (!chkLog.Checked) return;
            // A new buffer is made on each call, so queued records never share memory.
            byte[] DateBuf = new byte[300];
            var dt = DateTime.Now;
            DateBuf[0] = (byte)(dt.Year & 0xFF);
            DateBuf[1] = (byte)((dt.Year & 0xFF00) >> 8);
            DateBuf[2] = (byte)(dt.Month & 0xFF);
            DateBuf[3] = (byte)(dt.Day & 0xFF);
            DateBuf[4] = (byte)(dt.Hour & 0xFF);
            DateBuf[5] = (byte)(dt.Minute & 0xFF);
            DateBuf[6] = (byte)(dt.Second & 0xFF);
            DateBuf[7] = (byte)(dt.Millisecond & 0xFF);
            DateBuf[8] = (byte)((dt.Millisecond & 0xFF00) >> 8);
            // Copies the first 280 bytes of RfBuf to offset 9. RfBuf shorter than that makes
            // Array.Copy throw.
            Array.Copy(RfBuf, 0, DateBuf, 9, 280);
            workerObject.msgQueue.Enqueue(DateBuf);
        }

        /// <summary>
        /// Appends text to the log view, but only while logging is checked.
        /// </summary>
        public void RfOut(string str)
        {
            if (chkLog.Checked)
                RfView.AppendText(str);
        }

        #endregion
        #region 03.09 Методы протокола обмена МБ ББ. ПОЛНАЯ табуляРАЗА. Классы CmdDevice+ListDev, ListAck.

        /// <summary>
        /// Returns the text of the slave row at index. An index out of range throws.
        /// </summary>
        public string GetSlaveID(int index)
        {
            return SlaveView.Items[index].Text;
        }

        /// <summary>
        /// Sends UD_DTLIST once for each selected temporary list entry, using the Index stored in
        /// the row's TempDev tag. The command and header structs are reused across passes.
        /// </summary>
        unsafe private void DeleteFromTempList()
        {
            CmdOne cmd = new CmdOne();
            CmdHead hd = new CmdHead();
            foreach (int n in TempView.SelectedIndices)
            {
                BytesWait = sizeof(SndAck);
                TslResult.Text = "";
                cmd.Head = SetCommonField(hd, sizeof(CmdOne) - 7);
                cmd.Cmd = (ushort)UdCmd.UD_DTLIST;
                sendCmd = UdCmd.UD_DTLIST;
                cmd.DIFS = DIF_VAR;
                cmd.VIFS = 124;
                // The row's Tag must hold a TempDev, or the cast throws.
                TempDev info = (TempDev)TempView.Items[n].Tag;
                cmd.val = info.Index;
                cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, (uint)7 - 1);
                WaitNKE.Reset();
                sndmsg = Serialize<CmdOne>(cmd);
                SendCommand(sndmsg, 0, sizeof(CmdOne));
                bWaitAnswer = true;
                Boolean rc = WaitNKE.WaitOne(DelayAnswer);
                bWaitAnswer = false;
                if (rc)
                {
                    // The parse result is ignored, so a rejected reply still leaves the row
                    // selected and it is removed below.
                    ParsePacket();
                }
                else
                {
                    // On a timeout, this row and all later ones are deselected and the loop stops,
                    // so none of them are sent or removed.
                    for (int i = n; i < TempView.Items.Count; i++)
                        TempView.Items[i].Selected = false;
                    TslResult.Text = WaitErr;
                    break;
                }
            } // end foreach 
            // This removes only the entries that are still selected: those sent before the
            // timeout.
            foreach (ListViewItem item in TempView.SelectedItems)
            {
                // Rows are removed only after all sends finish, so the indices used in the loop
                // above stay valid while it runs.
                TempView.Items.Remove(item);   //删除选中项
            }

        }


        /// <summary>
        /// Copies each entry of MoveToMainList to the main device list with UD_WMLIST. It stops at
        /// the first timeout, so later entries are not sent. The list itself is not changed here.
        /// </summary>
        unsafe private void MoveToMain()
        {
            CmdDevice cmd = new CmdDevice();
            CmdHead hd = new CmdHead();
            foreach (DevDefin dd in MoveToMainList)
            {
                // Entries of type Dev_Convertor are skipped without being sent.
                if (dd.Type != Dev_Convertor)
                {
                    cmd.Head = SetCommonField(hd, sizeof(CmdDevice) - 7);
                    // Every entry is sent with DevFlag 128.
                    cmd.DevFlag = 128;
                    cmd.Cmd = (ushort)UdCmd.UD_WMLIST;
                    sendCmd = UdCmd.UD_WMLIST;
                    cmd.DIFS = DIF_VAR;
                    cmd.VIFS = 124;
                    cmd.Defin = dd;
                    // The CRC length here is the byte count from Cmd through the end of Defin.
                    cmd.CRC_B2 = WMB_CRC((byte*)&cmd.Cmd, 13);
                    WaitNKE.Reset();
                    sndmsg = Serialize<CmdDevice>(cmd);
                    SendCommand(sndmsg, 0, sizeof(CmdDevice));
                    bWaitAnswer = true;
                    Boolean rc = WaitNKE.WaitOne(DelayAnswer);
                    bWaitAnswer = false;
                    if (rc)
                    {
                        if (ParsePacket())
                        {
                            // Flags 0xC0000000 in the reply means the device is already in the
                            // list. The status then shows its id as 8 hex digits; any other value
                            // shows OK.
                            if (Flags == 0xC0000000)
                                TslResult.Text = string.Format("Прибор с адресом \"{0:x8}\" есть в списке",cmd.Defin.Id);
                            else
                                TslResult.Text = CmdOK;                            
                            TslResult.Invalidate();
                        }
                    }
                    else
                    {
                        TslResult.Text = WaitErr;
                        // A timeout ends the whole loop, not just this entry.
                        break;
                    }
                }
            }// end foreach
        } // end MoveToMain
        #endregion
    }
}
