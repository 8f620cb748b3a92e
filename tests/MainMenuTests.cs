// The jobs of the main_menu scene, played through the player.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the main_menu scene through a Player fed text lines such as "tap Sort" or "back", and
/// reads the result back through Play's lookups by object name. After a new Player is made
/// mid-test, the earlier player variable still sends the input, and the checks show the chosen sort
/// group and the sound setting still in place.
/// </summary>
public class MainMenuTests {
	[Fact]
	public void SortShowsTheNextGroupWrapsAndIsRemembered() {
		Player player = Play.Menu();
		Assert.Equal("ALL MAPS", Play.Text("Map Name"));
		player.Lines("tap Sort");
		Assert.Equal("FAVOURITES", Play.Text("Map Name"));
		Assert.Null(Play.Find("ALL MAPS"));
		// The FAVOURITES group lists MAP C before MAP A, and the Map List scroll view now scrolls
		// that group's transform.
		Assert.Equal(new[] { "MAP C", "MAP A" }, new[] { 0, 1 }.Select(i => Play.Find("FAVOURITES").transform.GetChild(i).gameObject.name));
		Assert.Same(Play.Find("FAVOURITES").transform, Play.Get<ScrollRect>("Map List").content);

		new Player();
		Assert.Equal("FAVOURITES", Play.Text("Map Name"));
		player.Lines("tap Sort");
		Assert.Equal("ALL MAPS", Play.Text("Map Name"));
		// A second tap from FAVOURITES wraps round to ALL MAPS, and the stored sort number is back
		// at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("mapsortnumber"));
	}

	[Fact]
	public void MapBLoadsTheMapSceneWithOnlyItsMap() {
		Play.Map();
		Assert.Null(Play.Find("Sort"));
		Assert.Equal(1, Play.Active("Floor 1F"));
		Assert.NotNull(Play.Find("MAP B"));
		Assert.Equal("MAP B", Play.Text("Title"));
	}

	[Fact]
	public void BackKeyOpensAndClosesTheQuitPanelAndQuitEnds() {
		Player player = Play.Menu("back");
		Assert.NotNull(Play.Find("Quit Panel"));
		player.Lines("back");
		Assert.Null(Play.Find("Quit Panel"));
		player.Lines("back", "tap Cancel");
		Assert.Null(Play.Find("Quit Panel"));
		Assert.False(player.quit);
		player.Lines("back", "tap Quit");
		Assert.True(player.quit);
	}

	[Fact]
	public void SiteOpensTheReferenceSite() {
		Play.Menu("tap Site");
		Assert.StartsWith("OpenURL http://www.", Play.Output.ToString());
	}

	[Fact]
	public void SoundSwitchesTheVolumeAndIsRememberedInBothScenes() {
		Player player = Play.Menu("tap Sound");
		Assert.Equal(0f, Play.Get<AudioSource>("SFX").volume);
		new Player().Lines("tap MAP B", "tap Menu");
		Assert.Equal(0f, Play.Get<AudioSource>("SFX").volume);
		Assert.Equal("SOUND OFF", Play.Label("Sound"));
		player.Lines("tap Sound");
		// A second tap on Sound restores a volume of 0.5, and a new Player then still finds 0.5.
		Assert.Equal(0.5f, Play.Get<AudioSource>("SFX").volume);
		Assert.Equal("SOUND ON", Play.Label("Sound"));
		new Player();
		Assert.Equal(0.5f, Play.Get<AudioSource>("SFX").volume);
	}
}
