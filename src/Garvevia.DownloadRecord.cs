/*
 * Reads the reply held in ComBuf as a StringAck, packs its strsize (low 16 bits) and flags (high
 * 16 bits) into RecInfo, and writes the record bytes to writer. It returns 0x40 when RecInfo is
 * all ones or the record is too long; otherwise it returns the byte count. In listen mode 20 bytes
 * come from fixed packet offsets. Otherwise the record is gathered from 16-byte blocks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace SollaNor
{
  public partial class Garvevia : System.Windows.Forms.Form
  {
    public unsafe ushort SaveDownloadRecord()
    {
      ushort ret = 0;

      StringAck packet = Deserialize<StringAck>(ComBuf);
      RecInfo = packet.strsize;
      RecInfo |= ((uint)packet.flags) << 16;

      if (RecInfo == 0xFFFFFFFF)
        return 0x40;
      byte[] bytes = Serialize<StringAck>(packet);

      if (rbtListen.Checked)
      {
        Array.Copy(bytes, 30, DeviceData, 0, 16);
        Array.Copy(bytes, 30 + 16 + 2, DeviceData, 16, 4);
        ret = 20;
      }
      else
      {
        // The length is the little-endian 16-bit value in the first two bytes of str1 plus 4;
        // anything over 255 is refused with 0x40. The sum is checked before it is cut to 16 bits.
        int len = (packet.str1[0] + (packet.str1[1]) * 0x100) + 4;
        if (len > 0xFF)
          return 0x40;
        ret = (ushort)len;
        // Blocks round up. For example, a len of 36 gives n = 3 and m = 4, so blocks of 16, 16 and
        // 4 bytes.
        int n = ret / 16;
        int m = ret % 16;
        if (m != 0)
        {
          n++;
        }
        int blockLen;
        unsafe
        {
          byte* p = packet.str1;
          byte* p2 = &(packet.Head.link.Size);
          {
            // Reading starts at str1's offset from Head.link.Size and advances 18 per block,
            // skipping two bytes each time, while DeviceData fills contiguously.
            int i = (int)(p - p2);
            int destOffset = 0;
            for (int k = 0; k < n; k++)
            {
              if ((m != 0) && (k == (n - 1)))
              {
                blockLen = m;
              }
              else
              {
                blockLen = 16;
              }
              Array.Copy(bytes, i, this.DeviceData, destOffset, blockLen);
              i += 18;
              destOffset += 16;
            }
          }
        }
      }

      writer.Write(DeviceData, 0, rbtListen.Checked ? 20 : ret);
      return ret;
    }
  }
}
