// Stand-in for the hub device (концентратор), written for running and testing the configurator
// here. It is a plain device model, not the firmware: every frame is answered from the state
// below, held in memory for the life of the process (a list read returns what is in its list, a
// write changes the state, a read after a write returns what was written). Replies are built
// from the structs of src/Protocol.cs; requests are read with the request structs' offsets.
//
// Starting state (number, version and device come from the command line):
//   identity     number as given (BCD on the wire), edition 0x4105 until UD_WID sets one;
//                Device 0x4105, Version 9, SoftID 0x0101, BuildNum 15.03.2019 (0x3C73);
//                MainAck.Time = operating hours, 1200 + hours since the stub started.
//   clock        the PC clock plus an offset (0 at start); UD_RRTC write sets the offset.
//   main list    #0 HM TPL 20190001 v1 (state 1 OK), #1 EM ELE 20190002 v2 (state 2 WARNING).
//                Entries added later get state 2 and RecFlags = the DevFlag sent.
//   heard list   #0 WM VOD 20190003 v1 -67 dBm, #1 GM GAZ 20190004 v1 -82 dBm,
//                #2 WWM VOD 20190005 v1 -90 dBm (state 1).
//   itf meters   #0 dev_type 0, RS485 (itf 0), address 1, 9600 Bd, serial 00123456, ELE, v1,
//                result 0 (not yet polled).
//   links        #0 hub 77700002 SET v1 type 0x31 over RS485 (DevFlag 1, RSSI bit 0), state 1.
//   servers      main "data.example.net;8080" + "bin/chronos.cgi;0000" (state 1 OK),
//                additional "reserve.example.net;8081" + "bin/chronos.cgi;0" (state 2 WARNING);
//                APN "internet;gdata;gdata"; schedule 30 min, frequency index 1 (time 0x5E);
//                period index 2 without the even-hour bit; channel 1 (GSM); network mode 0.
//   Ethernet     fixed 192.0.2.50 / 255.255.255.0 / gateway 192.0.2.1, server 0 (by DNS),
//                DNS 0 (automatic); UD_MYIP gives the fixed values or, for a 0 field,
//                192.0.2.77 / 255.255.255.0 / 192.0.2.1 / server 203.0.113.10 / DNS 192.0.2.1;
//                MAC 02:53:45:54:00:01. Remote control 198.51.100.20 port 4001.
//   ports        modem 9600 Bd, Mode 0; timeouts 30 / 60 / 300; RS485 9600 Bd, pause 10.
//   radio        mode 0 (receive), flags 0, RF length 64, exchange channel 5; RF settings
//                Carrier 1093493, Channel 0, PAValue 192, RXAtten 0, DVGA 1, Amplitude 3,
//                Thresold -3, LNA 0; frequency coefficient 1093493.
//   measured     VPwr 12000, VBat 3700, VGsm 4000 mV; GSM level -75 dBm; sensor multiplier
//                1.0; current 0.125; every hardware test and UD_MEAS pass (Flags 1).
//   protection   off.
//   journal      3 records at 0x000, 0x080, 0x0C0: the heat meter (energy, volume, flow, flow
//                and return temperatures, date/time 0x6D, version 0xFD 0x0C, operating time,
//                mass, volume; 65 bytes), the electricity meter (energy in tariff 1 and 2 via
//                DIFE 0x10 / 0x20, date/time; 32 bytes) and the water meter (volume, signal
//                level 0xFF 0x17, date/time; 28 bytes); none sent yet.
//   listen       3 records (struct Record) at 0x000, 0x040, 0x080 for the three heard meters.
//
// Rules the stub keeps:
//   - Answers only frames whose addressed number (offset 13) is its own or 0xFFFFFFFF. Header
//     CRCs of requests are checked only to note "bad header CRC" in the log line.
//   - List reads (UD_RMLIST / UD_RTLIST / UD_RLINK / UD_RILIST, val = index) return the first
//     entry whose index >= val, or Flags 26 when none is left. Indexes are given in order on
//     add and never renumbered on delete; a clear starts them again at 0.
//   - UD_WID answers Flags 0 under the old number; the new number holds from the next frame.
//   - Busy: UD_TRANS starts a GSM transmission lasting --busy-ms. While it lasts, every command
//     except UD_BROAD, UD_RMAIN and the reads of lists and settings (UD_RRTC 0x0002, UD_RMLIST,
//     UD_RTLIST, UD_RLINK, UD_RILIST, UD_RDOM, UD_RSQR, UD_RDOM_ADD, UD_RSQR_ADD, UD_RAPN,
//     UD_RPOST, UD_RPERIOD, UD_RGSM, UD_RNMODE, UD_RETH, UD_MYIP, UD_RETHREM, UD_RMODEM,
//     UD_RTOUT, 0x3101, 0x3103, UD_ROMODE, UD_READF, UD_RRFLEN, UD_RCHAN, UD_RRFP,
//     UD_RISENS_MUL) is answered with a SndAck whose Flags = 0x80008000 and changes nothing.
//     When the transmission ends every journal record counts as sent (with --busy-ms 0 at
//     once).
//   - Journal (UD_TVAL, CmdVal1.RecInfo = address): records sit at 64-byte aligned addresses;
//     record i+1 is at the address of i plus its length rounded up to 64. A reply carries the
//     record in the StringAck text and the address after it in strsize | flags << 16; an address
//     with no record starting there gets 0xFFFFFFFF and no text. Address 0xFFFFFFFF means the
//     first record not yet sent. Record bytes: [L, 2 bytes LE][DevDefin-shaped DeviceID: Man 2,
//     Serial 4, Vers 1, Type 1][M-Bus data records][2 bytes: block CRC over DeviceID + data];
//     L counts the DeviceID and the data records.
//     While the radio mode is 1 (listen) UD_TVAL serves the 20-byte listen records instead
//     (16 bytes in str1, 4 in str2), same addressing; 0xFFFFFFFF means the first one.
//   - UD_CJOURNAL empties both the journal and the listen records.
//   - Firmware: UD_PLSTART starts an empty image, UD_PLLOAD writes its block at the offset in
//     bytes 35..38 (data: 7 bytes at 39..45, the rest in the 16-byte blocks from 48; slen =
//     block length; with model 0x37 the old text loader's layout: slen - 4 bytes, 2 at 39..40,
//     the rest from 48), UD_PLEND writes firmware.bin in the working folder.
//   - Unknown command codes are logged and not answered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using SollaNor;

namespace SollaNor.Hub
{
    internal sealed class HubDevice
    {
        // ------------------------------------------------------------------ constants
        private const byte ReplyCI = 0x72;
        private const uint EndOfList = 26;
        private const uint AlreadyInList = 0xC0000000;
        private const uint BusyFlag = 0x80008000;
        private const uint NoRecord = 0xFFFFFFFF;
        private const uint Broadcast = 0xFFFFFFFF;
        private const int MinFrame = 32;
        private const int MaxText = 230;            // L is one byte: 25 + text <= 255
        private static readonly ushort HubMan = Wire.ManCode("SET");
        private static readonly Encoding Win1251 = Encoding.GetEncoding(1251);

