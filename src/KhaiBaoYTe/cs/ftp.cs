/*
 * Holds the FTP server address and login, read once from the FTPServer, FTPUsername and
 * FTPPassword app settings when the type is first used, plus static request, response and stream
 * slots shared by every caller.
 */
using System.IO;
using System.Net;

namespace IXROLIX.KhaiBaoYTe.cs
{
    public class ftp
    {
        public static readonly string _ftp = System.Configuration.ConfigurationManager.AppSettings["FTPServer"];
        public static readonly string _user = System.Configuration.ConfigurationManager.AppSettings["FTPUsername"];
        public static readonly string _pass = System.Configuration.ConfigurationManager.AppSettings["FTPPassword"];
        private static FtpWebRequest ftpRequest = null;
        private static FtpWebResponse ftpResponse = null;
        private static Stream ftpStream = null;
    }
}
