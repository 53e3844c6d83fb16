/*
 * Checks the soldier, guard and sniper through their components and Do commands, moving the player
 * by hand to trigger a wake-up by sight, by nearness or by a ray. Each test reads combat state
 * after fixed spans of simulated time, so the expected numbers depend on the scene layout and on
 * how long Run advances.
 */
using UnityEngine;
using Xunit;

/// <summary>The soldier, the guard and the sniper, and an enemy's death.</summary>
public class EnemyTests : GameTest
{
    static void MovePlayer(float x, float z) { Player.transform.position = new Vector3(x, 0, z); }
    /// <summary>
    /// Reads the AI component's isActive field through the command line, which answers with the
    /// text True or False.
    /// </summary>
    static bool Awake(string enemy, string ai) { return Do("show " + enemy + " " + ai + " isActive") == "True"; }

    [Fact]
    public void TheSoldierPatrolsSeesChasesTakesCoverFiresAndReloads()
    {
        Play();
        Run(3);
        Transform soldier = Obj("EnemySoldier").transform;
        Assert.InRange(soldier.position.z, 45f, 59.5f);
        Assert.True(Get<Animator>("EnemySoldier").bools["walk"]);
        // At (8, 20) the soldier should see the player and wake within 0.2 s.
        MovePlayer(8, 20);
        Run(0.2f);
        Assert.True(Get<EnemyAI>("EnemySoldier").amIActive());
        // After 22 s of combat the soldier should be firing from the first cover point. Each hit
        // costs 60 hit points, so the loss from 1000 must be a multiple of 60.
        Run(22);
        EnemyCover cover = Get<EnemyCover>("EnemySoldier");
        CoverPoint[] points = EnemiesCoverPointsManager.instance.allPoints;
        Assert.Equal(CoverStatus.Fire, cover.coverStatus);
        Assert.True(points[0].occupied && !points[1].occupied);
        Assert.True(Player.hitPoints < 1000 && (1000 - Player.hitPoints) % 60 == 0);
        Assert.True(Get<ParticleEmitter>("Tracer").emitted > 0);
        EnemyAttack attack = Get<EnemyAttack>("EnemySoldier");
        // An empty magazine sends the soldier back to Safe cover; 2.1 s later it has 30 rounds and
        // is at Fire again.
        attack.bulletsLeft = 0;
        Run(0.1f);
        Assert.Equal(CoverStatus.Safe, cover.coverStatus);
        Run(2.1f);
        Assert.Equal(30f, attack.bulletsLeft);
        Assert.Equal(CoverStatus.Fire, cover.coverStatus);

        // Dying must free the cover point at once, and the soldier must then neither fire nor
        // move.
        Do("send EnemySoldier Die");
        Assert.False(points[0].occupied);
        float health = Player.hitPoints;
        Vector3 at = soldier.position;
        Run(3);
        Assert.Equal(health, Player.hitPoints);
        Assert.Equal(at, soldier.position);
    }

    [Fact]
    public void SightNeedsTheConeTheRangeAndAClearLine()
    {
        Start(2);
        Frames(1);
        EnemySight sight = Get<EnemySight>("EnemySoldier");
        // The first position is in sight; each of the three later ones is expected to break sight.
        MovePlayer(8, 30);
        Assert.True(sight.isPlayerInsight());
        MovePlayer(0, 25);
        Assert.False(sight.isPlayerInsight());
        MovePlayer(25, 45);
        Assert.False(sight.isPlayerInsight());
        MovePlayer(8, 15);
        Assert.False(sight.isPlayerInsight());
    }

    [Fact]
    public void APlayerWithinThreeUnitsWakesTheSoldierUnseen()
    {
        Play();
        // Sight fails here, so waking within one frame has to come from the player being within
        // three units.
        MovePlayer(0, 62.5f);
        Assert.False(Get<EnemySight>("EnemySoldier").isPlayerInsight());
        Frames(1);
        Assert.True(Get<EnemyAI>("EnemySoldier").amIActive());
    }

    [Fact]
    public void AnOccupiedCoverPointIsRefused()
    {
        Start(2);
        Frames(1);
        EnemyCover cover = Get<EnemyCover>("EnemySoldier");
        CoverPoint[] points = EnemiesCoverPointsManager.instance.allPoints;
        // With the point already taken, SetCoverPoint logs the refusal, and ResetCoverPoint must
        // not free a point this soldier never held.
        points[0].occupied = true;
        cover.SetCoverPoint(0);
        Assert.Equal("Invalid Cover Point!", MyLogger.log);
        cover.ResetCoverPoint();
        Assert.True(points[0].occupied);
    }

    [Fact]
    public void TheGuardWakesOnItsRayBreaksTheCrateFiresAndReloads()
    {
        Play();
        // At x 36 the player crosses the guard's ray. One second later the crate is gone and a
        // single 60-point hit has landed: 1000 - 60 = 940.
        MovePlayer(36, 0);
        Frames(1);
        Assert.True(Awake("Guard", "GuardAI"));
        Run(1);
        Assert.Null(Obj("Crate"));
        Assert.Equal(940f, Player.hitPoints);
        EnemyAttack1 attack = Get<EnemyAttack1>("Guard");
        // With no rounds left the guard is reloading by 2 s and holds 30 rounds 0.3 s later.
        attack.bulletsLeft = 0;
        Run(2);
        Assert.True(attack.reloading);
        Run(0.3f);
        Assert.Equal(30f, attack.bulletsLeft);
        Do("send Guard Die");
        float health = Player.hitPoints;
        Run(2);
        Assert.False(Awake("Guard", "GuardAI"));
        Assert.Equal(health, Player.hitPoints);
    }

    [Fact]
    public void TheSniperWakesOnItsTowerRayChasesAndFires()
    {
        Play();
        MovePlayer(-45, 0);
        Frames(1);
        Assert.True(Awake("EnemySniper", "SniperAI"));
        Run(4);
        Assert.InRange(Obj("EnemySniper").transform.position.x, -40f, -34f);
        Assert.True(Player.hitPoints < 1000);
        Do("send EnemySniper Die");
        float health = Player.hitPoints;
        Run(2);
        Assert.Equal(health, Player.hitPoints);
    }

    [Fact]
    public void ADeadSoldierThrowsItsWeapon()
    {
        Play();
        // 100 damage kills the soldier: its gun is hidden, and a dropped gun is spawned that rises
        // over the first frames and is removed within 30 s.
        Do("click EnemySoldier CharacterDamage ApplyDamage 100");
        Assert.False(Active("EnemyGun"));
        Assert.True(Active("EmptyHands") && Active("Wireless"));
        Transform thrown = Obj("EnemyGunDrop(Clone)").transform;
        float y = thrown.position.y;
        Frames(3);
        Assert.True(thrown.position.y > y);
        Run(30);
        Assert.Null(Obj("EnemyGunDrop(Clone)"));
        Do("send EnemySoldier OnParticleCollision");
        Assert.True(Logged("Collision"));
    }
}
