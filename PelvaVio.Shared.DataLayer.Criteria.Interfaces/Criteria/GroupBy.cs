/*
 * Stores field names to group by and returns the caller's array unchanged.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.Criteria
{
	public class GroupBy
	{

		string[] _fields;
		public GroupBy(params string[] fields) {
			_fields = fields;
		}
		public string[] Fields {
			get { return _fields; }
		}
	}
}
