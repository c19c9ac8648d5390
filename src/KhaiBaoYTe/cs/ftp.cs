using System.IO;
using System.Net;

namespace IXROLIX.KhaiBaoYTe.cs
{
    public class ftp
    {
        public const string _ftp = "ftp://10.10.0.19:1001/";
        public const string _user = "FTP_USER_PLACEHOLDER";
        public const string _pass = "FTP_PASSWORD_PLACEHOLDER";
        private static FtpWebRequest ftpRequest = null;
        private static FtpWebResponse ftpResponse = null;
        private static Stream ftpStream = null;
    }
}
