// Host program, doing Unity's part: builds the shop or gameplay scene as the inspector would fill it
// (art is blank placeholders), then runs frames and feeds keys and clicks from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		// Width and height are read only when both follow the scene name; otherwise Screen keeps
		// its 1280 by 800 field defaults.
		if (args.Length > 2)
		{
			Screen.width = int.Parse(args[1]);
			Screen.height = int.Parse(args[2]);
		}
		// Any first argument other than "shop", including a misspelt one, builds the gameplay
		// scene.
		if (args[0] == "shop")
		{
			Shop();
		}
		else
		{
			Gameplay();
		}
		string line;
		// Each line is one command: "frames N" runs N frames of 0.1 s, "key Escape" and "click X
		// Y" set input and run one frame to use it, "pref NAME N" sets a PlayerPrefs int without
		// running a frame, and "show" prints the scene; other words are ignored.
		while ((line = Console.ReadLine()) != null)
		{
			var word = line.Split(' ');
			switch (word[0])
			{
				case "frames":
					Frames(int.Parse(word[1]), 0.1f);
					break;
				case "key":
					Engine.Key = Enum.Parse<KeyCode>(word[1]);
					// The frame has to run here because Engine.Frame clears Key and Click at its
					// end, so input lasts exactly one frame.
					Engine.Frame(0.1f);
					break;
				case "click":
					Engine.Click = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
					Engine.Frame(0.1f);
					break;
				case "pref":
					PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
					break;
				case "show":
					Show();
					break;
			}
		}
	}

	public static void Frames(int count, float deltaTime)
	{
		for (var i = 0; i < count; i++)
		{
			Engine.Frame(deltaTime);
		}
	}

	public static T Find<T>() where T : Component
	{
		// Searches in scene order and returns the first component of type T; prefabs are not in
		// Engine.Scene, and First throws if nothing matches.
		return Engine.Scene.Select(g => g.GetComponent<T>()).First(c => c != null);
	}

	public static void Ads()
	{
		var ads = new GameObject("Ads");
		ads.AddComponent<myad>().UnityAds = ads.AddComponent<AdManager>();
	}

	public static void Shop()
	{
		Ads();
		var music = new GameObject("Main_Music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
		var shop = new GameObject("Shop");
		shop.AddComponent<AudioSource>();
		var script = shop.AddComponent<gunselection>();
		// Every public GUIStyle field gets a style named after itself, so each Drawn button entry
		// names the field it was drawn with.
		foreach (var field in typeof(gunselection).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
		{
			field.SetValue(script, new GUIStyle { name = field.Name });
		}
		// Prices in Amount follow the order of the guns: the Pistol at the origin is free, while
		// the Shotgun and Rifle start at x 20 and cost 1500 and 3000.
		script.guns = new[] { new GameObject("Pistol"), Point("Shotgun", 20, 0, 0), Point("Rifle", 20, 0, 0) };
		script.Amount = new[] { 0, 1500, 3000 };
		script.Main_Music = music;
		script.buy_sound = new AudioClip { name = "buy" };
		script.eqp_sound = new AudioClip { name = "equip" };
		script.bg = new Texture { name = "bg" };
		script.loading = new Texture { name = "loading" };
		script.ifunds = new Texture { name = "ifunds", width = 400, height = 100 };
	}

	public static void Gameplay()
	{
		Ads();
		var spawner = new GameObject("Spawner").AddComponent<ZpmbieSpawnPoint>();
		spawner.obj = new[] { Prefab("Zombie", "Enemy"), Prefab("Runner", "Enemy"), Prefab("Brute", "Enemy") };
		spawner.spawn_point = new[] { Point("Spawn A", 10, 0, 0), Point("Spawn B", -10, 0, 5) };
		spawner.Delay = 1;
		var bullet = Prefab("Bullet", "Untagged");
		bullet.AddComponent<Rigidbody>();
		var gun = Point("Gun", 0, 1, -5);
		// With a yaw of 90 degrees, Transform.forward is (sin 90, 0, cos 90) = (1, 0, 0), so shots
		// leave along +x.
		gun.transform.rotation.eulerAngles = new Vector3(0, 90, 0);
		gun.AddComponent<SpawnPoint>().obj = bullet;
		new GameObject("Pickup").AddComponent<Rotate>();
		var sprite = new GameObject("Sprite");
		sprite.AddComponent<Renderer>();
		sprite.AddComponent<SpriteTexturesim>();
	}

	private static GameObject Point(string name, float x, float y, float z)
	{
		var point = new GameObject(name);
		point.transform.position = new Vector3(x, y, z);
		return point;
	}

	// A prefab only fills a field: it is not in the scene, so it is neither run nor found by tag.
	private static GameObject Prefab(string name, string tag)
	{
		var prefab = new GameObject(name) { tag = tag };
		// The GameObject constructor always adds the object to Engine.Scene, so the prefab is
		// taken back out here.
		Engine.Scene.Remove(prefab);
		return prefab;
	}

	private static void Show()
	{
		foreach (var g in Engine.Scene)
		{
			var text = $"{g.name} [{g.tag}] at {g.transform.position} turned {g.transform.rotation.eulerAngles}";
			if (g.rigidbody != null)
			{
				text += " force " + g.rigidbody.force;
			}
			var material = g.GetComponent<Renderer>()?.material;
			if (material?.offsets.Count > 0)
			{
				text += $" offset {material.offsets["_MainTex"]} scale {material.scales["_MainTex"]}";
			}
			Console.WriteLine(text);
		}
		// Drawn keeps only the last event pass of the last frame, because Frame clears it before
		// each event type.
		Console.WriteLine("drawn: " + string.Join("; ", Engine.Drawn));
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.Ints.Select(p => p.Key + "=" + p.Value)));
	}
}
