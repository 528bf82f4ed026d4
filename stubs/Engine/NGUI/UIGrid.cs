// Stand-in for NGUI's UIGrid and BetterList (the UI kit is not available here).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	/// <summary>Set to lay the children out again at the next Update.</summary>
	public bool repositionNow;

	/// <summary>Lays the children out; nothing here has a size, so only the request is cleared.</summary>
	public void Reposition()
	{
		repositionNow = false;
	}

	void Update()
	{
		if (repositionNow) Reposition();
	}

	/// <summary>Makes trans a child of the grid at that index (clamped to the children there are).</summary>
	public void AddChild(Transform trans, int index)
	{
		if (trans == null) return;
		if (trans.parent != transform) trans.parent = transform;
		trans.SetSiblingIndex(Mathf.Clamp(index, 0, transform.childCount - 1));
		repositionNow = true;
	}

	/// <summary>A new list of the grid's children, in child order.</summary>
	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			list.Add(transform.GetChild(i));
		return list;
	}
}

public class BetterList<T>
{
	readonly List<T> mItems = new List<T>();

	public int size { get { return mItems.Count; } }

	public T this[int i]
	{
		get { return mItems[i]; }
		set { mItems[i] = value; }
	}

	public void Add(T item)
	{
		mItems.Add(item);
	}

	public bool Remove(T item)
	{
		return mItems.Remove(item);
	}

	/// <summary>Empties the list.</summary>
	public void Release()
	{
		mItems.Clear();
	}
}
