/*
 * Provides a COM-visible, fixed-width Windows Forms toolbar control that starts with a
 * StartupToolbar placeholder. The first call to Unlock or OpenToolbar swaps in a real toolbar
 * panel taken from a PelvaVioDomain. Color and gradient settings made before that are stored by
 * the placeholder and replayed onto the real panel, which is then docked to fill the control.
 * Disposing the control disposes the domain.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK
{	
	[
	ComVisible(true),
	Guid("FAD6A383-54C8-4824-927F-E72F264292E1"),
	ProgId("BelnoRen.Toolbar.1"),
	ClassInterface(ClassInterfaceType.AutoDual)
	]
	public class BelnoRenToolbar : UserControl, ICustomToolbar
	{
		PelvaVioDomain _domain;
		ICustomToolbar _tbPanel;
		ICustomToolbar ToolbarPanel { get { return _tbPanel; } }

		private System.ComponentModel.IContainer components = null; 

		/// <summary>
		/// Acts only while the placeholder is still in place, so later calls do nothing. On any
		/// failure, including a panel that is not a Control, the placeholder is restored, so the
		/// next Unlock or OpenToolbar tries again.
		/// </summary>
		private void ConnectToolbar()
		{
			if (_tbPanel is StartupToolbar)
			{
				StartupToolbar startup = (StartupToolbar)_tbPanel;

				try
				{
					_domain = new PelvaVioDomain();
					_tbPanel = _domain.Create<ICustomToolbar>();

					// Replays the color and gradient values set on the placeholder before the
					// panel is added to the control.
					startup.Configure(_tbPanel);

					Control tbPanel = (Control)_tbPanel;

					tbPanel.Dock = DockStyle.Fill;
					tbPanel.Location = new Point(0, 0);
					tbPanel.Name = "_tbPanel";
					tbPanel.Size = new System.Drawing.Size(58, 336);
					tbPanel.TabIndex = 0;
					Controls.Add(tbPanel);
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.ToString());
					_tbPanel = startup;
				}
			}

		}

		public BelnoRenToolbar()
		{
			InitializeComponent();

			// Sets the base color directly because the BackColor override below ignores
			// assignments.
			base.BackColor = SystemColors.ControlDark;

			_tbPanel = new StartupToolbar();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { /* Don't allow it to be set via the control container */ }
		}

		#region ICustomToolbar Members

		[DispId(458753)]
		public bool BackgroundGradient
		{
			get { return ToolbarPanel.BackgroundGradient; }
			set { ToolbarPanel.BackgroundGradient = value; }
		}

		[DispId(458754)]
		public int BackgroundColor
		{
			get { return ToolbarPanel.BackgroundColor; }
			set { ToolbarPanel.BackgroundColor = value; }
		}

		[DispId(458755)]
		public int BackgroundGradientColor
		{
			get { return ToolbarPanel.BackgroundGradientColor; }
			set { ToolbarPanel.BackgroundGradientColor = value; }
		}

		[DispId(458756)]
		public void Unlock(string clientId)
		{
			ConnectToolbar();
			ToolbarPanel.Unlock(clientId);
		}

		[DispId(458757)]
		public IApplicationContext OpenToolbar(string applicationType, string applicationId, string title)
		{
			ConnectToolbar();
			return ToolbarPanel.OpenToolbar(applicationType, applicationId, title);
		}

		#endregion

		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);

			// The domain reference is cleared before disposal, so a second Dispose call finds null
			// and does nothing.
			if (disposing)
			{
				PelvaVioDomain domain = _domain;
				_domain = null;
				if (domain != null)
					domain.Dispose();
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Toolbar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(58, 9999);
			this.MinimumSize = new System.Drawing.Size(58, 50);
			this.Size = new System.Drawing.Size(58, 400);
			this.Name = "Toolbar";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
