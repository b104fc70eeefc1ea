/*
 * Describes one captured network resource: its URL, HTTP method, request data, headers, content
 * type, encoding and downloaded body. Equals compares the URL and method, and compares the request
 * data only for non-GET requests. GetExtension picks a file extension for saving the body. ShowUrl
 * gives a short label taken from the end of the URL.
 */
namespace videoGenerator.entity
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Collections.Generic;
    using System.Threading;

    public class Entity : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _PropertyChanged;
        private Encoding encoding;
        private int id;
        private string contentType;
        private string name;
        private string url;
        private string method;
        private string data;
        private Dictionary<string, string> headers;
        private byte[] body;

        /// <summary>
        /// Add and remove use a compare-and-swap loop. Each pass builds a new delegate from the
        /// current one and stores it only if no other thread replaced the field in the meantime;
        /// otherwise it retries, so concurrent subscriptions are not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
                do
                {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(handler2, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._PropertyChanged, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
            remove
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
                do
                {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Remove(handler2, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._PropertyChanged, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with this entity as the sender, but only when at least one
        /// handler is attached.
        /// </summary>
        private void _NotifyPropertyChanged(string propertyName)
        {
            if (this._PropertyChanged != null)
            {
                this._PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Casts obj to Entity, so a null obj or another type throws. Two entities match when their
        /// URLs are equal, this Method is non-empty, and either Method is "get" in any letter case
        /// or Data is equal. For example, with the same URL, Method "POST" and Data "a=1" versus
        /// "a=2" is unequal, while Method "GET" is equal. A null or empty Method makes an entity
        /// unequal even to itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((this.URL == ((Entity) obj).URL) && !string.IsNullOrEmpty(this.Method) && (("get" == this.Method.ToLower()) || (this.Data == ((Entity) obj).Data)));
        }

        /// <summary>
        /// Tries the content-type lookup first, then the extension taken from the URL, and falls
        /// back to ".m3u8" when both give null or empty.
        /// </summary>
        public string GetExtension()
        {
            string urlExtension = Mime.GetMime(this.ContentType);
            if (string.IsNullOrEmpty(urlExtension))
            {
                urlExtension = Mime.GetUrlExtension(this.URL);
            }
            if (string.IsNullOrEmpty(urlExtension))
            {
                urlExtension = ".m3u8";
            }
            return urlExtension;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return this.URL;
        }

        public Encoding Encoding
        {
            get
            {
                return this.encoding;
            }
            set
            {
                this.encoding = value;
            }
        }

        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string ContentType
        {
            get
            {
                return this.contentType;
            }
            set
            {
                this.contentType = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string URL
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        public string ShowUrl
        {
            get
            {
                string str = "";
                try
                {
                    str = this.URL.Substring(this.URL.LastIndexOf('/'));
                }
                catch
                {
                    str = this.URL;
                }
                return str;
            }
        }

        public string Method
        {
            get
            {
                return this.method;
            }
            set
            {
                this.method = value;
            }
        }

        public string Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        public Dictionary<string, string> Headers
        {
            get
            {
                return this.headers;
            }
            set
            {
                this.headers = value;
            }
        }

        public byte[] Body
        {
            get
            {
                return this.body;
            }
            set
            {
                this.body = value;
            }
        }
    }
}
