/*
 * Checks program startup and two frame helpers of the main form. The startup test runs the
 * assembly's entry point on its own STA thread, waits for the visible main window, reads its tab
 * titles and closes it. The other two tests call private members through FormDriver without any
 * hub: one builds a frame and checks its block CRCs, the other lays text out in the reply buffer's
 * block format and reads it back.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SollaNor;
using Xunit;

namespace Garvevia.Tests
{
    public class StartTests
    {
        [Fact]
        public void Program_opens_the_main_window_and_closing_it_ends_the_run()
        {
            var main = typeof(SollaNor.Garvevia).Assembly.EntryPoint;
            // The entry point runs on its own STA thread, as Windows Forms needs, so this thread
            // can poll for the form and later join.
            var run = new Thread(() => main.Invoke(null, new object[0]));
            run.SetApartmentState(ApartmentState.STA);
            run.Start();
            SollaNor.Garvevia form = null;
            // Waits up to 20 seconds for a visible main window.
            for (int i = 0; i < 200 && form == null; i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.OfType<SollaNor.Garvevia>().FirstOrDefault(f => f.Visible);
            }
            Assert.NotNull(form);
            // The form belongs to the run thread, so its controls are read through Invoke.
            var tabs = (string[])form.Invoke((Func<string[]>)(() =>
                ((TabControl)form.Controls.Find("tabControl1", true)[0]).TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
            Assert.Equal(5, tabs.Length);
            Assert.Equal("Эфир", tabs[3]);
            form.Invoke((Action)form.Close);
            // Closing the main window must end Application.Run, so the run thread returns within
            // the join timeout.
            Assert.True(run.Join(20000), "Application.Run did not return after the window closed");
        }

        [Fact]
        public void Block_crcs_set_on_a_built_frame_catch_one_changed_byte()
        {
            using (var ui = new FormDriver())
            {
                var length = (int)ui.Call("CreateStringCmd", "    0123456789ABCDEF0123456789ABCDEF\r\n", UdCmd.UD_PLLOAD);
                ui.Call("SetPacketCRC");
                var frame = ui.Get<byte[]>("RF_Buff");
                var reply = ui.Get<byte[]>("ComBuf");
                // The built frame is copied into the receive buffer so the check reads it as a
                // reply.
                Array.Copy(frame, reply, length);
                // CheckPaketCRC returns true when a CRC does not match: false for the frame as
                // built, true once one bit at length - 5 is flipped.
                Assert.False((bool)ui.Call("CheckPaketCRC"));
                reply[length - 5] ^= 0x10;
                Assert.True((bool)ui.Call("CheckPaketCRC"));
            }
        }

        [Fact]
        public void String_reply_text_is_read_across_two_blocks()
        {
            using (var ui = new FormDriver())
            {
                var text = "Сервер;8080/bin/chronos.cgi";
                var bytes = Encoding.GetEncoding(1251).GetBytes(text);
                var reply = ui.Get<byte[]>("ComBuf");
                Array.Clear(reply, 0, reply.Length);
                // Byte 24 holds the length, and text starts at 30 in 16-byte blocks placed 18
                // bytes apart, so the 27 code-page-1251 bytes fill 30-45 and 48-58.
                reply[24] = (byte)bytes.Length;
                for (int i = 0; i < bytes.Length; i++)
                    reply[30 + (i / 16) * 18 + i % 16] = bytes[i];
                Assert.Equal(text, (string)ui.Call("GetStringFromStringAck"));
            }
        }
    }
}
