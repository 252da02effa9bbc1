// Stand-in for Windows Script Host's COM library (IWshRuntimeLibrary), which only Windows has.
// WshShellClass.CreateShortcut gives a shortcut whose Save writes a plain text file at the
// shortcut's path, one "name=value" line for each of its fields.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShell
    {
        object CreateShortcut(string PathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        int WindowStyle { get; set; }
        void Save();
    }

    public class WshShellClass : IWshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        readonly string fullName;

        internal WshShortcut(string fullName)
        {
            this.fullName = fullName;
        }

        public string TargetPath { get; set; }
        public string Arguments { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }
        public int WindowStyle { get; set; }

        public void Save()
        {
            File.WriteAllLines(fullName, new[] {
                "TargetPath=" + TargetPath, "Arguments=" + Arguments, "Description=" + Description,
                "IconLocation=" + IconLocation, "WindowStyle=" + WindowStyle });
        }
    }
}
