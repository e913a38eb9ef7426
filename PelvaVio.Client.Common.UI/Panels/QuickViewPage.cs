/*
 * Shows one PDF page at a time as a bitmap rendered to the window's size, with Previous and Next
 * buttons. ShowPage is the single path: the buttons, a resize of the picture and the first showing
 * all call it. It moves _index, updates both buttons, renders a new bitmap and disposes the old
 * one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.PageInfo;

namespace PelvaVio.Client.Common.UI.Panels {
	/// <summary>
	/// Modeless large view of one page of the PDF builder, rendered to fit the window, with
	/// previous/next buttons to step through the pages.
	/// </summary>
	public class QuickViewPage : Form {
		private readonly IList<PdfPageInfo> _pages;
		private readonly PictureBox _picture;
		private readonly Button _prev;
		private readonly Button _next;
		private int _index;

		public QuickViewPage(PdfBuilderPanel owner, IList<PdfPageInfo> pages, int index) {
			_pages = pages;
			_index = index;
			Text = "Page View - BelnoRen";
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(700, 900);
			ShowInTaskbar = false;

			_picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.Gray };
			_prev = new Button { Text = "< Previous", AutoSize = true };
			_next = new Button { Text = "Next >", AutoSize = true };
			_prev.Click += delegate { ShowPage(_index - 1); };
			_next.Click += delegate { ShowPage(_index + 1); };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			// With right-to-left flow the first control added, Next, sits at the right and
			// Previous to its left.
			buttons.Controls.Add(_next);
			buttons.Controls.Add(_prev);
			Controls.Add(_picture);
			Controls.Add(buttons);

			_picture.Resize += delegate { ShowPage(_index); };
			Shown += delegate { ShowPage(_index); };
		}

		private void ShowPage(int index) {
			// An index out of range changes nothing, not even the buttons.
			if (index < 0 || index >= _pages.Count)
				return;
			_index = index;
			_prev.Enabled = index > 0;
			_next.Enabled = index < _pages.Count - 1;

			var page = _pages[index].PdfPage;
			var size = page.PageSize;
			var room = _picture.ClientSize;
			// A minimized window or a page without size keeps the current picture, and no ratio
			// divides by zero.
			if (room.Width <= 0 || room.Height <= 0 || size.Width <= 0 || size.Height <= 0)
				return;
			// The smaller ratio fits the page both ways: room 600x1200 and page 300x400 give
			// ratios 2 and 3, so scale 2 and a 600x800 bitmap.
			float scale = Math.Min(room.Width / size.Width, room.Height / size.Height);
			var old = _picture.Image;
			_picture.Image = page.ToBitmap(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
			// The old bitmap is released only after the new one is in place.
			if (old != null)
				old.Dispose();
		}

		protected override void Dispose(bool disposing) {
			// The last rendered bitmap belongs to this form and is released with it.
			if (disposing && _picture.Image != null)
				_picture.Image.Dispose();
			base.Dispose(disposing);
		}
	}
}
