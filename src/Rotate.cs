/*
 * Spins its object one degree about its local Y axis on every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(0, 1, 0);
	}

	public virtual void Main()
	{
	}

	public Rotate()
	{
	}
}