        // Offsets taken from the structs, not counted by hand.
        private static readonly int OffCmd = Wire.Offset<CmdMsg>("Cmd");
        private static readonly int OffAccNum = Wire.Offset<CmdHead>("AccNum");
        private static readonly int OffIdNum = Wire.Offset<CmdHead>("IdNum");
        private static readonly int OffCI = Wire.Offset<CmdHead>("CI_field");
        private static readonly int OffCrc1 = Wire.Offset<CmdHead>("CRC1");
        private static readonly int OffLinkCrc = Wire.Offset<LinkHead>("CRC");
        private static readonly int OffSlen = Wire.Offset<StringCmd>("slen");
        private static readonly int[] CmdStr = Enumerable.Range(1, 9).Select(k => Wire.Offset<StringCmd>("str" + k)).ToArray();
        private static readonly int[] AckStr = Enumerable.Range(1, 16).Select(k => Wire.Offset<StringAck>("str" + k)).ToArray();
        private static readonly int AckHeadSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(AckHead));
        private static readonly int StringAckHeadData = Wire.DataLengthOfFrame(Wire.Offset<StringAck>("str1"));

        private static readonly HashSet<ushort> ReadsWhileBusy = new HashSet<ushort>
        {
            (ushort)UdCmd.UD_BROAD, (ushort)UdCmd.UD_RMAIN, (ushort)UdCmd.UD_RRTC,
            (ushort)UdCmd.UD_RMLIST, (ushort)UdCmd.UD_RTLIST, (ushort)UdCmd.UD_RLINK, (ushort)UdCmd.UD_RILIST,
            (ushort)UdCmd.UD_RDOM, (ushort)UdCmd.UD_RSQR, (ushort)UdCmd.UD_RDOM_ADD, (ushort)UdCmd.UD_RSQR_ADD,
            (ushort)UdCmd.UD_RAPN, (ushort)UdCmd.UD_RPOST, (ushort)UdCmd.UD_RPERIOD, (ushort)UdCmd.UD_RGSM,
            (ushort)UdCmd.UD_RNMODE, (ushort)UdCmd.UD_RETH, (ushort)UdCmd.UD_MYIP, (ushort)UdCmd.UD_RETHREM,
            (ushort)UdCmd.UD_RMODEM, (ushort)UdCmd.UD_RTOUT, (ushort)UdCmd.UD_R485BDR, (ushort)UdCmd.UD_R485PAUSE,
            (ushort)UdCmd.UD_ROMODE, (ushort)UdCmd.UD_READF, (ushort)UdCmd.UD_RRFLEN, (ushort)UdCmd.UD_RCHAN,
            (ushort)UdCmd.UD_RRFP, (ushort)UdCmd.UD_RISENS_MUL
        };

        // ------------------------------------------------------------------ state
        private sealed class ListEntry
        {
            public ushort Index;
            public DevDefin Dev;
            public byte RecFlags;
            public sbyte Rssi;
            public uint State;
        }

        private sealed class ItfEntry
        {
            public ushort Index;
            public byte DevType, ItfType;
            public uint NetAdr, UartBdr, Serial;
            public ushort Man, Version;
            public uint Result;
        }

        private sealed class JournalRecord
        {
            public uint Address;
            public string Name;
            public byte[] Bytes;
            public bool Sent;
        }

        private sealed class ListenRecord
        {
            public uint Address;
            public Record Rec;
        }

        private readonly object sync = new object();

        private uint number;                 // BCD
        private ushort edition;
        private readonly ushort device, version;
        private readonly ushort softId = 0x0101;
        private readonly ushort buildNum = PackBuildDate(15, 3, 2019);
        private readonly DateTime started = DateTime.Now;
        private const uint HoursAtStart = 1200;
        private TimeSpan clockOffset = TimeSpan.Zero;

        private readonly List<ListEntry> mainList = new List<ListEntry>();
        private readonly List<ListEntry> heardList = new List<ListEntry>();
        private readonly List<ListEntry> links = new List<ListEntry>();
        private readonly List<ItfEntry> itfList = new List<ItfEntry>();
        private ushort nextMain, nextHeard, nextLink, nextItf;

        private string domMain = "data.example.net;8080", sqrMain = "bin/chronos.cgi;0000";
        private string domAdd = "reserve.example.net;8081", sqrAdd = "bin/chronos.cgi;0";
        private readonly ushort stateMain = (ushort)ServerState.SERVER_STATE_OK;
        private readonly ushort stateAdd = (ushort)ServerState.SERVER_STATE_WARNING;
        private string apn = "internet;gdata;gdata";
        private byte postTime = 30 | (1 << 6);
        private ushort period = 2;
        private ushort channel = 1;          // 0 none, 1 GSM, 2 Ethernet
        private ushort netMode = 0;

        private uint ethIp = Ip(192, 0, 2, 50), ethMask = Ip(255, 255, 255, 0), ethGw = Ip(192, 0, 2, 1);
        private uint ethServer = 0, ethDns = 0;
        private static readonly uint DhcpIp = Ip(192, 0, 2, 77), DhcpMask = Ip(255, 255, 255, 0),
            DhcpGw = Ip(192, 0, 2, 1), DhcpDns = Ip(192, 0, 2, 1), DnsServer = Ip(203, 0, 113, 10);
        private static readonly byte[] Mac = { 0x02, 0x53, 0x45, 0x54, 0x00, 0x01 };
        private uint remIp = Ip(198, 51, 100, 20);
        private ushort remPort = 4001;

        private uint modemBaud = 9600;
        private byte modemMode = 0;
        private uint toWaitData = 30, toNoData = 60, toNoConnect = 300;
        private uint rs485Baud = 9600, rs485Pause = 10;

        private ushort radioMode = 0;        // 0 receive, 1 listen
        private uint radioFlags = 0;         // bit 0 receive all, bit 1 commands
        private ushort rfLength = 64;
        private ushort exchangeChannel = 5;
        private uint rfCarrier = 1093493;
        private byte rfChannel = 0, rfPA = 192, rfRxAtten = 0, rfDvga = 1, rfAmplitude = 3, rfLna = 0;
        private sbyte rfThreshold = -3;
        private uint freqCoeff = 1093493;

        private ushort vPwr = 12000, vBat = 3700, vGsm = 4000;
        private int gsmRssi = -75;
        private float sensorMul = 1.0f, current = 0.125f;
        private readonly Dictionary<ushort, uint> testResults = new Dictionary<ushort, uint>
        {
            { (ushort)UdCmd.UD_MEAS, 1 }, { (ushort)UdCmd.UD_TMEM, 1 }, { (ushort)UdCmd.UD_TGSM, 1 },
            { (ushort)UdCmd.UD_TETH, 1 }, { (ushort)UdCmd.UD_TCAN, 1 }, { (ushort)UdCmd.UD_T232, 1 },
            { (ushort)UdCmd.UD_T485, 1 }
        };
        private bool protection;

        private readonly List<JournalRecord> journal = new List<JournalRecord>();
        private readonly List<ListenRecord> listen = new List<ListenRecord>();

        private MemoryStream firmware;
        private readonly int busyMs;
        private bool transmitting;
        private DateTime transmitEnd;
        private Timer transmitTimer;

