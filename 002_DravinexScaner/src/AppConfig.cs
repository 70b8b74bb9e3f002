namespace Dravinex.Scaner
{
    public class AppConfig
    {
        public static string ServletUrl
        {
            get
            {
                return "http://wx.scan-service.example";
            }
        }
    }
}
