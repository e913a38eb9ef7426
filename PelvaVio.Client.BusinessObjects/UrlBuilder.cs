/*
 * Builds a URL by appending name=value pairs, escaping both with Uri.EscapeDataString and sending
 * a null value as empty.
 */
using System;
using System.Text;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// Appends escaped query parameters to a URL.
    /// </summary>
    internal class UrlBuilder
    {
        private readonly StringBuilder _url;

        public UrlBuilder(string url)
        {
            _url = new StringBuilder(url);
        }

        public void AddParam(string name, string value)
        {
            _url.Append(_url.ToString().IndexOf('?') < 0 ? '?' : '&');
            _url.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
        }

        public override string ToString()
        {
            return _url.ToString();
        }
    }
}
