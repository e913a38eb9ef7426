/*
 * Editable snapshot of an account's migration control and properties for one domain. The
 * properties are read under "<first label of domain>.migration.belnoren.com". Removed and Changed
 * compare the editable Properties dictionary with the original set. SaveChanges deletes removed
 * entries, writes changed ones, resets the snapshot, and sends the control only when it differs
 * from the original.
 */
using System.Collections.Generic;
using System.Linq;
using BelnoRen;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Navigation;

namespace PelvaVio.Client.DataModel.Objects
{
  public class MigrationSettings
  {
    private readonly HashSet<NamedValue> _originalProperties;
    private readonly AccountNode _accountNode;

    private MigrationControl _migrationControl;
    private MigrationControl _originalControl;
    public readonly Dictionary<NamedKey, string> Properties;

    internal MigrationSettings(AccountNode accountNode, string domain)
    {
      this.Domain = domain;
      _accountNode = accountNode;
      _originalControl = _migrationControl = accountNode.GetMigrationControl(domain);

      // Example: domain "abc.def" reads properties under "abc.migration.belnoren.com".
      var properties = accountNode.GetProperties(domain.Split('.')[0] + ".migration.belnoren.com", false);
      _originalProperties = new HashSet<NamedValue>(properties);
      Properties = _originalProperties.ToNamedKeyDictionary();
    }

    public string Domain { get; private set; }

    public MigrationControl MigrationControl
    {
      get { return _migrationControl; }
      set { _migrationControl = value; }
    }

    public IEnumerable<NamedValue> Removed
    {
      get
      {
        return _originalProperties.Where(property =>
        {
          string value;
          // Looked up by key only, so a changed value does not count as removed.
          return !Properties.TryGetValue((NamedKey)property, out value);
        });
      }
    }

    public IEnumerable<NamedValue> Changed {
      get
      {
        // Uses the set's comparer on whole values, so an edited value, and any new key, appears
        // here.
        return Properties.ToNamedValues().Where(property => !_originalProperties.Contains(property));
      }
    }

    public bool IsDirty()
    {
      return _originalControl.Equals(_migrationControl) == false
        || Removed.Any() || Changed.Any();
    }

    public void SaveChanges()
    {
      foreach (var removed in this.Removed)
        _accountNode.DeleteProperty(removed.Domain, removed.Key);

      foreach (var changed in this.Changed)
        _accountNode.SetProperty(changed.Domain, changed.Key, changed.Value);

      // After the writes, the snapshot becomes the current properties, so Removed and Changed are
      // empty until the next edit.
      _originalProperties.Clear();
      _originalProperties.UnionWith(Properties.ToNamedValues());

      // Checked with Equals against the original. The control is sent and becomes the new original
      // only when it differs.
      if (_originalControl.Equals(_migrationControl) == false)
      {
        _accountNode.UpdateMigrationControl(_migrationControl);
        _originalControl = _migrationControl;
      }
    }
  }
}
