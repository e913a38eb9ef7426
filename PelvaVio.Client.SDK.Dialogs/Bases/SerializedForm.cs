using System;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Dialogs.Reflection;
using PelvaVio.Client.SDK.Dialogs.Serialization;
using PelvaVio.Client.SDK.Dialogs.Serialization.StorageClasses;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.Dialogs.Bases
{
	/// <summary>
	/// Describes a dialog that - if given a storage instance - can persist it's window size and position.
	/// Which properties are stored and restored is controlled by the serializer member.
	/// Protected bool members called ManualPosition and AutoReadOnLoad/AutoSaveOnClose control if this
	/// happens automatically when the dialog is created or closed respectively.
	/// </summary>
	public class SerializedForm : Form
	{
        private readonly ObjectSerializer _serializer;
        private readonly ILog _logger;

	    protected ILog Logger
	    {
            get { return _logger; }
	    }

        protected bool ManualPosition;
		protected bool AutoReadOnLoad = true;
		protected bool AutoSaveOnClose = true;

		public SerializedForm()
		{
			// ManualPosition is stored beside the bounds so a restored window knows whether saved
			// coordinates exist; without it the form would ignore them on first load.
			_serializer = new ObjectSerializer(this, new[] { "Top", "Left", "Height", "Width", "ManualPosition" });
			// A missing or unreadable value must not stop the dialog from opening, so failures on
			// single members are skipped.
			_serializer.ContinueOnError = true;

            Type t = this.GetType();
			_logger = LogManager.GetLogger(t);
			
			#region Event Subscription

			Load += SerializedForm_Load;
			FormClosing += SerializedForm_FormClosing;

			#endregion
		}

    	/// <summary>
    	/// Shared by every instance, so all serialized forms write through the same registry store.
    	/// </summary>
    	private static readonly INameValueStore Storage = new RegistryStorage();
        
        protected void AddStorageProperty(string qualifiedProperty)
		{
			_serializer.AddMember(qualifiedProperty);
		}

		private void SerializedForm_Load(object sender, EventArgs e)
		{
			if (this.AutoReadOnLoad == false || this.DesignMode == true)
				return;

			// Reset before reading so that when nothing was stored the form keeps its default
			// start position.
			ManualPosition = false;
			_serializer.Deserialize(Storage);
			// Only switch to manual placement once saved values were actually read; otherwise Top
			// and Left stay the designer defaults.
			if (ManualPosition == true)
				StartPosition = FormStartPosition.Manual;
		}

		private void SerializedForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.AutoSaveOnClose == false || this.DesignMode == true)
				return;
			
			// Set before serializing so the next load sees that position data was written.
			ManualPosition = true;
			_serializer.Serialize(Storage);
		}
	}
}
