/*
 * xUnit tests that build the levels of Example.Build through the stub Engine, step them frame by
 * frame and check what the scripts do to the scene, sound, input and the static score and lives.
 * Most tests go through Load, which builds a level and plays one frame so that its objects have
 * started, and then feed input, contacts or static values before stepping Frames. Frame counts are
 * exact: at 60 frames a second, a wait of 2 s begun in one frame falls due 120 frames later.
 * Statics such as Time.time, ScoreManager.score, KillPlayer.currentHealth and the ad count carry
 * over from test to test, so tests either set them first or read them against an earlier value.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit runs this before each test; it resets the statics that tests change: the level
    /// builder, two lives, released keys and zeroed axes.
    /// </summary>
    public GameTests()
    {
        Engine.BuildLevel = Example.Build;
        LivesManager.Lives = 2;
        foreach (var name in new[] { "Fire1", "Jump", "UpArrow", "LeftArrow", "RightArrow" })
            Input.Release(name);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Mouse X", 0);
    }

    static void Frames(int n)
    {
        for (var i = 0; i < n; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Builds the level and plays one frame, so each of its objects has run Awake and Start.
    /// </summary>
    static void Load(int level)
    {
        Engine.Load(level);
        Frames(1);
    }

    /// <summary>
    /// Takes the first scene object with that name; it throws when there is none, so a test fails
    /// on a missing object.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(o => o.name == name);

    /// <summary>
    /// A contact to obj from the collider of the newest scene object with that tag, or from a new
    /// object that is kept out of the scene.
    /// </summary>
    static void Hit(GameObject obj, string tag) => Engine.Contact(obj, Example.Tagged(tag));

    /// <summary>
    /// Gives null for an inactive text, so a hidden label never matches an expected string.
    /// </summary>
    static string Shown(string name) => Named(name).activeSelf ? Named(name).GetComponent<Text>().text : null;

    [Fact]
    public void AdsShowWhenASceneStartsAndTwoSecondsIntoALevel()
    {
        // adsShown is static and kept across tests, so the count is read against its value before
        // this test.
        var shown = AdBuddizBinding.adsShown;
        Load(3);
        // The ad when the scene starts comes in Load's frame; with 119 more frames only 119/60 s
        // have passed since then, one frame short of the second ad.
        Frames(119);
        Assert.Equal(shown + 1, AdBuddizBinding.adsShown);
        Frames(1);
        Assert.Equal(shown + 2, AdBuddizBinding.adsShown);
    }

    [Fact]
    public void PlayerWalksAlongItsHeadingAndFallsBackAfterAJump()
    {
        Load(1);
        var player = Example.player.transform;
        // A heading of 90 turns forward onto +x, so one second of full Vertical input is expected
        // to carry the player 6 units along x.
        player.Rotate(0, 90, 0);
        Input.SetAxis("Vertical", 1);
        Frames(60);
        Assert.Equal(6, player.position.x, 3);
        Input.SetAxis("Vertical", 0);
        Input.Hold("Jump");
        // GetButtonDown sees Jump only in the frame it is held down, because the stub clears down
        // at the end of every frame.
        Frames(1);
        Input.Release("Jump");
        Assert.True(player.position.y > 0);
        Frames(60);
        Assert.Equal(0, player.position.y);
    }

    [Fact]
    public void ArrowKeysAndTheMouseTurnAndMove()
    {
        Load(1);
        var player = Example.player.transform;
        var camera = Named("Camera").transform;
        Input.Hold("UpArrow");
        Frames(30);
        Input.Release("UpArrow");
        // The camera starts at z = -6, so -1 means half a second of UpArrow moved it 5 units.
        Assert.Equal(-1, camera.position.z, 3);
        Input.Hold("RightArrow");
        Frames(30);
        Input.Release("RightArrow");
        Assert.Equal(125, player.rotation.eulerAngles.y, 2);
        Assert.Equal(25, camera.rotation.eulerAngles.y, 2);
        Input.SetAxis("Mouse X", 1.5f);
        Frames(1);
        // A single frame of Mouse X at 1.5 is expected to add 3 degrees to the player's heading.
        Assert.Equal(128, player.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void FireLaunchesOneRocketFromTheBarrelThenFlashesAndSounds()
    {
        Load(1);
        var shot = Example.player.GetComponent<Shot>();
        var sound = Example.player.GetComponent<AudioSource>();
        // Find gives the newest rocket, so each call checks the latest launch; the flash is on
        // while the shot sound has not yet started.
        void Launched(int count)
        {
            Assert.Equal(count, Engine.objects.Count(o => o.tag == "PlayerBullet"));
            Assert.Equal(shot.barrelEnd.position, Example.Find("PlayerBullet").transform.position);
            Assert.Equal(shot.barrelEnd.forward * 500, Example.Find("PlayerBullet").GetComponent<Rigidbody>().force);
            Assert.True(shot.flash.enabled);
            Assert.False(sound.isPlaying);
        }
        Input.Hold("Fire1");
        // Fire1 stays held for the next 66 frames, and a count of two only after Mystart shows
        // that holding the button launches no more rockets.
        Frames(1);
        Launched(1);
        Frames(6);
        Assert.False(shot.flash.enabled);
        Assert.Same(shot.shotAudio, sound.clip);
        Assert.True(sound.isPlaying);
        // The 60 frames let the first shot sound end, so isPlaying afterwards shows the second
        // shot started it again; the first rocket's 3 s lifetime keeps it in the scene.
        Frames(60);
        shot.Mystart();
        Launched(2);
        Frames(6);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void BulletsLeaveOnTheirTargetsContactOrTheirLifetime()
    {
        Load(1);
        Example.player.GetComponent<Shot>().Mystart();
        Example.enemy.GetComponent<EnemyFire>().Fire();
        var rocket = Example.Find("PlayerBullet");
        var bullet = Example.Find("bullet");
        // Contacts arrive at once, but a removal through Object.Destroy waits for the doomed list
        // of the next Frame; a rocket on the player and a bullet on the enemy are expected to
        // stay.
        Hit(rocket, "Player");
        Hit(bullet, "Enemy");
        Frames(1);
        Assert.Contains(rocket, Engine.objects);
        Assert.Contains(bullet, Engine.objects);
        Hit(rocket, "Enemy");
        Frames(1);
        Assert.DoesNotContain(rocket, Engine.objects);
        Hit(bullet, "Player");
        Frames(1);
        Assert.DoesNotContain(bullet, Engine.objects);
        Example.player.GetComponent<Shot>().Mystart();
        // The rocket's 3 s lifetime is expected to end in the 181st frame, not the 180th, because
        // the count begins with the frame that starts the new rocket.
        Frames(180);
        Assert.NotNull(Example.Find("PlayerBullet"));
        Frames(1);
        Assert.Null(Example.Find("PlayerBullet"));
    }

    [Fact]
    public void EnemyFiresTwoSecondsInThenEveryFireRateUntilDisabled()
    {
        // Engine.Load runs no frame, so FireRate is already changed when the enemy's first frame
        // starts its scripts.
        Engine.Load(1);
        var fire = Example.enemy.GetComponent<EnemyFire>();
        fire.FireRate = 1;
        // Two seconds after that first frame fall due in frame 121; Due's half-frame margin keeps
        // float drift from pushing this to frame 122.
        Frames(120);
        Assert.Null(Example.Find("bullet"));
        Frames(1);
        Assert.Equal(fire.barrelEnd.forward * 5000, Example.Find("bullet").GetComponent<Rigidbody>().force);
        Frames(60);
        Assert.Equal(2, Engine.objects.Count(o => o.tag == "bullet"));
        // The stub resumes waiting routines only for enabled scripts, so the repeat holds while
        // EnemyFire is off.
        fire.enabled = false;
        Frames(60);
        Assert.Equal(2, Engine.objects.Count(o => o.tag == "bullet"));
    }

    [Fact]
    public void EnemyChasesAndFacesThePlayerWithTheGunInHand()
    {
        Load(1);
        // With the enemy at (0, 0, 10), the direction to the player is (10, 0, -10), and atan2(10,
        // -10) gives a heading of 135 degrees.
        Example.player.transform.position = new Vector3(10, 0, 0);
        Frames(1);
        Assert.Equal(new Vector3(10, 0, 0), Example.enemy.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(135, Example.enemy.transform.rotation.eulerAngles.y, 3);
        // The stub makes the bone on its first request and returns the same transform after that,
        // so the Gun's parent can be compared by reference.
        var hand = Named("Body").GetComponent<Animator>().GetBoneTransform(HumanBodyBones.RightHand);
        Assert.Same(hand, Named("Gun").transform.parent);
    }

    [Fact]
    public void ThreePlayerBulletsKillAnEnemyForTenPoints()
    {
        Load(1);
        var enemy = Example.enemy;
        // A bullet hit and two rocket hits leave no trigger; Die is checked only after the fourth
        // rocket.
        Hit(enemy, "bullet");
        Hit(enemy, "PlayerBullet");
        Hit(enemy, "PlayerBullet");
        Assert.Empty(enemy.GetComponent<Animator>().triggers);
        Hit(enemy, "PlayerBullet");
        Hit(enemy, "PlayerBullet");
        Assert.Contains("Die", enemy.GetComponent<Animator>().triggers);
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        Assert.False(enemy.GetComponent<EnemyFire>().enabled);
        // The hits come just after Load's frame; the enemy is expected to stay through 239 frames
        // and leave in the 240th, 4 s later.
        Frames(239);
        Assert.Equal("Score: 10", Shown("Score"));
        Assert.Contains(enemy, Engine.objects);
        Frames(1);
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void ScoreIsResetWhenItsSceneStarts()
    {
        ScoreManager.score = 50;
        // Level 4 is built with GameControl, as is every level from 3 up, and the score set
        // beforehand is expected to show as 0 after its first frame.
        Load(4);
        Assert.Equal("Score: 0", Shown("Score"));
    }

    [Fact]
    public void AnEnemyBulletCostsOneHealthAndFlashesTheDamageImage()
    {
        Load(1);
        var kill = Example.player.GetComponent<KillPlayer>();
        // The rocket's contact costs no health; only the bullet takes one.
        Hit(Example.player, "PlayerBullet");
        Hit(Example.player, "bullet");
        Assert.Equal(9, KillPlayer.currentHealth);
        Assert.Equal(kill.flashColour, kill.damageImage.color);
        // The hit sound is expected to start in the 12th frame, the same frame the damage image
        // goes back to clear.
        Frames(11);
        Assert.False(Example.player.GetComponent<AudioSource>().isPlaying);
        Frames(1);
        Assert.Equal(kill.clearColor, kill.damageImage.color);
        Assert.Same(kill.BulletHit, Example.player.GetComponent<AudioSource>().clip);
        Assert.True(Example.player.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(9, kill.HealthSlider.value);
    }

    [Fact]
    public void AMedicPickupAddsALife()
    {
        Load(1);
        var medic = Named("Medic");
        // The contact carries the medic's own collider, so the scripts see the Medic tag; lives go
        // from the constructor's 2 to 3.
        Engine.Contact(Example.player, medic.GetComponent<Collider>());
        Frames(1);
        Assert.Equal("Lives: 3", Shown("Lives"));
        Assert.DoesNotContain(medic, Engine.objects);
        Assert.True(Example.player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GameControlShowsTheLevelAndTheNextButtonAtOneHundred()
    {
        Load(3);
        Frames(120);
        Assert.Equal("Level:3", Shown("Level"));
        // The score is static, so changing it between frames is enough for the next frame's check.
        ScoreManager.score = 90;
        Frames(1);
        Assert.False(Example.next.activeSelf);
        ScoreManager.score = 100;
        Frames(1);
        Assert.True(Example.next.activeSelf);
    }

    [Fact]
    public void GameControlReloadsTheLevelOnADeathAndGoesBackWithoutLives()
    {
        Load(3);
        Frames(120);
        var (player, death) = (Example.player, Named("GameManager").GetComponent<AudioSource>());
        var dead = Named("Dead");
        KillPlayer.currentHealth = 0;
        // One frame after health reaches 0, a life is gone and the death clip plays; the reload
        // comes in the frame after that, with a new player object and full health.
        Frames(1);
        Assert.Equal(1, LivesManager.Lives);
        Assert.Equal("Oops..You're Dead", dead.GetComponent<Text>().text);
        Assert.True(death.isPlaying);
        Frames(1);
        Assert.NotSame(player, Example.player);
        Assert.Equal(10, KillPlayer.currentHealth);
        // With no lives left, the same death sends the game to level 2 instead of a reload.
        LivesManager.Lives = 0;
        KillPlayer.currentHealth = 0;
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void GameManager1ShowsTheNextButtonAtNinetyAndReloadsOnADeath()
    {
        Load(1);
        Assert.False(Example.next.activeSelf);
        // Level 1 shows its next button at a score of 90, while GameControl waits for 100.
        ScoreManager.score = 90;
        Frames(1);
        Assert.True(Example.next.activeSelf);
        var player = Example.player;
        KillPlayer.currentHealth = 0;
        Frames(1);
        Assert.Equal(1, LivesManager.Lives);
        Assert.NotSame(player, Example.player);
    }

    [Fact]
    public void GameManager2EndsTheGameWhenTheLastLifeIsLostAndLetsTheLevelBePlayedAgain()
    {
        Load(2);
        // This Dead text belongs to the level 2 scene, and its text is still read after the game
        // has moved on to level 1.
        var dead = Named("Dead");
        LivesManager.Lives = 1;
        KillPlayer.currentHealth = 0;
        // The level stays 2 through 121 frames; the 122nd sets Game Over and loads level 1.
        Frames(121);
        Assert.Equal(2, Application.loadedLevel);
        Frames(1);
        Assert.Equal("Game Over", dead.GetComponent<Text>().text);
        Assert.Equal(1, Application.loadedLevel);
        Load(2);
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void GameManager3TakesOneLifeTwoSecondsAfterHealthRunsOut()
    {
        Load(2);
        KillPlayer.currentHealth = 0;
        // With health at 0, a life is expected to go 2 s after the first frame, in the 121st;
        // three more seconds take no second life.
        Frames(120);
        Assert.Equal(2, LivesManager.Lives);
        Frames(1);
        Assert.Equal(1, LivesManager.Lives);
        Frames(180);
        Assert.Equal(1, LivesManager.Lives);
    }

    [Fact]
    public void MenuStartsANewGameAndButtonsMoveOnOrQuit()
    {
        Load(0);
        // NewGame's load happens at the end of the next frame, and that level's next button leads
        // to level 2.
        Object.FindObjectOfType<NewGameStarter>().NewGame();
        Frames(1);
        Example.next.GetComponent<NextLevelLoader>().LoadScene();
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
        // Level 10 is built with GameControl, and its next button leads back to the menu, level 0.
        Load(10);
        Example.next.GetComponent<NextLevelLoader>().LoadScene();
        Frames(1);
        Assert.Equal(0, Application.loadedLevel);
        Object.FindObjectOfType<QuitOnExit>().Exit();
        Assert.True(Engine.quit);
        // Engine.quit is static, so it is cleared for the tests that follow.
        Engine.quit = false;
    }

    [Fact]
    public void ContinueLoadsTheSavedLevelOrTheMenu()
    {
        PlayerPrefs.DeleteAll();
        Load(0);
        var menu = Named("Menu");
        // With nothing saved, Continue reloads the menu, so Menu becomes a new object.
        Object.FindObjectOfType<SavedGameLoader>().LoadGame();
        Frames(1);
        Assert.NotSame(menu, Named("Menu"));
        // A frame of level 4 is expected to save that level, which Continue then loads.
        Load(4);
        Frames(1);
        Load(0);
        Object.FindObjectOfType<SavedGameLoader>().LoadGame();
        Frames(1);
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void LoadingButtonIsHiddenWhenTheMenuStarts()
    {
        Load(0);
        Assert.False(Named("Loading").activeSelf);
    }

    [Fact]
    public void FootstepsSoundOnlyWhileWalking()
    {
        Load(1);
        var steps = Example.player.GetComponent<AudioSource>();
        // Standing still plays no step; a frame of walking starts the 0.4 s step clip with a
        // random volume and pitch, and the pitch is expected to stay the same while that clip
        // still plays.
        Frames(5);
        Assert.False(steps.isPlaying);
        Input.SetAxis("Vertical", 1);
        Frames(1);
        Assert.True(steps.isPlaying);
        Assert.InRange(steps.volume, 0.8f, 1);
        Assert.InRange(steps.pitch, 0.8f, 1.1f);
        var pitch = steps.pitch;
        Frames(1);
        Assert.Equal(pitch, steps.pitch);
    }

    [Fact]
    public void AClickOnTheCameraTakesAScreenshot()
    {
        File.Delete("Screenshot.png");
        Load(1);
        // The file is expected as soon as the message arrives, with no frame run.
        Named("Camera").SendMessage("OnMouseDown");
        Assert.True(File.Exists("Screenshot.png"));
    }

    [Fact]
    public void MusicPlaysWhenTheMenuStarts()
    {
        Load(0);
        // The music clip lasts 120 s, so it counts as playing from Load's frame on.
        Assert.True(Named("Music").GetComponent<AudioSource>().isPlaying);
    }
}
