/*
 * Checks that a level box reads its saved star count from PlayerPrefs, where level 1 defaults to 0
 * (open) and other levels default to -1 (locked) until stars are saved.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LvlTests {
	static Lvl Box (int level) {
		Lvl box = new GameObject("box" + level).AddComponent<Lvl>();
		box.level = level;
		return box;
	}

	[Fact]
	public void LevelOneIsOpenOthersLockedUntilSaved () {
		PlayerPrefs.DeleteAll();
		// Only level 3 has a saved value, so level 2 shows the locked default.
		PlayerPrefs.SetInt("levelStars3", 4);
		Application.builder = n => { };
		Application.Load(1);
		Lvl first = Box(1), second = Box(2), third = Box(3);
		Application.Frame();
		Assert.Equal(0, first.starCount);
		Assert.Equal(-1, second.starCount);
		Assert.Equal(4, third.starCount);
	}
}
