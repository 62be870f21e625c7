// Stand-in for UnityEngine (Unity's core module), written from this game's calls:
// LayerMask and the layer-name table (Unity's built-in layers; other names get the next free index from 8 up,
// or the index the host gives them with StandIn.Layers.Name).
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		private int m_Mask;

		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		private static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			Builtins();
			StandIn.Engine.Resetting += Builtins;
		}

		private static void Builtins()
		{
			Array.Clear(s_Names, 0, s_Names.Length);
			s_Names[0] = "Default";
			s_Names[1] = "TransparentFX";
			s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water";
			s_Names[5] = "UI";
		}

		internal static void Name(int layer, string layerName)
		{
			if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException(nameof(layer));
			for (int i = 0; i < 32; i++) if (s_Names[i] == layerName) s_Names[i] = null;
			s_Names[layer] = layerName;
		}

		// A name not in the table takes the next free user layer (8..31); -1 when none is left.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < 32; i++) if (s_Names[i] == layerName) return i;
			for (int i = 8; i < 32; i++)
			{
				if (s_Names[i] == null) { s_Names[i] = layerName; return i; }
			}
			return -1;
		}

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : "";

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			if (layerNames == null) return 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}
}

namespace StandIn
{
	// The host names the project's layers at the indices the game's code expects (cleared by Engine.Reset).
	public static class Layers
	{
		public static void Name(int layer, string layerName) => UnityEngine.LayerMask.Name(layer, layerName);
	}
}
