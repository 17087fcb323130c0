// The engine's part for the scripts of src/: builds each level's objects with the real scripts,
// wired as the editor would (blank placeholder clips, no art), runs frames of 1/60 s and takes the
// player's input as typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Set only for game levels; Build clears them first, so on the menu all three are null, and
    /// Find and Status depend on that.
    /// </summary>
    public static GameObject player, enemy, next;
    /// <summary>
    /// Build does not reset these on the menu level, so they may still hold the texts of the last
    /// game level; Status hides them while player is null.
    /// </summary>
    static Text score, lives, level, dead;

    /// <summary>
    /// Makes a new object in the scene carrying a single component of type T.
    /// </summary>
    static T UI<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Built as a prefab, so it stays out of Engine.objects until it is instantiated; its tag and
    /// its three components are copied onto each instance.
    /// </summary>
    static GameObject Prefab(string tag, float lifetime)
    {
        var prefab = new GameObject(tag, true) { tag = tag };
        prefab.AddComponent<Collider>();
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<DestroyByTime>().lifetime = lifetime;
        return prefab;
    }

    static Transform Child(GameObject parent, string name, Vector3 position)
    {
        var child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.position = position;
        return child;
    }

    /// <summary>
    /// Engine.Load calls this after it empties the scene. Level 0 is the menu, 1 and 2 get their
    /// own manager scripts, and every other number, 3 and up, gets GameControl.
    /// </summary>
    public static void Build(int n)
    {
        player = enemy = next = null;
        if (n == 0)
        {
            var menu = new GameObject("Menu");
            menu.AddComponent<NewGameStarter>();
            menu.AddComponent<SavedGameLoader>();
            menu.AddComponent<QuitOnExit>();
            menu.AddComponent<AdBuddiz>();
            menu.AddComponent<LoadingBtn>().loading = UI<Button>("Loading");
            var music = new GameObject("Music");
            music.AddComponent<AudioSource>().clip = new AudioClip("music", 120);
            music.AddComponent<PlayMusic>();
            return;
        }
        score = UI<Text>("Score");
        lives = UI<Text>("Lives");
        level = UI<Text>("Level");
        dead = UI<Text>("Dead");

        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PlayerMovement>();
        player.AddComponent<PlayerTurn>();
        player.AddComponent<MouseLook>();
        player.AddComponent<FootSteps>().fsClip = new AudioClip("step", 0.4f);
        var kill = player.AddComponent<KillPlayer>();
        kill.damageImage = UI<Image>("Damage");
        kill.HealthSlider = UI<Slider>("Health");
        kill.deadText = dead;
        kill.BulletHit = new AudioClip("hit", 0.5f);
        player.AddComponent<HaveLives>().livesSound = new AudioClip("life", 1);
        var rocket = Prefab("PlayerBullet", 3);
        rocket.AddComponent<DestroyBulletByCont>();
        var barrel = Child(player, "BarrelEnd", new Vector3(0.3f, 1.5f, 1));
        var flash = new GameObject("Flash").AddComponent<Renderer>();
        var shot2 = player.AddComponent<Shot2>();
        var shot = player.AddComponent<Shot>();
        // Shot and Shot2 share one rocket prefab, barrel, flash and clip, so either one launches
        // the same kind of rocket from the same point.
        shot2.rocketPrefab = shot.rocketPrefab = rocket.GetComponent<Rigidbody>();
        shot2.barrelEnd = shot.barrelEnd = barrel;
        shot2.flash = shot.flash = flash;
        shot2.shotAudio = shot.shotAudio = new AudioClip("shot", 0.5f);
        Child(player, "Body", Vector3.zero).gameObject.AddComponent<Animator>();
        player.AddComponent<PlaceGun>().Rgun = new GameObject("Gun");

        enemy = new GameObject("Enemy") { tag = "Enemy" };
        // The enemy stands 10 units along z from the player at the origin; its barrel below sits
        // at z = 9, one unit toward the player.
        enemy.transform.position = new Vector3(0, 0, 10);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<NavScript>().target = player.transform;
        enemy.AddComponent<LookAtObject>().target = player.transform;
        var fire = enemy.AddComponent<EnemyFire>();
        fire.rocketPrefab = Prefab("bullet", 3).GetComponent<Rigidbody>();
        // The script goes on the prefab object, so each bullet made from it carries its own copy.
        fire.rocketPrefab.gameObject.AddComponent<DestroyEnemyBullet>();
        fire.barrelEnd = Child(enemy, "BarrelEnd", new Vector3(0, 1.5f, 9));
        enemy.AddComponent<PlayerBulletKill>();

        // The only component is a Collider; a contact that passes it to the player is how the
        // Medic tag reaches the scripts.
        var medic = new GameObject("Medic") { tag = "Medic" };
        medic.transform.position = new Vector3(5, 0, 5);
        medic.AddComponent<Collider>();
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 3, -6);
        camera.AddComponent<TransformObject>();
        camera.AddComponent<Screenshot>();

        var manager = new GameObject("GameManager");
        manager.AddComponent<ScoreManager>().scoretext = score;
        manager.AddComponent<LivesManager>().Livestext = lives;
        manager.AddComponent<SaveLoad>();
        manager.AddComponent<QuitOnExit>();
        manager.AddComponent<AdBuddiz>();
        manager.AddComponent<AudioSource>();
        // The Button and NextLevelLoader share one object, so the click command and the level
        // managers find the same button, and Status can report it while it is active.
        next = new GameObject("Next");
        next.AddComponent<Button>();
        next.AddComponent<NextLevelLoader>();
        if (n == 1)
        {
            var game = manager.AddComponent<GameManager1>();
            (game.Player, game.deadText, game.NextLevelButton) = (player, dead, next.GetComponent<Button>());
        }
        else if (n == 2)
        {
            // Level 2 runs GameManager2 and GameManager3 side by side on the same object, and
            // neither is given the next button.
            var game = manager.AddComponent<GameManager2>();
            (game.Player, game.deadText) = (player, dead);
            manager.AddComponent<GameManager3>().Player = player;
        }
        else
        {
            var game = manager.AddComponent<GameControl>();
            (game.Player, game.deadText, game.NextLevelButton, game.LevelText) = (player, dead, next.GetComponent<Button>(), level);
            game.deathClip = new AudioClip("death", 2);
        }
    }

    /// <summary>
    /// The words player and enemy pick the fields; any other word is taken as a tag and gives the
    /// newest object in the scene with that tag, or null. Prefabs are not in the scene, so they are
    /// never found.
    /// </summary>
    public static GameObject Find(string name) => name == "player" ? player : name == "enemy" ? enemy
        : Engine.objects.LastOrDefault(o => o.tag == name);

    /// <summary>The collider of the newest object with that tag, or of a new one.</summary>
    public static Collider Tagged(string tag) =>
        Find(tag)?.GetComponent<Collider>() ?? new GameObject(tag, true) { tag = tag }.AddComponent<Collider>();

    /// <summary>
    /// Finds the component on the first active object that has it; when there is none, false
    /// reports the command as unknown.
    /// </summary>
    static bool Click<T>(Action<T> click) where T : Component
    {
        var button = UnityEngine.Object.FindObjectOfType<T>();
        if (button != null)
            click(button);
        return button != null;
    }

    /// <summary>
    /// Each known command returns true once it has run. Axis names may contain spaces: every word
    /// but the last is the name, so "axis Mouse X 1.5" sets "Mouse X" to 1.5. frames stops early
    /// once the game quits. For hit, when Find gives null the guard fails and the command falls
    /// through to unknown; missing words throw, and Main catches that.
    /// </summary>
    static bool Run(string[] w) => w[0] switch
    {
        "hold" => Do(() => Input.Hold(w[1])),
        "release" => Do(() => Input.Release(w[1])),
        "axis" => Do(() => Input.SetAxis(string.Join(" ", w[1..^1]), float.Parse(w[^1], CultureInfo.InvariantCulture))),
        "frames" => Do(() => { for (var i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) Engine.Frame(); }),
        "hit" when Find(w[1]) is GameObject obj => Do(() => Engine.Contact(obj, Tagged(w[2]))),
        "click" => w[1] switch
        {
            "new" => Click<NewGameStarter>(s => s.NewGame()),
            "continue" => Click<SavedGameLoader>(s => s.LoadGame()),
            "next" => Click<NextLevelLoader>(s => s.LoadScene()),
            "quit" => Click<QuitOnExit>(s => s.Exit()),
            "fire" => Click<Shot>(s => s.Mystart()),
            "screenshot" => Click<Screenshot>(s => s.gameObject.SendMessage("OnMouseDown")),
            _ => false,
        },
        _ => false,
    };

    static bool Do(Action action)
    {
        action();
        return true;
    }

    static string Status()
    {
        // The player check comes first so that on the menu, before any game level has been built,
        // the still-null texts are never touched.
        var shown = new[] { score, lives, level, dead }.Where(t => player != null && t.gameObject.activeSelf && t.text != "");
        var line = "level " + Application.loadedLevel + string.Concat(shown.Select(t => " | " + t.text));
        if (next != null && next.activeSelf)
            line += " | next level";
        if (player != null)
            line += " | health " + KillPlayer.currentHealth + " at " + player.transform.position
                + " heading " + player.transform.rotation.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture);
        // Counts only objects in the scene, so prefabs are left out.
        int Count(string tag) => Engine.objects.Count(o => o.tag == tag);
        return line + " | rockets " + Count("PlayerBullet") + ", bullets " + Count("bullet") + " | ads " + AdBuddizBinding.adsShown;
    }

    static void Main()
    {
        // The default builder does nothing, so this must be set before the first Load.
        Engine.BuildLevel = Build;
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // A blank line gives no words; it counts as known, prints nothing and skips Status.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool known;
            try { known = words.Length == 0 || Run(words); }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException) { known = false; }
            if (!known)
                Console.WriteLine("? " + line.Trim() + ": unknown, or nothing here to take it");
            else if (words.Length > 0)
                Console.WriteLine(Status());
        }
        // Reached when the game quits and also when input runs out, so preferences are written in
        // both cases.
        PlayerPrefs.Save();
    }
}
