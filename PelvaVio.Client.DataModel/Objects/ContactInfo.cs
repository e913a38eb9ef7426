/*
 * Flattens a Person or Organization protobuf message into editable contact fields and writes them
 * back into a builder. The private constructor splits names, email addresses and phone numbers
 * into a primary slot, fixed typed phone slots and overflow lists, creating empty placeholders
 * where nothing exists so the pass-through string properties have an object to read and write.
 * MergeTo starts from the stored source message, then replaces names, addresses, phones,
 * properties and tags with the edited values, dropping entries that fail IsValid except the
 * primary name. PhoneNumbers is a separate, lazily built grouping of the raw numbers by tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
	public class ContactInfo : ExtensibleInfo
	{
		/// <summary>
		/// Source message, kept so MergeTo can copy the fields it does not edit; its runtime type
		/// alone decides IsOrganization.
		/// </summary>
		private readonly Google.ProtocolBuffers.IMessage _entity;
		/// <summary>
		/// Cache for PhoneNumbers, built on first read from the raw list and never rebuilt, so
		/// edits to the typed phone slots do not show in it.
		/// </summary>
		private Dictionary<string, List<BelnoRen.Proto.PhoneNumber>> _phoneNumbers;

		private ContactInfo(IList<ContactName> names, IList<EmailAddress> emailAddresseses, IEnumerable<PhoneNumber> phoneNumbers, IEnumerable<Property> properties, IEnumerable<Tag> tags)
			: base(properties, tags)
		{
			OrganizationType = new List<string>();
			// With no names, an empty placeholder becomes primary; otherwise the first name is
			// primary and the rest go to OtherNames.
			PrimaryName = names.Count == 0 ? new ContactName(string.Empty) : names[0];
			OtherNames = names.Skip(1).ToList();
			// The first address is primary, or an empty placeholder when the list is empty.
			PrimaryEmailAddress = emailAddresseses.Select(e => new ContactEmailAddress(e)).FirstOrDefault()
			                      ?? new ContactEmailAddress(string.Empty);
			OtherEmailAddresses = emailAddresseses.Skip(1).Select(e => new ContactEmailAddress(e)).ToList();
			PhoneNumbersRawList = phoneNumbers;
			// Indexing a lookup with an absent key yields an empty sequence, so each
			// FirstOrDefault below falls back to a placeholder of its own type instead of
			// throwing.
			var numbers = PhoneNumbersRawList.Select(ph => new ContactPhoneNumber(ph)).ToLookup(c => c.PhoneType);
			PrimaryPhoneNumber = numbers[PhoneTypeEnumeration.PrimaryNumber].FirstOrDefault()
			                     ?? new ContactPhoneNumber(PhoneTypeEnumeration.PrimaryNumber, string.Empty);
			CellPhoneNumber = numbers[PhoneTypeEnumeration.CellNumber].FirstOrDefault()
			                  ?? new ContactPhoneNumber(PhoneTypeEnumeration.CellNumber, string.Empty);
			WorkPhoneNumber = numbers[PhoneTypeEnumeration.WorkNumber].FirstOrDefault()
			                  ?? new ContactPhoneNumber(PhoneTypeEnumeration.WorkNumber, string.Empty);
			FaxPhoneNumber = numbers[PhoneTypeEnumeration.FaxNumber].FirstOrDefault()
			                 ?? new ContactPhoneNumber(PhoneTypeEnumeration.FaxNumber, string.Empty);
			// Only numbers after the first of each defined enum type land here; for example, two
			// cell numbers and one work number leave just the second cell number. The first number
			// of any type outside the four typed slots is held by no property.
			OtherPhoneNumbers = new List<ContactPhoneNumber>(
				Enum.GetValues(typeof (PhoneTypeEnumeration)).OfType<PhoneTypeEnumeration>().SelectMany(t => numbers[t].Skip(1)));
		}

		private IEnumerable<PhoneNumber> PhoneNumbersRawList { get; set; }

		public Dictionary<string, List<PhoneNumber>> PhoneNumbers
		{
			get
			{
				if (_phoneNumbers == null)
				{
					_phoneNumbers = new Dictionary<string, List<PhoneNumber>>();
					_phoneNumbers.Add("cell_number", new List<PhoneNumber>());
					_phoneNumbers.Add("work_number", new List<PhoneNumber>());
					_phoneNumbers.Add("fax_number", new List<PhoneNumber>());
					_phoneNumbers.Add("other", new List<PhoneNumber>());

					foreach (var number in PhoneNumbersRawList)
					{
						// Tag values are compared case-sensitively. Each number goes to exactly
						// one bucket in priority order cell, work, fax, else other, so a number
						// tagged both cell and fax appears only under cell_number.
						var tags = new HashSet<string>(number.TagsList.Select(t => t.Value), StringComparer.Ordinal);

						if (tags.Contains("cell_number"))
							_phoneNumbers["cell_number"].Add(number);
						else if (tags.Contains("work_number"))
							_phoneNumbers["work_number"].Add(number);
						else if (tags.Contains("fax_number"))
							_phoneNumbers["fax_number"].Add(number);
						else
							_phoneNumbers["other"].Add(number);
					}
				}
				return _phoneNumbers;
			}
		}

		internal ContactInfo(Person person)
			: this(person.NamesList.Select(n => new ContactName(n)).ToList(), person.EmailAddressesList, person.PhoneNumbersList, person.PropertiesList, person.TagsList)
		{
			_entity = person;
		}

		internal ContactInfo(Organization organization)
			: this(organization.NamesList.Select(n => new ContactName(n)).ToList(), organization.EmailAddressesList, organization.PhoneNumbersList, organization.PropertiesList, organization.TagsList)
		{
			_entity = organization;
			// Organization types are filled only here; a Person contact keeps the empty list from
			// the private constructor.
			OrganizationType.AddRange(organization.OrganizationTypeList);
		}

		public bool IsOrganization { get { return _entity is Organization; } }

		public List<string> OrganizationType { get; private set; }

		public ContactName PrimaryName { get; set; }
		
		public List<ContactName> OtherNames { get; private set; }

		/// <summary>
		/// These setters edit the shared PrimaryName object in place; assigning PrimaryName a new
		/// object redirects them to it.
		/// </summary>
		public string DisplayName { get { return PrimaryName.DisplayName; } set { PrimaryName.DisplayName = value; } }
		public string FirstName { get { return PrimaryName.FirstName; } set { PrimaryName.FirstName = value; } }
		public string MiddleName { get { return PrimaryName.MiddleName; } set { PrimaryName.MiddleName = value; } }
		public string LastName { get { return PrimaryName.LastName; } set { PrimaryName.LastName = value; } }

		public ContactEmailAddress PrimaryEmailAddress { get; set; }

		public List<ContactEmailAddress> OtherEmailAddresses { get; private set; }

		public string EmailAddress { get { return PrimaryEmailAddress.Address; } set { PrimaryEmailAddress.Address = value; } }

		public ContactPhoneNumber PrimaryPhoneNumber { get; set; }
		
		public ContactPhoneNumber CellPhoneNumber { get; set; }

		public ContactPhoneNumber WorkPhoneNumber { get; set; }

		public ContactPhoneNumber FaxPhoneNumber { get; set; }
		
		public List<ContactPhoneNumber> OtherPhoneNumbers { get; private set; }

		public string PrimaryNumber { get { return PrimaryPhoneNumber.Number; } set { PrimaryPhoneNumber.Number = value; } }

		public string CellNumber { get { return CellPhoneNumber.Number; } set { CellPhoneNumber.Number = value; } }

		public string WorkNumber { get { return WorkPhoneNumber.Number; } set { WorkPhoneNumber.Number = value; } }

		public string FaxNumber { get { return FaxPhoneNumber.Number; } set { FaxPhoneNumber.Number = value; } }

		public string TaxIdentifier { get { return GetProperty(NamedKey.TaxIdentifierKey); } set { SetProperty(NamedKey.TaxIdentifierKey, value); } }

		public bool IsValid()
		{
			return PrimaryName.IsValid();
		}

		/// <summary>
		/// Throws for an organization contact because _entity must cast to Person. The builder is
		/// first merged with the source Person, so fields not handled here keep their source
		/// values, while each list below is cleared and rebuilt from the edited state.
		/// </summary>
		public Person.Builder MergeTo(Person.Builder builder)
		{
			if (IsOrganization)
				throw new InvalidOperationException();

			builder.MergeFrom((Person) _entity)
				.ClearProperties().AddRangeProperties(AsProperties())
				.ClearTags().AddRangeTags(AsTags())
				.ClearNames()
				.AddNames(PrimaryName.MergeTo(new PersonName.Builder()).Build())
				.AddRangeNames(OtherNames.Where(n => n.IsValid()).Select(n => n.MergeTo(new PersonName.Builder()).Build()));

			builder.ClearEmailAddresses();
			if (PrimaryEmailAddress.IsValid())
				builder.AddEmailAddresses(PrimaryEmailAddress.Build());
			builder.AddRangeEmailAddresses(OtherEmailAddresses.Where(m => m.IsValid()).Select(m => m.Build()));

			builder.ClearPhoneNumbers();

			// Typed slots go back in fixed order primary, cell, work, fax, then the overflow list,
			// so the order of the source list is not kept.
			if (PrimaryPhoneNumber.IsValid())
				builder.AddPhoneNumbers(PrimaryPhoneNumber.Build());

			if (CellPhoneNumber.IsValid())
				builder.AddPhoneNumbers(CellPhoneNumber.Build());

			if (WorkPhoneNumber.IsValid())
				builder.AddPhoneNumbers(WorkPhoneNumber.Build());

			if (FaxPhoneNumber.IsValid())
				builder.AddPhoneNumbers(FaxPhoneNumber.Build());

			builder.AddRangePhoneNumbers(OtherPhoneNumbers.Where(ph => ph.IsValid()).Select(ph => ph.Build()));

			return builder;
		}

		/// <summary>
		/// Mirrors the Person overload for organizations and additionally replaces organization
		/// types; throws when the source message is a Person.
		/// </summary>
		public Organization.Builder MergeTo(Organization.Builder builder)
		{
			if (!IsOrganization)
				throw new InvalidOperationException();

			builder.MergeFrom((Organization) _entity)
				.ClearProperties().AddRangeProperties(AsProperties())
				.ClearTags().AddRangeTags(AsTags())
				.ClearNames()
				.AddNames(PrimaryName.MergeTo(new OrganizationName.Builder()).Build())
				.AddRangeNames(OtherNames.Where(n => n.IsValid()).Select(n => n.MergeTo(new OrganizationName.Builder()).Build()));

			builder.ClearEmailAddresses();
			if (PrimaryEmailAddress.IsValid())
				builder.AddEmailAddresses(PrimaryEmailAddress.Build());
			builder.AddRangeEmailAddresses(OtherEmailAddresses.Where(m => m.IsValid()).Select(m => m.Build()));

			builder.ClearPhoneNumbers();

			if (PrimaryPhoneNumber.IsValid())
				builder.AddPhoneNumbers(PrimaryPhoneNumber.Build());

			if (CellPhoneNumber.IsValid())
				builder.AddPhoneNumbers(CellPhoneNumber.Build());

			if (WorkPhoneNumber.IsValid())
				builder.AddPhoneNumbers(WorkPhoneNumber.Build());

			if (FaxPhoneNumber.IsValid())
				builder.AddPhoneNumbers(FaxPhoneNumber.Build());

			builder.AddRangePhoneNumbers(OtherPhoneNumbers.Where(ph => ph.IsValid()).Select(ph => ph.Build()));

			// OrganizationType is a public mutable list, so whatever callers added or removed is
			// written here.
			builder.ClearOrganizationType().AddRangeOrganizationType(OrganizationType);

			return builder;
		}
	}
}
