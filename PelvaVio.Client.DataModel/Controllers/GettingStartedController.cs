/*
 * Holds the choices of one Getting Started wizard run and, on Save, sends the chosen template to
 * the account. Each property setter stores its value and raises PropertyChanged with the
 * property's name, even when the value has not changed, so bound views refresh on every
 * assignment. Nothing is sent to the server until Save, which reads only AccountId, FinalTemplate
 * and ShareCompleteReturnWithClients; the other properties hold state for the wizard's own steps.
 */
#region

using System.ComponentModel;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;

#endregion

namespace PelvaVio.Client.DataModel.Controllers
{
    /// <summary>
    /// The choices of one run of the Getting Started wizard: the source template found (DMS or
    /// folders), the tax engagement and tax returns folders picked in it, and the final template
    /// that Save puts on the account. Every change is reported through PropertyChanged.
    /// </summary>
    public class GettingStartedController : INotifyPropertyChanged
    {
        /// <summary>
        /// Fixed at construction; Save looks the account up by this id each time it runs.
        /// </summary>
        private readonly string _accountId;

        private WizardTemplateInfo _sourceTemplate;
        private WizardTemplateInfo _taxTemplateInfo;
        private WizardTemplateInfo _finalTemplate;
        private WizardStep.Step _currentStep;
        private string _taxEngagementPattern;
        private string _taxEngagementReplacement;
        private string _taxEngagementFolder;
        private string _taxReturnFolder;
        private bool _isDms;
        private bool _wizardSkipped;
        private bool _wizardCancelled;
        private bool _shareCompleteReturnWithClients;

        public event PropertyChangedEventHandler PropertyChanged;

        public GettingStartedController(string accountId)
        {
            _accountId = accountId;
        }

        /// <summary>The account whose templates the wizard replaces.</summary>
        public string AccountId
        {
            get { return _accountId; }
        }

        public WizardTemplateInfo SourceTemplate
        {
            get { return _sourceTemplate; }
            set { _sourceTemplate = value; OnPropertyChanged("SourceTemplate"); }
        }

        public WizardTemplateInfo TaxTemplateInfo
        {
            get { return _taxTemplateInfo; }
            set { _taxTemplateInfo = value; OnPropertyChanged("TaxTemplateInfo"); }
        }

        public WizardTemplateInfo FinalTemplate
        {
            get { return _finalTemplate; }
            // Save needs this set: with FinalTemplate null, Save throws a NullReferenceException
            // after the account lookup and before ReplaceTemplates is called.
            set { _finalTemplate = value; OnPropertyChanged("FinalTemplate"); }
        }

        public WizardStep.Step CurrentStep
        {
            get { return _currentStep; }
            set { _currentStep = value; OnPropertyChanged("CurrentStep"); }
        }

        public string TaxEngagementPattern
        {
            get { return _taxEngagementPattern; }
            set { _taxEngagementPattern = value; OnPropertyChanged("TaxEngagementPattern"); }
        }

        public string TaxEngagementReplacement
        {
            get { return _taxEngagementReplacement; }
            set { _taxEngagementReplacement = value; OnPropertyChanged("TaxEngagementReplacement"); }
        }

        public string TaxEngagementFolder
        {
            get { return _taxEngagementFolder; }
            set { _taxEngagementFolder = value; OnPropertyChanged("TaxEngagementFolder"); }
        }

        public string TaxReturnFolder
        {
            get { return _taxReturnFolder; }
            set { _taxReturnFolder = value; OnPropertyChanged("TaxReturnFolder"); }
        }

        public bool IsDms
        {
            get { return _isDms; }
            set { _isDms = value; OnPropertyChanged("IsDms"); }
        }

        public bool WizardSkipped
        {
            get { return _wizardSkipped; }
            set { _wizardSkipped = value; OnPropertyChanged("WizardSkipped"); }
        }

        public bool WizardCancelled
        {
            get { return _wizardCancelled; }
            set { _wizardCancelled = value; OnPropertyChanged("WizardCancelled"); }
        }

        public bool ShareCompleteReturnWithClients
        {
            get { return _shareCompleteReturnWithClients; }
            set { _shareCompleteReturnWithClients = value; OnPropertyChanged("ShareCompleteReturnWithClients"); }
        }

        /// <summary>
        /// Replaces the account's templates with the final template: the client template and the
        /// tax-year template split from it (TaxTemplateInfo). The account refuses when it already
        /// holds custom templates or clients.
        /// </summary>
        public void Save()
        {
            // A new RestConnection is built on each call around the IHttpRestService that
            // ServiceManager returns; no connection is kept between calls.
            var connection = new RestConnection(ServiceManager.Get<IHttpRestService>());
            AccountNode account = connection.PathRoot.GetAccountById(_accountId);
            // The template is deep-cloned before it is wrapped, so the TaxTemplateInfo given to
            // the account does not share TemplateItem objects with the wizard's FinalTemplate.
            var template = new TaxTemplateInfo(FinalTemplate.Template.DeepClone())
                           {
                               SharedCompleteReturn = ShareCompleteReturnWithClients
                           };
            // Save catches nothing: any exception from the lookup or from ReplaceTemplates reaches
            // the caller, and the controller's properties are left as they were.
            account.ReplaceTemplates(template);
        }

        private void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
