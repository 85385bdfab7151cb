// Plays the Unity engine's part for the game's scripts, and no more: builds the scenes in code and runs frames for typed commands.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Starts at scene 0, then reads commands from standard input until the input ends or a script
	/// calls Application.Quit.
	/// </summary>
	public static void Main () {
		Open(0);
		Play(Console.In);
	}

	/// <summary>
	/// builder must be set before Load, which calls it; running is reset so that a Quit from an
	/// earlier run does not stop Play at once.
	/// </summary>
	public static void Open (int level) {
		Application.builder = Build;
		Application.running = true;
		Application.Load(level);
	}

	// down X Y, up, key Escape, wait N: frames; show NAME, gui: what the scene holds
	public static void Play (TextReader input) {
		string line;
		// The loop ends at the end of input, or once a script has called Application.Quit, which
		// clears running.
		while (Application.running && (line = input.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Each command runs one frame, unless wait sets N frames or an inspecting command sets
			// zero.
			int frames = 1;
			if (word.Length == 0) continue;
			if (word[0] == "down") {
				// held stays true over later frames until up is given. The frame run by up sees
				// GetButtonUp as true, since Input.Next copied the held state into wasHeld after
				// the frame before.
				Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
				Input.held = true;
			} else if (word[0] == "up") {
				Input.held = false;
			} else if (word[0] == "key") {
				// The key is seen for one frame only, because Input.Next resets it to None. A name
				// that is not in KeyCode makes Enum.Parse throw.
				Input.key = Enum.Parse<KeyCode>(word[1]);
			} else if (word[0] == "wait") {
				frames = int.Parse(word[1]);
			} else {
				// Any other first word goes to Show, which reports unknown words itself, and no
				// frame runs.
				frames = 0;
				Show(word[0], word.Length > 1 ? word[1] : "");
			}
			// running is checked again before each frame, so a Quit during a wait skips the frames
			// that are left.
			for (; frames > 0 && Application.running; frames--)
				Application.Frame();
		}
	}

	static void Show (string command, string name) {
		// Searches every object, inactive ones too, unlike GameObject.Find. With several objects
		// of one name, such as the Brick objects, the first one in the list is shown.
		GameObject o = Application.objects.Find(g => g.name == name);
		if (command == "gui") {
			// GUI.drawn holds only the last frame's OnGUI draws, because Frame clears it before it
			// runs OnGUI.
			foreach (var drawn in GUI.drawn)
				Console.WriteLine(drawn.texture.name + " " + drawn.rect);
		} else if (command != "show") {
			Console.WriteLine("unknown command: " + command);
		} else if (o == null) {
			Console.WriteLine(name + ": no such object");
		} else {
			Console.WriteLine(name + " active " + o.active + " position " + o.transform.position + " scale " + o.transform.localScale);
		}
	}

	/// <summary>
	/// Any level above 1, and any negative level, gets the board.
	/// </summary>
	static void Build (int level) {
		if (level == 0) Menu();
		else if (level == 1) Selector();
		else Board();
	}

	/// <summary>
	/// The GameObject constructor adds the object to Application.objects, so each part built here
	/// belongs to the scene being loaded.
	/// </summary>
	static GameObject Part (string name, string tag, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// With no scale set, the collider is a 1 by 1 by 1 box around the position, because Physics
	/// sizes colliders by localScale.
	/// </summary>
	static GameObject Solid (string name, string tag, float x, float y, float z) {
		GameObject o = Part(name, tag, x, y, z);
		o.AddComponent<Collider>();
		o.AddComponent<AudioSource>();
		return o;
	}

	/// <summary>
	/// Placed at y 0 on the board plane. isTrigger makes Physics.Step send OnTriggerEnter instead
	/// of stopping the ball.
	/// </summary>
	static GameObject Trigger (string name, string tag, float x, float z) {
		GameObject o = Solid(name, tag, x, 0, z);
		o.GetComponent<Collider>().isTrigger = true;
		return o;
	}

	// o, made at (0, 0, 0), then stands where its parent does
	static GameObject Child (GameObject parent, GameObject o) {
		o.transform.parent = parent.transform;
		return o;
	}

	static GameObject Hidden (string name) {
		// Inactive, so GameObject.Find, the frame loop and Physics all skip it until a script
		// activates it.
		GameObject o = Part(name, "Untagged", 25, 5, 25);
		o.active = false;
		return o;
	}

	static Texture2D Picture (string name, int width, int height) {
		return new Texture2D(width, height) { name = name };
	}

	static Material Paint (GameObject o, string name) {
		return o.AddComponent<Renderer>().material = new Material { name = name };
	}

	// scene 0: the menu, seen by a camera at (0, 0, -10)
	static void Menu () {
		GameObject eye = Part("Camera", "MainCamera", 0, 0, -10);
		menuScript menu = eye.AddComponent<menuScript>();
		menu.cam = eye.AddComponent<Camera>();
		menu.orange = new Material { name = "orange" };
		menu.gray = new Material { name = "gray" };
		menu.loading_texture = Picture("loading", 200, 60);
		// The letters are plain parts with a gray renderer and no collider, so a ray never hits
		// them.
		menu.affectedObjects = new GameObject[6];
		for (int i = 0; i < 6; i++)
			Paint(menu.affectedObjects[i] = Part("letters" + i, "Untagged", 0, 0, 1), "gray");
		// A scale of 6 by 1 makes the button hit from x -3 to 3 and y 0.5 to 1.5. A click at pixel
		// (400, 288) gives y = (288 - 240) * 10 / 480 = 1 through the camera at (0, 0, -10), so it
		// lands on NewGame.
		Solid("NewGame", "NewGame", 0, 1, 0).transform.localScale = new Vector3(6, 1, 1);
		Solid("Continue", "Continue", 0, -1, 0).transform.localScale = new Vector3(6, 1, 1);
		GameObject title = Part("GameName", "Untagged", 0, 3.5f, 0);
		Paint(title, "title");
		title.AddComponent<AudioSource>();
		title.AddComponent<flicker>();
	}

	// scene 1: the level selector, its camera at x 30 (page 1) and 40 (page 2)
	static void Selector () {
		GameObject eye = Part("Camera", "MainCamera", 30, 0, -10);
		eye.AddComponent<AudioSource>();
		LevelSelecter selecter = eye.AddComponent<LevelSelecter>();
		selecter.cam = eye.AddComponent<Camera>();
		selecter.loading_texture = Picture("loading", 200, 60);
		// The view is 10 units high and 800 / 480 * 10 ≈ 16.7 wide, so from x 30 it shows x 21.7
		// to 38.3. The boxes at 27 and 30 are on page 1, and the box at 40 is on page 2.
		float[] boxes = { 27, 30, 40 };
		for (int level = 1; level <= 3; level++)
			Solid("Level" + level, "Orbox", boxes[level - 1], 0, 0).AddComponent<Lvl>().level = level;
		// The arrows are solids with no script, there only for a ray to hit.
		Solid("arrow1", "Untagged", 37, -3, 0);
		Solid("arrow2", "Untagged", 33, -3, 0);
		Solid("arrowBack", "Untagged", 23, -4, 0);
	}

	// scene 2 and up: every level is this board, x to the right and z up
	static void Board () {
		GameObject ball = Solid("ball", "Player", 6, 0, 2);
		// FreezeAll keeps Physics.Step from adding gravity to the ball or moving it until a script
		// changes the constraints.
		ball.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		main script = ball.AddComponent<main>();
		script.pad = Picture("pad", 120, 120);
		script.camIcons = new[] { Picture("camIcon0", 40, 32), Picture("camIcon1", 40, 32) };
		script.topPanel = Picture("topPanel", 200, 80);
		script.mirror = Part("mirror", "Untagged", 6, -1, 2);
		script.peritozu1 = Effect("peritozu1");
		script.peritozu2 = Effect("peritozu2");
		script.finalText = new[] { Hidden("finalText0"), Hidden("finalText1") };
		script.finalStars = new GameObject[5];
		for (int i = 0; i < 5; i++)
			script.finalStars[i] = Hidden("finalStar" + (i + 1));
		script.pCam = Part("pCam", "MainCamera", 25, 30, 10).AddComponent<Camera>();
		Part("TextHolder", "Untagged", 25, 5, 25);
		Solid("Brick", "Brick", 5, 0, 2);
		Solid("Brick", "Brick", 20, 0, 26);
		Solid("tictac", "tictac", 27, 0, 25);
		Solid("zipper", "zipper", 20, 0, 20);
		Solid("Exit", "Exit", 26, 0, 15);
		Solid("Star1", "Star", 6, 0, 4);
		Solid("Star2", "Star", 6, 0, 11);
		Solid("Star3", "Star", 20, 0, 22);
		Solid("Star4", "Star", 23, 0, 25);
		Solid("Star5", "Star", 26, 0, 20);
		Deflector("sagUst", 2, 2);
		Deflector("solUst", 8, 2);
		Deflector("solAlt", 8, 8);
		Deflector("sagAlt", 2, 8);
		portal a = Portal("portalA", 6, 14), b = Portal("portalB", 20, 14);
		// The portals are linked only after both exist, each one naming the other.
		a.otherPortal = b.gameObject;
		b.otherPortal = a.gameObject;
		zip puzzle = Trigger("zip", "Untagged", 20, 17).AddComponent<zip>();
		puzzle.trigger = Part("zipTrigger", "Untagged", 20, 0.5f, 17);
		puzzle.bricks = new[] { Solid("zipBrick0", "Brick", 19, 0, 17), Solid("zipBrick1", "Brick", 19, 0, 18), Solid("zipBrick2", "Brick", 21, 0, 17), Solid("zipBrick3", "Brick", 21, 0, 18) };
		puzzle.cloneBrick = Solid("zipBrick", "Brick", 0, 0, 0);
		// puzzle.cloneBrick still holds the object, so Instantiate can copy it. The copies are
		// named zipBrick(Clone) and join the scene.
		Application.objects.Remove(puzzle.cloneBrick);		// a prefab, not in the scene
		GameObject boom = Part("explode", "Untagged", 40, 1, 40);
		Paint(boom, "explode");
		boom.AddComponent<explode>();
	}

	static GameObject Effect (string name) {
		// Effects start where the ball does, at (6, 0, 2).
		GameObject o = Part(name, "Untagged", 6, 0, 2);
		o.AddComponent<ParticleEmitter>();
		o.AddComponent<AudioSource>();
		return o;
	}

	static void Deflector (string tag, float x, float z) {
		// The trigger takes the argument as both its name and its tag. Its child ucgen is a
		// half-size Brick solid at the trigger's position, and the deflector gets that child's
		// collider.
		GameObject turn = Trigger(tag, tag, x, z);
		GameObject triangle = Child(turn, Solid("ucgen", "Brick", 0, 0, 0));
		triangle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		turn.AddComponent<deflector>().ucgen = triangle.GetComponent<Collider>();
	}

	static portal Portal (string name, float x, float z) {
		GameObject gate = Trigger(name, "portal", x, z);
		portal script = gate.AddComponent<portal>();
		script.glow = Child(gate, Part(name + "Glow", "Untagged", 0, 0, 0));
		// The glow starts hidden and, as a child, stands where the gate does.
		script.glow.active = false;
		return script;
	}
}
