/*
 * Builds a wizard folder template that mirrors the folder tree under a chosen disk path.
 * ChangePath walks the top-level folders and AddFolderNames recurses below them, both counting
 * through IncreaseFolderCount. The built tree replaces Template only if the walk finishes without
 * throwing.
 */
using System;
using System.IO;
using System.Linq;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.GettingStarted
{
	public class FolderTemplateInfo : WizardTemplateInfo
	{
		#region Members
		private static readonly ILog Logger = LogManager.GetLogger();
		private const int MaxFolders = 100;
		private string _path;
		private int _numFolders; 
		#endregion

		#region Properties
		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}
		#endregion
		
		#region Constructors
		public FolderTemplateInfo()
		{
			Path = "";
			this.Template = new TemplateItem("");
		}

		public FolderTemplateInfo(string path)
			: this()
		{
			this._path = path;
		}
		#endregion
		#region Public

		/// <summary>
		/// This method is used to change the path to the folder and build up the template from that
		/// </summary>
		public bool ChangePath(string path)
		{
			_numFolders = 0;
			var newTemplate = new TemplateItem("");
			var dirInfo = new DirectoryInfo(System.IO.Path.GetFullPath(path));

			foreach (var dir in dirInfo.GetDirectories())
			{
				IncreaseFolderCount();
				newTemplate.Folders.Add(new WizardTemplateItem(dir.Name));
				TemplateItem currentFolder = newTemplate.Folders[newTemplate.Folders.Count - 1];
				AddFolderNames(dir, currentFolder);
			}

			// Only an empty top level gives zero here, because every nested folder sits under some
			// top-level one. Access errors on the chosen folder itself are not caught here and
			// propagate to the caller.
			if (_numFolders == 0)
			{
				throw new Exception(string.Format("Either no folders detected, or you do not have access to all folders, in {0}.\r\rPlease select a different folder.", System.IO.Path.GetFullPath(path)));
            }

			Template = newTemplate;
			return true;
		}

		#endregion
		#region Private

		private void AddFolderNames(DirectoryInfo dirInfo, TemplateItem templateItem)
		{
			try
			{
				foreach (var dir in dirInfo.GetDirectories())
				{
					IncreaseFolderCount();
					templateItem.Folders.Add(new TemplateItem(dir.Name));
					// An access-denied error at this level is logged and ends this level's loop,
					// keeping the folders already added. A child is only recursed into when it has
					// subfolders of its own.
					if (dir.GetDirectories().Length > 0)
					{
                        TemplateItem currentFolder = templateItem.Folders[templateItem.Folders.Count - 1];
                        AddFolderNames(dir, currentFolder);
					}
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				Logger.Warn(ex.ToString());
			}
		}

		private void IncreaseFolderCount()
		{
			_numFolders++;
			// The check runs after the increment, so the 100th folder throws and a template holds
			// at most 99.
			if (_numFolders >= MaxFolders)
				throw new Exception("Too many folders were detected.  Please select a different folder.");
		}
		#endregion
	}
}
