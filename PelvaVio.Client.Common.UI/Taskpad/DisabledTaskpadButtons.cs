using System.Collections.Generic;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.UI.Taskpad {
    [PelvaVio.ServiceImplementation(ServiceLocation.Local, ServiceConfiguration.Instantiate | ServiceConfiguration.Manual, typeof(DisabledTaskpadButtons))]
    public class DisabledTaskpadButtons {
        private readonly List<string> _disabledUrls = new List<string>();
        public void DisableTaskpadButton(string name) {
            // Disabling a name that is already disabled, or enabling one that is not, changes
            // nothing and publishes no event. Names are compared with ordinal, case-sensitive
            // string equality.
            if (!_disabledUrls.Contains(name)) {
                _disabledUrls.Add(name);
                ServiceManager.Instance.Get<IEventBroker>().Publish<System.EventHandler>("event://PelvaVio/LaunchpadButtonsChanged", null, System.EventArgs.Empty);
            }
        }
        public void EnableTaskpadButton(string name) {
            if (_disabledUrls.Contains(name)) {
                _disabledUrls.Remove(name);
                ServiceManager.Instance.Get<IEventBroker>().Publish<System.EventHandler>("event://PelvaVio/LaunchpadButtonsChanged", null, System.EventArgs.Empty);
            }
        }
        public bool CheckIfEnabled(string name) {
            return !_disabledUrls.Contains(name);
        }
    }
}
