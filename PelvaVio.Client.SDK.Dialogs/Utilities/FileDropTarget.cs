/*
 * Makes a control accept dropped files, either as plain paths or as virtual files described by
 * FileGroupDescriptor with FileContents streams. Drags carrying the PelvaVio marker are refused.
 * On a drop, virtual files are written under a temporary directory, the owning form is disabled,
 * and FileDrop is raised with the paths. The temp directory is disposed when the handler returns,
 * so handlers must finish with those files before returning.
 */
using OutlookDropObject = PelvaVio.Client.Common.UI.Controls.OutlookDropObject;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.Dialogs.Utilities
{
	public class FileDropTarget
	{
		static readonly ILog Logger = LogManager.GetLogger();
		readonly Control _dropTarget;

		public FileDropTarget(Control dropTarget)
		{
			_dropTarget = dropTarget;
			_dropTarget.DragEnter += Do_DragEnter;
			_dropTarget.DragDrop += Do_DragDrop;
			try
			{
				_dropTarget.AllowDrop = true;
			}
			catch (Exception err)
			{
				LogManager.GetLogger().Error(err);
			}
		}

		public event EventHandler<FileDropEventArgs> FileDrop;
		/// <summary>
		/// This is a field, not an event; a handler may change Effect away from Copy during a drop
		/// to stop FileDrop from firing.
		/// </summary>
		public EventHandler<DragEventArgs> DragFiles = null;

		void Do_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// Nothing is accepted while FileDrop has no subscribers.
				if ((null != FileDrop)
					&& (e.Data.GetDataPresent(DataFormats.FileDrop)
					|| e.Data.GetDataPresent("FileGroupDescriptor"))
					&& !e.Data.GetDataPresent("PelvaVio"))
				{
					e.Effect = DragDropEffects.Copy;
					if (null != DragFiles)
					{
						DragFiles(sender, e);
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			catch (Exception err)
			{
				Logger.Error(err);
				e.Effect = DragDropEffects.None;
			}
		}

		void Do_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				Internal_DragDrop(sender, e);
			}
			catch (Exception err)
			{
				Logger.Error(err);
				e.Effect = DragDropEffects.None;
			}
		}

		void Internal_DragDrop(object sender, DragEventArgs e)
		{
			if ((null != FileDrop)
				&& (!e.Data.GetDataPresent("PelvaVio")))
			{
				e.Effect = DragDropEffects.Copy;
				if (null != DragFiles)
				{
					DragFiles(sender, e);
				}

				// The event conditions say to fire, but the DragFile event hinted
				// no thanks.
				if (e.Effect != DragDropEffects.Copy) return;

				var files = new List<string>();

				// These need to stay around while we copy the files.
				using (var temp = new IO.TempDirectory())
				{
					if (e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						var drops = e.Data.GetData(DataFormats.FileDrop) as string[];
						if (null == drops) return;
						foreach (string path in drops)
						{
							try
							{
								// Paths that don't exist as files, such as folders, are skipped.
								if (System.IO.File.Exists(path)) files.Add(path);
							}
							catch (Exception err)
							{
								Logger.Warn(err);
							}
						}
					}
					else if (e.Data.GetDataPresent("FileGroupDescriptor"))
					{
						var dataObj = new OutlookDropObject(e.Data);
						string[] fileNames = (string[])dataObj.GetData("FileGroupDescriptorW");
						System.IO.MemoryStream[] fileContents =(System.IO.MemoryStream[])dataObj.GetData("FileContents");

						// Names and streams are paired by index, stopping at the shorter array.
						for (int index = 0; index < Math.Min(fileNames.Length, fileContents.Length); index++)
						{
							// Make sure the file name is good.
							var name = System.IO.Path.GetFileName(fileNames[index]);
							// GetFileName strips any directory part and empty, "." and ".." names
							// are skipped, so every file is written directly inside its own folder
							// under the temp directory.
							if (string.IsNullOrEmpty(name) || name == "." || name == "..") continue;
							// A new GUID folder for each file keeps two dropped files with the
							// same name from overwriting each other.
							var tempDir = System.IO.Path.Combine(temp.TempPath, Guid.NewGuid().ToString());
							System.IO.Directory.CreateDirectory(tempDir);
							name = System.IO.Path.Combine(tempDir, name);

							// Copy it out to disk
							var contents = fileContents[index];
							using (var output = System.IO.File.Create(name))
							{
								contents.WriteTo(output);
								output.Flush();
							}
							files.Add(name);
						}
					}

					if (0 == files.Count) return;

					// The form's Enabled state is remembered and restored after the handler, even
					// if it throws; errors while touching the form are only logged.
					bool enabled = true;
					Form window = null;
					try
					{
						window = _dropTarget.FindForm();
						if (null != window)
						{
							enabled = window.Enabled;
							window.Enabled = false;
						}
					}
					catch (Exception err)
					{
						Logger.Warn(err);
					}

					try
					{
						FileDrop(_dropTarget, new FileDropEventArgs(files));
					}
					finally
					{
						try
						{
							if (null != window)
							{
								window.Enabled = enabled;
							}
						}
						catch (Exception err)
						{
							Logger.Warn(err);
						}
					}
				}
			}
		}
	}

	public class FileDropEventArgs : EventArgs
	{
		readonly List<string> _files;

		/// <summary>
		/// Copies the sequence, so later changes to the caller's collection don't show here;
		/// FileNames returns a new array on each call.
		/// </summary>
		internal FileDropEventArgs(IEnumerable<string> files)
		{
			_files = new List<string>(files);
		}

		public string[] FileNames { get { return _files.ToArray(); } }
	}
}
