/*
 * Holds the concentrator protocol as data: command codes, state and device-type values, and one
 * packed struct per request or reply frame. Each frame struct starts with the 12-byte LinkHead,
 * then a transport header (CmdHead for requests, AckHead for replies), then data blocks each
 * closed by a CRC_Bn field. Field order and widths are the wire layout, so adding, moving or
 * retyping a field shifts every byte after it. Sequential layout with Pack = 1 removes padding,
 * which is what lets Marshal copy a struct to or from frame bytes.
 */
using System.Runtime.InteropServices;

namespace SollaNor
{
    /// <summary>
    /// Коды команд концентратора. Запись = чтение | 0x80, удаление = чтение | 0xC0,
    /// очистка списка = чтение | 0x40.
    /// </summary>
    public enum UdCmd : ushort
    {
        UD_RMAIN = 0x0001,
        UD_RRTC = 0x0002,
        UD_RLINK = 0x0003,
        UD_RSQR = 0x0004,
        UD_RDOM = 0x0005,
        UD_RPOST = 0x0006,
        UD_RAPN = 0x0007,
        UD_RMLIST = 0x0008,
        UD_RTLIST = 0x0009,
        UD_RPERIOD = 0x000A,
        UD_RGSM = 0x000B,
        UD_CJOURNAL = 0x000C,
        UD_RILIST = 0x000D,
        UD_RRFLEN = 0x000E,
        UD_ROMODE = 0x000F,
        UD_PWREAD = 0x0010,
        UD_RRFP = 0x0011,
        UD_TRANS = 0x0012,
        UD_RISENS_MUL = 0x0013,
        UD_RISENS = 0x0014,
        UD_TRANS_ONLY = 0x0015,
        UD_REQ = 0x0016,
        UD_RALL = 0x0017,
        UD_CMLIST = 0x0048,
        UD_CTLIST = 0x0049,
        UD_CILIST = 0x004D,
        UD_WID = 0x0081,
        UD_WLINK = 0x0083,
        UD_WSQR = 0x0084,
        UD_WDOM = 0x0085,
        UD_WPOST = 0x0086,
        UD_WAPN = 0x0087,
        UD_WMLIST = 0x0088,
        UD_WPERIOD = 0x008A,
        UD_WGSM = 0x008B,
        UD_WILIST = 0x008D,
        UD_WRFLEN = 0x008E,
        UD_WOMODE = 0x008F,
        UD_WISENS_MUL = 0x0093,
        UD_DILIST = 0x00AD,
        UD_DLINK = 0x00C3,
        UD_WRCFR = 0x00C7,
        UD_DMLIST = 0x00C8,
        UD_DTLIST = 0x00C9,
        UD_RSQR_ADD = 0x0204,
        UD_RDOM_ADD = 0x0205,
        UD_WSQR_ADD = 0x0284,
        UD_WDOM_ADD = 0x0285,
        UD_TVAL = 0x0F02,
        UD_RDEV = 0x0F06,
        UD_RD_ALL_SERIAL = 0x0F07,
        UD_PLSTART = 0x1001,
        UD_PLLOAD = 0x1002,
        UD_PLEND = 0x1003,
        UD_LSERVER = 0x10C2,
        UD_RETH = 0x2001,
        UD_WETH = 0x2002,
        UD_MYIP = 0x2003,
        UD_RETHREM = 0x2004,
        UD_WETHREM = 0x2005,
        UD_RCHAN = 0x3001,
        UD_WCHAN = 0x3002,
        UD_R485BDR = 0x3101,
        UD_R485PAUSE = 0x3103,
        UD_READF = 0x4000,
        UD_RESETF = 0x4001,
        UD_SETF = 0x4002,
        UD_TMEM = 0xF001,
        UD_TGSM = 0xF002,
        UD_TETH = 0xF003,
        UD_TCAN = 0xF004,
        UD_T232 = 0xF005,
        UD_T485 = 0xF006,
        UD_MEAS = 0xF007,
        UD_GSMRSSI = 0xF008,
        UD_SETP = 0xF009,
        UD_RESETP = 0xF00A,
        UD_RESET = 0xF00B,
        /// <summary>
        /// UD_SPROT and UD_RPROT are second names for the values of UD_SETP and UD_RESETP. A switch
        /// can hold only one name of each pair as a case label, and .NET does not fix which of
        /// several equal members Enum.ToString returns for 0xF009 or 0xF00A.
        /// </summary>
        UD_SPROT = UD_SETP,
        UD_RPROT = UD_RESETP,
        UD_RNMODE = 0xF010,
        UD_WNMODE = 0xF011,
        UD_RMODEM = 0xF012,
        UD_WMODEM = 0xF013,
        UD_RTOUT = 0xF014,
        UD_WTOUT = 0xF015,
        UD_BROAD = 0xFFFF
    }

