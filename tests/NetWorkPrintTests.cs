using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Vellevia.TP.Editor;
using Vellevia.TP.Editor.NetWorkDev;
using Vellevia.UsbDev;
using Xunit;

namespace Vellevia.Tests
{
    public class NetWorkPrintTests
    {
        [Fact]
        public void PrintSendsThePagesDrawObjectsAndSettings()
        {
            // NetWorkIP is static shared state; pointing it at the loopback address sends the
            // form's requests to the listener below.
            ShareMemery.NetWorkIP = "127.0.0.1";
            string devicePath = null, body = null;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:15268/");
            listener.Start();
            // The listener runs on its own thread so that it can answer while the test thread
            // shows and closes the form; the loop ends once the print body has arrived.
            var service = new Thread(() =>
            {
                // Answers the device query, then takes the job.
                while (body == null)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    // Every request other than the print call gets a device list holding "dev-1",
                    // which must come back as the devicePath query parameter.
                    string answer = "{\"resultCode\":0,\"resultValue\":[\"dev-1\"]}";
                    if (ctx.Request.Url.AbsolutePath == "/api/Print/DoPrintConcurrent")
                    {
                        devicePath = ctx.Request.QueryString["devicePath"];
                        body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        answer = "{\"resultCode\":0}";
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
            service.Start();

            var file = new LocalFileData
            {
                Copy = 2,
                Pages = new List<LocalPageData>
                {
                    new LocalPageData { FirstLineText = "AB", SecondLineText = "CD", FontName = "黑体", FontSize = "3", Align = "居中", Margins = 2.7m, Length = 30, Repeat = 2, Revolve = true },
                    new LocalPageData { FirstLineText = "", SecondLineText = "" },
                    new LocalPageData { FirstLineText = "E", FontName = "Other", FontSize = "2", Align = "居右", AutoLength = true, Length = 30, Repeat = 1 },
                }
            };
            // OffsetH 1 and OffsetV 2 at DPI 11.8 are expected as 11 and 23 dots in the job: 1 *
            // 11.8 = 11.8 and 2 * 11.8 = 23.6, truncated.
            var setting = new PrintSetting { Copy = 2, DPI = 11.8f, OffsetH = 1, OffsetV = 2, Deepness = 5, MaterialCode = 4, MaterialHeightmm = 9, PrintHeightdot = 80, CutType = 1, MaxDotValue = 96, OneByOne = true };
            using (var form = new frmNetWorkPrintCrt(setting, file, "zh-CN"))
            {
                form.Show();
                form.Close();
            }
            // The join waits at most 5 seconds, so a job that is never sent fails the assertions
            // instead of hanging the run.
            service.Join(5000);
            listener.Close();

            Assert.Equal("dev-1", devicePath);
            JObject job = JObject.Parse(body);
            Assert.Equal(ShareMemery.NetWorkUserId, (string)job["UserId"]);
            JToken set = job["PrintSet"];
            Assert.Equal(new object[] { 2, 5, 4, 9f, 80, 1, 96, 11.8f, 11, 23, true },
                new object[] { (int)set["Copy"], (int)set["Deepness"], (int)set["MaterialCode"], (float)set["MaterialHeightmm"], (int)set["PrintHeightdot"], (int)set["CutType"], (int)set["MaxDotValue"], (float)set["DPI"], (int)set["OffsetH"], (int)set["OffsetV"], (bool)set["OneByOne"] });

            JArray pages = (JArray)job["PrintPages"];
            // Of the three pages only two reach the job: the page whose lines are both empty is
            // left out, so pages[1] is the page with "E".
            Assert.Equal(2, pages.Count);
            // The first page keeps Width 30, and its Revolve true gives Rotate 3; the AutoLength
            // page goes out with Width 0 and Rotate 0.
            Assert.Equal(new object[] { 30, 2, 3, 0, 1, 0 }, new object[] { (int)pages[0]["Width"], (int)pages[0]["Repeat"], (int)pages[0]["Rotate"], (int)pages[1]["Width"], (int)pages[1]["Repeat"], (int)pages[1]["Rotate"] });
            JToken first = pages[0]["DrawObjects"].Single();
            // The two lines are joined with "\n", the font name 黑体 is sent as SimHei, and the
            // alignment 居中 becomes 1.
            Assert.Equal(new object[] { "AB\nCD", "SimHei", "3", 1, 2m, 0m, "TEXT" },
                new object[] { (string)first["Content"], (string)first["FontName"], (string)first["FontSize"], (int)first["Align"], (decimal)first["X"], (decimal)first["Y"], (string)first["Format"] });
            Assert.True((decimal)first["Height"] > 0);
            JToken second = pages[1]["DrawObjects"].Single();
            // The alignment 居右 becomes 2, and a font name the mapping does not know is sent as an
            // empty string.
            Assert.Equal(new object[] { "E", "", 2 }, new object[] { (string)second["Content"], (string)second["FontName"], (int)second["Align"] });
        }

        [Fact]
        public void AddressDialogSavesAGoodAddress()
        {
            // The address file is pointed at a fresh temporary file so that the test writes
            // nowhere else; NetWorkIP starts empty, so the value checked afterwards can only come
            // from the dialog.
            ShareMemery.TpEditorIpPath = Path.GetTempFileName();
            ShareMemery.NetWorkIP = "";
            using (var form = new frmNetWorkConfig())
            {
                form.Show();
                // An address is typed and OK is pressed; the dialog must then hold it both in
                // memory and in the file.
                form.Controls["textIp"].Text = "127.0.0.1";
                ((Button)form.Controls["btnOk"]).PerformClick();
            }
            Assert.Equal("127.0.0.1", ShareMemery.NetWorkIP);
            Assert.Equal("127.0.0.1", File.ReadAllText(ShareMemery.TpEditorIpPath));
            File.Delete(ShareMemery.TpEditorIpPath);
        }
    }
}
