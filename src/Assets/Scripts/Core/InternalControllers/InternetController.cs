using System.IO;
using System.Linq;
using System.Net;

namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// Checks connectivity by fetching a page and testing its first characters.
    /// </summary>
    public class InternetController
    {
         /// <summary>
        ///     private initiates for singleton realising
        /// </summary>
        private static InternetController _initiates = new InternetController();

        /// <summary>
        ///     Default constructor
        /// </summary>
        public InternetController()
        {
            if (_initiates == null)
            {
                _initiates = this;
            }
        }

        #region properties

        /// <summary>
        ///     Properties for InternetController singleton
        /// </summary>
        public static InternetController Initiates
        {
            get { return _initiates; }
            set { _initiates = value; }
        }

        #endregion

        /// <summary>
        ///     Return InternetController singleton
        /// </summary>
        /// <returns></returns>
        public static InternetController GetInternetController()
        {
            return _initiates;
        }

        /// <summary>
        /// Returns at most the first 80 characters of a 2xx response, and an empty string for any
        /// other status or exception.
        /// </summary>
        public string GetHtmlFromUri(string resource )
        {
            string html = string.Empty;
            var req = (HttpWebRequest)WebRequest.Create(resource);
            // The caller waits, so a slow or silent network gives up after five seconds.
            req.Timeout = req.ReadWriteTimeout = 5000;
            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    // The range 200..298 counts as success; 299 itself is treated as failure.
                    bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                    if (isSuccess)
                    {
                        using (var reader = new StreamReader(resp.GetResponseStream()))
                        {
                            //We are limiting the array to 80 so we don't have
                            //to parse the entire html document
                            var cs = new char[80];
                            // A single Read may return fewer than 80 characters; unread slots stay
                            // '\0' and are appended too.
                            reader.Read(cs, 0, cs.Length);
                            foreach(var ch in cs)
                            {
                                html +=ch;
                            }
                        }
                    }
                }
            }
            catch
            {
                  return string.Empty;
            }
            return html;
        }

        public bool InternetConnetionAvaliable()
        {
            // Blocks the caller until the request ends or times out; any failure or non-matching
            // body returns false.
            var htmlCode = GetHtmlFromUri("http://google.com");
            if (htmlCode == string.Empty)
            {
                
                return false;
            }
                // The marker must appear in the first 80 characters read, otherwise the connection
                // is reported as unavailable.
                if (!htmlCode.Contains("schema.org/WebPage"))
            {   
                return false;
            }
            return true;
        }

    }
}
