/*
 * Caches one material per shader name, building it on the first Get and returning the same
 * instance afterwards. Dispose destroys every cached material and empties the cache.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
	{
		private Dictionary<string, Material> m_Materials;

		public MaterialFactory()
		{
			m_Materials = new Dictionary<string, Material>();
		}

		public Material Get(string shaderName)
		{
			if (!m_Materials.TryGetValue(shaderName, out var material))
			{
				Shader shader = Shader.Find(shaderName);
				if (shader == null)
				{
					throw new ArgumentException($"Shader not found ({shaderName})");
				}
				// A shader named "Hidden/Foo" gives a material named "PostFX - Foo". DontSave
				// keeps it out of saved scenes.
				material = new Material(shader)
				{
					name = $"PostFX - {shaderName.Substring(shaderName.LastIndexOf("/") + 1)}",
					hideFlags = HideFlags.DontSave
				};
				m_Materials.Add(shaderName, material);
			}
			return material;
		}

		public void Dispose()
		{
			foreach (KeyValuePair<string, Material> material in m_Materials)
			{
				GraphicsUtils.Destroy(material.Value);
			}
			m_Materials.Clear();
		}
	}
}
