// Stands in for Unity's UnityEngine.Space: the frame Transform.Rotate and Translate work in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
