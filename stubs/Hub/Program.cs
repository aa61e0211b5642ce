// Stand-in for the hub device (концентратор), written for running and testing the configurator
// here. It is not the device's firmware: it answers each frame from its own state in memory,
// with the request and reply layouts of src/Protocol.cs. The commands, the starting state and
// the rules it keeps are described at the top of Hub.cs.
//
// Start:  mono stubs/Hub/bin/Debug/net48/Hub.exe <port> <number> [--version N] [--device 0xNNNN]
//                                                                [--busy-ms N]
//   <port>       TCP port; it listens on 127.0.0.1 only, one client at a time (when the client
//                disconnects it accepts the next one).
//   <number>     the hub's number as typed in the program's ConfBox (up to 8 decimal digits),
//                e.g. 77700001; on the wire it is BCD (0x77700001).
//   --version N  firmware version in the main data (UD_RMAIN), default 9.
//   --device 0xNNNN  model byte high, interface set low, default 0x4105 (model 0x41 with RS485,
//                CAN, GSM and Ethernet). Model 0x37 makes UD_PLLOAD read the old text loader's
//                block layout instead of the .gec one.
//   --busy-ms N  how long the GSM transmission started by UD_TRANS lasts, default 0.
//
// Output (stdout, flushed line by line): first "listening on 127.0.0.1:<port>", then one line
// per frame handled: "<command name> 0x<code> acc=<AccNum>: <what it did or changed>", plus
// "client connected ..." / "client disconnected" lines and "+++" for the modem escape.
// Layout warnings (a reply struct whose CRC fields do not sit where the block walk puts them)
// go to stderr.
//
// Framing: what one Receive returns is taken as one frame (the L byte of requests is not relied
// on); anything shorter than 32 bytes is ignored (the modem escape "+++" is logged). A reply is
// built from its Protocol.cs struct, link.Size = data bytes after byte 0 without CRCs, and the
// block CRCs are written by walking the L byte: first block 10 bytes, then 16-byte blocks, the
// last possibly shorter, each followed by its 2-byte CRC. Only the bytes up to the last CRC are
// sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using SollaNor;

namespace SollaNor.Hub
{
    internal static class Program
    {
        private static readonly object LogLock = new object();

        public static void Log(string line)
        {
            lock (LogLock)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        private static int Usage(string why)
        {
            Console.Error.WriteLine("Hub: " + why);
            Console.Error.WriteLine("usage: Hub.exe <port> <number> [--version N] [--device 0xNNNN] [--busy-ms N]");
            return 2;
        }

        private static bool TryParseNumber(string s, out uint v)
        {
            s = s.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return uint.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v);
            return uint.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out v);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
                return Usage("port and number are required");
            if (!int.TryParse(args[0], out int port) || port <= 0 || port > 65535)
                return Usage("bad port: " + args[0]);
            string number = args[1];
            if (number.Length == 0 || number.Length > 8 || !IsDigits(number))
                return Usage("the number must be 1 to 8 decimal digits: " + number);

            ushort version = 9, device = 0x4105;
            int busyMs = 0;
            for (int i = 2; i < args.Length; i++)
            {
                string opt = args[i];
                if (i + 1 >= args.Length)
                    return Usage("missing value after " + opt);
                string val = args[++i];
                if (!TryParseNumber(val, out uint v))
                    return Usage("bad value for " + opt + ": " + val);
                switch (opt)
                {
                    case "--version":
                        if (v > 0xFFFF) return Usage("--version must fit 16 bits");
                        version = (ushort)v;
                        break;
                    case "--device":
                        if (v > 0xFFFF) return Usage("--device must fit 16 bits");
                        device = (ushort)v;
                        break;
                    case "--busy-ms":
                        if (v > int.MaxValue) return Usage("--busy-ms too large");
                        busyMs = (int)v;
                        break;
                    default:
                        return Usage("unknown option " + opt);
                }
            }

            Wire.CheckReplyLayouts();

            var hub = new HubDevice(Wire.TextToBcd(number), version, device, busyMs);
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start(1);
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine("Hub: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            Log("listening on 127.0.0.1:" + port);

            var buf = new byte[1024];
            while (true)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (SocketException e)
                {
                    Console.Error.WriteLine("Hub: accept failed: " + e.Message);
                    continue;
                }
                client.NoDelay = true;
                Log("client connected " + client.RemoteEndPoint);
                try
                {
                    while (true)
                    {
                        int n = client.Receive(buf, 0, buf.Length, SocketFlags.None);
                        if (n <= 0)
                            break;
                        byte[] reply = hub.HandleReceived(buf, n);
                        if (reply != null)
                            client.Send(reply, 0, reply.Length, SocketFlags.None);
                    }
                }
                catch (SocketException e)
                {
                    Log("client error: " + e.Message);
                }
                catch (ObjectDisposedException)
                {
                }
                try { client.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
                client.Close();
                Log("client disconnected");
            }
        }

        private static bool IsDigits(string s)
        {
            foreach (char c in s)
                if (c < '0' || c > '9') return false;
            return true;
        }
    }

    /// <summary>
    /// Frame helpers: the block CRC (an implementation of the CRC the program calls WMB_CRC), the
    /// block walk by the L byte, and struct serialisation.
    /// </summary>
    internal static class Wire
    {
        public const int FirstBlock = 10;
        public const int Block = 16;

