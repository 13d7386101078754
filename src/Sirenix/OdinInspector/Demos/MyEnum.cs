/*
 * Ten plain members valued zero through nine; FirstNameIsReallyLong is the default.
 */
namespace Sirenix.OdinInspector.Demos
{
    public enum MyEnum
    {
        FirstNameIsReallyLong,
        Second,
        Third,
        Fourth,
        FifthIsAlsoKindOfLong,
        SixthSense,
        Seventh,
        Eighth,
        Ninth,
        Tenth
    }
}
