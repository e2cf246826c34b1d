/*
 * Element lookups over a DevTools context: a single query, and a polling wait built on it.
 */
using System;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin.Shared
{
    public static class WebView2Helper
    {
        /// <summary>
        /// The exception filter catches errors, such as an invalid selector, only when ignoreError
        /// is true; otherwise they propagate to the caller.
        /// </summary>
        public static async Task<HtmlElement> FindElementSafe(WebView2DevToolsContext driver, string selector, bool ignoreError)
        {
            try
            {
                return await driver.QuerySelectorAsync(selector);
            }
            catch (Exception) when (ignoreError)
            {
                return null;
            }
        }

        /// <summary>
        /// Polls every 100 ms. With a timeout of 300 it tries at 0, 100 and 200, then returns null;
        /// a timeout of 0 or less never queries. Time spent inside each query is not counted.
        /// </summary>
        public static async Task<HtmlElement> WaitElementSafe(WebView2DevToolsContext driver, string selector, bool ignoreError, int timeout)
        {
            for (int waited = 0; waited < timeout; waited = waited + 100)
            {
                HtmlElement element = await FindElementSafe(driver, selector, ignoreError);
                if (element != null)
                {
                    return element;
                }
                await Task.Delay(100);
            }
            return null;
        }
    }
}
