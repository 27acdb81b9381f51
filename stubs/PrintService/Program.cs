// Stand-in for the network print service: answers the editor's four /api calls on http://127.0.0.1:15268/ and prints jobs on one stand-in printer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace PrintService
{
    class Job
    {
        public string UserId;
        public int Total;
        public int Printed;
        public int State = 1; // 1 waiting, 2 printing, 4 ended, 6 discarded
        public string ErrorMsg = "";
    }

    static class Program
    {
        const string DevicePath = "standin-printer-1";
        const int PageMs = 500;
        static readonly object sync = new object();
        static readonly List<Job> queue = new List<Job>();
        static readonly Dictionary<string, Job> jobs = new Dictionary<string, Job>();

        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:15268/");
            listener.Start();
            Console.WriteLine("Print service stand-in on http://127.0.0.1:15268/, printer " + DevicePath);
            new Thread(PrintLoop) { IsBackground = true }.Start();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject answer;
                lock (sync)
                {
                    try
                    {
                        answer = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString, body);
                    }
                    catch (Exception e)
                    {
                        answer = Error(e.Message);
                    }
                }
                Console.WriteLine(ctx.Request.Url.PathAndQuery + " -> " + answer.ToString(Newtonsoft.Json.Formatting.None));
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
                ctx.Response.ContentType = "application/json";
                try
                {
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                catch (IOException e)
                {
                    // A caller that hung up does not stop the service.
                    Console.WriteLine("answer not sent: " + e.Message);
                }
            }
        }

        static JObject Answer(string path, System.Collections.Specialized.NameValueCollection query, string body)
        {
            Job job;
            switch (path)
            {
                case "/api/Device/GetDevicePaths":
                    return Ok(new JArray(DevicePath));
                case "/api/Print/DoPrintConcurrent":
                    if (query["devicePath"] != DevicePath)
                        return Error("打印机未找到");
                    JObject param = JObject.Parse(body);
                    int copy = (int)param["PrintSet"]["Copy"];
                    job = new Job { UserId = (string)param["UserId"] };
                    job.Total = param["PrintPages"].Sum(p => (int)p["Repeat"]) * copy;
                    jobs[job.UserId] = job;
                    queue.Add(job);
                    Console.WriteLine("job " + job.UserId + ": " + param["PrintPages"].Count() + " pages, copy " + copy + ", " + job.Total + " to print");
                    return Ok(null);
                case "/api/Print/GetPrintResultConcurrent":
                    if (!jobs.TryGetValue(query["userId"] ?? "", out job))
                        return Error("未找到打印任务");
                    return Ok(new JObject
                    {
                        ["state"] = job.State,
                        ["printQueueCount"] = Math.Max(0, queue.IndexOf(job)),
                        ["printPageTotalCount"] = job.Total,
                        ["devPrintedPageCount"] = job.Printed,
                        ["printDes"] = job.State == 1 ? "等待打印" : "已打印 " + job.Printed + "/" + job.Total,
                        ["errorMsg"] = job.ErrorMsg
                    });
                case "/api/Print/StopPrintConcurrent":
                    if (!jobs.TryGetValue(query["userId"] ?? "", out job))
                        return Error("未找到打印任务");
                    if (queue.Remove(job))
                    {
                        job.State = 6;
                        job.ErrorMsg = "打印已终止";
                    }
                    return Ok(null);
            }
            return Error("unknown call " + path);
        }

        /// <summary>
        /// The printer takes the first queued job, then prints one page every PageMs until the
        /// job's total is reached.
        /// </summary>
        static void PrintLoop()
        {
            while (true)
            {
                Thread.Sleep(PageMs);
                lock (sync)
                {
                    if (queue.Count == 0)
                        continue;
                    Job job = queue[0];
                    if (job.State == 1)
                    {
                        job.State = 2;
                        continue;
                    }
                    if (job.Printed < job.Total)
                        job.Printed++;
                    if (job.Printed >= job.Total)
                    {
                        job.State = 4;
                        queue.RemoveAt(0);
                    }
                }
            }
        }

        static JObject Ok(JToken value)
        {
            return new JObject { ["resultCode"] = 0, ["resultValue"] = value, ["errorMsg"] = "" };
        }

        static JObject Error(string msg)
        {
            return new JObject { ["resultCode"] = -1, ["resultValue"] = null, ["errorMsg"] = msg };
        }
    }
}
