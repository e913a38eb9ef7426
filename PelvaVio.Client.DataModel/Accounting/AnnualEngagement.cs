/*
 * Wraps an accounting entity node whose details come from the Engagement message under the node's
 * extended properties and exposes its name, description, type, period and folder path. Each
 * property reads the current node on every get, so nothing is cached here.
 */
using System;
using BelnoRen.Core;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.DataModel.Accounting
{
    public class AnnualEngagement : EntityNode
    {
        public const string EntityName = "BelnoRen.Core.GeneralAnnualEngagement";

        internal AnnualEngagement(RestConnection conn, AbsolutePath uri) : base(conn, uri)
        {}

        internal AnnualEngagement(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node)
        {}

        public override string Name
        {
            get
            {
                var p =Node.EntityExProperties.BelnoRen.Accounting.Engagement.Name;
                // A null or empty engagement name falls back to the base entity name.
                return !string.IsNullOrEmpty(p) ? p : base.Name;
            }
        }

        /// <summary>
        /// ClientEntity's folder-by-year methods switch on this exact string to cast nodes to
        /// AnnualEngagement, so changing it drops these engagements from their results.
        /// </summary>
        public override string GetTypeName()
        {
            return "General Annual Engagement";
        }

        public override string Description
        {
            get { return Node.EntityExProperties.BelnoRen.Accounting.Engagement.Description; }
        }

        public string EngagementFolderUri
        {
            get { return Node.DavUri; }
        }

        public string EngagementType
        {
            get { return Node.EntityExProperties.BelnoRen.Accounting.Engagement.Type; }
        }

        /// <summary>
        /// Callers parse this as an integer year and keep only 1980 through next UTC year; anything
        /// else is skipped.
        /// </summary>
        public string EngagementPeriod
        {
            get { return Node.EntityExProperties.BelnoRen.Accounting.Engagement.Period; }
        }
    }
}
