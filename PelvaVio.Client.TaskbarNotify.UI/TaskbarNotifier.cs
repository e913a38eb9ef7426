using System;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.TaskbarNotify.UI
{
	/// <summary>
	/// A popup that slides up from the bottom-right corner of the working area, stays for a while
	/// and slides down again. The skin follows the style; a title and a content text are drawn on
	/// it. Derived popups (SignIn, ErrorMessageNotify) bring their own controls and pass empty texts.
	/// </summary>
	public class TaskbarNotifier : Form
	{
		private enum TaskbarStates { hidden, appearing, visible, disappearing }

		protected Timer timer = new Timer();
		/// <summary>Timer interval of one step of the hiding slide.</summary>
		protected int nHideEvents = 10;
		private int nShowEvents = 10;
		private int nVisibleEvents;
		private int nIncrementShow;
		private int nIncrementHide;
		private int nFullHeight;
		private TaskbarStates taskbarState = TaskbarStates.hidden;
		private bool bIsMouseOverPopup;
		private string titleText = string.Empty;
		private string contentText = string.Empty;

		/// <summary>Keeps the popup up while the mouse is over it when its time is up.</summary>
		public bool KeepVisibleOnMousOver = true;
		/// <summary>Slides the popup back up when the mouse moves over it while it hides.</summary>
		public bool ReShowOnMouseOver = false;

		public TaskbarNotifier(Style style)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(250, 100);
			BackColor = Color.White;
			BackgroundImage = SkinOf(style);
			BackgroundImageLayout = ImageLayout.Stretch;
			timer.Tick += new EventHandler(OnTimer);
		}

		private static Image SkinOf(Style style)
		{
			switch (style)
			{
				case Style.Warning: return ClientArtwork.bg_bubble_yellow;
				case Style.Error: return ClientArtwork.bg_bubble_red;
				case Style.Status: return ClientArtwork.bg_bubble_blue;
				case Style.Prompt: return ClientArtwork.bg_bubble_gray;
				case Style.Normal: return ClientArtwork.bg_bubble_green;
				default: return ClientArtwork.bg_bubble;
			}
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Slides the popup in over nTimeToShow ms, keeps it nTimeToStay ms (-1: until closed) and
		/// slides it out over nTimeToHide ms.
		/// </summary>
		public void Show(string strTitle, string strContent, int nTimeToShow, int nTimeToStay, int nTimeToHide)
		{
			titleText = strTitle ?? string.Empty;
			contentText = strContent ?? string.Empty;
			nVisibleEvents = nTimeToStay;
			if (taskbarState == TaskbarStates.hidden)
				nFullHeight = Height;

			int nEvents;
			if (nTimeToShow > 10)
			{
				nEvents = Math.Max(1, Math.Min(nTimeToShow / 10, nFullHeight));
				nShowEvents = nTimeToShow / nEvents;
				nIncrementShow = Math.Max(1, nFullHeight / nEvents);
			}
			else
			{
				nShowEvents = 10;
				nIncrementShow = nFullHeight;
			}
			if (nTimeToHide > 10)
			{
				nEvents = Math.Max(1, Math.Min(nTimeToHide / 10, nFullHeight));
				nHideEvents = nTimeToHide / nEvents;
				nIncrementHide = Math.Max(1, nFullHeight / nEvents);
			}
			else
			{
				nHideEvents = 10;
				nIncrementHide = nFullHeight;
			}

			Rectangle work = Screen.GetWorkingArea(this);
			switch (taskbarState)
			{
				case TaskbarStates.hidden:
					taskbarState = TaskbarStates.appearing;
					SetBounds(work.Right - Width - 17, work.Bottom - 1, Width, 1);
					timer.Interval = nShowEvents;
					timer.Start();
					// A modal popup (ShowDialog) is already being shown; only a plain one is shown here.
					if (!Visible && !Modal)
						base.Show();
					break;
				case TaskbarStates.appearing:
					Refresh();
					break;
				case TaskbarStates.visible:
					timer.Stop();
					StartStay();
					Refresh();
					break;
				case TaskbarStates.disappearing:
					timer.Stop();
					taskbarState = TaskbarStates.visible;
					SetBounds(work.Right - Width - 17, work.Bottom - nFullHeight, Width, nFullHeight);
					StartStay();
					Refresh();
					break;
			}
		}

		private void StartStay()
		{
			if (nVisibleEvents < 0)
				return;
			timer.Interval = Math.Max(1, nVisibleEvents);
			timer.Start();
		}

		private void OnTimer(object sender, EventArgs e)
		{
			switch (taskbarState)
			{
				case TaskbarStates.appearing:
					if (Height < nFullHeight)
						SetBounds(Left, Top - nIncrementShow, Width, Math.Min(nFullHeight, Height + nIncrementShow));
					else
					{
						timer.Stop();
						Height = nFullHeight;
						taskbarState = TaskbarStates.visible;
						StartStay();
					}
					break;
				case TaskbarStates.visible:
					timer.Stop();
					if (!(KeepVisibleOnMousOver && bIsMouseOverPopup))
					{
						taskbarState = TaskbarStates.disappearing;
						timer.Interval = nHideEvents;
						timer.Start();
					}
					else
						StartStay();
					break;
				case TaskbarStates.disappearing:
					if (ReShowOnMouseOver && bIsMouseOverPopup)
					{
						taskbarState = TaskbarStates.appearing;
						timer.Interval = nShowEvents;
					}
					else if (Height > nIncrementHide)
						SetBounds(Left, Top + nIncrementHide, Width, Height - nIncrementHide);
					else
					{
						timer.Stop();
						taskbarState = TaskbarStates.hidden;
						if (Modal)
							Close();
						else
							Hide();
					}
					break;
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			bIsMouseOverPopup = true;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			bIsMouseOverPopup = ClientRectangle.Contains(PointToClient(Cursor.Position));
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// A plain popup is done once it is hidden: it closes, so its owner's Disposed handler runs.
			if (!Visible && !Modal && taskbarState == TaskbarStates.hidden && IsHandleCreated)
				BeginInvoke(new MethodInvoker(Close));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				Rectangle title = new Rectangle(12, 10, ClientSize.Width - 24, 20);
				Rectangle content = new Rectangle(12, 32, ClientSize.Width - 24, nFullHeight - 42);
				TextRenderer.DrawText(e.Graphics, titleText, bold, title, ForeColor, TextFormatFlags.EndEllipsis);
				TextRenderer.DrawText(e.Graphics, contentText, Font, content, ForeColor, TextFormatFlags.WordBreak);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
