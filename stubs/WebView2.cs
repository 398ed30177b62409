// Stand-in for the WebView2 control (its Edge runtime is Windows-only): shows the address, and one
// button per host object method that calls it as the page's script would.
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : FlowLayoutPanel
    {
        private Uri source;

        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get { return this.source; }
            set { this.Controls.Add(new Label { Text = (this.source = value).ToString(), AutoSize = true }); }
        }

        public Task EnsureCoreWebView2Async()
        {
            this.CoreWebView2 = new CoreWebView2(this);
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        private Control view;

        internal CoreWebView2(Control view)
        {
            this.view = view;
        }

        public void AddHostObjectToScript(string name, object rawObject)
        {
            foreach (MethodInfo method in rawObject.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Button button = new Button { Text = method.Name, AutoSize = true };
                button.Click += (sender, e) => method.Invoke(rawObject, null);
                this.view.Controls.Add(button);
            }
        }
    }
}
