/*
 * Runs a print through the network path against a fake service on the print service's address. The
 * fake lists one device, accepts the job, and reports it ended with 2 of 2 pages. The test then
 * expects the print window to show 2/2 and to be disposed once closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Vellevia.TP.Editor;
using Vellevia.TP.Editor.NetWorkDev;
using Xunit;

namespace Vellevia.Tests
{
    public class EditorNetWorkPrintTests
    {
        [Fact]
        public void EditorPrintsThroughTheServiceAndDisposesThePrintWindow()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:15268/");
            listener.Start();
            new Thread(() =>
            {
                // Finds one printer, takes the job and reports it printed, 2 of 2.
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; }
                    string path = ctx.Request.Url.AbsolutePath;
                    // Any path not matched here, such as the print and stop calls, gets only
                    // resultCode 0.
                    string answer = path.EndsWith("GetDevicePaths") ? "{\"resultCode\":0,\"resultValue\":[\"dev-1\"]}"
                        : path.EndsWith("GetPrintResultConcurrent") ? "{\"resultCode\":0,\"resultValue\":{\"state\":4,\"printQueueCount\":0,\"printPageTotalCount\":2,\"devPrintedPageCount\":2}}"
                        : "{\"resultCode\":0}";
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();

            ShareMemery.IsNetWorkDevice = true;
            ShareMemery.NetWorkIP = "127.0.0.1";
            // A fresh random file under the temp folder serves as TpEditorIpPath.
            ShareMemery.TpEditorIpPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var editor = new frmEditor();
            Form print = null;
            string message = null;
            // Closes the print window once it reports the job done, as the user does.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Keeping the last found window with ?? means print still points at it after it
                // leaves OpenForms. That is what lets the IsDisposed check below work.
                print = Application.OpenForms.OfType<frmNetWorkPrintCrt>().FirstOrDefault() ?? print;
                if (print != null && print.Visible && print.Controls.Find("lblmsg", true)[0].Text == "打印完成")
                {
                    // PrtCntEdit over PrtContIn should read 2/2, matching the fake's
                    // devPrintedPageCount and printPageTotalCount.
                    message = print.Controls.Find("PrtCntEdit", true)[0].Text + "/" + print.Controls.Find("PrtContIn", true)[0].Text;
                    ((Button)print.Controls.Find("btnStopPrint", true)[0]).PerformClick();
                }
            };
            try
            {
                editor.Show();
                var first = (TextBox)editor.Controls.Find("txtfirstLine", true)[0];
                first.Text = "AB12";
                // The protected OnKeyDown is called with Return, because setting Text alone raises
                // no key event.
                typeof(TextBox).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first, new object[] { new KeyEventArgs(Keys.Return) });
                timer.Start();
                typeof(frmEditor).GetMethod("tsmPrint_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty });
                timer.Stop();

                Assert.Equal("2/2", message);
                Assert.True(print.IsDisposed);
            }
            finally
            {
                // IsNetWorkDevice is static, so it is reset here for the tests that follow.
                // Closing the listener lets the server thread leave through its
                // HttpListenerException catch.
                ShareMemery.IsNetWorkDevice = false;
                timer.Dispose();
                editor.Dispose();
                listener.Close();
            }
        }
    }
}
