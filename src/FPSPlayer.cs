/*
 * Runs the first-person player's health, hunger, thirst, bullet time, zoom, crosshair and
 * end-of-level screens. Start caches sibling components, loads dialog art from Resources, sets
 * global physics layer rules and spawns the health, help and crosshair GUI objects. Update eases
 * Time.timeScale for bullet time and applies regeneration and hunger or thirst damage; FixedUpdate
 * handles restart, zoom toggling, crosshair visibility and a short use-ray that picks the pickup
 * reticle. HealPlayer and ApplyDamage both write hitPoints and mirror it into two HealthText
 * components; a drop below 1 runs Die, which a second later marks the crash. OnGUI reads the
 * shared flags levelCompleted, isCrashed and isPaused to freeze time and draw the matching dialog,
 * whose buttons load a scene after a short Invoke delay.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;




public class FPSPlayer : MonoBehaviour
{
	
    /// <summary>
    /// Once healthRegenDelay seconds have passed since timeLastDamaged, Update heals
    /// healthRegenRate points per second while hitPoints is below maxRegenHealth. The check comes
    /// before the heal, so the last step can pass the cap slightly: 99.9 + 25 × 0.02 gives 100.4.
    /// Regeneration never approaches maximumHitPoints unless the two caps are equal.
    /// </summary>
    public bool regenerateHealth = false;
    public float hitPoints = 100f;
    public float maximumHitPoints = 200f;
    public float maxRegenHealth = 100f;
    public float healthRegenDelay = 7f;
    public float healthRegenRate = 25f;
    /// <summary>
    /// Set by ApplyDamage and by each hunger or thirst damage tick. It starts at 0, so regeneration
    /// can begin healthRegenDelay seconds into the scene.
    /// </summary>
    private float timeLastDamaged;
	

    /// <summary>
    /// Hunger rises by 1 every hungerInterval seconds through UpdateHunger. Only when it sits
    /// exactly at maxHungerPoints does Update apply starveAmt, which is negative and so acts as
    /// damage, every starveInterval seconds. With the defaults the bar fills after about 700
    /// seconds, and the player then loses 5 health every 3 seconds. The exact equality holds
    /// because the value is clamped and moves in whole steps.
    /// </summary>
    public bool usePlayerHunger = false;
    private float maxHungerPoints = 100f;
    [HideInInspector ]
    public float hungerPoints = 0f;
    public float hungerInterval = 7f;
    public float starveInterval = 3f;
    public float starveAmt = -5f;
    private float lastHungerTime;
    private float lastStarveTime;

    /// <summary>
    /// Mirrors the hunger fields: thirst rises by 1 every thirstInterval seconds, and at
    /// maxThirstPoints it deals thirstDamAmt every thirstDamInterval seconds.
    /// </summary>
    public bool usePlayerThirst = false;
    private float maxThirstPoints = 100f;
    [HideInInspector ]
    public float thirstPoints = 0f;
    public float thirstInterval = 7f;
    public float thirstDamInterval = 3f;
    public float thirstDamAmt = -5f;
    private float lastThirstTime;
    private float lastThirstDamTime;

    public Texture2D painTexture;
    public GUIStyle currentEnemiesText;
    private Color painFadeColor;
    /// <summary>
    /// ApplyDamage divides damage by painScreenKickAmt × 10 to get the camera slerp fraction, then
    /// clamps it to 0.15. With 0.016, a hit of 0.02 damage gives 0.125, and any hit of 0.024 or
    /// more reaches the clamp.
    /// </summary>
    public float painScreenKickAmt = 0.016f;
    /// <summary>
    /// Base tint for pain overlays. Hunger and thirst ticks use it as is, at alpha 0.44.
    /// ApplyDamage copies it and replaces the alpha with damage / 5, so 2 damage gives 0.4.
    /// </summary>
    private Color PainColor = new Color(0.221f, 0.000f, 0.000f, 0.44f);

    /// <summary>
    /// A bulletTimePress toggles bulletTimeActive. Update then moves Time.timeScale toward
    /// bulletTimeSpeed, or back toward 1, by up to Time.deltaTime × 3 each frame.
    /// </summary>
    public bool allowBulletTime = true;
    [HideInInspector ]
    public bool bulletTimeActive = false;
    public float bulletTimeSpeed = .35f;
    private float pausedTime;

    /// <summary>
    /// Start fills most of these from this object, from weaponObj and from the main camera's
    /// parent. Update and FixedUpdate use them every frame without null checks, so those objects
    /// must carry the components.
    /// </summary>
    [HideInInspector ]
    public Ironsights IronsightsComponent;
    [HideInInspector ]
    public InputControl InputComponent;
    [HideInInspector ]
    public FPSRigidBodyWalker FPSWalkerComponent;
    [HideInInspector ]
    public PlayerWeapons PlayerWeaponsComponent;
    [HideInInspector ]
    public WorldRecenter WorldRecenterComponent;
    [HideInInspector ]
    public WeaponBehavior WeaponBehaviorComponent;
    [HideInInspector ]
    public SmoothMouseLook MouseLookComponent;
    [HideInInspector ]
    public WeaponEffects WeaponEffectsComponent;
	
    /// <summary>
    /// While restart is held, every MonoBehaviour on these objects and their descendants is
    /// disabled, so they stop acting during the reload fade.
    /// </summary>
    [HideInInspector ]
    public GameObject[] children;
    [HideInInspector ]
    public GameObject weaponCameraObj;
    [HideInInspector ]
    public GameObject weaponObj = null;
    [HideInInspector ]
    public GameObject painFadeObj;
    [HideInInspector ]
    public GameObject levelLoadFadeObj;
    /// <summary>
    /// The spawned health HUD must hold at least two HealthText components. Index 1 of
    /// GetComponentsInChildren is written alongside the root one, and a prefab with only one would
    /// throw IndexOutOfRangeException.
    /// </summary>
    [HideInInspector ]
    public GameObject healthGuiObj;
    [HideInInspector ]
    public GameObject healthGuiObjInstance = null;
    [HideInInspector ]
    public GameObject hungerGuiObj;
    [HideInInspector ]
    public GameObject hungerGuiObjInstance;
    [HideInInspector ]
    public GameObject helpGuiObj;
    [HideInInspector ]
    public GameObject helpGuiObjInstance;
    [HideInInspector ]
    public GameObject PickUpGuiObj;
    [HideInInspector ]
    public GameObject PickUpGuiObjGuiObjInstance;
    [HideInInspector ]
    public GameObject CrosshairGuiObj;
    [HideInInspector ]
    public GameObject CrosshairGuiObjInstance;
	
    [HideInInspector ]
    private AudioSource[] aSources;
	
    /// <summary>
    /// The main camera's transform is the origin of the use-ray and of pain sounds, and it is the
    /// object rotated by the damage kick.
    /// </summary>
    private Transform mainCamTransform;
    private AudioClip BtnSound;
    private AudioSource AudioSrc;
    private bool isGameOver;
    /// <summary>
    /// Earliest time another pain sound may play. At -1, the first hit always plays one, and each
    /// pain sound pushes this 0.5–0.75 s ahead.
    /// </summary>
    private float gotHitTimer = -1;
    private Texture2D LevelCompletedTexture;
    private Texture2D LevelFailedTexture;
    private Texture2D LevelPausedTexture;

    [HideInInspector ]
    public bool zoomed = false;
    /// <summary>
    /// Tracks the zoomed state of the previous step, so zoomStopTime is stamped only on the step
    /// where zoom ends.
    /// </summary>
    private bool zoomBtnState = true;
    private bool zoomStartState;
    private bool zoomEndState;
    /// <summary>
    /// The first FixedUpdate without the zoom button runs the release check against this value. The
    /// gap of just over 2 s leaves zoomed false in every mode.
    /// </summary>
    private float zoomStart = -2;
    private float zoomEnd;
    private float zoomStopTime;
    /// <summary>
    /// Update overwrites this every frame from Ironsights.zoomMode, so the value here only lasts
    /// until the first frame.
    /// </summary>
    private float zoomDelay = 0.4f;

    public Texture2D health;



    public bool crosshairEnabled = true;
    /// <summary>
    /// crosshairVisibleState tracks whether the crosshair GUITexture is enabled.
    /// crosshairTextureState is true while the pickup texture replaces the aiming reticle.
    /// </summary>
    private bool crosshairVisibleState = true;
    private bool crosshairTextureState = false;
    public Texture2D aimingReticle;
    public Texture2D pickupReticle;
    public Texture2D swapReticle;
    public Texture2D noPickupReticle;
    public LayerMask rayMask;
    private Texture2D pickupTex;
    public bool useSwapReticle = true;
    [HideInInspector ]
    public bool restarting = false;
    /// <summary>
    /// Start sets the alpha to 0.5, so pickup reticles always draw half transparent in white.
    /// </summary>
    private Color pickupReticleColor = Color.white;
    private Color reticleColor = Color.white;

    /// <summary>
    /// True only if the use button was up on the previous FixedUpdate, so holding use triggers one
    /// pickup, not one per step.
    /// </summary>
    private bool pickUpBtnState = true;

    public AudioClip painLittle;
    public AudioClip painBig;
    public AudioClip painDrown;
    public AudioClip gasp;
    public AudioClip catchBreath;
    public AudioClip die;
    public AudioClip dieDrown;
    public AudioClip jumpfx;
    public AudioClip enterBulletTimeFx;
    public AudioClip exitBulletTimeFx;
    public bool showHelpText = true;
    /// <summary>
    /// isDeathAds starts false and is set true only by the pause and resume buttons. The next
    /// dialog branch that sees it writes the ShowAdmob fields once and clears it.
    /// </summary>
    private bool isDeathAds;
    private bool isPaused;
    /// <summary>
    /// Set by gameover one second after Die. It selects the failed dialog in showgui.
    /// </summary>
    private bool isCrashed;

    /// <summary>
    /// Static, so it survives scene loads and is shared by every instance. Start resets it, as it
    /// does IsHud and crossColorChange1.
    /// </summary>
    public static bool levelCompleted = false;
    public GUIStyle LevelsButtonStyle;
    public GUIStyle RestartButtonStyle;
    public GUIStyle NextButtonStyle;
    public GUIStyle ResumeButtonStyle;
    public GUIStyle PausedButtonStyle;
    public Texture2D showmessage;
    public GUIStyle tapharebtn;
    private bool ishowmsg = true;
    /// <summary>
    /// True while any end, failed or pause dialog is shown. Start and the resume button clear it.
    /// </summary>
    public static bool IsHud =false;
	// Use this for initialization
    
	void Start () 
    {
        // Static flags keep their values across scene loads, so each level start clears them.
        crossColorChange1 = false;
        AdsManager.LoadAdmobInterstitial();
        AdsManager.CancelAdmobInterstitial();
        isGameOver = false;
        BtnSound = Resources.Load("Reload") as AudioClip;
        AudioSrc = GetComponent<AudioSource>();
        // The false argument is the test-mode flag of Unity Ads' Initialize.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        AdsManager.HideBanner();
        // Camera.main must exist and must have a parent carrying SmoothMouseLook, or Start throws
        // here or two lines below.
        mainCamTransform = Camera.main.transform;
        ishowmsg = true;
        
        IronsightsComponent = GetComponent<Ironsights>();
        InputComponent = GetComponent<InputControl>();
        FPSWalkerComponent = GetComponent<FPSRigidBodyWalker>();
        // weaponObj defaults to null and must be assigned in the inspector before Start.
        PlayerWeaponsComponent = weaponObj.GetComponent<PlayerWeapons>();
        WorldRecenterComponent = GetComponent<WorldRecenter>();
        MouseLookComponent = mainCamTransform.parent.transform.GetComponent<SmoothMouseLook>();
        WeaponEffectsComponent = weaponObj.GetComponent<WeaponEffects>();
        levelCompleted = false;
        isPaused = false;
        isCrashed = false;
        IsHud = false;
        // The dialogs pause the global audio listener. Clearing it here makes a freshly loaded
        // level audible.
        AudioListener.pause = false;
       
        // Assets are loaded by Resources path. The `as` cast gives null when an asset is missing
        // or of another type.
        newFont = Resources.Load("ufonts.com_sansserifexbflf") as Font;
        backgroundScreen = Resources.Load("MainMenu/bg") as Texture2D;
        LevelCompletedTexture = Resources.Load("level-cmplted-frame") as Texture2D;
        LevelFailedTexture = Resources.Load("failed-frame") as Texture2D;
        LevelPausedTexture = Resources.Load("pause-menu-frame") as Texture2D;

        // Dialog buttons are drawn with an empty label, so these backgrounds are all the player
        // sees. The pause style uses one texture for all three states.
        LevelsButtonStyle.normal.background = (Resources.Load("main-menu-btn-off") as Texture2D);
        LevelsButtonStyle.hover.background = (Resources.Load("main-menu-btn-on") as Texture2D);
        LevelsButtonStyle.active.background = (Resources.Load("main-menu-btn-on") as Texture2D);

        RestartButtonStyle.normal.background = (Resources.Load("restart-btn-off") as Texture2D);
        RestartButtonStyle.hover.background = (Resources.Load("restart-btn-on") as Texture2D);
        RestartButtonStyle.active.background = (Resources.Load("restart-btn-on") as Texture2D);

        NextButtonStyle.normal.background = (Resources.Load("next-btn-off") as Texture2D);
        NextButtonStyle.hover.background = (Resources.Load("next-btn-on") as Texture2D);
        NextButtonStyle.active.background = (Resources.Load("next-btn-on") as Texture2D);

        ResumeButtonStyle.normal.background = (Resources.Load("resume-btn-off") as Texture2D);
        ResumeButtonStyle.hover.background = (Resources.Load("resume-btn-on") as Texture2D);
        ResumeButtonStyle.active.background = (Resources.Load("resume-btn-on") as Texture2D);

        PausedButtonStyle.normal.background = (Resources.Load("pause-off") as Texture2D);
        PausedButtonStyle.hover.background = (Resources.Load("pause-off") as Texture2D);
        PausedButtonStyle.active.background = (Resources.Load("pause-off") as Texture2D);

        tapharebtn.normal.background = (Resources.Load("messages/TapHere") as Texture2D);
        tapharebtn.hover.background = (Resources.Load("messages/TapHere") as Texture2D);
        tapharebtn.active.background = (Resources.Load("messages/TapHere") as Texture2D);
        

        // Time.timeScale is global and survives scene loads. A level loaded from a paused dialog
        // would otherwise start frozen.
        Time.timeScale = 1f;

        // These pairs stop colliding across the whole physics world, not only for this object.
        Physics.IgnoreLayerCollision(11, 12);
        Physics.IgnoreLayerCollision(12, 12);
        Physics.IgnoreLayerCollision(11, 9);
        Physics.IgnoreLayerCollision(9, 13);
        Physics.IgnoreLayerCollision(8, 2);
        Physics.IgnoreLayerCollision(8, 13);
        Physics.IgnoreLayerCollision(8, 12);
        Physics.IgnoreLayerCollision(8, 11);
        Physics.IgnoreLayerCollision(8, 10);
        Physics.IgnoreLayerCollision(8, 9);
		
        GameObject levelLoadFade = Instantiate(levelLoadFadeObj);
        levelLoadFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2,  true);
		
		
        // GUITexture positions are in viewport units, so (0.5, 0.5) is the screen centre, and a
        // scale of 0.05 is a fraction of the screen.
        healthGuiObjInstance = Instantiate(healthGuiObj, Vector3.zero, this.transform.rotation);
        if (showHelpText == true) {
            helpGuiObjInstance = Instantiate(helpGuiObj, Vector3.zero, this.transform.rotation);
        }
        CrosshairGuiObjInstance = Instantiate(CrosshairGuiObj, new Vector3(0.5f, 0.5f, 0), this.transform.rotation);
        CrosshairGuiObjInstance.transform.localScale = new Vector3(0.05f, 0.05f, 0);
        CrosshairGuiObjInstance.GetComponent<GUITexture>().texture = aimingReticle;
        pickupReticleColor.a = 0.5f;
        // When the crosshair is turned off, it is hidden through zero alpha, not by disabling the
        // GUITexture.
        if (crosshairEnabled == true) {
            reticleColor.a = 1;
        } else {
            reticleColor.a = 0;
            CrosshairGuiObjInstance.GetComponent<GUITexture>().color = reticleColor;
        }
		
        // Seeds both health readouts with the starting value before any heal or damage call.
        HealthText hT = healthGuiObjInstance.GetComponent<HealthText>();
        HealthText[] healthTexts = healthGuiObjInstance.GetComponentsInChildren<HealthText>();
		
        hT.healthGui = hitPoints;
        healthTexts[1].healthGui = hitPoints;
    }
	
	// Update is called once per frame
    void Update()
    {
        // The first AudioSource plays the bullet-time enter and exit sounds.
        AudioSource[] aSources = GetComponents<AudioSource>();
        AudioSource aSource = aSources[0];
        if (allowBulletTime == true) {
            if (InputComponent.bulletTimePress) {
                if (bulletTimeActive == false) {
                    aSource.clip = enterBulletTimeFx;
                    aSource.PlayOneShot(aSource.clip, 1.0f);
                    bulletTimeActive = true;
                } else {
                    aSource.clip = exitBulletTimeFx;
                    aSource.PlayOneShot(aSource.clip, 1.0f);
                    bulletTimeActive = false;
                }
            }

            // Pitch follows the time scale, so slowed time also lowers this source's pitch.
            aSource.pitch = Time.timeScale;
			
            // A time scale of 0 means a dialog has paused the game. This guard keeps bullet-time
            // easing from restarting time.
            if (Time.timeScale > 0) {
                if (bulletTimeActive == true) {
                    Time.timeScale = Mathf.MoveTowards(Time.timeScale, bulletTimeSpeed, Time.deltaTime * 3);
				
                } else if (1 - Mathf.Abs(Time.timeScale) > .05f) {
                    Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1, Time.deltaTime * 3);
				
                } else {
                    Time.timeScale = 1;
				
                }
				
            }
			
        }

        // In FixedUpdate the delay sets which releases end zoom. At 0.4 (both), a tap toggles and
        // a long hold ends on release. At 0 (hold), every release ends zoom. At 999 (toggle),
        // releases effectively never end it.
        switch (IronsightsComponent.zoomMode) {
            case Ironsights.zoomType.both:
                zoomDelay = .4f;
                break;
            case Ironsights.zoomType.hold:
                zoomDelay = 0;
                break;
            case Ironsights.zoomType.toggle:
                zoomDelay = 999;
                break;
        }
        if (regenerateHealth == true && hitPoints < maxRegenHealth && timeLastDamaged + healthRegenDelay < Time.time) {
            HealPlayer(healthRegenRate * Time.deltaTime);
        }
		
		
		
        // UpdateHunger restamps lastHungerTime, so it also sets the pace of the next increment.
        if (usePlayerHunger == true) {
            if (lastHungerTime + hungerInterval < Time.time) {
                UpdateHunger(1);
            }
            // The hitPoints > 0 check stops damage ticks on a dead player. HealPlayer also ignores
            // calls below 1.
            if (hungerPoints == maxHungerPoints && lastStarveTime + starveInterval < Time.time && hitPoints > 0f) {
			
                HealPlayer(starveAmt);
                GameObject painFade = Instantiate(painFadeObj);
                painFade.GetComponent<PainFade>().FadeIn(PainColor, painTexture, 0.75f);
                if (hitPoints < 1f) {
                    this.SendMessage("Die");
                }
                // Restamping timeLastDamaged keeps regeneration off for as long as starvation
                // damage continues.
                timeLastDamaged = Time.time;
                lastStarveTime = Time.time;
                
            }
        }



        if (usePlayerThirst == true) {
            if (lastThirstTime + thirstInterval < Time.time) {
                UpdateThirst(1);
            }
            // Same tick as starvation but for thirst. This path calls Die directly instead of
            // sending a message.
            if (thirstPoints == maxThirstPoints && lastThirstDamTime + thirstDamInterval < Time.time && hitPoints > 0f) {
			
                HealPlayer(thirstDamAmt);
                GameObject painFade = Instantiate(painFadeObj);
                painFade.GetComponent<PainFade>().FadeIn(PainColor, painTexture, 0.75f);
                if (hitPoints < 1f) {
                    Die();
                }
                timeLastDamaged = Time.time;
                lastThirstDamTime = Time.time;
                
            }
        }
    }
	
    void OnTriggerEnter(Collider collision)
    {
        // Whichever end comes first wins. Setting isGameOver here stops gameover from later
        // marking a crash, and a crash sets isGameOver so a later trigger is ignored.
        if (collision.tag == "destination" && isGameOver == false)
        {

            isGameOver = true;
            levelCompleted = true;
        }
        if (collision.gameObject.tag == "TankBullet" && hitPoints >= 1)
        {
            // Each TankBullet contact costs a fixed 7 points, through HealPlayer so that the HUD
            // text and colour follow. A dead player takes no more hits, so Die is sent once.
            HealPlayer(-7);
            if (hitPoints < 1)
            {
                this.SendMessage("Die");
            }
        }
    }
    
    void FixedUpdate()
    {

        // crossColorChange1 is static and is set outside this class. Only the colour is chosen
        // here; the alpha is set further down.
        if (crossColorChange1)
        {
            reticleColor = Color.red;
        }
        else
        {
            reticleColor = Color.white;
        }

        WeaponBehavior wB = PlayerWeaponsComponent.CurrentWeaponBehaviorComponent;

        // This runs on every physics step while restart is held. Each step resets time to 1,
        // spawns a fade with false as its last argument, and disables the children's scripts.
        if (InputComponent.restartHold == true) {
            Time.timeScale = 1;
            GameObject levelLoadFade = Instantiate(levelLoadFadeObj);
            levelLoadFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2, false);
            restarting = true;
            foreach (GameObject child in children) {
                MonoBehaviour[] scripts = child.GetComponentsInChildren<MonoBehaviour>();

                foreach (MonoBehaviour script in scripts) {
				
                    script.enabled = false;
					
                }
				
				
            }
			
        }
        // A press edge stamps zoomStart. zoomEnd is the earlier release, so zoomEnd − zoomStart is
        // never positive and every press toggles zoomed. Both mode at time scale 1: a press at
        // 10.0 zooms in. A release at 10.2 is 0.2 < 0.4, so zoom stays. A release at 10.6 is 0.6 >
        // 0.4, so zoom ends. The threshold is multiplied by timeScale because Time.time is scaled,
        // so it stays 0.4 real seconds in bullet time.
        if (InputComponent.zoomHold && wB.canZoom == true && IronsightsComponent.reloading == false && FPSWalkerComponent.proneMove == false && FPSWalkerComponent.hideWeapon == false) {
		
            if (zoomStartState == false) {
                zoomStart = Time.time;
                zoomStartState = true;
                zoomEndState = false;
				
                if ((zoomEnd - zoomStart) < zoomDelay * Time.timeScale) {
                    if (zoomed == false) {
                        zoomed = true;
                    } else { zoomed = false;
                    }
						
                }

                
            }
        } else {
            // Failing any precondition, such as starting a reload, lands here as a release, which
            // can end zoom.
            if (zoomEndState == false) {
                zoomEnd = Time.time;
                zoomEndState = true;
                zoomStartState = false;
                if ((zoomEnd - zoomStart) > zoomDelay * Time.timeScale) {
                    zoomed = false;
                }
            }
        }
        // Prone movement forces zoom off and marks the button as released, so the next press
        // starts a fresh toggle.
        if (FPSWalkerComponent.proneMove == true) {
            zoomEndState = true;
            zoomStartState = false;
            zoomed = false;
        }
        // zoomStopTime is stamped only on the step zoom turns off. The crosshair then waits 0.2 s
        // after it before reappearing.
        if (zoomed == true) {
            zoomBtnState = false;
        } else {
            if (zoomBtnState == false) {
                zoomStopTime = Time.time;
                zoomBtnState = true;
			
            }
		
		
        }

		
        // The crosshair is hidden only for weapons whose meleeSwingDelay is 0 and that are not
        // unarmed. Other weapons keep it while reloading or zoomed.
        if (IronsightsComponent.reloading == true || zoomed == true) {
            if (wB.meleeSwingDelay == 0 && wB.unarmed == false && this.crosshairVisibleState == true) {
                CrosshairGuiObjInstance.GetComponent<GUITexture>().enabled = false;
                crosshairVisibleState = false;
            }
        } else if ((wB.bulletsPerClip != wB.bulletsToReload && wB.reloadLastStartTime + wB.reloadLastTime < Time.time) || wB.bulletsPerClip == wB.bulletsToReload) {
            if (crosshairVisibleState == false && zoomStopTime + 0.2f < Time.time) {
                CrosshairGuiObjInstance.GetComponent<GUITexture>().enabled = true;
                crosshairVisibleState = true;
            }
        }
		
        // The colour is rewritten every step. If the ray still hits a usable object,
        // UpdateReticle(false) below restores the pickup colour in the same step.
        if (crosshairEnabled == true) {
            if (wB.showAimingCrosshair == true) {
                reticleColor.a = 0.25f;
                CrosshairGuiObjInstance.GetComponent<GUITexture>().color = reticleColor;
            } else {
                reticleColor.a = 0;
                CrosshairGuiObjInstance.GetComponent<GUITexture>().color = reticleColor;
            }
        } else {
            reticleColor.a = 0;
            CrosshairGuiObjInstance.GetComponent<GUITexture>().color = reticleColor;
        }
		
        // This stays false when the ray is skipped, so the fallback below can drop a pickup
        // reticle left from an earlier step.
        bool reticleChecked = false;
		
        if (IronsightsComponent.reloading == false && wB.lastReload == false && PlayerWeaponsComponent.switching == false && FPSWalkerComponent.holdingObject == false) {
		
            // The ray runs only when not sprinting forward, and only 0.4 s after a sprint has
            // stopped.
            if (FPSWalkerComponent.canRun == false || FPSWalkerComponent.inputY == 0) {
                if (FPSWalkerComponent.sprintStopTime + 0.4f < Time.time) {
			
                    RaycastHit hit;
                    // The direction reduces to the camera's forward vector. The reach is 2.1 +
                    // playerHeightMod, so 2.1 units at a height modifier of 0, and only rayMask
                    // layers count.
                    if (Physics.Raycast(mainCamTransform.position, (mainCamTransform.position + mainCamTransform.forward * (5f + FPSWalkerComponent.playerHeightMod * 0.25f) - mainCamTransform.position).normalized, out hit, (2.1f + FPSWalkerComponent.playerHeightMod), rayMask)) {
					
                        if (hit.collider.gameObject.tag == "Usable") {
						
                            // On a use-press edge, both messages go up the hierarchy without
                            // requiring a receiver, so an object handling only one of them still
                            // works. The press is then consumed.
                            if (pickUpBtnState == true && InputComponent.useHold == true) {
                                hit.collider.SendMessageUpwards("PickUpItem", SendMessageOptions.DontRequireReceiver);
                                hit.collider.SendMessageUpwards("ActivateObject", SendMessageOptions.DontRequireReceiver);
                                pickUpBtnState = false;
                                FPSWalkerComponent.cancelSprint = true;
                            }
						
                            // pickupTex is only reselected while the button is free. On the press
                            // step the texture from the previous step is kept.
                            if (pickUpBtnState == true) {
                                if (hit.collider.gameObject.GetComponent<WeaponPickup>()) {
                                    WeaponBehavior wBPickup = PlayerWeaponsComponent.weaponOrder[hit.collider.gameObject.GetComponent<WeaponPickup>().weaponNumber].GetComponent<WeaponBehavior>();
                                    WeaponPickup wPPickup = hit.collider.gameObject.GetComponent<WeaponPickup>();
                                    // The inventory is full and this weapon would count toward the
                                    // total. An unowned weapon that won't duplicate shows the swap
                                    // reticle, or a pickup reticle if swapping is off.
                                    if (PlayerWeaponsComponent.totalWeapons == PlayerWeaponsComponent.maxWeapons && wBPickup.addsToTotalWeaps == true) {
                                        if (!wBPickup.haveWeapon && wBPickup.dropWillDupe == false) {
                                            if (useSwapReticle == false) {
                                                if (wPPickup.weaponPickupReticle) {
                                                    pickupTex = wPPickup.weaponPickupReticle;
                                                } else {
                                                    pickupTex = pickupReticle;
                                                }
                                            } else {
                                                pickupTex = swapReticle;
                                            }
                                        } else {
                                            // An owned or duplicating weapon shows the no-pickup
                                            // reticle, unless the pickup is removed on use.
                                            if (wPPickup.removeOnUse == false) {
                                                pickupTex = noPickupReticle;
                                            } else if (wPPickup.weaponPickupReticle) {
                                                pickupTex = wPPickup.weaponPickupReticle;
                                            } else {
                                                pickupTex = pickupReticle;
                                            }
                                        }
						
                                    } else {
                                        // There is room in the inventory. The weapon can be taken
                                        // if it is unowned and non-duplicating, or if the pickup
                                        // disappears on use.
                                        if ((!wBPickup.haveWeapon && wBPickup.dropWillDupe == false) || wPPickup.removeOnUse) {
                                            if (wPPickup.weaponPickupReticle) {
                                                pickupTex = wPPickup.weaponPickupReticle;
                                            } else {
                                                pickupTex = pickupReticle;
                                            }
                                        } else {
                                            pickupTex = noPickupReticle;
                                        }
						
                                    }
                                } else if (hit.collider.gameObject.GetComponent<HealthPickup>()) {
                                    HealthPickup hP = hit.collider.gameObject.GetComponent<HealthPickup>();
                                    if (hP.healthPickupReticle) {
                                        pickupTex = hP.healthPickupReticle;
                                    } else {
                                        pickupTex = pickupReticle;
                                    }
                                } else if (hit.collider.gameObject.GetComponent<AmmoPickup>()) {
                                    AmmoPickup aP = hit.collider.gameObject.GetComponent<AmmoPickup>();
                                    if (aP.ammoPickupReticle) {
                                        pickupTex = aP.ammoPickupReticle;
                                    } else {
                                        pickupTex = pickupReticle;
                                    }
                                } else {
                                    pickupTex = pickupReticle;
                                }
						
                            }
						
                            // Each step the ray rests on a Usable object, the pickup texture and
                            // colour are reapplied.
                            UpdateReticle(false);
							
                        } else {
                            if (crosshairTextureState == true) {
                                UpdateReticle(true);
                            }
						
                        }
				
                    } else {
                        if (this.crosshairTextureState == true) {
                            UpdateReticle(true);
                        }
				
				
			
                    }
                    reticleChecked = true;
                }
            }
        }
		
		
        if (reticleChecked == false && this.crosshairTextureState == true) {
            UpdateReticle(true);
        }
		
        // This is updated after the ray so that this step's press was compared with the previous
        // step's state.
        if (InputComponent.useHold == true) {
            pickUpBtnState = false;
        } else {
            pickUpBtnState = true;
        }
    }
	
    /// <summary>
    /// False shows pickupTex at half-alpha white. True restores the aiming reticle with the current
    /// reticleColor. The texture state is tracked so callers only revert when needed.
    /// </summary>
    void UpdateReticle(bool reticleType)
    {
        if (reticleType == false) {
            CrosshairGuiObjInstance.GetComponent<GUITexture>().texture = pickupTex;
            CrosshairGuiObjInstance.GetComponent<GUITexture>().color = pickupReticleColor;
            crosshairTextureState = true;
        } else {
            CrosshairGuiObjInstance.GetComponent<GUITexture>().texture = aimingReticle;
            CrosshairGuiObjInstance.GetComponent<GUITexture>().color = reticleColor;
            crosshairTextureState = false;
        }
    }

    /// <summary>
    /// Adds healAmt, capped at maximumHitPoints. Negative amounts are used as damage by hunger,
    /// thirst and tank bullets. Does nothing once hitPoints is below 1, so a dead player is never
    /// revived.
    /// </summary>
    public void HealPlayer(float healAmt)
    {
        if (hitPoints < 1) {
            return;
        }

        HealthText hT = healthGuiObjInstance.GetComponent<HealthText>();
        HealthText[] healthTexts = healthGuiObjInstance.GetComponentsInChildren<HealthText>();

        // The sum is capped, for example 190 + 25 gives 200. This method never sends Die, so
        // callers check hitPoints themselves.
        if (hitPoints + healAmt > maximumHitPoints) {
            hitPoints = maximumHitPoints;
        } else {
            hitPoints = hitPoints + healAmt;
        }
		
        // The readouts show rounded values, while hitPoints keeps its fraction.
        hT.healthGui = Mathf.Round(hitPoints);
        healthTexts[1].healthGui = Mathf.Round(hitPoints);
		
        // Health of 25 or less turns the text red, 40 or less yellow, and anything higher returns
        // it to the HealthText's own colour.
        if (hitPoints <= 25f) {
            hT.GetComponent<GUIText>().material.color = Color.red;
        } else if (hitPoints <= 40f) {
            hT.GetComponent<GUIText>().material.color = Color.yellow;
        } else {
            hT.GetComponent<GUIText>().material.color = hT.textColor;
        }
		
    }
	
    /// <summary>
    /// The result is clamped to 0–100, so eating with a negative amount cannot go below 0. Every
    /// call restamps lastHungerTime, which delays the next automatic increment.
    /// </summary>
    public void UpdateHunger(float hungerAmt)
    {
        if (hitPoints < 1) {
            return;
        }
		
        hungerPoints = Mathf.Clamp(hungerPoints + hungerAmt, 0, maxHungerPoints);
        lastHungerTime = Time.time;
    }
    /// <summary>
    /// Same as UpdateHunger but for thirst, with lastThirstTime restamped.
    /// </summary>
    public void UpdateThirst(float thirstAmt)
    {
        if (hitPoints < 1) {
            return;
        }
		
        thirstPoints = Mathf.Clamp(thirstPoints + thirstAmt, 0, maxThirstPoints);
        lastThirstTime = Time.time;
    }
	
    /// <summary>
    /// Unlike HealPlayer there is no floor, so hitPoints can go negative. Death is checked only at
    /// the end, after the sound, overlay and camera kick.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if (hitPoints < 1) {
            return;
        }
		
        // Restamping this postpones regeneration by healthRegenDelay.
        timeLastDamaged = Time.time;
		
        float painScreenKick;
		
		
        Quaternion kickRotationRand;
		
        HealthText hT = healthGuiObjInstance.GetComponent<HealthText>();
        HealthText[] healthTexts = healthGuiObjInstance.GetComponentsInChildren<HealthText>();
        hitPoints = hitPoints - damage;

        hT.healthGui = Mathf.Round(hitPoints);
        healthTexts[1].healthGui = Mathf.Round(hitPoints);
		
        if (hitPoints <= 25f) {
            hT.GetComponent<GUIText>().material.color = Color.red;
        } else if (hitPoints <= 40f) {
            hT.GetComponent<GUIText>().material.color = Color.yellow;
        } else {
            hT.GetComponent<GUIText>().material.color = hT.textColor;
        }
		
        GameObject painFade = Instantiate(painFadeObj);
        painFadeColor = PainColor;
        painFadeColor.a = damage / 5.0f;
        painFade.GetComponent<PainFade>().FadeIn(painFadeColor, painTexture, .75f);
		
        // Holding breath swaps in the drowning pain sound. Both branches share gotHitTimer, so
        // sounds are spaced 0.5–0.75 s apart.
        if (FPSWalkerComponent.holdingBreath == false) {
            if (Time.time > gotHitTimer && painBig && painLittle) {
                // Health below 40 after the hit, or a single hit above 30, plays the big pain
                // sound.
                if ((hitPoints < 40 || damage > 30)) {
				
                    AudioSource.PlayClipAtPoint(painBig, mainCamTransform.position);
                    gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
                } else {
                    AudioSource.PlayClipAtPoint(painLittle, mainCamTransform.position);
                    gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
				
                }
            }
        } else {
            if (Time.time > gotHitTimer && painDrown) {
                AudioSource.PlayClipAtPoint(painDrown, mainCamTransform.position);
                gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
            }
        }
		
        int randx = UnityEngine.Random.Range(100, -100);
        // Values strictly between 0 and 50 become 50, and values between −50 and 0 become −50. A
        // nonzero offset is therefore at least 50 degrees, while 0 passes through.
        if (randx < 50 && randx > 0) {
            randx = 50;
        }
        if (randx < 0 && randx > -50) {
            randx = -50;
        }
        int randy = UnityEngine.Random.Range(100, -100);
        if (randy < 50 && randy > 0) {
            randy = 50;
        }
        if (randy < 0 && randy > -50) {
            randy = -50;
        }
		
        // The target is the current camera rotation offset by these degrees. The slerp only moves
        // part of the way toward it.
        kickRotationRand = Quaternion.Euler(mainCamTransform.localRotation.eulerAngles - new Vector3(randx, randy, 0));
        if (zoomed) {
            // Zoomed hits kick a third as much. A hit of 0.03 at 0.016 gives 0.1875, which clamps
            // to 0.15 unzoomed and stays 0.0625 zoomed.
            painScreenKick = (damage / (painScreenKickAmt * 10f)) / 3;
			
        } else {
            painScreenKick = (damage / (painScreenKickAmt * 10f));
			
        }
        painScreenKick = Mathf.Clamp(painScreenKick, 0, 0.15f);
        mainCamTransform.localRotation = Quaternion.Slerp(mainCamTransform.localRotation, kickRotationRand, painScreenKick);

        if (hitPoints < 1) {
            this.SendMessage("Die");
        }
    }

    /// <summary>
    /// Clearing bullet time lets Update ease the scale back to 1. Zeroing input and cancelling
    /// sprint stop the player moving. The crash state follows after 1 s of scaled time through
    /// gameover.
    /// </summary>
    void Die()
    {
        bulletTimeActive = false;
        if (!FPSWalkerComponent.drowning) {
            AudioSource.PlayClipAtPoint(die, mainCamTransform.position);
        } else {
            AudioSource.PlayClipAtPoint(dieDrown, mainCamTransform.position);
        }
        FPSWalkerComponent.inputX = 0;
        FPSWalkerComponent.inputY = 0;
        FPSWalkerComponent.cancelSprint = true;
        Invoke("gameover", 1.0f);
    }
    
    /// <summary>
    /// Only marks a crash if no end state exists yet, so reaching the destination within that
    /// second keeps the success dialog.
    /// </summary>
    void gameover()
    {
        if (isGameOver == false) {
            isGameOver = true;
            isCrashed = true;
        }
    }

    /// <summary>
    /// The style is rebuilt on every GUI event. The font size is 3.5% of screen width, so 1920
    /// pixels gives 67.
    /// </summary>
    void OnGUI()
    {
        currentEnemiesText = new GUIStyle();
        currentEnemiesText.fontSize = (int)(Screen.width * .035f);
        currentEnemiesText.normal.textColor = Color.white;
        currentEnemiesText.font = newFont;
        showgui();
        
    }
    public Font newFont;
    private Texture2D backgroundScreen;
    /// <summary>
    /// Static and written outside this class. FixedUpdate reads it to choose a red or white
    /// reticle.
    /// </summary>
    public static bool crossColorChange1=false;

    private void showgui()
    {

        // The health frame is drawn on every GUI call, under any dialog that follows.
        GUI.DrawTexture(new Rect(Screen.width * 0.026f, Screen.height * 0.008f, Screen.width * 0.32f, Screen.height * 0.08f), health);

        // Pausing sets timescale to 0 and arms isDeathAds, so the next dialog raises the ad flag
        // once.
        // The button is gone while the success or failed screen shows, since pausing would hide it.
        if (!levelCompleted && !isCrashed && GUI.Button(new Rect(0.03f * Screen.width, 0.16f * Screen.height, 0.12f * Screen.height, 0.12f * Screen.height), string.Empty, PausedButtonStyle))
        {

            Time.timeScale = 0;
            isPaused = true;
            AudioSrc.PlayOneShot(BtnSound);
            isDeathAds = true;
         
        }
   

        // This block runs on every OnGUI call while the dialog is up. It freezes physics and time,
        // pauses audio, and unlocks the next level. In build index 3, it writes LockedLevel4 = 4.
        if (levelCompleted && !isCrashed && !isPaused)
        {
            GetComponent<Rigidbody>().Sleep();
            Time.timeScale = 0;
            AudioListener.pause = true;
            IsHud = true;
           
            PlayerPrefs.SetInt("LockedLevel" + (Application.loadedLevel + 1), Application.loadedLevel + 1);
            PlayerPrefs.Save();
            if (isDeathAds)
            {
                ShowAdmob.ShowAdNumber = 1;
                ShowAdmob.isAdShow = true; 
                isDeathAds = false;
            }
            ShowDialog(eDialogs.Success);
        }
        // Failed state from gameover. It freezes the game the same way but stores no unlock.
        if (!levelCompleted && isCrashed && !isPaused)
        {
            GetComponent<Rigidbody>().Sleep();
            Time.timeScale = 0;
            AudioListener.pause = true;
            IsHud = true;
            if (isDeathAds)
            {
                ShowAdmob.ShowAdNumber = 3;
                ShowAdmob.isAdShow = true;
                isDeathAds = false;
            }
            ShowDialog(eDialogs.Crashed);
        }
        // The pause button has already stopped time. This branch only sleeps the Rigidbody and
        // leaves the audio listener running.
        if (isPaused && !levelCompleted && !isCrashed)
        {
            GetComponent<Rigidbody>().Sleep();
            IsHud = true;
            if (isDeathAds)
            {
                ShowAdmob.ShowAdNumber = 3;
                ShowAdmob.isAdShow = true;
                isDeathAds = false;
            }
            ShowDialog(eDialogs.Paused);
        }
    
    }
    /// <summary>
    /// Buttons are squares one tenth of the screen width, placed at fractions of the screen. Each
    /// button handler runs on the GUI call that reports the click.
    /// </summary>
    private void ShowDialog(eDialogs dialog)
    {
        if (dialog == eDialogs.Success)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1), backgroundScreen);
            GUI.DrawTexture(new Rect(0, Screen.height * 0.07f, Screen.width * 1, Screen.height * 1), LevelCompletedTexture);
            if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, LevelsButtonStyle))
            {
                    // Invoke counts scaled time, so timeScale must be back at 1 before it. At 0,
                    // the 0.8 s scene load would never fire.
                    levelCompleted = false;
                    Time.timeScale = 1;
                    AudioListener.pause = false;
                    AudioSrc.PlayOneShot(BtnSound);
                    Invoke("ToMainMenu2", 0.8f);
               
         
            }
            if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, RestartButtonStyle))
            {
                levelCompleted = false;
                Time.timeScale = 1;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToCurrentLevel", 0.8f);
               
               
            }
            if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, NextButtonStyle))
            {
                
                // The shared level counter is advanced before loading the next build index.
                LevelsMenuScript.levelNumber = LevelsMenuScript.levelNumber + 1;
                levelCompleted = false;
                Time.timeScale = 1;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToNextLevel", 0.8f);

              
              
            }
            
            
        }
        else if (dialog == eDialogs.Crashed)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1), backgroundScreen);
            GUI.DrawTexture(new Rect(0, Screen.height * 0.07f, Screen.width * 1, Screen.height * 1), LevelFailedTexture);
            if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, RestartButtonStyle))
            {
				
                // Clearing isCrashed ends the failed-dialog branch on the next GUI call, while
                // isGameOver stays set until the scene reloads.
                isCrashed = false;
                Time.timeScale = 1;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToCurrentLevel", 0.8f);
                Time.timeScale = 1;
               
				
            }
            if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, LevelsButtonStyle))
            {
                isCrashed = false;
                Time.timeScale = 1;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToMainMenu2", 0.8f);
               
               
                
            }
        }
        else if (dialog == eDialogs.TimeOver)
        {
            // Unlike the other dialogs, this layout uses fixed pixel offsets from the screen
            // centre.
            GUI.DrawTexture(new Rect((Screen.width / 2) - 380, (Screen.height / 2) - 230, 280, 200), LevelFailedTexture);
            if (GUI.Button(new Rect((Screen.width / 2) - 300, (Screen.height / 2) - 150, 140, 30), string.Empty, RestartButtonStyle))
            {
                Time.timeScale = 1;
                AudioListener.pause = false;

                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToCurrentLevel", 0.8f);
               
            }
            if (GUI.Button(new Rect((Screen.width / 2) - 300, (Screen.height / 2) - 100, 140, 30), string.Empty, LevelsButtonStyle))
            {
                Time.timeScale = 1;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToMainMenu2", 0.8f);
               
            }
        }
        else if (dialog == eDialogs.Paused)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1), backgroundScreen);
            GUI.DrawTexture(new Rect(0,Screen.height * 0.07f, Screen.width * 1, Screen.height * 1), LevelPausedTexture);

            if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, ResumeButtonStyle))
            {
                // Resuming re-arms isDeathAds, so the next dialog again sets the ShowAdmob fields.
                isPaused = false;
                IsHud = false; 
                Time.timeScale = 1;
                isDeathAds = true;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
               
            }
            // Restart leaves isPaused set, so the pause dialog keeps drawing until the scene
            // reloads.
            if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, RestartButtonStyle))
            {
                
                Time.timeScale = 1;
                AudioListener.pause = false;
                AudioSrc.PlayOneShot(BtnSound);
                Invoke("ToCurrentLevel", 0.8f);
               

            }
            if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, LevelsButtonStyle))
            {
                
                    Time.timeScale = 1;
                    AudioListener.pause = false;
                    AudioSrc.PlayOneShot(BtnSound);
                    Invoke("ToMainMenu2", 0.8f);
                
            }
        }
    }

    /// <summary>
    /// Clears isPaused and loads the menu scene by name.
    /// </summary>
    private void ToMainMenu2()
    {
       
        isPaused = false;
        Application.LoadLevel("main manu");
    }
    /// <summary>
    /// Reloads the active scene by name. Start then resets the static flags and the time scale.
    /// </summary>
    private void ToCurrentLevel()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Loads the next scene in build order, so from index 3 it loads index 4.
    /// </summary>
    private void ToNextLevel()
    {
        Application.LoadLevel(Application.loadedLevel + 1);

    }
    /// <summary>
    /// showgui selects Success, Crashed or Paused. TimeOver has its own fixed-pixel layout in
    /// ShowDialog.
    /// </summary>
    private enum eDialogs
    {
        Success,
        Crashed,
        TimeOver,
        Paused
    }



}
