// Stands in for the Spine runtime: declarations only of the types the game's Spine fragments name;
// nothing in the game runs them.
namespace Spine
{
    public class Skin { }
    public class Attachment { }
    public class RegionAttachment : Attachment { }
    public class MeshAttachment : Attachment { }
    public class BoundingBoxAttachment : Attachment { }
    public class PathAttachment : Attachment { }
    public class PointAttachment : Attachment { }
    public class ClippingAttachment : Attachment { }
    public class AtlasPage { }
    public class Skeleton { }
    public class Event { }
    public class AnimationState { }
    public class ExposedList<T> : System.Collections.Generic.List<T> { }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.ScriptableObject { }
    public class SkeletonRenderer : UnityEngine.MonoBehaviour { }
    public class MeshGenerator { }
}
