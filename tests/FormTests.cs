/*
 * Drives the main form end to end on HTML files written next to the test binaries. Most tests save
 * a session as JSON to the file the form loads at start, open the form under a Windows Forms
 * synchronization context, and pump the message loop until a condition holds or time runs out.
 * Tests share that session file and the page files, so the assembly attribute turns off parallel
 * runs.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    public class FormTests
    {
        private static readonly string SessionPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autoscout24es.json");

        /// <summary>
        /// Writes the HTML beside the binaries and returns its file URI for navigation.
        /// </summary>
        private static string Page(string name, string html)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            File.WriteAllText(path, html);
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>
        /// Sets both interval bounds to the same value, so the detail wait has no random spread;
        /// each URL becomes a target named after itself.
        /// </summary>
        private static AppSession NewSession(int interval, params string[] urls)
        {
            var session = new AppSession("autoscout24es", "Autoscout24Es", new AppSettings());
            session.Cfg.IntervalDetailMin = interval;
            session.Cfg.IntervalDetailMax = interval;
            foreach (string url in urls)
            {
                session.Targets.Add(new LeadTarget { Name = url, Url = url });
            }
            return session;
        }

        /// <summary>
        /// Writes the session before the form is built, so the form loads it. The context lets
        /// awaits inside the form resume on this thread while Pump runs the loop. Fails unless
        /// Driver is set within 5 seconds.
        /// </summary>
        private static FrmAutoscout24Es Open(AppSession session)
        {
            File.WriteAllText(SessionPath, JsonConvert.SerializeObject(session));
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new FrmAutoscout24Es { FrmMenu = new FrmMenu(), Account = "test" };
            form.Show();
            Assert.True(Pump(() => form.Driver != null, 5));
            return form;
        }

        /// <summary>
        /// Processes window messages in 10 ms steps until the condition holds or the time passes,
        /// then checks the condition once more, so a late success still counts.
        /// </summary>
        private static bool Pump(Func<bool> condition, double seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// Pumps rather than blocks, because the task's continuations need this thread's message
        /// loop.
        /// </summary>
        private static void Wait(Task task)
        {
            Assert.True(Pump(() => task.IsCompleted, 5));
        }

        /// <summary>
        /// Two targets, an existing page and a missing file. Both must leave the list, and the
        /// saved file must keep the category and limit that were set before Start.
        /// </summary>
        [Fact]
        public void StartScrapesEveryTargetAndSavesTheEmptiedSession()
        {
            string page = Page("dealer.html", "<h1>Dealer</h1>");
            using (var form = Open(NewSession(0, page, page.Replace("dealer", "missing"))))
            {
                form.Category.Text = "Coches";
                form.LimitResults.Value = 7;
                form.BtnProses.PerformClick();
                Assert.Equal("Stop", form.BtnProses.Text);
                Assert.False(form.Category.Enabled);
                string completed = TranslationStrings.Current.Completed.Replace("{0}", form.ToolName);
                Assert.True(Pump(() => form.TxtLog.Text.Contains(completed), 20));
                Assert.Empty(form.Session.Targets);
                Assert.Equal("Start", form.BtnProses.Text);
                var saved = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionPath));
                Assert.Empty(saved.Targets);
                Assert.Equal("Coches", saved.Category);
                Assert.Equal(7, saved.TargetLimit);
            }
        }

        /// <summary>
        /// With a 2-second interval, the second click lands during the countdown after the first
        /// target. The two targets left must stay in memory and on disk, checked after 3 more
        /// seconds so that a pending step would show up.
        /// </summary>
        [Fact]
        public void StopDuringTheCountdownKeepsTheTargetsLeft()
        {
            string page = Page("dealer.html", "<h1>Dealer</h1>");
            using (var form = Open(NewSession(2, page, page + "?2", page + "?3")))
            {
                form.BtnProses.PerformClick();
                Assert.True(Pump(() => form.Waiting.Visible, 10));
                form.BtnProses.PerformClick();
                Assert.False(form.Session.IsProcessing);
                Assert.True(form.Category.Enabled);
                Assert.Equal("Start", form.BtnProses.Text);
                Pump(() => false, 3);
                Assert.Equal(2, form.Session.Targets.Count);
                Assert.Equal(2, JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionPath)).Targets.Count);
            }
        }

        /// <summary>
        /// The pattern *blocked.html matches the whole file URI, so that page yields no h1, while
        /// the other page loads normally.
        /// </summary>
        [Fact]
        public void FilteredUrlsAreNotLoaded()
        {
            string shown = Page("shown.html", "<h1>Shown</h1>");
            string blocked = Page("blocked.html", "<h1>Blocked</h1>");
            var session = NewSession(0);
            session.Cfg.FilterUrls = "*blocked.html";
            using (var form = Open(session))
            {
                Wait(form.Browser.NavigateAndWaitAsync(blocked, 5000));
                Assert.Null(WebView2Helper.FindElementSafe(form.Driver, "h1", false).Result);
                Wait(form.Browser.NavigateAndWaitAsync(shown, 5000));
                Assert.NotNull(WebView2Helper.FindElementSafe(form.Driver, "h1", false).Result);
            }
        }

        /// <summary>
        /// "[" is an invalid selector, so it gives null only when errors are ignored; a 300 ms wait
        /// for an absent h2 ends in null.
        /// </summary>
        [Fact]
        public void FindElementSafeIgnoresErrorsOnlyWhenAskedAndWaitElementSafeGivesUp()
        {
            using (var form = Open(NewSession(0)))
            {
                Wait(form.Browser.NavigateAndWaitAsync(Page("dealer.html", "<h1>Dealer</h1>"), 5000));
                Assert.Null(WebView2Helper.FindElementSafe(form.Driver, "[", true).Result);
                Assert.ThrowsAny<Exception>(() => WebView2Helper.FindElementSafe(form.Driver, "[", false).Result);
                var wait = WebView2Helper.WaitElementSafe(form.Driver, "h2", true, 300);
                Wait(wait);
                Assert.Null(wait.Result);
            }
        }

        /// <summary>
        /// ShowWaiting(1) shows the countdown label, which must hide again within 3 seconds.
        /// </summary>
        [Fact]
        public void WaitingCountsDownAndHides()
        {
            using (var form = Open(NewSession(0)))
            {
                form.ShowWaiting(1);
                Assert.True(form.Waiting.Visible);
                Assert.True(Pump(() => !form.Waiting.Visible, 3));
            }
        }

        /// <summary>
        /// Deletes the session file first, so only this SaveSession can supply what the second form
        /// reads back. The form is never shown.
        /// </summary>
        [Fact]
        public void SavedSessionIsReadBackByANewWindow()
        {
            File.Delete(SessionPath);
            using (var form = new FrmAutoscout24Es())
            {
                form.Session.Targets.Add(new LeadTarget { Name = "Dealer", Url = "file:///dealer.html" });
                form.Session.Cfg.FilterUrls = "*.png";
                form.SaveSession(false);
            }
            using (var form = new FrmAutoscout24Es())
            {
                Assert.Equal("file:///dealer.html", form.Session.Targets[0].Url);
                Assert.Equal("*.png", form.Session.Cfg.FilterUrls);
            }
        }
    }
}
