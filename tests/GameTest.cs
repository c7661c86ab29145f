using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes through the frame loop with the user's commands. A test fails when
/// the loop printed an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly Commands game = new Commands(TextWriter.Null);

	/// <summary>Starts the scene with a saved game of these keys and values.</summary>
	protected void Start(int scene, params object[] prefs)
	{
		PlayerPrefs.All.Clear();
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.All[(string)prefs[i]] = prefs[i + 1];
		game.Start(scene);
	}

	/// <summary>The menu once the splash is over.</summary>
	protected void Menu(params object[] prefs)
	{
		Start(0, prefs);
		game.Wait(3.5f);
	}

	public void Dispose() { Assert.Empty(Host.exceptions); }

	protected static GameObject Obj(string name) { return Commands.Find(name, false); }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static Transform Player { get { return Obj("player").transform; } }
	protected static string Clip(string name) { return Get<tk2dAnimatedSprite>(name).CurrentClip.name; }

	/// <summary>Puts the player there, at rest.</summary>
	protected static void PlaceAt(float x, float y = 0.13f)
	{
		Player.position = new Vector3(x, y, 0);
		Get<PlataformMove>("player").initializeMove();
	}

	/// <summary>Gives the player the item of a box, as the box does, and uses it.</summary>
	protected GameObject UseItem(string box, float lifeTime = 0)
	{
		ItemBox itemBox = Get<ItemBox>(box);
		if (lifeTime > 0) itemBox.itemPrefab.GetComponent<ItemBase>().lifeTime = lifeTime;
		Get<PlayerItem>("player").addItem(itemBox.itemPrefab, ItensProvider.getItemName(itemBox.item));
		game.Run("tap itemButton");
		return Obj(itemBox.itemPrefab.name + "(Clone)");
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}

	protected void WaitUntil(Func<bool> condition, float seconds = 10)
	{
		for (float t = 0; !condition(); t += Commands.Frame) {
			Assert.True(t < seconds, "timed out");
			game.Wait(Commands.Frame);
		}
	}
}
