using AngleSharp.Dom;
using Mapster;
using System;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmAutoscout24Es : FrmWithCallBack
    {
        private void RefreshResumableControls()
        {
            this.BtnContinue.Visible = false;
            if (Session.LastProcess == "".SEIsRNhTuUizZsB())
            {
                this.Category.Enabled = false;
                this.LimitResults.Enabled = false;
                this.SaveToList.Enabled = false;
                this.BtnOtherOptions.Enabled = false;

                this.BtnActions.Enabled = false;
                this.Progres.Visible = true;
                this.BtnExportToExcel.Visible = false;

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
                var spt = this.Session.Cfg.FilterUrls.Split("".RXSXAazNvnzUFHW(), StringSplitOptions.None);
                this.Browser.InitFilterUrl(spt, Microsoft.Web.WebView2.Core.CoreWebView2WebResourceContext.All);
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
            this.BtnExportToExcel.Visible = this.Result.Datas.Count > 0;

            this.timerSaveSetting.Enabled = false;
            this.timerSaveToDb.Enabled = false;

            this.Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }

        private void AdvanceProgressBar()
        {
            this.Progres.Value = this.Progres.Value + 1;
        }
    }
}
