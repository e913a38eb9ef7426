/*
 * Holds one activity log update as Json.NET deserializes it from a Pusher event payload, with
 * short JSON keys mapped to fields by JsonProperty.
 */
using Newtonsoft.Json;

namespace PelvaVio.Client.DataModel.Notification
{
    public class ActivityLogUpdate
    {
        /// <summary>
        /// NotificationBroker compares this against the ActivityLogEventCategory constants and
        /// wraps each non-read update in a RestObjectChange.
        /// </summary>
        [JsonProperty(PropertyName = "ec")]
        public int EventCategory;

        [JsonProperty(PropertyName = "el")]
        public string ElementId;

        [JsonProperty(PropertyName = "p")]
        public string ParentId;

        [JsonProperty(PropertyName = "v")]
        public string VaultId;

        [JsonProperty(PropertyName = "pf")]
        public bool ParentFolderIsVault;

        [JsonProperty(PropertyName = "ie")]
        public bool IsEntity;

        [JsonProperty(PropertyName = "et")]
        public string EntityType;

        [JsonProperty(PropertyName = "ed")]
        public string EntityId;
    }
}
