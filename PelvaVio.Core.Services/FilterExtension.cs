/*
 * Extension predicate for Unpack, which skips archive entries it returns true for.
 */
namespace PelvaVio.Core.Services
{
    public delegate bool FilterExtension(string extension);
}
