/*
 * Finds http and https addresses in a message and turns each into a LinkLabel link whose offsets
 * point into the text a LinkLabel should show. Both public Parse overloads go through one private
 * pass that rebuilds the text, optionally shortening each address to its lowercased protocol and
 * domain, while every link keeps the full address as its data; VisitLink is the matching
 * LinkClicked handler that passes that address to the IClientBrowser service and logs any failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio;

namespace PelvaVio.Client.Common.UI.Utilities
{
    public static class Hyperlinks
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Domain is a word character or @ followed by at least one word character, dot, colon or
        /// @, so a scheme with no host never matches; Query, when present, must end in a word
        /// character, =, _, - or comma.
        /// </summary>
        private static readonly Regex ExpHttplinks = new Regex(@"(?<Link>(?<Protocol>http[s]?):\/\/(?<Domain>[\w@][\w.:@]+)(?<Path>\/(?:[\w\.=%&=\-@/$,\\]*))?(?<Query>[?][\w\.=%&=\-@/$,\\]*[\w=_\-,])?)");

        public static LinkLabel.Link[] Parse(string message, out string shortUrlMessage)
        {
            LinkLabel.Link[] links;
            Parse(message, true, out shortUrlMessage, out links);
            return links;
        }

        public static LinkLabel.Link[] Parse(string message)
        {
            LinkLabel.Link[] links;
            string tmp;
            // Without shortening each match is copied back unchanged, so the rebuilt text equals
            // message and is dropped; the offsets then fit message itself.
            Parse(message, false, out tmp, out links);
            return links;
        }

        private static void Parse(string message, bool shortenUrls, out string newMessage, out LinkLabel.Link[] linksFound)
        {
            List<LinkLabel.Link> tmpLinks = new List<LinkLabel.Link>();
            StringBuilder sb = new StringBuilder();

            MatchCollection matches = Hyperlinks.ExpHttplinks.Matches(message);

            int count = 0;
            foreach (Match m in matches)
            {
                sb.Append(message, count, m.Index - count);
                count = m.Index + m.Length;

                string protocol = m.Groups["Protocol"].Value;
                string domain = m.Groups["Domain"].Value;
                string url = m.Groups["Link"].Value;

                string showUrl = url;
                if (shortenUrls)
                {
                    // Example: a 30-character address at offset 4 whose protocol and domain come
                    // to 19 characters is shown as those 19 lowercased characters, so its link
                    // covers offsets 4 to 22 of the new text and every later link moves 11 to the
                    // left.
                    showUrl = string.Format("{0}://{1}", protocol, domain).ToLower();
                }

                // The link starts where showUrl lands in the rebuilt text, which keeps offsets
                // right after earlier shortening; message must not be null, since Regex.Matches
                // throws on null.
                int urlIndex = sb.Length;
                sb.Append(showUrl);

                LinkLabel.Link link = new LinkLabel.Link(urlIndex, showUrl.Length, url);
                link.Description = url;
                link.Tag = url;
                link.Enabled = true;
                link.Visited = false;

                tmpLinks.Add(link);
            }
            sb.Append(message, count, message.Length - count);

            newMessage = sb.ToString();
            linksFound = tmpLinks.ToArray();
        }

        public static void VisitLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = e.Link.LinkData as string;
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            try
            {
                IClientBrowser browser = ServiceManager.Get<IClientBrowser>();

                browser.Launch(url);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }
    }
}
