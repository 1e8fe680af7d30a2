using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    FPSPlayer fps;

    public PlayerTests()
    {
        // Every scene loaded in these tests is built by Program.Level, whatever its index, so fps
        // always points to the newest player.
        StandIn.build = index => fps = Program.Level();
    }

    GUITexture Crosshair => fps.CrosshairGuiObjInstance.GetComponent<GUITexture>();

    [Fact]
    public void LevelStartMakesTheHudAndFadesIn()
    {
        // Time scale is set to 0 first so the test shows that loading the level sets it back to 1.
        Time.timeScale = 0;
        Load(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "100", "100", "B bullet time, right mouse zoom, F use, R restart" }, StandIn.Texts());
        Assert.Equal("aiming-reticle", Crosshair.texture.name);
        Assert.Contains("health-bar", StandIn.drawn);
        Assert.Contains(StandIn.buttons, b => b.background == "pause-off");
        // A texture with no name covers the screen at first and is gone after two seconds.
        Assert.Contains(StandIn.Textures(), t => t.name == null);
        Wait(2);
        Assert.DoesNotContain(StandIn.Textures(), t => t.name == null);
    }

    [Fact]
    public void DamageHealingAndTankBullets()
    {
        Load(2);
        Quaternion before = Camera.main.transform.rotation;
        fps.ApplyDamage(70);
        Frames(1);
        // 70 damage from the starting 100 leaves 30, shown in both health texts, with the text
        // turned yellow.
        Assert.Equal(30, fps.hitPoints);
        Assert.Equal(new[] { "30", "30" }, StandIn.Texts().Take(2));
        Assert.Equal(Color.yellow, fps.healthGuiObjInstance.GetComponent<GUIText>().material.color);
        Assert.Contains(StandIn.Textures(), t => t.name == "pain");
        Assert.NotEqual(before, Camera.main.transform.rotation);
        Wait(1);
        Assert.DoesNotContain(StandIn.Textures(), t => t.name == "pain");
        fps.HealPlayer(500);
        // Healing is capped at 200, however large the amount.
        Assert.Equal(200, fps.hitPoints);
        Program.Touch("TankBullet");
        // A touch by a tank bullet takes 7 points, 200 to 193.
        Assert.Equal(193, fps.hitPoints);
    }

    [Theory]
    [InlineData(75, 1, 0, 0)]
    [InlineData(60, 1, 0.92f, 0.016f)]
    [InlineData(59, 1, 1, 1)]
    public void HealthTextColourFollowsHealth(float damage, float r, float g, float b)
    {
        // Health left from 100: 25 gives red, 40 gives yellow, and 41 or more gives white.
        Load(2);
        fps.ApplyDamage(damage);
        Assert.Equal(new Color(r, g, b, 1), fps.healthGuiObjInstance.GetComponent<GUIText>().material.color);
    }

    [Fact]
    public void HealthRegeneratesAfterTheDelay()
    {
        Load(2);
        fps.regenerateHealth = true;
        fps.ApplyDamage(50);
        Wait(6.5f);
        // No regeneration in the first 6.5 s after damage; health then climbs and is back at 100,
        // allowing 101, by 10.5 s.
        Assert.Equal(50, fps.hitPoints);
        Wait(1);
        Assert.InRange(fps.hitPoints, 51, 80);
        Wait(3);
        Assert.InRange(fps.hitPoints, 100, 101);
    }

    [Fact]
    public void HungerAndThirstRiseAndHurtAtTheirMaximum()
    {
        Load(2);
        fps.usePlayerHunger = fps.usePlayerThirst = true;
        fps.hungerPoints = fps.thirstPoints = 99;
        Wait(6.5f);
        Assert.Equal(99, fps.hungerPoints);
        Wait(1);
        Assert.Equal(100, fps.hungerPoints);
        Assert.Equal(100, fps.thirstPoints);
        // Hunger and thirst both reach 100 between 6.5 and 7.5 s. At that maximum, health falls
        // from 100 to 90, and three seconds later to 80.
        Assert.Equal(90, fps.hitPoints);
        Wait(3);
        Assert.Equal(80, fps.hitPoints);
    }

    [Theory]
    [InlineData("restart-btn-off", 2, 2)]
    [InlineData("main-menu-btn-off", 0, 1)]
    public void DeathShowsTheFailedScreen(string button, int scene, int loads)
    {
        Load(2);
        fps.ApplyDamage(100);
        Wait(0.9f);
        // The failed screen appears between 0.9 and 1.1 s after death and freezes time.
        Assert.DoesNotContain("failed-frame", StandIn.drawn);
        Wait(0.2f);
        Assert.Contains("failed-frame", StandIn.drawn);
        Assert.Equal(0, Time.timeScale);
        Tap(button);
        Wait(0.8f);
        Assert.Equal(scene, Application.loadedLevel);
        // Restart counts 2 loads because the test's own Load(2) logged the first; the main menu
        // button loads scene 0 once.
        Assert.Equal(loads, Count("load scene " + scene + " " + StandIn.scenes[scene]));
    }

    [Fact]
    public void DeathBlocksALaterCompletion()
    {
        Load(2);
        fps.ApplyDamage(100);
        Wait(1.1f);
        // Reaching the destination after death neither completes the level nor unlocks level 3.
        Program.Touch("destination");
        Frames(1);
        Assert.False(FPSPlayer.levelCompleted);
        Assert.Contains("failed-frame", StandIn.drawn);
        Assert.Equal(0, PlayerPrefs.GetInt("LockedLevel3"));
    }

    [Fact]
    public void CompletionUnlocksTheNextLevelAndNextLoadsIt()
    {
        Load(3);
        // A pause and resume come first, to show completion still works after a resume.
        Tap("pause-off");
        Tap("resume-btn-off");
        Program.Touch("destination");
        Frames(3);
        Assert.Contains("level-cmplted-frame", StandIn.drawn);
        Assert.Equal(0, Time.timeScale);
        // A click away from the buttons leaves the completed screen in place.
        StandIn.Click(50, 100);
        Frames(2);
        Assert.Contains("level-cmplted-frame", StandIn.drawn);
        Assert.Equal(4, PlayerPrefs.GetInt("LockedLevel4"));
        Assert.Equal(1, Count("ad: AdMob interstitial"));
        int levelNumber = LevelsMenuScript.levelNumber;
        Tap("next-btn-off");
        Wait(0.8f);
        Assert.Equal(4, Application.loadedLevel);
        // Next loads scene 4 and raises the static level number by one.
        Assert.Equal(levelNumber + 1, LevelsMenuScript.levelNumber);
    }

    [Fact]
    public void PauseFreezesAndResumesRestartsOrLeaves()
    {
        Load(2);
        Tap("pause-off");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("pause-menu-frame", StandIn.drawn);
        Tap("resume-btn-off");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("pause-menu-frame", StandIn.drawn);
        Tap("pause-off");
        Tap("restart-btn-off");
        Wait(0.8f);
        // The restart button logs a second load of scene 2.
        Assert.Equal(2, Count("load scene 2 Level2"));
        Tap("pause-off");
        Tap("main-menu-btn-off");
        Wait(0.8f);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void BulletTimeEasesTheTimeScale()
    {
        Load(2);
        Key(KeyCode.B);
        Assert.True(fps.bulletTimeActive);
        Wait(1);
        Assert.Equal(fps.bulletTimeSpeed, Time.timeScale);
        Key(KeyCode.B);
        // Right after the second B the scale is easing back, between 0.36 and 0.99, and is 1 a
        // second later.
        Assert.InRange(Time.timeScale, 0.36f, 0.99f);
        Wait(1);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ZoomTogglesHidesTheCrosshairAndProneCancels()
    {
        Load(2);
        StandIn.Hold(KeyCode.Mouse1);
        Frames(2);
        StandIn.Release(KeyCode.Mouse1);
        Frames(2);
        // A short press of the right mouse button leaves zoom on and hides the crosshair.
        Assert.True(fps.zoomed);
        Assert.False(Crosshair.enabled);
        fps.FPSWalkerComponent.proneMove = true;
        Frames(1);
        // Going prone ends the zoom within one frame; the crosshair returns within 0.3 s.
        Assert.False(fps.zoomed);
        Wait(0.3f);
        Assert.True(Crosshair.enabled);
        fps.IronsightsComponent.reloading = true;
        Frames(1);
        // Reloading hides the crosshair, and it shows again the frame after reloading stops.
        Assert.False(Crosshair.enabled);
        fps.IronsightsComponent.reloading = false;
        Frames(1);
        Assert.True(Crosshair.enabled);
    }

    [Theory]
    [InlineData(Ironsights.zoomType.both, 0.1f, true)]
    [InlineData(Ironsights.zoomType.both, 1, false)]
    [InlineData(Ironsights.zoomType.hold, 0.1f, false)]
    [InlineData(Ironsights.zoomType.toggle, 1, true)]
    public void ZoomModesDecideWhatARelease(Ironsights.zoomType mode, float held, bool zoomed)
    {
        // On release, both mode stays zoomed after a short hold but not after a long one; hold
        // mode unzooms; toggle mode stays zoomed even after a long hold.
        Load(2);
        fps.IronsightsComponent.zoomMode = mode;
        StandIn.Hold(KeyCode.Mouse1);
        Wait(held);
        Assert.True(fps.zoomed);
        StandIn.Release(KeyCode.Mouse1);
        Frames(2);
        Assert.Equal(zoomed, fps.zoomed);
    }

    [Fact]
    public void PickupsShowTheirReticleAndArePickedUp()
    {
        Load(2);
        Wait(0.4f);
        Assert.Equal("pickup-reticle", Crosshair.texture.name);
        StandIn.Hold(KeyCode.F);
        Frames(2);
        StandIn.Release(KeyCode.F);
        Frames(2);
        // Using the health pickup raises health to 125 and removes the pickup.
        Assert.Equal(125, fps.hitPoints);
        Assert.Null(GameObject.Find("HealthPickup"));
        Assert.Equal("aiming-reticle", Crosshair.texture.name);
        PlaceRiflePickup(false);
        Assert.Equal("rifle-reticle", Crosshair.texture.name);
        StandIn.Hold(KeyCode.F);
        Frames(2);
        Assert.True(fps.PlayerWeaponsComponent.weaponOrder[1].GetComponent<WeaponBehavior>().haveWeapon);
        Assert.Null(GameObject.Find("RiflePickup"));
        // Picking up the rifle marks it as held and raises the weapon total to 2.
        Assert.Equal(2, fps.PlayerWeaponsComponent.totalWeapons);
    }

    [Theory]
    [InlineData(1, false, true, true, "swap-reticle")]
    [InlineData(1, false, false, true, "rifle-reticle")]
    [InlineData(1, true, true, false, "no-pickup-reticle")]
    [InlineData(1, true, true, true, "rifle-reticle")]
    [InlineData(2, true, true, false, "no-pickup-reticle")]
    [InlineData(2, false, true, false, "rifle-reticle")]
    public void WeaponReticleFollowsTheInventory(int maxWeapons, bool had, bool useSwapReticle, bool removeOnUse, string reticle)
    {
        // With one weapon slot, a weapon not yet held shows the swap reticle if useSwapReticle is
        // on. A weapon already held shows the no-pickup reticle unless removeOnUse is set. With
        // two slots, a new weapon shows its own reticle.
        Load(2);
        fps.useSwapReticle = useSwapReticle;
        fps.PlayerWeaponsComponent.maxWeapons = maxWeapons;
        PlaceRiflePickup(had).removeOnUse = removeOnUse;
        Frames(1);
        Assert.Equal(reticle, Crosshair.texture.name);
        // Turning the player round takes the pickup out of view, so the aiming reticle returns.
        fps.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        Frames(1);
        Assert.Equal("aiming-reticle", Crosshair.texture.name);
    }

    // A second weapon in the player's weapon order, and its pickup in front of the camera, nearer
    // than the health pickup.
    WeaponPickup PlaceRiflePickup(bool had)
    {
        GameObject weapon = new GameObject("Rifle");
        WeaponBehavior rifle = weapon.AddComponent<WeaponBehavior>();
        rifle.addsToTotalWeaps = true;
        rifle.haveWeapon = had;
        // The order is replaced so that index 1, the pickup's weaponNumber, is the new rifle.
        fps.PlayerWeaponsComponent.weaponOrder = new[] { fps.weaponObj, weapon };
        GameObject pickup = new GameObject("RiflePickup") { tag = "Usable" };
        pickup.AddComponent<BoxCollider>();
        WeaponPickup wp = pickup.AddComponent<WeaponPickup>();
        wp.weaponNumber = 1;
        wp.weaponPickupReticle = new Texture2D(1, 1) { name = "rifle-reticle" };
        pickup.transform.position = new Vector3(0, 1, 1.2f);
        Wait(0.4f);
        return wp;
    }

    [Fact]
    public void HoldingRestartFadesAndReloadsTheLevel()
    {
        Load(2);
        StandIn.Hold(KeyCode.R);
        Frames(2);
        StandIn.Release(KeyCode.R);
        Assert.True(fps.restarting);
        // Holding R turns off the weapons and the mouse look but leaves the player enabled.
        Assert.False(fps.weaponObj.GetComponent<PlayerWeapons>().enabled);
        Assert.False(Camera.main.transform.parent.GetComponent<SmoothMouseLook>().enabled);
        Assert.True(fps.enabled);
        Wait(1.5f);
        // The count of 1 is the test's own Load(2), so the level has not reloaded after 1.5 s; the
        // reload comes within the next 0.6 s.
        Assert.Equal(1, Count("load scene 2 Level2"));
        Wait(0.6f);
        Assert.Equal(2, Count("load scene 2 Level2"));
    }
}