    /// <summary>Состояние связи с сервером (цвет строки и поля домена).</summary>
    public enum ServerState : byte
    {
        /// <summary>
        /// Values start at 1, so a zero state, such as a default ServerState, matches no named
        /// member.
        /// </summary>
        SERVER_STATE_OK = 1,
        SERVER_STATE_WARNING = 2,
        SERVER_STATE_ERROR = 3
    }

    /// <summary>Типы приборов, как константы Dev_… формы.</summary>
    public enum TDevTypeMessage : byte
    {
        /// <summary>
        /// Only some type numbers are named; any other byte still casts to TDevTypeMessage and then
        /// prints as its number.
        /// </summary>
        DEV_OTHER = 0,
        DEV_E = 2,
        DEV_G = 3,
        DEV_WARM = 4,
        DEV_HOT_WATER = 6,
        DEV_COLD_WATER = 7,
        DEV_WARM_VKT7 = 12,
        DEV_P = 24,
        DEV_IMPULSE = 25,
        DEV_E_PRIVOD = 32,
        DEV_G_PRIVOD = 33,
        DEV_W_PRIVOD = 34,
        DEV_INDICATOR = 37,
        DEV_MEHAN_LOCK = 38,
        DEV_CONCENTRATOR = 49,
        DEV_RADIOMODEM = 54,
        DEV_CONVERTER = 55
    }

    public enum RetCodes : ushort
    {
        /// <summary>
        /// R_SUCCESS is 0, so a default RetCodes value means success.
        /// </summary>
        R_SUCCESS = 0,
        R_XML_WRONG_CRITICAL_VALUE = 1,
        R_XML_ERROR_MEASURE_V_TARIF = 2
    }

    //------------------------------------------------------------------- приборы
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DevDefin
    {
        /// <summary>
        /// Eight bytes with no padding: Man at 0..1, Id at 2..5, Version at 6, Type at 7. LinkHead
        /// holds the same four fields in the same order after C_field, and CmdDevice and ListAck
        /// embed the struct whole.
        /// </summary>
        public ushort Man;
        public uint Id;
        public byte Version;
        public byte Type;
    }

    /// <summary>Строка основного, временного списка и списка связей.</summary>
    public struct TempDev
    {
        /// <summary>
        /// Without Pack = 1 the runtime may pad this struct, so it is not a byte image of a ListAck
        /// row. It keeps a row's device, flags, RSSI and index together with result in memory.
        /// </summary>
        public DevDefin Device;
        public byte RecFlags;
        public sbyte RSSI;
        public ushort Index;
        public byte result;
    }

    /// <summary>Прибор интерфейсной шины.</summary>
    public struct ItfDevice
    {
        /// <summary>
        /// Has the fields of an ItfListAck row, but without Pack = 1, so its layout may contain
        /// padding and does not match the wire bytes.
        /// </summary>
        public byte dev_type;
        public byte itf_type;
        public uint net_adr;
        public uint uart_bdr;
        public uint serial;
        public ushort Man;
        public ushort Version;
        public byte result;
    }

    //------------------------------------------------------------------- запросы
    /// <summary>Блок канального уровня: L, C, производитель, номер, версия, тип и CRC.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LinkHead
    {
        /// <summary>
        /// Twelve bytes: Size at 0, C_field at 1, Man at 2..3, IdNum at 4..7, Version at 8, Type at
        /// 9 and CRC at 10..11. This block carries its own CRC, and every later block starts at
        /// offset 12.
        /// </summary>
        public byte Size;
        public byte C_field;
        public ushort Man;
        public uint IdNum;
        public byte Version;
        public byte Type;
        public ushort CRC;
    }

