using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;

namespace SollaNor
{
    /// <summary>
    /// Поток журнала обмена: берет из очереди записи (9 байт метки времени + кадр) и выводит
    /// каждую строкой с временем и шестнадцатеричным дампом в журнал формы. Вывод передается в
    /// поток интерфейса.
    /// </summary>
    public class Parser
    {
        public readonly ConcurrentQueue<byte[]> msgQueue = new ConcurrentQueue<byte[]>();
        private readonly Garvevia form;
        private volatile bool shouldStop;

        public Parser(Garvevia form)
        {
            this.form = form;
        }

        public void DoWork()
        {
            while (!shouldStop)
            {
                byte[] rec;
                if (!msgQueue.TryDequeue(out rec))
                {
                    Thread.Sleep(50);
                    continue;
                }
                string line = FormatRecord(rec);
                form.BeginInvoke((Action)(() => form.RfOut(line)));
            }
        }

        public void RequestStop()
        {
            shouldStop = true;
        }

        /// <summary>
        /// Метка: год (2 байта, младший первым), месяц, день, час, минута, секунда, миллисекунды
        /// (2 байта). Нули в конце записи (незаполненный буфер) не выводятся.
        /// </summary>
        private static string FormatRecord(byte[] rec)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0:D2}.{1:D2}.{2:D4} {3:D2}:{4:D2}:{5:D2}.{6:D3} ",
                rec[3], rec[2], rec[0] | (rec[1] << 8), rec[4], rec[5], rec[6], rec[7] | (rec[8] << 8));
            int end = rec.Length;
            while (end > 9 && rec[end - 1] == 0)
                end--;
            for (int i = 9; i < end; i++)
                sb.AppendFormat("{0:X2} ", rec[i]);
            return sb.Append("\r\n").ToString();
        }
    }
}
