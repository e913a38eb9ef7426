using PelvaVio.Client.BusinessObjects;
using System.Windows.Forms;
using System;

namespace PelvaVio.Client.Common.Interfaces
{
	/// <summary>
	/// This interface defines the requirements of the client options dialog.
	/// </summary>
	public interface IOptionsDlgItem : IDisposable
	{
		/// <summary>
		/// TabOrder defines the order of tabs left to right
		/// </summary>
		int TabOrder { get; }

		/// <summary>
		/// The name of the tab for sorting
		/// </summary>
		string TabName { get; }

		/// <summary>
		/// SectionOrder determines the order of sections top to bottom
		/// </summary>
		int SectionOrder { get; }

		/// <summary>
		/// The name of the section for sorting
		/// </summary>
		string SectionName { get; }

		/// <summary>
		/// This method should return a control and set the current values to the control.
		/// </summary>
		/// <param name="config"></param>
		/// <returns></returns>
		Control Construct(OptionsConfig config);

		/// <summary>
		/// This method should commit any changes to the client object to the server
		/// </summary>
		/// <param name="config"></param>
		/// <param name="options"></param>
		void CommitChanges(OptionsConfig config, Control options);
	}
}
