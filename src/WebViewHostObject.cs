using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FSXIODesktop.Model;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;

namespace FSXIODesktop
{
    /// <summary>
    /// COM-visible with a dual interface so the embedded page's script can call these methods by
    /// name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class WebViewHostObject
    {
        [DllImport("user32.dll", EntryPoint = "mouse_event", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern void mouse_event(uint dwFlags, int dx, int dy, uint cButtons, UIntPtr dwExtraInfo);

        private WebView2 webView;
        private FormMain form;

        private const int MOUSEEVENTF_LEFTDOWN = 0x0002;
        private const int MOUSEEVENTF_LEFTUP = 0x0004;
        private const int MOUSEEVENTF_MOVE = 0x0001;

        public WebViewHostObject(WebView2 webview, FormMain form)
        {
            this.webView = webview;
            this.form = form;
        }

        public void exitApplication()
        {
            Application.Exit();
        }

        public void restartApplication()
        {
            // Restart launches a new instance, then closes this one.
            Application.Restart();
        }

        public void simulateClickWebView()
        {
            // The pointer is saved and restored so the user's cursor ends where it started.
            Point originalMousePos = Cursor.Position;
            // Moves to the centre of the form's screen, e.g. 1920x1080 gives (960, 540).
            Cursor.Position = new Point(
                            Screen.FromControl(form).Bounds.X + Screen.FromControl(form).Bounds.Width / 2,
                            Screen.FromControl(form).Bounds.Y + Screen.FromControl(form).Bounds.Height / 2);
            // Sends a left press then a release at the cursor's current position, forming a single
            // click.
            mouse_event(MOUSEEVENTF_LEFTDOWN, Cursor.Position.X, Cursor.Position.Y, 0, default);
            mouse_event(MOUSEEVENTF_LEFTUP, Cursor.Position.X, Cursor.Position.Y, 0, default);
            Cursor.Position = originalMousePos;
        }
    }
}
