/*
 * Bundles vertex, UV and color arrays with a count; passed by value, yet its arrays are
 * references, so handlers share them.
 */
using UnityEngine;

namespace Spine.Unity {
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator; // For access to the settings.
	}
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
}
