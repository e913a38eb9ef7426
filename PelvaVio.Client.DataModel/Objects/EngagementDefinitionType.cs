/*
 * Classifies an EngagementDefinition from its wrapped message. The period checks look only at the
 * first entry of the derives-from list, while the tax check compares ApiName. IsEngagement is true
 * when any one of the annual, monthly or quarterly checks matches. All of these dereference
 * Engagement, so it must already be set.
 */
namespace PelvaVio.Client.DataModel.Objects
{
    public static class EngagementDefinitionType
    {
        public static bool IsEngagement(this EngagementDefinition engagement)
        {
            return IsAnnualEngagement(engagement) || IsMonthlyEngagement(engagement) || IsQaurterlyEngagement(engagement);
        }

        public static bool IsTaxEngagement(this EngagementDefinition engagement)
        {
            // Uses string ==, an exact, case-sensitive ordinal comparison against the full
            // qualified name.
            return engagement.ApiName == "BelnoRen.Accounting.TaxEngagement";
        }

        public static bool IsAnnualEngagement(this EngagementDefinition engagement)
        {
            // The count guard avoids reading index 0 of an empty list. Only index 0 is examined,
            // so a base listed at a later position does not count.
            return engagement.Engagement.EntityDefinitionExProperties.DerivesFromCount > 0 &&
                   engagement.Engagement.EntityDefinitionExProperties.GetDerivesFrom(0) == "BelnoRen.Core.GeneralAnnualEngagement";
        }

        public static bool IsMonthlyEngagement(this EngagementDefinition engagement)
        {
            return engagement.Engagement.EntityDefinitionExProperties.DerivesFromCount > 0 &&
                   engagement.Engagement.EntityDefinitionExProperties.GetDerivesFrom(0) == "BelnoRen.Core.GeneralMonthlyEngagement";
        }

        public static bool IsQaurterlyEngagement(this EngagementDefinition engagement)
        {
            return engagement.Engagement.EntityDefinitionExProperties.DerivesFromCount > 0 &&
                   engagement.Engagement.EntityDefinitionExProperties.GetDerivesFrom(0) == "BelnoRen.Core.GeneralQuarterlyEngagement";
        }
    }
}
