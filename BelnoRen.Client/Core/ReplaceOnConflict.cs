// Written for this project (the BelnoRen client SDK did not come with the parts): what the server
// does when a created, moved or copied item meets an item of the same name.
namespace BelnoRen.Core
{
    public enum ReplaceOnConflict
    {
        /// <summary>The request fails (the item already exists).</summary>
        Fail = 0,
        /// <summary>The existing item is replaced (a file gets a new version).</summary>
        Replace = 1,
    }
}
