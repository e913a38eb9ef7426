namespace PelvaVio.Core.Configuration
{
	/// <summary>
	/// A named setting value.
	/// </summary>
	public interface IPropertyItem
	{
		string Name { get; }

		string Value { get; }
	}
}
