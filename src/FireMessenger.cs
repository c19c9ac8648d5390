using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace IXROLIX
{
    /// <summary>
    /// Sends a line to a chat: a JSON POST of chat_id and text to the chat service's sendMessage,
    /// at the address in the ChatServer setting. A chat is named by the setting "ChatId." + name.
    /// </summary>
    public static class FireMessenger
    {
        public static string ChatId(string name)
        {
            return ConfigurationManager.AppSettings["ChatId." + name];
        }

        public static void Send(string from, string text, string chatId)
        {
            string body = new JavaScriptSerializer().Serialize(new { chat_id = chatId, text = from + ": " + text });
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.Encoding = Encoding.UTF8;
                    wc.UploadString(ConfigurationManager.AppSettings["ChatServer"] + "sendMessage", body);
                }
            }
            catch (WebException)
            {
                // A chat that can't be reached loses the line; the work that sent it goes on.
            }
        }
    }
}
