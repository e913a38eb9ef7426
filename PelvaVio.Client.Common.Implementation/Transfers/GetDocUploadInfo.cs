/*
 * Base command that matches resumable files against their upload records and hands the result to a
 * derived class. Execute fetches an upload record for each file id, indexes the records by id,
 * then splits the files into those with a record and those without before calling the abstract
 * Execute overload. Derived classes may override OnError to see fetch failures.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	abstract public class GetDocUploadInfo : ICommandWithStatus
	{
        private ManagedResumeFileList _files;

		abstract protected void Execute(List<KeyValuePair<IManagedResumeFile, DocUpload>> associated, 
                                        List<IManagedResumeFile> unassociated);

        protected GetDocUploadInfo(ManagedResumeFileList files)
        {
            _files = files;
        }

		public void Execute(IStatusAndControl control)
		{
			List<DocUpload> infos = new List<DocUpload>();
			try
			{
                foreach (IManagedResumeFile managedResumeFile in _files)
				{
                    IManagedResumeFile file = managedResumeFile;
                    // A missing record is not an error; that file simply ends up in the
                    // unassociated list.
                    try
					{
                        infos.Add(DocUpload.FetchById(file.Id));
					}
					catch (ObjectNotFound)
					{
					}
				}
			}
			catch (Exception ex)
			{
				// Any other fetch failure hands the whole file list to OnError and then
				// propagates, so the abstract Execute is not called.
				OnError(_files, ex);
				throw;
			}

            // given the docid, create a document/file pair
			List<KeyValuePair<IManagedResumeFile, DocUpload>> associated = new List<KeyValuePair<IManagedResumeFile, DocUpload>>();
            List<IManagedResumeFile> unassociated = new List<IManagedResumeFile>();

			// first make a dictionary of all docs by their ID, for easy retrieval
			var dictionary = new Dictionary<string, DocUpload>();
			foreach(DocUpload docInfo in infos)
			{
				DocUpload info = docInfo;
				// Add throws if two fetched records share an Id, for example when the file list
				// holds the same id twice.
				dictionary.Add(info.Id, info);
			}

			// Files keep their list order in both outputs.
			foreach (IManagedResumeFile managedResumeFile in _files)
			{
			    IManagedResumeFile file = managedResumeFile;
				DocUpload info = null;
				if (!dictionary.TryGetValue(file.Id, out info))
				{
					unassociated.Add(file);
				}
				else
				{
                    associated.Add(new KeyValuePair<IManagedResumeFile, DocUpload>(file, info));
				}
			}

			Execute(associated, unassociated);
		}


		public void Dispose()
		{
		}

		protected virtual void OnError(ManagedResumeFileList list, Exception error)
		{
		}
	}
}