        public HubDevice(uint numberBcd, ushort version, ushort device, int busyMs)
        {
            number = numberBcd;
            this.version = version;
            this.device = device;
            edition = 0x4105;
            this.busyMs = busyMs;

            DevDefin heat = Dev("TPL", 0x20190001, 1, (byte)TDevTypeMessage.DEV_WARM);
            DevDefin elec = Dev("ELE", 0x20190002, 2, (byte)TDevTypeMessage.DEV_E);
            DevDefin water = Dev("VOD", 0x20190003, 1, (byte)TDevTypeMessage.DEV_COLD_WATER);
            DevDefin gas = Dev("GAZ", 0x20190004, 1, (byte)TDevTypeMessage.DEV_G);
            DevDefin hot = Dev("VOD", 0x20190005, 1, (byte)TDevTypeMessage.DEV_HOT_WATER);

            AddEntry(mainList, ref nextMain, heat, 0, 0, (uint)ServerState.SERVER_STATE_OK);
            AddEntry(mainList, ref nextMain, elec, 0, 0, (uint)ServerState.SERVER_STATE_WARNING);
            AddEntry(heardList, ref nextHeard, water, 0, -67, 1);
            AddEntry(heardList, ref nextHeard, gas, 0, -82, 1);
            AddEntry(heardList, ref nextHeard, hot, 0, -90, 1);
            AddEntry(links, ref nextLink, Dev("SET", 0x77700002, 1, 0x31), 1, 1, (uint)ServerState.SERVER_STATE_OK);
            itfList.Add(new ItfEntry
            {
                Index = nextItf++, DevType = 0, ItfType = 0, NetAdr = 1, UartBdr = 9600, Serial = 0x00123456,
                Man = Wire.ManCode("ELE"), Version = 1, Result = 0
            });

            var t0 = new DateTime(2024, 3, 1, 0, 0, 0);
            AddJournal("HM TPL 20190001", heat, new MBus()
                .Rec(0x04, 0x06).U32(12345)                 // energy 12345 kWh
                .Rec(0x04, 0x13).U32(456789)                // volume 456.789 m3
                .Rec(0x02, 0x3B).U16(1250)                  // flow 1.250 m3/h
                .Rec(0x02, 0x59).U16(7050)                  // flow temperature 70.50 C
                .Rec(0x02, 0x5D).U16(4520)                  // return temperature 45.20 C
                .Rec(0x04, 0x6D).U32(MBus.TypeF(t0))        // date and time
                .Rec(0x02, 0xFD, 0x0C).U16(0x0102)          // version 1.02
                .Rec(0x04, 0x22).U32(1500)                  // operating time 1500 h
                .Rec(0x04, 0x1B).U32(1234)                  // mass 1.234 t
                .Rec(0x04, 0x14).U32(45678)                 // volume 456.78 m3
                .ToArray());
            AddJournal("EM ELE 20190002", elec, new MBus()
                .Rec(0x84, 0x10, 0x04).U32(123456)          // tariff 1: 1234.56 kWh
                .Rec(0x84, 0x20, 0x04).U32(65432)           // tariff 2: 654.32 kWh
                .Rec(0x04, 0x6D).U32(MBus.TypeF(t0.AddMinutes(15)))
                .ToArray());
            AddJournal("WM VOD 20190003", water, new MBus()
                .Rec(0x04, 0x13).U32(98765)                 // volume 98.765 m3
                .Rec(0x01, 0xFF, 0x17).U8(unchecked((byte)-67)) // signal level -67 dBm
                .Rec(0x04, 0x6D).U32(MBus.TypeF(t0.AddMinutes(30)))
                .ToArray());

            var heardAt = new DateTime(2024, 3, 1, 10, 0, 5);
            foreach (ListEntry e in heardList)
            {
                listen.Add(new ListenRecord
                {
                    Address = (uint)(listen.Count * 64),
                    Rec = new Record
                    {
                        GermID = 0, // filled with the current number when served
                        DevID = e.Dev.Id, Man = e.Dev.Man, Vers = e.Dev.Version, Type = e.Dev.Type,
                        trs = new RecTime
                        {
                            year = (ushort)heardAt.Year, month = (byte)heardAt.Month, day = (byte)heardAt.Day,
                            hour = (byte)heardAt.Hour, min = (byte)heardAt.Minute, sec = (byte)heardAt.Second,
                            rssi = e.Rssi
                        }
                    }
                });
                heardAt = heardAt.AddMinutes(7);
            }
        }

        // ------------------------------------------------------------------ entry point
        /// <summary>Handles what one Receive returned; returns the reply bytes or null.</summary>
        public byte[] HandleReceived(byte[] buf, int n)
        {
            lock (sync)
            {
                int start = 0;
                if (n >= 3 && buf[0] == '+' && buf[1] == '+' && buf[2] == '+')
                {
                    Program.Log("+++");
                    start = 3;
                }
                int len = n - start;
                if (len < MinFrame)
                {
                    if (len > 0)
                        Program.Log(string.Format("short data ({0} bytes) ignored", len));
                    return null;
                }
                var frame = new byte[len];
                Array.Copy(buf, start, frame, 0, len);
                try
                {
                    return HandleFrame(frame, len);
                }
                catch (Exception e)
                {
                    Program.Log(string.Format("frame of {0} bytes: error {1}: {2}", len, e.GetType().Name, e.Message));
                    return null;
                }
            }
        }

        private byte[] HandleFrame(byte[] f, int len)
        {
            ushort cmd = BitConverter.ToUInt16(f, OffCmd);
            byte acc = f[OffAccNum];
            uint addr = BitConverter.ToUInt32(f, OffIdNum);
            string prefix = string.Format("{0} 0x{1:X4} acc={2}", CmdName(cmd), cmd, acc);
            if (!Wire.CrcOk(f, 0, OffLinkCrc, OffLinkCrc) || !Wire.CrcOk(f, OffCI, OffCrc1 - OffCI, OffCrc1))
                prefix += " [bad header CRC]";

            if (addr != number && addr != Broadcast)
            {
                Program.Log(string.Format("{0}: addressed to {1:X8}, not to {2:X8}: ignored", prefix, addr, number));
                return null;
            }

            FinishTransmissionIfDue();
            if (transmitting && !ReadsWhileBusy.Contains(cmd))
            {
                int left = Math.Max(0, (int)(transmitEnd - DateTime.Now).TotalMilliseconds);
                Program.Log(string.Format("{0}: busy (GSM transmission, {1} ms left): Flags 0x80008000", prefix, left));
                return FlagsReply(BusyFlag, acc);
            }

            string msg;
            byte[] reply = Dispatch(cmd, f, len, acc, out msg);
            Program.Log(prefix + ": " + msg);
            return reply;
        }

