/*
 * Serializable array of window entries, each pairing a Renderer with its MeshFilter and a narrow
 * flag, set in the Unity inspector.
 */
using System;
using UnityEngine;

namespace Sh
{
	public class CustomizableWindowContainer : MonoBehaviour
	{
		[Serializable]
		public struct CustomizableWindowRenderer
		{
			public Renderer renderer;
			public MeshFilter meshFilter;
			public bool isNarrow;
		}
		public CustomizableWindowRenderer[] windows;
	}
}
