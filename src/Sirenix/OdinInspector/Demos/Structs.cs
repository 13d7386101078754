/*
 * Serializable int vectors whose fields Odin's HorizontalGroup lays out on one row; Vector3Int is
 * also drawn inline with 15-wide labels.
 */
using UnityEngine;

namespace Sirenix.OdinInspector.Demos
{
    [System.Serializable]
    public struct Vector2Int
    {
        [HorizontalGroup]
        public int X;
        [HorizontalGroup]
        public int Y;
    }

    [System.Serializable]
    [InlineProperty(LabelWidth = 15)]
    public struct Vector3Int
    {
        [HorizontalGroup]
        public int X;
        [HorizontalGroup]
        public int Y;
        [HorizontalGroup]
        public int Z;
    }
}