        // ------------------------------------------------------------------ commands
        private unsafe byte[] Dispatch(ushort code, byte[] f, int len, byte acc, out string msg)
        {
            switch (code)
            {
                // ---------------------------------------------------------- identity, clock
                case (ushort)UdCmd.UD_BROAD:
                    msg = string.Format("broadcast: answered as {0:X8}", number);
                    return FlagsReply(0, acc);

                case (ushort)UdCmd.UD_RMAIN:
                {
                    uint hours = HoursAtStart + (uint)(DateTime.Now - started).TotalHours;
                    var a = new MainAck { Device = device, Version = version, SoftID = softId, BuildNum = buildNum, Time = hours };
                    msg = string.Format("Device 0x{0:X4}, Version {1}, SoftID 0x{2:X4}, BuildNum 0x{3:X4} (15.03.2019), Time {4} h",
                        device, version, softId, buildNum, hours);
                    return Reply(a, acc);
                }

                case (ushort)UdCmd.UD_RRTC:
                    msg = "clock " + Clock.ToString("dd.MM.yyyy HH:mm:ss");
                    return TimeReply(acc);

                case 0x0082:
                {
                    var c = Wire.Deserialize<CmdTime>(f, len);
                    DateTime t;
                    try
                    {
                        t = new DateTime(c.year, c.month, c.day, c.hour, c.minute, c.second);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        msg = string.Format("invalid time {0}.{1}.{2} {3}:{4}:{5}: clock kept at {6:dd.MM.yyyy HH:mm:ss}",
                            c.day, c.month, c.year, c.hour, c.minute, c.second, Clock);
                        return TimeReply(acc);
                    }
                    clockOffset = t - DateTime.Now;
                    msg = string.Format("clock set to {0:dd.MM.yyyy HH:mm:ss} (day of week {1})", t, c.dayofweek);
                    return TimeReply(acc);
                }

                case (ushort)UdCmd.UD_WID:
                {
                    var c = Wire.Deserialize<CmdDevice>(f, len);
                    byte[] r = FlagsReply(0, acc);          // still under the old number
                    msg = string.Format("number {0:X8} -> {1:X8}, edition 0x{2:X4} -> 0x{3:X4} (this answer under the old number)",
                        number, c.Defin.Id, edition, c.Defin.Man);
                    number = c.Defin.Id;
                    edition = c.Defin.Man;
                    return r;
                }

                // ---------------------------------------------------------- meter lists
                case (ushort)UdCmd.UD_RMLIST:
                    return ListReply(mainList, Val(f, len), acc, out msg);
                case (ushort)UdCmd.UD_RTLIST:
                    return ListReply(heardList, Val(f, len), acc, out msg);
                case (ushort)UdCmd.UD_RLINK:
                    return ListReply(links, Val(f, len), acc, out msg);

                case (ushort)UdCmd.UD_WMLIST:
                {
                    var c = Wire.Deserialize<CmdDevice>(f, len);
                    if (mainList.Any(e => e.Dev.Id == c.Defin.Id))
                    {
                        msg = string.Format("{0} already in the main list: Flags 0xC0000000", Describe(c.Defin));
                        return FlagsReply(AlreadyInList, acc);
                    }
                    ListEntry n = AddEntry(mainList, ref nextMain, c.Defin, c.DevFlag, 0, (uint)ServerState.SERVER_STATE_WARNING);
                    msg = string.Format("main list + #{0} {1} (DevFlag {2}), {3} entries", n.Index, Describe(n.Dev), c.DevFlag, mainList.Count);
                    return FlagsReply(n.Index, acc);
                }
                case (ushort)UdCmd.UD_DMLIST:
                    return DeleteReply(mainList, "main list", Val(f, len), acc, out msg);
                case (ushort)UdCmd.UD_CMLIST:
                    msg = string.Format("main list cleared ({0} entries removed)", mainList.Count);
                    mainList.Clear();
                    nextMain = 0;
                    return FlagsReply(0, acc);

                case (ushort)UdCmd.UD_DTLIST:
                    return DeleteReply(heardList, "heard list", Val(f, len), acc, out msg);
                case (ushort)UdCmd.UD_CTLIST:
                    msg = string.Format("heard list cleared ({0} entries removed)", heardList.Count);
                    heardList.Clear();
                    nextHeard = 0;
                    return FlagsReply(0, acc);

                case (ushort)UdCmd.UD_WLINK:
                {
                    var c = Wire.Deserialize<CmdDevice>(f, len);
                    if (links.Any(e => e.Dev.Id == c.Defin.Id))
                    {
                        msg = string.Format("link {0:X8} already there: Flags 0xC0000000", c.Defin.Id);
                        return FlagsReply(AlreadyInList, acc);
                    }
                    ListEntry n = AddEntry(links, ref nextLink, c.Defin, c.DevFlag, (sbyte)(c.DevFlag & 1), (uint)ServerState.SERVER_STATE_WARNING);
                    msg = string.Format("links + #{0} hub {1:X8} over {2}, {3} links", n.Index, n.Dev.Id, (c.DevFlag & 1) != 0 ? "RS485" : "RF", links.Count);
                    return FlagsReply(n.Index, acc);
                }
                case (ushort)UdCmd.UD_DLINK:
                    return DeleteReply(links, "links", Val(f, len), acc, out msg);

                // ---------------------------------------------------------- interface meters
                case (ushort)UdCmd.UD_WILIST:
                {
                    var c = Wire.Deserialize<CmdSerial>(f, len);
                    if (itfList.Any(e => e.Serial == c.serial))
                    {
                        msg = string.Format("interface meter {0:X8} already there: Flags 0xC0000000", c.serial);
                        return FlagsReply(AlreadyInList, acc);
                    }
                    var n = new ItfEntry
                    {
                        Index = nextItf++, DevType = c.dev_type, ItfType = c.itf_type, NetAdr = c.net_adr,
                        UartBdr = c.uart_bdr, Serial = c.serial, Man = c.Man, Version = c.Version, Result = 0
                    };
                    itfList.Add(n);
                    msg = string.Format("interface meters + #{0} {1}, {2} meters", n.Index, Describe(n), itfList.Count);
                    return FlagsReply(n.Index, acc);
                }
                case (ushort)UdCmd.UD_RILIST:
                {
                    ushort from = Val(f, len);
                    ItfEntry e = itfList.Where(x => x.Index >= from).OrderBy(x => x.Index).FirstOrDefault();
                    var a = new ItfListAck();
                    if (e == null)
                    {
                        a.fl.Flags = EndOfList;
                        msg = string.Format("index >= {0}: end of list (Flags 26)", from);
                    }
                    else
                    {
                        a.fl.Flags = e.Result;
                        a.index = e.Index;
                        a.dev_type = e.DevType;
                        a.itf_type = e.ItfType;
                        a.net_adr = e.NetAdr;
                        a.uart_bdr = e.UartBdr;
                        a.serial = e.Serial;
                        a.Man = e.Man;
                        a.Version = e.Version;
                        msg = string.Format("index >= {0}: #{1} {2}, result {3}", from, e.Index, Describe(e), e.Result);
                    }
                    return Reply(a, acc);
                }
                case (ushort)UdCmd.UD_DILIST:
                {
                    ushort idx = Val(f, len);
                    int removed = itfList.RemoveAll(e => e.Index == idx);
                    msg = removed > 0 ? string.Format("interface meters - #{0}, {1} left", idx, itfList.Count)
                                      : string.Format("no interface meter #{0}: nothing deleted", idx);
                    return FlagsReply(0, acc);
                }
                case (ushort)UdCmd.UD_CILIST:
                    msg = string.Format("interface meters cleared ({0} removed)", itfList.Count);
                    itfList.Clear();
                    nextItf = 0;
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RDEV:
                {
                    var c = Wire.Deserialize<CmdSerial>(f, len);
                    ItfEntry e = itfList.FirstOrDefault(x => x.Serial == c.serial);
                    if (e != null)
                    {
                        e.Result = 1;
                        msg = string.Format("poll {0:X8}: #{1} answered (result 1)", c.serial, e.Index);
                        return StringReply(new byte[0], 0, 0, acc);
                    }
                    byte[] text = Win1251.GetBytes("нет ответа");
                    msg = string.Format("poll {0:X8}: not in the list: \"нет ответа\"", c.serial);
                    return StringReply(text, (ushort)text.Length, 0, acc);
                }
                case (ushort)UdCmd.UD_RD_ALL_SERIAL:
                    foreach (ItfEntry e in itfList)
                        e.Result = 1;
                    msg = string.Format("poll all: {0} interface meters answered (result 1)", itfList.Count);
                    return FlagsReply(0, acc);

                // ---------------------------------------------------------- server settings
                case (ushort)UdCmd.UD_RDOM:
                    msg = string.Format("\"{0}\", state {1}", domMain, stateMain);
                    return TextReply(domMain, stateMain, acc);
                case (ushort)UdCmd.UD_RSQR:
                    msg = string.Format("\"{0}\"", sqrMain);
                    return TextReply(sqrMain, 0, acc);
                case (ushort)UdCmd.UD_RDOM_ADD:
                    msg = string.Format("\"{0}\", state {1}", domAdd, stateAdd);
                    return TextReply(domAdd, stateAdd, acc);
                case (ushort)UdCmd.UD_RSQR_ADD:
                    msg = string.Format("\"{0}\"", sqrAdd);
                    return TextReply(sqrAdd, 0, acc);
                case (ushort)UdCmd.UD_RAPN:
                    msg = string.Format("\"{0}\"", apn);
                    return TextReply(apn, 0, acc);
                case (ushort)UdCmd.UD_WDOM:
                    return StoreString(ref domMain, f, len, acc, out msg);
                case (ushort)UdCmd.UD_WSQR:
                    return StoreString(ref sqrMain, f, len, acc, out msg);
                case (ushort)UdCmd.UD_WDOM_ADD:
                    return StoreString(ref domAdd, f, len, acc, out msg);
                case (ushort)UdCmd.UD_WSQR_ADD:
                    return StoreString(ref sqrAdd, f, len, acc, out msg);
                case (ushort)UdCmd.UD_WAPN:
                    return StoreString(ref apn, f, len, acc, out msg);

                case (ushort)UdCmd.UD_RPOST:
                    msg = string.Format("time 0x{0:X2} (period {1}, frequency index {2})", postTime, postTime & 0x3F, postTime >> 6);
                    return Reply(new PostAck { time = postTime }, acc);
                case (ushort)UdCmd.UD_WPOST:
                    postTime = (byte)Val(f, len);
                    msg = string.Format("time := 0x{0:X2} (period {1}, frequency index {2})", postTime, postTime & 0x3F, postTime >> 6);
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RPERIOD:
                    msg = string.Format("period {0} (index {1}, even hour {2})", period, period & 0x7F, (period & 128) != 0 ? "on" : "off");
                    return FlagsReply(period, acc);
                case (ushort)UdCmd.UD_WPERIOD:
                    period = Val(f, len);
                    msg = string.Format("period := {0} (index {1}, even hour {2})", period, period & 0x7F, (period & 128) != 0 ? "on" : "off");
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RGSM:
                    msg = "channel " + channel;
                    return FlagsReply(channel, acc);
                case (ushort)UdCmd.UD_WGSM:
                    channel = Val(f, len);
                    msg = "channel := " + channel;
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RNMODE:
                    msg = "network mode " + netMode;
                    return FlagsReply(netMode, acc);
                case (ushort)UdCmd.UD_WNMODE:
                    netMode = Val(f, len);
                    msg = "network mode := " + netMode;
                    return FlagsReply(0, acc);

                // ---------------------------------------------------------- Ethernet
                case (ushort)UdCmd.UD_RETH:
                {
                    var a = new EthAck { my_ip = ethIp, ip_subnet = ethMask, ip_gateway = ethGw, ip_server = ethServer, ip_dns = ethDns };
                    for (int i = 0; i < 6; i++) a.mac[i] = Mac[i];
                    msg = "settings " + EthText(ethIp, ethMask, ethGw, ethServer, ethDns);
                    return Reply(a, acc);
                }
                case (ushort)UdCmd.UD_WETH:
                {
                    var c = Wire.Deserialize<CmdEth>(f, len);
                    ethIp = c.my_ip; ethMask = c.ip_subnet; ethGw = c.ip_gateway; ethServer = c.ip_server; ethDns = c.ip_dns;
                    msg = "settings := " + EthText(ethIp, ethMask, ethGw, ethServer, ethDns);
                    return FlagsReply(0, acc);
                }
                case (ushort)UdCmd.UD_MYIP:
                {
                    var a = new MyIpEthAck
                    {
                        my_ip = ethIp != 0 ? ethIp : DhcpIp,
                        ip_subnet = ethMask != 0 ? ethMask : DhcpMask,
                        ip_gateway = ethGw != 0 ? ethGw : DhcpGw,
                        ip_server = ethServer != 0 ? ethServer : DnsServer,
                        ip_dns = ethDns != 0 ? ethDns : DhcpDns
                    };
                    for (int i = 0; i < 6; i++) a.mac[i] = Mac[i];
                    msg = "current " + EthText(a.my_ip, a.ip_subnet, a.ip_gateway, a.ip_server, a.ip_dns) + " MAC " + BitConverter.ToString(Mac).Replace('-', ':');
                    return Reply(a, acc);
                }
                case (ushort)UdCmd.UD_RETHREM:
                    msg = string.Format("remote control {0}:{1}", IpText(remIp), remPort);
                    return Reply(new EthRemCtrlAck { ip_rem_ctrl = remIp, port_rem_ctrl = remPort }, acc);
                case (ushort)UdCmd.UD_WETHREM:
                {
                    var c = Wire.Deserialize<CmdEthRemCtrl>(f, len);
                    remIp = c.ip_rem_ctrl;
                    remPort = c.port_rem_ctrl;
                    msg = string.Format("remote control := {0}:{1}", IpText(remIp), remPort);
                    return FlagsReply(0, acc);
                }

                // ---------------------------------------------------------- ports
                case (ushort)UdCmd.UD_RMODEM:
                {
                    var a = new AckModem { Mode = modemMode };
                    a.Head.Flags = modemBaud;
                    msg = string.Format("modem {0} Bd, Mode 0x{1:X2}", modemBaud, modemMode);
                    return Reply(a, acc);
                }
                case (ushort)UdCmd.UD_WMODEM:
                {
                    var c = Wire.Deserialize<CmdModem>(f, len);
                    modemBaud = c.Bdr;
                    modemMode = c.Mode;
                    msg = string.Format("modem := {0} Bd, Mode 0x{1:X2}", modemBaud, modemMode);
                    return FlagsReply(0, acc);
                }
                case (ushort)UdCmd.UD_RTOUT:
                    msg = string.Format("timeouts {0} / {1} / {2}", toWaitData, toNoData, toNoConnect);
                    return Reply(new TimeOutAck { WaitData = toWaitData, NoData = toNoData, NoConnect = toNoConnect }, acc);
                case (ushort)UdCmd.UD_WTOUT:
                {
                    var c = Wire.Deserialize<CmdVal>(f, len);
                    toWaitData = c.RecInfo;
                    toNoData = c.val1;
                    toNoConnect = c.val2;
                    msg = string.Format("timeouts := {0} / {1} / {2}", toWaitData, toNoData, toNoConnect);
                    return FlagsReply(0, acc);
                }
                case (ushort)UdCmd.UD_R485BDR:
                    msg = string.Format("RS485 {0} Bd", rs485Baud);
                    return FlagsReply(rs485Baud, acc);
                case 0x3102:
                    rs485Baud = Wire.Deserialize<CmdVal1>(f, len).RecInfo;
                    msg = string.Format("RS485 := {0} Bd", rs485Baud);
                    return FlagsReply(rs485Baud, acc);
                case (ushort)UdCmd.UD_R485PAUSE:
                    msg = string.Format("RS485 pause {0}", rs485Pause);
                    return FlagsReply(rs485Pause, acc);
                case 0x3104:
                    rs485Pause = Val(f, len);
                    msg = string.Format("RS485 pause := {0}", rs485Pause);
                    return FlagsReply(rs485Pause, acc);

                // ---------------------------------------------------------- radio
                case (ushort)UdCmd.UD_ROMODE:
                    msg = "radio mode " + radioMode + (radioMode == 1 ? " (listen)" : " (receive)");
                    return FlagsReply(radioMode, acc);
                case (ushort)UdCmd.UD_WOMODE:
                    radioMode = Val(f, len);
                    msg = "radio mode := " + radioMode + (radioMode == 1 ? " (listen)" : " (receive)");
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_READF:
                    msg = string.Format("flags 0x{0:X}", radioFlags);
                    return FlagsReply(radioFlags, acc);
                case (ushort)UdCmd.UD_SETF:
                {
                    ushort v = Val(f, len);
                    radioFlags |= v;
                    msg = string.Format("flags |= 0x{0:X}: 0x{1:X}", v, radioFlags);
                    return FlagsReply(radioFlags, acc);
                }
                case (ushort)UdCmd.UD_RESETF:
                {
                    ushort v = Val(f, len);
                    radioFlags &= ~(uint)v;
                    msg = string.Format("flags &= ~0x{0:X}: 0x{1:X}", v, radioFlags);
                    return FlagsReply(radioFlags, acc);
                }
                case (ushort)UdCmd.UD_RRFLEN:
                    msg = "RF length " + rfLength;
                    return FlagsReply(rfLength, acc);
                case (ushort)UdCmd.UD_WRFLEN:
                    rfLength = Val(f, len);
                    msg = "RF length := " + rfLength;
                    return FlagsReply(rfLength, acc);
                case (ushort)UdCmd.UD_RCHAN:
                    msg = "exchange channel " + exchangeChannel;
                    return FlagsReply(exchangeChannel, acc);
                case (ushort)UdCmd.UD_WCHAN:
                    exchangeChannel = Val(f, len);
                    msg = "exchange channel := " + exchangeChannel;
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_TRANS:
                    msg = StartTransmission();
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_TRANS_ONLY:
                    msg = "transmit only";
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_REQ:
                    msg = "request";
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RALL:
                    msg = "receive all, val " + Val(f, len);
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_LSERVER:
                    msg = "load program from server, val " + Val(f, len);
                    return FlagsReply(0, acc);

                // ---------------------------------------------------------- service
                case (ushort)UdCmd.UD_RRFP:
                {
                    var a = new AckRF
                    {
                        Carrier = rfCarrier, Channel = rfChannel, PAValue = rfPA, RXAtten = rfRxAtten, DVGA = rfDvga,
                        Amplitude = rfAmplitude, Thresold = rfThreshold, LNA = rfLna
                    };
                    msg = string.Format("Carrier {0} (0x{0:X}), Channel {1}, PA {2}, RXAtten {3}, DVGA {4}, Amplitude {5}, Thresold {6}, LNA {7}",
                        rfCarrier, rfChannel, rfPA, rfRxAtten, rfDvga, rfAmplitude, rfThreshold, rfLna);
                    return Reply(a, acc);
                }
                case (ushort)UdCmd.UD_WRCFR:
                    freqCoeff = Wire.Deserialize<CmdVal>(f, len).RecInfo;
                    msg = "frequency coefficient := " + freqCoeff;
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_MEAS:
                case (ushort)UdCmd.UD_TMEM:
                case (ushort)UdCmd.UD_TGSM:
                case (ushort)UdCmd.UD_TETH:
                case (ushort)UdCmd.UD_TCAN:
                case (ushort)UdCmd.UD_T232:
                case (ushort)UdCmd.UD_T485:
                    msg = testResults[code] == 1 ? "passed (Flags 1)" : "failed (Flags " + testResults[code] + ")";
                    return FlagsReply(testResults[code], acc);
                case (ushort)UdCmd.UD_PWREAD:
                    msg = string.Format("VPwr {0}, VBat {1}, VGsm {2} mV", vPwr, vBat, vGsm);
                    return Reply(new VPwrAck { VPwr = vPwr, VBat = vBat, VGsm = vGsm }, acc);
                case (ushort)UdCmd.UD_GSMRSSI:
                    msg = string.Format("GSM level {0} dBm", gsmRssi);
                    return FlagsReply(unchecked((uint)gsmRssi), acc);
                case (ushort)UdCmd.UD_RISENS_MUL:
                    msg = "sensor multiplier " + sensorMul.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return FlagsReply(FloatBits(sensorMul), acc);
                case (ushort)UdCmd.UD_WISENS_MUL:
                {
                    uint bits = Wire.Deserialize<CmdVal1>(f, len).RecInfo;
                    sensorMul = BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
                    msg = "sensor multiplier := " + sensorMul.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return FlagsReply(0, acc);
                }
                case (ushort)UdCmd.UD_RISENS:
                    msg = "current " + current.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return FlagsReply(FloatBits(current), acc);
                case (ushort)UdCmd.UD_SETP:
                    msg = protection ? "protection on (was on)" : "protection on";
                    protection = true;
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RESETP:
                    msg = protection ? "protection off" : "protection off (was off)";
                    protection = false;
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_RESET:
                    msg = "reset";
                    return FlagsReply(0, acc);

                // ---------------------------------------------------------- firmware
                case (ushort)UdCmd.UD_PLSTART:
                    firmware = new MemoryStream();
                    msg = "firmware: new empty image";
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_PLLOAD:
                    return LoadBlock(f, len, acc, out msg);
                case (ushort)UdCmd.UD_PLEND:
                {
                    byte[] image = firmware != null ? firmware.ToArray() : new byte[0];
                    string path = Path.Combine(Directory.GetCurrentDirectory(), "firmware.bin");
                    File.WriteAllBytes(path, image);
                    msg = string.Format("firmware: {0} bytes written to {1}", image.Length, path);
                    firmware = null;
                    return FlagsReply(0, acc);
                }

                // ---------------------------------------------------------- journal
                case (ushort)UdCmd.UD_CJOURNAL:
                    msg = string.Format("journal emptied ({0} records, {1} listen records removed)", journal.Count, listen.Count);
                    journal.Clear();
                    listen.Clear();
                    return FlagsReply(0, acc);
                case (ushort)UdCmd.UD_TVAL:
                    return JournalReply(Wire.Deserialize<CmdVal1>(f, len).RecInfo, acc, out msg);

                default:
                    msg = "unknown command: not answered";
                    return null;
            }
        }

