/*
 * Wraps a node message that describes an entity definition and copies its names, label, URI and
 * visibility into read-only properties when constructed. It then derives a period and tag
 * suggestions through the EngagementDefinitionType extension methods, which read the wrapped
 * message. For that reason the constructor assigns Engagement first. Both derivation steps log and
 * swallow exceptions, so a malformed message can leave Period or TagSuggestions unset instead of
 * failing construction. Callers build a tree of definitions with AddChild.
 */
using System;
using System.Collections.Generic;
using BelnoRen.Proto;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.Objects
{
    public class EngagementDefinition
    {
        internal NodeResponse.Types.Message Engagement { get; private set; }

        public string ApiName { get; private set; }
        public string Name { get; private set; }
        public string Label { get; private set; }
        public string Uri { get; private set; }
        public bool IsChild { get; private set; }
        public string ParentName { get; private set; }
        public bool SuggestedClientVisibility { get; private set; }
        public EngagementPeriodType Period { get; private set; }
        public List<NameValuePair> TagSuggestions { get; private set; }

        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly List<EngagementDefinition> _children = new List<EngagementDefinition>();

        public List<EngagementDefinition> Children
        {
            get { return _children; }
        }

        public EngagementDefinition(NodeResponse.Types.Message message, bool isChild = false, string parent = "")
        {
            // Must be assigned before SetEngagementPeriod and SetTagSuggestions run, because every
            // classification check dereferences Engagement.
            Engagement = message;
            IsChild = isChild;
            ParentName = parent;
            ApiName = message.EntityDefinitionExProperties.ApiName;
            Name = message.Name;
            // A label override wins when HasLabelOverride is set; otherwise the base label is
            // used.
            Label = message.EntityDefinitionExProperties.HasLabelOverride ? message.EntityDefinitionExProperties.LabelOverride : message.EntityDefinitionExProperties.Label;
            Uri = message.Uri;
            SuggestedClientVisibility = message.EntityDefinitionExProperties.SuggestedClientVisibility;
            SetEngagementPeriod();
            SetTagSuggestions();
        }

        private void SetTagSuggestions()
        {
            try
            {
                // Non-engagements keep TagSuggestions null. Engagements without a tags property
                // get an empty list, so callers see the difference between the two cases.
                if (!EngagementDefinitionType.IsEngagement(this))
                {
                    return;
                }
                TagSuggestions = new List<NameValuePair>();
                if (!Engagement.EntityDefinitionExProperties.HasTagsProperty)
                {
                    return;
                }
                foreach (var tag in Engagement.EntityDefinitionExProperties.TagsProperty.ItemsList)
                {
                    // Items that lack either a label or a value are skipped silently, not added
                    // with a null part.
                    if (tag.HasLabel && tag.HasValue)
                    {
                        TagSuggestions.Add(new NameValuePair(tag.Label, tag.Value));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void SetEngagementPeriod()
        {
            try
            {
                if (!EngagementDefinitionType.IsEngagement(this))
                {
                    Period = EngagementPeriodType.Unknown;
                    return;
                }
                // The three checks compare the same first derives-from entry with different
                // strings, so at most one matches, and IsEngagement above guarantees that one
                // does.
                if (EngagementDefinitionType.IsAnnualEngagement(this))
                {
                    Period = EngagementPeriodType.Year;
                }
                if (EngagementDefinitionType.IsMonthlyEngagement(this))
                {
                    Period = EngagementPeriodType.Month;
                }
                if (EngagementDefinitionType.IsQaurterlyEngagement(this))
                {
                    Period = EngagementPeriodType.Quarter;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Appends without checking for duplicates. The child's IsChild and ParentName come from
        /// its own constructor, not from this call.
        /// </summary>
        public void AddChild(EngagementDefinition engagementDefinition)
        {
            _children.Add(engagementDefinition);
        }

        public class NameValuePair
        {
            public string Label { get; private set; }
            public string Value { get; private set; }

            public NameValuePair(string label, string value)
            {
                Label = label;
                Value = value;
            }
        }
    }
}
