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
        Medium = 22
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class LabelTextAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped in this stub, while Odin's LabelTextAttribute keeps it so the
        /// inspector can draw it as the member's label.
        /// </summary>
        public LabelTextAttribute(string text)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleGroupAttribute : Attribute
    {
        public TitleGroupAttribute(string title)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ButtonAttribute : Attribute
    {
        /// <summary>
        /// Each constructor here ignores its name and size, while Odin's ButtonAttribute keeps them
        /// to title and size the button it draws in the inspector.
        /// </summary>
        public ButtonAttribute()
        {
        }

        public ButtonAttribute(string name)
        {
        }

        public ButtonAttribute(ButtonSizes size)
        {
        }

        public ButtonAttribute(string name, ButtonSizes buttonSize)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a = 1f)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string memberName)
        {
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
        public PropertyOrderAttribute(float order)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group = "_DefaultHorizontalGroup")
        {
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