        // ------------------------------------------------------------------ command helpers
        private static ushort Val(byte[] f, int len)
        {
            return Wire.Deserialize<CmdOne>(f, len).val;
        }

        private DateTime Clock
        {
            get { return DateTime.Now + clockOffset; }
        }

        private byte[] TimeReply(byte acc)
        {
            DateTime t = Clock;
            var a = new AckTime
            {
                year = (ushort)t.Year, month = (byte)t.Month, day = (byte)t.Day,
                hour = (byte)t.Hour, minute = (byte)t.Minute, second = (byte)t.Second
            };
            return Reply(a, acc);
        }

        private byte[] ListReply(List<ListEntry> list, ushort from, byte acc, out string msg)
        {
            ListEntry e = list.Where(x => x.Index >= from).OrderBy(x => x.Index).FirstOrDefault();
            var a = new ListAck();
            if (e == null)
            {
                a.fack.Flags = EndOfList;
                msg = string.Format("index >= {0}: end of list (Flags 26)", from);
            }
            else
            {
                a.fack.Flags = e.State;
                a.index = e.Index;
                a.Device = e.Dev;
                a.RecFlags = e.RecFlags;
                a.RSSI = e.Rssi;
                msg = string.Format("index >= {0}: #{1} {2}, state {3}, RecFlags 0x{4:X2}, RSSI {5}",
                    from, e.Index, Describe(e.Dev), e.State, e.RecFlags, e.Rssi);
            }
            return Reply(a, acc);
        }

