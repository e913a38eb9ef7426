namespace PelvaVio.Client.DataModel.FileRouter
{
	using PelvaVio.Client.DataModel.Objects;

	/// <summary>
	/// The engagement a tagged document goes to, with the uri of its definition; a child
	/// engagement (e.g. a month of a year) is created inside its parent.
	/// </summary>
	public class EngagementInfoHierarchy
	{
		public EngagementInfoHierarchy(EngagementInfo engagement, string uri)
		{
			Engagement = engagement;
			Uri = uri;
		}

		public EngagementInfo Engagement { get; private set; }

		public string Uri { get; private set; }

		public EngagementInfoHierarchy Child { get; private set; }

		public void SetChild(EngagementInfoHierarchy child)
		{
			Child = child;
		}
	}
}
