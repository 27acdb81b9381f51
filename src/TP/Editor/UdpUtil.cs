/*
 * Wraps one process-wide UDP socket for request and reply exchange with a single device. Connct
 * pings the address and, only when the ping succeeds, replaces the socket with one connected to
 * the given port and stores the timeout. Write and Read are then used on that socket: Write
 * discards stale datagrams before sending, and Read busy-waits until enough bytes are queued. All
 * state is static, so every caller shares the same socket, peer and timeout, and a later Connct
 * redirects all of them.
 */
using System;
using System.Net;


namespace Vellevia.TP.Editor
{
    public class UdpUtil
    {
        /// <summary>
        /// The initial socket is bound to an ephemeral port but not connected, so until Connct
        /// succeeds, Send without an address throws and Write returns false.
        /// </summary>
        private static System.Net.Sockets.UdpClient udpSender = new System.Net.Sockets.UdpClient(0);
        /// <summary>
        /// This endpoint is passed by ref to every Receive, which overwrites it with the sender of
        /// each received datagram.
        /// </summary>
        private static IPEndPoint remoteIpEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 11000);
        /// <summary>
        /// Read counts roughly 1 ms polls against this value, so 2000 means about two seconds.
        /// </summary>
        private static int timeOut = 2000;

        /// <summary>
        /// 连接指定UDP端口
        /// </summary>
        /// <param name="iP"></param>
        /// <returns></returns>
        public static bool Connct(string iP,int port,int timeout=2000)
        {
            try
            {

                // A thrown ping or any status other than Success returns false and leaves the
                // previous socket, peer and timeout unchanged.
                System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply pingReply;
                try
                {
                    pingReply = ping.Send(iP);                    
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    ping.Dispose();
                }
                if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    // Every successful connect closes the old socket and creates a new one; Connect
                    // fixes the default remote, so Send needs no address and only datagrams from
                    // that peer are received.
                    udpSender.Close();
                    udpSender = new System.Net.Sockets.UdpClient(0);
                    udpSender.Connect(iP, port);//连接
                    remoteIpEndPoint.Address = System.Net.IPAddress.Parse(iP);
                    remoteIpEndPoint.Port = port;
                	UdpUtil.timeOut=timeout;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {

            }
        }

        /// <summary>
        /// 关闭UDP端口
        /// </summary>
        /// <returns></returns>
        public static bool Close()
        {

            try
            {
                // The field is not set to null, so Write's null check still passes afterwards; its
                // Send then throws and Write returns false until Connct creates a new socket.
                udpSender.Close();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                
            }

        }
        /// <summary>
        /// 往网络流中写入数据包
        /// </summary>
        /// <param name="sendBytes"></param>
        /// <returns></returns>
        public static bool Write(byte[] sendBytes)
        {
           
            try
            {
                if (UdpUtil.udpSender == null)

                    return false;
                // Leftover replies are drained first, so the next Read sees only datagrams that
                // arrive after this request.
                while (udpSender.Available > 0)
                {
                    udpSender.Receive(ref remoteIpEndPoint);
                }
                // Sends to the peer fixed by Connct; true means the datagram was handed to the
                // socket, not that the device received it.
                UdpUtil.udpSender.Send(sendBytes, sendBytes.Length);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
            }
        }
        /// <summary>
        /// 从网络流中读取一定长度数据包
        /// </summary>
        /// <param name="recvBytes"></param>
        /// <returns></returns>
        public static bool Read(ref byte[] recvBytes)
        {
            try
            {
                // The caller sizes recvBytes to the reply length it expects; that length is the
                // threshold the wait compares Available against.
                if (recvBytes == null || recvBytes.Length == 0)
                    return false;

                long times = 0;
                // Waits until at least the expected number of bytes are queued, polling every
                // millisecond (Delay(1000)) for up to the timeout given to Connct.
                while (udpSender.Available < recvBytes.Length)
                {
                    times++;
                    Delay(1000);
                    if (times > timeOut)
                        break;
                }
                if (udpSender.Available >= recvBytes.Length)
                {
                    byte[] recvData = null;
                    // Every queued datagram is received and only the last one is kept, so earlier
                    // replies still in the queue are discarded.
                    while (udpSender.Available > 0)
                    {
                        recvData = udpSender.Receive(ref remoteIpEndPoint);							
                    }
                    // At most recvBytes.Length bytes are copied; for example, a 6-byte datagram
                    // into an 8-byte buffer overwrites the first 6 bytes and leaves the last 2 as
                    // they were.
                    Array.Copy(recvData, recvBytes, Math.Min(recvData.Length, recvBytes.Length));
                    
                    return true;
                }


                // Returns false when the timeout passes without enough bytes queued.
                return false;
            }
            catch (Exception)
            {

                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// us延时
        /// </summary>
        /// <param name="delay_Time"></param>
        public static void Delay(long delay_Time)
        {
            long nowTime = 0;
            long startTime = 0;
            long fc = 0;
            long diffTime = 0;
            fc = System.Diagnostics.Stopwatch.Frequency;
            // Converts microseconds to Stopwatch ticks; for example, with a frequency of
            // 10,000,000 ticks per second, Delay(1000) waits 1000 * 10,000,000 / 1,000,000 =
            // 10,000 ticks, or 1 ms.
            long counterTime = delay_Time * fc / (1000 * 1000);
            startTime = System.Diagnostics.Stopwatch.GetTimestamp();
            // The loop spins without sleeping, so it keeps one CPU core busy for the whole wait.
            while (diffTime < counterTime)
            {
                nowTime = System.Diagnostics.Stopwatch.GetTimestamp();
                diffTime = nowTime - startTime;
            }
        }
    }
}