        private byte[] DeleteReply(List<ListEntry> list, string what, ushort idx, byte acc, out string msg)
        {
            ListEntry e = list.FirstOrDefault(x => x.Index == idx);
            if (e != null)
            {
                list.Remove(e);
                msg = string.Format("{0} - #{1} {2}, {3} left", what, idx, Describe(e.Dev), list.Count);
            }
            else
                msg = string.Format("{0}: no entry #{1}, nothing deleted", what, idx);
            return FlagsReply(0, acc);
        }

        private byte[] StoreString(ref string target, byte[] f, int len, byte acc, out string msg)
        {
            bool cut;
            string s = ReadString(f, len, out cut);
            target = s;
            msg = string.Format(":= \"{0}\"{1}", s, cut ? " (frame shorter than slen: text cut)" : "");
            return FlagsReply(0, acc);
        }

        /// <summary>StringCmd text: slen bytes, 11 in str1, then str2..str9, Windows-1251.</summary>
        private static string ReadString(byte[] f, int len, out bool cut)
        {
            int slen = f[OffSlen];
            var bytes = new List<byte>(slen);
            cut = false;
            for (int i = 0; i < slen; i++)
            {
                int pos = TextPos(i, 11, CmdStr[0]);
                if (pos < 0 || pos >= len)
                {
                    cut = true;
                    break;
                }
                bytes.Add(f[pos]);
            }
            return Win1251.GetString(bytes.ToArray());
        }

