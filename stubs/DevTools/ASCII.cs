// Stand-in for the reader SDK's byte converter.
using System.Text;

namespace microsensys.DevTools.Converter
{
    public static class ASCII
    {
        public static string FromByteArray(byte[] data)
        {
            return Encoding.ASCII.GetString(data);
        }
    }
}
