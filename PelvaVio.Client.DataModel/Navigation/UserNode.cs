/*
 * Declares a node type that, like the group node, only forwards its two constructors to RestObject
 * and adds nothing.
 */
using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Navigation
{
    class UserNode : RestObject
    {
        internal UserNode(RestConnection conn, AbsolutePath uri)
            : base(conn, uri)
        {
        }

        internal UserNode(RestConnection conn, NodeResponse.Types.Message node)
            : base(conn, node)
        {
        }
    }
}
