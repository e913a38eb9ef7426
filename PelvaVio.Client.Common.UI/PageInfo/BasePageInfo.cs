/*
 * BasePageInfo models one page with a native size and a percent scale. It is placed at a Location
 * on a scrolling surface and draws itself inside a border, with subclasses supplying the image.
 * DragHandle and SelectionBox model the eight resize handles around a selected rectangle and
 * hit-test them. LazyPageLoader runs a background thread that, after each scroll or wheel event or
 * Refresh, loads pages near the visible area and unloads pages far from it. It posts repaints of
 * newly loaded pages to the UI thread in batches of three, with any remainder posted at the end of
 * the pass.
 */
namespace PelvaVio.Client.Common.UI.PageInfo
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Threading;
    using System.Windows.Forms;
    using PelvaVio.Client.PdfLibrary;

    public abstract class BasePageInfo : IDisposable
    {
        private Size _size;
        private Rectangle _location;
        /// <summary>
        /// Percent scale: 100 draws at the native size and 150 at one and a half times it.
        /// </summary>
        private int _scale;
        
        protected BasePageInfo(Size size, int scale)
        {
            _size = size;
            _scale = scale;
            
            Selected = false;

            Location = Rectangle.Empty;
        }

        #region IDisposable

        public virtual void Dispose()
        {
            Unload();
        }

        #endregion

        public bool Selected
        {
            get;
            set;
        }

        public int Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                // A scale change makes any cached image the wrong size, so it is dropped here;
                // subclasses that cache reload it at the new DisplaySize.
                Unload();
            }
        }

        public Size Size
        {
            get
            {
                return _size;
            }
            protected set
            {
                _size = value;
            }
        }

        public Rectangle Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        public Size DisplaySize
        {
            get
            {
                // Integer arithmetic truncates: a 612x792 page at scale 150 gives 918x1188, and at
                // scale 33 it gives 201x261.
                return new Size(
                            (_size.Width * _scale) / 100,
                            (_size.Height * _scale) / 100);
            }
        }

        public Rectangle PageAreaFrom(Rectangle location)
        {
            Size size = DisplaySize;
            // Only the top-left corner of the given rectangle is used; the size always comes from
            // DisplaySize, so a caller can pass any layout rectangle.
            return new Rectangle(
                        location.Left,
                        location.Top,
                        size.Width, size.Height);
        }

        public Rectangle PageArea
        {
            get
            {
                return PageAreaFrom(Location);
            }
        }

        public virtual bool IsLoaded
        {
            get
            {
                // The base class keeps no cached image, so it counts as always loaded; PdfPageInfo
                // overrides this to report whether its bitmap exists.
                return true;
            }
        }

        public virtual void Unload()
        {
        }

        public bool PointOnImage(Point pt)
        {
            return PageAreaFrom(Location).Contains(pt);
        }

        public void DrawAt(Graphics graphics, Rectangle area, Color background)
        {
            area = PageAreaFrom(area);
            DrawBorder(graphics, area, background);
            DrawImage(graphics, area);
        }

        protected abstract Image GetImage(Graphics g, int width, int height); 

        protected virtual void DrawImage(Graphics graphics, Rectangle area)
        {
            Rectangle areaAdjust = area;

            // The base class asks for a new image on every draw and disposes it afterwards.
            // PdfPageInfo overrides this and draws its cached bitmap instead.
            using (Image image = GetImage(graphics, areaAdjust.Width, areaAdjust.Height))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.DrawImage(image, areaAdjust);
            }
        }

        protected void DrawBorder(Graphics graphics, Rectangle area, Color background)
        {
            Rectangle areaAdjust = area;
            // The border is drawn outside the page area. For area (10,10,100,100) the two inflates
            // give (8,8,104,104), where the 3-pixel pen is centred.
            areaAdjust.Inflate(+1, +1);

            if (Selected)
            {
                areaAdjust.Inflate(+1, +1);
                using (var p = new Pen(SystemColors.Highlight, 3))
                {
                    graphics.DrawRectangle(p, areaAdjust);
                }
            }
            else
            {
                // An unselected page first paints over any earlier 3-pixel highlight with the
                // background color, then draws a 1-pixel black frame one pixel outside the page at
                // (9,9,102,102).
                areaAdjust.Inflate(+1, +1);
                using (var p = new Pen(background, 3))
                {
                    graphics.DrawRectangle(p, areaAdjust);
                }

                areaAdjust.Inflate(-1, -1);
                using (var p = new Pen(Color.Black, 1))
                {
                    graphics.DrawRectangle(p, areaAdjust);
                }
            }
        }
    }

    public class DragHandle
    {
        public DragHandle(AnchorPoint anchor)
        {
            Anchor = anchor;
        }

        public AnchorPoint Anchor
        {
            get;
            private set;
        }

        public Rectangle Location
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Class for the collection of eight draggable anchors around a
    /// selected rectangle.
    /// </summary>
    public class SelectionBox : IEnumerable<DragHandle>
    {
        /// <summary>
        /// There is exactly one handle for each of the eight anchor points, keyed by anchor, so
        /// AnchorCount is always 8.
        /// </summary>
        private readonly IDictionary<AnchorPoint, DragHandle> _dragHandles = new Dictionary<AnchorPoint, DragHandle>();

        public SelectionBox()
        {
            _dragHandles.Add(AnchorPoint.TopLeft, new DragHandle(AnchorPoint.TopLeft));
            _dragHandles.Add(AnchorPoint.TopCenter, new DragHandle(AnchorPoint.TopCenter));
            _dragHandles.Add(AnchorPoint.TopRight, new DragHandle(AnchorPoint.TopRight));
            _dragHandles.Add(AnchorPoint.MidLeft, new DragHandle(AnchorPoint.MidLeft));
            _dragHandles.Add(AnchorPoint.MidRight, new DragHandle(AnchorPoint.MidRight));
            _dragHandles.Add(AnchorPoint.BottomLeft, new DragHandle(AnchorPoint.BottomLeft));
            _dragHandles.Add(AnchorPoint.BottomCenter, new DragHandle(AnchorPoint.BottomCenter));
            _dragHandles.Add(AnchorPoint.BottomRight, new DragHandle(AnchorPoint.BottomRight));
        }

        public int AnchorCount
        {
            get
            {
                return _dragHandles.Count;
            }
        }

        public DragHandle this[AnchorPoint index]
        {
            get
            {
                return _dragHandles[index];
            }
        }

        /// <summary>
        /// Test an x/y point to see if it intersects an anchor.
        /// </summary>
        /// <param name="point">Point to test</param>
        /// <returns>Enum value corresponding to the anchor.  AnchorPoint.None if no anchor contains point</returns>
        public AnchorPoint HitTest(Point point)
        {
            foreach (var dh in this)
            {
                // Only visible handles can be hit. PdfAnnotInfo sets a handle's visibility from
                // its selection, so unselected annotations never return a handle; where handles
                // overlap, the first one enumerated wins.
                if (dh.Visible && dh.Location.Contains(point))
                    return dh.Anchor;
            }

            return AnchorPoint.None;
        }

        #region IEnumerable<DragHandle> Members

        public IEnumerator<DragHandle> GetEnumerator()
        {
            return _dragHandles.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Internal class for managing background loading of images
    /// </summary>
    internal class LazyPageLoader : IDisposable
    {
        private readonly ScrollableControl _owner;
        private readonly GetPageList _safePageList;
        private readonly Action<IEnumerable<PdfPageInfo>> _invalidatePages;

        /// <summary>
        /// Auto-reset signal that asks for one load/unload pass. Scroll, MouseWheel and Refresh set
        /// it, and several sets before the thread wakes collapse into one pass.
        /// </summary>
        private readonly AutoResetEvent _eRun;
        /// <summary>
        /// Set while the thread is blocked waiting for work; IsIdle reads it without waiting.
        /// </summary>
        private readonly ManualResetEvent _mreWaiting;
        private readonly ManualResetEvent _mreStop;
        private readonly Thread _thread;
        /// <summary>
        /// Held for each whole load/unload pass and exposed as SyncRoot, so other code can keep
        /// pages from changing while a pass runs.
        /// </summary>
        private readonly object _sync;

        /// <summary>
        /// Scroll position handled by the last pass. The starting value (-1,-1) differs from the
        /// unscrolled (0,0), so the first pass is not skipped.
        /// </summary>
        private Point _lastLoaded;

        public LazyPageLoader(
            ScrollableControl                      owner,
            GetPageList                             safePageList,
            Action<IEnumerable<PdfPageInfo>>invalidatePages)
        {
            _owner = owner;
            _safePageList = safePageList;
            _invalidatePages = invalidatePages;

            _eRun = new AutoResetEvent(false);
            _mreWaiting = new ManualResetEvent(false);
            _mreStop = new ManualResetEvent(false);
            _sync = new object();
            _lastLoaded = new Point(-1, -1);

            // A background thread does not keep the process alive. The thread starts before the
            // scroll hooks exist and simply waits until the first signal.
            _thread = new Thread(this.TaskRun)
            {
                IsBackground = true,
                Name = "Pdf-Loading"
            };

            _thread.Start();

            _owner.Scroll += (sender, args) => _eRun.Set();
            _owner.MouseWheel += (sender, args) => _eRun.Set();
        }

        public void Dispose()
        {
            _mreStop.Set();
            try
            {
                // Waits up to 60 * 1000 ms for the loop to see the stop signal before aborting;
                // any exception from joining or aborting is swallowed.
                if (!_thread.Join(60 * 1000))
                {
                    _thread.Abort();
                }
            }
            catch
            {
            }
        }

        public bool IsIdle
        {
            get
            {
                return _mreWaiting.WaitOne(0);
            }
        }

        public object SyncRoot
        {
            get
            {
                return _sync;
            }
        }

        public void Refresh()
        {
            // Clearing the last position makes the next pass run even when the scroll has not
            // moved, for example after pages were relaid or rescaled.
            _lastLoaded = new Point(-1, -1);
            _eRun.Set();
        }

        private void TaskRun()
        {
            var handles = new WaitHandle[]
            {
                _eRun,
                _mreStop
            };

            while (!_mreStop.WaitOne(0))
            {
                // WaitOne(0) on the auto-reset event also consumes a pending signal, so a request
                // made during the previous pass runs straight away without going idle.
                if (!_eRun.WaitOne(0))
                {
                    _mreWaiting.Set();
                    // WaitAny returns the index of the handle that fired. Index 1 is the stop
                    // event, which ends the thread.
                    if (WaitHandle.WaitAny(handles) != 0)
                    {
                        return;
                    }
                    _mreWaiting.Reset();
                }

                // Any exception in a pass is swallowed so the thread keeps serving later scrolls.
                try
                {
                    Point scroll = _owner.AutoScrollPosition;

                    lock (_sync)
                    {
                        this.OnLoadUnloadImages(scroll);
                    }
                }
                catch
                {
                }
            }
        }

        private void OnLoadUnloadImages(Point scroll)
        {
            // no changes; abort
            if (_lastLoaded == scroll)
            {
                return;
            }
            _lastLoaded = scroll;

            // the region within the owners client area where pages
            // actually live
            Rectangle displayed = _owner.ClientRectangle;
            // AutoScrollPosition is negative when scrolled, so negating it moves the client
            // rectangle into page-layout coordinates. With scroll (0,-1200) and an 800x600 client
            // area this gives (0,1200,800,600), and the 50-pixel margin widens it to
            // (-50,1150,900,700).
            displayed.Offset(-scroll.X, -scroll.Y);
            displayed.Inflate(50, 50);

            // a bounding rectangle to limit the pages
            // loaded and only those close to the display region
            Rectangle unload = displayed;
            // Pages between the margin and this band, 2000 pixels further out, are neither loaded
            // nor unloaded, so small scrolls back and forth do not reload the same pages.
            unload.Inflate(2000, 2000);

            var readyToDraw = new List<PdfPageInfo>();
            foreach (PdfPageInfo pageInfo in _safePageList())
            {
                // allow interuption
                if (_owner.AutoScrollPosition != scroll)
                {
                    break;
                }

                Rectangle pageLocation = pageInfo.Location;

                if (displayed.IntersectsWith(pageLocation))
                {
                    if (!pageInfo.IsLoaded)
                    {
                        pageInfo.Load();
                        readyToDraw.Add(pageInfo);
                    }
                }
                else if (!unload.IntersectsWith(pageLocation))
                {
                    // The page is locked around Unload so other code that locks the same page
                    // instance is not interrupted.
                    lock (pageInfo)
                    {
                        pageInfo.Unload();
                    }
                }

                // Newly loaded pages are repainted in batches of three, posted to the UI thread,
                // so they appear while the pass continues.
                if (readyToDraw.Count >= 3)
                {
                    try
                    {
                        _owner.BeginInvoke(_invalidatePages, new object[] { readyToDraw.ToArray() });
                    }
                    catch
                    {
                    }
                    readyToDraw.Clear();
                }
            }

            if (readyToDraw.Count > 0)
            {
                try
                {
                    if (_owner.IsHandleCreated)
                    {
                        _owner.BeginInvoke(_invalidatePages, readyToDraw);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
