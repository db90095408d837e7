// Stand-in for Snarl's M_RESULT, which src/Snarl/SnarlException.cs names and no package serves.
// SnarlException only keeps the value, so no result code is listed.
namespace Snarl
{
    public enum M_RESULT
    {
    }
}
