/*
 * Wraps a single OlxUserData value under a lowercase data property.
 */
namespace Obsalin
{
    public class OlxUser
    {
        public OlxUserData data { get; set; }
    }
}
