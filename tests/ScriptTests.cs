/*
 * Tests that build scripts' objects directly in code rather than loading them from a scene,
 * advance play with Frames, Wait, Tap or Key, and assert on the resulting transforms, active
 * flags, statics and drawn textures. Helpers at the top shape the inputs: Child builds ordered
 * hierarchies, Hit fakes collisions, Effect makes countable prefabs and Shown counts their copies.
 * Several tests bracket a delay with two waits, so a timed destroy or display is pinned to a
 * narrow window.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts that no example scene holds, on objects that each test builds.
public class ScriptTests : GameTest
{
    /// <summary>
    /// Each call appends a sibling, so call order fixes child indices; Rocket relies on this,
    /// because Trail, made first, is child 0.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// The other object is named after its tag, and every contact shares that one collider; with no
    /// points, contacts is an empty array, not null.
    /// </summary>
    static Collision Hit(string tag, params Vector3[] contacts)
    {
        Collider other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
        return new Collision { collider = other, contacts = contacts.Select(p => new ContactPoint { point = p, otherCollider = other }).ToArray() };
    }

    // A prefab asset that shows a screen texture of its name wherever a copy is in the scene.
    static GameObject Effect(string name)
    {
        GameObject effect = new GameObject(name);
        effect.AddComponent<GUITexture>().texture = new Texture2D(1, 1) { name = name };
        StandIn.Asset(effect);
        return effect;
    }

    /// <summary>
    /// Counts textures named name, so two instances of one Effect prefab give 2.
    /// </summary>
    static int Shown(string name) => StandIn.Textures().Count(t => t.name == name);

    /// <summary>
    /// Each row is a trigger tag, the tip it shows and the button that dismisses it; the barrier
    /// tip is dismissed by tapping the tip itself.
    /// </summary>
    [Theory]
    [InlineData("barrier", "1st_Dialog_ins", "1st_Dialog_ins")]
    [InlineData("smgtriger", "mes1", "TapHere")]
    [InlineData("healthtriger", "mes3", "TapHere")]
    [InlineData("shortguntriger", "mes2", "TapHere")]
    [InlineData("snipertriger", "mes4", "TapHere")]
    public void TrainingTriggersPauseOnATipUntilTapped(string tag, string tip, string button)
    {
        Load(2);
        Program.Touch(tag);
        Frames(1);
        // Time stops, the tip shows and the trigger object is gone, so touching the same tag
        // cannot pause the game again.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(tip, StandIn.drawn);
        Assert.Null(GameObject.FindGameObjectWithTag(tag));
        Tap(button);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(tip, StandIn.drawn);
    }

    [Fact]
    public void ZombieTipAndTrainingCompletion()
    {
        Load(2);
        target.ISzoombi = true;
        Frames(1);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("mes5", StandIn.drawn);
        Tap("TapHere");
        Assert.Equal(1, Time.timeScale);
        // With count 7 and the zombie flag set, the completion frame is expected between 2.9 and
        // 3.1 seconds later.
        target.count = 7;
        target.zoombicount = true;
        Wait(2.9f);
        Assert.DoesNotContain("level-cmplted-frame", StandIn.drawn);
        Wait(0.2f);
        Assert.Contains("level-cmplted-frame", StandIn.drawn);
    }

    [Fact]
    public void TrainingIntroHoldsThePlayerUntilSkipped()
    {
        GameObject intro = new GameObject("Intro");
        GameObject player = new GameObject("Player");
        player.AddComponent<target>();
        trainingcemraanim anim = intro.AddComponent<trainingcemraanim>();
        anim.playere = player;
        anim.skiptexture.normal.background = new Texture2D(1, 1) { name = "skip" };
        // A nonzero count shows that the intro leaves count alone while it plays and that skipping
        // resets it to 0.
        target.count = 5;
        Frames(3);
        Assert.Equal(5, target.count);
        Assert.False(player.activeSelf);
        Assert.True(intro);
        Tap("skip");
        Assert.True(player.activeSelf);
        Assert.False(intro);
        Assert.Equal(0, target.count);

        // The trainingend message reactivates the player at once, but the intro only vanishes
        // after a frame, as Unity defers Destroy to the end of the frame.
        GameObject intro2 = new GameObject("Intro");
        intro2.AddComponent<trainingcemraanim>().playere = player;
        player.SetActive(false);
        intro2.SendMessage("trainingend");
        Assert.True(player.activeSelf);
        Frames(1);
        Assert.False(intro2);
    }

    [Fact]
    public void ArmyTruckDrivesStopsUnloadsAndIsDestroyedByARocket()
    {
        // The test places a Player-tagged object in the scene before the truck starts.
        new GameObject("Player") { tag = "Player" };
        GameObject truck = new GameObject("Truck");
        truck.AddComponent<Rigidbody>();
        GameObject body = Child(truck, "Body"), wreck = Child(truck, "Wreck", false), dust = Child(truck, "Dust");
        ArmyTruck script = truck.AddComponent<ArmyTruck>();
        script.soldiers = Enumerable.Range(0, 6).Select(i => Child(truck, "Soldier")).ToArray();
        // Starting at z 41, the truck is expected to drive toward −z with dust showing, then stop
        // just short of z 40.
        truck.transform.position = new Vector3(0, 0, 41);
        // Cleared first so that the later assertion proves the truck itself set the flag.
        EnemiesSpawningScript.addTruckEnemies = false;
        // The counter is static and shared across tests, so only the increment is checked.
        int destroyed = EnemiesSpawningScript.TotalNumberOfTanksDestroyed;
        Wait(0.3f);
        Assert.InRange(truck.transform.position.z, 40, 40.9f);
        Assert.Equal(-1, truck.transform.forward.z, 3);
        Assert.True(dust.activeSelf);
        Wait(0.3f);
        float stop = truck.transform.position.z;
        Assert.InRange(stop, 39.8f, 40);
        Assert.False(dust.activeSelf);
        Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(EnemiesSpawningScript.addTruckEnemies);
        // Soldiers are unparented when the truck unloads, which is why they survive the truck's
        // destruction below.
        Assert.All(script.soldiers, s => Assert.Null(s.transform.parent));
        Wait(0.5f);
        Assert.Equal(stop, truck.transform.position.z);

        truck.SendMessage("OnCollisionEnter", Hit("rocket"));
        Assert.False(body.activeSelf);
        Assert.True(wreck.activeSelf);
        Assert.Equal(destroyed + 1, EnemiesSpawningScript.TotalNumberOfTanksDestroyed);
        // The truck is destroyed between 2.9 and 3.1 seconds after the rocket hit.
        Wait(2.9f);
        Assert.True(truck);
        Wait(0.2f);
        Assert.False(truck);
        Assert.All(script.soldiers, s => Assert.True(s));
    }

    static GameObject Rocket(out GameObject explosion)
    {
        // The camera rig is tagged MainCamera under a SmoothMouseLook object, placed in the scene
        // for the rocket test.
        GameObject look = new GameObject("MouseLook");
        look.AddComponent<SmoothMouseLook>();
        Child(look, "Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        GameObject rocket = new GameObject("Rocket");
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<BoxCollider>();
        Child(rocket, "Trail");
        Child(rocket, "Warhead");
        Child(rocket, "Smoke");
        explosion = new GameObject("Explosion");
        explosion.SetActive(false);
        rocket.AddComponent<RPGRocketScript>().ExplosionRkt = explosion;
        // A 90-degree yaw points the rocket's forward along +x.
        rocket.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        return rocket;
    }

    [Fact]
    public void RocketFliesAndExplodesOnAHit()
    {
        GameObject rocket = Rocket(out GameObject explosion);
        // Reaching x 60 after 30 frames means 2 units a frame if the speed is constant, with no
        // drift in z.
        Frames(30);
        Assert.Equal(60, rocket.transform.position.x, 2);
        Assert.Equal(0, rocket.transform.position.z, 2);
        rocket.SendMessage("OnCollisionEnter", Hit("Wall"));
        Assert.True(explosion.activeSelf);
        // Child 0 is Trail, which is switched off on impact.
        Assert.False(rocket.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(rocket.GetComponent<Rigidbody>().isKinematic);
        // The rocket is kinematic, so five more frames leave it at x 60.
        Frames(5);
        Assert.Equal(60, rocket.transform.position.x, 2);
        // The rocket is destroyed between 1.7 and 1.9 seconds after the hit.
        Wait(1.7f);
        Assert.True(rocket);
        Wait(0.2f);
        Assert.False(rocket);
    }

    [Fact]
    public void RocketShowsATanksHitEffectAndGoesAtOnce()
    {
        GameObject rocket = Rocket(out GameObject explosion);
        Frames(1);
        GameObject tank = new GameObject("Tank");
        Child(tank, "Body");
        GameObject effect = Child(tank, "HitEffect", false);
        Collision hit = Hit("TankBody");
        // Parenting the hit collider under the tank makes the tank's HitEffect child reachable
        // from the collision.
        hit.collider.transform.parent = tank.transform;
        rocket.SendMessage("OnCollisionEnter", hit);
        Assert.True(effect.activeSelf);
        // A tank hit shows the tank's own effect instead of the rocket's explosion and disables
        // the collider, so no second hit is registered.
        Assert.False(explosion.activeSelf);
        Assert.False(rocket.GetComponent<BoxCollider>().enabled);
        Frames(1);
        Assert.False(rocket);
    }

    [Fact]
    public void BulletIsPushedExplodesPerContactAndExpires()
    {
        GameObject explosion = Effect("explosion");
        GameObject bullet = new GameObject("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet_script>().explosion_Prefab = explosion;
        Frames(2);
        // After two frames the bullet has moved forward a small distance along z.
        Assert.InRange(bullet.transform.position.z, 0.01f, 0.1f);
        // Two contact points are expected to yield two explosion copies, one per point.
        bullet.SendMessage("OnCollisionEnter", Hit("Player", new Vector3(0, 0, 1), new Vector3(0, 1, 1)));
        Frames(1);
        Assert.Equal(2, Shown("explosion"));
        Assert.Contains("target hited", StandIn.log);
        Assert.False(bullet);

        GameObject missed = new GameObject("Bullet");
        missed.AddComponent<Rigidbody>();
        missed.AddComponent<Bullet_script>();
        // An unhit bullet expires between 0.9 and 1.1 seconds.
        Wait(0.9f);
        Assert.True(missed);
        Wait(0.2f);
        Assert.False(missed);
    }

    [Fact]
    public void ExplosionDemoStepsWrapsAndReplays()
    {
        GameObject demoObj = new GameObject("Demo");
        DemoSceneCode demo = demoObj.AddComponent<DemoSceneCode>();
        demo.Text1 = demoObj.AddComponent<GUIText>();
        // Ten prefabs give the demo indices 1 to 10, shown in the text as "n:Explosionn".
        demo.Effect = Enumerable.Range(1, 10).Select(n => Effect("Effect" + n).transform).ToArray();
        Frames(1);
        Assert.Equal(1, Shown("Effect1"));
        Assert.Contains("1:Explosion1", StandIn.Texts());
        Key(KeyCode.X);
        Assert.Equal(1, Shown("Effect2"));
        Assert.Contains("2:Explosion2", StandIn.Texts());
        // Z steps back: from 2 to 1, then it wraps from 1 to 10.
        Key(KeyCode.Z);
        Key(KeyCode.Z);
        Assert.Equal(1, Shown("Effect10"));
        Assert.Contains("10:Explosion10", StandIn.Texts());
        // C replays the current effect, so a second copy of Effect10 appears.
        Key(KeyCode.C);
        Assert.Equal(2, Shown("Effect10"));
        // X wraps from 10 to 1; Effect1 now has three copies, from the start, the Z step back and
        // this wrap, since earlier copies stay.
        Key(KeyCode.X);
        Assert.Equal(3, Shown("Effect1"));
        Assert.Contains("1:Explosion1", StandIn.Texts());
    }

    [Fact]
    public void FollowTransformCopiesPositionAndForwardWhenAsked()
    {
        GameObject leader = new GameObject("Leader");
        FollowTransform follower = new GameObject("Follower").AddComponent<FollowTransform>();
        follower.targetTransform = leader.transform;
        leader.transform.position = new Vector3(1, 2, 3);
        leader.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Frames(1);
        Assert.Equal(new Vector3(1, 2, 3), follower.transform.position);
        // Without faceForward only the position is copied, so forward stays +z.
        Assert.Equal(1, follower.transform.forward.z, 3);
        follower.faceForward = true;
        Frames(1);
        // With faceForward set, forward matches the leader's +x from its 90-degree yaw.
        Assert.Equal(1, follower.transform.forward.x, 3);
    }

    /// <summary>
    /// Rows: a troop is hit and the projectile goes, a tank bullet passes with no hit, and a rock
    /// removes the projectile without a hit.
    /// </summary>
    [Theory]
    [InlineData("Marine_Troop_2", true, false)]
    [InlineData("tankBullet", false, true)]
    [InlineData("Rock", false, false)]
    public void ProjectileFliesAndHitsTroops(string other, bool hit, bool flying)
    {
        GameObject projectile = new GameObject("Projectile");
        projectile.AddComponent<Rigidbody>();
        NewBehaviourScript script = projectile.AddComponent<NewBehaviourScript>();
        Frames(30);
        // 30 frames carry the projectile to z 25.
        Assert.Equal(25, projectile.transform.position.z, 2);
        projectile.SendMessage("OnTriggerEnter", new GameObject(other).AddComponent<Collider>());
        Frames(1);
        Assert.Equal(hit, script.hitBoolean);
        Assert.Equal(flying, (bool)projectile);
        // In every row the projectile is gone by 1.6 seconds.
        Wait(1.6f);
        Assert.False(projectile);
    }

    [Fact]
    public void StartEnvironmentActivatesItsEnvironment()
    {
        GameObject environment = new GameObject("Environment");
        environment.SetActive(false);
        new GameObject("Start").AddComponent<startenironment>().ENVR = environment;
        Frames(1);
        Assert.True(environment.activeSelf);
    }

    // The clip position of a view-space point, divided by w.
    static Vector3 Ndc(Matrix4x4 projection, Vector3 view)
    {
        // w is 1 for a point, so dividing by clip.w gives normalized device coordinates, where z
        // −1 is the near plane.
        Vector4 clip = projection * new Vector4(view.x, view.y, view.z, 1);
        return new Vector3(clip.x, clip.y, clip.z) / clip.w;
    }

    [Fact]
    public void ObliqueNearPutsTheNearPlaneOnTheClipPlane()
    {
        GameObject cam = new GameObject("Camera");
        Camera camera = cam.AddComponent<Camera>();
        ObliqueNear oblique = cam.AddComponent<ObliqueNear>();
        // The camera-space plane (0, −1, 0, −2) holds points with y = −2, since −(−2) − 2 = 0;
        // both test points lie on it, at different x and depth, and must map to z −1.
        Matrix4x4 projection = oblique.CalculateObliqueMatrix(camera.projectionMatrix, new Vector4(0, -1, 0, -2));
        Assert.Equal(-1, Ndc(projection, new Vector3(0.5f, -2, -5)).z, 4);
        Assert.Equal(-1, Ndc(projection, new Vector3(-1, -2, -20)).z, 4);

        // With water at y −3 and the camera at z 10, the world point (1, −3, 20) lies on the
        // water. After one frame the camera's own projection is expected to put it on the near
        // plane.
        oblique.plane = new GameObject("Water").transform;
        oblique.plane.position = new Vector3(0, -3, 0);
        cam.transform.position = new Vector3(0, 0, 10);
        Frames(1);
        Vector3 onPlane = camera.worldToCameraMatrix.MultiplyPoint(new Vector3(1, -3, 20));
        Assert.Equal(-1, Ndc(camera.projectionMatrix, onPlane).z, 4);
    }
}
