/*
 * Runs a weapon shop screen. The arrow buttons slide gun models in and out with iTween. Each gun
 * has a PlayerPrefs value under "GUN" plus its index: 0 shows Buy, 1 shows Equip and 2 shows
 * selected. Buying takes the price in Amount from the "Cash" pref, and if cash is too low the
 * ifunds texture appears and fades. All layout uses a fixed 1280 by 800 space that is scaled to
 * fit the screen. Play loads GamePlay and Escape loads Main, each after a one-second coroutine
 * delay.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class gunselection : MonoBehaviour
{
	public GameObject[] guns;

	public GUIStyle Play_;

	public GUIStyle left_;

	public GUIStyle right_;

	public GUIStyle cash_;

	public GUIStyle ammount_;

	public GUIStyle gunName;

	public GUIStyle Buy_;

	public GUIStyle Equip_;

	public GUIStyle selected_;

	public int[] Amount;

	public int Swidth;

	public int Sheight;

	public int next;

	public GameObject Main_Music;

	public AudioClip buy_sound;

	public AudioClip eqp_sound;

	public Texture loading;

	public Texture bg;

	public bool load_bool;

	public Texture ifunds;

	public float alpha_;

	public virtual void Start()
	{
		iTween.MoveTo(guns[next], Vector3.zero, 2);
		// Gun 0 is set to state 2 on every start, so it opens showing the selected button.
		PlayerPrefs.SetInt("GUN" + 0, 2);
		if (PlayerPrefs.GetInt("Music", 1) == 1)
		{
			Main_Music.audio.Play();
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			StartCoroutine(loadMain());
		}
	}

	public virtual void OnGUI()
	{
		AutoResize(Swidth, Sheight);
		// Once Play is pressed, only the background is drawn until the scene load begins.
		if (load_bool)
		{
			GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), bg);
		}
		else
		{
			if (next > 0)
			{
				if (GUI.Button(new Rect(35, Sheight / 2 - 83, 156, 166), string.Empty, left_))
				{
					// The current gun slides off to the right and the previous one moves to the
					// origin, so exactly one gun sits at the centre.
					iTween.MoveTo(guns[next], new Vector3(20, 0, 0), 2);
					next--;
					iTween.MoveTo(guns[next], Vector3.zero, 2);
				}
			}

			if (next < guns.Length - 1)
			{
				if (GUI.Button(new Rect(Swidth - 156 - 35, Sheight / 2 - 83, 156, 166), string.Empty, right_))
				{
					iTween.MoveTo(guns[next], new Vector3(-20, 0, 0), 2);
					next++;
					iTween.MoveTo(guns[next], Vector3.zero, 2);
				}
			}

			GUI.Label(new Rect(35, 35, 96, 86), PlayerPrefs.GetInt("Cash", 0).ToString(), cash_);
			GUI.Label(new Rect(Swidth / 2 - 48, Sheight - 86 - 106, 96, 86), "WEAPON: " + guns[next].name, gunName);
			GUI.Label(new Rect(Swidth / 2 - 48, Sheight - 86 - 25, 96, 86), "BUY FOR: $" + Amount[next], ammount_);
			if (GUI.Button(new Rect(35, Sheight - 97 - 35, 286, 97), string.Empty, Play_))
			{
				load_bool = true;
				StartCoroutine(Load_Level());
			}

			if (PlayerPrefs.GetInt("GUN" + next, 0) == 0)
			{
				if (GUI.Button(new Rect(Swidth - 286 - 35, Sheight - 97 - 35, 286, 97), string.Empty, Buy_))
				{
					if (PlayerPrefs.GetInt("Cash", 0) >= Amount[next])
					{
						PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) - Amount[next]);
						PlayerPrefs.SetInt("GUN" + next, 1);
						if (PlayerPrefs.GetInt("Sound", 1) == 1)
						{
							audio.clip = buy_sound;
							audio.Play();
						}
					}
					else
					{
						// Setting alpha_ to 1 makes the ifunds texture fully visible, and it then
						// fades out below.
						alpha_ = 1;
					}
				}
			}

			if (PlayerPrefs.GetInt("GUN" + next, 0) == 1)
			{
				if (GUI.Button(new Rect(Swidth - 286 - 35, Sheight - 97 - 35, 286, 97), string.Empty, Equip_))
				{
					PlayerPrefs.SetInt("GUN" + next, 2);
					if (PlayerPrefs.GetInt("Sound", 1) == 1)
					{
						audio.clip = eqp_sound;
						audio.Play();
					}
				}
			}

			if (PlayerPrefs.GetInt("GUN" + next, 0) == 2)
			{
				if (GUI.Button(new Rect(Swidth - 286 - 35, Sheight - 97 - 35, 286, 97), string.Empty, selected_))
				{
					PlayerPrefs.SetInt("GUN" + next, 1);
				}
			}
		}

		// OnGUI runs several times per frame, so fading only on Repaint makes the fade happen once
		// per drawn frame. At 0.3 per second the texture takes about 3.3 seconds to vanish.
		if (alpha_ > 0 && Event.current.type == EventType.Repaint)
		{
			alpha_ -= Time.deltaTime * 0.3f;
		}

		var fadeColor = GUI.color;
		fadeColor.a = alpha_;
		GUI.color = fadeColor;
		GUI.DrawTexture(new Rect(Swidth / 2 - ifunds.width / 2, 300, ifunds.width, ifunds.height), ifunds);
		// Alpha is restored to 1 so that later GUI drawing is not faded.
		var restoredColor = GUI.color;
		restoredColor.a = 1;
		GUI.color = restoredColor;
	}

	public virtual IEnumerator Load_Level()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevelAsync("GamePlay");
		PlayerPrefs.SetInt("bannerHide", 0);
	}

	public virtual IEnumerator loadMain()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevelAsync("Main");
	}

	/// <summary>
	/// Maps coordinates laid out for screenWidth by screenHeight onto the real screen. For example,
	/// a 1920 by 1200 screen with the 1280 by 800 design gives a scale of 1.5 on both axes.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight)
	{
		// The float cast forces float division. Integer division would truncate the scale to 0 or 1.
		var scale = new Vector2(Screen.width / (float)screenWidth,
			Screen.height / (float)screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
			new Vector3(scale.x, scale.y, 1f));
	}

	public virtual void Main()
	{
	}

	public gunselection()
	{
		// This is the design resolution that every GUI rectangle in OnGUI is laid out against.
		Swidth = 1280;
		Sheight = 800;
	}
}
