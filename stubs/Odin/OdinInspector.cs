// Stands in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes the game carries,
// which only shape the editor and do nothing here, and SerializedMonoBehaviour.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>A MonoBehaviour whose fields Odin serializes (bool[,] and the like); a plain one here.</summary>
    public class SerializedMonoBehaviour : MonoBehaviour
    {
    }

    public enum ButtonSizes
    {
        Small = 0,
        Medium = 22,
        Large = 31,
        Gigantic = 62
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LabelTextAttribute : Attribute
    {
        public string Text;

        public LabelTextAttribute(string text)
        {
            Text = text;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleGroupAttribute : Attribute
    {
        public string Title;

        public TitleGroupAttribute(string title)
        {
            Title = title;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ButtonAttribute : Attribute
    {
        public string Name;
        public int ButtonHeight;

        public ButtonAttribute()
        {
        }

        public ButtonAttribute(string name)
        {
            Name = name;
        }

        public ButtonAttribute(ButtonSizes size)
        {
            ButtonHeight = (int)size;
        }

        public ButtonAttribute(string name, ButtonSizes buttonSize)
        {
            Name = name;
            ButtonHeight = (int)buttonSize;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class GUIColorAttribute : Attribute
    {
        public Color Color;

        public GUIColorAttribute(float r, float g, float b, float a = 1f)
        {
            Color = new Color(r, g, b, a);
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string MemberName;

        public ShowIfAttribute(string memberName)
        {
            MemberName = memberName;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ListDrawerSettingsAttribute : Attribute
    {
        public int NumberOfItemsPerPage;
        public string ListElementLabelName;
        public bool ShowIndexLabels;
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class PropertyOrderAttribute : Attribute
    {
        public float Order;

        public PropertyOrderAttribute(float order)
        {
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HorizontalGroupAttribute : Attribute
    {
        public string GroupId;

        public HorizontalGroupAttribute(string group = "_DefaultHorizontalGroup")
        {
            GroupId = group;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InlinePropertyAttribute : Attribute
    {
        public int LabelWidth;
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FolderPathAttribute : Attribute
    {
    }
}

namespace Sirenix.Serialization
{
    /// <summary>Marks a field for Odin's serializer (which the game imports the namespace of); nothing here.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
