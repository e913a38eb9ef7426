/*
 * Extension methods that fill an UpsertClientRequest builder from the import data model, turning
 * each FirmInfo, ClientInfo or EngagementInfo into its proto message. Every alias is converted
 * with ToIdentity and added in order.
 */
using PelvaVio.Client.DataModel.Objects;
using BelnoRen.Proto;
using System.Linq;

namespace PelvaVio.Client.Import.Implementation {
    public static class ExUpsertClientRequest {
        /// <summary>
        /// The firm message carries only the aliases and no primary identity, unlike the client and
        /// engagement messages below, which set both.
        /// </summary>
        public static void SetFirm(this UpsertClientRequest.Builder me, FirmInfo firm) {
            me.SetFirm(new Firm.Builder()
                .AddRangeAliases(firm.Aliases.Select(id => id.ToIdentity()))
                .Build());
        }

        public static void SetClient(this UpsertClientRequest.Builder me, ClientInfo client) {
            me.SetClient(new BelnoRen.Proto.Client.Builder()
                .SetIdentity(client.Identity.ToIdentity())
                .AddRangeAliases(client.Aliases.Select(id => id.ToIdentity()))
                .Build());
        }

        public static void SetEngagement(this UpsertClientRequest.Builder me, EngagementInfo engagement) {
            me.SetEngagement(new Engagement.Builder()
                .SetIdentity(engagement.Identity.ToIdentity())
                .AddRangeAliases(engagement.Aliases.Select(id => id.ToIdentity()))
                .Build());
        }
    }
}
