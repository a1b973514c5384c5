/*
 * Holds a single string property, type, null until set.
 */
namespace Pin.Model
{
    public class Response
    {
        public string type { get; set; }
    }
}
