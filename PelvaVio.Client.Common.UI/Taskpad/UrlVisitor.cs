using System;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>
    /// A click handler that opens a web or mail address in the browser; it converts to an
    /// EventHandler (ctrl.Click += new UrlVisitor(url)). Failures are logged.
    /// </summary>
    internal class UrlVisitor
    {
        private readonly string _url;

        public UrlVisitor(string url)
        {
            _url = url;
        }

        public void Visit(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_url))
                return;
            try
            {
                ServiceManager.Get<IClientBrowser>().Launch(_url);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger().Warn(ex);
            }
        }

        public static implicit operator EventHandler(UrlVisitor visitor)
        {
            return visitor.Visit;
        }
    }
}
