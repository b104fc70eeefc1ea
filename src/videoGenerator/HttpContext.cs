/*
 * Holds an HttpWebRequest and its HttpWebResponse together so both can be passed around as one
 * object. The properties only read and write the two fields, with no checks.
 */
namespace videoGenerator
{
    using System.Net;

    public class HttpContext
    {
        private HttpWebRequest request;
        private HttpWebResponse response;

        public HttpWebRequest Request
        {
            get
            {
                return this.request;
            }
            set
            {
                this.request = value;
            }
        }

        public HttpWebResponse Response
        {
            get
            {
                return this.response;
            }
            set
            {
                this.response = value;
            }
        }
    }
}
