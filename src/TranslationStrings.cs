/*
 * User-facing messages shared through BaseConfig's single Current instance and set to English
 * defaults by the constructor. Completed is a format string whose {0} takes a name; the tests fill
 * it with the tool name.
 */
using Obsalin.Shared;

namespace Obsalin
{
    public class TranslationStrings : BaseConfig<TranslationStrings>
    {
        public string GetDetail { get; set; }
        public string DetailDataNotFound { get; set; }
        public string LinkToUserNotFound { get; set; }
        public string DuplicateData { get; set; }
        public string Completed { get; set; }
        public string Start { get; set; }
        public string Stop { get; set; }

        public TranslationStrings()
        {
            GetDetail = "Get detail";
            DetailDataNotFound = "Detail data not found";
            LinkToUserNotFound = "Link to user not found";
            DuplicateData = "Duplicate data";
            Completed = "{0} completed";
            Start = "Start";
            Stop = "Stop";
        }
    }
}
