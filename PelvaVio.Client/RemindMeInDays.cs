/*
 * Holds a day count given at construction; Execute fetches the options configuration, sets its
 * reminder interval to that count and saves it.
 */
using System.Windows.Forms;
using System.Drawing.Design;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio
{
	public class RemindMeInDays
	{
		private int _days = 0;

		public RemindMeInDays(int days)
		{
			this._days = days;
		}

		public void Execute(IStatusComplete status)
		{
			OptionsConfig options = OptionsConfig.Fetch();
			options.RemindMeInDays = this._days;
			options.Save();
		}
	}
}
