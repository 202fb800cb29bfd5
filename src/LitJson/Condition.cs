/*
 * Declares five internal LitJson conditions, numbered from zero in the order listed.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
