namespace PelvaVio.Client.DataModel.GettingStarted
{
    /// <summary>
    /// Manages template info.
    /// </summary>
    public class TemplateInfo : WizardTemplateInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TemplateInfo class.
        /// </summary>
        public TemplateInfo()
        {
            // The root item is named "TemplateInfo", so its derived Id is "templateinfo".
            Template = new WizardTemplateItem("TemplateInfo");
        }

        #endregion
    }
}
