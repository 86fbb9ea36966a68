namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Enables extension methods on a framework that lacks this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class ExtensionAttribute : Attribute
    {
    }
}
