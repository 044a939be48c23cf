/*
 * Keeps copies of prefabs for reuse instead of creating and destroying them. AddPoolElement makes
 * count inactive copies of a prefab up front. Push takes a copy of the given prefab out of the pool
 * (making a new one when none is left), detached, active and shaped like the prefab again; Pull
 * puts a copy back under the pool, inactive, together with any pooled copies placed under it (the
 * obstacles and buildings of a terrain part). Restart puts every copy in use back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPool : MonoBehaviour
{
	[Serializable]
	public class PoolElement
	{
		public Transform obj;
		public int count;
	}

	public static ObjectsPool Instance { get; private set; }

	private readonly Dictionary<Transform, Stack<Transform>> free = new Dictionary<Transform, Stack<Transform>>();
	private readonly Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();
	private readonly List<Transform> used = new List<Transform>();

	void Awake()
	{
		Instance = this;
	}

	public void AddPoolElement(PoolElement element)
	{
		for (int i = 0; i != element.count; i++)
		{
			Transform copy = Create(element.obj);
			PutBack(copy);
		}
	}

	public void Restart()
	{
		while (used.Count > 0)
		{
			Pull(used[0]);
		}
	}

	public static Transform Push(Transform prefab)
	{
		Stack<Transform> copies = Instance.FreeCopies(prefab);
		Transform copy = copies.Count > 0 ? copies.Pop() : Instance.Create(prefab);

		copy.parent = null;
		copy.localScale = prefab.localScale;
		RestoreActivity(copy, prefab);
		copy.gameObject.SetActive(true);
		Instance.used.Add(copy);
		return copy;
	}

	public static Transform Push(Transform prefab, Vector3 position, Quaternion rotation)
	{
		Transform copy = Push(prefab);
		copy.position = position;
		copy.rotation = rotation;
		return copy;
	}

	public static void Pull(Transform copy)
	{
		if (!Instance.used.Remove(copy))
		{
			copy.gameObject.SetActive(false);
			return;
		}

		foreach (Transform other in Instance.used.ToArray())
		{
			if (IsUnder(other, copy))
			{
				Pull(other);
			}
		}
		Instance.PutBack(copy);
	}

	private Stack<Transform> FreeCopies(Transform prefab)
	{
		Stack<Transform> copies;
		if (!free.TryGetValue(prefab, out copies))
		{
			copies = new Stack<Transform>();
			free[prefab] = copies;
		}
		return copies;
	}

	private Transform Create(Transform prefab)
	{
		Transform copy = Instantiate(prefab);
		prefabs[copy] = prefab;
		return copy;
	}

	private void PutBack(Transform copy)
	{
		copy.gameObject.SetActive(false);
		copy.parent = transform;
		FreeCopies(prefabs[copy]).Push(copy);
	}

	private static bool IsUnder(Transform child, Transform ancestor)
	{
		for (Transform t = child.parent; t != null; t = t.parent)
		{
			if (t == ancestor)
			{
				return true;
			}
		}
		return false;
	}

	// Gives every object below copy the active state it has in the prefab, showing again what
	// was hidden while the copy was in use.
	private static void RestoreActivity(Transform copy, Transform prefab)
	{
		for (int i = 0; i < copy.childCount && i < prefab.childCount; i++)
		{
			copy.GetChild(i).gameObject.SetActive(prefab.GetChild(i).gameObject.activeSelf);
			RestoreActivity(copy.GetChild(i), prefab.GetChild(i));
		}
	}
}
