using System.Reflection;

namespace iID_MPCDataLoad
{
    /// <summary>
    /// Values shared by the program's windows.
    /// </summary>
    public static class GlobalVar
    {
        public static readonly string APPname = Assembly.GetExecutingAssembly().GetName().Name;
        public static readonly string APPVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// The CurrentOperation of a progress report when an operation of the reader fails.
        /// </summary>
        public const string Error = "Error";
        /// <summary>
        /// The ID of the last reported reader, used in the saved file's name.
        /// </summary>
        public static int ReaderID;
    }
}
