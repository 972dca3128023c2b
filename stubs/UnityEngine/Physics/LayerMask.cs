// Stand-in for the engine's LayerMask (UnityEngine): a set of layers as bits, and the project's layer
// names (the engine's built-in ones, and the game's from 8 up: 1 << 8 is the ground in the scripts).
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			string[] known = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
				"Ground", "AquaticGround", "WaterMove", "FishBox", "CPU" };
			for (int i = 0; i < known.Length; i++) s_Names[i] = known[i];
		}

		int m_Mask;

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.m_Mask = intVal;
			return m;
		}

		/// The layer's number, or -1 for a name the project does not have.
		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(s_Names, layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
