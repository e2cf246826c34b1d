/*
 * Walks the pending targets of the current session one at a time, scrapes each detail page in the
 * embedded WebView2 browser into a Lead, and stores the results. For each target it reads the
 * listing card, link, name, phones, photo, address, reviews and rating, then opens the linked
 * profile page for website, email, map coordinates and opening hours. Saved leads are removed from
 * Session.Targets, added to Result, and the session is saved, so the run can stop and resume. Each
 * target is followed by a random pause. After the loop the scrape is stopped and a completion
 * dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obsalin.Autoscout24Es.Data;
using Obsalin.Autoscout24Es.Properties;
using Obsalin.Shared;
using Sunny.UI;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmAutoscout24Es : FrmWithCallBack
    {
        /// <summary>
        /// Declared async void, so the caller gets control back at the first await and cannot await
        /// or observe failures; every exception is therefore caught inside. The early returns taken
        /// when Session.IsProcessing turns false skip the end-of-run cleanup and completion dialog.
        /// </summary>
        public async void Execute()
        {
            // The step number is only used to say, in the error log, how far the current target
            // got when an exception occurred.
            int step = 0;
            Session.LastProcess = "";
            // Holds the URL of the most recently visited target; it is reopened after the loop
            // finishes.
            string url = "";
            try
            {
                step = 1;
                int index = 0;
                int total = Session.Targets.Count;
                // The progress bar is a UI control, so its maximum is set through Invoke on the UI
                // thread.
                this.Invoke(new Action(() =>
                {
                    this.Progres.Maximum = total;
                }));
                step = 2;
                // Iterates a copy because the loop body removes entries from Session.Targets;
                // enumerating the live list while removing from it would throw.
                var targets = Session.Targets.ToList();
                foreach (var target in targets)
                {
                    // Checked before each target so a stop request takes effect between pages.
                    if (!Session.IsProcessing)
                    {
                        return;
                    }
                    step = 3;
                    // Mapster builds a new Lead from the queued target's same-named properties;
                    // all scraped fields are written to this copy, not to the queued target.
                    var dt = target.Adapt<Lead>();
                    index = index + 1;
                    url = dt.Url;
                    // Logs the current position as index of total together with the target name.
                    AddLog(string.Format("⠛⡐⠝⡀⡈⠛⡑⠝⡏⠛⡒⠝⡉⡀⡚⡀⠛⡓⠝", BaseConfig<TranslationStrings>.Current.GetDetail, index, total, dt.Name), "\uE310\uE337\uE33F\uE336", true);

                    // Waits up to 30 seconds for navigation, then pauses briefly before any
                    // element lookup.
                    await Browser.NavigateAndWaitAsync(dt.Url, 30000);
                    await Task.Delay(500);

                    // Checked again because navigation can take long enough for the user to stop
                    // the run.
                    if (!Session.IsProcessing)
                    {
                        return;
                    }
                    step = 4;
                    // The listing card decides whether the page has detail data at all; when it is
                    // missing the target is dropped from the queue and the loop moves to the
                    // random pause.
                    HtmlElement listCard = await WebView2Helper.FindElementSafe(Driver, "", true);
                    if (listCard == null)
                    {
                        AddLog(string.Format("㊥㊇㊖㊦㊇㊖㊃㊋㊎㋂㊑㊖㊇㊒㋂㊙㋒㊟㋂㋘㋂㊙㋓㊟㋂㋏㋂㊙㋐㊟", step, dt.Url, BaseConfig<TranslationStrings>.Current.DetailDataNotFound), "ﱡﱗﱄﱘ", true);
                        // dt.Name has not been overwritten yet here, so it still equals the queued
                        // target's name.
                        Session.Targets.RemoveAll(x => x.Name == dt.Name);
                    }
                    else
                    {
                        step = 5;
                        string link = "";
                        HtmlElement linkElement = await WebView2Helper.FindElementSafe(Driver, "", true);
                        if (linkElement != null)
                        {
                            await linkElement.ScrollIntoViewIfNeededAsync();
                            // The link is produced by running a script on the element; ExtId is
                            // then cut out of it between two markers and trimmed.
                            link = await linkElement.EvaluateFunctionAsync<string>("", new object[] { linkElement });
                            dt.ExtId = StringHelper.GetBetween(link, "", "").Trim();
                        }
                        step = 7;
                        // An empty link is logged and the target is removed from the queue, but
                        // scraping of the current page continues below.
                        if (string.IsNullOrEmpty(link))
                        {
                            AddLog(string.Format("", step, dt.Url, BaseConfig<TranslationStrings>.Current.LinkToUserNotFound), "캱캖캞캗", true);
                            Session.Targets.RemoveAll(x => x.Name == dt.Name);
                        }
                        step = 6;
                        HtmlElement nameElement = await WebView2Helper.FindElementSafe(Driver, "", true);
                        if (nameElement != null)
                        {
                            // When the name element is missing a fixed placeholder name is used
                            // instead, so the duplicate check below compares against that
                            // placeholder.
                            dt.Name = await nameElement.EvaluateFunctionAsync<string>("⭁⬄⬙⬚⬄⭁⬊⭍⭊⭊⭁⭖⭰⭁⭜⭐", new object[] { nameElement });
                        }
                        else
                        {
                            dt.Name = "ࣱࣞࣟࣞࣉࣝࣟࣅࣃ";
                        }
                        // Fallback when the link gave no ExtId: the last segment of the page's
                        // base URI after a separator is used.
                        if (string.IsNullOrEmpty(dt.ExtId))
                        {
                            string baseUri = await listCard.GetBaseUriAsync();
                            dt.ExtId = baseUri.SplitLast("\uDEF7", false);
                        }
                        step = 9;
                        // Duplicates are detected by name only, against every lead already in
                        // Result.Datas.
                        var checkName = Result.Datas.Where(x => x.Name == dt.Name).FirstOrDefault();
                        if (checkName != null)
                        {
                            AddLog(string.Format("", step, dt.Url, BaseConfig<TranslationStrings>.Current.DuplicateData), "墕墲墺墳", true);
                            // Removal uses the queued target's name because dt.Name may now hold
                            // the name scraped from the page.
                            Session.Targets.RemoveAll(x => x.Name == target.Name);
                        }
                        else
                        {
                            var phoneText = "";
                            var phone2Text = "";
                            step = 10;
                            HtmlElement phone = await WebView2Helper.FindElementSafe(Driver, "\u0604\u0604يٰولمٟيقم٘\u0603٫وهي٘٘؇؋،٨لمٟيوٟٴهقمـ،\u0602ٶ", true);
                            if (phone != null)
                            {
                                phoneText = await phone.EvaluateFunctionAsync<string>("", new object[] { phone });
                                // Strips a fixed token from the raw phone text before the
                                // emptiness check.
                                phoneText = phoneText.ReplaceByEmpty("掗掆掏揙");
                                step = 9;
                                if (!string.IsNullOrEmpty(phoneText))
                                {
                                    string cleanPhone = phoneText.ReplaceByEmpty("ឍ", "뭜", "ퟻ", "ꯗ", "跚", "魆");
                                    string prefix = StringHelper.GetBetween(Session.Cfg.PhoneFormat, "딤", "ᳩ");
                                    // Regex.Escape makes the prefix match literally, and Replace
                                    // with a count of 1 changes only its first occurrence in the
                                    // cleaned number.
                                    var regex = new Regex(Regex.Escape(prefix ?? ""));
                                    if (!string.IsNullOrEmpty(cleanPhone))
                                    {
                                        dt.Phone = regex.Replace(cleanPhone, "ﳜ", 1);
                                    }
                                }
                            }
                            step = 10;
                            HtmlElement phone2 = await WebView2Helper.FindElementSafe(Driver, "", true);
                            if (phone2 != null)
                            {
                                phone2Text = await phone2.EvaluateFunctionAsync<string>("", new object[] { phone2 });
                                phone2Text = phone2Text.ReplaceByEmpty("\uF8E8\uF8F9\uF8F0\uF8A6");
                                step = 11;
                                if (!string.IsNullOrEmpty(phone2Text))
                                {
                                    string cleanPhone2 = phone2Text.ReplaceByEmpty("ᚭ", "㑼", "䬈", "칑", "\uF225", "\uE81A");
                                    string prefix2 = StringHelper.GetBetween(Session.Cfg.PhoneFormat, "飜", "䤓");
                                    // The second phone is kept only when there is no first phone
                                    // or the raw second text does not contain the first one, which
                                    // keeps the same number from being stored twice.
                                    if (string.IsNullOrEmpty(phoneText) || !phone2Text.Contains(phoneText))
                                    {
                                        var regex2 = new Regex(Regex.Escape(prefix2 ?? ""));
                                        if (!string.IsNullOrEmpty(cleanPhone2))
                                        {
                                            dt.Phone2 = regex2.Replace(cleanPhone2, "路", 1);
                                        }
                                    }
                                }
                            }

                            // Both phones go through FormatPhone with the configured format and
                            // initial filter only when a value was extracted.
                            if (!string.IsNullOrEmpty(dt.Phone))
                            {
                                dt.Phone = StringHelper.FormatPhone(dt.Phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                            }
                            if (!string.IsNullOrEmpty(dt.Phone2))
                            {
                                dt.Phone2 = StringHelper.FormatPhone(dt.Phone2, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                            }
                            dt.Country = "";
                            dt.Category = Session.Category;

                            step = 12;
                            HtmlElement photo = await WebView2Helper.FindElementSafe(Driver, "", true);
                            if (photo != null)
                            {
                                await photo.ScrollIntoViewIfNeededAsync();
                                dt.Photo = await photo.EvaluateFunctionAsync<string>("", new object[] { photo });
                            }

                            step = 14;
                            string address = "";
                            HtmlElement addressElement = await WebView2Helper.FindElementSafe(Driver, "⦟⦟⧑⧫⧓⧟⧞⧄⧑⧙⧞⧃⦘⧰⧘⧂⧕⧖⦜⦗⧝⧑⧀⧃⦞⧗⧟⧟⧗⧜⧕⦞⧓⧟⧝⦗⦙⧭⦟⧔⧙⧆", true);
                            if (addressElement != null)
                            {
                                address = await addressElement.GetInnerTextAsync();
                                // The address is split two ways depending on whether a marker is
                                // present: with it, the street part comes before the first
                                // separator, the postal code is the first piece of the last
                                // segment, and the city follows the postal code; without it, the
                                // postal code is the first piece of the whole text.
                                if (address.Contains("蒅"))
                                {
                                    dt.Address = address.SplitFirst("ᾞᾸ", false);
                                    string postalCity = address.SplitLast("频", false);
                                    string[] parts = postalCity.Split("ધ", StringSplitOptions.None);
                                    // String.Split always returns at least one element, so
                                    // parts[0] exists even when the separator is absent.
                                    dt.Postal = parts[0];
                                    // The city is taken from the text after the postal code, up to
                                    // the first separator.
                                    string rest = address.GetAfter(dt.Postal);
                                    dt.City = rest.SplitFirst("줖", false);
                                }
                                else
                                {
                                    string[] parts = address.Split("彸", StringSplitOptions.None);
                                    dt.Postal = parts[0];
                                    string rest = address.GetAfter(dt.Postal);
                                    dt.City = rest.SplitFirst("攇", false);
                                }
                            }

                            step = 15;
                            HtmlElement reviewsElement = await WebView2Helper.FindElementSafe(Driver, "", true);
                            if (reviewsElement != null)
                            {
                                string reviews = await reviewsElement.EvaluateFunctionAsync<string>("", new object[] { reviewsElement });
                                // Only the first piece of the split review text is kept; Split
                                // never returns an empty array, so FirstOrDefault gives a string
                                // here.
                                dt.Reviews = reviews.Split("짚", StringSplitOptions.None).FirstOrDefault();
                                step = 16;
                                if (!string.IsNullOrEmpty(dt.Reviews))
                                {
                                    // The rating is looked up only when a review count was found,
                                    // and only after the hover target has been hovered twice.
                                    HtmlElement ratingHover = await WebView2Helper.FindElementSafe(Driver, "", true);
                                    if (ratingHover != null)
                                    {
                                        await ratingHover.HoverAsync();
                                        await ratingHover.HoverAsync();
                                        HtmlElement rating = await WebView2Helper.FindElementSafe(Driver, "", true);
                                        if (rating != null)
                                        {
                                            dt.Rating = await rating.EvaluateFunctionAsync<string>("", new object[] { rating });
                                        }
                                    }
                                }
                            }

                            step = 17;
                            // Set when the profile page reports not found; a skipped target is
                            // neither saved nor removed from Session.Targets.
                            bool skipped = false;
                            if (!string.IsNullOrEmpty(link))
                            {
                                // The second half of the scrape runs on the profile page, so
                                // everything after this point reads from a different document than
                                // the listing card.
                                await Browser.NavigateAndWaitAsync(link, 30000);
                                HtmlElement notFound = await WebView2Helper.FindElementSafe(Driver, "", true);
                                if (notFound != null)
                                {
                                    AddLog(dt.Url + "", "ࡓࡴࡼࡵ", true);
                                    skipped = true;
                                }
                                else
                                {
                                    step = 18;
                                    // Unlike the other lookups this one waits up to 30 seconds,
                                    // and the profile fields are read only if that element
                                    // appears.
                                    HtmlElement profile = await WebView2Helper.WaitElementSafe(Driver, "", true, 30000);
                                    if (profile != null)
                                    {
                                        await profile.ScrollIntoViewIfNeededAsync();
                                        step = 19;
                                        HtmlElement website = await WebView2Helper.FindElementSafe(Driver, "", true);
                                        if (website != null)
                                        {
                                            dt.Website = await website.EvaluateFunctionAsync<string>("", new object[] { website });
                                        }
                                        step = 20;
                                        HtmlElement email = await WebView2Helper.FindElementSafe(Driver, "", true);
                                        if (email != null)
                                        {
                                            var emailHref = await email.EvaluateFunctionAsync<string>("", new object[] { email });
                                            // Drops the mailto: scheme so only the address is
                                            // stored.
                                            dt.Email = emailHref.Replace("mailto:", "");
                                        }
                                        step = 21;
                                        HtmlElement mapLink = await WebView2Helper.FindElementSafe(Driver, "︢︢﹤﹫ﹿ\uFE6C﹠﹨﹖\uFE6E﹢﹣ﹹ\uFE6C﹤﹣ﹾ︥﹍﹩\uFE6Cﹹ\uFE6C︠ﹹ﹨ﹾﹹ﹤﹩︭︪︡\uFE6E﹢﹣ﹹ\uFE6C\uFE6Eﹹ︠﹠\uFE6Cﹽ︪︤﹐", true);
                                        if (mapLink != null)
                                        {
                                            string mapUrl = await mapLink.EvaluateFunctionAsync<string>("꘥Ꙡ꙽꙾Ꙡ꘥ꙮ\uA633\uA632꘣", new object[] { mapLink });
                                            // The place name is the last piece of the map URL
                                            // after a separator.
                                            string mapPlace = mapUrl.Split("Ⅷ", StringSplitOptions.None).LastOrDefault();
                                            var handler = new HttpClientHandler();
                                            handler.UseDefaultCredentials = false;
                                            // The map URL is fetched directly over HTTP rather
                                            // than in the browser, and the coordinates are read
                                            // from the response body.
                                            using (var client = new HttpClient(handler))
                                            using (HttpResponseMessage response = await client.GetAsync(mapUrl))
                                            {
                                                step = 22;
                                                // A non-success status leaves latitude, longitude
                                                // and location unset without raising an error.
                                                if (response.IsSuccessStatusCode)
                                                {
                                                    string body = await response.Content.ReadAsStringAsync();
                                                    string coordinates = StringHelper.GetBetween(body, "", "멄");
                                                    if (!string.IsNullOrEmpty(coordinates))
                                                    {
                                                        // Latitude is the first piece of the coordinate text
                                                        // and longitude the last.
                                                        string latitude = coordinates.Split("∇", StringSplitOptions.None).FirstOrDefault();
                                                        string longitude = coordinates.Split("蘍", StringSplitOptions.None).LastOrDefault();
                                                        dt.Latitude = latitude;
                                                        dt.Longitude = longitude;
                                                        // Location combines the place name with latitude and
                                                        // longitude, joined by fixed separators.
                                                        dt.Location = string.Concat(new[]
                                                        {
                                                            "",
                                                            mapPlace,
                                                            "쾀",
                                                            latitude,
                                                            "᎑",
                                                            longitude
                                                        });
                                                    }
                                                }
                                            }
                                        }
                                        step = 23;
                                        HtmlElement workTime = await WebView2Helper.FindElementSafe(Driver, "", true);
                                        if (workTime != null)
                                        {
                                            await workTime.ScrollIntoViewIfNeededAsync();
                                            string openHours = await workTime.EvaluateFunctionAsync<string>("", new object[] { workTime });
                                            // Applies two fixed text replacements to the opening
                                            // hours before storing them.
                                            dt.OpenHours = openHours.Replace("￭￭", "ꧏ꧃").Replace("곧", "⏱⏽");
                                        }
                                    }
                                }
                            }

                            if (!skipped)
                            {
                                step = 19;
                                // Order matters for resuming: the target leaves the queue, the
                                // lead is added, and the session is saved, so a restart does not
                                // repeat a saved target.
                                Session.Targets.RemoveAll(x => x.Name == target.Name);
                                Result.AddData(dt);
                                Session.LastUpdate = DateTime.Now;
                                SaveSession(false);
                                ((dynamic)FrmMenu).SetLead(Account, Result.Datas.Count.ToString());
                                step = 20;
                                this.Invoke(new Action(() =>
                                {
                                    // Advances the progress bar only for saved leads, so it can
                                    // finish below its maximum when targets are skipped,
                                    // duplicated or missing.
                                    this.Progres.Value = this.Progres.Value + 1;
                                }));
                                step = 21;
                                if (Session.IsDebug)
                                {
                                    // In debug mode the whole lead is written to the log as JSON.
                                    AddLog(JsonConvert.SerializeObject(dt), "孎孩孡孨", true);
                                }
                                if (!Session.IsProcessing)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    step = 22;
                    // The pause is drawn between the configured minimum and maximum seconds, and
                    // it follows every target, including dropped, duplicate and skipped ones.
                    int scheduleSeconds = new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                    ShowWaiting(scheduleSeconds);
                    await Task.Delay(scheduleSeconds * 1000);
                }

                step = 23;
                // Reached only when the loop runs out of targets; the autosave timer is turned off
                // and the session saved with LastProcess cleared.
                StopScrape();
                timerSaveSetting.Enabled = false;
                Session.LastProcess = "";
                Session.LastUpdate = DateTime.Now;
                SaveSession(false);
                step = 24;
                int timeout = 10000;
                // Polls every 100 ms for at most 10000 / 100 = 100 rounds, about 10 seconds, until
                // no lead has Progres below 2; when the time runs out it continues anyway.
                for (int i = 0; i < timeout / 100; i++)
                {
                    if (Result.Datas.Where(x => x.Progres < 2).Count() == 0)
                    {
                        break;
                    }
                    await Task.Delay(100);
                }
                step = 25;
                // Reopens the last visited target URL in the browser.
                this.Browser.WebView.CoreWebView2.Navigate(url);
                // The translated completion text gets the tool name in place of its {0}
                // placeholder.
                string completedMessage = BaseConfig<TranslationStrings>.Current.Completed
                    .Replace("{0}", ToolName);

                AddLog(completedMessage, "꾁꾦꾮꾧", true);
                ShowSuccessDialog(completedMessage, true);
            }
            catch (Exception e)
            {
                // Any exception ends the whole run and is only logged with the step reached and
                // its message; the pending targets stay in the session.
                AddLog(string.Format("Execute() {0} {1}", step, e.Message), "噺噍噍噐噍", true);
            }
        }
    }
}
