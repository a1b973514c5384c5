/*
 * Stores the user's account values in backing fields behind public properties that assign without
 * validation.
 */
namespace Pin.Model
{
    public class UserConfig
    {
        private string deviceID;
        public string DeviceID { get=> deviceID; set => deviceID = value; }

        private int productID;
        /// <summary>
        /// ProductID is an int, so it reads as zero until it is set.
        /// </summary>
        public int ProductID { get => productID; set => productID = value; }

        /// <summary>
        /// Reference-typed values such as Token stay null until they are assigned.
        /// </summary>
        private string token;
        public string Token { get => token; set => token = value; }

        private string email;
        public string Email { get => email; set => email = value; }

        private string centerDomain;
        public string CenterDomain { get => centerDomain; set => centerDomain = value; }
    }
}
