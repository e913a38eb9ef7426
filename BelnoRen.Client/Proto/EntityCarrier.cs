// Written for this project (no source of it came with the parts): the entity messages put
// themselves into an EntityCarrier (BelnoRenEntities.cs), the carrier the entity API sends them in.
namespace BelnoRen.Proto
{
    public sealed partial class Firm
    {
        /// <summary>Puts this firm into <paramref name="carrier"/> as its BelnoRen.Accounting firm.</summary>
        public void SetExtension(EntityCarrier.Builder carrier)
        {
            carrier.SetBelnoRen(carrier.BelnoRen.ToBuilder().SetAccounting(carrier.BelnoRen.Accounting.ToBuilder().SetFirm(this)));
        }
    }

    public sealed partial class Client
    {
        /// <summary>Puts this client into <paramref name="carrier"/> as its BelnoRen.Accounting client.</summary>
        public void SetExtension(EntityCarrier.Builder carrier)
        {
            carrier.SetBelnoRen(carrier.BelnoRen.ToBuilder().SetAccounting(carrier.BelnoRen.Accounting.ToBuilder().SetClient(this)));
        }
    }

    public sealed partial class Engagement
    {
        /// <summary>Puts this engagement into <paramref name="carrier"/> as its BelnoRen.Accounting engagement.</summary>
        public void SetExtension(EntityCarrier.Builder carrier)
        {
            carrier.SetBelnoRen(carrier.BelnoRen.ToBuilder().SetAccounting(carrier.BelnoRen.Accounting.ToBuilder().SetEngagement(this)));
        }
    }
}
