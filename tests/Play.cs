// Plays lines through the player as a user would, and reads what the scene shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts' events and PlayerPrefs are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	public const string Stroke = "touch 500 500\nmove 600 600\nlift";
	public static StringWriter Output;

	/// <summary>
	/// A new player at the main menu with nothing remembered, after the lines are played.
	/// </summary>
	public static Player Menu(params string[] lines) {
		PlayerPrefs.DeleteAll();
		Output = new StringWriter();
		Console.SetOut(Output);
		return new Player().Lines(lines);
	}

	public static Player Map(params string[] lines) {
		return Menu("tap MAP B").Lines(lines);
	}

	/// <summary>
	/// Plays each line; an argument may hold several, one a row.
	/// </summary>
	public static Player Lines(this Player player, params string[] lines) {
		foreach (string line in lines.SelectMany(each => each.Split('\n'))) {
			player.Run(line);
		}
		return player;
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	/// <summary>
	/// The component of that type on an active object of that name.
	/// </summary>
	public static T Get<T>(string name) where T : Component {
		return All<T>().First(each => each.gameObject.name == name);
	}

	public static string Text(string name) {
		return Get<Text>(name).text;
	}

	public static string Label(string button) {
		return Get<Button>(button).transform.GetChild(0).GetComponent<Text>().text;
	}

	public static bool Interactable(string button) {
		return Get<Button>(button).interactable;
	}

	/// <summary>
	/// The sprite an image shows, whether the image is active or not.
	/// </summary>
	public static string Sprite(string image) {
		return Engine.Objects().Select(each => each.GetComponent<Image>()).First(each => each != null && each.gameObject.name == image).overrideSprite.name;
	}

	/// <summary>
	/// How many active objects have that name.
	/// </summary>
	public static int Active(string name) {
		return Engine.Objects().Count(each => each.name == name && each.activeInHierarchy);
	}

	public static T[] All<T>() where T : Component {
		return Engine.Objects().Where(each => each.activeInHierarchy).Select(each => each.GetComponent<T>()).Where(each => each != null).ToArray();
	}

	/// <summary>
	/// The drawn paths, numbered from 1; the templates are 0.
	/// </summary>
	public static DrawingPath[] Paths() {
		return All<DrawingPath>().Where(path => path.pathNumber > 0).OrderBy(path => path.pathNumber).ToArray();
	}

	public static void At(float x, float y, Vector3 position) {
		Assert.Equal(x, position.x, 2);
		Assert.Equal(y, position.y, 2);
	}
}
