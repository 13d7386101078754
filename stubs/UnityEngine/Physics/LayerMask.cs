// Stands in for Unity's LayerMask: layer names and masks. Unity's built-in layers keep their numbers; a
// project layer (from the project's settings, which are not here) gets the next free user layer (8..31)
// the first time its name is asked for.

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
        }

        int mask;

        public static implicit operator int(LayerMask m)
        {
            return m.mask;
        }

        public static implicit operator LayerMask(int m)
        {
            return new LayerMask { mask = m };
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
                return -1;
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == layerName)
                    return i;
            }
            for (int i = 8; i < names.Length; i++)
            {
                if (names[i] == null)
                {
                    names[i] = layerName;
                    return i;
                }
            }
            return -1;
        }
    }
}
