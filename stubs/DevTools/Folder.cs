// Stand-in for the reader SDK's Folder and File helpers.
using System;
using System.IO;

namespace microsensys.DevTools
{
    public static class Folder
    {
        public static class SpecialFolders
        {
            /// <summary>
            /// The SDK's folder in the user's Documents, ending with a path separator.
            /// </summary>
            public static string MicrosensysDocuments
            {
                get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "microsensys") + Path.DirectorySeparatorChar; }
            }
        }

        public static bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public static void Create(string path)
        {
            Directory.CreateDirectory(path);
        }
    }

    public static class File
    {
        public static bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }
}
