namespace PelvaVio.Client.Common.UI
{
	using System.Windows.Forms;

	/// <summary>
	/// Short questions to the user, captioned with the owner form's title.
	/// </summary>
	public static class Messager
	{
		/// <summary>True when the user answers Yes to <paramref name="text"/>.</summary>
		public static bool ConfirmYesNo(IWin32Window owner, string text)
		{
			Form form = owner as Form;
			string caption = form != null ? form.Text : Application.ProductName;
			return MessageBox.Show(owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
	}
}
