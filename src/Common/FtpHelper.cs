/*
 * Downloads a text file from an FTP server with the login given to the constructor and returns its
 * content as one string. The constructor builds the base URI once from the server and folder. Each
 * call appends a file name to that URI and opens a fresh connection that is not kept alive.
 */
using System;
using System.Text;
using System.Net;
using System.IO;


namespace bigprogramme.Common
{
    public class FtpHelper
    {
        private string ftpServerIP;//ftp服务器IP地址
        private string ftpRemotePath;//ftp服务器文件夹
        private string ftpUserID;//ftp登录用户名
        private string ftpPassword;//ftp登录密码
        private string ftpURI;//ftp服务器路径
        public FtpHelper(string FtpServerIP, string FtpRemotePath, string FtpUserID, string FtpPassword)
        {
            ftpServerIP = FtpServerIP;
            ftpRemotePath = FtpRemotePath;
            ftpUserID = FtpUserID;
            ftpPassword = FtpPassword;
            // The folder sits between two slashes, so an empty folder gives a double slash before
            // the file name.
            ftpURI = "ftp://" + ftpServerIP + "/" + ftpRemotePath + "/";
        }

        /*从FTP服务器获得信息*/
        public string GetChannelConfig(string filename)
        {
            Stream ftpStream = null;
            FtpWebResponse ftpResponse = null;
            int BufferSize = 2048;

            try
            {
                string filecontent = "";

                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(ftpURI + filename)); reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = true;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                // This later assignment overrides the one above, so the transfer runs in active
                // mode.
                reqFTP.UsePassive = false;
                reqFTP.KeepAlive = false;
                ftpResponse = (FtpWebResponse)reqFTP.GetResponse(); ftpStream = ftpResponse.GetResponseStream();
                int readCount;

                byte[] buffer = new byte[BufferSize];
                // Reads the file in 2048-byte chunks until Read returns 0 at the end of the
                // stream, decoding each chunk as ASCII and appending it.
                readCount = ftpStream.Read(buffer, 0, BufferSize);
                while (readCount > 0)
                {
                    filecontent += Encoding.ASCII.GetString(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, BufferSize);
                }
                ftpResponse.Close();
                // Removes any NUL characters the file contains before the text is returned.
                filecontent = filecontent.Replace("\0", "");
                return filecontent;
            }
            catch (Exception ex)
            {

                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }

                // Any failure, such as a missing file or a refused login, gives an empty string;
                // GetFtpData treats an empty or blank result as no data, and the finally block
                // closes the stream and response again.
                return "";
            }
            finally
            {
                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }
            }

        }
        /*从FTP服务器获得信息*/
    }
}