        /// <summary>
        /// Position in a StringCmd of data byte i, when the first <paramref name="inFirst"/> bytes
        /// sit from <paramref name="firstPos"/> on and the rest fill str2..str9; -1 past str9.
        /// </summary>
        private static int TextPos(int i, int inFirst, int firstPos)
        {
            if (i < inFirst)
                return firstPos + i;
            int k = (i - inFirst) / 16;
            if (1 + k >= CmdStr.Length)
                return -1;
            return CmdStr[1 + k] + (i - inFirst) % 16;
        }

        private byte[] LoadBlock(byte[] f, int len, byte acc, out string msg)
        {
            bool textLoader = (device >> 8) == 0x37;
            int slen = f[OffSlen];
            uint offset = BitConverter.ToUInt32(f, CmdStr[0]);
            int count = textLoader ? slen - 4 : slen;
            int inFirst = textLoader ? 2 : 7;
            var data = new List<byte>(Math.Max(count, 0));
            int missing = 0;
            for (int i = 0; i < count; i++)
            {
                int pos = TextPos(i, inFirst, CmdStr[0] + 4);
                if (pos < 0 || pos >= len)
                {
                    missing = count - i;
                    break;
                }
                data.Add(f[pos]);
            }
            if (firmware == null)
                firmware = new MemoryStream();
            firmware.Position = offset;
            firmware.Write(data.ToArray(), 0, data.Count);
            msg = string.Format("firmware: {0} bytes at offset {1} (image {2} bytes){3}", data.Count, offset, firmware.Length,
                missing > 0 ? string.Format("; {0} block bytes were not in the frame", missing) : "");
            return FlagsReply(0, acc);
        }

        private byte[] JournalReply(uint address, byte acc, out string msg)
        {
            string where = address == NoRecord ? "first not sent" : string.Format("0x{0:X8}", address);
            if (radioMode == 1)
            {
                ListenRecord r = address == NoRecord ? listen.FirstOrDefault() : listen.FirstOrDefault(x => x.Address == address);
                if (r == null)
                {
                    msg = string.Format("listen record {0}: none (0xFFFFFFFF)", address == NoRecord ? "first" : where);
                    return StringReply(new byte[0], 0xFFFF, 0xFFFF, acc);
                }
                Record rec = r.Rec;
                rec.GermID = number;
                byte[] bytes = Wire.Serialize(rec);
                uint next = r.Address + Round64((uint)bytes.Length);
                msg = string.Format("listen record {0}: at 0x{1:X8} meter {2:X8} rssi {3}, next 0x{4:X8}",
                    address == NoRecord ? "first" : where, r.Address, rec.DevID, rec.trs.rssi, next);
                return StringReply(bytes, (ushort)(next & 0xFFFF), (ushort)(next >> 16), acc);
            }
            JournalRecord j = address == NoRecord ? journal.FirstOrDefault(x => !x.Sent) : journal.FirstOrDefault(x => x.Address == address);
            if (j == null)
            {
                msg = string.Format("record {0}: none (0xFFFFFFFF)", where);
                return StringReply(new byte[0], 0xFFFF, 0xFFFF, acc);
            }
            uint nextAddr = j.Address + Round64((uint)j.Bytes.Length);
            msg = string.Format("record {0}: at 0x{1:X8} {2}, {3} bytes, next 0x{4:X8}", where, j.Address, j.Name, j.Bytes.Length, nextAddr);
            return StringReply(j.Bytes, (ushort)(nextAddr & 0xFFFF), (ushort)(nextAddr >> 16), acc);
        }

        private string StartTransmission()
        {
            if (busyMs <= 0)
                return string.Format("GSM transmission done at once: {0} journal records marked sent", MarkJournalSent());
            transmitting = true;
            transmitEnd = DateTime.Now.AddMilliseconds(busyMs);
            if (transmitTimer != null)
                transmitTimer.Dispose();
            transmitTimer = new Timer(_ =>
            {
                lock (sync)
                    FinishTransmissionIfDue();
            }, null, busyMs, Timeout.Infinite);
            return string.Format("GSM transmission started for {0} ms", busyMs);
        }

        private void FinishTransmissionIfDue()
        {
            if (!transmitting || DateTime.Now < transmitEnd)
                return;
            transmitting = false;
            Program.Log(string.Format("GSM transmission finished: {0} journal records marked sent", MarkJournalSent()));
        }

        private int MarkJournalSent()
        {
            int n = 0;
            foreach (JournalRecord r in journal)
                if (!r.Sent)
                {
                    r.Sent = true;
                    n++;
                }
            return n;
        }

        // ------------------------------------------------------------------ reply building
        private byte[] FlagsReply(uint flags, byte acc)
        {
            return Reply(new SndAck { Flags = flags }, acc);
        }

