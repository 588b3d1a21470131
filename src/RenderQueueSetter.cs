/*
 * Applies renderQueue to this object's renderer material on Awake, and again on any frame where it
 * differs from the cached PrerenderQueue, so inspector edits take effect live.
 */
using UnityEngine;

public class RenderQueueSetter : MonoBehaviour
{

	public int renderQueue;
	private int PrerenderQueue;

	public void Awake()
	{

		PrerenderQueue = renderQueue;
		gameObject.GetComponent<Renderer>().material.renderQueue = renderQueue;

	}

	void Update()
	{
		if (PrerenderQueue != renderQueue)
		{
			PrerenderQueue = renderQueue;
			gameObject.GetComponent<Renderer>().material.renderQueue = renderQueue;
		}
	}
}
