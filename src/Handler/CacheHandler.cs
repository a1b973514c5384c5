/*
 * Persists a small key/value table to the file at Global.cacheFile as key|value lines, keeping the
 * file hidden between uses. Load reads the file through ReadCacheFile and decrypts the LastConnect
 * and LineData values when they decrypt to text naming their own key. Save turns UserConfig values
 * into user-code strings, re-encrypts or parses those two entries, and overwrites the whole file.
 * SetCache and GetCache load the table from disk when handed null, and SetCache writes each change
 * straight back through Save, which alters the two special entries in the caller's table.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Pin.Model;

namespace Pin.Handler
{
    public class CacheHandler
    {
        /// <summary>
        /// Returns an empty table unless the file holds both LastConnect and LineData, so a file
        /// missing either one loses all its other keys too.
        /// </summary>
        public static Hashtable Load()
        {
            Hashtable cache = ReadCacheFile();
            if (cache.Contains("LastConnect") && cache.Contains("LineData"))
            {
                string lastConnect = cache["LastConnect"].ToString();
                string lineData = cache["LineData"].ToString();
                // A value is replaced by its decryption only when it decrypts and the plaintext
                // contains its key name followed by '='; otherwise the stored string is kept as
                // read.
                if (ContainsEncryptedKey("SocksPinKey", "SocksPinSalt", "LastConnect", lastConnect))
                {
                    cache["LastConnect"] = Encoding.Default.GetString(SimpleAes.Decrypt(lastConnect, "SocksPinKey", "SocksPinSalt"));
                }

                if (ContainsEncryptedKey("SocksPinKey", "SocksPinSalt", "LineData", lineData))
                {
                    cache["LineData"] = Encoding.Default.GetString(SimpleAes.Decrypt(lineData, "SocksPinKey", "SocksPinSalt"));
                }

                return cache;
            }

            return new Hashtable();
        }

        /// <summary>
        /// Returns an empty table when the file is absent; otherwise it clears the Hidden attribute
        /// before opening the file.
        /// </summary>
        private static Hashtable ReadCacheFile()
        {
            Hashtable cache = new Hashtable();

            if (File.Exists(Global.cacheFile))
            {
                FileAttributes attributes = File.GetAttributes(Global.cacheFile);
                try
                {
                    File.SetAttributes(Global.cacheFile, attributes & ~FileAttributes.Hidden);
                }
                catch (Exception)
                {
                    // If clearing fails, the Hidden bit is flipped with XOR and the whole read is
                    // retried; entries from that retry stay, because the later pass skips keys
                    // already present.
                    File.SetAttributes(Global.cacheFile, attributes ^ FileAttributes.Hidden);
                    cache = ReadCacheFile();
                }
            }
            else
            {
                return cache;
            }

            StreamReader streamReader = new StreamReader(Global.cacheFile);
            while (streamReader.Peek() >= 0)
            {
                string line = streamReader.ReadLine();
                // Only lines that split into exactly two parts are kept, and the first line for a
                // key wins: 'LineData|abc' gives key LineData with value abc, while 'a|b|c' is
                // dropped, so a value holding '|' is never read back.
                string[] parts = line.Split('|');
                if (parts.Length == 2 && !cache.ContainsKey(parts[0]))
                {
                    cache.Add(parts[0], parts[1]);
                }
            }

            streamReader.Close();
            return cache;
        }

        /// <summary>
        /// Returns false for a null table or a write failure; the table passed in is modified in
        /// place, so callers see the converted values afterwards.
        /// </summary>
        public static bool Save(Hashtable hs)
        {
            if (hs == null)
            {
                return false;
            }

            string text = "";
            string lastConnect = "";
            try
            {
                if (hs.ContainsKey("LastConnect"))
                {
                    // text starts as the LastConnect string, or empty when that key is absent, and
                    // is switched to the LineData string below.
                    text = lastConnect = hs["LastConnect"].ToString();
                }

                if (hs.ContainsKey("LineData"))
                {
                    // A UserConfig is flattened to its user code, and LastConnect becomes a
                    // UserConfig parsed from its string; any exception in this block is swallowed.
                    hs["LineData"] = hs["LineData"] is UserConfig config ? ToUserCode(config) : hs["LineData"];
                    hs["LastConnect"] = FromUserCode(text);
                    text = hs["LineData"].ToString();
                }
            }
            catch
            {
            }

            if (text.Length > 0)
            {
                // When the LineData string already decrypts to text containing 'LineData=', both
                // entries become EncryptText output, which is empty if encryption fails; otherwise
                // both become parsed UserConfig objects that the write loop turns back into user
                // codes.
                if (ContainsEncryptedKey("SocksPinKey", "SocksPinSalt", "LineData", text))
                {
                    try
                    {
                        hs["LineData"] = EncryptText("SocksPinKey", "SocksPinSalt", text);
                    }
                    catch
                    {
                    }

                    try
                    {
                        hs["LastConnect"] = EncryptText("SocksPinKey", "SocksPinSalt", lastConnect);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        hs["LineData"] = FromUserCode(text);
                    }
                    catch
                    {
                    }

                    try
                    {
                        hs["LastConnect"] = FromUserCode(lastConnect);
                    }
                    catch
                    {
                    }
                }
            }

            bool exists = false;

            try
            {
                exists = File.Exists(Global.cacheFile);
            }
            catch
            {
                return false;
            }

            if (exists)
            {
                try
                {
                    // The file is reset to Normal first, since the writer below opens it in create
                    // mode, which fails on a hidden file.
                    File.SetAttributes(Global.cacheFile, FileAttributes.Normal);
                }
                catch
                {
                }
            }
            else
            {
                DeleteData();
            }

            using (StreamWriter streamWriter = new StreamWriter(Global.cacheFile, append: false))
            {
                try
                {
                    // Keys are copied to an array inside the try, so a key that is not a string
                    // makes the cast throw and lands in the catch.
                    string[] keys = hs.Keys.Cast<string>().ToArray();
                    foreach (string key in keys)
                    {
                        // Each entry becomes key|value, with a null value written as empty and a
                        // UserConfig written as its user code.
                        streamWriter.WriteLine(key + "|" + ((hs[key] == null) ? "" : hs[key] is UserConfig config ? ToUserCode(config) : hs[key].ToString()));
                    }
                }
                catch (Exception ex)
                {
                    // The dialog shows the exception message; the using block still closes the
                    // writer before false is returned.
                    MessageBox.Show("设置保存失败，原因：\r\n" + ex.Message, "保存");
                    return false;
                }
            }

            try
            {
                // Setting Hidden alone replaces every other attribute the file had.
                File.SetAttributes(Global.cacheFile, FileAttributes.Hidden);
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// True only when key, salt and name are non-empty, data decrypts, and the plaintext
        /// contains name plus '='; for example, name LineData looks for 'LineData='.
        /// </summary>
        private static bool ContainsEncryptedKey(string key, string salt, string name, string data)
        {
            if (key != null && key.Length > 0 && name != null && name.Length > 0 && salt != null && salt.Length > 0)
            {
                try
                {
                    string decrypted = Encoding.Default.GetString(SimpleAes.Decrypt(data, key, salt));
                    return decrypted.Contains(name + "=");
                }
                catch
                {
                    // Not ciphertext written by EncryptText.
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the SimpleAes string for the Encoding.Default bytes of text, or an empty string
        /// when any argument is null or empty or encryption throws.
        /// </summary>
        private static string EncryptText(string key, string salt, string text)
        {
            if (key != null && key.Length > 0 && text != null && text.Length > 0 && salt != null && salt.Length > 0)
            {
                try
                {
                    byte[] bytes = Encoding.Default.GetBytes(text);
                    return SimpleAes.Encrypt(bytes, key, salt);
                }
                catch
                {
                    return "";
                }
            }

            return "";
        }

        /// <summary>
        /// Flips the Hidden bit and then resets attributes to Normal before deleting; a failed
        /// reset is ignored, but errors from the flip or the delete reach the caller.
        /// </summary>
        public static void DeleteData()
        {
            if (File.Exists(Global.cacheFile))
            {
                FileAttributes attributes = File.GetAttributes(Global.cacheFile);
                File.SetAttributes(Global.cacheFile, attributes ^ FileAttributes.Hidden);
                try
                {
                    File.SetAttributes(Global.cacheFile, FileAttributes.Normal);
                }
                catch
                {
                }

                File.Delete(Global.cacheFile);
            }
        }

        private static string ToUserCode(UserConfig config)
        {
            return config.UserCode();
        }

        private static UserConfig FromUserCode(string code)
        {
            return UserConfig.FromUserCode(code);
        }

        /// <summary>
        /// Stores the value and saves at once, returning the same table with the conversions Save
        /// applied to LastConnect and LineData.
        /// </summary>
        public static Hashtable SetCache(Hashtable cacheHs, string key, string value)
        {
            if (cacheHs == null)
            {
                cacheHs = Load();
            }

            cacheHs[key] = value;

            try
            {
                File.SetAttributes(Global.cacheFile, FileAttributes.Normal);
            }
            catch
            {
            }

            Save(cacheHs);
            return cacheHs;
        }

        /// <summary>
        /// Missing keys and null values both come back as an empty string; any other value is
        /// returned through ToString.
        /// </summary>
        public static string GetCache(Hashtable cacheHs, string key)
        {
            if (cacheHs == null)
            {
                cacheHs = Load();
            }

            return cacheHs[key] == null ? "" : cacheHs[key].ToString();
        }
    }
}
