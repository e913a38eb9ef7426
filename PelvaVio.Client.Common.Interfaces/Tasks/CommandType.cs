/*
 * Distinguishes upload and move commands.
 */
namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public enum CommandType
	{
		Upload = 0,
		Move = 1
	}
}
