/*
 * TrackingDetails is a fluent builder for one tracking event. The constructor fixes the feature,
 * and each Set method overwrites one field and returns the same instance so calls can be chained.
 * Submit hands the instance to whatever IFeatureTracking the ServiceManager resolves.
 */
using PelvaVio.Core;
using System;

namespace PelvaVio.Shared.FeatureTracking
{
    public class TrackingDetails
    {
        public TrackingDetails(string feature)
        {
            Feature = feature;
        }

        public string Feature { get; private set; }
        public string Module { get; private set; }
        public string Category { get; private set; }
        /// <summary>
        /// Stays TimeSpan.Zero unless SetElapsedTime is called, and no helper in Modules calls it.
        /// </summary>
        public TimeSpan ElapsedTime { get; private set; }
        public string OrganizationalUnitId { get; private set; }

        public TrackingDetails SetModule(string module)
        {
            Module = module;
            return this;
        }

        public TrackingDetails SetElapsedTime(TimeSpan span)
        {
            ElapsedTime = span;
            return this;
        }

        public TrackingDetails SetOrganizationalUnitId(string id)
        {
            OrganizationalUnitId = id;
            return this;
        }

        public TrackingDetails SetCategory(string category)
        {
            Category = category;
            return this;
        }

        /// <summary>
        /// The tracker is looked up on every call rather than cached, and obj is forwarded as the
        /// dispatchOn argument.
        /// </summary>
        public void Submit(object obj) => ServiceManager.Instance.Get<IFeatureTracking>().Track(obj, this);

        public void Submit() => Submit(null);
    }

    public interface IFeatureTracking
    {
        void Track(object dispatchOn, TrackingDetails details);

        void TrackSession(object dispatchOn, string module);
        void TrackSession(object dispatchOn);
        void Heartbeat(object dispatchOn);
        void Heartbeat(object dispatchOn, string module);
    }
}