        /// <summary>
        /// CRC of one block: polynomial 0x3D65, start 0, no reflection, result inverted, high byte
        /// first on the wire. Returned the way the program's WMB_CRC returns it, so the low byte of
        /// the value is the first byte written.
        /// </summary>
        public static ushort Crc(byte[] buf, int off, int len)
        {
            int crc = 0;
            for (int i = 0; i < len; i++)
            {
                crc ^= buf[off + i] << 8;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x3D65) & 0xFFFF : (crc << 1) & 0xFFFF;
            }
            crc ^= 0xFFFF;
            return (ushort)(((crc >> 8) & 0xFF) | ((crc & 0xFF) << 8));
        }

        /// <summary>Frame length for <paramref name="dataLen"/> bytes of data (byte 0 included, CRCs not).</summary>
        public static int FrameLength(int dataLen)
        {
            int left = dataLen, block = FirstBlock, total = 0;
            while (left > 0)
            {
                int n = Math.Min(block, left);
                total += n + 2;
                left -= n;
                block = Block;
            }
            return total;
        }

        /// <summary>Offsets of the CRC fields the block walk gives for <paramref name="dataLen"/> data bytes.</summary>
        public static List<int> CrcPositions(int dataLen)
        {
            var list = new List<int>();
            int left = dataLen, block = FirstBlock, pos = 0;
            while (left > 0)
            {
                int n = Math.Min(block, left);
                list.Add(pos + n);
                pos += n + 2;
                left -= n;
                block = Block;
            }
            return list;
        }

        /// <summary>Data length (byte 0 included, CRCs not) of a struct that ends with a block CRC.</summary>
        public static int DataLengthOfFrame(int frameLength)
        {
            for (int d = 1; d <= frameLength; d++)
                if (FrameLength(d) == frameLength)
                    return d;
            throw new ArgumentException("no block walk ends at " + frameLength + " bytes");
        }

        /// <summary>Writes every block CRC of the frame in <paramref name="buf"/>, walking by its L byte.</summary>
        public static void WriteCrcs(byte[] buf)
        {
            int left = buf[0] + 1, block = FirstBlock, pos = 0;
            while (left > 0)
            {
                int n = Math.Min(block, left);
                ushort crc = Crc(buf, pos, n);
                buf[pos + n] = (byte)(crc & 0xFF);
                buf[pos + n + 1] = (byte)(crc >> 8);
                pos += n + 2;
                left -= n;
                block = Block;
            }
        }

        /// <summary>True when the CRC stored at <paramref name="at"/> matches the <paramref name="len"/> bytes at <paramref name="off"/>.</summary>
        public static bool CrcOk(byte[] buf, int off, int len, int at)
        {
            ushort crc = Crc(buf, off, len);
            return buf[at] == (byte)(crc & 0xFF) && buf[at + 1] == (byte)(crc >> 8);
        }

        public static byte[] Serialize<T>(T s) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            var bytes = new byte[size];
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(s, p, false);
                Marshal.Copy(p, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
            return bytes;
        }

        /// <summary>Reads a request struct from the received bytes; a short frame reads as zeros past its end.</summary>
        public static T Deserialize<T>(byte[] frame, int len) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            var tmp = new byte[size];
            Array.Copy(frame, tmp, Math.Min(len, size));
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(tmp, 0, p, size);
                return (T)Marshal.PtrToStructure(p, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        public static int Offset<T>(string field)
        {
            return (int)Marshal.OffsetOf(typeof(T), field);
        }

        /// <summary>As the program's TextToBCD: each decimal digit becomes one nibble.</summary>
        public static uint TextToBcd(string digits)
        {
            uint v = 0;
            foreach (char c in digits)
                v = (v << 4) | (uint)(c - '0');
            return v;
        }

        public static ushort ManCode(string man)
        {
            return (ushort)(((man[0] - 64) << 10) | ((man[1] - 64) << 5) | (man[2] - 64));
        }

        /// <summary>
        /// Checks that every reply struct of Protocol.cs keeps its CRC fields exactly where the
        /// block walk puts them; a mismatch is reported on stderr (the stub still runs).
        /// </summary>
        public static void CheckReplyLayouts()
        {
            Type[] replies =
            {
                typeof(SndAck), typeof(FlagAck), typeof(StringAck), typeof(ListAck), typeof(ItfListAck),
                typeof(MainAck), typeof(AckTime), typeof(AckRF), typeof(EthAck), typeof(MyIpEthAck),
                typeof(EthRemCtrlAck), typeof(VPwrAck), typeof(TimeOutAck), typeof(PostAck), typeof(AckModem)
            };
            foreach (Type t in replies)
            {
                var found = new List<int>();
                CollectCrcFields(t, 0, found);
                found.Sort();
                int size = Marshal.SizeOf(t);
                List<int> expected;
                try
                {
                    expected = CrcPositions(DataLengthOfFrame(size));
                }
                catch (ArgumentException)
                {
                    expected = new List<int>();
                }
                if (string.Join(",", found) != string.Join(",", expected))
                    Console.Error.WriteLine("Hub: layout warning: {0} ({1} bytes) has CRC fields at [{2}], the block walk puts them at [{3}]",
                        t.Name, size, string.Join(",", found), string.Join(",", expected));
            }
        }

        private static void CollectCrcFields(Type t, int baseOffset, List<int> found)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                int off = baseOffset + (int)Marshal.OffsetOf(t, f.Name);
                if (f.Name.StartsWith("CRC", StringComparison.Ordinal) && f.FieldType == typeof(ushort))
                    found.Add(off);
                else if (f.FieldType.IsValueType && !f.FieldType.IsPrimitive && !f.FieldType.IsEnum &&
                         f.GetCustomAttributes(typeof(System.Runtime.CompilerServices.FixedBufferAttribute), false).Length == 0)
                    CollectCrcFields(f.FieldType, off, found);
            }
        }
    }
}
