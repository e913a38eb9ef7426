namespace PelvaVio.Client.DataModel.FileRouter
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using BelnoRen.Core;
	using PelvaVio.Client.DataModel.Accounting;
	using PelvaVio.Client.DataModel.Navigation;
	using PelvaVio.Client.DataModel.Objects;

	/// <summary>
	/// Uploads a routed file into an engagement of a firm's client: the engagement (and its child
	/// engagement, if any) is created or updated first, then the file is written into the
	/// engagement's folder with its description and tags.
	/// </summary>
	public class TaggedDocumentUpload
	{
		private readonly FirmEntity _firm;
		private readonly ClientEntity _client;
		private readonly string _filename;
		private readonly string _description;
		private readonly EngagementInfoHierarchy _engagement;
		private readonly List<string> _tags;

		public TaggedDocumentUpload(FirmEntity firm, ClientEntity client, string filename, string description, EngagementInfoHierarchy engagement, List<string> tags)
		{
			_firm = firm;
			_client = client;
			_filename = filename;
			_description = description;
			_engagement = engagement;
			_tags = tags;
		}

		public FirmEntity Firm
		{
			get { return _firm; }
		}

		/// <summary>
		/// Throws when no engagement was chosen or when the server refuses a step.
		/// </summary>
		public FileNode UploadDocumemt()
		{
			if (_engagement == null)
				throw new InvalidOperationException("No engagement was selected for the document.");

			EntityNode target = _client.UpsertEngagement(_engagement.Engagement, _engagement.Uri);
			if (_engagement.Child != null)
				target = target.UpsertEngagement(_engagement.Child.Engagement, _engagement.Child.Uri);

			var folder = new FolderNode(target.Connection, target.DavUri);
			var props = new DocPropertyInfo(new NamedValue[0], _tags);
			var file = folder.UploadFile(ReplaceOnConflict.Replace, Path.GetFileName(_filename), _description ?? string.Empty, props);
			file.UploadVersion(_filename);
			return file;
		}
	}
}
