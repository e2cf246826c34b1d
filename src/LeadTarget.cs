/*
 * Pairs a display name with the URL to be visited.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
