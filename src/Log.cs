/*
 * One log entry: when it happened, its type tag and its message.
 */
namespace Obsalin
{
    public class Log
    {
        public System.DateTime Date { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
    }
}
