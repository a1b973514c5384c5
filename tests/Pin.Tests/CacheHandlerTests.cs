/*
 * Checks the cache file round trip: plain key|value lines written by SetCache, reading through
 * Load, removal through DeleteData, and saved values that are encrypted with SimpleAes. Each test
 * writes to its own temporary file.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using Pin.Handler;
using Pin.Model;
using Xunit;

namespace Pin.Tests
{
    public class CacheHandlerTests
    {
        public CacheHandlerTests()
        {
            // xUnit builds a new instance for each test, so every test starts with a fresh, not
            // yet existing cache file.
            Global.cacheFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
        }

        [Fact]
        public void SetCacheWritesKeyValueLinesThatGetCacheReadsAndDeleteDataRemoves()
        {
            // With no table passed in, SetCache still returns a table holding the new value and
            // writes it to disk.
            Hashtable cache = CacheHandler.SetCache(null, "Theme", "dark");
            Assert.Equal("dark", CacheHandler.GetCache(cache, "Theme"));
            Assert.Contains("Theme|dark", File.ReadAllLines(Global.cacheFile));

            // Load hands back only a cache that holds both LineData and LastConnect.
            Assert.Empty(CacheHandler.Load());

            CacheHandler.DeleteData();
            Assert.False(File.Exists(Global.cacheFile));
            // Once the file is gone, saving a null table reports failure instead of throwing.
            Assert.False(CacheHandler.Save(null));
        }

        [Fact]
        public void SavedUserConfigComesBackWholeThroughLoad()
        {
            // The token contains '|', the same character that separates key and value on a cache
            // line, so the round trip shows it survives.
            var user = new UserConfig { DeviceID = "dev-1", ProductID = 7, Token = "t|ok", Email = "a@b.c", CenterDomain = "center.example" };
            var cache = new Hashtable
            {
                ["LineData"] = user,
                ["LastConnect"] = new UserConfig { Email = "old@b.c" }.UserCode(),
            };
            Assert.True(CacheHandler.Save(cache));

            // LineData goes in as a UserConfig object but comes back as text, so it is parsed
            // again through FromUserCode.
            var loaded = UserConfig.FromUserCode(CacheHandler.Load()["LineData"].ToString());
            Assert.Equal(user.DeviceID, loaded.DeviceID);
            Assert.Equal(user.ProductID, loaded.ProductID);
            Assert.Equal(user.Token, loaded.Token);
            Assert.Equal(user.Email, loaded.Email);
            Assert.Equal(user.CenterDomain, loaded.CenterDomain);
            Assert.Equal("old@b.c", UserConfig.FromUserCode(CacheHandler.Load()["LastConnect"].ToString()).Email);

            // SetCache loads the table, where LineData is text, and saves it again.
            CacheHandler.SetCache(null, "Theme", "dark");
            Assert.Equal("a@b.c", UserConfig.FromUserCode(CacheHandler.Load()["LineData"].ToString()).Email);
        }

        [Fact]
        public void EncryptedValuesComeBackDecryptedAndLastConnectStaysItsOwn()
        {
            // Uses the same key, salt and Encoding.Default as the cache, so Load can decrypt these
            // hand-written lines.
            string Encrypt(string text) => SimpleAes.Encrypt(Encoding.Default.GetBytes(text), "SocksPinKey", "SocksPinSalt");
            File.WriteAllLines(Global.cacheFile, new[] { "LineData|" + Encrypt("LineData=line"), "LastConnect|" + Encrypt("LastConnect=last") });
            Hashtable loaded = CacheHandler.Load();
            Assert.Equal("LineData=line", loaded["LineData"]);
            Assert.Equal("LastConnect=last", loaded["LastConnect"]);

            string last = new UserConfig { Email = "old@b.c" }.UserCode();
            Assert.True(CacheHandler.Save(new Hashtable { ["LineData"] = Encrypt("LineData=line"), ["LastConnect"] = last }));
            // Substring(12) skips the prefix "LastConnect|": 11 letters plus the separator.
            string savedLast = File.ReadAllLines(Global.cacheFile).Single(l => l.StartsWith("LastConnect|")).Substring(12);
            // The saved LastConnect decrypts to exactly the user code that was passed in, so it is
            // not merged into LineData.
            Assert.Equal(last, Encoding.Default.GetString(SimpleAes.Decrypt(savedLast, "SocksPinKey", "SocksPinSalt")));
        }
    }
}
