// Small working replacement for the iTween plug-in: MoveTo slides an object to a point over a time,
// frame by frame; a new MoveTo on the object replaces the last.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 from;

	private Vector3 to;

	private float time;

	private float elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
		tween.elapsed = 0;
	}

	private void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		transform.position = from * (1 - elapsed / time) + to * (elapsed / time);
	}
}
