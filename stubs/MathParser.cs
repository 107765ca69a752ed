// Stand-in for Bestcode.MathParser, the expression evaluator: the project only declares a field of this type.
namespace Bestcode.MathParser
{
    public class MathParser { }
}
