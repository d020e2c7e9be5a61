// Stand-in for the reader SDK's XML serializer and settings store.
using System;
using System.IO;
using System.Xml.Serialization;

namespace microsensys.DevTools.Serializer
{
    public static class Serializer
    {
        public static class XML
        {
            public static bool SaveToXML<T>(string path, T obj, ref string result)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(path))
                        new XmlSerializer(typeof(T)).Serialize(writer, obj);
                    return true;
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                    return false;
                }
            }

            public static bool LoadFromXML<T>(string path, ref T obj, ref string result)
            {
                try
                {
                    using (StreamReader reader = new StreamReader(path))
                        obj = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                    return true;
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                    return false;
                }
            }

            /// <summary>
            /// One XML file a name, in the SDK's folder of the user's application data.
            /// </summary>
            public static class SaveSettings
            {
                private static string FileOf(string name)
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "microsensys", name + ".xml");
                }

                public static bool Load<T>(string name, ref T settings)
                {
                    string result = null;
                    return System.IO.File.Exists(FileOf(name)) && LoadFromXML(FileOf(name), ref settings, ref result);
                }

                public static bool Save<T>(string name, T settings)
                {
                    string result = null;
                    Directory.CreateDirectory(Path.GetDirectoryName(FileOf(name)));
                    return SaveToXML(FileOf(name), settings, ref result);
                }
            }
        }
    }
}
