// Stand-in of the Beebyte Obfuscator's attributes: nothing is obfuscated here, so they only mark.
namespace Beebyte.Obfuscator
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class SkipRenameAttribute : System.Attribute { }
}
