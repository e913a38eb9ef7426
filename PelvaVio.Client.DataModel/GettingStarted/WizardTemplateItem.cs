using System.Collections.Generic;

using PelvaVio.Client.DataModel.Templates;

namespace PelvaVio.Client.DataModel.GettingStarted
{
    /// <summary>
    /// Used to set up new vault template items against an account.
    /// </summary>
    public class WizardTemplateItem : TemplateItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets IsTaxEngagement property.
        /// </summary>
        public bool IsTaxEngagement { get; set; }

        /// <summary>
        /// Gets or sets IsTaxReturn property.
        /// </summary>
        public bool IsTaxReturn { get; set; }

        /// <summary>
        /// Gets or sets the Folders property.
        /// </summary>
        public new List<WizardTemplateItem> Folders { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the WizardTemplateItem class.
        /// </summary>
        public WizardTemplateItem()
            : base("TemplateItem")
        {
            Folders = new List<WizardTemplateItem>();
        }

        /// <summary>
        /// Initializes a new instance of the WizardTemplateItem class.
        /// </summary>
        public WizardTemplateItem(string name)
            : base(name)
        {
            IsTaxEngagement = false;
            IsTaxReturn = false;
            Folders = new List<WizardTemplateItem>();
        }

        /// <summary>
        /// The base constructor fills the base Folders from the proto, while this hiding list
        /// starts out empty.
        /// </summary>
        internal WizardTemplateItem(BelnoRen.Proto.TemplateVault template)
            : base(template)
        {
            IsTaxEngagement = false;
            IsTaxReturn = false;
            Folders = new List<WizardTemplateItem>();
        }

        internal WizardTemplateItem(BelnoRen.Proto.TemplateFolder template)
            : base(template)
        {
            IsTaxEngagement = false;
            IsTaxReturn = false;
            Folders = new List<WizardTemplateItem>();
        }

        #endregion
    }
}
