/*
 * Runs a WebView2 browser form whose session is loaded from a JSON file beside the executable, or
 * newly created with default settings, and whose lead results start from that session. Loading the
 * form initializes WebView2, opens a DevTools context and applies the configured URL filters. The
 * process button toggles a run. When idle, it stores the category and limit and may lock the
 * controls, start the autosave timers and begin fetching details. When processing, it stops the
 * run, restores the controls and saves. A separate timer counts down the waiting label.
 */
using AngleSharp.Dom;
using Mapster;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Sunny.UI;
using Newtonsoft.Json;
using Obsalin.Autoscout24Es.Data;
using Obsalin.Shared;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmAutoscout24Es : FrmWithCallBack
    {
        /// <summary>
        /// One fixed file shared by every form instance; the constructor reads it and SaveSession
        /// overwrites it.
        /// </summary>
        private static readonly string SessionPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autoscout24es.json");
        /// <summary>
        /// Seconds left on the waiting countdown; TimerWaiting_Tick lowers it by one per tick.
        /// </summary>
        private int waitingSeconds;

        public AppSession Session { get; set; }
        public LeadResult Result { get; set; }
        public WebView2DevToolsContext Driver { get; set; }

        public string ToolName
        {
            get { return this.Session.Name; }
        }

        public FrmAutoscout24Es()
        {
            InitializeComponent();
            this.Session = File.Exists(SessionPath)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionPath))
                : new AppSession("autoscout24es", "Autoscout24Es", new AppSettings());
            // Results begin with the saved session's data, so a reopened session keeps earlier
            // leads; SaveSession writes Result.Datas back.
            this.Result = new LeadResult { Datas = this.Session.Results };
            this.BtnProses.Text = TranslationStrings.Current.Start;
        }

        private async void FrmAutoscout24Es_Load(object sender, EventArgs e)
        {
            // CoreWebView2 exists only after this await, so the DevTools context and URL filters
            // must come after it.
            await this.Browser.WebView.EnsureCoreWebView2Async();
            this.Driver = await this.Browser.WebView.CoreWebView2.CreateDevToolsContextAsync();
            ApplyFilterUrls();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // IsProcessing decides the direction of the toggle: stop a running scrape or try to
            // start one.
            if (this.Session.IsProcessing)
            {
                StopScrape();
            }
            else
            {
                // Category and limit are stored before RefreshResumableControls, because that call
                // may start the run immediately.
                this.Session.Category = this.Category.Text;
                this.Session.TargetLimit = (int)this.LimitResults.Value;
                RefreshResumableControls();
            }
        }

        private void GetDetail()
        {
            // Resetting to zero lets AdvanceProgressBar count from the start of this run.
            this.Progres.Value = 0;
            Execute();
        }

        private void StopScrape()
        {
            // Goes through Invoke so a stop can be requested from a thread other than the UI
            // thread.
            this.Invoke(new Action(() =>
            {
                HideWaitingIndicator();
                ApplyStoppedControlState();
            }));
        }

        internal void ShowWaiting(int seconds)
        {
            // With ShowWaiting(5), the label shows 5, each tick lowers it, and at 0 the indicator
            // hides and the timer stops.
            this.waitingSeconds = seconds;
            this.Waiting.Text = seconds.ToString();
            this.Waiting.Visible = true;
            this.TimerWaiting.Start();
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            this.waitingSeconds = this.waitingSeconds - 1;
            this.Waiting.Text = this.waitingSeconds.ToString();
            // Using <= means a start value of zero or less still stops on the first tick.
            if (this.waitingSeconds <= 0)
            {
                HideWaitingIndicator();
            }
        }

        private void AddLog(string message, string type, bool show)
        {
            // Every message enters the session log; only show=true also appends it to TxtLog,
            // prefixed with the time, through Invoke.
            this.Session.Logs.Add(new Log { Date = DateTime.Now, Type = type, Message = message });
            if (show)
            {
                this.Invoke(new Action(() =>
                {
                    this.TxtLog.AppendText(DateTime.Now.ToString("HH:mm:ss ") + message + Environment.NewLine);
                }));
            }
        }

        internal void SaveSession(bool showMessage)
        {
            // Current results and logs are copied into the session first, so the written JSON
            // reflects the latest state.
            this.Session.SetData(this.Result.Datas, this.Session.Logs);
            File.WriteAllText(SessionPath, JsonConvert.SerializeObject(this.Session, Formatting.Indented));
            if (showMessage)
            {
                ShowSuccessDialog(SessionPath, false);
            }
        }

        /// <summary>
        /// Fires only while timerSaveSetting is enabled, which runs from start to stop, and saves
        /// without a dialog.
        /// </summary>
        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            SaveSession(false);
        }

        private void RefreshResumableControls()
        {
            this.BtnContinue.Visible = false;
            // A run starts only when LastProcess equals this extension's result; otherwise the
            // click merely hides BtnContinue.
            if (Session.LastProcess == "".SEIsRNhTuUizZsB())
            {
                this.Category.Enabled = false;
                this.LimitResults.Enabled = false;
                this.SaveToList.Enabled = false;
                this.BtnOtherOptions.Enabled = false;

                this.BtnActions.Enabled = false;
                this.Progres.Visible = true;
                this.BtnExportToExcel.Visible = false;

                // Setting IsProcessing makes the next BtnProses click stop the run.
                this.Session.IsProcessing = true;
                this.Session.IsStopScroll = true;

                this.BtnProses.Text = TranslationStrings.Current.Stop;
                this.BtnProses.Enabled = true;

                this.timerSaveSetting.Enabled = true;
                this.timerSaveToDb.Enabled = true;

                this.GetDetail();
            }
        }

        private void HideWaitingIndicator()
        {
            this.TimerWaiting.Stop();
            this.Waiting.Visible = false;
        }

        private void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(this.Session.Cfg.FilterUrls))
            {
                // StringSplitOptions.None keeps empty entries between separators.
                var urls = this.Session.Cfg.FilterUrls.Split("".RXSXAazNvnzUFHW(), StringSplitOptions.None);
                this.Browser.InitFilterUrl(urls, Microsoft.Web.WebView2.Core.CoreWebView2WebResourceContext.All);
            }
        }

        private void ApplyStoppedControlState()
        {
            this.Session.IsStopScroll = true;
            this.Session.IsProcessing = false;

            this.Category.Enabled = true;
            this.LimitResults.Enabled = true;
            this.SaveToList.Enabled = true;
            this.BtnAddList.Enabled = true;
            this.BtnRefreshList.Enabled = true;
            this.BtnOtherOptions.Enabled = true;
            this.BtnActions.Enabled = true;

            this.BtnProses.Text = TranslationStrings.Current.Start;
            this.BtnProses.Enabled = true;
            this.Progres.Visible = false;
            // Export is offered only when at least one result exists.
            this.BtnExportToExcel.Visible = this.Result.Datas.Count > 0;

            this.timerSaveSetting.Enabled = false;
            this.timerSaveToDb.Enabled = false;

            // The stop time is stamped and saved so the stopped state persists in the session
            // file.
            this.Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }

        private void AdvanceProgressBar()
        {
            // Each call adds one to the value that GetDetail reset to zero.
            this.Progres.Value = this.Progres.Value + 1;
        }
    }
}
