/*
 * Picks one marketplace entry per application from a server list and loads its four button images.
 * TryGet keeps a process-wide cache of available replies grouped by ApplicationId. The cache is
 * refreshed when it is missing or older than 24 hours. Each group is walked in turn with a counter
 * persisted through OptionsConfig. Image replies are cached per marketplace Id in a second static
 * dictionary, and each instance decodes its own Image objects from that reply. All static state is
 * guarded by the single _lock object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using BelnoRen.Client;
using PelvaVio;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Log;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable]
    public class Marketplace : IDisposable
    {
        #region Proxy

        /// <summary>
        /// Resolved from ServiceManager on every access rather than stored in a field.
        /// </summary>
        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        #endregion

        #region Private Static Readonly Fields
        private static readonly object _lock = new object();
        private static readonly ILog Logger = LogManager.GetLogger();
        #endregion

        private MarketplaceReply _reply;
        private MarketplaceImageReply _imageReply;

        #region Private Static Fields

        /// <summary>
        /// Holds the next index to show for each ApplicationId; it is replaced by the saved
        /// OptionsConfig counts on every cache refresh.
        /// </summary>
        private static Dictionary<string, int> _rotationCount = new Dictionary<string, int>();
        private static Dictionary<string, MarketplaceImageReply> _images;
        private static Dictionary<string, List<Marketplace>> _marketplaces;
        /// <summary>
        /// Records the time of the last refresh attempt, successful or not, which TryGet compares
        /// with DateTime.Now to decide when to refetch.
        /// </summary>
        private static DateTime _lastView;

        #endregion

        private Marketplace(MarketplaceReply reply)
        {
            _reply = reply;
        }

        public string Id
        {
            get { return _reply.Id; }
        }

        public string ApplicationId
        {
            get { return _reply.ApplicationId; }
        }

        public bool Available
        {
            get { return _reply.Available; }
        }

        public string Url
        {
            get { return _reply.Url; }
        }

        public DateTime LastUpdate
        {
            get { return _reply.LastUpdate; }
        }

        public string Tooltip
        {
            get { return _reply.Tooltip; }
        }

        /// <summary>
        /// Decodes only when the target is still null. A decode failure is logged and leaves the
        /// field null instead of propagating; this includes null data, which makes the MemoryStream
        /// constructor throw.
        /// </summary>
        private Image GetImage(ref Image img, byte[] data)
        {
            try
            {
                if (img == null)
                    img = Image.FromStream(new MemoryStream(data));
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading image", ex);
            }

            return img;
        }

        #region Image Properties

        private Image _image;

        public Image Image
        {
            get { return _image; }
        }

        private Image _downImage;

        public Image DownImage
        {
            get { return _downImage; }
        }

        private Image _hotImage;

        public Image HotImage
        {
            get { return _hotImage; }
        }

        private Image _disableImage;

        public Image DisableImage
        {
            get { return _disableImage; }
        }

        #endregion

        #region Public Methods

        private void ClearImages()
        {
            if (_image != null) { _image = null; }
            if (_downImage != null) { _downImage = null; }
            if (_hotImage != null) { _hotImage = null; }
            if (_disableImage != null) { _disableImage = null; }
        }

        /// <summary>
        /// Loading is all-or-nothing. The image reply is fetched once per instance, and each of the
        /// four images is decoded afresh. If any one fails, all are cleared and false is returned,
        /// so no partial set is shown.
        /// </summary>
        protected bool GetImages()
        {
            ClearImages();

            if (_imageReply == null)
                _imageReply = GetImages(Id);

            if (_imageReply != null)
            {
                GetImage(ref _image, _imageReply.Image);
                GetImage(ref _hotImage, _imageReply.HotImage);
                GetImage(ref _downImage, _imageReply.DownImage);
                GetImage(ref _disableImage, _imageReply.DisableImage);

                if (_image == null || _hotImage == null || _downImage == null || _disableImage == null)
                {
                    ClearImages();
                    return false;
                }

                return true;
            }

            return false;
        }

        protected static MarketplaceImageReply GetImages(string id)
        {
            // TryGet already holds _lock when it reaches this call; Monitor locks are re-entrant
            // for the same thread, so this does not block.
            lock (_lock)
            {
                if (_images == null)
                {
                    _images = new Dictionary<string, MarketplaceImageReply>();
                }

                MarketplaceImageReply reply = null;

                // Only successful fetches are cached. After an error, reply stays null, nothing is
                // added, and the next call for that id asks the server again.
                if (!_images.TryGetValue(id, out reply))
                {
                    try
                    {
                        MarketplaceImageRequest request = new MarketplaceImageRequest();
                        request.Criteria = new MarketplaceImageRequestCriteria();
                        request.Criteria.Id = id;
                        reply = Proxy.GetMarketplaceImage(request);

                        _images.Add(id, reply);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Could not retrieve image {0}", ex);
                    }
                }

                return reply;
            }
        }

        #region Public Static Methods

        public static bool TryGet(string applicationId, out Marketplace marketplace)
        {
            marketplace = null;
            OptionsConfig options = OptionsConfig.Fetch();

            try
            {
                lock (_lock)
                {
                    // Fetch the info from server again
                    if ((DateTime.Now - _lastView).TotalHours > 24 || _marketplaces == null)
                    {
                        _marketplaces = new Dictionary<string, List<Marketplace>>();
                        // Counters are reloaded from the saved options; an application first seen
                        // in this fetch starts at 0 below.
                        _rotationCount = options.Rotations;

                        foreach (MarketplaceReply reply in Proxy.GetMarketplaces().Items)
                        {
                            if (reply.Available)
                            {
                                List<Marketplace> appMarketplaces = null;

                                // Every available reply is filed under the reply's own ApplicationId.
                                if (!_marketplaces.TryGetValue(reply.ApplicationId, out appMarketplaces))
                                {
                                    appMarketplaces = new List<Marketplace>();
                                    _marketplaces.Add(reply.ApplicationId, appMarketplaces);

                                    if (!_rotationCount.ContainsKey(reply.ApplicationId))
                                    {
                                        _rotationCount[reply.ApplicationId] = 0;
                                    }
                                }

                                appMarketplaces.Add(new Marketplace(reply));
                            }
                        }

                        _lastView = DateTime.Now;
                    }

                    List<Marketplace> appList = null;
                    if (_marketplaces.TryGetValue(applicationId, out appList))
                    {
                        // The stored value is the index to use now and is advanced afterwards.
                        // With three entries, a count of 1 picks index 1 and stores 2. A count of
                        // 3 or more is reset to 0 and picks index 0.
                        int rotationNum = _rotationCount[applicationId];

                        if (rotationNum >= appList.Count)
                        {
                            rotationNum = _rotationCount[applicationId] = 0;
                        }
                        else
                        {
                            _rotationCount[applicationId]++;
                        }

                        if (rotationNum < appList.Count)
                        {
                            marketplace = appList[rotationNum];

                            // Counters are saved only when every image of the chosen entry loads.
                            // On failure, false is returned, and any increment made above stays in
                            // memory.
                            if (marketplace.GetImages())
                            {
                                options.Rotations = _rotationCount;
                                options.Save();

                                return true;	
                            }
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Could not get marketplace info", ex);

                // An empty cache plus a fresh _lastView means the server is not asked again for 24
                // hours, and every TryGet in that time returns false.
                _marketplaces = new Dictionary<string, List<Marketplace>>();
                _lastView = DateTime.Now;

                return false;
            }
        }

        #endregion

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }

}
