// Stand-in for the data server that the configurator sends a data file to: a loopback
// listener that takes the program's multipart POST, stores the posted DATA part as
// received-N.dat in its working folder and answers 200. Start: DataServer.exe <port>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SollaNor.DataServer
{
    static class Program
    {
        const string Boundary = "--Config999";

        static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:{0}", args[0]);
            for (int n = 1; ; n++)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    client.ReceiveTimeout = 3000;
                    var stream = client.GetStream();
                    byte[] request = ReadRequest(stream);
                    byte[] data = DataPart(request);
                    string name = string.Format("received-{0}.dat", n);
                    File.WriteAllBytes(name, data);
                    Console.WriteLine("{0}: {1} bytes", name, data.Length);
                    var ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(ok, 0, ok.Length);
                }
            }
        }

        // The whole request: headers, Content-Length bytes of body, then what follows up to the
        // closing boundary (the program sends its closing boundary outside Content-Length).
        static byte[] ReadRequest(NetworkStream stream)
        {
            var all = new MemoryStream();
            var buf = new byte[4096];
            while (true)
            {
                string text = Encoding.GetEncoding(28591).GetString(all.ToArray());
                if (text.EndsWith(Boundary + "--") || text.EndsWith(Boundary + "--\r\n"))
                    break;
                int n;
                try { n = stream.Read(buf, 0, buf.Length); }
                catch (IOException) { break; }
                if (n == 0)
                    break;
                all.Write(buf, 0, n);
            }
            return all.ToArray();
        }

        // The content of the part named DATA: after its blank line, up to the next boundary.
        static byte[] DataPart(byte[] request)
        {
            string text = Encoding.GetEncoding(28591).GetString(request);
            int part = text.IndexOf("name=\"DATA\"");
            if (part < 0)
                return new byte[0];
            int start = text.IndexOf("\r\n\r\n", part) + 4;
            int end = text.IndexOf("\r\n" + Boundary, start);
            if (end < 0)
                end = text.Length;
            var data = new byte[end - start];
            Array.Copy(request, start, data, 0, data.Length);
            return data;
        }
    }
}
