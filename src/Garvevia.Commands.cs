/*
 * Builds command frames for a device, sends them, and decodes the data records in a received
 * buffer into value entries and log text. SendCommand, SendCmdOne and SendStringCmd each fill a
 * frame struct whose header comes from SetCommonField. Each then puts a CRC over its command
 * section, serializes the struct into sndmsg and passes it to a SendCommand overload that takes a
 * byte array, an offset and a length. WaitNKE is reset before every send, and bWaitAnswer is held
 * true while the sender blocks on WaitNKE for an answer; sendCmd records the command last sent and
 * sendAccNum advances with each header. readValuesFromMessage walks MsgBuf record by record,
 * reading DIF and VIF chains and unpacking each value by its width. It fills ListValue, TechValue
 * and logStr, with ParseDate turning date-coded values into TimeResult.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

#endregion

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        /// <summary>
        /// Sends a bare command code with no data and reports only whether an answer was signaled
        /// within 2.5 seconds; unlike SendStringCmd it does not call ParsePacket, so the reply is
        /// not parsed here.
        /// </summary>
        unsafe bool SendCommand(UdCmd command)
        {
            // Clears the status strip text so a result from an earlier exchange is not left
            // showing; Invalidate only marks the control for repaint.
            TslResult.Text = "";
            TslResult.Invalidate();
            var Msg = new CmdMsg();
            // The header takes its size byte from the frame struct's size minus 7, the same rule
            // SendCmdOne uses; SendStringCmd passes its own computed n instead because its frame
            // length depends on the string.
            Msg.Head = SetCommonField(new CmdHead(), sizeof (CmdMsg) - 0x7);
            Msg.Cmd = (ushort) command;
            sendCmd = command;
            // The CRC is taken after Cmd is set and before Serialize, over just the 2 bytes of
            // Cmd; taking &Msg.Cmd is allowed because Msg is a local of value type. Moving this
            // above the Cmd assignment would put the CRC of a zero command into the frame.
            Msg.CRC_B2 = WMB_CRC((byte*) &Msg.Cmd, 2);
            // Reset comes before the send so that a signal left over from an earlier exchange
            // cannot satisfy the wait below.
            WaitNKE.Reset();
            sndmsg = Serialize(Msg);
            SendCommand(sndmsg, 0, sizeof (CmdMsg));
            bWaitAnswer = true;
            // bWaitAnswer is true only for the span of this wait; WaitOne returns false after 2500
            // ms without a signal, and that value is the method's result.
            bool res = WaitNKE.WaitOne(2500);
            bWaitAnswer = false;
            return res;
        }

        /// <summary>
        /// Fills every header field of msgHdr with fixed values, the ConfBox identifier and the
        /// next access number, then seals it with two CRCs and returns it. CmdHead is a value type
        /// (field addresses are taken from the parameter), so the edits land on a local copy and
        /// callers must use the returned header, as all three senders do by assigning it to
        /// Msg.Head.
        /// </summary>
        public unsafe CmdHead SetCommonField(CmdHead msgHdr, int size)
        {
            // size is narrowed to a byte, so a value above 255 would wrap; SendStringCmd's n grows
            // with the string length.
            msgHdr.link.Size = (byte) size;
            msgHdr.link.C_field = 0x53;
            msgHdr.link.IdNum = 2576351234u;
            msgHdr.link.Man = StringToMan("LAD");
            msgHdr.link.Type = 0x36;
            msgHdr.CI_field = 0x5B;
            // The destination identifier comes from the current text of ConfBox converted by
            // TextToBCD, so each frame is addressed to whatever that box holds at build time.
            msgHdr.IdNum = TextToBCD(ConfBox.Text);
            msgHdr.Man = StringToMan("SET");
            msgHdr.Version = 1;
            msgHdr.Type = 0x31;
            // sendAccNum is advanced and stored in one step, so each header built uses the next
            // value; the byte cast wraps 255 to 0.
            msgHdr.AccNum = (sendAccNum = (byte) (sendAccNum + 1));
            msgHdr.DIFC = 2;
            msgHdr.VIFC = 0x10FF;
            // Both CRCs are computed last because they cover fields assigned above: the link CRC
            // spans 10 bytes starting at link, and CRC1 spans 16 bytes starting at CI_field.
            // Changing any field after these lines would leave a stale CRC.
            msgHdr.link.CRC = WMB_CRC((byte*) &msgHdr.link, 0xA);
            msgHdr.CRC1 = WMB_CRC((byte*) &msgHdr.CI_field, 0x10);
            return msgHdr;
        }

        /// <summary>
        /// Sends cmd with msg as a length-prefixed windows-1251 string. The first 11 characters
        /// share the first CRC block with the command, and each further run of up to 16 characters
        /// gets its own CRC. Unlike the other senders it returns ParsePacket's result when an
        /// answer is signaled; on timeout it sets TslResult to WaitErr and returns false.
        /// </summary>
        unsafe bool SendStringCmd(string msg, UdCmd cmd)
        {
            int l = msg.Length;
            int n, m = l - 11;
            int lc = 0;
            int lo = 0;
            // m is how many characters spill past the 11 that fit in str1. Example: a 30-character
            // string gives m = 19, lc = 19/16 + 2 = 3 and lo = 3; a 5-character string gives m =
            // -6, lc = 1 and lo = 5.
            if (m > 0)
            {
                lc = (m/16) + 2; // длина передаваемой строки
                lo = m%16; // длина оставшейся части строки
            }
            else
            {
                lc = 1;
                lo = 11 + m; // длина строки
            }
            // n is the size byte handed to SetCommonField. For the examples above, 30 characters
            // give n = 9 + 48 + 3 = 60, and 5 characters give n = 30 + 5 = 35.
            if (m > 0)
            {
                n = 9 + (lc*16) + lo;
            }
            else
            {
                n = 30 + lo;
            }
            // len is the byte count actually sent: n plus 5 plus two bytes per lc. Traced, 5
            // characters give len = 35 + 5 + 2 = 42, and 30 characters give 60 + 5 + 6 = 71.
            int len = n + 1 + 2 + 2 + (lc*2);
            var Msg = new StringCmd();
            Msg.Head = SetCommonField(new CmdHead(), n);
            Msg.Cmd = (ushort) cmd;
            sendCmd = cmd;

            Msg.DIFS = DIF_VAR;
            Msg.VIFS = 0x7C;
            // slen carries the character count, not a count of encoded bytes, and the byte cast
            // makes a length above 255 wrap.
            Msg.slen = (byte) l;
            int i, j;
            // windows-1251 is a single-byte code page, so the copy loops below index win1251Bytes
            // with the same counter they compare against l, the character count.
            var win1251 = Encoding.GetEncoding("windows-1251");
            var unicode = Encoding.Unicode;
            byte[] unicodeBytes = unicode.GetBytes(msg);
            byte[] win1251Bytes = Encoding.Convert(unicode, win1251, unicodeBytes);
            // Up to 11 characters fit with their CRC in the first block, so no extra blocks are
            // filled on this path.
            if ((m <= 0))
            {
                for (i = 0; i < l; i++)
                {
                    Msg.str1[i] = win1251Bytes[i];
                }
                // The CRC spans 5 + l bytes from Cmd, the same span the long branch uses with l
                // fixed at 11 (16 bytes); for a 5-character string that is 10 bytes.
                var cc = WMB_CRC((byte*) &Msg.Cmd, 5 + (l));
                // The CRC goes into str1 right after the last character, low byte first; the i++
                // makes the high byte land at the following index.
                Msg.str1[i++] = (byte) (cc&0xFF);
                Msg.str1[i] = (byte) ((cc&0xFF00) >> 8);

                WaitNKE.Reset();
                sndmsg = Serialize(Msg);
                // Only the first len bytes of the serialized frame go out.
                SendCommand(sndmsg, 0, len);
                // Only this branch copies the frame into RF_Buff and calls SetPacketCRC, and it
                // does so after the send call.
                RF_Buff = Serialize(Msg);
                SetPacketCRC();

                bWaitAnswer = true;
                // The short frame waits 2000 ms; the multi-block frame below waits 4000 ms.
                bool res = WaitNKE.WaitOne(2000);
                bWaitAnswer = false;
                if (res)
                {
                    return ParsePacket();
                }
                TslResult.Text = WaitErr;
                return false;
            }
            else
            {
                j = 0;
                // v and crcv point into Msg's fixed-size buffers and CRC fields. That is allowed
                // without fixed because Msg is a local of value type, and both stay null until the
                // switch picks a block.
                ushort* crcv = null;
                byte* v = null;
                // str1 takes exactly the first 11 characters; i is left at 11 and carries on as
                // the read position into the later blocks.
                for (i = 0; (i < 11); i++)
                {
                    Msg.str1[i] = win1251Bytes[i];
                }
                // 16 = 5 + 11, the same span the short branch covers with l = 11. Here the first
                // block's CRC goes into the separate CRC_B2 field rather than into str1.
                Msg.CRC_B2 = WMB_CRC((byte*) &Msg.Cmd, 16);
                j = 0;
                // At most lc + 1 blocks are visited, and the loop also stops once all l characters
                // are placed. Traced for 30 characters: block 0 takes indexes 11 to 26 into str2,
                // block 1 takes 27 to 29 into str3, and i reaches 30, so the loop ends.
                for (; (j < (lc + 1)); j++)
                {
                    // Each block index maps to its own buffer and CRC slot, from str2 with CRC_B3
                    // up to str9 with CRC_B10, eight slots in all.
                    switch (j)
                    {
                        case 0:
                            v = Msg.str2;
                            crcv = &Msg.CRC_B3;
                            break;
                        case 1:
                            v = Msg.str3;
                            crcv = &Msg.CRC_B4;
                            break;
                        case 2:
                            v = Msg.str4;
                            crcv = &Msg.CRC_B5;
                            break;
                        case 3:
                            v = Msg.str5;
                            crcv = &Msg.CRC_B6;
                            break;
                        case 4:
                            v = Msg.str6;
                            crcv = &Msg.CRC_B7;
                            break;
                        case 5:
                            v = Msg.str7;
                            crcv = &Msg.CRC_B8;
                            break;
                        case 6:
                            v = Msg.str8;
                            crcv = &Msg.CRC_B9;
                            break;
                        case 7:
                            v = Msg.str9;
                            crcv = &Msg.CRC_B10;
                            break;
                    }
                    int k;
                    // Copies until 16 bytes fill the block or the string runs out; the & evaluates
                    // both comparisons, which have no side effects.
                    for (k = 0; ((k < 16) & (i < l)); k++, i++)
                    {
                        v[k] = win1251Bytes[i];
                    }
                    // A full 16-byte block gets its CRC in the separate field. A shorter final
                    // block gets its CRC appended inside its own buffer, low byte first, right
                    // after the last character, as in the short branch.
                    if (((k == 0x10)))
                    {
                        *crcv = WMB_CRC(v, 0x10);
                    }
                    else
                    {
                        // In the 30-character example k is 3, so the CRC goes into str3[3] and
                        // str3[4].
                        ushort cc = WMB_CRC(v, k);
                        v[k++] = (byte) (cc&0xFF);
                        v[k] = (byte) ((cc&0xFF00) >> 8);
                    }
                    // When the text ends exactly on a block boundary, as with 27 characters, the
                    // last block is full and its CRC sits in crcv, so the loop exits here with no
                    // partial block.
                    if ((i == l))
                        break;
                }
                WaitNKE.Reset();
                sndmsg = Serialize(Msg);
                SendCommand(sndmsg, 0, len);
                bWaitAnswer = true;
                bool res = WaitNKE.WaitOne(4000);
                bWaitAnswer = false;
                if (res)
                {
                    return ParsePacket();
                }
                TslResult.Text = WaitErr;
                return false;
            }
        }


        /// <summary>
        /// Sends command with one 16-bit argument in val, marked with the same DIFS and VIFS values
        /// SendStringCmd uses. It returns only whether an answer was signaled within DelayAnswer
        /// milliseconds; the reply is not parsed here.
        /// </summary>
        unsafe bool SendCmdOne(UdCmd command, ushort val)
        {
            var Msg = new CmdOne();
            Msg.Head = SetCommonField(new CmdHead(), sizeof (CmdOne) - 0x7);
            Msg.Cmd = (ushort) command;
            sendCmd = command;
            Msg.DIFS = DIF_VAR;
            Msg.VIFS = 0x7C;
            Msg.val = val;
            // The CRC covers 6 bytes from Cmd, so it is taken after val and the marker fields are
            // set.
            Msg.CRC_B2 = WMB_CRC((byte*) &Msg.Cmd, 6);
            WaitNKE.Reset();
            sndmsg = Serialize(Msg);
            SendCommand(sndmsg, 0, sizeof (CmdOne));
            bWaitAnswer = true;
            bool res = WaitNKE.WaitOne(DelayAnswer);
            bWaitAnswer = false;
            return res;
        }

        void ParseValue()
        {
        }

        /// <summary>
        /// Builds an unsigned value from array[index] up to but not including array[end], least
        /// significant byte first, weighting each byte by 256 raised to its distance from index.
        /// Example: bytes 0x34, 0x12 give 0x34 + 0x12 * 256 = 0x1234 = 4660. When end is at or
        /// below index + 1, only array[index] is returned.
        /// </summary>
        ulong GetLongFromByte(ref byte[] array, int index, int end)
        {
            int j = 1;
            ulong value = array[index];
            for (int i = index + 1; i < end; i++)
            {
                value += (ulong) (array[i]*Math.Pow(0x100, j)); // 256
                j++;
            }
            return value;
        }

        /// <summary>
        /// Decodes data records from MsgBuf between indx and len, using indx as the cursor; each
        /// record is a DIF chain, a VIF chain and a value whose width the DIF picks. Recognized
        /// records become ValueStruct entries in ListValue, some also in TechValue, and each step
        /// is echoed into logStr and flushed through OutLogStr. Returns 0 when the data is used up
        /// or an exception is caught, 0xA5 when a record would run past len, and 0xB5 when a record
        /// arrives while sizev is still 0. dev is only read.
        /// </summary>
        ushort readValuesFromMessage(int indx, int len, ref DeviceID dev)
        {
            // Both lists are cleared on entry, so after a call they hold only this buffer's
            // records, including those added before an early return.
            ListValue.Clear();
            TechValue.Clear();
            byte vl;
            string str1, str2;
            ValueStruct vms;
            int sizev = 0;
            int lenn;
            int k;
            sbyte iv;
            try
            {
                while ((indx < len))
                {
                    // The lists are created fresh for each record because vms keeps references to
                    // them; reusing one list would change the DIF and VIF bytes of records already
                    // stored.
                    ListDif = new List<byte>();
                    ListVif = new List<byte>();
                    str2 = "";
                    logStr = "";
                    ResValue = 0;
                    // The loop condition guarantees that this first DIF byte lies before len.
                    vl = MsgBuf[indx++];
                    ListDif.Add(vl);
                    // Bit 7 set on a DIF means another DIFE byte follows. The chain stops with 0xA5
                    // when the next byte would be at index len, past the data.
                    while ((vl & 0x80) != 0)
                    {
                        if ((indx >= len))
                        {
                            return 0xA5;
                        }
                        vl = MsgBuf[indx++];
                        ListDif.Add(vl);
                    }
                    // Example: DIF bytes 0x84, 0x10 are logged as DIB: 0x8410.
                    str1 = "0x";
                    for (k = 0; k < ListDif.Count; k++)
                    {
                        str1 = str1 + String.Format("{0:X2}", ListDif[k]);
                    }
                    logStr = logStr + "   DIB: " + str1 + "  VIB: 0x";
                    vl = MsgBuf[indx++];
                    ListVif.Add(vl);
                    while ((vl & 0x80) != 0)
                    {
                        if ((indx >= len))
                        {
                            return 0xA5;
                        }
                        vl = MsgBuf[indx++];
                        ListVif.Add(vl);
                    }
                    str1 = "";
                    for (k = 0; k < ListVif.Count; k++)
                    {
                        str1 = str1 + String.Format("{0:X2}", ListVif[k]);
                    }
                    logStr = logStr + str1 + "  VAL: 0x";
                    // vms is a fresh ValueStruct per record; titleId, edId and the digit counts
                    // are set only by the branches that store it.
                    vms = new ValueStruct();
                    vms.ListDif = new List<List<byte>>();
                    vms.ListVif = new List<List<byte>>();
                    vms.ListDif.Add(ListDif);
                    vms.ListVif.Add(ListVif);
                    // Only the first DIF byte's data field picks the width. DIFE bytes are not
                    // read here, but they stay in ListDif, which the get*Rec helpers receive.
                    switch (ListDif[0] & DIF_SPECIAL)
                    {
                        // Each width case first checks that its last byte index, indx plus width
                        // minus one, is below len; the 1-byte case needs only indx < len.
                        case DIF_INT_8:
                            if ((indx >= len))
                            {
                                return 0xA5;
                            }
                            // sizev holds the value width in bits and is what ParseDate dispatches
                            // on. It is declared outside the loop, so a no-data DIF (0 or 0xF)
                            // keeps the width of the previous record rather than hitting the 0xB5
                            // check.
                            sizev = 8;
                            vms.size = 8;
                            vms.result = vl;
                            vl = MsgBuf[indx++];
                            ResValue = vl;
                            vms.result = ResValue;
                            str2 = vl.ToString();
                            logStr = logStr + String.Format("{0:X2}\r\n", vl);
                            break;
                        case DIF_INT_16:
                            // Example: a 16-bit value at indx 10 with len 12 passes, since 11 <
                            // 12, and uses bytes 10 and 11; with len 11 the method returns 0xA5.
                            if (((indx + 1) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 16;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 2);
                            str2 = ResValue.ToString();
                            logStr = logStr + String.Format("{0:X4}\r\n", (ushort) ResValue);
                            vms.size = 16;
                            vms.result = ResValue;
                            indx += 2;
                            break;
                        case DIF_INT_24:
                            if (((indx + 2) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 24;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 3);
                            str2 = ResValue.ToString();
                            logStr = logStr + String.Format("{0:X6}\r\n", (uint) ResValue);
                            vms.size = 24;
                            vms.result = ResValue;
                            indx += 3;
                            break;
                        case DIF_INT_32: // Long
                            if (((indx + 3) >= len))
                            {
                                logStr = logStr + "\r\n";
                                return 0xA5;
                            }
                            sizev = 32;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 4);
                            // The hex value is left out of the log for VIF 0x7C because the
                            // ASCII-unit branch below writes its own Value line for those records.
                            if (ListVif[0] != 0x7C)
                            {
                                logStr = logStr + String.Format("{0:x8}\r\n", (uint) ResValue);
                            }
                            str2 = ResValue.ToString();
                            vms.size = 32;
                            vms.result = ResValue;
                            str2 = ((uint) ResValue).ToString();

                            indx += 4;
                            break;
                        case DIF_REAL_32:
                            if (((indx + 3) >= len))
                            {
                                logStr = logStr + "\r\n";
                                return 0xA5;
                            }
                            sizev = 32;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 4);
                            // Float records keep the raw 4 bytes in ResValue and show the float
                            // text, written with a "." and no exponent whatever the culture. The
                            // later decimal-point logic handles the "." in that text, and a
                            // leading '-' becomes the sign prefix.
                            FloatValue = BitConverter.ToSingle(MsgBuf, indx);
                            str2 = FloatValue.ToString("0." + new string('#', 45), System.Globalization.CultureInfo.InvariantCulture);
                            // The log shows the four bytes from the highest index down, so it
                            // reads as the float's bit pattern in hex.
                            logStr = logStr +
                                     String.Format("{0:X2}{1:X2}{2:X2}{3:X2}\r\n", MsgBuf[indx + 3], MsgBuf[indx + 2],
                                         MsgBuf[indx + 1], MsgBuf[indx]);
                            vms.size = 32;
                            vms.result = ResValue;
                            indx += 4;
                            break;
                        case DIF_INT_48:
                            if (((indx + 5) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 48;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 6);
                            str2 = ResValue.ToString();
                            vms.size = 48;
                            vms.result = ResValue;
                            logStr = logStr + String.Format("{0:x12}\r\n", ResValue);
                            indx += 6;
                            break;
                        case DIF_INT_64:
                            if (((indx + 7) >= len))
                            {
                                logStr = logStr + "\r\n";
                                return 0xA5;
                            }
                            sizev = 64;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 8);
                            str2 = ResValue.ToString();
                            vms.size = 64;
                            vms.result = ResValue;
                            indx += 8;
                            break;
                        // BCD cases print the stored bytes as hex digits, which for BCD are the
                        // decimal digits, then drop leading zeros. PadLeft(1, '0') turns the empty
                        // text of an all-zero value back into "0". Example: byte 0x07 prints as 07
                        // and shows as 7, and byte 0x00 shows as 0.
                        case DIF_BCD_2:
                            if ((indx >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 8;
                            vms.size = 8;
                            vms.result = MsgBuf[indx];
                            str2 = String.Format("{0:X2}", MsgBuf[indx]).TrimStart('0').PadLeft(1, '0');
                            indx++;
                            break;
                        case DIF_BCD_4:
                            if (((indx + 1) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 16;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 2);
                            // Example: bytes 0x56, 0x34 give ResValue 0x3456 and the text 3456.
                            str2 = String.Format("{0:X4}", ResValue).TrimStart('0').PadLeft(1, '0');
                            vms.size = 16;
                            vms.result = ResValue;
                            indx += 2;
                            break;
                        case DIF_BCD_6:
                            if (((indx + 2) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 24;
                            // The three indx++ run left to right, so the bytes at indx, indx+1 and
                            // indx+2 are weighted 1, 2^8 and 2^16, and indx ends just past the
                            // value without a separate add. Example: 0x45, 0x23, 0x01 give
                            // 0x012345, logged as 012345 and shown as 12345.
                            ResValue = (ulong) (MsgBuf[indx++] + (MsgBuf[indx++] << 8) + (MsgBuf[indx++] << 16));
                            str2 = String.Format("{0:X6}", ResValue);
                            logStr = logStr + str2 + "\r\n";
                            str2 = str2.TrimStart(new Char[] {'0'});
                            if (str2 == "")
                            {
                                str2 = "0";
                            }
                            vms.size = 24;
                            vms.result = ResValue;
                            break;
                        case DIF_BCD_8: // BCD 4
                            if (((indx + 3) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 32;
                            // The sum is computed in int, so a top byte of 0x80 or more makes it
                            // negative; casting to uint before ulong keeps the 32-bit pattern
                            // instead of sign-extending it.
                            ResValue =
                                (ulong) (uint)
                                (MsgBuf[indx++] + (MsgBuf[indx++] << 8) + (MsgBuf[indx++] << 16) +
                                 (MsgBuf[indx++] << 24));
                            str2 = String.Format("{0:X8}", ResValue);
                            logStr = logStr + str2 + "\r\n";
                            str2 = str2.TrimStart(new Char[] {'0'});
                            if (str2 == "")
                            {
                                str2 = "0";
                            }
                            vms.size = 32;
                            vms.result = ResValue;
                            break;
                        case DIF_BCD_12:
                            if (((indx + 5) >= len))
                            {
                                return 0xA5;
                            }
                            sizev = 48;
                            ResValue = GetLongFromByte(ref MsgBuf, indx, indx + 6);
                            str2 = String.Format("{0:X12}", ResValue).TrimStart('0').PadLeft(1, '0');
                            vms.size = 48;
                            vms.result = ResValue;
                            indx += 6;
                            break;
                        // These two cases consume no value bytes and leave str2 empty and ResValue
                        // at 0.
                        case DIF_NO_DATA: // No Data
                            break;
                        case DIF_SPECIAL:
                            break;
                    }
                    // sizev is 0 only until the first record that has a width case, so 0xB5 comes
                    // back when a record without one leads the data.
                    if (sizev == 0)
                    {
                        return 0xB5;
                    }
                    // Records are then classed by VIF count: one byte for primary units, and two
                    // or three bytes for the extension tables. Any other count adds nothing to
                    // ListValue, though the record is still logged.
                    switch (ListVif.Count)
                    {
                        case 1: // Standard VIFE 
                            switch (ListVif[0])
                            {
                                case 0x6D: // Date Time
                                    // A width ParseDate cannot unpack or an impossible date shows
                                    // no time.
                                    if (ParseDate(sizev, ResValue) != 0)
                                        break;
                                    // In a custom format "/" and ":" are replaced by the current
                                    // culture's separators, and yyy prints at least three year
                                    // digits. Under the invariant culture, 5 March 2024 10:30:00
                                    // shows as 05/03/2024  10:30:00.
                                    vms.val = str2 = String.Format("{0:dd/MM/yyy  HH:mm:ss}", TimeResult);
                                    logStr = logStr + "   Date and Time: " + str2 + "\r\n";
                                    ListValue.Add(vms);
                                    break;
                                case 0x7C: // VIFE in ASCII
                                    // For one device, matched by the numeric Man and Vers values,
                                    // the record carries a unit string inside the data. The cursor
                                    // steps back 4 bytes, over what the DIF case consumed, to a
                                    // length byte vl. The vl characters after it are read from
                                    // last to first, and the value is the 4 bytes after them.
                                    // Example: length 3 at position p gives characters from p+3,
                                    // p+2 and p+1 and a value from p+4 to p+7.
                                    if ((dev.Man == 20180) && (dev.Vers == 128))
                                    {
                                        indx -= 4;
                                        vl = MsgBuf[indx];
                                        string s = "";
                                        int i;
                                        int j = indx + vl + 1;
                                        int jj = indx + vl;
                                        for (i = 0; i < vl; i++)
                                        {
                                            s = s + (char) MsgBuf[jj];
                                            jj--;
                                        }
                                        ResValue = GetLongFromByte(ref MsgBuf, j, j + 4);
                                        str2 = ((uint) ResValue).ToString();
                                        logStr = logStr + "\r\n   Value: " + str2 + " " + s + "\r\n";
                                        // The next record starts at p plus the DIF code plus vl
                                        // plus 1, which is p + 8 in the example when the DIF code
                                        // is 4. This record is logged but not added to ListValue.
                                        indx = indx + (ListDif[0] & DIF_SPECIAL) + vl;
                                        indx++;
                                        OutLogStr(logStr);
                                        continue;
                                    }
                                    // For any other device a 0x7C record stores nothing, and only
                                    // its raw log line is written.
                                    break;
                                default:
                                    vms.val = "";
                                    vms.postfixNum = 0;
                                    vms.prefixNum = 0;
                                    vms.titleId = Title_None;
                                    vms.edId = Ed_None;
                                    // 0x6E records store the value text as read, with no unit or
                                    // decimal shift.
                                    if (ListVif[0] == 0x6E)
                                    {
                                        vms.val = str2;
                                        ListValue.Add(vms);
                                        logStr = logStr + "   Value: " + vms.val + "\r\n";
                                        OutLogStr(logStr);
                                        continue;
                                    }
                                    else if (ListVif[0] == 0x79)
                                    {
                                        // 0x79 records are stored with val left empty.
                                        ListValue.Add(vms);
                                        continue;
                                    }
                                    string prefix = "";
                                    // Bit 7 is the extension flag, already handled when the chain
                                    // was read, so it is masked off; the low bits then carry the
                                    // decimal exponent n for each unit group.
                                    byte pow10 = (byte) (ListVif[0] & 0x7F);
                                    int ii = 0;
                                    bool t = false;
                                    // ii counts the decimal shift applied at the end. Float text
                                    // first moves its point into ii: "12.5" has the point at 2, so
                                    // ii = 3 - 4 = -1 and the digits become "125".
                                    lenn = str2.IndexOf(".");
                                    if (lenn > 0)
                                    {
                                        ii = ((lenn + 1) - str2.Length);
                                        str2 = str2.Remove(lenn, 1);
                                    }
                                    // A leading minus is held apart so the padding and point
                                    // insertion below see only digits; "-12.5" ends as prefix "-"
                                    // and digits "125", with ii = -1.
                                    if (str2.IndexOf('-') == 0)
                                    {
                                        prefix = "-";
                                        str2 = str2.Remove(0, 1);
                                    }
                                    // Bits 3 to 6 pick the unit group and bits 0 to 2 give n; each
                                    // case adds n minus the offset that turns the native unit into
                                    // the shown one. Example: VIF 0x03 is energy with n = 3, so ii
                                    // += 3 - 6 = -3, and a raw 12345 Wh shows as 12.345 kWh.
                                    switch (pow10 & 0x78) // 1111 1000
                                    {
                                        case 0x00: // Энергия в Вт*ч 10^(n-3) 
                                            ii += (pow10 & 0x07) - 0x06;
                                            vms.edId = Ed_kWh; // кВт*ч
                                            getTarifEnergyRec(dev.Type, ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        case 0x08: // Энергия в Дж 10^(n) 
                                            // One combination of device type, manufacturer code
                                            // and version is shifted by n - 9 and gets unit code
                                            // 9; every other device shows kJ with n - 3.
                                            if ((dev.Type == Dev_Teplo) && (dev.Man == StringToMan("BTR")) && (dev.Vers == 00))
                                            {
                                                ii += (pow10 & 0x07) - 0x09;
                                                vms.edId = 9; // кВт/ч*100
                                            }
                                            else
                                            {
                                                ii += (pow10 & 0x07) - 3;
                                                vms.edId = Ed_kJ; // кДж
                                            }
                                            getTarifEnergyRec(dev.Type, ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        case 0x10: // Объем 10^(n-6) 
                                            ii += (pow10 & 0x07) - 0x06;
                                            vms.edId = Ed_m3; // куб. м
                                            getTarifVolumeRec(dev.Type, ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        // Heat devices show mass in tonnes, with three more
                                        // decimal places than the kg shown for others. VIF 0x1B
                                        // with a raw 5000 gives 5.000 t on a heat device and 5000
                                        // kg elsewhere.
                                        case 0x18: // Масса 10^(n-3) 
                                            if (dev.Type == Dev_Teplo)
                                            {
                                                ii += (pow10 & 0x07) - 0x06;
                                                vms.edId = Ed_t; // т 
                                            }
                                            else
                                            {
                                                ii += (pow10 & 0x07) - 3;
                                                vms.edId = Ed_kg; // кг
                                            }
                                            getTarifMassRec(dev.Type, ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        case 0x28: // Мощность в Вт 10^(n-3) 
                                            ii += (pow10 & 0x07) - 3;
                                            vms.edId = Ed_W; // Вт
                                            getTarifPowerRec(dev.Type, ref vms);
                                            t = true;
                                            break;
                                        case 0x30: // Мощность в Дж/ч 10^(n)
                                            ii += (pow10 & 0x07) - 0x06;
                                            vms.edId = 0x18; // Гкал/ч
                                            getTarifPowerRec(dev.Type, ref vms);
                                            t = true;
                                            break;
                                        case 0x38: // Объёмный расход 10^(n-6) 
                                            ii += (pow10 & 0x07) - 0x06;
                                            vms.edId = Ed_m3h; // куб.м/ч
                                            getTarifVolumeFlowRateRec(ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        case 0x40: // Объёмный расход 10^(n-7) 
                                            ii += (pow10 & 0x07) - 0x07;
                                            vms.edId = Ed_m3m; // куб.м/мин
                                            getTarifVolumeFlowRateRec(ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        case 0x48: // Объемный расход 10^(n-9)
                                            ii += (pow10 & 0x07) - 9;
                                            vms.edId = Ed_m3s; // куб.м/c
                                            getTarifVolumeFlowRateRec(ref ListDif, ref vms);
                                            t = true;
                                            break;
                                        case 0x50: // Массовый расход 10^(n-3)
                                            ii += (pow10 & 0x07) - 3;
                                            vms.edId = Ed_kgh; // кг/ч
                                            getTarifMassFlowRateRec(ref vms);
                                            t = true;
                                            break;
                                        default:
                                            t = false;
                                            break;
                                    }
                                    // Groups with only 2 exponent bits are tried with mask 0x7C
                                    // after the 3-bit groups fail, since none of their codes
                                    // matches a 3-bit case. For the time groups the low 2 bits
                                    // pick seconds, minutes, hours or days, and ii is left
                                    // unchanged.
                                    if (!t)
                                    {
                                        switch (pow10 & 0x7C) // 1111 1100
                                        {
                                            case 0x20: // Временной интервал с
                                                switch (pow10 & 0x03)
                                                {
                                                    case 0x00:
                                                        vms.edId = Ed_sec; // с
                                                        break;
                                                    case 0x01:
                                                        vms.edId = Ed_min; // мин
                                                        break;
                                                    case 0x02:
                                                        vms.edId = Ed_hour; // ч
                                                        break;
                                                    case 0x03:
                                                        vms.edId = Ed_day; //  дней
                                                        break;
                                                }
                                                vms.titleId = Title_TimeWorking;
                                                t = true;
                                                break;
                                            case 0x24: // Действительное время  
                                                switch (pow10 & 0x03)
                                                {
                                                    case 0x00:
                                                        vms.edId = Ed_sec; // с
                                                        break;
                                                    case 0x01:
                                                        vms.edId = Ed_min; // мин
                                                        break;
                                                    case 0x02:
                                                        vms.edId = Ed_hour; // ч
                                                        break;
                                                    case 0x03:
                                                        vms.edId = Ed_day; //  дней
                                                        break;
                                                }
                                                vms.titleId = Title_PeriodNormalWork;
                                                t = true;
                                                break;
                                            // Temperatures take n from the low 2 bits: VIF 0x5A
                                            // gives n = 2 and ii += -1, so a raw 215 shows as
                                            // 21.5.
                                            case 0x58: // Температура потока 10^(n-3) 
                                                ii += (pow10 & 0x03) - 3;
                                                vms.edId = 0x1D; // К
                                                getTarifFlowTempRec(ref ListDif, ref vms);
                                                t = true;
                                                break;
                                            case 0x5C: // Температура в помещении 10^(n-3) 
                                                ii += (pow10 & 0x03) - 3;
                                                vms.edId = 0x1D; // К
                                                vms.titleId = 31;
                                                t = true;
                                                break;
                                            case 0x60: // Температура перепада 10^(n-3) 
                                                ii += (pow10 & 0x03) - 3;
                                                vms.edId = 0x1E; // мК
                                                getTarifTempDiffRec(ref ListDif, ref vms);
                                                t = true;
                                                break;
                                            case 0x64: // Температура внешняя 10^(n-3) 
                                                ii += (pow10 & 0x03) - 3;
                                                vms.edId = 0x1D; // К
                                                getTarifTempExternalRec(ref ListDif, ref vms);
                                                t = true;
                                                break;
                                            // Heat devices get unit code 0x21 and other devices
                                            // 0x20, with the same exponent.
                                            case 0x68: // Давление 10^(n-3) 
                                                ii += (pow10 & 0x03) - 3;
                                                if (dev.Type == Dev_Teplo)
                                                {
                                                    vms.edId = 0x21; // мПа
                                                }
                                                else
                                                {
                                                    vms.edId = 0x20; // кПа
                                                }
                                                getTarifPressureRec(ref ListDif, ref vms);
                                                t = true;
                                                break;
                                            case 0x70: // Cчётчик элементов времени
                                                switch (pow10 & 0x03)
                                                {
                                                    case 0x00:
                                                        vms.edId = Ed_sec; // с
                                                        break;
                                                    case 0x01:
                                                        vms.edId = Ed_min; // мин
                                                        break;
                                                    case 0x02:
                                                        vms.edId = Ed_hour; // ч
                                                        break;
                                                    case 0x03:
                                                        vms.edId = Ed_day; //  дней
                                                        break;
                                                }
                                                vms.titleId = 16;
                                                t = true;
                                                break;
                                            case 0x74: // Coшибка
                                                switch (pow10 & 0x03)
                                                {
                                                    case 0x00:
                                                        vms.edId = Ed_sec; // с
                                                        break;
                                                    case 0x01:
                                                        vms.edId = Ed_min; // мин
                                                        break;
                                                    case 0x02:
                                                        vms.edId = Ed_hour; // ч
                                                        break;
                                                    case 0x03:
                                                        vms.edId = Ed_day; //  дней
                                                        break;
                                                }
                                                vms.titleId = 0x0F;
                                                t = true;
                                                break;
                                        }
                                    }
                                    // A VIF outside every group leaves t false, so nothing is
                                    // stored and only the raw log line is written for the record.
                                    if (t)
                                    {
                                        // A float NaN, or a no-data record's empty text, has no
                                        // digits to shift, so the text is shown as is.
                                        if ((str2 == "") || (str2.ToLower() == "nan"))
                                        {
                                            vms.val = str2;
                                        }
                                        else
                                        {
                                            // A negative ii becomes a decimal point: the digits
                                            // are left-padded with zeros to at least |ii| + 1, so
                                            // a 0 stays before the point. "5" with ii = -3 becomes
                                            // "0005" and then "0.005", and "12000" with ii = -3
                                            // becomes "12.000", trailing zeros kept. A positive ii
                                            // appends that many zeros: "12" with ii = 2 becomes
                                            // "1200".
                                            lenn = Math.Abs(ii);
                                            if (ii < 0)
                                            {
                                                while ((str2.Length < (lenn + 1)))
                                                {
                                                    str2 = "0" + str2;
                                                }
                                                str2 = str2.Insert(str2.Length - lenn, ".");
                                            }
                                            else
                                            {
                                                lenn = 1;
                                                for (; lenn <= ii; lenn++)
                                                {
                                                    str2 = str2 + "0";
                                                }
                                            }
                                            vms.val = prefix + str2;
                                        }
                                        // The log line is built from the finished vms, after val
                                        // has its sign and point.
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        ListValue.Add(vms);
                                    }
                                    break;
                            }
                            break;
                        // Two-byte VIFs store the text as read, with no decimal shift. The three
                        // table checks test different first bytes, so at most one matches, and an
                        // identification-number record breaks out before any of them.
                        case 2:
                            if (ListVif[1] == 0x76) // Identification Number
                            {
                                vms.edId = 56;
                                vms.postfixNum = 0;
                                vms.prefixNum = 0;
                                vms.val = str2;
                                ListValue.Add(vms);
                                break;
                            }
                            if (ListVif[0] == 0xFB)
                            {
                                switch (ListVif[ListVif.Count - 1])
                                {
                                    case 0x02:
                                    case 0x04:
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        // Last byte 0x02 picks kVARh and 0x04 picks VARh; the raw
                                        // digits are stored unscaled.
                                        vms.edId = ((ListVif[ListVif.Count - 1] == 0x02) ? Ed_kVARh : Ed_VARh);
                                        getTarifReactiveEnergyRec(ref ListDif, ref vms);
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                    case 0x09: // Термическая энергия
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = 0x24; // кВт*ч
                                        getTarifEnergyRec(dev.Type, ref ListDif, ref vms);
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                    case 0x0D: // Мгновенная мощность
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = 0x17; // кВт
                                        getTarifEnergyRec(dev.Type, ref ListDif, ref vms);
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                }
                            }
                            if (ListVif[0] == 0xFD)
                            {
                                switch (ListVif[ListVif.Count - 1])
                                {
                                    case 0x0E:
                                        if (((ListDif[0] & DIF_SPECIAL) == DIF_BCD_4))
                                        {
                                            // For a BCD_4 value the two bytes just consumed print
                                            // as high.low in hex, so stored bytes 0x05, 0x02 log
                                            // as 02.05; other widths log the decimal result.
                                            // Either way, val gets the decimal text of the raw
                                            // result.
                                            logStr = logStr + String.Format("{0:X4}\r\n", vms.result) +
                                                     "   Firmware Ver: " +
                                                     String.Format("{0:X2}.{1:X2}\r\n", MsgBuf[indx - 1],
                                                         MsgBuf[indx - 2]);
                                            vms.titleId = Title_FirmwareVer;
                                        }
                                        else
                                        {
                                            logStr = logStr + vms.result + "\r\n";
                                            vms.titleId = 57;
                                        }
                                        str2 = vms.result.ToString();
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        ListValue.Add(vms);
                                        break;
                                    case 0x0C: // Версия ПО
                                        // Reads the last two value bytes whatever the width,
                                        // printing the high byte without padding: stored bytes
                                        // 0x23, 0x01 give 1.23.
                                        str2 = String.Format("{0:X}.{1:X2}", MsgBuf[indx - 1], MsgBuf[indx - 2]);
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        vms.titleId = Title_FirmwareVer;
                                        ListValue.Add(vms);
                                        TechValue.Add(vms);
                                        logStr = logStr + String.Format("0x{0:X2}{1:X2}\r\n", MsgBuf[indx - 1], MsgBuf[indx - 2]) +
                                                 "   Версия ПО: " + str2 +
                                                 "\r\n";
                                        break;
                                    case 0x17: // Flags
                                        {
                                            vms.postfixNum = 0;
                                            // val takes only the last value byte, so for a 16- or
                                            // 32-bit value it holds the most significant byte. The
                                            // log below prints the whole result in hex sized to
                                            // the width, and 24- and 48-bit widths get no hex
                                            // line.
                                            str2 = String.Format("{0}", MsgBuf[indx - 1]);
                                            vms.prefixNum = 0;
                                            vms.val = str2;
                                            vms.edId = Ed_None;
                                            vms.titleId = Title_Alarm;
                                            ListValue.Add(vms);
                                            TechValue.Add(vms);
                                            logStr = logStr + "   ";
                                            if (vms.size == 8)
                                            {
                                                logStr = logStr + String.Format("Flags: 0x{0:X2}\r\n", vms.result);
                                            }
                                            else if (vms.size == 16)
                                            {
                                                logStr = logStr + String.Format("Flags: 0x{0:X4}\r\n", vms.result);
                                            }
                                            else if (vms.size == 32)
                                            {
                                                logStr = logStr + String.Format("Flags: 0x{0:X8}\r\n", vms.result);
                                            }
                                        }
                                        break;
                                    // Hardware version and the long counter store the raw result
                                    // in decimal and add no log line of their own.
                                    case 0x1D: // Hardware version
                                        vms.postfixNum = 0;
                                        str2 = vms.result.ToString();
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        vms.titleId = 49;
                                        ListValue.Add(vms);
                                        break;
                                    case 0x0F: // Длинный счетчик (версия прибора)
                                        vms.postfixNum = 0;
                                        str2 = vms.result.ToString();
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        vms.titleId = 57;
                                        ListValue.Add(vms);
                                        break;
                                    default:
                                        logStr = logStr + "   - Неизвестное значение VIFE: " +
                                                 String.Format("{0:X2}\n", ListVif[ListVif.Count - 1]);
                                        break;
                                }
                            }
                            if (ListVif[0] == 0xFF)
                            {
                                switch (ListVif[ListVif.Count - 1])
                                {
                                    case 0x12: // Тип Bus
                                        vms.val = str2;
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.edId = Ed_None;
                                        vms.titleId = Title_FirmwareId;
                                        ListValue.Add(vms);
                                        TechValue.Add(vms);
                                        logStr = logStr + "   Firmware Id: " + str2 + "\r\n";
                                        break;
                                    case 0x17: // Уровень сигнала
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        // The signal level is the value's byte just consumed,
                                        // read as signed dBm, as in the log line.
                                        vms.val = String.Format("{0}", (sbyte) MsgBuf[indx - 1]);
                                        vms.edId = Ed_dBm; // дБм 
                                        vms.titleId = Title_SignalLevel;
                                        ListValue.Add(vms);
                                        // iv is the low byte of result, which for an 8-bit value
                                        // is the same byte as val's.
                                        iv = (sbyte) vms.result;
                                        logStr = logStr + "   Уровень сигнала: " +
                                                 String.Format("{0}", iv) + " дБм\r\n";

                                        break;
                                    // These endings store str2 unscaled, each with its own unit
                                    // and title code, and log the formatted record through
                                    // getValueStr.
                                    case 0x18: // Истинное Время
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_hour; // ч
                                        vms.titleId = 38;
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                    case 0x1A: // Длинный счетчик времени
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        vms.titleId = 59;
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                    case 0x1D: // Длинный счетчик (версия прибора)
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        vms.titleId = 57;
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                    case 0x1F: // Длинный счетчик помещения
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        vms.edId = Ed_None;
                                        vms.titleId = 58;
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;
                                }
                            }
                            break;
                        // Three-byte VIFs are stored only when the first byte is 0xFB and the last
                        // is 0x76; other 0xFB endings log a note, and other first bytes add
                        // nothing.
                        case 3:
                            if (ListVif[0] == 0xFB)
                            {
                                switch (ListVif[ListVif.Count - 1])
                                {
                                    case 0x76:
                                        vms.edId = Ed_None;
                                        vms.titleId = 56;
                                        vms.postfixNum = 0;
                                        vms.prefixNum = 0;
                                        vms.val = str2;
                                        ListValue.Add(vms);
                                        logStr = logStr + "   " + getValueStr(dev.Type, ref vms) + "\r\n";
                                        break;

                                    default:
                                        logStr = logStr + "   - Неизвестное значение VIF:";
                                        break;
                                }
                            }
                            break;
                    }
                    // Emits one log block per record. The ASCII-unit and 0x6E branches emit their own
                    // before continue; the 0x79 branch skips it.
                    OutLogStr(logStr);
                }
            }
            catch (Exception e)
            {
                // Any exception, such as an index past the end of MsgBuf, stops decoding here. Its
                // message goes to RfView, and the method still logs the separator and returns 0,
                // keeping the records already in ListValue.
                RfView.AppendText(e.Message);
                RfView.AppendText("\r\n");
            }
            OutLogStr("------------------------------------------------------------------\r\n");
            return 0;
        }


        /// <summary>
        /// Unpacks a date and time packed into val in the bit layout selected by size and stores it
        /// in TimeResult. Returns 0 on success, and 0x9E for any size other than 16, 32 or 48 or
        /// when the fields make no valid date. Fields a layout lacks stay 0, such as the time in
        /// the 16-bit layout.
        /// </summary>
        ushort ParseDate(int size, ulong val)
        {
            const int fFirstCentury = 1900;
            const int fSecondCentury = 2000;
            ushort year;
            byte month, day;
            byte hour = 0x00;
            byte min = 0x00;
            byte sec = 0x00;
            switch (size)
            {
                // Day is bits 0 to 4 and month bits 8 to 11. The 7-bit year takes its low part
                // from bits 5 to 7 and its high part from bits 12 to 15. Example: 0x3305 gives day
                // 5, month 3 and year 0 | (0x19 & 0x78) = 24, so 2024.
                case 16: // Short
                    day = (byte) (val & 0x1FuL);
                    month = (byte) ((val >> 0x08) & 0x0FuL);
                    year = (ushort) ((((val >> 0x05) & 0x07uL) | ((val >> 0x09) & 0x78uL)));
                    // Years up to 80 go into the 2000s and higher ones into the 1900s: 80 gives
                    // 2080 and 81 gives 1981.
                    if (year <= 80)
                        year += fSecondCentury;
                    else
                        year += fFirstCentury;
                    break;
                // Minute is bits 0 to 5, hour bits 8 to 12, day bits 16 to 20 and month bits 24 to
                // 27, with seconds fixed at 0. The year is 1900, plus 100 times bits 13 and 14,
                // plus a 7-bit year from bits 21 to 23 and 28 to 31. A century field of 1 and a
                // year of 24 give 2024.
                case 32: // Long
                    sec = 0x00;
                    min = (byte) (val & 0x3FuL);
                    hour = (byte) ((val >> 0x08) & 0x1FuL);
                    day = (byte) ((val >> 0x10) & 0x1FuL);
                    month = (byte) ((val >> 0x18) & 0x0FuL);
                    year = (ushort) (fFirstCentury + 100*((val >> 0x0D) & 0x03uL) +
                                     (((val >> 0x15) & 0x07uL) | ((val >> 0x19) & 0x78uL)));
                    break;
                // Each field sits one byte above its place in the 32-bit layout: seconds in bits 0
                // to 5, minutes 8 to 13, hour 16 to 20, day 24 to 28 and month 32 to 35. The year
                // comes from bits 29 to 31 and 36 to 39 and uses the same pivot at 80 as the
                // 16-bit form.
                case 48:
                    sec = (byte) (val & 0x3FuL);
                    min = (byte) ((val >> 0x08) & 0x3FuL);
                    hour = (byte) ((val >> 0x10) & 0x1FuL);
                    day = (byte) ((val >> 0x18) & 0x1FuL);
                    month = (byte) ((val >> 0x20) & 0x0FuL);
                    year = (ushort) ((((val >> 0x1D) & 0x07uL) | ((val >> 0x21) & 0x78uL)));
                    if (year <= 80)
                        year += fSecondCentury;
                    else
                        year += fFirstCentury;
                    break;
                default:
                    return 0x9E;
            }
            try
            {
                // The DateTime constructor throws for month 0, day 0, a day past the month's end,
                // an hour above 23, or a minute or second above 59. An all-zero 16-bit field, for
                // instance, gives day 0 and lands in the catch.
                TimeResult = new DateTime(year, month, day, hour, min, sec);
            }
            catch (Exception)
            {
                // The error goes into the log text; the fallback time and the error code take effect.
                logStr = logStr + string.Format("Ошибка параметра времени\r\nДень: {0}, Месяц: {1}, Год: {2}, Час: {3}, Мин: {4}, Сек: {5}\r\n",
                    day, month, year, hour, min, sec);
                TimeResult = DateTime.Now;
                return 0x9E;
            }
            return 0;
        }
    }
}
