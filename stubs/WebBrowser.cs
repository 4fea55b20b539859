/*
 * STAND-IN for System.Windows.Forms.WebBrowser, compiled only off Windows (update2.csproj): Mono's
 * WebBrowser has no engine here, so it loads nothing and never raises DocumentCompleted. This is
 * not a renderer. Setting Url fetches the page (an empty relative Uri is a blank page), then raises
 * DocumentCompleted on the UI thread, in the order the loads were asked for; Document.Title is the
 * page's <title>, empty when the load failed. It draws nothing more than a plain control.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace System.Windows.Forms
{
    public class WebBrowser : Control
    {
        public class Page
        {
            public string Title { get; internal set; }
        }

        Task loads = Task.FromResult(0);
        Uri url;

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public bool ScrollBarsEnabled { get; set; }

        public Page Document { get; private set; }

        public Uri Url
        {
            get { return url; }
            set
            {
                url = value;
                if (!IsHandleCreated)
                {
                    CreateHandle(); // DocumentCompleted comes back to the thread that owns it
                }
                loads = loads.ContinueWith(previous => Load(value));
            }
        }

        void Load(Uri address)
        {
            Page page = new Page { Title = "" };
            if (address.IsAbsoluteUri)
            {
                try
                {
                    WebClient client = new WebClient();
                    client.Encoding = Encoding.UTF8;
                    string html = client.DownloadString(address);
                    page.Title = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value.Trim();
                }
                catch (WebException)
                {
                }
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                Document = page;
                if (DocumentCompleted != null)
                {
                    DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(address));
                }
            }));
        }
    }
}
