/*
 * Drives the program through typed commands and checks what it prints, the state of named scene
 * objects, and what PlayerPrefs holds afterwards. Each test opens a scene with Program.Open, feeds
 * semicolon-separated commands to Program.Play, and reads back only the text those commands wrote.
 * The one-argument Play continues in the scene already open, so a test can act, inspect objects,
 * then act again. The constructor clears PlayerPrefs, so every test starts with no saved stars and
 * no last level.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Each job played through the example's scenes, as a player types it.
public class JobTests {
	/// <summary>
	/// Shared by every Play call and never cleared, so each call finds its own output by the length
	/// the writer had before it ran.
	/// </summary>
	StringWriter output = new StringWriter();

	public JobTests () {
		PlayerPrefs.DeleteAll();
	}

	string Play (int scene, string commands) {
		// Console is pointed at the shared writer on every scene open, so all program prints land
		// where Play reads them.
		System.Console.SetOut(output);
		Program.Open(scene);
		return Play(commands);
	}

	// what the commands print
	string Play (string commands) {
		// Marks where this call's output starts: if 30 characters were already written, the
		// returned text begins at index 30.
		int start = output.GetStringBuilder().Length;
		// Commands are written with ';' as the separator and turned into one command per line
		// before the program reads them.
		Program.Play(new StringReader(commands.Replace(";", "\n")));
		return output.ToString().Substring(start);
	}

	static GameObject Part (string name) => Application.objects.Find(o => o.name == name);
	static Vector3 Ball => Part("ball").transform.position;
	/// <summary>
	/// Each constant is one press followed by a release; tests concatenate them with waits to form
	/// a move sequence.
	/// </summary>
	const string Tap = "down 400 240;up;", Up = "down 60 100;up;", Down = "down 60 20;up;", Left = "down 20 60;up;", Right = "down 100 60;up;";
	/// <summary>
	/// The move sequence that brings the ball to the exit in scene 2; the exit test also reuses it
	/// in scene 3.
	/// </summary>
	const string ToTheExit = Tap + Up + "wait 200;" + Right + "wait 60;" + Down;

	[Fact]
	public void MenuNewGameContinueAndQuit () {
		Assert.EndsWith("sound NewGame\nload 1\n", Play(0, "down 400 288;up"));
		Assert.EndsWith("sound Continue\nload 3\n", Play(0, "down 400 192;up"));
		PlayerPrefs.SetInt("lastLevel", 5);
		Assert.EndsWith("load 5\n", Play(0, "down 400 192;up"));
		// A press that hits nothing prints no sound and loads nothing.
		Assert.Equal("", Play(0, "down 100 100;up;wait 5"));
		Assert.Equal("quit\n", Play(0, "key Escape;wait 5"));
	}

	[Fact]
	public void SelectorOpensOnlyUnlockedBoxesAndPages () {
		Assert.EndsWith("load 2\n", Play(1, "down 256 240;up"));
		Assert.Equal("", Play(1, "down 400 240;up;wait 5"));
		PlayerPrefs.SetInt("levelStars3", 0);
		// Changes page, which moves the camera to x 40; the next press at the same point then
		// opens a different box.
		Play(1, "down 736 96;up;wait 20");
		Assert.Equal(40, Part("Camera").transform.position.x);
		Assert.EndsWith("load 4\n", Play("down 400 240;up"));
		Assert.EndsWith("load 0\n", Play(1, "down 64 48;up"));
		Assert.EndsWith("load 0\n", Play(1, "key Escape"));
	}

	[Fact]
	public void BallMovesThePadsWayAndStopsOnTheGrid () {
		string hud = Play(2, Tap + "gui");
		Assert.False(Part("TextHolder").active);
		Assert.EndsWith("topPanel (0, 0, 200, 80)\ncamIcon0 (40, 312, 40, 32)\npad (0, 360, 120, 120)\n", hud);
		Play(Up + "wait 10");
		Assert.True(Ball.z > 2 && Ball.x == 6);
		Play("wait 200");
		Assert.Equal(new Vector3(20, 0, 25), Ball);
		Assert.EndsWith("sound tictac\n", Play(Right + "wait 60"));
		Assert.Equal(new Vector3(26, 0, 25), Ball);
	}

	[Fact]
	public void ExitSavesStarsUnlocksAndLoadsTheNextLevel () {
		Play(2, ToTheExit + "wait 90");
		Assert.True(Ball.y > 0 && Part("finalText1").active && !Part("finalText0").active);
		Assert.True(Part("finalStar1").active && Part("finalStar5").active);
		Assert.Contains("load 3\n", Play("wait 100"));
		Assert.Equal(5, PlayerPrefs.GetInt("levelStars1", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("levelStars2", -1));
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevel", -1));

		// Reopens the scene with no input, so stars can be hidden before the run starts.
		Play(2, "");
		// With two stars hidden the run finishes with 3, and the saved 5 from the first run stays.
		Part("Star4").active = Part("Star5").active = false;
		Play(ToTheExit + "wait 90");
		Assert.True(Part("finalText0").active && !Part("finalText1").active);
		Assert.True(Part("finalStar3").active && !Part("finalStar4").active);
		Assert.Contains("load 3\n", Play("wait 100"));
		Assert.Equal(5, PlayerPrefs.GetInt("levelStars1", -1));

		// Saved 3 is beaten by a full run and becomes 5, while saved 4 for level 2 is kept.
		PlayerPrefs.SetInt("levelStars1", 3);
		PlayerPrefs.SetInt("levelStars2", 4);
		Play(2, ToTheExit + "wait 200");
		Assert.Equal(5, PlayerPrefs.GetInt("levelStars1", -1));
		Assert.Equal(4, PlayerPrefs.GetInt("levelStars2", -1));

		Play(3, "");
		// With all five stars hidden, level 3 still saves 0 stars on reaching the exit.
		for (int i = 1; i <= 5; i++) Part("Star" + i).active = false;
		Play(ToTheExit + "wait 200");
		Assert.Equal(0, PlayerPrefs.GetInt("levelStars3", -1));
	}

	[Fact]
	public void LeavingTheBoardOrThePanelReloadsOrGoesBack () {
		Play(2, Tap + Down + "wait 30");
		Assert.True(Ball.y < 0 && !Part("mirror").active);
		Assert.Contains("load 2\n", Play("wait 80"));
		Assert.EndsWith("load 2\n", Play(2, Tap + "down 100 460;up"));
		Assert.EndsWith("load 1\n", Play(2, Tap + "down 100 420;up"));
		Assert.EndsWith("load 1\n", Play(2, "key Escape"));
		Play(2, Tap + "down 60 152;up");
		Assert.False(Part("pCam").GetComponent<Camera>().enabled);
		Play("down 60 152;up");
		Assert.True(Part("pCam").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void DeflectorsTurnTheBallEachWayTheyTake () {
		Play(2, Tap + Right + "wait 20");
		// Holds on to the deflector's ucgen collider, which is off while the ball passes and on
		// again once it has left.
		Collider triangle = Part("solUst").GetComponent<deflector>().ucgen;
		Assert.True(Ball.x == 8 && Ball.z > 2 && !triangle.enabled);
		Play("wait 200");
		Assert.Equal(new Vector3(4, 0, 2), Ball);
		Assert.True(triangle.enabled);
		Play("wait 60;" + Left + "wait 240");
		Assert.Equal(new Vector3(6, 0, 2), Ball);
	}

	[Fact]
	public void PortalsSendTheBallOnFromTheOtherAndGlow () {
		Play(2, Tap + Up + "wait 95");
		Assert.True(Ball.x == 20 && Ball.z > 14 && Ball.z < 16);
		Assert.True(Part("portalAGlow").active && Part("portalBGlow").active);
		Play("wait 70");
		Assert.False(Part("portalAGlow").active || Part("portalBGlow").active);
	}

	[Fact]
	public void ZipOpensAndLeavesACloneBrick () {
		Play(2, Tap + Up + "wait 200");
		Assert.False(Part("zip").active || Part("zipTrigger").active);
		Assert.True(Part("zipBrick0").transform.position.x < 19 && Part("zipBrick3").transform.position.x > 21);
		Assert.Equal(new Vector3(20, 0, 17), Part("zipBrick(Clone)").transform.position);
	}

	[Fact]
	public void ExplodeGrowsAndFades () {
		Play(2, "wait 200");
		Assert.Equal(new Vector3(3, 3, 3), Part("explode").transform.localScale);
		Assert.Equal(0, Part("explode").renderer.material.color.a);
	}

	[Fact]
	public void TitleFlickersAndSoundsOnceARound () {
		// The first sound comes on the 92nd wait, and another comes after a further 121 waits in
		// all.
		Assert.DoesNotContain("sound", Play(0, "wait 91"));
		Material title = Part("GameName").renderer.material;
		Assert.Equal("sound GameName\n", Play("wait 1"));
		Assert.Equal("", Play("wait 19"));
		Assert.InRange(title.mainTextureOffset.y, 0, 0.09f);
		Play("wait 10");
		Assert.Equal(0, title.mainTextureOffset.y);
		Assert.Equal("sound GameName\n", Play("wait 92"));
	}
}
