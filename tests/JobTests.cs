// One test for each job of the game, played through scene 0 as the example builds it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class JobTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. It captures
    /// console output, empties the in-memory prefs (the file is left as it is), seeds Random with 2
    /// so spawns repeat, and loads a fresh scene.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Random.InitState(2);
        Engine.Load(Scene0.Build);
    }

    /// <summary>
    /// The keys are held in every frame. Input.before is the previous frame's set, so GetKeyDown is
    /// true only in the first frame of a run that follows a frame without the key.
    /// </summary>
    static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }

    /// <summary>
    /// The caption waits for the next frame's OnGUI, which matches buttons by prefix. It is cleared
    /// after OnGUI, so a click that matches no button is lost.
    /// </summary>
    static void Click(string caption)
    {
        Engine.Click(caption);
        Engine.Frame();
    }

    /// <summary>
    /// A destroyed ship has left the scene's object list, so this is then null; the prefab ship is
    /// never in that list.
    /// </summary>
    static SpaceShipController Ship => Object.FindObjectOfType<SpaceShipController>();
    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();
    /// <summary>
    /// Copies keep their prefab's name, so this finds every live copy of a prefab.
    /// </summary>
    static GameObject[] Drawn(string name) => All<SpriteRenderer>().Select(r => r.gameObject).Where(g => g.name == name).ToArray();
    static string Screen => string.Join("\n", Engine.ScreenText);
    /// <summary>
    /// Counts exact "sound: clip" lines in everything the test has written to the console so far.
    /// </summary>
    int Sounds(string clip) => output.ToString().Split('\n').Count(line => line == "sound: " + clip);

    [Fact]
    public void SpawnsTheSavedShipAtTheOrigin()
    {
        PlayerPrefs.SetInt("CurrentShip", 2);
        Engine.Load(Scene0.Build);
        // The first frame runs every Start, which spawns the ship.
        Play(1);
        Assert.Equal("Ship 3", Ship.gameObject.name);
        Assert.Equal(Vector3.zero, Ship.transform.position);
    }

    [Fact]
    public void FliesWithWasdInsideTheViewAndLevel()
    {
        Play(1);
        Rigidbody2D body = Ship.GetComponent<Rigidbody2D>();
        Play(1, KeyCode.W, KeyCode.A);
        Assert.Equal(new Vector2(-4, 4), body.velocity);
        Play(1, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);
        Assert.Equal(new Vector2(4, -4), body.velocity);
        // The ship is turned 1 radian about z. With speed 4, 120 frames move it 8 units, which is
        // more than the 6.67 and 5 needed to reach the view's left and bottom edges.
        Ship.transform.rotation = Quaternion.EulerRotation(0, 0, 1);
        Play(120, KeyCode.S, KeyCode.A);
        Assert.Equal(Quaternion.identity, Ship.transform.rotation);
        // With the camera at (0, 0, -10) and size 5, the view is 13.33 wide, so viewport (0, 0,
        // 10) maps to world (-6.67, -5, 0), the bottom-left corner.
        Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10)), Ship.transform.position);
    }

    [Fact]
    public void BoostsWhileFuelLastsAndWaitsForARefill()
    {
        Play(1);
        Rigidbody2D body = Ship.GetComponent<Rigidbody2D>();
        ParticleSpawnerr exhaust = Ship.GetComponentsInChildren<ParticleSpawnerr>()[0];
        Play(1, KeyCode.Space, KeyCode.W, KeyCode.D);
        // Speed 4 plus Acceleration 3 gives 7. The exhaust lengthens from 0.5 to 0.8, its
        // Direction doubles to (0, -4) and Range.x doubles to 0.6.
        Assert.Equal(new Vector2(7, 7), body.velocity);
        Assert.Equal(0.8, exhaust.LifeTime, 3);
        Assert.Equal((new Vector2(0, -4), new Vector2(0.6f, 0.2f)), (exhaust.Direction, exhaust.Range));
        // After 126 boost frames, about 2.1 seconds, with MaxFuel 2, the boost has ended and
        // everything is back to its normal values.
        Play(125, KeyCode.Space, KeyCode.W);
        Assert.Equal(4, body.velocity.y);
        Assert.Equal(0.5f, exhaust.LifeTime);
        // Thirty idle frames still do not allow a boost, but 70 do.
        Play(30);
        Play(1, KeyCode.Space, KeyCode.W);
        Assert.Equal(4, body.velocity.y);
        Play(40);
        Play(1, KeyCode.Space, KeyCode.W);
        Assert.Equal(7, body.velocity.y);
    }

    [Fact]
    public void ExhaustEmitsParticlesThatGoAfterTheirLifeTime()
    {
        // Sixty-one frames are enough for the spawn rate of 10 a second and LifeTime 0.5 to hold 5
        // particles alive.
        Play(61);
        ParticleSpawnerr exhaust = Ship.GetComponentsInChildren<ParticleSpawnerr>()[0];
        Particle[] particles = All<Particle>();
        Assert.Equal(5, particles.Length);
        Assert.Contains(particles, p => p.transform.position.y < exhaust.transform.position.y);
        Assert.All(particles, p =>
        {
            Assert.Equal(exhaust.Color, p.GetComponent<SpriteRenderer>().color);
            // With Direction (0, -2) and Range (0.3, 0.2), x must lie in [-0.3, 0.3] and y in
            // [-2.2, -1.8].
            Assert.InRange(p.velocity.x, exhaust.Direction.x - exhaust.Range.x, exhaust.Direction.x + exhaust.Range.x);
            Assert.InRange(p.velocity.y, exhaust.Direction.y - exhaust.Range.y, exhaust.Direction.y + exhaust.Range.y);
        });
    }

    [Fact]
    public void IceBlastExplodesMeteorsThenCoolsDown()
    {
        Play(1);
        Assert.Contains("Explosion Ready (press Q)", Screen);
        Play(1, KeyCode.Q);
        Assert.Equal(Ship.transform.position, Assert.Single(Drawn("Ice Blast")).transform.position);
        Assert.DoesNotContain("Explosion Ready", Screen);
        // The blast goes after one second. Counting from the press, it is not ready again after
        // 176 frames but is ready by 186.
        Play(60);
        Assert.Empty(Drawn("Ice Blast"));
        Play(115);
        Assert.DoesNotContain("Explosion Ready", Screen);
        Play(10);
        Assert.Contains("Explosion Ready (press Q)", Screen);
        Meteorite meteor = null;
        // 2.2 is well inside the blast's reach of 2.9, so the meteor stays in range even after
        // drifting another frame. The loop stops at frame 1200 in case no meteor ever comes near.
        while (Engine.FrameCount < 1200 && meteor == null)
        {
            Play(1);
            meteor = All<Meteorite>().FirstOrDefault(m => Distance(m.transform.position, Ship.transform.position) < 2.2f);
        }
        Play(1, KeyCode.Q);
        // One more frame lets the trigger fire and the end-of-frame removal happen; after that,
        // the destroyed meteor compares equal to null.
        Play(1);
        Assert.True(meteor == null);
        Assert.NotEmpty(Drawn("Explosion"));
        // Every explosion here is expected to come with one death sound.
        Assert.Equal(Drawn("Explosion").Length, Sounds("death"));

        PlayerPrefs.SetInt("CurrentShip", 1);
        Engine.Load(Scene0.Build);
        // Ship 2 has no blast prefab, so even 30 frames of Q produce nothing.
        Play(30, KeyCode.Q);
        Assert.Empty(Drawn("Ice Blast"));
        Assert.DoesNotContain("Explosion Ready", Screen);
    }

    /// <summary>
    /// Measures in the xy plane only; z is left out.
    /// </summary>
    static float Distance(Vector3 a, Vector3 b) => Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    [Fact]
    public void SelfDestructEndsTheRound()
    {
        Play(1);
        Play(1, KeyCode.R);
        // The extra frame lets the removal at the end of the previous frame be seen.
        Play(1);
        Assert.True(Ship == null);
        Assert.Single(Drawn("Explosion"));
        Assert.True(Object.FindObjectOfType<WinController>().isFinihsed);
    }

    [Fact]
    public void MeteorWavesAimAtTheShipOrCoinAndSpeedUp()
    {
        MeteoriteSpawner spawner = All<MeteoriteSpawner>().Single(s => s.XSpeed);
        Play(119);
        Assert.Empty(All<Meteorite>());
        Play(2);
        Assert.Equal(2, All<Meteorite>().Length);
        Meteorite meteor = All<Meteorite>().Single(m => Distance(m.transform.position, spawner.transform.position) < 0.2f);
        Vector2 v = meteor.GetComponent<Rigidbody2D>().velocity;
        // A zero cross product with a positive dot product means the velocity points straight at
        // the target, whether the ship or the coin.
        Assert.Contains(new[] { Ship.transform.position, Object.FindObjectOfType<Coin>().transform.position }, target =>
        {
            Vector3 d = target - spawner.transform.position;
            return Math.Abs(d.x * v.y - d.y * v.x) < 0.01f && d.x * v.x + d.y * v.y > 0;
        });
        // After the first wave, the tests expect TimeBetween to go from 1.5 to 1.47, maxVelX from
        // 1.5 to 1.55 and minVelX from -1 to -0.96.
        Assert.InRange(spawner.time_till_Next, 1.9f, 2.2f);
        Assert.Equal(1.47, spawner.TimeBetween, 3);
        Assert.Equal(1.55, spawner.maxVelX, 3);
        Assert.Equal(-0.96, spawner.minVelX, 3);
        Play(1, KeyCode.R);
        Play(600);
        // Meteors spawned after the ship is gone must still move.
        Assert.All(All<Meteorite>(), m => Assert.NotEqual(new Vector2(0, 0), m.GetComponent<Rigidbody2D>().velocity));
    }

    [Fact]
    public void MeteorsSpinExpireAndDestroyTheShip()
    {
        while (All<Meteorite>().Length == 0)
            Play(1);
        int born = Engine.FrameCount;
        // The spinning meteor is chosen so that the rotation check below means something.
        Meteorite meteor = All<Meteorite>().First(m => m.rotation != 0);
        Play(1);
        Quaternion turned = meteor.transform.rotation;
        Play(1);
        Assert.NotEqual(turned, meteor.transform.rotation);
        // lifeSpan 8 is 480 frames, so the ship is expected to be hit before frame 470 of the
        // meteor's life.
        while (Engine.FrameCount < born + 470 && Ship != null)
            Play(1);
        Assert.True(Ship == null);
        Assert.True(Object.FindObjectOfType<WinController>().isFinihsed);
        Assert.Single(Drawn("Explosion"));
        // The meteor's last position is taken at frame 478 of its life; 4 frames later it is gone,
        // with no explosion near that spot.
        Play(born + 478 - Engine.FrameCount);
        Vector3 last = meteor.transform.position;
        Play(4);
        Assert.True(meteor == null);
        Assert.DoesNotContain(Drawn("Explosion"), e => Distance(e.transform.position, last) < 0.5f);
    }

    [Fact]
    public void CoinsGiveScoreAndACoinThenRespawn()
    {
        Play(125);
        ScoreManager score = Object.FindObjectOfType<ScoreManager>();
        Coin coin = Assert.Single(All<Coin>());
        Vector3 view = Camera.main.WorldToViewportPoint(coin.transform.position);
        // The coin must lie in the middle 80% of the view on both axes.
        Assert.InRange(view.x, 0.1f, 0.9f);
        Assert.InRange(view.y, 0.1f, 0.9f);
        float before = score.score;
        Ship.transform.position = coin.transform.position;
        Play(1);
        // The expected gain is 1.125 × (20 + 1/60), about 22.52.
        Assert.Equal(before + 1.125 * (20 + 1 / 60f), score.score, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, Sounds("coin"));
        Play(1);
        Assert.True(coin == null);
        Assert.Single(All<Coin>());
        Assert.Contains(All<AudioSource>(), s => s.clip.name == "coin");
        // The coin clip lasts 0.5 seconds, 30 frames, after which its source must be gone.
        Play(30);
        Assert.DoesNotContain(All<AudioSource>(), s => s.clip.name == "coin");
    }

    [Fact]
    public void ScoreRisesWhileTheShipLivesAndTheHudShowsIt()
    {
        ScoreManager score = Object.FindObjectOfType<ScoreManager>();
        BackGroundMover background = Object.FindObjectOfType<BackGroundMover>();
        Play(121);
        // After about 2 seconds, the background speed has grown from 2 to 2.1 and the score has
        // reached about 2.
        Assert.Equal(2.1, background.speed, 3);
        Assert.Equal(2, score.score, 1);
        Play(60);
        Assert.Equal(3.125, score.score, 1);
        Assert.Contains("Score: 3", Screen);
        Assert.Contains("Coins: 0", Screen);
        Play(1, KeyCode.R);
        float final = score.score;
        Play(60);
        // Once the ship is destroyed, the score no longer changes.
        Assert.Equal(final, score.score);
    }

    [Fact]
    public void BackgroundLayersScrollAndJumpBack()
    {
        BackGroundMover background = Object.FindObjectOfType<BackGroundMover>();
        Transform one = background.BackGround1.transform, two = background.BackGround2.transform;
        float before;
        // The loop runs until layer one stops moving down, that is, until it has jumped back. It
        // gives up at frame 1200.
        do
        {
            before = one.position.y;
            Play(1);
        }
        while (one.position.y < before && Engine.FrameCount < 1200);
        Assert.InRange(before, -16.3f, -16f);
        // The layer moved one more step and then rose by 30.3, with 14 + 16.3 written out.
        Assert.Equal(new Vector3(-1, 14 + (before - Time.deltaTime * background.speed) + 16.3f, 0), one.position);
        Assert.InRange(two.position.y, -2f, -1f);
    }

    [Fact]
    public void MusicLoopsAndOnePlayerLivesThroughARestart()
    {
        Play(1);
        MusicPlayer player = Assert.Single(All<MusicPlayer>());
        Play(241);
        // A 4-second clip is 240 frames, so by frame 242 it has started twice.
        Assert.Equal(2, Sounds("music"));
        Play(1, KeyCode.R);
        Play(1);
        Click("Restart");
        Play(2);
        // After a reload, the very same MusicPlayer must be the only one left.
        Assert.Same(player, Assert.Single(All<MusicPlayer>()));
    }

    [Fact]
    public void ExplosionsGoAfterTheirTime()
    {
        Play(1);
        Play(1, KeyCode.R);
        Play(100);
        // The explosion is made in frame 2; it is still there 100 frames later and gone 3 frames
        // after that.
        Assert.Single(Drawn("Explosion"));
        Play(3);
        Assert.Empty(Drawn("Explosion"));
    }

    [Fact]
    public void GameOverShowsScoresSavesAHighScoreAndRestarts()
    {
        Play(150);
        Play(1, KeyCode.R);
        Play(60);
        int final = (int)Object.FindObjectOfType<ScoreManager>().score;
        Assert.Contains("HIGHEST SCORE: " + final, Screen);
        Assert.Contains("FINAL SCORE: " + final, Screen);
        Assert.Contains("YOU LOST", Screen);
        // The death sound must play only once, even though the game-over screen is shown for 60
        // frames.
        Assert.Equal(1, Sounds("death"));
        Assert.Equal(final, PlayerPrefs.GetInt("High Score"));
        Click("Restart");
        Play(1);
        Assert.NotNull(Ship);
        Assert.DoesNotContain("YOU LOST", Screen);
        Play(1, KeyCode.R);
        Play(1);
        Assert.Contains("HIGHEST SCORE: " + final, Screen);
        // A second round that scores 0 leaves the saved high score as it was.
        Assert.Contains("FINAL SCORE: 0", Screen);
        Assert.Equal(final, PlayerPrefs.GetInt("High Score"));
    }

    [Fact]
    public void BuyingAShipPaysItsPriceWhileShipsAreLocked()
    {
        PlayerPrefs.SetInt("NextShipPrice", 20);
        PlayerPrefs.SetInt("Coins", 300);
        Play(1);
        Play(1, KeyCode.R);
        Click("Buy");
        // Starting from price 20 and 300 coins, the first buy leaves 280 coins and a next price of
        // 85; the second leaves 195 and 176.
        Assert.Equal((1, 280, 85), (PlayerPrefs.GetInt("Ships"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("NextShipPrice")));
        Click("Buy");
        Assert.Equal((2, 195, 176), (PlayerPrefs.GetInt("Ships"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("NextShipPrice")));
        Play(1);
        // With 2 ships bought, the Buy button is gone.
        Assert.DoesNotContain("Buy", Screen);
        PlayerPrefs.SetInt("Ships", 0);
        PlayerPrefs.SetInt("Coins", 175);
        Click("Buy");
        // 175 coins are below the price of 176, so nothing changes.
        Assert.Equal((0, 175, 176), (PlayerPrefs.GetInt("Ships"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("NextShipPrice")));
    }

    [Fact]
    public void ChangeShipCyclesTheUnlockedShipsForTheNextRound()
    {
        PlayerPrefs.SetInt("Ships", 2);
        Play(1);
        Play(1, KeyCode.R);
        int[] picks = Enumerable.Range(0, 4).Select(_ =>
        {
            Click("Change Ship");
            return PlayerPrefs.GetInt("CurrentShip");
        }).ToArray();
        // With 2 ships unlocked, the choice cycles through indices 0 to 2, starting after the
        // current ship 0.
        Assert.Equal(new[] { 1, 2, 0, 1 }, picks);
        Click("Restart");
        Play(1);
        Assert.Equal("Ship 2", Ship.gameObject.name);
    }

    [Fact]
    public void ProgressResetsAndCoinsAreGiven()
    {
        PlayerPrefs.SetInt("Coins", 50);
        Play(1);
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Play(1, KeyCode.PageUp);
        Play(1);
        // PageUp must add between 100 and 1099 coins to the 50 already there.
        Assert.InRange(PlayerPrefs.GetInt("Coins"), 150, 1149);
        Play(1, KeyCode.Delete);
        Play(1);
        // Delete resets coins to 0, the next price to 20 and the ship count to 0.
        Assert.Equal((0, 20, 0), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("NextShipPrice"), PlayerPrefs.GetInt("Ships")));
        PlayerPrefs.SetInt("Ships", 2);
        Engine.Load(Scene0.Build);
        // Setting active makes SetPlayerPrefs reset the ship count within the next frame.
        Object.FindObjectOfType<SetPlayerPrefs>().active = true;
        Play(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Ships"));
    }

    [Fact]
    public void EscapeQuitsFromAnyState()
    {
        Play(1, KeyCode.Escape);
        Assert.True(Engine.HasQuit);
        Engine.Load(Scene0.Build);
        // Escape must work both during play and on the game-over screen.
        Play(1, KeyCode.R);
        Play(1);
        Assert.False(Engine.HasQuit);
        Play(1, KeyCode.Escape);
        Assert.True(Engine.HasQuit);
    }
}
