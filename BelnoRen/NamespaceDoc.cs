namespace BelnoRen.Exceptions
{
	/// <summary>
	/// Namespace named after this assembly (BelnoRen.Exceptions.dll), which other parts import. The
	/// exceptions themselves live in BelnoRen and its facility namespaces; C# keeps a namespace
	/// only while it holds a type, hence this one.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
