// Does Unity's part for the scene "scenes01": builds its objects, then plays the commands read from
// standard input in frames of 0.1 s and prints the game's state after each.
using UnityEngine;
using UnityEngine.UI;

// LoadLevel clears the scene and coroutine lists and then calls loader with the name, so loader
// has to be set first. Scene.Load ignores the name and builds the same objects each time.
Application.loader = Scene.Load;
Application.LoadLevel("scenes01");
// The loop reads until end of input, taking each line as one command. The state line below is
// printed after every command, including one that failed.
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        Scene.Run(line);
    }
    catch (Exception e)
    {
        // Component.Call runs script methods through reflection, which wraps their exceptions in
        // TargetInvocationException, so GetBaseException is used to print the inner type and
        // message. A count that is not a number, such as "hold x", prints a FormatException line
        // and the loop goes on.
        Debug.Log(e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
    }
    Animator animator = Scene.Player.GetComponent<Animator>();
    Console.WriteLine($"score {Scene.Score.text}, velocity {Scene.Player.GetComponent<Rigidbody>().velocity}, " +
        $"pressure {animator.GetFloat("IsPressure")}, onGround {animator.GetBool("OnGround")}, " +
        $"enabled {Scene.Player.GetComponent<player>().enabled}, camera {Camera.main.transform.position}, " +
        $"platform {Scene.Platform().transform.position}, AI velocity {Scene.AI.GetComponent<Rigidbody>().velocity}, " +
        $"succeed {Scene.Succeed.activeSelf}");
}

public static class Scene
{
    public static GameObject Player, AI, Succeed, Upload, Verify;
    public static Text Score;

    /// <summary>
    /// AddComponent runs a script's Awake at once, before the fields assigned just after it, so
    /// those fields can be relied on only from Start on. Start and the first Update run in the
    /// single frame played at the end.
    /// </summary>
    public static void Load(string name)
    {
        // Camera.main looks up the MainCamera tag. (0, 5, -10) is the start position that a reload
        // brings back.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 5, -10);
        // As the first Ground-tagged object, this is what Platform() returns until a later
        // Ground-tagged object is created.
        GameObject ground = new("Ground") { tag = "Ground" };
        Score = new GameObject("score").AddComponent<Text>();
        Player = new GameObject("player");
        Player.transform.position = Vector3.up;
        Player.AddComponent<Rigidbody>();
        Player.AddComponent<Animator>();
        player script = Player.AddComponent<player>();
        script.Clone_all = ground;
        script.score = Score;
        AI = new GameObject("AI");
        AI.AddComponent<Rigidbody>();
        AI.AddComponent<AI_Move>();
        Succeed = new GameObject("succeed");
        Succeed.SetActive(false);
        GameObject dieText = new("Die_Text");
        dieText.SetActive(false);
        stop_Player stop = new GameObject("stop").AddComponent<stop_Player>();
        stop.Mon = script;
        stop.G_bool = Succeed;
        Upload = new GameObject("upload");
        Upload.AddComponent<Button>();
        Socketclient upload = Upload.AddComponent<Socketclient>();
        upload.score_G = Score.gameObject;
        upload.succeed = Succeed;
        // Both socket scripts get the loopback address, so the score server has to run on the same
        // machine.
        upload.ip = "127.0.0.1";
        Verify = new GameObject("verify");
        Verify.AddComponent<Button>();
        socketyanzheng verify = Verify.AddComponent<socketyanzheng>();
        verify.score = Score;
        verify.Die_Text = dieText;
        verify.ip = "127.0.0.1";
        Play(1);
    }

    /// <summary>
    /// Objects join GameObject.scene in creation order, so Last gives the newest Ground-tagged
    /// object. Enumerable.Last throws if there is none.
    /// </summary>
    public static GameObject Platform() => GameObject.FindGameObjectsWithTag("Ground").Last();

    /// <summary>
    /// Each frame advances 0.1 s, so 10 frames make one second; for example, "wait 49" plays 4.9 s.
    /// </summary>
    public static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
            Application.Frame(0.1f);
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ');
        // When the command has only one word, arg is empty. Then hold, move or wait given without
        // a count makes int.Parse throw, and the loop's catch prints the error.
        string verb = words[0], arg = words.Length > 1 ? words[1] : "";
        // The touch list holds for every frame of this command. Hold gives one stationary touch,
        // move gives one moved touch, and any other verb clears the list, so wait plays frames
        // with no touch.
        Input.touches = verb == "hold" ? new[] { new Touch { phase = TouchPhase.Stationary } }
            : verb == "move" ? new[] { new Touch { phase = TouchPhase.Moved } } : new Touch[0];
        if (verb is "hold" or "move" or "wait")
            Play(int.Parse(arg));
        else if (verb == "hit" && arg == "Ground")
        {
            // The player is placed one unit above the newest platform before the message, so the
            // landing is judged against that platform's position.
            Player.transform.position = Platform().transform.position + Vector3.up;
            Player.SendMessage("OnCollisionEnter", new Collision { gameObject = Platform() });
        }
        else if (verb == "hit")
            Player.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(arg) { tag = arg } });
        else if (verb == "ai")
        {
            AI.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(arg) { tag = arg } });
            // One frame is played after the collision so that the AI's scripts run once before the
            // state is printed.
            Play(1);
        }
        else if (command is "click upload" or "click verify")
            (arg == "upload" ? Upload : Verify).GetComponent<Button>().onClick.Invoke();
        else
            Console.WriteLine("unknown command: " + command);
    }
}
