/*
 * Sends a JSON body by HTTP POST and returns the response text, or an empty string when anything
 * fails. The print form's calls to the print service all go through GetWebResponse and treat an
 * empty reply as no answer.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
namespace Vellevia.TP.Editor.Helper
{
    /// <summary>
    /// HTTP接口调用 操作类
    /// </summary>
    public static class HttpHelper
    {
        public static string GetWebResponse(string strUrl,string strBody)
        {
            try
            {
                string result = "";
                //strURL为服务请求的URL
                Uri httpURL = new Uri(strUrl);
                //初始化服务请求
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest HttpWRequest = WebRequest.Create(httpURL) as HttpWebRequest;
                HttpWRequest.Method = "POST";
                HttpWRequest.ContentType = "application/json";
                byte[] btBodys = Encoding.UTF8.GetBytes(strBody.ToString());
                // The length must be set before the request stream is opened; an empty body, as
                // the polling calls send, still posts with length 0.
                HttpWRequest.ContentLength = btBodys.Length;
                using (Stream stream = HttpWRequest.GetRequestStream())
                {
                    stream.Write(btBodys, 0, btBodys.Length);
                }
                //提交服务请求
                using (HttpWebResponse response = HttpWRequest.GetResponse() as HttpWebResponse)
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream());
                    result = sr.ReadToEnd();//返回结果
                }

                return result;
            }
            catch (Exception e1)
            {
                // Any exception lands here, including the WebException GetResponse raises for an
                // error status, so callers cannot tell a failure from an empty body.
                return "";
            }
        }

    }
}
