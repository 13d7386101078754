/*
 * Serializable pair of floats X and Y that Unity can store in fields.
 */
using UnityEngine;
using System;

namespace Sirenix.OdinInspector.Demos
{
    [Serializable]
    public struct MyStruct
    {
        public float X;
        public float Y;
    }
}
