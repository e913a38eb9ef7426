using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Accounting
{
    /// <summary>A client's tax engagement for one tax year (BelnoRen.Accounting.TaxEngagement).</summary>
    public class TaxEngagement : EntityNode
    {
        /// <summary>
        /// Entity definition name for tax engagements.
        /// </summary>
        public const string EntityName = "BelnoRen.Accounting.TaxEngagement";

        internal TaxEngagement(RestConnection conn, AbsolutePath uri) : base(conn, uri)
        {}

        internal TaxEngagement(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node)
        {}

        public override string Name
        {
            get
            {
                var p = Node.EntityExProperties.BelnoRen.Accounting.Engagement.Name;
                return !string.IsNullOrEmpty(p) ? p : base.Name;
            }
        }

        public override string GetTypeName()
        {
            return "Tax Engagement";
        }

        public override string Description
        {
            get { return Node.EntityExProperties.BelnoRen.Accounting.Engagement.Description; }
        }

        /// <summary>The engagement's folder in the client's vault.</summary>
        public string EngagementFolderUri
        {
            get { return Node.DavUri; }
        }

        public string EngagementType
        {
            get { return Node.EntityExProperties.BelnoRen.Accounting.Engagement.Type; }
        }

        /// <summary>The tax year, as the raw text of the engagement's period.</summary>
        public string EngagementPeriod
        {
            get { return Node.EntityExProperties.BelnoRen.Accounting.Engagement.Period; }
        }
    }
}
