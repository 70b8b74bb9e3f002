namespace Dravinex.Scaner
{
    public class AppConfig
    {
        /// <summary>
        /// Read anew on each access; an unset variable falls back to the default server.
        /// </summary>
        public static string ServletUrl
        {
            get
            {
                // SCANER_SERVLET_URL points the program at another server, such as one on this machine.
                return System.Environment.GetEnvironmentVariable("SCANER_SERVLET_URL") ?? "http://wx.scan-service.example";
            }
        }
    }
}
