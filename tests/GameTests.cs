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
}
