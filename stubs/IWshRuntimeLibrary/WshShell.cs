/*
 * Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which only Windows has.
 * It holds just what MainForm.CreateDesktopShortcut calls: WshShell.CreateShortcut and the
 * IWshShortcut members it sets. Save() writes a plain text file at the shortcut's path holding
 * the values that were set, one "name=value" line each.
 */
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut { FullName = PathLink };
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public string FullName { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            File.WriteAllLines(FullName, new[]
            {
                "TargetPath=" + TargetPath,
                "WorkingDirectory=" + WorkingDirectory,
                "IconLocation=" + IconLocation,
            });
        }
    }
}
