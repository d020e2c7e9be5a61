// Stand-in for the reader SDK's Tracer: a time-stamped log file in the SDK's documents folder.
using System;
using System.IO;

namespace microsensys.DevTools
{
    public static class Tracer
    {
        private static StreamWriter m_Writer;

        public static void Initialize(string name)
        {
            Folder.Create(Folder.SpecialFolders.MicrosensysDocuments);
            m_Writer = new StreamWriter(Folder.SpecialFolders.MicrosensysDocuments + name + ".log", true) { AutoFlush = true };
        }

        public static void WriteLine(string text)
        {
            if (m_Writer != null)
                m_Writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, text.TrimEnd());
        }

        public static void Dispose()
        {
            if (m_Writer != null)
                m_Writer.Dispose();
            m_Writer = null;
        }
    }
}
