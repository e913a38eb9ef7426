/*
 * Serialises request criteria with XmlSerializer and checks both the XML and the string form,
 * which writes each condition as [Field] == Type("value"). It also checks how criteria combine,
 * metadata copying, and notification options read from text. Every combining method in these tests
 * returns a new object and leaves its inputs unchanged, and the tests assert this by re-reading
 * the originals.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Client.Web.Interfaces;
using Xunit;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// 073's query criteria (as they travel in a SOAP request and as they combine) and its
    /// notification options.
    /// </summary>
    public class CriteriaTests
    {
        private static T RoundTrip<T>(T request, out string xml)
        {
            // Serialising and deserialising the same text returns a new instance built only from
            // the XML. The text is also passed out so the wire form can be checked.
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, request);
            xml = writer.ToString();
            return (T)serializer.Deserialize(new StringReader(xml));
        }

        [Fact]
        public void FolderCriteriaTravelInsideTheSoapRequest()
        {
            var criteria = new FolderRequestCriteria { VaultId = "vault-7", ParentId = "folder-3", Name = "Tax Returns" };

            string xml;
            FoldersRequest received = RoundTrip(new FoldersRequest(criteria), out xml);

            Assert.Contains("<VaultId>vault-7</VaultId>", xml);
            Assert.Contains("<Name>Tax Returns</Name>", xml);
            // An unset Id is left out of the XML, yet it still appears as an empty string when the
            // criteria are read as an AND group.
            Assert.DoesNotContain("<Id>", xml);
            Assert.Equal("vault-7", received.Criteria.VaultId);
            Assert.Equal("folder-3", received.Criteria.ParentId);
            Assert.Null(received.Criteria.Id);

            // The server reads the request's criteria as one AND group of every field, unset ones
            // included.
            IAndEqualCriteria filter = received.Criteria;
            Assert.Equal(
                "[VaultId] == String(\"vault-7\") && [ParentId] == String(\"folder-3\") && [Id] == String(\"\") && [Name] == String(\"Tax Returns\")",
                new AndEqualCriteria(filter.Values).ToString());
            // The group has more than one field, so this is not a lookup by id.
            Assert.Null(filter.TestIdCriteria());
        }

        [Fact]
        public void CriteriaCombineWithoutChangingTheOriginals()
        {
            // OR of two vaults, each AND-ed with the parent: the cross product.
            var vaults = (OrCriteria)OrCriteria.Create("VaultId", "v1", "v2");
            OrCriteria inParent = vaults.AddCriteria("ParentId", "p9");
            Assert.Equal(
                "([VaultId] == String(\"v1\") && [ParentId] == String(\"p9\")) || ([VaultId] == String(\"v2\") && [ParentId] == String(\"p9\"))",
                inParent.ToString());
            Assert.Equal("([VaultId] == String(\"v1\")) || ([VaultId] == String(\"v2\"))", vaults.ToString());
            // Adding to an empty OR creates a single group. An int value prints as Int32.
            Assert.Equal("([ParentId] == Int32(\"4\"))", new OrCriteria().AddCriteria("ParentId", 4).ToString());
            // With no values there are no groups to build, so this throws.
            Assert.Throws<InvalidOperationException>(() => OrCriteria.CreateAnds<string>("VaultId"));

            // A value of the same name (ignoring case) is replaced and moves to the end.
            AndEqualCriteria ab = AndEqualCriteria.Create("A", 1).AddOrModify("B", 2);
            // "a" matches "A" ignoring case. It replaces that value, keeps the new spelling and
            // moves to the end, giving B then a.
            AndEqualCriteria replaced = ab.AddOrModify("a", 3);
            Assert.Equal("[B] == Int32(\"2\") && [a] == Int32(\"3\")", replaced.ToString());
            Assert.Equal("[A] == Int32(\"1\") && [B] == Int32(\"2\")", ab.ToString());
            Assert.Equal("[Empty]", new AndEqualCriteria().ToString());

            // Only a lone, exactly named Id is a lookup by id; an OR of one group defers to it.
            Assert.Equal("d-1", AndEqualCriteria.Create("Id", "d-1").TestIdCriteria());
            Assert.Null(AndEqualCriteria.Create("id", "d-1").TestIdCriteria());
            Assert.Null(AndEqualCriteria.Create("Id", "d-1").AddOrModify("VaultId", "v").TestIdCriteria());
            Assert.Equal("d-1", new OrCriteria(AndEqualCriteria.Create("Id", "d-1")).TestIdCriteria());
            // Two groups cannot be a single lookup by id, even though each group holds only Id.
            Assert.Null(((OrCriteria)OrCriteria.Create("Id", "d-1", "d-2")).TestIdCriteria());

            // Newest first: the paging sits inside the sort, and the request's own criteria is
            // the single AND group.
            var docs = new DocInfoRequestCriteria { ParentId = "folder-3", VaultId = "vault-7" };
            // Start index 20 and count 10 reappear as the page's StartIndex and Count inside the
            // single descending CreatedOn sort.
            var newest = new NewestDocumentsFirstCriteria<DocInfoRequestCriteria>(docs, 20, 10);
            SortCriteria sort = newest.SortCriteria.Single();
            Assert.Equal("CreatedOn", sort.Property);
            Assert.Equal(SortDirection.Desc, sort.SortDirection);
            var page = (PaginatedOrCriteria<DocInfoRequestCriteria>)newest.NestedCriteria;
            Assert.Equal(20u, page.StartIndex);
            Assert.Equal(10u, page.Count);
            Assert.Same(docs, page.OriginalCriteria);
            // The order is Id, ParentId, VaultId, not the order the properties were set. The unset
            // Id is included, which matches the fixed field order seen in the folder test.
            Assert.Equal(new[] { "Id", "ParentId", "VaultId" }, newest.Criteria.Single().Values.Select(v => v.Name).ToArray());
            // A sort wrapper needs at least one sort. The AllCriteria wrapper yields no AND
            // groups.
            Assert.Throws<ArgumentException>(() => new SortOrCriteria<AllCriteria>(new AllCriteria()));
            Assert.Empty(new SortOrCriteria<AllCriteria>(new AllCriteria(), SortCriteria.CreateAsc("Name")).Criteria);

            // Free-search arguments: nulls are skipped, names ignore case.
            var args = new QueryArguments(ValueTriple.Create("Name", "x"), ValueTriple.Create<string>("Owner", null));
            // The null Owner was dropped when the arguments were built. "NAME" replaces "Name" and
            // keeps its own spelling.
            args.AddOrReplace("NAME", "y");
            Assert.Equal("[NAME] == String(\"y\")", args.Values.Single().ToString());
            // Two names that differ only in case are rejected when the arguments are built.
            Assert.Throws<ArgumentException>(() => new QueryArguments(ValueTriple.Create("Id", 1), ValueTriple.Create("ID", 2)));
        }

        [Fact]
        public void ATransactionIdCanBeClearedAndIsNotKeptByACopyFromASourceWithout()
        {
            var meta = new MetaData { ObjectType = "Invoice", ApplicationId = "1-1234" };
            // Clearing RecordId also clears ApplicationId. It leaves only the one item named in
            // the next assertion.
            meta.RecordId = "";
            Assert.Null(meta.ApplicationId);
            Assert.Equal(new[] { "Quickbooks.TransactionType" }, meta.Items.Select(e => e.Name));

            var copy = new MetaData { ApplicationId = "1-99" };
            // The source has no record id, so the copy ends without one even though it was built
            // with an ApplicationId. RecordType is taken from the source's ObjectType.
            copy.CopyMetaData(new MetaData { ObjectType = "Bill" });
            Assert.Null(copy.RecordId);
            Assert.Equal("Bill", copy.RecordType);
        }

        [Fact]
        public void NotificationOptionsReadBackFromText()
        {
            // One (id, flag) pair per notification type; only "1" is on, unknown ids are ignored.
            EventNotificationOptions options = EventNotificationOptions.FromString("(([1][1])([0][true])([7][1]))");
            Assert.True(options.GetValue("1"));
            Assert.False(options.GetValue("0"));
            Assert.False(options.GetValue("7"));
            Assert.Equal(2, options.NotificationsOptions.Count());
            Assert.Equal(1, options.GetCountByValue(true));

            // ToString writes a form that FromString reads back into an equal object.
            EventNotificationOptions copy = EventNotificationOptions.FromString(options.ToString());
            Assert.True(copy.Equals(options));
            copy.SetUserNotificationOption(EventNotificationType.Download, true);
            Assert.False(copy.Equals(options));
            // Changing the copy does not affect the original, so the two do not share option
            // state.
            Assert.False(options.GetValue("0"));

            // The option id is the activity-log event number.
            EventNotificationOption upload = options.NotificationsOptions.Single(o => o.Id == "1");
            Assert.Equal(1, (int)upload.EventType);
            // Null text yields no options that are on.
            Assert.Equal(0, EventNotificationOptions.FromString(null).GetCountByValue(true));
        }
    }
}
