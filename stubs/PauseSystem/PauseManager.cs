// Stand-in for the pause system's PauseManager (namespace pssystem): startPause disables the Behaviours
// under the objects added with addParentObject, less those under the objects named with addNotObject;
// endPause enables again the ones it disabled and forgets the objects added.
using System.Collections.Generic;
using UnityEngine;

namespace pssystem
{
	/// <summary>
	/// Stops, on startPause, each enabled Behaviour under the added parents except itself and those
	/// kept by addNotObject (under a named object up to the root, or of that type name, or anything
	/// under the root when the name is empty); endPause re-enables only those and clears every
	/// list.
	/// </summary>
	public class PauseManager : MonoBehaviour
	{
		private readonly List<GameObject> mParents = new List<GameObject>();
		private readonly List<GameObject> mNotRoots = new List<GameObject>();
		private readonly List<string> mNotNames = new List<string>();
		private readonly List<Behaviour> mPaused = new List<Behaviour>();
		private bool mIsPause;

		public bool IsPause
		{
			get { return mIsPause; }
		}

		/// <summary>止める対象を加える（name が空なら parent 自身、あれば parent 以下のその名前のオブジェクト）</summary>
		public void addParentObject(GameObject parent, string name)
		{
			GameObject obj = FindObject(parent, name);
			if (obj != null && !mParents.Contains(obj))
			{
				mParents.Add(obj);
			}
		}

		/// <summary>parent 以下で止めないものを加える（その名前のオブジェクト以下、またはその名前の型の Behaviour）</summary>
		public void addNotObject(GameObject parent, string name)
		{
			if (parent == null)
			{
				return;
			}
			mNotRoots.Add(parent);
			mNotNames.Add(name ?? string.Empty);
		}

		public void startPause()
		{
			foreach (GameObject parent in mParents)
			{
				if (parent == null)
				{
					continue;
				}
				foreach (Behaviour behaviour in parent.GetComponentsInChildren<Behaviour>(true))
				{
					if (behaviour == this || !behaviour.enabled || IsKept(behaviour))
					{
						continue;
					}
					behaviour.enabled = false;
					mPaused.Add(behaviour);
				}
			}
			mIsPause = true;
		}

		public void endPause()
		{
			foreach (Behaviour behaviour in mPaused)
			{
				if (behaviour != null)
				{
					behaviour.enabled = true;
				}
			}
			mPaused.Clear();
			mParents.Clear();
			mNotRoots.Clear();
			mNotNames.Clear();
			mIsPause = false;
		}

		private bool IsKept(Behaviour behaviour)
		{
			for (int i = 0; i < mNotRoots.Count; i++)
			{
				GameObject root = mNotRoots[i];
				string name = mNotNames[i];
				if (root == null)
				{
					continue;
				}
				// root まで親をたどり、途中に name のオブジェクトがあれば止めない
				bool named = name.Length == 0 || behaviour.GetType().Name == name;
				for (Transform t = behaviour.transform; t != null; t = t.parent)
				{
					named = named || t.name == name;
					if (t == root.transform)
					{
						if (named)
						{
							return true;
						}
						break;
					}
				}
			}
			return false;
		}

		private static GameObject FindObject(GameObject parent, string name)
		{
			if (parent == null || string.IsNullOrEmpty(name))
			{
				return parent;
			}
			foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
			{
				if (t.name == name)
				{
					return t.gameObject;
				}
			}
			return null;
		}
	}
}
