/*
 * Declares a node type that passes its URI and server-message constructors straight to RestObject
 * and adds no members of its own.
 */
using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Navigation
{
    class GroupNode : RestObject
    {
        internal GroupNode(RestConnection conn, AbsolutePath uri)
            : base(conn, uri)
        {
        }

        internal GroupNode(RestConnection conn, NodeResponse.Types.Message node)
            : base(conn, node)
        {
        }
    }
}
