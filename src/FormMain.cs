using System;
using System.Windows.Forms;
using FSXIODesktop.Model;
using Microsoft.Web.WebView2.WinForms;

namespace FSXIODesktop
{
    public class FormMain : Form
    {
        private AppConfig config;
        private WebView2 webView = new WebView2 { Dock = DockStyle.Fill };

        public FormMain(AppConfig config)
        {
            this.config = config;
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Maximized;
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = Screen.PrimaryScreen.Bounds;
            this.Controls.Add(this.webView);
            this.Load += this.FormMain_Load;
        }

        private async void FormMain_Load(object sender, EventArgs e)
        {
            // CoreWebView2 stays null until this await completes, so the host object can only be
            // added after it.
            await this.webView.EnsureCoreWebView2Async();
            this.webView.CoreWebView2.AddHostObjectToScript("fsxio", new WebViewHostObject(this.webView, this));
            // Source is set last so the first page load already sees the fsxio host object.
            this.webView.Source = new Uri(this.config.Url);
        }
    }
}
