// A stand-in for WPF's System.Windows.MessageBox: the site runs on a server with no desktop, so the
// message goes to the site's log instead of a window, and the answer is OK.
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.Error.WriteLine("MessageBox: " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
