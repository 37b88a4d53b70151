/*
 * Wraps one TCP client held in a static field, so every instance and the static members share the
 * same connection. Connect starts an asynchronous connect and waits on a reset event until the
 * callback signals or the timeout expires. The other members then send CRLF-terminated ASCII
 * commands over that client and read the replies. SendRead and JustRead return only bytes already
 * waiting, while the static receive blocks up to one second for a single reply. Errors are logged
 * and turned into false, an empty string or an error text instead of being thrown.
 */
using HjUIElementControlsLibrary;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace bigprogramme.Common
{
    public class TimeOutSocket
    {
        /// <summary>
        /// The callback writes this before it sets TimeoutObject, so Connect reads it only after
        /// the wait has succeeded.
        /// </summary>
        private static bool IsConnectionSuccessful = false;
        private static Exception socketexception;
        /// <summary>
        /// Starts unsignalled; Connect resets it and the callback sets it, so each wait is paired
        /// with one completion.
        /// </summary>
        private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        public static System.Net.Sockets.TcpClient tcpclient;

        public bool Connected
        {
            get {
                // A missing client, a missing socket, or a client that reports the link as down
                // each count as not connected.
                if (tcpclient == null || tcpclient.Client == null || !tcpclient.Connected)
                {
                    return false;
                }
                else return true;
            }
        }

        /// <summary>
        /// Waits up to timeoutMSec for the connect callback; on timeout or failure the client is
        /// closed and false returned, and on success the local address goes to GlobalParameter.PCIP.
        /// </summary>
        public bool Connect(string ip, int port, int timeoutMSec)
        {
            TimeoutObject.Reset();
            socketexception = null;
            // Each attempt creates a new client that replaces the old one in the field, and the
            // new client is passed as the callback state so the callback can tell which attempt it
            // belongs to.
            tcpclient = new System.Net.Sockets.TcpClient();
            tcpclient.BeginConnect(ip, port,
                new AsyncCallback(CallBackMethod), tcpclient);

            if (TimeoutObject.WaitOne(timeoutMSec, false))
            {
                if (IsConnectionSuccessful)
                {
                    GlobalParameter.PCIP = GetPCIP();
                    return true;
                }
                else
                {
                    tcpclient.Close();
                    return false;
                }
            }
            else
            {
                tcpclient.Close();
                return false;
            }
        }

        /// <summary>
        /// Runs when BeginConnect completes or fails; for the present client the finally always
        /// signals the waiting Connect, even after an exception.
        /// </summary>
        private static void CallBackMethod(IAsyncResult asyncresult)
        {
            // A late callback of an attempt that timed out belongs to a client already replaced,
            // and must not signal the attempt that is waiting now.
            if (asyncresult.AsyncState != TimeOutSocket.tcpclient)
            {
                return;
            }
            try
            {
                IsConnectionSuccessful = false;
                // This local variable shadows the static field; the check above ensures it refers
                // to the same object.
                System.Net.Sockets.TcpClient tcpclient = asyncresult.AsyncState as System.Net.Sockets.TcpClient;

                // If Client is null, EndConnect is skipped and the attempt counts as failed.
                if (tcpclient.Client != null)
                {
                    // EndConnect throws when the connect was refused or failed, and the catch
                    // records that exception in socketexception.
                    tcpclient.EndConnect(asyncresult);
                    IsConnectionSuccessful = true;
                }
                return;
            }
            catch (Exception ex)
            {
                IsConnectionSuccessful = false;
                socketexception = ex;
                return;
            }
            finally
            {
                TimeoutObject.Set();
            }
        }

        public static void Close()
        {
            try
            {
                // Only the socket is closed; the TcpClient object stays in the static field, and
                // any exception is ignored.
                if (tcpclient != null && tcpclient.Client != null)
                {
                    tcpclient.Client.Shutdown(System.Net.Sockets.SocketShutdown.Both);//关闭Socket的发送和接收
                    tcpclient.Client.Close();
                }
            }
            catch
            {
            }
        }

        public int Available
        {
            get
            {
                if (Connected)
                {
                    return tcpclient.Client.Available;
                }
                else
                    return 0;
            }
        }

        public string SendRead(string msg)
        {
            try
            {
                // Every command is terminated with CRLF, which is added only when it is missing.
                if (!msg.EndsWith("\r\n")) msg += "\r\n";

                if (Connected)
                {
                    tcpclient.Client.Send(ASCIIEncoding.ASCII.GetBytes(msg));
                    Byte[] bytesReceived = new Byte[256];
                    string Data = "";

                    // Reads only data that has already arrived, without blocking for a reply; with
                    // nothing waiting the result is an empty string, and the loop ends once the
                    // buffer is drained.
                    if (tcpclient.Client.Available > 0)
                    {
                        do
                        {
                            Int32 bytes = tcpclient.Client.Receive(bytesReceived);
                            // A Receive result of 0 means the peer closed the connection, so the
                            // socket is closed and the error path is taken.
                            if (bytes == 0)
                            {
                                Close();
                                throw new Exception("Socket Disconnected");
                            }
                            Data = Data + ASCIIEncoding.ASCII.GetString(bytesReceived, 0, bytes);
                        }
                        while (tcpclient.Client.Available > 0);

                    }

                    return Data;
                }
                else
                    throw new Exception("Socket Unconnected");
            }
            catch (Exception ex)
            {
                Log4NetHelper.Logger.Info("SendRead Error:" + ex.ToString());
                // Errors come back as text that starts with this prefix rather than as an
                // exception, so callers have to check the returned content.
                return "SendRead Error:" + ex.Message;
            }
        }
        public bool JustSend(string msg)
        {
            try
            {
                if (!msg.EndsWith("\r\n")) msg += "\r\n";

                if (Connected)
                {
                    // Returns true when Send accepted at least one byte; a missing connection or a
                    // socket error is logged and gives false.
                    if (tcpclient.Client.Send(ASCIIEncoding.ASCII.GetBytes(msg)) > 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else throw new Exception("Socket Unconnected");
            }
            catch (Exception ex)
            {
                Log4NetHelper.Logger.Info("Send Error:" + ex.ToString());
                return false;
            }
        }

        public string JustRead()
        {
            try
            {
                if (Connected)
                {
                    Byte[] bytesReceived = new Byte[256];
                    string Data = "";

                    if (tcpclient.Client.Available > 0)
                    {
                        do
                        {
                            Int32 bytes = tcpclient.Client.Receive(bytesReceived);
                            if (bytes == 0)
                            {
                                Close();
                                throw new Exception("Socket Disconnected");
                            }
                            Data = Data + ASCIIEncoding.ASCII.GetString(bytesReceived, 0, bytes);
                        }
                        while (tcpclient.Client.Available > 0);
                    }
                    Log4NetHelper.Logger.Info("Read:" + Data);
                    return Data;
                }
                else
                    throw new Exception("Socket Unconnected");
            }
            catch (Exception ex)
            {
                Log4NetHelper.Logger.Info("Read Error:" + ex.ToString());
                return "Read Error:" + ex.Message;
            }
        }

        /// <summary>
        /// Static, so it works on the shared client directly: one Receive call of up to 1024 bytes,
        /// waiting at most 1000 ms. A closed connection, a timeout, a missing client and any other
        /// error all give an empty string, so an empty result cannot tell these cases apart.
        /// </summary>
        public static string receive()
        {
            try
            {
                Byte[] bytesReceived = new Byte[1024];
                tcpclient.Client.ReceiveTimeout = 1000;
                if (tcpclient.Client.Receive(bytesReceived) == 0)
                {
                    return "";
                }
                // The buffer is new and zero-filled, so all 1024 bytes are decoded with the system
                // default encoding and the unused tail becomes NUL characters, which are stripped
                // on return.
                string rec = System.Text.Encoding.Default.GetString(bytesReceived);
                // A value of zero means no timeout, so later calls block as usual.
                tcpclient.Client.ReceiveTimeout = 0;
                return rec.Replace("\0", "");
            }
            catch (SocketException ex)
            {
                return "";
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        public string GetPCIP()
        {
            string ip = "127.0.0.1";
            try
            {
                if (Connected)
                {
                   // Takes the text before the first colon of the local endpoint, which is the
                   // address without the port; when not connected or on an error, the loopback
                   // default is kept.
                   ip = tcpclient.Client.LocalEndPoint.ToString().Split(new char[] { ':' })[0];
                }
            }
            catch(Exception ex)
            {
                Log4NetHelper.Logger.Info(ex.Message);
            }
            return ip;
        }
    }//end class TimeOutSocket
}
