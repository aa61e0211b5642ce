/*
 * Handles the Garvevia form's buttons for three jobs: exporting the device list to a CSV file,
 * posting a chosen file to a web server over a raw TCP connection, and exchanging commands with a
 * device over the serial link. The server send runs btnSendToServer_Click, CreateHeader and
 * ConnectToServer, then PostHeader, PostBody and PostTail; these share the fields Fs, client,
 * stream and head. Most device commands build a CmdOne frame with SetCommonField and WMB_CRC and
 * record sendCmd and BytesWait. They then reset WaitNKE, send, wait up to DelayAnswer and let
 * ParsePacket read the answer, whose value is then taken from Flags. Program loading sends
 * UD_PLSTART, then UD_PLLOAD packets built in RF_Buff, each carrying its byte offset and getting
 * up to six tries, then UD_PLEND.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using iptb;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        #region "Send ITF to Server                   15.01.2015
        /// <summary>
        /// Writes each row of ItfView as one semicolon-separated line ending in CRLF, using
        /// Encoding.Default. Sub-item 0 is not written; sub-items 1 to 7 go out in order, so every
        /// row needs at least eight sub-items or the indexer throws.
        /// </summary>
        private void btnSaveItf_Click(object sender, EventArgs eventArgs)
        {

            // An empty list stops here, before the save dialog opens, so no empty file is created.
            if (ItfView.Items.Count == 0)
            {
                MessageBox.Show("В списке нет устройств", "Список пуст", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            saveFileDialog1.FileName = string.Format("I{0}.csv", ConfBox.Text);
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            string fileName = saveFileDialog1.FileName;

            string str_all = "";

            string str_num = "";
            string str_adr = "";
            string str_id = "";
            string str_type = "";
            string str_version = "";
            string str_man = "";
            string str_set = "";

            File.Exists(fileName);
            // An existing file is deleted first because the stream below uses FileMode.CreateNew,
            // which throws if the file is still there. If the delete fails, for example because
            // the file is held open, the error is shown and nothing is written.
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, string.Format("Ошибка удаления файла: {0}", fileName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            using (FileStream fs = new FileStream(fileName, FileMode.CreateNew))
            {
                for (int i = 0; i < ItfView.Items.Count; i++)
                {
                    ListViewItem li = ItfView.Items[i];
                    str_adr= li.SubItems[1].Text;
                    str_id = li.SubItems[2].Text;
                    str_type =li.SubItems[3].Text;
                    str_version = li.SubItems[4].Text;
                    str_man = li.SubItems[5].Text;
                    str_num = li.SubItems[6].Text;
                    str_set = li.SubItems[7].Text;
                    // Values are joined with ';' and no quoting, so a value that itself holds ';'
                    // or a line break shifts the columns when the file is read back.
                    str_all = string.Format("{0};{1};{2};{3};{4};{5};{6}\r\n", str_adr, str_id, str_type, str_version, str_man, str_num, str_set);
                    byte[] buffer = Encoding.Default.GetBytes(str_all);
                    fs.Write(buffer, 0, buffer.Length);
                }
            }
        }
        #endregion

        /// <summary>
        /// Open existing file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region "Select fle Open Dialog               8.07.2016
        private void btnFileToSave_Click(object sender, EventArgs e)
        {
            // A cancelled dialog leaves FileBox empty, which btnSendToServer_Click then refuses as
            // no file chosen.
            openFileDialog1.Filter =
                 DatFilter;
            FileBox.Text = openFileDialog1.ShowDialog() == DialogResult.OK ? openFileDialog1.FileName : string.Empty;
        }
        #endregion

        #region "Server file send                   13.10.2015
        // Send Confi,ration to Server
        // 13.10.2015
        //***************************
        private void btnSendToServer_Click(object sender, EventArgs e)
        {

            // The address and the port are checked before the file, so an empty address is
            // reported first.
            if (DomainBox.Text == string.Empty || RemotePortBox.Text == string.Empty)
            {
                MessageBox.Show("На вкладке 'Сервер' не указан адрес скрипта или порт", "Не полные данные",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (FileBox.Text == string.Empty)
            {
                MessageBox.Show("Выберите файл для передачи в базу данных", "Файл не выбран"
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Fs is a field so that PostBody can stream from it. It is opened before the
            // connection is made and is closed both on the connect-failure path and in the finally
            // block.
            Fs = new FileStream(FileBox.Text, FileMode.Open, FileAccess.Read);
            // The Content-Length placeholder "ZYX" in the header pattern is replaced by the body
            // size, counted as the length of bodyStart plus the file length; the tail is not counted,
            // so bodyStart and the file together must make up the whole counted body.
            blen = bodyStart.Length + Fs.Length;
            // Example: a bodyStart of 200 characters and a 3000-byte file give blen 3200, so "ZYX"
            // becomes "3200".
            header = pattern.Replace("ZYX", string.Format("{0}", blen));

            // CreateHeader puts the request line and Host in front of header and stores the result
            // in head, which is what PostHeader sends.
            CreateHeader();
            // If the connection fails, the error is shown there and the send stops.
            if (!ConnectToServer())
            {
                Fs.Close();
                return;
            }
            // The file and the connection are closed even when posting fails.
            try
            {
                // The order is fixed: header first, then the raw file bytes, then the tail, all on
                // the same stream.
                PostHeader(head);
                PostBody();
                PostTail();
            }
            finally
            {
                Fs.Close();
                client.Close();
            }
            // The completion message appears only when no exception left the try block.
            MessageBox.Show("Передача завершена");
        }
        // Create Header
        //*******************************
        private void CreateHeader()
        {
            char[] slash = { '/' };
            string[] hosts = new string[2];
            string[] sepr = { "://" };
            string[] url = new string[2];

            // Get address from remote URL
            url = DomainBox.Text.Split(sepr, StringSplitOptions.RemoveEmptyEntries);
            if (url.Length > 1)
                hosts = url[1].Split(slash, 2, StringSplitOptions.RemoveEmptyEntries);
            else
                hosts = url[0].Split(slash, 2, StringSplitOptions.RemoveEmptyEntries);

            try
            {
                if (hosts.Length > 1)
                {
                    // header is appended straight after the host name, so header must supply the
                    // line break that ends the Host line as well as the remaining header lines.
                    head = "POST /" + hosts[1] + " HTTP/1.1\r\n" +
                        "Host: " + hosts[0] +
                        header;
                }
                else {
                    // With no path in the address the request goes to the root, "/".
                    head = "POST / HTTP/1.1\r\n" +
                        "Host: " + hosts[0] +
                        header;
                }
            }
            catch {
                // A missing host part makes hosts[0] throw an index error, which lands here and
                // shows the address error.
                MessageBox.Show("Ошибка адреса сервера");
                return;
            };
            // For Debug output
            using (FileStream fs = new FileStream("cfghead.txt", FileMode.Create))
            {
                // The finished header is written to cfghead.txt in the working directory, and
                // FileMode.Create replaces the previous copy on each send.
                using (StreamWriter tw = new StreamWriter(fs))
                {
                    tw.Write(head, head.Length);
                    tw.Close();
                }
            }
        }
        //   Create TCP connection
        //*******************************
        private bool ConnectToServer()
        {
            char[] slash = { '/' };
            string[] hosts = new string[2];
            string[] sepr = { "://" };
            string[] url = new string[2];

            // Get address from remote URL
            url = DomainBox.Text.Split(sepr, StringSplitOptions.RemoveEmptyEntries);
            // Host parsing repeats CreateHeader's steps, so the TCP connection goes to the same
            // host that is named in the Host line.
            if (url.Length > 1)
                hosts = url[1].Split(slash, 2, StringSplitOptions.RemoveEmptyEntries);
            else
                hosts = url[0].Split(slash, 2, StringSplitOptions.RemoveEmptyEntries);

            try
            {
                // The TcpClient constructor resolves the name and connects synchronously, so the
                // UI waits until it connects or fails. A non-numeric port makes Convert.ToInt32
                // throw. Both cases end in the message below and a false return.
                client = new TcpClient(hosts[0], Convert.ToInt32(RemotePortBox.Text));
                stream = client.GetStream();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Connect to cronosmeter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        //  Send Header
        //*******************************
        private void PostHeader(string head)
        {
            // ASCII encoding turns any non-ASCII character in the header into '?'.
            Byte[] headtosend = Encoding.ASCII.GetBytes(head);
            stream.Write(headtosend, 0, headtosend.Length);
        }
        //  Send Body
        //*******************************
        int HttpBufferSize = 1500;
        private void PostBody()
        {
            Byte[] bufftosend = null;
            int sendlen;
            // flen counts the bytes still to send. It is lowered only for full chunks, so the last
            // pass sends whatever remains. An empty file gives 0 cycles and sends no body bytes.
            long flen = Fs.Length;
            // Number of chunks, rounded up: a 3200-byte file with HttpBufferSize 1500 gives 3 chunks
            // of 1500, 1500 and 200 bytes.
            int cycles = (int)Math.Ceiling((Convert.ToDouble(Fs.Length) / Convert.ToDouble(HttpBufferSize)));
            for (int i = 0; i < cycles; i++)
            {
                if (flen > HttpBufferSize)
                {
                    sendlen = HttpBufferSize;
                    flen = flen - sendlen;
                }
                else
                {
                    sendlen = (int)flen;
                }
                bufftosend = new byte[HttpBufferSize];
                Fs.Read(bufftosend, 0, sendlen);
                // Only sendlen bytes of the buffer are written, so the unused end of a short last
                // chunk never goes out.
                stream.Write(bufftosend, 0, sendlen);
            }
        }
        //   Send Tail
        //*******************************
        private void PostTail()
        {
            // tail is written right after the file bytes; no line break is added here.
            Byte[] tailsend = Encoding.ASCII.GetBytes(tail);
            stream.Write(tailsend, 0, tailsend.Length);
        }
        #endregion

        #region "Read / Write module lenght           5.01.2017
        private void btnReadDeviceLen_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            ReadRfLenght();
        }
        private unsafe void ReadRfLenght()
        {
            BytesWait = sizeof(SndAck);
            // This SendCommand overload takes only the command code and returns whether an answer
            // came in time; on a timeout WaitErr is shown.
            bool bwait = SendCommand(UdCmd.UD_RRFLEN);
            if (bwait)
            {
                if (ParsePacket())
                {
                    // Flags is read as the length reported in the answer.
                    RfLenBox.Text = Flags.ToString();
                    // SetComDefault is called only when the reported length differs from
                    // ModemDefLen, so a repeat read with no change leaves it uncalled.
                    if (Flags == ModemDefLen)
                        return;
                    ModemDefLen = Flags;
                    SetComDefault();
                }
            }
            else TslResult.Text = WaitErr;
        }
        private void btnWriteDeviceLen_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;

            // Lengths under 40 bytes are refused, and so is text that is not a number from 0 to
            // 65535.
            if (!ushort.TryParse(RfLenBox.Text, out ushort val) || val < 40)
            {
                MessageBox.Show("Размер данных не может быть меньше 40 байт", "Ошибка размера", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // WriteRfLenght reads RfLenBox again itself, so callers that set RfLenBox directly, as
            // btnApnWrite_Click does with 130, skip this range check.
            WriteRfLenght();
        }
        private unsafe void WriteRfLenght()
        {
            // Convert.ToUInt16 throws on text that is not a number from 0 to 65535, so callers
            // must put valid text in RfLenBox first.
            ushort val = Convert.ToUInt16(RfLenBox.Text);
            CmdOne s = default(CmdOne);
            BytesWait = sizeof(SndAck);
            // SetCommonField gets the frame length as sizeof(CmdOne) minus 7, the same value that
            // each single-value command in this file passes.
            s.Head = SetCommonField(default(CmdHead), sizeof(CmdOne) - 7);
            s.Cmd = (ushort)UdCmd.UD_WRFLEN;
            sendCmd = UdCmd.UD_WRFLEN;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            s.val = val;
            // The CRC is taken over the 6 bytes that start at Cmd, so it must be computed after
            // those bytes are filled in; here it is the last field set before the frame is
            // serialized.
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 6);
            // WaitNKE is reset before sending so that a signal left over from an earlier answer
            // cannot end the wait at once.
            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdOne>(s);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            // bWaitAnswer stays set while the thread blocks for up to DelayAnswer and is cleared
            // as soon as the wait ends, answered or not.
            bWaitAnswer = true;
            bool bwait = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                if (ParsePacket())
                {
                    RfLenBox.Text = Flags.ToString();
                }
                ModemDefLen = Flags;
                SetComDefault();
                return;
            }
            TslResult.Text = WaitErr;
        }
        #endregion

        #region "Read / Set Exchange Channel            5.01.2017
        private void btnChanRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            ChanRead();
        }
        private unsafe void ChanRead()
        {
            // Clearing and invalidating TslResult removes an old result before the exchange
            // starts.
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdOne s = default(CmdOne);
            BytesWait = sizeof(SndAck);
            s.Head = SetCommonField(default(CmdHead), sizeof(CmdOne) - 7);
            s.Cmd = (ushort)UdCmd.UD_RCHAN;
            sendCmd = UdCmd.UD_RCHAN;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdOne>(s);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bool bwait = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                if (ParsePacket())
                {
                    // The device reports the channel as 5, 8, 12 or 15, and the value 5 selects
                    // rbt4. Any other value is shown as an error and leaves the radio buttons
                    // unchanged.
                    switch (Flags)
                    {
                        case 5:
                            rbt4.Checked = true;
                            break;
                        case 8:
                            rbt8.Checked = true;
                            break;
                        case 12:
                            rbt12.Checked = true;
                            break;
                        case 15:
                            rbt15.Checked = true;
                            break;
                        default:
                            TslResult.Text = string.Format("Ошибка номера канала обмена: {0}", Flags);
                            break;
                    }
                }
                return;
            }
            TslResult.Text = WaitErr;
        }
        private void btnChanWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            ChanWrite();
        }
        private unsafe void ChanWrite()
        {
            TslResult.Text = "";
            TslResult.Invalidate();
            CmdOne s = default(CmdOne);
            BytesWait = sizeof(SndAck);
            s.Head = SetCommonField(default(CmdHead), sizeof(CmdOne) - 7);
            s.Cmd = (ushort)UdCmd.UD_WCHAN;
            sendCmd = UdCmd.UD_WCHAN;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            // This is the inverse of the mapping in ChanRead; with no button checked, 5 is sent,
            // the same value as rbt4.
            if (rbt4.Checked)
                s.val = 5;
            else if (rbt8.Checked)
                s.val = 8;
            else if (rbt12.Checked)
                s.val = 12;
            else if (rbt15.Checked)
                s.val = 15;
            else s.val = 5;
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdOne>(s);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bool bwait = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                ParsePacket();
                return;
            }
            TslResult.Text = WaitErr;
        }
        #endregion

        #region "Load program From Sever               14.05.2017
        private void btnFromServer_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            LoadProgFromServer();
        }

        private unsafe void LoadProgFromServer()
        {
            CmdOne s = default(CmdOne);
            BytesWait = sizeof(SndAck);
            s.Head = SetCommonField(default(CmdHead), sizeof(CmdOne) - 7);
            s.Cmd = (ushort)UdCmd.UD_LSERVER;
            sendCmd = UdCmd.UD_LSERVER;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            s.val = (rbtReceive.Checked) ? (ushort)0 : (ushort)1;
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdOne>(s);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            bool bwait = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                ParsePacket();
                return;
            }
            TslResult.Text = WaitErr;
        }
        #endregion

        #region "Device Reset                            14.05.2017
        private void btnLoadEncodeProg_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            // This path sends a binary .gec file in fixed-size blocks, unlike btnLoadProg_Click,
            // which sends a text file line by line.
            openFileDialog1.Filter = "Файл программы Гермеса (*.gec)|*.gec|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            // Nothing is written to the port and no progress dialog appears unless the device
            // accepts UD_PLSTART.
            if (!SendStartLoad())     // Send UD_PLSTART
                return;

            bool log_state = chkLog.Checked;
            // With an external RF module in normal mode, three text commands go to the port with
            // DTR raised and 200 ms pauses between them, then DTR is lowered. The first
            // LoadChannelBox entry puts 11 in the first command; any other entry puts 7.
            if (bExRf && !chbServer.Checked)   // External RF & Normal mode
            {
                string chnl = (LoadChannelBox.SelectedIndex == 0) ? "11" : "7";
                ComPort.DtrEnable = true;
                ComPort.Write(string.Format("RM+REG=10,{0}\r", chnl));
                Thread.Sleep(200);
                ComPort.Write("RM+BDR=7\r");
                Thread.Sleep(200);
                ComPort.Write("RM+LEN=0\r");
                Thread.Sleep(200);
                ComPort.DtrEnable = false;
            }
            FileInfo f = new FileInfo(openFileDialog1.FileName);
            // ProgDlg shows progress through Fsize and Fposition while its AsyncWorker runs. The
            // loop checks bCancel before each block.
            ProgDlg pdlg = new ProgDlg();
            pdlg.Fsize = f.Length;
            pdlg.txtBoxSize.Text = string.Format("{0}", f.Length);
            pdlg.txtBoxSend.Text = string.Format("{0}", 0);
            int repcount=0, trys=0;
            UInt32 tp = 0;
            pdlg.Fposition = tp;
            pdlg.Show();
            pdlg.bCancel = false;
            pdlg.AsyncWorker.RunWorkerAsync();
            // buffLen starts at 1000 only so that the first size check passes; after that it holds
            // the number of bytes read for the last block.
            uint buffLen = 1000;
            using (BinaryReader br = new BinaryReader(File.Open(openFileDialog1.FileName, FileMode.Open, FileAccess.Read)))
            {
                { 
                    while (!pdlg.bCancel)
                    {
                        // A short read means the end of the file was reached, so the loop stops
                        // after sending that block. Example: a 300-byte file goes out as 135, 135
                        // and 30 bytes, and the 30 ends the loop. A file whose length is a
                        // multiple of 135 ends on a read of 0 instead.
                        if (buffLen < 135) break;
                        // 135 bytes is exactly what one packet holds: CreateStringCmdFromBuf puts
                        // 7 bytes in str1 and 128 in the eight 16-byte fields str2 to str9.
                        buffLen = (uint)br.Read(prog, 0, 135);
                        if (buffLen == 0)
                            break;
                        uint packlen = CreateStringCmdFromBuf(buffLen, UdCmd.UD_PLLOAD);

                        // The file offset of this block is written into RF_Buff bytes 35 to 38,
                        // low byte first, after the packet is built and before SetPacketCRC runs;
                        // offset 270 gives 0x0E, 0x01, 0x00, 0x00.
                        RF_Buff[35] = (byte)((tp & 0x00000FF));
                        RF_Buff[36] = (byte)((tp & 0x0000FF00) >> 8);
                        RF_Buff[37] = (byte)((tp & 0x00FF0000) >> 16);
                        RF_Buff[38] = (byte)((tp & 0xFF000000) >> 24);

                        SetPacketCRC();
                        trys = 0;
                        // Each block gets up to six sends: trys starts at 0 and the loop repeats
                        // while ++trys is at most 5. Success leaves trys at 5 or less; six
                        // failures leave it at 6, which ends the transfer.
                        do
                        {
                            // DoEvents lets the progress dialog repaint and take a cancel click
                            // while this handler runs on the UI thread.
                            System.Windows.Forms.Application.DoEvents();
                            // repcount keeps the highest retry count seen for any block.
                            if (trys > repcount) repcount = trys;
                            if (SendRFBuf((int)packlen))
                            {
                                // The offset advances only after an acknowledged block, so a block
                                // that is retried keeps the same offset.
                                tp += buffLen;
                                pdlg.Fposition = tp;
                                pdlg.txtBoxSend.Text = string.Format("{0}",tp);
                                break;
                            }
                        } while (++trys <= 5);
                        if (trys > 5)
                            break;
                    }
                }
            }
            bool wanswer = false;
            pdlg.Hide();
            // UD_PLEND is sent only after a complete, uncancelled transfer, and at most three
            // times, because --trys counts 3, 2, 1. This also leaves trys at 3 or less, so the
            // error check below fires only when a block failed.
            if (trys <= 5 && !pdlg.bCancel)
            {
                trys = 4;
                while (--trys != 0)
                {
                    wanswer = SendCommand(UdCmd.UD_PLEND);
                    if (wanswer)
                        break;
                }
            }
            if (trys > 5)
            {
                MessageBox.Show("Ошибка передачи программы",
                    "Программирование", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (pdlg.bCancel)
                    MessageBox.Show("Программирование прервано пользователем",
                "Программирование", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (wanswer)
                    MessageBox.Show("Загрузка программы закончена. Концентратор будет недоступен в течение 1.5...2 минут",
                    "Программирование", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // SetComDefault runs on every path past the start command, and chkLog is put back to
            // the state saved at the start.
            SetComDefault();
            chkLog.Checked =log_state;
            pdlg.Dispose();
        }

        private unsafe void btnLoadProg_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            if (!SendStartLoad())     // Send UD_PLSTART
                return;
            // Logging is switched off for the transfer and switched on at the end, whatever its
            // state was before.
            chkLog.Checked = false;
            // Unlike the .gec path, only two module commands are sent, and the channel value is
            // always 7.
            if (bExRf && !chbServer.Checked)   // External RF & Normal mode
            {
                ComPort.DtrEnable = true;
                ComPort.Write("RM+REG=10,7\r");
                Thread.Sleep(200);
                ComPort.Write("RM+BDR=7\r");
                Thread.Sleep(200);
                ComPort.DtrEnable = false;
            }
            FileInfo f = new FileInfo(openFileDialog1.FileName);
            StreamReader sr = f.OpenText();
            ProgDlg pdlg = new ProgDlg();
            pdlg.Fsize = f.Length;
            pdlg.txtBoxSize.Text = string.Format("{0}", f.Length);
            pdlg.txtBoxSend.Text = string.Format("{0}", 0);
            int repcount, trys;
            repcount = trys = 0;
            UInt32 tp = 0;
            pdlg.Fposition = tp;
            pdlg.Show();
            pdlg.bCancel = false;
            pdlg.AsyncWorker.RunWorkerAsync();
            string bufstr;
            int packlen;
            #region outer loop
            // Lines are read until the file ends or a cancel is seen; a line that fails six sends
            // breaks out of the loop.
            while ((bufstr = sr.ReadLine()) != null && !pdlg.bCancel)
            {
                BytesWait = sizeof(SndAck);

                System.Windows.Forms.Application.DoEvents();

                // Four spaces go in front of each line, matching the 4-byte gap that
                // CreateStringCmdFromBuf leaves at the start of str1. CRLF is added back because
                // ReadLine strips it.
                bufstr = "    " + bufstr + "\r\n";
                packlen = CreateStringCmd(bufstr, UdCmd.UD_PLLOAD);
                // As in the .gec loop, the running offset goes into bytes 35 to 38, low byte
                // first, before SetPacketCRC.
                RF_Buff[35] = (byte)((tp & 0x00000FF));
                RF_Buff[36] = (byte)((tp & 0x0000FF00) >> 8);
                RF_Buff[37] = (byte)((tp & 0x00FF0000) >> 16);
                RF_Buff[38] = (byte)((tp & 0xFF000000) >> 24);

                SetPacketCRC();
                trys = 0;
                do
                {
                    if (trys > repcount) repcount = trys;

                    if (chkLog.Checked) RfOut();

                    if (SendRFBuf(packlen))
                    {
                        // The offset grows by the line length plus 2 for CRLF, leaving out the
                        // four spaces: line "ABC" becomes 9 characters and adds 5.
                        tp += (UInt32)(bufstr.Length-4);
                        pdlg.Fposition = tp;
                        pdlg.txtBoxSend.Text = string.Format("{0}", tp);
                        break;
                    }
                } while (++trys <= 5);
                if (trys > 5)
                    break;
            }
            #endregion
            sr.Close();
            bool wanswer = false;
            pdlg.Hide();
            // The end sequence is the same as in the .gec handler: up to three UD_PLEND sends,
            // only after a complete, uncancelled transfer.
            if (trys <= 5 && !pdlg.bCancel)
            {
                trys = 4;
                while (--trys != 0)
                {
                    wanswer = SendCommand(UdCmd.UD_PLEND);
                    if (wanswer)
                        break;
                }
            }
            if (trys > 5)
            {
                MessageBox.Show("Ошибка передачи программы",
                    "Программирование", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (pdlg.bCancel)
                    MessageBox.Show("Программирование прервано пользователем",
                "Программирование", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (wanswer)
                    MessageBox.Show("Загрузка программы эакончена",
                    "Программирование", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            SetComDefault();
            chkLog.Checked = true;
            pdlg.Dispose();
        }

        private unsafe bool SendStartLoad()
        {
            CmdOne s = default(CmdOne);
            BytesWait = sizeof(SndAck);
            s.Head = SetCommonField(default(CmdHead), sizeof(CmdOne) - 7);
            s.Cmd = (ushort)UdCmd.UD_PLSTART;
            sendCmd = UdCmd.UD_PLSTART;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            // val carries the PeriodBox index; with no selection, SelectedIndex is -1 and the cast
            // sends 65535.
            s.val = (ushort)PeriodBox.SelectedIndex;
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 6);
            sndmsg = this.Serialize<CmdOne>(s);
            bWaitAnswer = true;
            WaitNKE.Reset();
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bool bwait =  WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                bwait = ParsePacket();
            }
            else
            {
                TslResult.Text = WaitErr;
            }
            // Returns true only when an answer came within DelayAnswer and ParsePacket accepted
            // it; both load handlers stop at once on false.
            return bwait;
        }

        private bool SendRFBuf(int lsize)
        {
            bWaitAnswer = true;
            WaitNKE.Reset();
            // Only the first lsize bytes of RF_Buff are sent, so lsize must be the count returned
            // by CreateStringCmd or CreateStringCmdFromBuf when it filled RF_Buff.
            SendCommand(RF_Buff, 0, lsize);
            bool bwait = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                return ParsePacket();
            }
            else
            {
                TslResult.Text = WaitErr;
            }
            return false;
        }

        private unsafe int CreateStringCmd(string msg, UdCmd cmd)
        {
            // Builds a StringCmd for msg in RF_Buff and returns the byte count to send: the first
            // 6 characters go into str1 and the rest 16 per field. Example: 40 characters give
            // littl 34, full 4, last 2, Lsize 9 + 64 + 2 = 75 and a count of 75 + 5 + 8 = 88.
            int len = msg.Length;
            int littl = len - 6;
            int full = 0;
            int last = 0;

            if (littl > 0)
            {
                full = littl / 16 + 2;
                last = littl % 16;
            }
            else
            {
                // At 6 characters or fewer, everything fits in str1: 5 characters give full 1,
                // last 5, Lsize 35 and a count of 42.
                full = 1;
                last = 6 + littl;
            }
            int Lsize;
            if (littl > 0)
                Lsize = 9 + full * 16 + last;
            else
                Lsize = 30 + last;

            int LenBytes = Lsize + 1 + 2 + 2 + full * 2;

            StringCmd s = default(StringCmd);

            s.Head = SetCommonField(default(CmdHead), Lsize);
            s.Cmd = (ushort)cmd;
            sendCmd = cmd;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            // slen is one byte, so it keeps the length modulo 256.
            s.slen = (byte)len;

            int i;
            int j;
            System.Text.Encoding targetEnc = System.Text.Encoding.GetEncoding("windows-1251");
            System.Text.Encoding unicode = System.Text.Encoding.Unicode;
            byte[] unicBytes = unicode.GetBytes(msg);
            // windows-1251 gives one byte per character, so winBytes can be indexed by character
            // position; characters with no 1251 form become '?'.
            byte[] winBytes = System.Text.Encoding.Convert(unicode, targetEnc, unicBytes);

            if (littl <= 0)
            {
                for (i = 0; i < len; i++)
                    s.str1[i] = winBytes[i];
                // The short path leaves CRC_B2 at zero; callers run SetPacketCRC on RF_Buff
                // afterwards.
                RF_Buff = this.Serialize<StringCmd>(s);
                return LenBytes;
            }
            j = 0;
            byte* ss=null;
            for (i = 0; i < 6; i++)
                s.str1[i] = winBytes[i];
            // CRC_B2 covers the 16 bytes from Cmd onward and is taken once the first 6 bytes of
            // str1 are in place.
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 16);
            j = 0;
            // i continues from 6, so each pass copies the next 16 bytes into the next field, and
            // the loop ends as soon as all len bytes are placed. str2 to str9 are eight fields, so
            // together with str1 the layout holds 6 + 128 = 134 bytes.
            for (; j < full + 1; j++)
            {
                switch(j)
                {
                    case 0:
                        ss = s.str2;
                        break;
                    case 1:
                        ss = s.str3;
                        break;
                    case 2:
                        ss = s.str4;
                        break;
                    case 3:
                        ss = s.str5;
                        break;
                    case 4:
                        ss = s.str6;
                        break;
                    case 5:
                        ss = s.str7;
                        break;
                    case 6:
                        ss = s.str8;
                        break;
                    case 7:
                        ss = s.str9;
                        break;
                }
                
                for (int k = 0; k < 16 & i < len; k++, i++)
                    ss[k] = winBytes[i];
                if (i == len) break;
            }

            RF_Buff = this.Serialize<StringCmd>(s);
            return LenBytes;
        }

        private unsafe uint CreateStringCmdFromBuf(uint len, UdCmd cmd)
        {
            // For a block of more than 7 bytes, the first 7 bytes go into str1 after a 4-byte gap
            // and the rest fill the 16-byte fields; shorter blocks give littl 0.
            uint littl = len > 7 ? len - 6 - 1:0;
            uint full = 0;
            uint last = 0;
            // A full 135-byte block gives littl 128, full 10, last 0, Lsize 9 + 160 = 169 and a
            // count of 169 + 3 + 20 = 192. An 8-byte block gives littl 1, full 2, last 1, Lsize 42
            // and a count of 51.
            if (littl > 0)
            {
                full = littl / 16 + 2;
                last = littl % 16;
            }
            else
            {
                // Blocks of 7 bytes or fewer get one fixed short size: last 11, Lsize 41 and a
                // count of 48, whatever the block length.
                full = 1;
                last = 11 + littl;
            }
            uint Lsize;
            if (littl > 0)
                Lsize = 9 + full * 16 + last;
            else
                Lsize = 30 + last;

            uint LenBytes = Lsize + 1 + 2 + full * 2;
            // Two more bytes are counted only when last is non-zero; the short case always has
            // last 11, so it always adds them.
            if (last != 0)
                LenBytes += 2;
            StringCmd s = default(StringCmd);

            s.Head = SetCommonField(default(CmdHead), (int)Lsize);
            s.Cmd = (ushort)cmd;
            sendCmd = cmd;
            s.DIFS = DIF_VAR;
            s.VIFS = 0x7C;
            // slen is the block length, at most 135 from the .gec loop, so the byte cast keeps it
            // unchanged.
            s.slen = (byte)len;

            int i;
            int j;

            if (len <= 7)
            {
                // Data starts at str1[4], so the first four bytes of str1 stay zero.
                for (i = 0; i < len; i++)
                    s.str1[i + 4] = prog[i];
                RF_Buff = this.Serialize<StringCmd>(s);
                return LenBytes;
            }
            j = 0;
            byte* ss = null;
            for (i = 0; i < 7; i++)
                s.str1[i + 4] = prog[i];
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 16);
            j = 0;
            // Field copying works as in CreateStringCmd but reads from prog, starting at byte 7; a
            // 135-byte block fills str2 to str9 exactly, and the loop breaks after str9.
            for (; j < (full + 1); j++)
            {
                switch (j)
                {
                    case 0:
                        ss = s.str2;
                        break;
                    case 1:
                        ss = s.str3;
                        break;
                    case 2:
                        ss = s.str4;
                        break;
                    case 3:
                        ss = s.str5;
                        break;
                    case 4:
                        ss = s.str6;
                        break;
                    case 5:
                        ss = s.str7;
                        break;
                    case 6:
                        ss = s.str8;
                        break;
                    case 7:
                        ss = s.str9;
                        break;
                }
               
                for (int k = 0; k < 16 & i < len; k++, i++)
                    ss[k] = prog[i];
                if (i == len) break;
            }

            RF_Buff = this.Serialize<StringCmd>(s);
            return LenBytes;
        }

        private unsafe void btnReset_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            CmdOne s = default(CmdOne);
            s.Head = SetCommonField(default(CmdHead), sizeof(CmdOne) - 7);
            s.Cmd = (ushort)UdCmd.UD_RESET;
            sendCmd = UdCmd.UD_RESET;
            // Unlike the other single-value commands, a reset sends DIFS, VIFS and val all as
            // zero.
            s.DIFS = 0;
            s.VIFS = 0;
            s.val = 0;
            s.CRC_B2 = WMB_CRC((byte*)&s.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = this.Serialize<CmdOne>(s);
            SendCommand(sndmsg, 0, sizeof(CmdOne));
            bWaitAnswer = true;
            bool bwait = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            if (bwait)
            {
                ParsePacket();
                return;
            }
            TslResult.Text = WaitErr;
        }
        #endregion

        #region "Request device's paremeters           28.03.2016
        private void btnRequest_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            RequestCmd();
        }
        private unsafe void RequestCmd()
        {
            BytesWait = sizeof(SndAck);
            // Answer handling is left to ParsePacket; only a timeout is reported here.
            bool bwait = SendCommand(UdCmd.UD_REQ);
            if (bwait)
            {
                ParsePacket();
                return;
            }
            TslResult.Text = WaitErr;
        }
        #endregion

        #region "Read csv file             24.05.2016
        public unsafe void ReadDevice()
        {
            DialogResult dr = DialogResult.OK;
            FileInfo f = new FileInfo(FileBox.Text);
            using StreamReader sr = f.OpenText();
            string bufstr;
            UInt32 sid;
            ushort sman;
            byte stype, sversion;
            int line = 0;
            // devindex is reset so that records fill body from its start; after the loop it equals
            // the number of records stored.
            devindex = 0;
            while ((bufstr = sr.ReadLine()) != null)
            {
                line++;
                if (bufstr.Length == 0)
                    continue;
                // A line starting with "//" is skipped.
                if (bufstr.StartsWith("//"))   // Comment string
                    continue;
                // CheckLine decides what happens to each line: Cancel stops reading and keeps the
                // records stored so far, Ignore skips the line, and any other result accepts it,
                // after which split is read for its fields.
                dr = CheckLine(line, bufstr);
                if (dr == DialogResult.Cancel)
                    return;
                if (dr == DialogResult.Ignore)
                    continue;
                // The field order is type, id, version, manufacturer. id goes through TextToBCD,
                // and version is parsed as a 16-bit number and cut to one byte, so "300" becomes
                // 44.
                stype = ConvertStringToType(split[0]);
                sid = TextToBCD(split[1]);
                sversion = (byte)Convert.ToInt16(split[2]);
                sman = StringToMan(split[3]);
                DevDefin d;
                d.Man = sman;
                d.Id = sid;
                d.Version = sversion;
                d.Type = stype;
                // Each record is marshalled into body at devindex times sizeof(DevDefin), so body
                // must have room for every accepted line or the index runs past its end.
                fixed (byte* p = &body[devindex * sizeof(DevDefin)]) 
                {
                    System.Runtime.InteropServices.Marshal.StructureToPtr(d, (IntPtr)p, false);
                }
                devindex++;
            }
            sr.Close();
        }
        #endregion

        #region "APN servers config                20.09.2017
        private unsafe void btnApnRead_Click(object sender, EventArgs e)
        {
            // The APN answer carries text, so a StringAck-sized reply is expected instead of
            // SndAck. This handler does not call CheckComOpen first.
            BytesWait = sizeof(StringAck);
            bool bwait = SendCommand(UdCmd.UD_RAPN);
            if (bwait)
                ParsePacket();
            else
                TslResult.Text = WaitErr;
        }
        private void btnApnWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            uint rflen = 64;                // Default external module RF lenght
            // With the COM port and an external RF module selected, the module length is set to
            // 130 for the APN write and then set back to the value read. A failed read stops
            // before anything is changed; a failed write of 130 tries to restore the old value and
            // then stops.
            if (chbComport.Checked && rbtExRf.Checked)
            {
                ReadRfLenght();             // Read Current RF lenght
                // bParseTrue is checked after each exchange to decide whether to go on.
                if (!bParseTrue)
                    return;
                rflen = Flags;              // Save 
                RfLenBox.Text = "130";
                WriteRfLenght();            // Write RF lenght for write procedure
                if (!bParseTrue)
                {
                    RfLenBox.Text = rflen.ToString();
                    WriteRfLenght();
                    return;
                }
            }
            APNWrite();
            if (chbComport.Checked && rbtExRf.Checked)
            {
                // The old length is written back after APNWrite, whether or not the APN write
                // succeeded.
                RfLenBox.Text = rflen.ToString();
                WriteRfLenght();
            }
        }
        private unsafe void APNWrite()
        {
            TslResult.Text = "";
            // The three fields are joined with ';', so "a", "b", "c" give "a;b;c"; a ';' inside a
            // field cannot be told apart from the separator.
            string apn = apn_name.Text + ";" + apn_login.Text + ";" + apn_pass.Text;
            BytesWait = sizeof(SndAck);
            // The result of SendStringCmd alone decides the status text; no ParsePacket call
            // follows here.
            bool bwait = SendStringCmd(apn, UdCmd.UD_WAPN);
            if (bwait)
                TslResult.Text = CmdOK;
            else
                TslResult.Text = WaitErr;
        }
        #endregion

        #region "Net mode config                       23.06.2017
        private void btnNetModeRead_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            NetModeRead();
        }

        private unsafe void NetModeRead()
        {
            BytesWait = sizeof(SndAck);
            bool bwait = SendCommand(UdCmd.UD_RNMODE);
            if (bwait)
            {
                if (ParsePacket())
                {
                    // Flags is used directly as the NetModeBox index, so it must lie within the
                    // list's range, or setting SelectedIndex throws.
                    NetModeBox.SelectedIndex = (int)Flags;
                }
            }
            else TslResult.Text = WaitErr;
        }
        private void btnNetModeWrite_Click(object sender, EventArgs e)
        {
            if (!CheckComOpen())
                return;
            NetModeWrite();
        }
        #endregion
        
    }
}
