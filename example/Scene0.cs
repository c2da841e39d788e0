// Scene 0 built in code, as the engine would load it from the scene file (not part of the project): every
// object and prefab, with the values a designer would set in the inspector. No art: sprites are blank.
using UnityEngine;

public static class Scene0
{
    /// <summary>
    /// Runs from Engine.Load, and again whenever SceneManager.LoadScene is asked for, so each later
    /// run adds a whole new set beside any objects kept with DontDestroyOnLoad.
    /// </summary>
    public static void Build()
    {
        GameObject camera = Make("Main Camera", new Vector3(0, 0, -10));
        // Camera.main finds the camera by this tag, so without it Camera.main is null.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Engine.Build plays every new AudioSource that has a clip, so the music starts as the
        // scene loads and stops after 4 seconds, which is 240 frames.
        camera.AddComponent<AudioSource>().clip = new AudioClip { name = "music", length = 4 };
        camera.AddComponent<BackGroundMusic>();
        camera.AddComponent<MusicPlayer>();

        BackGroundMover background = Make("Background", Vector3.zero).AddComponent<BackGroundMover>();
        background.speed = 2;
        background.BackGround1 = Drawn("Background 1", new Vector3(-1, 0, 0), background.transform);
        background.BackGround2 = Drawn("Background 2", new Vector3(-1, 15, 0), background.transform);

        // Drawn puts the object into the scene first, and Prefab then takes it out again, so it
        // serves only as a template for Instantiate.
        GameObject explosion = Engine.Prefab(Drawn("Explosion", Vector3.zero));
        explosion.AddComponent<ExplosionController>();
        GameObject particle = Engine.Prefab(Drawn("Particle", Vector3.zero));
        particle.AddComponent<Particle>();
        GameObject ice = Engine.Prefab(Drawn("Ice Blast", Vector3.zero));
        ice.tag = "Destroyer";
        CircleCollider2D blast = ice.AddComponent<CircleCollider2D>();
        // A meteor's radius is 0.4, so the blast reaches meteors whose centre lies within 2.5 +
        // 0.4 = 2.9 of its own.
        blast.radius = 2.5f;
        blast.isTrigger = true;
        ice.AddComponent<IceAnimation>();
        // A fresh copy's Animator starts at time 0, so DestroySelf reaches the blast's behaviours
        // about 60 frames after the copy appears.
        ice.AddComponent<Animator>().events = new[] { new AnimationEvent { time = 1, functionName = "DestroySelf" } };

        // The tests use the saved CurrentShip value as an index into this array: 2 gives Ship 3.
        Make("Ship Spawner", Vector3.zero).AddComponent<ShipSpawner>().SpaceShips = new[]
        {
            Ship("Ship 1", 4, ice, explosion, particle),
            Ship("Ship 2", 5, null, explosion, particle),
            Ship("Ship 3", 6, ice, explosion, particle)
        };

        GameObject meteor = Engine.Prefab(Drawn("Meteor", Vector3.zero));
        meteor.AddComponent<Rigidbody2D>();
        // This is a solid circle, so a meteor and a ship meet through OnCollisionEnter2D once
        // their centres are closer than 0.4 + 0.5, the ship's default radius.
        meteor.AddComponent<CircleCollider2D>().radius = 0.4f;
        Meteorite meteorite = meteor.AddComponent<Meteorite>();
        meteorite.lifeSpan = 8;
        meteorite.ExplosionPrefab = explosion;
        Spawner("Meteor Spawner X", new Vector3(-8, 3, 0), meteor).XSpeed = true;
        MeteoriteSpawner spawnerY = Spawner("Meteor Spawner Y", new Vector3(3, 7, 0), meteor);
        spawnerY.YSpeed = true;
        spawnerY.multiplier = -1;

        GameObject coin = Engine.Prefab(Drawn("Coin", Vector3.zero));
        coin.AddComponent<CircleCollider2D>().radius = 0.4f;
        coin.AddComponent<Coin>();
        CoinSpawner coins = Make("Coin Spawner", Vector3.zero).AddComponent<CoinSpawner>();
        coins.CoinPrefab = coin;
        coins.audioPrefab = Sound("Coin Sound", "coin", 0.5f);

        Make("Score Manager", Vector3.zero).AddComponent<ScoreManager>();
        Make("Win Controller", Vector3.zero).AddComponent<WinController>().AudioDeathPrefab = Sound("Death Sound", "death", 1.5f);
        Make("Set Player Prefs", Vector3.zero).AddComponent<SetPlayerPrefs>();
    }

    /// <summary>
    /// SetParent comes before the position is set, so the position is read as a world point: under
    /// a parent at (2, 0), a position of (2, 1) becomes localPosition (0, 1).
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = position;
        return g;
    }

    static GameObject Drawn(string name, Vector3 position, Transform parent = null)
    {
        GameObject g = Make(name, position, parent);
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    // A ship prefab with its exhaust; a ship without an ice blast prefab cannot blast.
    static GameObject Ship(string name, float speed, GameObject ice, GameObject explosion, GameObject particle)
    {
        GameObject ship = Drawn(name, Vector3.zero);
        ship.tag = "Player";
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<CircleCollider2D>();
        SpaceShipController controller = ship.AddComponent<SpaceShipController>();
        // With Ship 1 (speed 4), the tests expect W and A to give velocity (-4, 4), and Space to
        // add Acceleration for (7, 7).
        controller.SpeedX = controller.SpeedY = speed;
        controller.ExplosionPrefab = explosion;
        controller.MaxFuel = 2;
        controller.FuelRecharge = 1;
        controller.Acceleration = new Vector2(3, 3);
        controller.timeUntillExplode = 3;
        controller.IceExplosion = ice;
        controller.RangeParticle = new Vector2(0.3f, 0);
        controller.ChanceParticle = 0.3f;
        controller.ChangeParticleDirecttion = new Vector2(0, -2);
        // The exhaust sits 0.6 below the ship's centre and follows it, because a child's position
        // is its parent's plus its own offset.
        ParticleSpawnerr exhaust = Make("Exhaust", new Vector3(0, -0.6f, 0), ship.transform).AddComponent<ParticleSpawnerr>();
        exhaust.Color = new Color(1, 0.5f, 0);
        exhaust.ParticlePrefab = particle;
        exhaust.Direction = new Vector2(0, -2);
        exhaust.Range = new Vector2(0.3f, 0.2f);
        // Ten particles a second, each lasting half a second, keep about 5 alive at once, as the
        // exhaust test expects.
        exhaust.TimesPerSecond = 10;
        exhaust.LifeTime = 0.5f;
        // Prefab is applied last because it removes the tree only as it stands at that moment; a
        // child added afterwards would stay in the scene and play.
        return Engine.Prefab(ship);
    }

    static MeteoriteSpawner Spawner(string name, Vector3 position, GameObject meteor)
    {
        MeteoriteSpawner spawner = Make(name, position).AddComponent<MeteoriteSpawner>();
        spawner.Meteorites = new[] { meteor };
        spawner.minVelX = spawner.minVelY = -1;
        spawner.maxVelX = spawner.maxVelY = 1.5f;
        spawner.MeteoriteTime = 8;
        // The tests see no meteor after 119 frames and two after 121, one from each spawner.
        spawner.time_till_Next = 2;
        spawner.TimeBetween = 1.5f;
        spawner.multiplier = 1;
        return spawner;
    }

    static AudioSource Sound(string name, string clip, float length)
    {
        AudioSource source = Engine.Prefab(Make(name, Vector3.zero)).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip, length = length };
        return source;
    }
}
