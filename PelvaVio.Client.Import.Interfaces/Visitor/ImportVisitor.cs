/*
 * Drives an IClientImportVisitor over the folders of an IFolderImportProvider, which it disposes
 * along with itself. The entry points call Initialize and fetch root folders. VisitRoot unlocks
 * password-protected roots, sends client fields and passes control to VisitGeneralFolder for
 * issues and the recursive walk. Each folder entered is bracketed by StartFolder and an EndFolder
 * in a finally block, and names pass through FixPathName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Import.Interfaces.Visitor {
	public class ImportVisitor: IDisposable {
		private readonly IFolderImportProvider _dms;

		public ImportVisitor(IFolderImportProvider dms) {
			_dms = dms;
		}

		public void Dispose() {
			_dms.Dispose();
		}

		public int RootFolderCount {
			get { return _dms.RootFolderCount; }
		}

		/// <summary>
		/// Walks the template root without calling Initialize and without the hidden-folder,
		/// password and client-field steps of VisitRoot.
		/// </summary>
		public void VisitTemplate(IClientImportVisitor visitor) {
			IRootFolder template = _dms.GetTemplate();
			ImportFolderData folderData = BuildFolder(template, new string[] {});
			if (visitor.StartFolder(folderData)) {
				try {
					VisitGeneralFolder(visitor, template);
				} finally {
					visitor.EndFolder(folderData);
				}
			}
		}

		public void Visit(IClientImportVisitor visitor) {
			Visit(visitor, null);
		}

		/// <summary>
		/// Visits every root in ordinal order, asking for children only if the visitor recurses,
		/// reads documents or reads issues. A failing root is logged and skipped, and with no
		/// handler it is also reported. The handler may throw OperationCanceledException to stop
		/// the loop or OperationAbortedException to get the report anyway; any other exception from
		/// the handler propagates.
		/// </summary>
		public void Visit(IClientImportVisitor visitor, ErrorEventHandler errorHandler) {
			int count = _dms.RootFolderCount;
			visitor.Initialize(this, count);
			for (int index = 0; index < count; index++) {
				IRootFolder fld = _dms.RootFolderByOrdinal(index, visitor.RecurseSubFolders || visitor.QueryDocuments || visitor.QueryIssues);

				try {
					VisitRoot(visitor, fld);
				} catch (Exception e) {
					Logger.Error(e);
					bool report = errorHandler == null;
					try {
						if (errorHandler != null) errorHandler(this, new ErrorEventArgs(e));
					} catch (OperationCanceledException) {
						break;
					} catch (System.Data.OperationAbortedException) {
						report = true;
					}

					// fld is null when the provider returned nothing, so the ordinal is logged in
					// place of the id.
					if (report) Logger.Error(string.Format("Could not process record with ID {0}. Error: {1}", fld != null ? (object)fld.Id : index, e.Message));
				}
			}
		}

		private static readonly ILog Logger = LogManager.GetLogger();

		/// <summary>
		/// Errors are not caught here as they are in Visit. An index outside 0 to RootFolderCount-1
		/// returns false without calling Initialize.
		/// </summary>
		public bool VisitByOrdinal(IClientImportVisitor visitor, int index) {
			if (index >= 0 && index < _dms.RootFolderCount) {
				IRootFolder fld = _dms.RootFolderByOrdinal(index, visitor.RecurseSubFolders || visitor.QueryDocuments || visitor.QueryIssues);
				visitor.Initialize(this, 1);
				VisitRoot(visitor, fld);
				return true;
			}

			return false;
		}

		public void VisitOne(IClientImportVisitor visitor, string folderId) {
			visitor.Initialize(this, 1);

			IRootFolder fld = _dms.RootFolderById(folderId, visitor.RecurseSubFolders || visitor.QueryDocuments || visitor.QueryIssues);
			VisitRoot(visitor, fld);
		}

		/// <summary>
		/// A null root throws, which Visit catches per folder. If StartFolder returns false, the
		/// folder is skipped entirely, EndFolder included.
		/// </summary>
		private void VisitRoot(IClientImportVisitor visitor, IRootFolder fld) {
			if (fld == null) {
				throw new InvalidDataException("Unable to access DMS folder.");
			}

			if (fld.IsHidden && !visitor.VisitHidden)
				return;

			ImportFolderData folderData = BuildFolder(fld, new string[] {});
			if (visitor.StartFolder(folderData)) {
				try {
					if (fld.IsPasswordProtected) {
						folderData.IsPrivate = true;
						folderData.Locked = true;

						// Passwords are tried in order until one unlocks the folder. If none does,
						// folderData stays Locked, and VisitRecursive throws if the folder still
						// reports IsLocked.
						foreach (string pwd in visitor.GetPassword(folderData)) {
							if (fld.Unlock(pwd)) {
								folderData.Locked = false;
								break;
							}
						}
					}

					if (fld.FolderType == ImportFolderType.ClientFolder) {
						VisitClientFolder(visitor, fld);
					} else {
						VisitGeneralFolder(visitor, fld);
					}
				} finally {
					visitor.EndFolder(folderData);
				}
			}
		}

		private void VisitClientFolder(IClientImportVisitor visitor, IRootFolder fld) {
			if (visitor.QueryClientInfo) {
				foreach (KeyValuePair<string, object> pair in fld.Fields) {
					visitor.AddClientInfo(pair.Key, pair.Value);
				}
			}

			VisitGeneralFolder(visitor, fld);
		}

		private void VisitGeneralFolder(IClientImportVisitor visitor, IRootFolder fld) {
			if (visitor.QueryIssues) {
				foreach (IFolderIssue issue in fld.Issues) {
					visitor.AddIssue(issue.Id, issue.IssueDate, issue.IssueDesc, issue.Resolved, issue.ResolutionDate, issue.ResolutionDesc);
				}
			}


			// The walk starts with the root's fixed name as the only path element.
			VisitRecursive(visitor, new string[] { FixPathName(fld.Name, true, fld.Id) }, null, fld);
		}

		private void VisitRecursive(IClientImportVisitor visitor, string[] path, ISubFolder owner, ISubFolder fld) {

			if (visitor.RecurseSubFolders) {
				if (fld.IsLocked) {
					throw new UnauthorizedAccessException("Password Protected.  Remove password to import.");
				}

				// One subpath array per level: the parent path plus a last slot set to each
				// child's name before descending, so ["Root"] becomes ["Root", "Sub"].
				string[] subpath = new string[path.Length + 1];
				Array.Copy(path, subpath, path.Length);

				for (int subindex = 0; subindex < fld.SubFolders.Count; subindex++) {
					ISubFolder sfld = fld.SubFolders[subindex];
					if (sfld.IsHidden && !visitor.VisitHidden)
						continue;

					// The child's folder data gets its parent's path, not a path that includes
					// itself.
					ImportFolderData folderData = BuildFolder(sfld, path);
					if (visitor.StartFolder(folderData)) {
						try {
							subpath[subpath.Length - 1] = FixPathName(sfld.Name, true, sfld.Id);

							VisitRecursive(visitor, subpath, fld, sfld);
						} finally {
							visitor.EndFolder(folderData);
						}
					}
				}
			}

			// RelPath is the path of the folder that holds the document. Name is made file-system
			// compatible, while OriginalName keeps the raw name.
			if (visitor.QueryDocuments) {
				if (fld.IsLocked) {
					throw new UnauthorizedAccessException("Password Protected.  Remove password to import.");
				}

				List<IDocumentInfo> docs = fld.Documents;
				for (int index = 0; index < docs.Count; index++) {
					IDocumentInfo item = docs[index];
					if (item.IsHidden && !visitor.VisitHidden)
						continue;

					string item_id = item.Id;
					visitor.VisitDocument(
						new ImportDocumentData
						{
							Id = item_id,
							Name = FixPathName(item.Name, false, item.Id),
							DocType = item.DocType,
							RelPath = path,
							FilePath = item.FileName,
							Categories = NormalizeCategories(item.Categories),
							OriginalName = item.Name
						}
					);
				}
			}
		}

		private static ImportFolderData BuildFolder(ISubFolder fld, string[] path) {
			ImportFolderData result = new ImportFolderData
			{
				Id = fld.Id,
				Name = FixPathName(fld.Name, true, fld.Id),
				RelPath = path,
				FolderType = fld.FolderType,

				IsPrivate = fld.IsPasswordProtected,
				Locked = fld.IsPasswordProtected,
 				ExFolderType = fld.ExtFolderType,
				OriginalName = fld.Name,
			};

			// Only a root, which has an empty path, keeps its own categories; nested folders get
			// an empty array.
			if(path.Length > 0) {
				result.Categories = new string[]{};
			} else {
				result.Categories = NormalizeCategories(fld.Categories);
			}

			return result;
		}

		/// <summary>
		/// An empty name with id 7 gives "Folder (7)" or "Document (7)", and the same fallback
		/// applies when FixName returns only whitespace.
		/// </summary>
		private static string FixPathName(string name, bool isFolder, string id) {
			if (string.IsNullOrWhiteSpace(name)) {
				name = string.Format("{1} ({0})", id, isFolder ? "Folder" : "Document");
			}

 			string result = PelvaVio.Shared.BusinessObjects.FileSystemCompatibleName.FixName(name);
			if (string.IsNullOrWhiteSpace(result)) {
				result = string.Format("{1} ({0})", id, isFolder ? "Folder" : "Document");
			}

			return result;
		}

		/// <summary>
		/// Null becomes an empty array, and entries are trimmed with blanks dropped, so [" a ", ""]
		/// gives ["a"].
		/// </summary>
		private static string[] NormalizeCategories(string[] categories) {
			return ((categories ?? new string[] { })
				.Select(l => l.Trim())
				.Where(l => l.Length > 0)).ToArray();
		}
	}
}