    /// <summary>
    /// 30 bytes. The link block fills 0..11. CI_field at 12, the transport IdNum at 13..16, then
    /// Man, Version, Type, AccNum, Status, Signature, DIFC and VIFC run through 27. CRC1 sits at
    /// 28..29, so the transport header is one 16-byte block with its own CRC, and every request's
    /// Cmd lands at offset 30.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdHead
    {
        public LinkHead link;
        public byte CI_field;
        public uint IdNum;
        public ushort Man;
        public byte Version;
        public byte Type;
        public byte AccNum;
        public byte Status;
        public ushort Signature;
        public byte DIFC;
        public ushort VIFC;
        public ushort CRC1;
    }

    /// <summary>Заголовок канального уровня без байта длины и CRC.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdHead2
    {
        /// <summary>
        /// Nine bytes: the LinkHead fields from C_field to Type, without Size and CRC.
        /// </summary>
        public byte C_field;
        public ushort Man;
        public uint IdNum;
        public byte Version;
        public byte Type;
    }

    /// <summary>
    /// CmdMsg and CmdRequest share one 34-byte layout, a bare command with no data: Cmd at 30..31
    /// and its block CRC at 32..33.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdMsg
    {
        public CmdHead Head;
        public ushort Cmd;
        public ushort CRC_B2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdRequest
    {
        public CmdHead Head;
        public ushort Cmd;
        public ushort CRC_B2;
    }

    /// <summary>
    /// 38 bytes. Cmd, DIFS, VIFS and the 16-bit val make a 6-byte block at 30..35, closed by CRC_B2
    /// at 36..37.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdOne
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public ushort val;
        public ushort CRC_B2;
    }

