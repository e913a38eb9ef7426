/*
 * Represents the top of the navigation tree at a fixed path. It lists the accounts beneath it and
 * looks up a single account by its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Navigation
{
    public class NavigationRoot : RestObject
    {
        public static readonly AbsolutePath RootPath = new AbsolutePath("/nodes/pth");

        internal NavigationRoot(RestConnection conn)
            : base(conn, RootPath)
        {

        }
        internal NavigationRoot(RestConnection conn, NodeResponse.Types.Message node)
            : base(conn, node)
        {

        }


        public IEnumerable<AccountNode> GetAccounts(bool cached = true)
        {
            return GetEnumerator<AccountNode>(cached);
        }

        public AccountNode GetAccountById(string accountId)
        {
            // Matches Id exactly with an ordinal comparison over the cached account listing. The
            // first match wins, and no match throws ObjectNotFound instead of returning null.
            AccountNode node = (from a in GetAccounts(true)
                              where StringComparer.Ordinal.Equals(a.Id, accountId)
                              select a).FirstOrDefault();
            if (node == null)
            {
                throw new BelnoRen.ObjectNotFound();
            }
            return node;
        }
    }
}
