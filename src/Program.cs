using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FSXIODesktop.Model;
using Newtonsoft.Json;

namespace FSXIODesktop
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Form form = CreateForm(args);
            if (form != null)
                Application.Run(form);
        }

        internal static Form CreateForm(string[] args)
        {
            if (args.Contains("/setup"))
                return new FormSetup();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appconfig.json");
            AppConfig config = File.Exists(path) ? JsonConvert.DeserializeObject<AppConfig>(File.ReadAllText(path)) : new AppConfig();
            if (!string.IsNullOrEmpty(config.ExternalChromePath))
            {
                // Returning null makes Main skip the message loop, so the app exits once Chrome is
                // started with the Url.
                Process.Start(config.ExternalChromePath, config.Url);
                return null;
            }
            return new FormMain(config);
        }
    }
}
