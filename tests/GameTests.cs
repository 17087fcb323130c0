using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static void Frames(int n)
    {
        for (var i = 0; i < n; i++)
            Engine.Frame();
    }

    static void Load(int level)
    {
        Engine.BuildLevel = Example.Build;
        Engine.Load(level);
        Frames(1);
    }

    static GameObject Named(string name) => Engine.objects.First(o => o.name == name);

    [Fact]
    public void ThreePlayerBulletsKillAnEnemyForTenPoints()
    {
        Engine.Load(3);
        var manager = new GameObject("GameManager");
        var score = manager.AddComponent<ScoreManager>();
        score.scoretext = new GameObject("Score").AddComponent<Text>();
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<EnemyFire>();
        enemy.AddComponent<PlayerBulletKill>();
        Frames(1);
        for (var i = 0; i < 3; i++)
        {
            var rocket = new GameObject("Rocket") { tag = "PlayerBullet" };
            Engine.Contact(enemy, rocket.AddComponent<Collider>());
        }
        Frames(1);
        Assert.Equal("Score: 10", score.scoretext.text);
    }

    [Fact]
    public void LoadingButtonIsHiddenWhenTheMenuStarts()
    {
        Load(0);
        Assert.False(Named("Loading").activeSelf);
    }

    [Fact]
    public void MusicPlaysWhenTheMenuStarts()
    {
        Load(0);
        Assert.True(Named("Music").GetComponent<AudioSource>().isPlaying);
    }
}
