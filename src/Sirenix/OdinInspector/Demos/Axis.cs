/*
 * Flags start at bit one, so X is 2, Y 4, Z 8.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Sirenix.OdinInspector.Demos
{
    [System.Flags]
    public enum Axis
    {
        X = 1 << 1,
        Y = 1 << 2,
        Z = 1 << 3,
    }
}
