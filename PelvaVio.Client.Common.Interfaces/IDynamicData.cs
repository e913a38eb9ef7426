/*
 * A source of text read through Text; DynamicData implements it.
 */
namespace PelvaVio.Client.Common.Interfaces
{
	public interface IDynamicData
	{
		string Text { get; }
	}
}
