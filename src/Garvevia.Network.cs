using System;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;
using System.IO.Ports;
using iptb;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
      // Connect to the server.
      private bool ServerConnect()
      {
        // The wait cursor is restored only on the success path; both catch branches return with it
        // still set.
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          // Client mode connects out to the device; otherwise the socket is bound locally and
          // waits for the device to connect in.
          if (rbtClient.Checked)
          {
            ServSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Both timeouts come from the text box in milliseconds; a non-numeric entry, like a
            // bad address or port, is caught below as a failed connection.
            ServSocket.ReceiveTimeout = Convert.ToInt32(tbTimeout.Text);
            ServSocket.SendTimeout = Convert.ToInt32(tbTimeout.Text);
            IPEndPoint ipEnd1 = new IPEndPoint(IPAddress.Parse(ipServerBox.Text), Convert.ToInt32(ServerPortBox.Text));
            ServSocket.Connect(ipEnd1);
            tmrConnection.Enabled = true;
          }
          else
          {
            // если слушаем создаем сокет заново, если его не создавали
            if (ListenSocket == null)
              ListenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Binds to the first IPv4 address the local host name resolves to, so on a machine
            // with several adapters the port may open on the wrong one.
            IPAddress localIp = Array.Find(Dns.GetHostEntry("").AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);   // local IP
            // bind object to local IP and port, start listening incoming connections
            IPEndPoint ipEnd1 = new IPEndPoint(localIp, Convert.ToInt32(ServerPortBox.Text));
            // Bind on a socket that is already bound throws, so DisconnectServer must null
            // ListenSocket before listening again.
            ListenSocket.Bind(ipEnd1);
            ListenSocket.Listen(1);
            // The accept completes asynchronously in ClientConnect, so returning true here means
            // only that listening began, not that a device is connected.
            ListenSocket.BeginAccept(ClientConnect, null);
            tmrConnection.Enabled = true;
          }
        }
        catch (SocketException e)
        {
          // A connect timeout gets a fixed message; any other socket error shows the system text.
          if (e.SocketErrorCode == SocketError.TimedOut)
          {
            MessageBox.Show("Время ожидания истекло", "Ошибка подключения", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
          else
          {
            MessageBox.Show(e.Message, "Ошибка подключения", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
        }
        catch (FormatException)
        {
          return false;
        }
        // The green address box marks an outgoing connection only; listen mode leaves it unchanged
        // until a device connects.
        if(rbtClient.Checked)
          ipServerBox.BackColor = System.Drawing.Color.LawnGreen;
        Cursor.Current = Cursors.Default;
        return true;
      }

      // disconnect from the server
      private void DisconnectServer()
      {
        if(ServSocket != null)
        {
          // Shutdown is only valid on a connected socket; Dispose still runs for a socket that
          // never connected.
          if(ServSocket.Connected)
          {
            ServSocket.Shutdown(SocketShutdown.Both);
            ServSocket.Close();
          }
          ServSocket.Dispose();
          ServSocket = null;
        }
        if (ListenSocket != null)
        {
          ListenSocket.Close();
          ListenSocket.Dispose();
          ListenSocket = null;
        }

        ipServerBox.BackColor = System.Drawing.Color.WhiteSmoke;
      }

      // Отправка в сокет без восстановления соединения
      private void SendToServerWithoutConnect(byte[] msg, int offs, int len)
      {
        try
        {

          // Empties whatever is already queued so the reply that follows is not mixed with older
          // data.
          if (ServSocket.Available > 0)
            ServSocket.Receive(ComBuf);
          ServSocket.Send(msg, len, SocketFlags.None);
          int received = 0;                         // сбрасываем счетчик
          offs = 0;
          do
          {                                     // ждем все имеющиеся
            // Each read takes at most 300 bytes and never past the end of ComBuf, and the loop
            // stops once no more bytes are queued.
            received = ServSocket.Receive(ComBuf, offs, Math.Min(300, ComBuf.Length - offs), SocketFlags.None);  // данные
            offs += received;
          } while (ServSocket.Available > 0 && offs < ComBuf.Length);
          // Wakes whoever is waiting on WaitNKE even when the reply is short or logging is off.
          WaitNKE.Set();

          if (offs > 28 && chkLog.Checked)
          {
            // log
            DateTime dt = DateTime.Now;
            // The first 9 bytes hold the time: year as two bytes low first, month, day, hour,
            // minute, second, then milliseconds as two bytes low first, so 2024 becomes 0xE8 0x07.
            byte[] logBuf = new byte[offs + 10];
            logBuf[0] = (byte)(dt.Year & 0x0FF);
            logBuf[1] = (byte)((dt.Year & 0x0FF00) >> 8);
            logBuf[2] = (byte)(dt.Month & 0xFF);
            logBuf[3] = (byte)(dt.Day & 0xFF);
            logBuf[4] = (byte)(dt.Hour & 0xFF);
            logBuf[5] = (byte)(dt.Minute & 0xFF);
            logBuf[6] = (byte)(dt.Second & 0xFF);
            logBuf[7] = (byte)(dt.Millisecond & 0xFF);
            logBuf[8] = (byte)((dt.Millisecond & 0xFF00) >> 8);

            Array.Copy(ComBuf, 0, logBuf, 9, offs);

            workerObject.msgQueue.Enqueue(logBuf);
          }



        }
        catch (Exception e) { Console.WriteLine(e.Message); }
      }

      private void ReadServer()
      {
        int received = 0;                                                 // сбрасываем счетчик
        int offs = 0;

        try
        {


          do
          {                                                               // ждем все имеющиеся
            received = ServSocket.Receive(ComBuf, offs, Math.Min(300, ComBuf.Length - offs), SocketFlags.None);      // данные
            offs += received;
          } while (ServSocket.Available > 0 && offs < ComBuf.Length);



          if (offs > 28 && chkLog.Checked)
          {
            // log
            DateTime dt = DateTime.Now;
            byte[] logBuf = new byte[offs + 10];
            logBuf[0] = (byte)(dt.Year & 0x0FF);
            logBuf[1] = (byte)((dt.Year & 0x0FF00) >> 8);
            logBuf[2] = (byte)(dt.Month & 0xFF);
            logBuf[3] = (byte)(dt.Day & 0xFF);
            logBuf[4] = (byte)(dt.Hour & 0xFF);
            logBuf[5] = (byte)(dt.Minute & 0xFF);
            logBuf[6] = (byte)(dt.Second & 0xFF);
            logBuf[7] = (byte)(dt.Millisecond & 0xFF);
            logBuf[8] = (byte)((dt.Millisecond & 0xFF00) >> 8);

            Array.Copy(ComBuf, 0, logBuf, 9, offs);

            workerObject.msgQueue.Enqueue(logBuf);
          }
        }
        catch (SocketException e)
        {
          if (e.SocketErrorCode == SocketError.TimedOut)
          {
            // A timeout is reported only in the status bar, and WaitNKE is not set on any error
            // path in this method.
            TslResult.Text = WaitErr;
          }
          else
          {
            MessageBox.Show(e.Message, "Ошибка обмена", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          return;
        }
        WaitNKE.Set();
      }

      private void SendToServer(byte[] msg, int offs, int len)
      {
        try
        {
          // Drops bytes left from an earlier exchange before sending, so ReadServer sees only the
          // new reply.
          if (ServSocket.Available > 0)
            ServSocket.Receive(ComBuf);

          ServSocket.Send(msg, len, SocketFlags.None);
          ReadServer();

        }
        catch (SocketException e)
        {
          ipServerBox.BackColor = System.Drawing.Color.WhiteSmoke;
          if (e.SocketErrorCode == SocketError.TimedOut)
          {
            MessageBox.Show("Время ожидания истекло", "Ошибка обмена", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The waiter is released on both error branches so it does not block after a failed
            // exchange.
            WaitNKE.Set();
          }
          else
          {
            MessageBox.Show(e.Message, "Ошибка обмена", MessageBoxButtons.OK, MessageBoxIcon.Error);
            WaitNKE.Set();
          }
        }
      }

      private void SendCommand(byte[] msg, int offs, int len)
      {
        if (chkLog.Checked)
        {
          // RfBuf receives the outgoing bytes from the start of msg, ignoring offs; the rest is
          // cleared so that no earlier, longer request shows behind it.
          Array.Clear(RfBuf, 0, RfBuf.Length);
          Array.Copy(msg, RfBuf, len);
          RfOut();
        }

        if (chbServer.Checked)
        {
          SendToServer(msg, offs, len);
        }
        else
        {
          // The serial reply arrives later through the port's event handling; bWaitAnswer marks
          // that one is expected.
          bWaitAnswer = true;
          ComPort.DiscardOutBuffer();
          // Clears unread input received before the request so stale bytes are not taken as the
          // answer.
          ComPort.DiscardInBuffer();
          ComPort.Write(msg, offs, len);
        }
      }
    }
}
