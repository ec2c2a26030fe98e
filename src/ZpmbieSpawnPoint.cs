/*
 * Spawns one random prefab from obj on start. After each Delay countdown, if fewer than six
 * objects are tagged Enemy, it spawns the next prefab in obj at the next spawn point. Both indices
 * then wrap back to zero.
 */
using System;
using UnityEngine;

[Serializable]
public class ZpmbieSpawnPoint : MonoBehaviour
{
	public GameObject[] obj;

	public float Delay;

	private float timer;

	public int rand;

	private int spawnIndex;

	public GameObject[] spawn_point;

	public virtual void Start()
	{
		var index = UnityEngine.Random.Range(0, obj.Length);
		timer = Delay;
		UnityEngine.Object.Instantiate(obj[index], gameObject.transform.position, obj[index].transform.rotation);
	}

	public virtual void Update()
	{
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			return;
		}

		if (enemies.Length < 6)
		{
			timer = Delay;
			// If rand is above 12, nothing is spawned, but both indices still advance.
			if (rand <= 12)
			{
				UnityEngine.Object.Instantiate(obj[rand], spawn_point[spawnIndex].transform.position, obj[rand].transform.rotation);
			}

			if (rand < obj.Length - 1)
			{
				rand++;
			}
			else
			{
				rand = 0;
			}

			if (spawnIndex < spawn_point.Length - 1)
			{
				spawnIndex++;
			}
			else
			{
				spawnIndex = 0;
			}
		}
	}

	public virtual void Main()
	{
	}
}
