/*
 * Builds auto-text variables for a QuickBooks object. CreateCollection fetches the object's qbXML
 * details for a QuickBooks database context. GetStandardVariables takes the first element whose
 * name ends in Ret, reads its reference number, date and a name, and composes Description,
 * WindowTitle and ScanTitle from them. Parse errors, a missing Ret element and a context that is
 * not a QuickBooks database each yield a new empty default collection. Values that are missing or
 * empty are simply not set.
 */
using System;
using System.Xml;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
	/// <summary>
	/// The standard variables of the auto text patterns for a QuickBooks list entry or transaction,
	/// read from QuickBooks' qbXML details of it: Type, RefNumber, TxnDate, Name (the customer,
	/// vendor or payee), and the texts built from them (Description, WindowTitle, ScanTitle), worded
	/// like SVSupport's "Attached to Invoice 1001 dated 1/2/2026 for Smith".
	/// </summary>
	[ServiceImplementation(ServiceLocation.Global, ServiceConfiguration.Singleton, typeof(IQBAutoTextFactory), Priority = ServiceLoadPriority.BelowNormal)]
	internal class QBAutoTextFactory : IQBAutoTextFactory
	{
		/// <summary>
		/// Tried in this order, and the first with a non-empty FullName wins: a Ret holding both
		/// CustomerRef and VendorRef takes the customer's name.
		/// </summary>
		private static readonly string[] EntityRefs = { "EntityRef", "CustomerRef", "VendorRef", "PayeeEntityRef" };

		public StandardVariableCollection GetStandardVariables(IApplicationContext ctx, string transactionType, string transactionDetails)
		{
			try
			{
				var doc = new XmlDocument();
				// Malformed XML throws here, and the catch below turns that into an empty
				// collection.
				doc.LoadXml(transactionDetails);
				XmlNode ret = FindRet(doc.DocumentElement);
				if (ret == null)
					return EmptyCollection;

				var variables = new QBStandardVariableCollection();
				string refNumber = Text(ret, "RefNumber");
				string txnDate = Text(ret, "TxnDate");
				string name = null;
				foreach (string entityRef in EntityRefs)
				{
					name = Text(ret, entityRef + "/FullName");
					if (name != null)
						break;
				}
				// A list entry has no entity ref, so its own FullName, or else its Name, is used.
				if (name == null)
					name = Text(ret, "FullName") ?? Text(ret, "Name");

				variables.Set("Type", transactionType);
				variables.Set("RefNumber", refNumber);
				variables.Set("TxnDate", txnDate);
				variables.Set("Name", name);

				// With type Invoice, RefNumber 1001 and name A, the title ends as "Invoice 1001
				// for A" and the description as "Attached to Invoice 1001 dated <short date> for
				// A". The title never carries the date.
				string title = transactionType + (refNumber != null ? " " + refNumber : string.Empty);
				string description = "Attached to " + title;
				DateTime date;
				// The date is parsed in the current culture, and a date that won't parse is left
				// out rather than failing.
				if (txnDate != null && DateTime.TryParse(txnDate, out date))
					description += " dated " + date.ToShortDateString();
				if (name != null)
				{
					description += " for " + name;
					title += " for " + name;
				}
				variables.Set("Description", description);
				variables.Set("WindowTitle", title);
				variables.Set("ScanTitle", description);
				return variables;
			}
			catch (Exception)
			{
				return EmptyCollection;
			}
		}

		public StandardVariableCollection EmptyCollection
		{
			// Each call returns a new instance, so no caller shares state with another.
			get { return new DefaultStandardVariableCollection(); }
		}

		/// <summary>
		/// Asks QuickBooks for the object's details through the company's connection.
		/// </summary>
		public StandardVariableCollection CreateCollection(IApplicationContext ctx, ItemObjectIdentifier obj)
		{
			var database = ctx as QuickBooksDatabase;
			if (database == null)
				return EmptyCollection;

			string details;
			using (var data = ServiceManager.Instance.Get<IContextDataLayer>().Create(database))
			{
				details = data.GetCustomDetails(database, obj);
			}
			// The object type's id becomes the Type variable and the start of the titles.
			return GetStandardVariables(ctx, obj.ObjectType.AsId(), details);
		}

		public string GetDisplayName(ItemObjectType type)
		{
			return type.ToString();
		}

		/// <summary>
		/// The first element named ...Ret (InvoiceRet, CustomerRet, ...) in document order.
		/// </summary>
		private static XmlNode FindRet(XmlNode node)
		{
			if (node == null)
				return null;
			// The search is depth-first in document order and includes the node passed in, so the
			// outermost matching element wins.
			if (node.NodeType == XmlNodeType.Element && node.Name.EndsWith("Ret", StringComparison.Ordinal))
				return node;
			foreach (XmlNode child in node.ChildNodes)
			{
				XmlNode found = FindRet(child);
				if (found != null)
					return found;
			}
			return null;
		}

		private static string Text(XmlNode node, string path)
		{
			XmlNode found = node.SelectSingleNode(path);
			// An empty element counts as missing, so Set skips it.
			return found == null || string.IsNullOrEmpty(found.InnerText) ? null : found.InnerText;
		}

		private class QBStandardVariableCollection : StandardVariableCollection
		{
			public void Set(string name, string value)
			{
				// A null value leaves any earlier entry of that name as it was.
				if (value != null)
					this[name] = new Variable(name, value);
			}

			public override string Description
			{
				get { return SafeGet("Description"); }
			}

			public override string WindowTitle
			{
				get { return SafeGet("WindowTitle"); }
			}

			public override string ScanTitle
			{
				get { return SafeGet("ScanTitle"); }
			}
		}
	}
}
