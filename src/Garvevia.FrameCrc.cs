using System;
using System.Text;
using System.Windows.Forms;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        // биты результата чтения/записи домена и скрипта
        private const byte FLAG_DOM = 0x01;
        private const byte FLAG_SQR = 0x02;

        /// <summary>
        /// Проверка CRC блоков ответа в ComBuf. Возвращает true, если CRC хотя бы одного блока
        /// неверна.
        /// </summary>
        private bool CheckPaketCRC()
        {
            return BlockCRC(ComBuf, false);
        }

        /// <summary>
        /// Пересчет CRC всех блоков кадра в RF_Buff.
        /// </summary>
        private void SetPacketCRC()
        {
            BlockCRC(RF_Buff, true);
        }

        /// <summary>
        /// Обход блоков кадра по его байту L: первый блок 10 байт, далее по 16, последний может
        /// быть короче; за каждым блоком - его CRC. При bWrite CRC записываются, иначе
        /// сверяются; возвращает true при неверной CRC.
        /// </summary>
        private unsafe bool BlockCRC(byte[] buf, bool bWrite)
        {
            int left = buf[0] + 1;
            int pos = 0;
            int block = 10;
            bool bad = false;
            fixed (byte* p = buf)
            {
                while (left > 0)
                {
                    int n = Math.Min(block, left);
                    ushort crc = WMB_CRC(p + pos, n);
                    if (bWrite)
                    {
                        buf[pos + n] = (byte)(crc & 0xFF);
                        buf[pos + n + 1] = (byte)(crc >> 8);
                    }
                    else if (buf[pos + n] != (byte)(crc & 0xFF) || buf[pos + n + 1] != (byte)(crc >> 8))
                        bad = true;
                    pos += n + 2;
                    left -= n;
                    block = 16;
                }
            }
            return bad;
        }

        /// <summary>
        /// Текст ответа StringAck: strsize символов Windows-1251 из блоков по 16 байт, начиная
        /// со смещения 30, блоки через 18 байт.
        /// </summary>
        private string GetStringFromStringAck()
        {
            StringAck ack = Deserialize<StringAck>(ComBuf);
            byte[] text = new byte[Math.Min((int)ack.strsize, 16 * 16)];
            for (int i = 0; i < text.Length; i++)
                text[i] = ComBuf[30 + (i / 16) * 18 + i % 16];
            return Encoding.GetEncoding(1251).GetString(text);
        }
    }
}
