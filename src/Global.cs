/*
 * Holds the cache file path, a writable static field that tests repoint at temporary files.
 */
using System;
using System.IO;

namespace Pin
{
    public static class Global
    {
        /// <summary>
        /// 缓存文件路径（程序目录下）
        /// </summary>
        public static string cacheFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cache.dat");
    }
}
