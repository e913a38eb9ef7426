namespace BelnoRen
{
    /// <summary>
    /// Names of the vault's tags. Each nested class stands for one level of a tag domain, so
    /// BelnoRen.Accounting.TaxReturn names tags under "taxreturn.tags.accounting.belnoren.com".
    /// </summary>
    public static class TagNames
    {
        public static class BelnoRen
        {
            public static class Accounting
            {
                public static class TaxReturn
                {
                    /// <summary>
                    /// The tag of one kind of tax return, e.g. "complete" gives
                    /// "complete.taxreturn.tags.accounting.belnoren.com". Tags are lower case.
                    /// </summary>
                    public static string GetTag(string returnType)
                    {
                        return returnType.ToLowerInvariant() + ".taxreturn.tags.accounting.belnoren.com";
                    }
                }
            }
        }
    }
}