        private byte[] TextReply(string text, ushort flags, byte acc)
        {
            byte[] bytes = Win1251.GetBytes(text);
            if (bytes.Length > MaxText)
                Array.Resize(ref bytes, MaxText);
            return StringReply(bytes, (ushort)bytes.Length, flags, acc);
        }

        /// <summary>StringAck with <paramref name="text"/> in str1, str2, ... (16 bytes each, 18 apart).</summary>
        private byte[] StringReply(byte[] text, ushort strsize, ushort flags, byte acc)
        {
            if (text.Length > MaxText)
                throw new ArgumentException("text too long for one frame: " + text.Length);
            byte[] b = Wire.Serialize(new StringAck { strsize = strsize, flags = flags });
            for (int i = 0; i < text.Length; i++)
                b[AckStr[i / 16] + i % 16] = text[i];
            return Finish(b, StringAckHeadData + text.Length, acc);
        }

        private byte[] Reply<T>(T s, byte acc) where T : struct
        {
            byte[] b = Wire.Serialize(s);
            return Finish(b, Wire.DataLengthOfFrame(b.Length), acc);
        }

        /// <summary>
        /// Writes the AckHead over the first bytes of a serialised reply, cuts it to the frame
        /// length of <paramref name="dataLen"/> data bytes and writes the block CRCs.
        /// </summary>
        private byte[] Finish(byte[] b, int dataLen, byte acc)
        {
            if (dataLen - 1 > 255)
                throw new ArgumentException("reply too long for the L byte: " + dataLen);
            var head = new AckHead
            {
                link = new LinkHead
                {
                    Size = (byte)(dataLen - 1), C_field = 0, Man = HubMan, IdNum = number, Version = 1,
                    Type = (byte)TDevTypeMessage.DEV_CONCENTRATOR
                },
                CI_field = ReplyCI, IdNum = number, Man = HubMan, Version = 1,
                Type = (byte)TDevTypeMessage.DEV_CONCENTRATOR, AccNum = acc, Status = 0
            };
            Array.Copy(Wire.Serialize(head), b, AckHeadSize);
            var frame = new byte[Wire.FrameLength(dataLen)];
            Array.Copy(b, frame, frame.Length);
            Wire.WriteCrcs(frame);
            return frame;
        }

        // ------------------------------------------------------------------ small helpers
        private static ListEntry AddEntry(List<ListEntry> list, ref ushort next, DevDefin dev, byte recFlags, sbyte rssi, uint state)
        {
            var e = new ListEntry { Index = next++, Dev = dev, RecFlags = recFlags, Rssi = rssi, State = state };
            list.Add(e);
            return e;
        }

        private void AddJournal(string name, DevDefin id, byte[] data)
        {
            int l = 8 + data.Length;
            var r = new byte[l + 4];
            r[0] = (byte)(l & 0xFF);
            r[1] = (byte)(l >> 8);
            Array.Copy(Wire.Serialize(id), 0, r, 2, 8);
            Array.Copy(data, 0, r, 10, data.Length);
            ushort crc = Wire.Crc(r, 2, l);
            r[l + 2] = (byte)(crc & 0xFF);
            r[l + 3] = (byte)(crc >> 8);
            uint addr = journal.Count == 0 ? 0 : journal[journal.Count - 1].Address + Round64((uint)journal[journal.Count - 1].Bytes.Length);
            journal.Add(new JournalRecord { Address = addr, Name = name, Bytes = r, Sent = false });
        }

        private static uint Round64(uint n)
        {
            return (n + 63) & ~63u;
        }

        private static DevDefin Dev(string man, uint id, byte version, byte type)
        {
            return new DevDefin { Man = Wire.ManCode(man), Id = id, Version = version, Type = type };
        }

        private static ushort PackBuildDate(int day, int month, int year)
        {
            return (ushort)((year - 2000) | (month << 5) | (day << 10));
        }

        private static uint Ip(int a, int b, int c, int d)
        {
            return (uint)((a << 24) | (b << 16) | (c << 8) | d);
        }

        private static string IpText(uint v)
        {
            return string.Format("{0}.{1}.{2}.{3}", v >> 24, (v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF);
        }

        private static string EthText(uint ip, uint mask, uint gw, uint server, uint dns)
        {
            Func<uint, string> t = v => v == 0 ? "auto" : IpText(v);
            return string.Format("IP {0}, mask {1}, gateway {2}, server {3}, DNS {4}", t(ip), t(mask), t(gw), t(server), t(dns));
        }

        private static uint FloatBits(float v)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(v), 0);
        }

        private static string ManText(ushort man)
        {
            return new string(new[] { (char)(((man >> 10) & 0x1F) + 64), (char)(((man >> 5) & 0x1F) + 64), (char)((man & 0x1F) + 64) });
        }

        private static string TypeText(byte type)
        {
            switch (type)
            {
                case 2: return "EM";
                case 3: return "GM";
                case 4: return "HM";
                case 6: return "WWM";
                case 7: return "WM";
                case 22: return "CWM";
                case 25: return "PM";
                case 49: return "MUC";
                case 54: return "MDM";
                case 55: return "IC";
                default: return "type" + type;
            }
        }

        private static string Describe(DevDefin d)
        {
            return string.Format("{0} {1} {2:X8} v{3}", TypeText(d.Type), ManText(d.Man), d.Id, d.Version);
        }

        private static string Describe(ItfEntry e)
        {
            string itf = e.ItfType == 0 ? "RS485" : e.ItfType == 1 ? "RS232" : e.ItfType == 2 ? "CAN" : "itf" + e.ItfType;
            return string.Format("serial {0:X8} dev_type {1} {2} {3} v{4} address {5} {6} Bd",
                e.Serial, e.DevType, itf, ManText(e.Man), e.Version, e.NetAdr, e.UartBdr);
        }

        private static string CmdName(ushort code)
        {
            switch (code)
            {
                case 0x0082: return "UD_RRTC(write)";
                case 0x3102: return "UD_R485BDR(write)";
                case 0x3104: return "UD_R485PAUSE(write)";
            }
            return Enum.IsDefined(typeof(UdCmd), code) ? ((UdCmd)code).ToString() : "unknown";
        }

        /// <summary>Builds M-Bus data records: DIF/DIFE/VIF/VIFE bytes, then the value, little-endian.</summary>
        private sealed class MBus
        {
            private readonly List<byte> bytes = new List<byte>();

            public MBus Rec(params byte[] difVif)
            {
                bytes.AddRange(difVif);
                return this;
            }

            public MBus U8(byte v)
            {
                bytes.Add(v);
                return this;
            }

            public MBus U16(ushort v)
            {
                bytes.AddRange(BitConverter.GetBytes(v));
                return this;
            }

            public MBus U32(uint v)
            {
                bytes.AddRange(BitConverter.GetBytes(v));
                return this;
            }

            public byte[] ToArray()
            {
                return bytes.ToArray();
            }

            /// <summary>32-bit date and time (M-Bus type F), as the program's ParseDate(32) unpacks it.</summary>
            public static uint TypeF(DateTime t)
            {
                uint yy = (uint)(t.Year % 100);
                uint century = (uint)((t.Year - 1900) / 100);
                return (uint)t.Minute | ((uint)t.Hour << 8) | (century << 13) | ((uint)t.Day << 16) |
                       ((yy & 0x07) << 21) | ((uint)t.Month << 24) | ((yy >> 3) << 28);
            }
        }
    }
}
