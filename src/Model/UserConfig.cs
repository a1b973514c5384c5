/*
 * Stores the user's account values in backing fields behind public properties that assign without
 * validation.
 */
using System;
using System.Text;
using Newtonsoft.Json;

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

        /// <summary>
        /// 用户码：全部值的 JSON 再经 Base64，不含 '|' 与换行，可写入缓存文件的一行
        /// </summary>
        public string UserCode()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this)));
        }

        public static UserConfig FromUserCode(string code)
        {
            return JsonConvert.DeserializeObject<UserConfig>(Encoding.UTF8.GetString(Convert.FromBase64String(code)));
        }
    }
}