    /// <summary>
    /// Like CmdOne, but with a 32-bit RecInfo in place of val: RecInfo at 34..37 and CRC_B2 at
    /// 38..39.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdVal1
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public uint RecInfo;
        public ushort CRC_B2;
    }

    /// <summary>
    /// Cmd, DIFS, VIFS and three 32-bit values fill exactly one 16-byte block (30..45), so CRC_B2
    /// sits at 46..47.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdVal
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public uint RecInfo;
        public uint val1;
        public uint val2;
        public ushort CRC_B2;
    }

    /// <summary>
    /// DevFlag at 34 and the 8-byte DevDefin at 35..42 close a 13-byte block, with CRC_B2 at
    /// 43..44.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdDevice
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public byte DevFlag;
        public DevDefin Defin;
        public ushort CRC_B2;
    }

    /// <summary>
    /// A 13-byte block: year at 34..35, then month, day, dayofweek, hour, minute, second and report
    /// one byte each. The AckTime reply has no dayofweek or report field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdTime
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public ushort year;
        public byte month;
        public byte day;
        public byte dayofweek;
        public byte hour;
        public byte minute;
        public byte second;
        public byte report;
        public ushort CRC_B2;
    }

    /// <summary>
    /// Bdr at 34..37 and Mode at 38 form a 9-byte block, with CRC_B2 at 39..40.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdModem
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public uint Bdr;
        public byte Mode;
        public ushort CRC_B2;
    }

    /// <summary>
    /// Cmd, DIFS, VIFS, uart_bdr, serial and net_adr fill the first 16-byte block before CRC_B2;
    /// dev_type, itf_type, Man and Version make a 6-byte block before CRC_B3. ItfListAck orders
    /// these fields as net_adr, uart_bdr, serial, so copy between the two by name, not position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdSerial
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public uint uart_bdr;
        public uint serial;
        public uint net_adr;
        public ushort CRC_B2;
        public byte dev_type;
        public byte itf_type;
        public ushort Man;
        public ushort Version;
        public ushort CRC_B3;
    }

    /// <summary>
    /// The first block carries my_ip, ip_gateway, ip_subnet; the second carries ip_dns, then
    /// ip_server. EthAck puts the subnet before the gateway and the server in its first block, so
    /// values must be moved by field name, not by position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdEth
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public uint my_ip;
        public uint ip_gateway;
        public uint ip_subnet;
        public ushort CRC_B2;
        public uint ip_dns;
        public uint ip_server;
        public ushort CRC_B3;
    }

    /// <summary>
    /// ip_rem_ctrl at 34..37 and the 16-bit port at 38..39 form a 10-byte block, with CRC_B2 at
    /// 40..41.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdEthRemCtrl
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        public uint ip_rem_ctrl;
        public ushort port_rem_ctrl;
        public ushort CRC_B2;
    }

    /// <summary>
    /// Строковая команда: 11 байт текста в первом блоке, далее блоки по 16 байт, каждый со своей
    /// CRC. Короткий блок пишет CRC в свой буфер сразу за данными.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct StringCmd
    {
        public CmdHead Head;
        public ushort Cmd;
        public byte DIFS;
        public byte VIFS;
        /// <summary>
        /// slen at 34 and str1 at 35..45 complete the first 16-byte block. str2..str9 add 8 × 16
        /// bytes, so the layout holds at most 11 + 128 = 139 text bytes. A 20-byte text puts 11
        /// bytes in str1 and 9 in str2.
        /// </summary>
        public byte slen;
        public fixed byte str1[11];
        public ushort CRC_B2;
        public fixed byte str2[16];
        public ushort CRC_B3;
        public fixed byte str3[16];
        public ushort CRC_B4;
        public fixed byte str4[16];
        public ushort CRC_B5;
        public fixed byte str5[16];
        public ushort CRC_B6;
        public fixed byte str6[16];
        public ushort CRC_B7;
        public fixed byte str7[16];
        public ushort CRC_B8;
        public fixed byte str8[16];
        public ushort CRC_B9;
        public fixed byte str9[16];
        public ushort CRC_B10;
    }

    //------------------------------------------------------------------- ответы
    /// <summary>Заголовок ответа: блок канального уровня и 12 байт транспортного заголовка.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AckHead
    {
        /// <summary>
        /// 24 bytes with no CRC of its own: CI_field at 12 through Status at 22..23 is 12 bytes, so
        /// the first 4 data bytes after it complete the 16-byte block closed by CRC_B2 at 28.
        /// Status is 16 bits here, while CmdHead has a byte Status followed by Signature.
        /// </summary>
        public LinkHead link;
        public byte CI_field;
        public uint IdNum;
        public ushort Man;
        public byte Version;
        public byte Type;
        public byte AccNum;
        public ushort Status;
    }

    /// <summary>
    /// SndAck and FlagAck share one 30-byte layout: the 32-bit Flags at 24..27 completes the
    /// transport block, and CRC_B2 sits at 28..29.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SndAck
    {
        public AckHead Head;
        public uint Flags;
        public ushort CRC_B2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FlagAck
    {
        public AckHead Head;
        public uint Flags;
        public ushort CRC_B2;
    }

    /// <summary>Ответ со строкой: strsize символов в блоках по 16 байт, каждый со своей CRC.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct StringAck
    {
        public AckHead Head;
        /// <summary>
        /// strsize, flags and the transport header fill the first block. str1 starts at 30, and
        /// each later str sits 18 bytes further on because of its CRC, for at most 256 text bytes.
        /// Text byte 20, for example, is str2[4] at offset 52.
        /// </summary>
        public ushort strsize;
        public ushort flags;
        public ushort CRC_B2;
        public fixed byte str1[16];
        public ushort CRC_B3;
        public fixed byte str2[16];
        public ushort CRC_B4;
        public fixed byte str3[16];
        public ushort CRC_B5;
        public fixed byte str4[16];
        public ushort CRC_B6;
        public fixed byte str5[16];
        public ushort CRC_B7;
        public fixed byte str6[16];
        public ushort CRC_B8;
        public fixed byte str7[16];
        public ushort CRC_B9;
        public fixed byte str8[16];
        public ushort CRC_B10;
        public fixed byte str9[16];
        public ushort CRC_B11;
        public fixed byte str10[16];
        public ushort CRC_B12;
        public fixed byte str11[16];
        public ushort CRC_B13;
        public fixed byte str12[16];
        public ushort CRC_B14;
        public fixed byte str13[16];
        public ushort CRC_B15;
        public fixed byte str14[16];
        public ushort CRC_B16;
        public fixed byte str15[16];
        public ushort CRC_B17;
        public fixed byte str16[16];
        public ushort CRC_B18;
    }

    /// <summary>
    /// Starts with a whole FlagAck (30 bytes), then index, DevDefin, RecFlags and RSSI in a 12-byte
    /// block at 30..41, closed by CRC_B3 at 42..43.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ListAck
    {
        public FlagAck fack;
        public ushort index;
        public DevDefin Device;
        public byte RecFlags;
        public sbyte RSSI;
        public ushort CRC_B3;
    }

    /// <summary>
    /// index, dev_type, itf_type and three 32-bit values fill one 16-byte block (30..45), with
    /// CRC_B3 at 46; Man and Version follow in a 4-byte block closed by CRC_B4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ItfListAck
    {
        public FlagAck fl;
        public ushort index;
        public byte dev_type;
        public byte itf_type;
        public uint net_adr;
        public uint uart_bdr;
        public uint serial;
        public ushort CRC_B3;
        public ushort Man;
        public ushort Version;
        public ushort CRC_B4;
    }

    /// <summary>
    /// Device and Version complete the first 16-byte block after the transport header; SoftID,
    /// BuildNum and Time form an 8-byte second block at 30..37.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MainAck
    {
        public AckHead Head;
        public ushort Device;
        public ushort Version;
        public ushort CRC_B2;
        public ushort SoftID;
        public ushort BuildNum;
        public uint Time;
        public ushort CRC_B3;
    }

    /// <summary>
    /// The clock fields follow the whole SndAck: year at 30..31, then month through second, 7 bytes
    /// in all, with CRC_B3 at 37..38.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AckTime
    {
        public SndAck Head;
        public ushort year;
        public byte month;
        public byte day;
        public byte hour;
        public byte minute;
        public byte second;
        public ushort CRC_B3;
    }

    /// <summary>
    /// Carrier and seven one-byte settings form an 11-byte block. Thresold is signed, so a stored
    /// 0xFD reads as -3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AckRF
    {
        public SndAck Head;
        public uint Carrier;
        public byte Channel;
        public byte PAValue;
        public byte RXAtten;
        public byte DVGA;
        public byte Amplitude;
        public sbyte Thresold;
        public byte LNA;
        public ushort CRC_B3;
    }

    /// <summary>
    /// Four addresses fill 16 bytes before CRC_B3; ip_dns and the 6-byte mac form a 10-byte block
    /// before CRC_B4. MyIpEthAck has the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct EthAck
    {
        public SndAck Head;
        public uint my_ip;
        public uint ip_subnet;
        public uint ip_gateway;
        public uint ip_server;
        public ushort CRC_B3;
        public uint ip_dns;
        public fixed byte mac[6];
        public ushort CRC_B4;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct MyIpEthAck
    {
        public SndAck Head;
        public uint my_ip;
        public uint ip_subnet;
        public uint ip_gateway;
        public uint ip_server;
        public ushort CRC_B3;
        public uint ip_dns;
        public fixed byte mac[6];
        public ushort CRC_B4;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EthRemCtrlAck
    {
        public SndAck Head;
        public uint ip_rem_ctrl;
        public ushort port_rem_ctrl;
        public ushort CRC_B3;
    }

    /// <summary>Напряжения питания в мВ.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VPwrAck
    {
        /// <summary>
        /// Each reading is 16 bits, so it tops out at 65535 mV.
        /// </summary>
        public SndAck Head;
        public ushort VPwr;
        public ushort VBat;
        public ushort VGsm;
        public ushort CRC_B3;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TimeOutAck
    {
        public SndAck Head;
        public uint WaitData;
        public uint NoData;
        public uint NoConnect;
        public ushort CRC_B3;
    }

    /// <summary>Расписание: биты 0-5 период, биты 6-7 индекс частоты.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PostAck
    {
        public SndAck Head;
        /// <summary>
        /// Worked example: time 0x5E gives period 0x5E &amp; 0x3F = 30 and frequency index 0x5E
        /// &gt;&gt; 6 = 1.
        /// </summary>
        public byte time;
        public ushort CRC_B3;
    }

    /// <summary>Порт модема: скорость в Head.Flags, режим в Mode.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AckModem
    {
        public SndAck Head;
        public byte Mode;
        public ushort CRC_B3;
    }

    //------------------------------------------------------------------- файл прослушки
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RecTime
    {
        /// <summary>
        /// Eight bytes; the reception RSSI is stored signed alongside the timestamp.
        /// </summary>
        public ushort year;
        public byte month;
        public byte day;
        public byte hour;
        public byte min;
        public byte sec;
        public sbyte rssi;
    }

    /// <summary>Запись файла прослушки (.rss), 20 байт.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Record
    {
        /// <summary>
        /// Offsets within the 20 bytes: GermID at 0, DevID at 4, Man at 8..9, Vers at 10, Type at
        /// 11 and trs at 12..19.
        /// </summary>
        public uint GermID;
        public uint DevID;
        public ushort Man;
        public byte Vers;
        public byte Type;
        public RecTime trs;
    }
}
