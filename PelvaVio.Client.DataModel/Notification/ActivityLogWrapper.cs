/*
 * Envelope of an activity-log-update payload; NotificationBroker handles its Updates only when
 * Type equals ActivityType1.
 */
using Newtonsoft.Json;

namespace PelvaVio.Client.DataModel.Notification
{
    public class ActivityLogWrapper
    {
        public const string ActivityType1 = "a";

        [JsonProperty(PropertyName = "t")]
        public string Type;

        [JsonProperty(PropertyName = "u")]
        public ActivityLogUpdate[] Updates;
    }
}
