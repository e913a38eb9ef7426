/*
 * Exposes a user-association node as an employee, reading its display name, first email address
 * and administrator flag from the node's UserAssociation extension properties.
 */
using System.Linq;
using System.Net.Mail;
using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Accounting
{
	public class EmployeeEntity : EntityNode
	{
		public const string EntityName = "BelnoRen.Core.UserAssociation";

		internal EmployeeEntity(RestConnection conn, AbsolutePath uri) : base(conn, uri) { }

		internal EmployeeEntity(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node) { }

		public override string Name
		{
			get
			{
				// The return inside the loop makes the first name of any person win; with no names
				// at all, the base name is used.
				foreach (var name in Employee.PersonsList.SelectMany(p => p.NamesList))
					return name.DisplayName();

				return base.Name;
			}
		}

		public override string GetTypeName()
		{
			return "Employee";
		}

		protected UserAssociation Employee { get { return Node.EntityExProperties.BelnoRen.Core.UserAssociation; } }

		public MailAddress EmailAddress { 
			get { return Employee.PersonsList.SelectMany(p => p.GetEmailAddresses()).FirstOrDefault(); }
		}
		public bool IsAdministrator { get {return Node.EntityExProperties.BelnoRen.Core.UserAssociation.Administrator; } }
	}
}
