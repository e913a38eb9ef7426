using System.Drawing.Text;
using System.Windows.Forms;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Controls
{
	/// <summary>
	/// Link label whose text is drawn anti-aliased, for the wizard pages' longer descriptions.
	/// </summary>
	public class SmoothLinkLabel : LinkLabel
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			base.OnPaint(e);
		}
	}
}
