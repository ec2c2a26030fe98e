/*
 * Exercises the game scripts on the host's shop and gameplay scenes through the stub frame loop,
 * checking positions, forces, PlayerPrefs, draw records and console output. Every test starts in
 * the constructor, which resets the shared static engine state and sends Console output into the
 * test's own log. Engine, PlayerPrefs, AdsManager and Console are all static and shared, which is
 * why parallel test runs are turned off below.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tests of the scripts on the host's scenes, run by the frame loop.
public class ScriptTests
{
	private StringWriter log = new StringWriter();

	public ScriptTests()
	{
		Engine.Reset();
		// The banner starts as shown so a test can see a script hide it.
		AdsManager.bannerShown = true;
		AdsManager.interstitials = 0;
		Console.SetOut(log);
	}

	private static void Click(float x, float y)
	{
		Engine.Click = new Vector2(x, y);
		// The click frame lasts half a second, and the click is taken by the first button that
		// holds it or dropped when the frame ends.
		Engine.Frame(0.5f);
	}

	private static string Drawn(string prefix)
	{
		// Picks entries by prefix, such as "label" or "button left_", from the last event pass of
		// the last frame.
		return string.Join("; ", Engine.Drawn.Where(d => d.StartsWith(prefix)));
	}

	[Fact]
	public void AdTriggersCallEachAdOnceAndClearTheirFlags()
	{
		Host.Ads();
		foreach (var flag in new[] { "banner", "pause", "fail", "complete", "unity" })
		{
			PlayerPrefs.SetInt(flag, 1);
		}
		Engine.Frame(1);
		Assert.False(AdsManager.bannerShown);
		Engine.Frame(1);
		Assert.True(AdsManager.bannerShown);
		AdsManager.bannerShown = false;
		Engine.Frame(1);
		Assert.False(AdsManager.bannerShown);
		// With all five flags set once, four interstitials and one Unity ad after three frames
		// show that each trigger fires only once.
		Assert.Equal(4, AdsManager.interstitials);
		Assert.Equal(1, Host.Find<AdManager>().adsShown);
	}

	[Fact]
	public void RotateTurnsOneDegreeAFrameAroundY()
	{
		Host.Gameplay();
		Host.Frames(5, 0.1f);
		// Five frames of 0.1 s give 5 degrees, so the turn is one degree per frame and not scaled
		// by deltaTime, which would give 0.5.
		Assert.Equal("(0, 5, 0)", Host.Find<Rotate>().transform.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void EscapeFiresACloneAlongTheSpawnPointsForwardAxis()
	{
		Host.Gameplay();
		Engine.Frame(0.1f);
		// The first frame starts the behaviours but fires nothing, since no key is set.
		Assert.DoesNotContain(Engine.Scene, g => g.name == "Bullet(Clone)");
		Engine.Key = KeyCode.Escape;
		Engine.Frame(0.1f);
		var bullet = Engine.Scene.Single(g => g.name == "Bullet(Clone)");
		// The clone sits at the gun's (0, 1, -5), and 3000 along x is the gun's forward (1, 0, 0)
		// times 3000.
		Assert.Equal("(0, 1, -5) (3000, 0, 0)", $"{bullet.transform.position} {bullet.rigidbody.force}");
	}

	[Fact]
	public void SpriteSheetPicksTheTileFromTimeWithRowsFromTheTop()
	{
		Host.Gameplay();
		var sprite = Host.Find<SpriteTexturesim>();
		var material = sprite.renderer.material;
		Engine.Frame(3);
		Assert.Equal("(0.111, 0) (0.037, 1)", $"{material.offsets["_MainTex"]} {material.scales["_MainTex"]}");
		sprite.uvAnimationTileX = 2;
		sprite.uvAnimationTileY = 2;
		Engine.Frame(0.5f);
		Assert.Equal("(0.5, 0)", material.offsets["_MainTex"].ToString());
	}

	[Fact]
	public void SpawnerCyclesEnemiesAndPointsWhileFewerThanSix()
	{
		Host.Gameplay();
		var spawner = Host.Find<ZpmbieSpawnPoint>();
		// Skip(1) leaves out the first Enemy-tagged object, the one checked at the origin below.
		Func<string> enemies = () => string.Join(", ", GameObject.FindGameObjectsWithTag("Enemy").Skip(1).Select(e => e.name + " " + e.transform.position));
		Host.Frames(12, 0.5f);
		Assert.Equal("(0, 0, 0)", GameObject.FindGameObjectsWithTag("Enemy")[0].transform.position.ToString());
		Assert.Equal("Zombie(Clone) (10, 0, 0), Runner(Clone) (-10, 0, 5), Brute(Clone) (10, 0, 0), Zombie(Clone) (-10, 0, 5)", enemies());
		spawner.rand = 13;
		Host.Frames(18, 0.5f);
		Assert.EndsWith("(-10, 0, 5), Zombie(Clone) (-10, 0, 5)", enemies());
		// The six counted here include that object at the origin.
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void ShopStartEquipsTheFirstGunAndPlaysMusicUnlessOff()
	{
		Host.Shop();
		Engine.Frame(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("GUN0"));
		Assert.Contains("sound: menu music", log.ToString());
		Engine.Reset();
		PlayerPrefs.SetInt("Music", 0);
		Host.Shop();
		Engine.Frame(0.5f);
		// Splitting on the clip name gives two pieces when it appears only once, so the second
		// shop, with Music at 0, played nothing.
		Assert.Equal(2, log.ToString().Split("menu music").Length);
	}

	[Fact]
	public void ShopArrowsOnAScaledScreenSlideTheGunsAndHideAtTheEnds()
	{
		Screen.width = 1920;
		Screen.height = 1200;
		Host.Shop();
		var shop = Host.Find<gunselection>();
		Engine.Frame(0.5f);
		Assert.Empty(Drawn("button left_"));
		// The screen is 1.5 times the 1280 by 800 default, and 1755, 600 divided by 1.5 is 1170,
		// 400, the point the buy test clicks on the default screen.
		Click(1755, 600);
		Host.Frames(4, 0.5f);
		Assert.Equal("label 0; label WEAPON: Shotgun; label BUY FOR: $1500", Drawn("label"));
		// After four more half-second frames each gun has slid 20 to the left, so the Shotgun sits
		// at the origin.
		Assert.Equal("(-20, 0, 0) (0, 0, 0) (20, 0, 0)", string.Join(" ", shop.guns.Select(g => g.transform.position)));
		Click(150, 600);
		Host.Frames(4, 0.5f);
		Assert.Equal("(0, 0, 0) (20, 0, 0) (20, 0, 0)", string.Join(" ", shop.guns.Select(g => g.transform.position)));
	}

	[Fact]
	public void ShopBuysWithEnoughCashElseShowsTheFadingNoticeThenEquipsAndUnequips()
	{
		Host.Shop();
		Engine.Frame(0.5f);
		Click(1170, 400);
		PlayerPrefs.SetInt("Cash", 1000);
		Click(1100, 700);
		Assert.Equal(0, PlayerPrefs.GetInt("GUN1"));
		Assert.Equal("texture ifunds alpha 0.85", Drawn("texture"));
		Engine.Frame(1);
		// The notice fades from 0.85 to 0.55 over one second, which is 0.3 per second.
		Assert.Equal("texture ifunds alpha 0.55", Drawn("texture"));
		PlayerPrefs.SetInt("Cash", 5000);
		Click(1100, 700);
		// 5000 minus the Shotgun's 1500 leaves 3500, and GUN1 goes from 0 (not bought) to 1
		// (bought), then 2 (equipped), then back to 1 on the next click.
		Assert.Equal("1 3500", PlayerPrefs.GetInt("GUN1") + " " + PlayerPrefs.GetInt("Cash"));
		Assert.EndsWith("sound: buy" + Environment.NewLine, log.ToString());
		Click(1100, 700);
		Assert.Equal(2, PlayerPrefs.GetInt("GUN1"));
		Assert.EndsWith("sound: equip" + Environment.NewLine, log.ToString());
		Click(1100, 700);
		Assert.Equal(1, PlayerPrefs.GetInt("GUN1"));
	}

	[Fact]
	public void ShopEscapeLoadsMainAndPlayLoadsGamePlayAfterASecondAndTheBannerIsHiddenAgain()
	{
		Host.Shop();
		Engine.Key = KeyCode.Escape;
		// Key lasts only the first frame, at time 0.5, and Main loads on the third frame, at 1.5,
		// one second later.
		Host.Frames(2, 0.5f);
		Assert.Null(Engine.Level);
		Engine.Frame(0.5f);
		Assert.Equal("Main", Engine.Level);
		AdsManager.bannerShown = true;
		Click(100, 700);
		Engine.Frame(0.5f);
		Assert.Equal("texture bg alpha 1; texture ifunds alpha 0", Drawn("texture"));
		Assert.Equal("Main", Engine.Level);
		Engine.Frame(0.5f);
		Assert.Equal("GamePlay", Engine.Level);
		Engine.Frame(0.5f);
		Assert.False(AdsManager.bannerShown);
	}
}
