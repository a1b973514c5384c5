/*
 * Holds a user, a pass defaulting to empty, and level 0.
 */
namespace Pin.Model
{
    public class SocksUsersItem
    {
        public string user { get; set; }

        public string pass { get; set; } = "";

        public int level { get; set; } = 0;
    }
}
