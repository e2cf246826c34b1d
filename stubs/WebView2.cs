// Stand-in for Microsoft.Web.WebView2 (the Edge WebView2 browser engine) and WebView2.DevTools.Dom: pages are parsed by AngleSharp, with no layout and no script engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Dom;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async()
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2();
            }
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext
    {
        All
    }

    public class CoreWebView2WebResourceResponse
    {
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceResponse Response { get; set; }
    }

    public class CoreWebView2Environment
    {
        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream content, int statusCode, string reasonPhrase, string headers)
        {
            return new CoreWebView2WebResourceResponse();
        }
    }

    public class CoreWebView2
    {
        private readonly List<Regex> filters = new List<Regex>();
        private readonly IBrowsingContext context = BrowsingContext.New(Configuration.Default);

        public CoreWebView2Environment Environment { get; } = new CoreWebView2Environment();

        internal IDocument Document { get; private set; }

        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;

        public event EventHandler NavigationCompleted;

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext resourceContext)
        {
            filters.Add(new Regex("^" + Regex.Escape(uri).Replace("\\*", ".*") + "$"));
        }

        public async void Navigate(string uri)
        {
            var request = new CoreWebView2WebResourceRequestedEventArgs();
            if (filters.Any(x => x.IsMatch(uri)))
            {
                // Only the top-level URL is checked here, unlike WebView2, which raises this event
                // for every matching request, subresources included. Any Response that is set
                // yields an empty document.
                WebResourceRequested?.Invoke(this, request);
            }
            string html = "";
            if (request.Response == null)
            {
                try
                {
                    using (var response = await WebRequest.Create(uri).GetResponseAsync())
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        html = await reader.ReadToEndAsync();
                    }
                }
                catch (Exception)
                {
                }
            }
            // A failed fetch still completes, with an empty document, unlike WebView2, whose
            // completion arguments report IsSuccess false.
            Document = await context.OpenAsync(x => x.Content(html).Address(uri));
            NavigationCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Web.WebView2.DevToolsProtocolExtension
{
}

namespace WebView2.DevTools.Dom
{
    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 coreWebView2)
        {
            return Task.FromResult(new WebView2DevToolsContext(coreWebView2));
        }
    }

    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 coreWebView2;

        public WebView2DevToolsContext(CoreWebView2 coreWebView2)
        {
            this.coreWebView2 = coreWebView2;
        }

        public Task<HtmlElement> QuerySelectorAsync(string selector)
        {
            IElement element = coreWebView2.Document.QuerySelector(selector);
            return Task.FromResult(element == null ? null : new HtmlElement(element));
        }
    }

    public class HtmlElement
    {
        private readonly IElement element;

        public HtmlElement(IElement element)
        {
            this.element = element;
        }

        public Task ScrollIntoViewIfNeededAsync()
        {
            return Task.CompletedTask;
        }

        public Task HoverAsync()
        {
            return Task.CompletedTask;
        }

        public Task<string> GetInnerTextAsync()
        {
            // TextContent includes hidden text and ignores layout, unlike the browser's innerText.
            return Task.FromResult(element.TextContent);
        }

        public Task<string> GetBaseUriAsync()
        {
            return Task.FromResult(element.BaseUri);
        }

        public Task<T> EvaluateFunctionAsync<T>(string script, params object[] args)
        {
            // This stub always throws, where the real library runs the script.
            throw new NotSupportedException("The browser stand-in has no script engine.");
        }
    }
}
