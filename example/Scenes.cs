// Plays Unity's part for the two scenes: builds what each holds, runs their frames and turns taps into touches.
using UnityEngine;

public static class Scenes {
    /// <summary>
    /// The twelve cards of the current lesson, indexed from 0; Lesson fills them, so FaceUp and
    /// TapCard work only after it.
    /// </summary>
    public static GameObject[] cards = new GameObject[12];
    /// <summary>
    /// The lesson's main camera, kept for TapCard to turn world positions into pixels.
    /// </summary>
    static Camera camera;

    static GameObject Child (GameObject parent, string name) {
        // A null parent leaves the object at the root; its name becomes part of the path that
        // GameObject.Find matches.
        GameObject child = new GameObject(name);
        child.transform.parent = parent?.transform;
        return child;
    }

    static UILabel Label (GameObject parent, string name) {
        return Child(parent, name).AddComponent<UILabel>();
    }

    static void Send (string message) {
        // A copy of the list is walked, so scripts that add or remove objects while handling the
        // message don't break the loop.
        foreach (GameObject g in GameObject.scene.ToArray()) g.SendMessage(message);
    }

    public static void Run (int frames) {
        // FixedUpdate goes before Update in each frame; with the 0.02 s step set in ProfileScreen,
        // 80 frames are 1.6 s of game time.
        for (int f = 0; f < frames; f++) { Send("FixedUpdate"); Send("Update"); }
    }

    public static void Touch (Touch touch) {
        Input.touches = new[] { touch };
        Run(1);
        // The touch is seen only in that one frame, so later frames don't read it again.
        Input.touches = new Touch[0];
    }

    public static void ProfileScreen () {
        Screen.width = 1280;
        Screen.height = 720;
        Time.deltaTime = Time.fixedDeltaTime = 0.02f;
        GameObject.scene.Clear();
        new GameObject("GameData").AddComponent<GameData>();
        new GameObject("Music").AddComponent<AudioSource>().gameObject.AddComponent<Music>();
        selectProfil list = new GameObject("Camera").AddComponent<selectProfil>();
        list.gameObject.AddComponent<Camera>();
        list.skin = new GUISkin();
        list.camera2 = new GameObject("Camera2").AddComponent<Camera>();
        list.deleteButton = new GameObject("DeleteButton");
        // Awake reaches every object before any Start, as in Unity, so GameData has read the
        // players first.
        Send("Awake");
        Send("Start");
    }

    // Clicks the middle of the n-th name (from 0) as the list lies unscrolled.
    public static void TapName (int n) {
        // With 720 rows of pixels a row is 72 high and the list starts at 72, so n = 1 gives (640,
        // 180).
        Event.current.mousePosition = new Vector2(Screen.width / 2, Screen.height * 0.1f + (n + 0.5f) * (Screen.height / 10));
        Input.mouseButtonDown = true;
        Send("OnGUI");
        Input.mouseButtonDown = false;
    }

    // GameData and Music live on from scene to scene.
    public static theGame Lesson (int category, int level) {
        GameObject.scene.RemoveAll(g => g.GetComponent<GameData>() == null && g.GetComponent<Music>() == null);
        // Category and level go in before OnEnable and Start are sent, so the new scene sees them.
        GameData.instance.category = category;
        GameData.instance.level = level;
        camera = new GameObject("Camera").AddComponent<Camera>();
        theGame game = camera.gameObject.AddComponent<theGame>();
        game.camera1 = camera;
        game.camera2 = new GameObject("Camera2").AddComponent<Camera>();
        for (int i = 0; i < 12; i++) {
            cards[i] = new GameObject("Object");
            cards[i].AddComponent<Collider>();
            // Four columns by three rows, 2.5 apart around the origin: card 5 sits at (-1.25, 0),
            // and its 2 by 2 scale is the square Physics.Raycast tests.
            cards[i].transform.position = new Vector3(-3.75f + i % 4 * 2.5f, 2.5f - i / 4 * 2.5f, 0);
            cards[i].transform.localScale = new Vector3(2, 2, 1);
            GameObject myObj = Child(cards[i], "MyObj");
            Child(myObj, "Quad" + (i + 1)).AddComponent<Renderer>();
            game.texts[i] = Child(myObj, "Text").AddComponent<TextMesh>();
        }
        game.countLabel = Label(null, "Moves");
        game.levelLabel = Label(null, "Lesson");
        game.nameLabel = Label(null, "Name");
        game.winPanel = new GameObject("WinPanel");
        game.winPanel.SetActive(false);
        game.timeLabel = Label(game.winPanel, "Time");
        game.movesLabel = Label(game.winPanel, "Moves");
        game.starObject = Child(game.winPanel, "Stars").AddComponent<SpriteRenderer>();
        game.oneStar = new Sprite { name = "1 star" };
        game.twoStar = new Sprite { name = "2 stars" };
        game.threeStar = new Sprite { name = "3 stars" };
        game.progressBar = new GameObject("ProgressBar");
        game.progressBar.AddComponent<Renderer>();
        game.sounds = new[] { new AudioClip { name = "win1" }, new AudioClip { name = "win2" } };
        game.passSound = new AudioClip { name = "pass" };
        game.categoryTextures = new[] { new Texture2D { name = "animals" }, new Texture2D { name = "fruit" } };
        game.categoryMaterial = new Material();
        Send("OnEnable");
        Send("Start");
        return game;
    }

    public static bool FaceUp (int card) {
        // Any y angle that is 180 modulo 360 counts, so 540 is face up and 0 or 360 face down; a
        // card part way through a turn gives false.
        return theGame.getChildGameObject(cards[card], "MyObj").transform.eulerAngles.y % 360 == 180;
    }

    // Touches the card's place on the screen, then runs the frames of its flip.
    public static void TapCard (int card) {
        Vector3 p = cards[card].transform.position;
        // Pixels per world unit are 720 / 2 / 5 = 72, so card 5 is touched at (550, 360), which
        // Camera.ScreenPointToRay maps back to its centre while the camera stays at the origin.
        float pixels = Screen.height / 2f / camera.orthographicSize;
        Touch(new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f + p.x * pixels, Screen.height / 2f + p.y * pixels) });
        Run(16);
    }
}
