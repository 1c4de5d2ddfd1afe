// The host's part that Unity would do: registers the prefabs, builds the two scenes in code, loads
// the title and turns typed commands into touches, each followed by one second of frames (wait S
// runs S seconds of frames; look only prints what would be seen and heard).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Builds the game once, then handles one command per input line until the input ends or a
    /// script sets Player.quit, which is checked before each line is read.
    /// </summary>
    public static void Main()
    {
        Setup();
        string line;
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Registers the three prefabs, binds both scene builders, asks for scene 1 and runs one second
    /// of frames, so the title exists and its scripts have started before the first command; Reset
    /// first empties objects, prefabs and scenes so a repeated call starts from nothing.
    /// </summary>
    public static void Setup()
    {
        Player.Reset();
        GameObject music = new GameObject("MainMusic");
        music.AddComponent<AudioSource>().loop = true;
        music.AddComponent<MusicScript>();
        music.AddComponent<DontDestroy>();
        // AddPrefab takes the template out of the live object list, so it never gets Awake or
        // Update; only copies made from it run.
        Player.AddPrefab("Sounds/MainMusic", music);
        GameObject adManager = new GameObject("AdManager");
        adManager.AddComponent<AdManager>();
        adManager.AddComponent<DontDestroy>();
        Player.AddPrefab("AdManager", adManager);
        GameObject glitter = new GameObject("Glitter");
        glitter.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "glitter" };
        glitter.AddComponent<Glitter>();
        glitter.transform.localScale = new Vector3(0, 0, 0);
        Player.AddPrefab("Glitter", glitter);
        Player.scenes[1] = Title;
        Player.scenes[2] = Puzzle;
        SceneManager.LoadSceneAsync(1);
        Frames(1);
    }

    /// <summary>
    /// An action command steps the frames its touches need and then one more second; wait, look, a
    /// failed lookup and an unknown or malformed command return without that second, and the when
    /// guards send a wrong word count or an unparsable number to default.
    /// </summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces act as one and a blank line has no words
        // and is reported as unknown.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Vector3 from, to;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap" when words.Length == 2:
                if (!At(words[1], out from))
                {
                    return;
                }
                Touch(TouchPhase.Began, from);
                Touch(TouchPhase.Ended, from);
                break;
            case "drag" when words.Length == 3:
                if (!At(words[1], out from) || !At(words[2], out to))
                {
                    return;
                }
                Transform piece = GameObject.Find(words[1]).transform;
                Touch(TouchPhase.Began, from);
                // Ten Moved frames in equal tenths: from x 640 to 740 they land at 650, 660 and so
                // on up to 740.
                for (int i = 1; i <= 10; i++)
                {
                    Touch(TouchPhase.Moved, from + (to - from) * (i / 10f));
                }
                // Holds still at the goal until the piece's rounded screen point is within one
                // pixel of it, but for at most 120 frames (two seconds); a piece that never
                // arrives is released anyway.
                for (int i = 0; i < 120 && Vector3.Distance(ScreenPoint(piece), to) > 1; i++)
                {
                    Touch(TouchPhase.Stationary, to);
                }
                Touch(TouchPhase.Ended, to);
                break;
            // Swipe starts at the screen centre and moves dx pixels sideways in ten steps: swipe
            // -300 touches x 610, 580 and so on and ends at 340.
            case "swipe" when words.Length == 2 && float.TryParse(words[1], out float dx):
                from = new Vector3(640, 360, 0);
                Touch(TouchPhase.Began, from);
                for (int i = 1; i <= 10; i++)
                {
                    Touch(TouchPhase.Moved, from + new Vector3(dx * i / 10, 0, 0));
                }
                Touch(TouchPhase.Ended, from + new Vector3(dx, 0, 0));
                break;
            // Escape is held for exactly one frame, so GetKeyDown reports it once.
            case "back" when words.Length == 1:
                Input.escape = true;
                Player.Step();
                Input.escape = false;
                break;
            // S times 60 frames, with a fraction rounding up: wait 0.5 runs 30, wait 0.01 runs 1,
            // wait 0 or less runs none.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                Frames(seconds);
                return;
            case "look" when words.Length == 1:
                Player.Look();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // The settling second after every action, so its effects show before the next command is
        // read.
        Frames(1);
    }

    /// <summary>
    /// Takes the first active object of that name in creation order; a missing one, or one whose
    /// point lies outside 0..1280 by 0..720 (edges count as inside), prints why and fails. With the
    /// camera at x 0, world x 10 gives 10 * 72 + 640 = 1360, off the screen.
    /// </summary>
    static bool At(string name, out Vector3 point)
    {
        GameObject target = GameObject.Find(name);
        point = target == null ? new Vector3() : ScreenPoint(target.transform);
        if (target == null || point.x < 0 || point.x > 1280 || point.y < 0 || point.y > 720)
        {
            Console.WriteLine(target == null ? "not found: " + name : "off the screen: " + name);
            return false;
        }
        return true;
    }

    static Vector3 ScreenPoint(Transform t)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(t.position);
        return new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), 0);
    }

    /// <summary>
    /// The touch is there for exactly one Step and then cleared, so no script sees it twice;
    /// assigning the Vector3 to the Vector2 position drops z.
    /// </summary>
    static void Touch(TouchPhase phase, Vector3 at)
    {
        Input.touches = new[] { new Touch { phase = phase, position = at } };
        Player.Step();
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// At the fixed deltaTime of 1/60 this is that many seconds of game time; it stops early once a
    /// script sets Player.quit.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = 0; i < seconds * 60 && !Player.quit; i++)
        {
            Player.Step();
        }
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent);
        }
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// A tappable object whose square hit box of size units is scaled by the object's own
    /// localScale: the pieces use size 2 at scale 0.7, a box 1.4 units or about 101 pixels wide.
    /// </summary>
    static GameObject Button(string name, string tag, Transform parent, float x, float y, float z, float size)
    {
        GameObject button = Make(name, parent, x, y, z);
        button.tag = tag;
        button.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        button.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
        return button;
    }

    static GameObject Pin(GameObject button, PlaceButtonOnScreen.OrientationX x, PlaceButtonOnScreen.OrientationY y)
    {
        PlaceButtonOnScreen pin = button.AddComponent<PlaceButtonOnScreen>();
        pin.positioningX = x;
        pin.positioningY = y;
        return button;
    }

    static GameObject Sound<T>(string name) where T : Component, new()
    {
        GameObject sound = Make(name, null, 0, 0, 0);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<T>();
        return sound;
    }

    static UnityEvent Answer(GameObject button, GameObject pulseSound)
    {
        button.AddComponent<ButtonPulse>().playSound = pulseSound;
        return button.AddComponent<ButtonAction>().callback;
    }

    // Scene 1: the sideways strip of levels, the corner buttons and the exit screen.
    static void Title()
    {
        // A camera at the origin puts world (0, 0) at the screen centre (640, 360), 72 pixels per
        // unit.
        Make("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
        Transform interfata = Make("Interfata", null, 0, 0, 0).transform;
        Button("Back", "back", interfata, 0, 0, 5, 20);
        Transform levels = Make("LevelContainer", interfata, 0, 0, 0).transform;
        // Levels are 4 units apart from x -8: level 3 is at the centre, level 5 at x 8 (1216 px),
        // level 6 at x 12 (1504 px), off the screen and so not tappable until the strip moves.
        for (int i = 1; i <= 20; i++)
        {
            GameObject level = Button(i.ToString(), "level", levels, 4 * i - 12, 0, 0, 3);
            LevelButton button = level.AddComponent<LevelButton>();
            button.star = new GameObject[3];
            for (int k = 0; k < 3; k++)
            {
                button.star[k] = Make("Star", level.transform, k - 1, -1.2f, -0.1f);
                button.star[k].AddComponent<SpriteRenderer>().sprite = new Sprite { name = "star" };
            }
        }
        SoundButtonState sound = Pin(Button("Sound", "soundButton", interfata, 0, 0, 0, 1.5f), PlaceButtonOnScreen.OrientationX.Left, PlaceButtonOnScreen.OrientationY.Top).AddComponent<SoundButtonState>();
        sound.soundOn = new Sprite { name = "soundOn" };
        sound.soundOff = new Sprite { name = "soundOff" };
        Pin(Button("Rate", "rateButton", interfata, 0, 0, 0, 1.5f), PlaceButtonOnScreen.OrientationX.Right, PlaceButtonOnScreen.OrientationY.Top);
        Pin(Button("MoreGames", "doMoreGames", interfata, 0, 0, 0, 1.5f), PlaceButtonOnScreen.OrientationX.Right, PlaceButtonOnScreen.OrientationY.Bottom);
        // Instantiate makes the copy a root, so it is parented before its local position is set.
        GameObject glitter = UnityEngine.Object.Instantiate(Resources.Load("Glitter")) as GameObject;
        glitter.transform.SetParent(interfata);
        glitter.transform.localPosition = new Vector3(5, 3, -1);
        ExitScreen exit = Make("ExitScreen", null, 0, 0, 0).AddComponent<ExitScreen>();
        exit.container = Make("Container", exit.transform, 0, 0, 0);
        exit.icon = Button("Icon", "promoLink", exit.container.transform, 0, 1, -2, 3);
        exit.defaulSprite = new Sprite { name = "defaultIcon" };
        GameObject pulseSound = Sound<SoundPlayer>("PulseSound");
        Sound<ButtonSound>("ClickSound");
        TitleScreen title = Make("TitleScreen", null, 0, 0, 0).AddComponent<TitleScreen>();
        title.levelContainer = levels.gameObject;
        title.exitScreen = exit.gameObject;
        title.interfata = interfata.gameObject;
        // Added last because the listeners point at methods of the TitleScreen made just above;
        // both buttons share one pulse sound.
        Answer(Button("Yes", "yesButton", exit.container.transform, -2, -2.5f, -2, 1.5f), pulseSound).AddListener(title.ExitGame);
        Answer(Button("No", "noButton", exit.container.transform, 2, -2.5f, -2, 1.5f), pulseSound).AddListener(title.HideExitScreen);
    }

    // Scene 2: six slots on the left, six pieces on the right, the panels, Continue, Menu and the stars.
    static void Puzzle()
    {
        Make("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
        PuzzleManager manager = Make("PuzzleManager", null, 0, 0, 0).AddComponent<PuzzleManager>();
        manager.dragPieces = new GameObject[6];
        manager.snapPieces = new GameObject[6];
        // Slots form a 3 by 2 grid on the left at x -6.5, -4.5, -2.5 and y 1, -1; pieces form one
        // on the right at x 2, 4.4, 6.8 and y 1.2, -1.2. Slot5 (i 4) is at (-4.5, -1) and Piece5
        // at (4.4, -1.2).
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Make("Slot" + (i + 1), manager.transform, 2 * (i % 3) - 6.5f, 1 - 2 * (i / 3), 0);
            slot.AddComponent<SpriteRenderer>();
            slot.AddComponent<AdGlitter>();
            Make("Frame", slot.transform, 0, 0, -0.1f).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "frame" };
            manager.snapPieces[i] = slot;
            manager.dragPieces[i] = Button("Piece" + (i + 1), "drag", manager.transform, 2.4f * (i % 3) + 2, 1.2f - 2.4f * (i / 3), -1, 2);
            manager.dragPieces[i].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            manager.dragPieces[i].AddComponent<PiecePuzzle>();
        }
        manager.snapPanel = Make("SnapPanel", null, -4.5f, 0, 1);
        manager.snapPanel.AddComponent<MoveSnapPanel>().endPos = new Vector3(-20, 0, 1);
        manager.dragPanel = Make("DragPanel", null, 4.4f, 0, 1);
        manager.dragPanel.AddComponent<MoveSnapPanel>().endPos = new Vector3(20, 0, 1);
        foreach (GameObject panel in new[] { manager.snapPanel, manager.dragPanel })
        {
            panel.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "panel" };
        }
        manager.continueButton = Make("Continue", null, 0, -3.5f, -2);
        manager.continueButton.tag = "continue";
        manager.continueButton.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
        manager.continueButton.AddComponent<TextMesh>();
        manager.continueButton.AddComponent<TapToContinue>();
        // Inactive from the start, so Find, Raycast and the player loop all skip it until a script
        // activates it.
        manager.continueButton.SetActive(false);
        Pin(Button("Menu", "menuButton", null, 0, 0, 0, 1.5f), PlaceButtonOnScreen.OrientationX.Left, PlaceButtonOnScreen.OrientationY.Top);
        GameObject starSound = Sound<ButtonSound>("StarSound");
        GameObject next = null;
        // Built from 3 down to 1 so each can point at the next: Star1.other is Star2, Star2.other
        // is Star3, Star3 has none, and manager.star ends as Star1. Each starts at y 8 (936 px,
        // above the screen) and drops to y 3.5.
        for (int i = 3; i >= 1; i--)
        {
            StarScript star = Make("Star" + i, null, 2 * i - 4, 8, -3).AddComponent<StarScript>();
            star.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "bigStar" };
            star.endPos = new Vector3(2 * i - 4, 3.5f, -3);
            star.soundToPlay = starSound;
            star.other = next;
            star.hasOther = next != null;
            next = star.gameObject;
        }
        manager.star = next;
        foreach (string name in new[] { "ClickSound", "ReleaseSound", "PieceSound", "DoneSound" })
        {
            Sound<ButtonSound>(name);
        }
    }
}
