/*
 * Delegate type that yields a sequence of page info records when called.
 */
using System.Collections.Generic;

namespace PelvaVio.Client.Common.UI.PageInfo
{
    internal delegate IEnumerable<PdfPageInfo> GetPageList();
}
