namespace FSXIODesktop.Model
{
    public class AppConfig
    {
        /// <summary>
        /// Defaults apply when no other value is set; an empty ExternalChromePath means no external
        /// browser path is stored.
        /// </summary>
        public string Url { get; set; } = "http://localhost:80";
        public string ExternalChromePath { get; set; } = string.Empty;
    }
}
