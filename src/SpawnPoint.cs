/*
 * While Escape is pressed, each frame spawns a copy of obj at this object's position and rotation,
 * then pushes the copy forward through its rigidbody.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnPoint : MonoBehaviour
{
	public GameObject obj;

	public virtual void Start()
	{
	}

	public virtual void OnDrawGizmosSelected()
	{
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			var go = (GameObject)UnityEngine.Object.Instantiate(obj, transform.position, transform.rotation);
			go.rigidbody.AddForce(go.transform.forward * 3000);
		}
	}

	public virtual void Main()
	{
	}
}
