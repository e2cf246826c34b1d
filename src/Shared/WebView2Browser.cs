/*
 * A user control filled by a WebView2, with a navigation that waits for completion and a URL
 * blocker that answers matching requests with an empty 403 response, skipping empty patterns. Both
 * methods use CoreWebView2, which stays null until EnsureCoreWebView2Async has finished.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Obsalin.Shared
{
    public class WebView2Browser : UserControl
    {
        public Microsoft.Web.WebView2.WinForms.WebView2 WebView { get; }

        public WebView2Browser()
        {
            this.WebView = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Fill };
            this.Controls.Add(this.WebView);
        }

        /// <summary>
        /// The handler is attached before Navigate, so a fast completion is not missed. The method
        /// returns on completion or after timeout milliseconds, whichever comes first, without
        /// saying which, and it does not stop the navigation.
        /// </summary>
        public async Task NavigateAndWaitAsync(string url, int timeout)
        {
            var completed = new TaskCompletionSource<bool>();
            EventHandler handler = (sender, e) => completed.TrySetResult(true);
            this.WebView.CoreWebView2.NavigationCompleted += handler;
            this.WebView.CoreWebView2.Navigate(url);
            await Task.WhenAny(completed.Task, Task.Delay(timeout));
            this.WebView.CoreWebView2.NavigationCompleted -= handler;
        }

        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (string url in urls)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    this.WebView.CoreWebView2.AddWebResourceRequestedFilter(url, context);
                }
            }
            this.WebView.CoreWebView2.WebResourceRequested += (sender, e) =>
            {
                e.Response = this.WebView.CoreWebView2.Environment.CreateWebResourceResponse(null, 403, "Blocked", "");
            };
        }
    }
}
