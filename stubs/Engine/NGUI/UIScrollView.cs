// Stand-in for NGUI's UIScrollView and UICenterOnChild (the UI kit is not available here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	/// <summary>Called when a drag of this view ends (here: when UICenterOnChild.CenterOn has moved it).</summary>
	public OnDragNotification onDragFinished;

	public Vector3 currentMomentum = Vector3.zero;

	/// <summary>Back to the start of the content: any momentum stops.</summary>
	public void ResetPosition()
	{
		currentMomentum = Vector3.zero;
	}

	/// <summary>No bounds are cached here, so there is nothing to recompute.</summary>
	public void InvalidateBounds()
	{
	}
}

public class UICenterOnChild : MonoBehaviour
{
	UIScrollView mScrollView;

	/// <summary>The child the scroll view is centred on.</summary>
	public GameObject centeredObject { get; private set; }

	void OnEnable()
	{
		if (transform.childCount > 0)
			centeredObject = FirstActiveChild();
		mScrollView = GetComponentInParent<UIScrollView>();
		if (mScrollView != null && mScrollView.onDragFinished == null)
			mScrollView.onDragFinished = OnDragFinished;
	}

	// After a drag the view rests on a child: keep the centred one while it is still ours.
	void OnDragFinished()
	{
		if (this == null || !enabled) return;
		if (centeredObject == null || centeredObject.transform.parent != transform)
			centeredObject = FirstActiveChild();
	}

	/// <summary>Drags the scroll view until target is centred, then ends the drag.</summary>
	public void CenterOn(Transform target)
	{
		centeredObject = target != null ? target.gameObject : null;
		if (mScrollView == null) mScrollView = GetComponentInParent<UIScrollView>();
		if (mScrollView != null && mScrollView.onDragFinished != null)
			mScrollView.onDragFinished();
	}

	GameObject FirstActiveChild()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject child = transform.GetChild(i).gameObject;
			if (child.activeSelf) return child;
		}
		return null;
	}
}
