using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FSXIODesktop.Helpers;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Win32;
using Xunit;

namespace FSXIODesktop.Tests
{
    public class ProgramTests
    {
        private const string Winlogon = "a\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon";
        private static readonly string Config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appconfig.json");

        static ProgramTests()
        {
            // Set in the static constructor, before any registry access, so these tests write to a
            // fresh temporary Mono registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.GetTempPath() + Guid.NewGuid());
        }

        private static Form Start(string json, params string[] args)
        {
            // Deleting first keeps a config from an earlier test from leaking in; null json means
            // defaults.
            File.Delete(Config);
            if (json != null)
                File.WriteAllText(Config, json);
            Form form = Program.CreateForm(args);
            // CreateForm returns null when an external Chrome path is configured.
            form?.Show();
            return form;
        }

        private static WebView2 WebView(Form form, string hostMethod = null)
        {
            WebView2 view = form.Controls.OfType<WebView2>().Single();
            // Clicks the view's child button captioned with hostMethod; with none given, nothing
            // is clicked.
            view.Controls.OfType<Button>().SingleOrDefault(b => b.Text == hostMethod)?.PerformClick();
            return view;
        }

        [Fact]
        public void StartShowsConfiguredUrlElseDefault()
        {
            Assert.Equal(new Uri("http://localhost:80"), WebView(Start(null)).Source);
            Assert.Equal(new Uri("http://localhost:8080/k"), WebView(Start("{'Url':'http://localhost:8080/k'}")).Source);
        }

        [Fact]
        public void ExitApplicationClosesMainWindow()
        {
            Form form = Start(null);
            WebView(form, "exitApplication");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void SimulateClickWebViewClicksScreenCentreOnce()
        {
            WebView2 view = WebView(Start(null));
            int clicks = 0;
            // An off-centre click adds 100, so a total of 1 means exactly one click at the centre.
            view.MouseClick += (sender, e) => clicks += e.Location == new Point(view.Width / 2, view.Height / 2) ? 1 : 100;
            Cursor.Position = new Point(5, 5);
            WebView(view.FindForm(), "simulateClickWebView");
            // Pumps messages for about a second so a delayed click can arrive.
            for (int i = 0; i < 50; i++, Thread.Sleep(20))
                Application.DoEvents();
            Assert.Equal(1, clicks);
            Assert.Equal(new Point(5, 5), Cursor.Position);
        }

        [Fact]
        public void ExternalChromePathGetsUrlInsteadOfMainWindow()
        {
            string script = Path.GetTempFileName();
            // Writing to .tmp and then renaming makes .out appear only when complete, so the poll
            // below never reads a partial line.
            File.WriteAllText(script, "#!/bin/sh\necho $1 >$0.tmp; mv $0.tmp $0.out");
            Process.Start("chmod", "+x " + script).WaitForExit();
            Assert.Null(Start("{'Url':'http://localhost:8080/','ExternalChromePath':'" + script + "'}"));
            // Polls for up to about five seconds.
            for (int i = 0; i < 100 && !File.Exists(script + ".out"); i++)
                Thread.Sleep(50);
            Assert.Equal("http://localhost:8080/\n", File.ReadAllText(script + ".out"));
        }

        [Fact]
        public void SetupListsSignedInUsersAndSetsShell()
        {
            // Hives are named by the first letter: alice is a, bob is b. The blank user and hive
            // c, which lacks Volatile Environment, stay out of the list.
            foreach (string user in new[] { "alice", "bob", " " })
                Registry.Users.CreateSubKey(user[0] + "\\Volatile Environment").SetValue("USERNAME", user);
            // Only alice's hive gets a Winlogon key, so bob's click, the last one, fails with the
            // message checked below.
            Registry.Users.CreateSubKey(Winlogon);
            Registry.Users.CreateSubKey("c");
            Form form = Start(null, "/setup");
            ListBox list = form.Controls.OfType<ListBox>().Single();
            Assert.Equal("alice bob", string.Join(" ", list.Items.Cast<object>().OrderBy(u => u.ToString())));
            foreach (string name in new[] { "alice", "bob" })
            {
                list.SelectedItem = list.Items.Cast<RegistryHelper.UserRegistryInfo>().Single(u => u.Username == name);
                form.Controls.OfType<Button>().Single().PerformClick();
            }
            Assert.Equal("Cannot find the required registry key to complete the setup.", form.Controls.OfType<Label>().Single().Text);
            Assert.Equal(Application.ExecutablePath, Registry.Users.OpenSubKey(Winlogon).GetValue("Shell"));
            var alice = new RegistryHelper.UserRegistryInfo { RegistryBasePath = "a" };
            // The exception message carries the requested shell path in parentheses.
            Assert.Contains("(/none)", Assert.Throws<Exception>(() => RegistryHelper.SetUserShell(alice, "/none")).Message);
        }
    }
}
