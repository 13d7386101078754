/*
 * Flags A 2, B 4, C 8; ALL is 14, and no member uses 1.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Sirenix.OdinInspector.Demos
{
    [System.Flags]
    public enum MyBitmaskEnum
    {
        A = 1 << 1,
        B = 1 << 2,
        C = 1 << 3,

        ALL = A | B | C,
    }
}
