// Stand-in for UnityHTTP's Response (namespace HTTP; the library is not here).
using System.Text;

namespace HTTP
{
    public class Response
    {
        public Response(int status, byte[] bytes)
        {
            this.status = status;
            this.bytes = bytes;
        }

        public int status;

        public byte[] bytes;

        public string Text
        {
            get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); }
        }
    }
}
