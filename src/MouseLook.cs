/*
 * Drives the first-person sniper camera and gun for a level. Drag gestures and finger-down events,
 * subscribed in OnEnable, aim the camera. The fire button (or Space) sets a pressed flag, and
 * Update then calls OnTap every frame. OnTap either fires one raycast shot, gated by canFire and
 * the global Constants.Bullet_Fired counter, or starts a reload. A zoom toggle swaps field of
 * view, sensitivity and HUD. A lethal shot on the last enemy runs a kill-shot cinematic built on
 * Time.timeScale changes. SloMoScale is shared by most timing code, so slowed time still moves at
 * a usable pace. Start must run before firing, because it selects the gun and its stats.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    /// <summary>
    /// Used in three places: disableBloodSplat, SlowBarrel, and the final assignment in
    /// setGunsFiringRate.
    /// </summary>
    private const float BLOODSPLAT_DISABLE_TIME = 0.2f;
    public AudioSource BulletHitSound;
    public AudioSource SloMoSound;
    public GameObject infoTextForEndless;
    public AudioClip FlirtWhistle;
    public AudioClip beginSound;
    /// <summary>
    /// OnDrag only acts on MouseXAndY. With MouseX or MouseY chosen, a drag neither rotates the
    /// camera nor moves the scope slider.
    /// </summary>
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    /// <summary>
    /// currentSensitivity switches to zoomSensitivity once OnScopeViewActive finishes, and back to
    /// this value in ToggleZoom when zooming out.
    /// </summary>
    public float noZoomSensitivity;
    public float zoomSensitivity;
    public float minimumX = -360F;
    public float maximumX = 360F;

    /// <summary>
    /// Pitch limits in degrees, applied through Constants.ClampAngle in OnDrag. Yaw is not clamped
    /// there.
    /// </summary>
    public float minimumY = -60F;
    public float maximumY = 60F;
    /// <summary>
    /// The live multiplier OnDrag uses. It always holds either noZoomSensitivity or
    /// zoomSensitivity.
    /// </summary>
    private float currentSensitivity;
    public Animator _SniperAnimator;

    /// <summary>
    /// Holds the pitch with its sign flipped. Start and OnFingerDown read it as
    /// -localEulerAngles.x, and OnDrag flips it back when writing the rotation.
    /// </summary>
    float rotationY = 0F;
    public float smoothing = 3f;
    public Bullet bulletPrefab;
    private bool isDown = false;

    private bool isTouchOver = true;
    public bool canFire = false;
    private bool HitYes = false;

    private bool SwitchMuzzle = true;

    public GameObject Player;
    public Canon Gun;

    float FIRE_RATE;
    private int mGrenadeLauncherReLoadingTime;
    private int mGrenadeLauncherTotalDelay;
    FingerGestures.SwipeDirection direction;
    /// <summary>
    /// Current yaw in degrees. OnDrag eases it toward TargetX rather than setting it directly.
    /// </summary>
    float rotationX = 0F;
    private float tempX, tempY;
    private Animator Left, Right;
    public GameObject[] GunsSection;
    public Animator[] GunsAnimators;
    /// <summary>
    /// Shared by WarnCivilianAim (every 0.1 s), OnTap and PerformRaycast, so its contents are
    /// whatever the latest of those raycasts stored.
    /// </summary>
    RaycastHit hit, hit1, hit2, hit3, hit4;
    public Transform bulletCastPoint;
    public Transform bulletCastPointLeft;
    public Transform bulletCastPointRight;
    public Transform bulletCastPointUp;
    public Transform bulletCastPointDown;
    /// <summary>
    /// Body hits in OnTap pass this value to setDamage, while Head hits pass twice this value.
    /// </summary>
    private float mBulletDamage;

    public GameObject Gun1MuzzleLeft;
    public GameObject Gun1MuzzleRight;
    public GameObject Gun2MuzzleLeft;
    public GameObject Gun2MuzzleRight;
    public GameObject Gun3MuzzleLeft;
    public GameObject Gun3MuzzleRight;
    public GameObject Gun4MuzzleLeft;
    public GameObject Gun4MuzzleRight;
    public GameObject Gun5MuzzleLeft;
    public GameObject Gun5MuzzleRight;
    public GameObject BloodSplat;
    Vector3 MuzzleScale, MuzzleScale1, MuzzleScale2, MuzzleScale3, MuzzleScale4, MuzzleScale5;
    public bool isEnabled = false;
    int CurrentGun;

    public bool isMovementDisabled = false;
    public bool isZoomSlider = false;
    public AudioSource[] gunSounds;
    AudioSource cg1Sound;
    AudioSource cg2Sound;
    public AudioSource shellSound;
    public DragRecognizer drag;
    private HudScript hud;
    float AirGunCapacity = 0;
    float AirGunReloadtime = 0;
    public Texture2D emptyProgressBar;
    public Texture2D fullProgressBar;
    /// <summary>
    /// Index of the next reload bullet icon that drawNow handles. reloadBullets resets it to 0 once
    /// the reload wait ends.
    /// </summary>
    int Count = 0;
    float progress = 0.0f;
    /// <summary>
    /// True only while reloadBullets waits. It stops OnTap from starting a second reload and keeps
    /// special-gun fire/stop animations from overriding the reload animation.
    /// </summary>
    bool loading = false;
    //object to instantiate
    public GameObject[] bullets;
    public LevelSwitchHandler LevelSwitcher;
    public GameObject Guns;
    public Texture FrontBlue;//
    public Texture SideBlue;

    public Texture FrontGreen;//
    public Texture SideGreen;

    public Texture FrontRed;//
    public Texture SideRed;

    public Texture FrontViolet;//
    public Texture SideViolet;

    public Texture FrontFire;
    public Texture SideFire;

    private Vector2 pos = new Vector2(20, 40);
    private Vector2 size = new Vector2(96, 96);
    public GameObject MuzzleFront, MuzzleSide, MuzzleSide2;
    /// <summary>
    /// A centred 80 x 40 rectangle. For example, on a 1920 x 1080 screen its corner is at (960 -
    /// 40, 540 - 20) = (920, 520).
    /// </summary>
    Rect box2;

    private bool isPressed;
    public tk2dSprite[] FireButton;//0 for left 1 for right

    public GameObject reloadText;

    private float b2width = 80, b2height = 40f;
    GameObject[] gos;
    AudioSource emptyGunSound;

    public Transform[] firePoints;
    int firePtIndex = 0;
    /// <summary>
    /// Set to the 1-based gun number in updateGun.
    /// </summary>
    int fireMaterialId = 0;
    /// <summary>
    /// Becomes true 0.1 s into OnScopeViewActive, not at the moment zoom is requested, and false
    /// again in ToggleZoom.
    /// </summary>
    public bool isZoomed = false;
    /// <summary>
    /// These bounds are overwritten in updateGun through CalculateZoomMin, so the inspector values
    /// only matter before Start runs.
    /// </summary>
    public float minFOV = 10f;
    public float maxFOV = 45f;

    [Range(0, 1)]
    public float zoomLevel = 0.1f;
    public float minStabilityOffset;
    public bool overrideStability = false;
    public GameObject CameraParent;
    public float defaultFOV = 60f;
    [Range(0, 1)]
    public float Stability = 0.5f;
    bool isTweening = false;
    /// <summary>
    /// Unless overrideStability is set, updateGun derives this as 5 * (1 - stability / 100). A gun
    /// stability of 80 gives 5 * 0.2 = 1 degree of maximum sway.
    /// </summary>
    public float maxStabilityOffset = 5f;
    public ScopeZoomScript scopeSlider;
    public DragonsSceneBehaviour dragonsController;
    public GameObject beginScreen, beginScreenCamera;
    public TextMesh beginScreenObjective;
    public AnimateTweenUsingPositionArray Fire1;
    public AnimateTweenUsingPositionArray Fire2;
    public AnimateTweenUsingPositionArray ZoomButton;
    //sniper gun animation
    public TextMesh gunCapacity, gunBullets;

    private Vector3 GunPosition = new Vector3(0f, 0f, -0.96f);

    //Gun Animation
    private float rateOfFire = 1f;
    /// <summary>
    /// Extra fixed multiplier on drag rotation speed, on top of currentSensitivity.
    /// </summary>
    float Speed = 3.0f;

    public SpecialGunAnimScript[] SGAnimation;

    //Killshot
    public TextMesh d2txt;
    public float recoilThreshold = 0.4f;
    public float recoilTime = 0.2f;
    int totalEnemyCount = 0;
    public Transform shellTransform;
    public GameObject[] MuzzleFlash;
    GameObject currentMuzzle;
    public GameObject[] fireEffectTransform;
    public GameObject killshotShell, killshotParticle;
    public GameObject promoPanel;
    public bool MovementTutorialOverride = false;

    public Animation KillShotCamera;
    /// <summary>
    /// killShot plays only entry 0 of these clip names on KillShotCamera.
    /// </summary>
    string[] KillShotAnimations = {
      "KillshotCamera",
      "KillshotCamera 1",
      "KillshotCamera 2"
   };
    int GunSelected;
    /// <summary>
    /// The empty delegate means onDown and TriggerPanic can raise this with no subscribers.
    /// </summary>
    static public event System.Action PlayerFire = delegate { };
    static public event System.Action KillShotStarted;
    /// <summary>
    /// Set only by a Space press, so that releasing Space does not call onUp after a touch-driven
    /// press.
    /// </summary>
    bool fDown = false;
    private Vector3 orignalPosBeforeAnim;

    bool found = false;
    /// <summary>
    /// Records that OnTap zoomed out to reload, so reloadBullets zooms back in once the reload
    /// finishes.
    /// </summary>
    bool ZoomBack = false;
    /// <summary>
    /// Accumulated drag targets. Each drag adds its delta here, and rotationX/rotationY are eased
    /// toward these values.
    /// </summary>
    float TargetX = 0f;
    float TargetY = 0f;
    float LastX = 0f;
    float LastY = 0f;
    public GameObject killShotBullet;
    public GameObject stickmanModel;
    private EnemyScript enemy;
    public AudioSource PoliceSound;
    bool waiting = true;
    /// <summary>
    /// 1 in normal play, 15 in slow motion. Most speeds and waits multiply or divide by it, so with
    /// timeScale 0.1 they run at 0.1 * 15 = 1.5 times their real-time rate.
    /// </summary>
    private float SloMoScale = 1f;
    /// <summary>
    /// Slow-motion budget in scaled units. ConsumeSloMo spends deltaTime * 15 per frame at
    /// timeScale 0.1, so 15 units last about 10 real seconds.
    /// </summary>
    private float SloMoTime = 15f;
    private float SloMoRefillTime = 10f;

    /// <summary>
    /// True once killShot starts. OnTap uses it to skip recoil during the cinematic.
    /// </summary>
    bool KillshotPlaying = false;
    private DummyScript dummy;
    private GameObject enemytoLook;
    private EmptyScript es;
    public GameObject binoculour;

    private PoolingSystem poolingSystem;

    private GameObject currentGunSound;
    void Start()
    {
        // Clears the global kill-shot flag, which killShot sets, so each level starts with it off.
        Constants.KillShotActive = false;
        //Camera fade
        GetComponent<CameraFade>().Fade();
        Constants.SNIPER_3D_GAMEPLAY_TUTORIAL = Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial();
        _SniperAnimator.SetTrigger("DrawGunPose");
        // Seeds the yaw, pitch and drag targets from the camera's current pose, so the first drag
        // eases from here and does not snap to zero.
        rotationX = transform.localEulerAngles.y;
        rotationY = -transform.localEulerAngles.x;
        TargetX = rotationX;
        TargetY = rotationY;
        // Skipped when no level data is loaded, leaving totalEnemyCount at 0 and the objective
        // text unset.
        if (LMC.currentLevelData != null)
        {
            totalEnemyCount = Methods.calculateSum(LMC.currentLevelData.enemyCount);
            beginScreenObjective.text = LMC.calculateKp(LMC.currentLevelData) + "";

            if (Constants.Selected_Level > 3)
            {
                d2txt.text = Constants.ResolveTextSize(Constants.Level_Message, 26);
            }
        }
        GunPosition = Guns.transform.localPosition;
        box2 = new Rect(Screen.width / 2 - b2width / 2, Screen.height / 2 - b2height / 2, b2width, b2height);
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
        // Starts the repeating aim check, which polls every 0.1 s for the rest of the level or
        // hands over to TutorialAim.
        StartCoroutine(WarnCivilianAim());

        bulletPrefab.CreatePool(); // Creates a pool from the bullet Prefab, with pool amount of bullets in it
        bulletPrefab.explosionPrefab.CreatePool();



        //airgun firing related
        setGunsFiringRate();



        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }


        // Default animator for regular guns. updateGun replaces it with the selected gun's
        // animator unless that gun is special.
        Left = GunsAnimators[0];

        // CurrentGun still has its default 0 here. updateGun, a few steps below, reloads the
        // capacity for the selected gun.
        AirGunCapacity = PreferenceManager.getAirGunCapacity(CurrentGun);
        // The bullets array needs at least five entries. These are the reload icons that drawNow
        // also works with.
        for (int i = 0; i < 5; i++)
        {
            //setting all inactive except current
            bullets[i].SetActive(false);
        }

        currentSensitivity = noZoomSensitivity;
        // Must run before the HUD text below, because it sets AirGunCapacity for the selected gun.
        updateGun();

        // Shows a full magazine, for example "5" over "/5" for a capacity of 5.
        gunCapacity.text = "/" + AirGunCapacity.ToString();
        gunBullets.text = AirGunCapacity.ToString();

        // Captured after updateGun has chosen the gun. Zooming in moves the gun down from this
        // position and zooming out restores it.
        orignalPosBeforeAnim = Guns.transform.localPosition;
    }
    void spawnFireEffect()
    {

    }

    /// <summary>
    /// Derives the narrowest field of view from the gun's zoom factor: minFOV = 40 / zoom. A zoom
    /// of 4 gives 10 degrees and a zoom of 2 gives 20. A zoom of 1 gives 40, equal to maxFOV, so
    /// zoomLevel then has no effect.
    /// </summary>
    private void CalculateZoomMin(int gunId)
    {
        float origin = 40;
        float zoom = PreferenceManager.getAirGunZoom(gunId);
        minFOV = origin * (1 / zoom);
        maxFOV = 40;
    }
    /// <summary>
    /// Loads the selected gun's stats from preferences and shows only its model. The stored
    /// selection is 1-based: GunSelected is 0-based and used for arrays, while CurrentGun stays
    /// 1-based for sounds and rates.
    /// </summary>
    private void updateGun()
    {
        GunSelected = PreferenceManager.getSelectedGun() - 1;
        promoPanel.SetActive(false); // making it false all the time, may be I'll be using this for something else later on
        CurrentGun = GunSelected + 1;

        // The pooled fire sound is created one second later, so currentGunSound is still null for
        // that first second.
        Invoke("loadGunSound", 1f);
        AirGunCapacity = PreferenceManager.getAirGunCapacity(GunSelected);
        // Reload time is fixed at 2 scaled seconds for every gun. reloadBullets and drawNow both
        // read it.
        AirGunReloadtime = 2f;

        fireMaterialId = GunSelected + 1;

        mBulletDamage = PreferenceManager.getAirGunDamage(GunSelected);
        // Example: a stability of 60 gives 5 * 0.4 = 2 degrees of maximum scope sway.
        if (!overrideStability)
            maxStabilityOffset = 5.0f * (1 - PreferenceManager.getAirGunStability(GunSelected) / 100f);

        CalculateZoomMin(GunSelected);

        rateOfFire = PreferenceManager.getAirGunRateOfFire(GunSelected);

        // Walks a fixed 28 entries, so GunsSection needs at least 28 elements. Only the selected
        // index stays active.
        for (int i = 0; i < 28; i++)
        {
            if (i == GunSelected)
            {
                GunsSection[i].SetActive(true);

                // Special guns animate through SGAnimation, so Left keeps its previous animator
                // for them.
                if (!isSpecialGun(i))
                {
                    Left = GunsAnimators[i];
                }
            }
            else
            {
                GunsSection[i].SetActive(false);
            }
        }

        // A gun with no muzzle flash keeps the previous currentMuzzle, which is null until one has
        // been set.
        if (MuzzleFlash[GunSelected] != null)
            currentMuzzle = MuzzleFlash[GunSelected];

        // Runs again because CurrentGun has just changed.
        setGunsFiringRate();
    }

    /// <summary>
    /// Shows one gun model by its 0-based index without touching stats, sounds or animators, unlike
    /// updateGun.
    /// </summary>
    public void setSpecificGun(int gunId)
    {
        for (int i = 0; i < 28; i++)
        {
            if (i == gunId)
            {
                GunsSection[i].SetActive(true);
            }
            else {
                GunsSection[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the flash for 0.05 scaled seconds. OnTap only starts this when currentMuzzle is set.
    /// </summary>
    private IEnumerator animateMuzzle()
    {
        currentMuzzle.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        currentMuzzle.SetActive(false);
    }

    public void updateGunAndRate()
    {
    }
    private void OnFingerUp()
    {

    }

    void OnEnable()
    {
        // Firing is re-enabled whenever the component becomes active.
        canFire = true;
        drag.OnGesture += OnDrag;
        drag.GetComponent<FingerDownDetector>().OnFingerDown += OnFingerDown;
    }

    void OnDisable()
    {
        // Undoes the lowered pitch that ConsumeSloMo puts on the gun sound, in case the object is
        // disabled mid slow motion.
        if (currentGunSound)
        {
            currentGunSound.GetComponent<AudioSource>().pitch = 1f;
        }

        drag.OnGesture -= OnDrag;
        if (drag)
            drag.GetComponent<FingerDownDetector>().OnFingerDown -= OnFingerDown;
    }

    /// <summary>
    /// Re-reads the camera pose at the start of each touch. Recoil tweens, TutorialAim and
    /// LookAtEnemyCoRoutine rotate the transform outside OnDrag, and without this the next drag
    /// would ease back toward stale targets.
    /// </summary>
    void OnFingerDown(FingerDownEvent ev)
    {
        rotationX = transform.localEulerAngles.y;
        rotationY = -transform.localEulerAngles.x;
        TargetX = rotationX;
        TargetY = rotationY;
    }

    /// <summary>
    /// Starts a five-second sway tween on the camera parent, with amplitude set by sin(Time.time *
    /// 0.5) times a random offset. Estimated time makes it run at real speed whatever the time
    /// scale. ShakeDone clears isTweening, so Update starts the next sway and the scope keeps
    /// moving while zoomed.
    /// </summary>
    void ShakeZoom()
    {
        isTweening = true;
        LeanTween.rotateLocal(CameraParent, new Vector2(Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset + Stability, maxStabilityOffset - Stability), Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset, maxStabilityOffset)), 5).setOnComplete(ShakeDone).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true);
    }

    void ShakeDone()
    {
        isTweening = false;
    }

    void Update()
    {
        // Space mirrors the on-screen fire button: press calls onDown and release calls onUp.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            onDown();
            fDown = true;
        }
        if (fDown && Input.GetKeyUp(KeyCode.Space))
        {
            onUp();
            fDown = false;
        }
        if (isZoomed)
        {
            // Eases the field of view toward the zoom target each frame. Example: minFOV 10,
            // maxFOV 40, zoomLevel 0.5 gives a target of 25. The SloMoScale factor keeps the
            // easing speed usable when time is slowed.
            GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, (maxFOV - minFOV) * (zoomLevel) + minFOV, Time.deltaTime * SloMoScale * 2f);
        }

        // Sway runs only while zoomed. Leaving zoom cancels any active tween on CameraParent.
        if (isZoomed && !isTweening)
        {
            ShakeZoom();
        }
        else if (!isZoomed && isTweening)
        {
            LeanTween.cancel(CameraParent);
            isTweening = false;
        }

        // OnTap runs every frame while the button is held. canFire inside OnTap limits actual
        // shots to the rate of fire, which is how holding the button gives continuous fire.
        if (isPressed == true)
        {
            if (Methods.isPaused())
            {
                return;
            }
            if (isMovementDisabled)
            {
                return;
            }

            OnTap();
        }
    }

    /// <summary>
    /// Finishes a zoom-in in two delays: isZoomed turns on after 0.1 s and the scope view appears
    /// 0.3 s later. Both delays are divided by SloMoScale, so in slow motion 0.1 / 15 scaled
    /// seconds at timeScale 0.1 is about 0.07 real seconds.
    /// </summary>
    IEnumerator OnScopeViewActive()
    {
        yield return new WaitForSeconds(0.1f / SloMoScale);
        isZoomed = true;
        yield return new WaitForSeconds(0.3f / SloMoScale);
        // The assignment a few steps below replaces this one, using the stored original x and z
        // with y = -40.
        Guns.transform.localPosition = new Vector3(0f, -40, -0.96f);
        // Hides the first skinned mesh under the animator while the scope is up. ToggleZoom
        // re-enables it.
        SkinnedMeshRenderer model = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
        if (model != null)
        {
            model.enabled = false;
        }
        Vector3 pos = orignalPosBeforeAnim;
        pos.y = -40f;
        Guns.transform.localPosition = pos;
        currentSensitivity = zoomSensitivity;
        Constants.ZoomPressed = true;
        hud.aim.SetActive(false);
        hud.zoomScope.SetActive(true);
    }


    /// <summary>
    /// Zooming out takes effect immediately. Zooming in is deferred to ToggleZoomOld and
    /// OnScopeViewActive, so isZoomed stays false for the first 0.1 s after the request.
    /// </summary>
    void ToggleZoom()
    {
        if (isZoomed == true)
        {
            if (PoliceSound)
            {
                PoliceSound.volume = 0.2f;
            }

            SkinnedMeshRenderer model = _SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
            if (model)
            {
                model.enabled = true;
            }

            Guns.transform.localPosition = orignalPosBeforeAnim;
            currentSensitivity = noZoomSensitivity;
            isZoomed = false;
            if (GetComponent<Camera>())
            {
                GetComponent<Camera>().fieldOfView = defaultFOV;
            }

            hud.aim.SetActive(true);
            hud.zoomScope.SetActive(false);
            // The Aim flag is cleared only while enemies remain, so after the last enemy the
            // animator keeps its aiming state.
            if (((LMC.g_enemyUnitsRemaining > 0) && _SniperAnimator))
            {
                _SniperAnimator.SetBool("Aim", false);
            }
        }
        else
        {
            if (PoliceSound)
            {
                PoliceSound.volume = 1f;
            }

            if (_SniperAnimator)
            {
                _SniperAnimator.SetBool("Aim", true);
            }

            ToggleZoomOld();
        }
    }

    /// <summary>
    /// Only the zoom-in branch does work. It fires tutorial prompts where needed, then starts
    /// OnScopeViewActive by name, which StopAllCoroutines in PlayKillShot can also end.
    /// </summary>
    void ToggleZoomOld()
    {
        if (isZoomed == true)
        {
        }
        else
        {
            if (Constants.SNIPER_3D_GAMEPLAY_TUTORIAL == false)
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
            }
            // Selected_Level is 1-based here, so this matches the second level.
            if (Constants.Selected_Level - 1 == 1)
            {
                if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() == false)
                {
                    FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomScope();
                }
            }
            StartCoroutine("OnScopeViewActive");
        }

    }

    public void SlowThenStopGuns()
    {
    }

    /// <summary>
    /// Raises the fire event so its listeners react as they would to a shot, with no ammo,
    /// animation or raycast.
    /// </summary>
    public void TriggerPanic()
    {
        PlayerFire();
    }

    /// <summary>
    /// Press handler. It sets isPressed so Update starts calling OnTap. PlayerFire is raised on
    /// every press, including presses with an empty magazine or during cooldown.
    /// </summary>
    public void onDown()
    {
        FireButton[0].SetSprite(17);
        FireButton[1].SetSprite(17);
        isPressed = true;

        PlayerFire();
        if (!isZoomed)
        {
            _SniperAnimator.SetTrigger("Fire");

        }
        else {
            // Scope recoil is skipped when one or no enemies remain.
            if (LMC.g_enemyUnitsRemaining > 1)
            {
                hud.RecoilScope();
            }
        }
    }


    /// <summary>
    /// Release handler. It returns the gun animation to idle the same way the first half of
    /// enableFireWRTRateOfFire does, and stops continuous fire by clearing isPressed.
    /// </summary>
    public void onUp()
    {
        if (isSpecialGun(GunSelected))
        {
            if (!loading)
            {
                specialGunAnimationStop(GunSelected);
            }
        }
        else {
            Left.SetBool("FireUP", true);
            Left.SetBool("FireDown", false);
        }
        FireButton[0].SetSprite(18);
        FireButton[1].SetSprite(18);
        isTouchOver = true;
        isPressed = false;


    }

    /// <summary>
    /// Maps the eight special gun ids (see isSpecialGun) to SGAnimation slots: ids 8 to 11 give
    /// slots 0 to 3, and ids 20 to 23 give slots 4 to 7. Every caller checks isSpecialGun first.
    /// This switch and the two below must stay in step with that list.
    /// </summary>
    void specialGunAnimationPlay(int id)
    {
        int i = 0;
        switch (id)
        {
            case 8:
                i = 0;
                break;
            case 9:
                i = 1;
                break;
            case 10:
                i = 2;
                break;
            case 11:
                i = 3;
                break;
            case 20:
                i = 4;
                break;
            case 21:
                i = 5;
                break;
            case 22:
                i = 6;
                break;
            case 23:
                i = 7;
                break;
        }
        SGAnimation[i].playAnim(SpecialGunAnimScript.GunState.Fire);
    }

    /// <summary>
    /// Same id-to-slot mapping as specialGunAnimationPlay, but plays the Stop state.
    /// </summary>
    void specialGunAnimationStop(int id)
    {
        int i = 0;
        switch (id)
        {
            case 8:
                i = 0;
                break;
            case 9:
                i = 1;
                break;
            case 10:
                i = 2;
                break;
            case 11:
                i = 3;
                break;
            case 20:
                i = 4;
                break;
            case 21:
                i = 5;
                break;
            case 22:
                i = 6;
                break;
            case 23:
                i = 7;
                break;
        }
        SGAnimation[i].playAnim(SpecialGunAnimScript.GunState.Stop);
    }

    /// <summary>
    /// Same id-to-slot mapping again, for the Reload state. OnTap calls it when an empty magazine
    /// starts a reload.
    /// </summary>
    void specialGunAnimationReload(int id)
    {
        int i = 0;
        switch (id)
        {
            case 8:
                i = 0;
                break;
            case 9:
                i = 1;
                break;
            case 10:
                i = 2;
                break;
            case 11:
                i = 3;
                break;
            case 20:
                i = 4;
                break;
            case 21:
                i = 5;
                break;
            case 22:
                i = 6;
                break;
            case 23:
                i = 7;
                break;
        }
        SGAnimation[i].playAnim(SpecialGunAnimScript.GunState.Reload);
    }
    /// <summary>
    /// Uses the 1-based CurrentGun. For example, a stored rate of 50 gives 1 - 0.5 = 0.5 and a rate
    /// of 90 or more gives 0.1. The final assignment then sets FIRE_RATE to BLOODSPLAT_DISABLE_TIME
    /// whatever the branch produced.
    /// </summary>
    void setGunsFiringRate()
    {

        float airGunRate = getAirgunRate(CurrentGun);
        if (airGunRate < 90)
        {
            FIRE_RATE = 1f - (float)(0.01 * airGunRate);
        }
        else {
            FIRE_RATE = 0.1f;
        }
        FIRE_RATE = BLOODSPLAT_DISABLE_TIME;
    }

    /// <summary>
    /// Fire cooldown. Example with rof 1: at normal speed the gun animation resets after 0.5 s and
    /// canFire returns 0.5 s later. In slow motion each wait is 1 / 30 scaled second.
    /// </summary>
    IEnumerator enableFireWRTRateOfFire(float rof)
    {
        yield return new WaitForSeconds(rof / (2f * SloMoScale));
        if (isSpecialGun(GunSelected))
        {
            if (!loading)
            {
                specialGunAnimationStop(GunSelected);
            }
        }
        else {
            Left.SetBool("FireUP", true);
            Left.SetBool("FireDown", false);
        }

        yield return new WaitForSeconds(rof / (2f * SloMoScale));
        canFire = true;
    }

    /// <summary>
    /// Works on the five reload bullet icons. It deactivates all of them, then after 0.1 s
    /// continues from Count, one icon per AirGunReloadtime / 5 (0.4 s at the fixed 2 s). The loop
    /// ends when Count reaches 5.
    /// </summary>
    IEnumerator drawNow()
    {
        int bulletIndex = 0;
        while (bulletIndex < 5)
        {
            bullets[bulletIndex++].gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.1f);
        while (Count < 5)
        {
            //setting all inactive
            bullets[Count++].gameObject.SetActive(false);
            if (Count == 5)
                yield return null;
            yield return new WaitForSeconds(AirGunReloadtime / 5);
        }
    }

    /// <summary>
    /// Blinks reloadText every 0.2 scaled seconds until it is stopped. reloadBullets hides the text
    /// when a reload ends.
    /// </summary>
    IEnumerator reloadEffectRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            reloadText.SetActive(!reloadText.activeSelf);
        }
    }
    /// <summary>
    /// Started by name from OnTap when the magazine is empty. It waits AirGunReloadtime (2 scaled
    /// seconds), then zeroes the global shot counter, which is what lets OnTap fire again. It also
    /// re-zooms if the reload forced a zoom-out, and restores the full-magazine HUD text.
    /// </summary>
    IEnumerator reloadBullets()
    {
        Methods.playSound(shellSound);
        _SniperAnimator.SetTrigger("Reload");
        loading = true;
        yield return new WaitForSeconds(AirGunReloadtime);
        Constants.Bullet_Fired = 0;
        loading = false;

        Count = 0;
        if (ZoomBack == true)
        {
            ZoomBack = false;
            ToggleZoom();
        }

        reloadText.SetActive(false);
        gunCapacity.text = "/" + AirGunCapacity.ToString();
        gunBullets.text = (AirGunCapacity).ToString();
    }

    void playReloadSound()
    {
        // The ranges split the 0-based gun ids by reload sound family, the special guns (as in
        // isSpecialGun) playing the sniper reload; ids outside them play nothing.
        if (GunSelected >= 0 && GunSelected <= 4 || GunSelected >= 12 && GunSelected <= 15)
        {
            // The sniper reload clip plays one second after the call for these ids.
            StartCoroutine("PlayDelayedReloadSound");
        }
        else if (GunSelected >= 5 && GunSelected <= 7 || GunSelected >= 16 && GunSelected <= 19)
        {
            Methods.playSound(Constants.getAudioFromContainer("AutoReload"));
        }
        else if (GunSelected >= 8 && GunSelected <= 11 || GunSelected >= 20 && GunSelected <= 23)
        {
            Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
        }
    }

    /// <summary>
    /// Every 0.1 s, casts a ray forward from the bullet origin and shows the civilian warning only
    /// when it strikes a Head collider or an enemy-tagged object whose EnemyScript is marked
    /// civilian. In the first-run tutorial the loop never starts and TutorialAim runs instead.
    /// </summary>
    IEnumerator WarnCivilianAim()
    {
        bool Break = false;
        if (Constants.SNIPER_3D_GAMEPLAY_TUTORIAL == false)
        {
            StartCoroutine(TutorialAim());
            Break = true;
        }

        while (Break == false)
        {
            if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
            {
                if (hit.collider.gameObject.name.Equals("Head") || hit.transform.tag.Equals("enemy"))
                {
                    EnemyScript enemy = hit.transform.GetComponent<EnemyScript>();

                    if (enemy && enemy.isCivilian)
                    {
                        hud.ShowCivilianWarning(true);
                    }
                    else
                    {
                        hud.ShowCivilianWarning(false);
                    }
                }
                else
                {
                    hud.ShowCivilianWarning(false);
                }
            }
            else
            {
                hud.ShowCivilianWarning(false);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Polls every 0.1 s with RaycastAll, so a TutorialEnemy counts even behind other colliders. On
    /// the first match it snaps the camera to look 3 units above the target, logs analytics, forces
    /// the zoom-button prompt and ends.
    /// </summary>
    IEnumerator TutorialAim()
    {
        bool Break = false;
        while (Break == false)
        {
            RaycastHit[] hits = Physics.RaycastAll(bulletCastPoint.position, transform.forward);

            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.tag.Equals("TutorialEnemy"))
                {
                    if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() == false)
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + (Constants.Selected_Level - 1) + ":Tutorial:Drag");
                    }
                    transform.LookAt(hit.collider.gameObject.transform.position + new Vector3(0, 3, 0));
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step2");
                    FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
                    Break = true;
                    break;
                }
            }

            yield return new WaitForSeconds(0.1f);

        }
    }

    IEnumerator PlayDelayedReloadSound()
    {
        yield return new WaitForSeconds(1f);
        Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
    }

    /// <summary>
    /// Invoked two seconds after the last enemy is hit, so the headshot count and popup come later
    /// than the immediate ones OnTap shows for other kills.
    /// </summary>
    void ShowDelayedHeadShotText()
    {
        Constants.HeadShots++;
        hud.ShowHeadShot();
    }
    /// <summary>
    /// Invoked two seconds after every shot, so rapid fire queues several panic sounds.
    /// </summary>
    void CrowdPanic()
    {
        if (SoundManager.GetInstance() != null)
            SoundManager.GetInstance().Play(SoundManager.Sound.PANIC);
    }
    /// <summary>
    /// Handles one frame of a held trigger. If shots remain (for example capacity 5 with 3 fired),
    /// it fires once when canFire allows, and the cooldown coroutine blocks further shots until
    /// rateOfFire has passed. With the magazine empty and no reload under way, it starts the reload
    /// instead.
    /// </summary>
    public void OnTap()
    {

        if (AirGunCapacity > Constants.Bullet_Fired)
        {
            if (canFire)
            {
                //Continous fire for mps and uzis
                isDown = true;
                canFire = false;
                Constants.IsFirstBulletFired = true;
                Invoke("CrowdPanic", 2f);
                if (isSpecialGun(GunSelected))
                {
                    if (!loading)
                    {
                        specialGunAnimationPlay(GunSelected);
                    }
                }
                else {
                    if (Left.GetBool("FireUP"))
                    {
                        Left.SetBool("FireUP", false);
                    }
                    Left.SetBool("FireDown", true);
                    PoolHandler.Instance.spawnShell(shellTransform.position);
                }
                // Starts the cooldown before the shot resolves. canFire stays false until the
                // coroutine finishes, or permanently if StopAllCoroutines in PlayKillShot ends it
                // first.
                StartCoroutine(enableFireWRTRateOfFire(rateOfFire));
                // This global counter is shared with reloadBullets, which resets it, and with the
                // HUD text below, for example 5 - 2 = 3 shown.
                Constants.Bullet_Fired++;
                if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
                {
                    FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
                }

                if (Constants.Selected_Level - 1 == 2)
                {
                    if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
                    {
                        FindObjectOfType<Sniper3DGameplayTutorialManager>().slowMo();
                    }
                }

                if (currentMuzzle != null)
                    StartCoroutine(animateMuzzle());

                if (fireEffectTransform[GunSelected] != null)
                    PoolHandler.Instance.spawnFireEffect(fireEffectTransform[GunSelected].transform.position,
                        fireEffectTransform[GunSelected].transform.eulerAngles, GunSelected % 4);

                Methods.playPoolSound(currentGunSound);
                if (SoundManager.GetInstance())
                {
                    SoundManager.GetInstance().StopSound(SoundManager.Sound.MENU_BG);
                    SoundManager.GetInstance().Play(SoundManager.Sound.BG_MUSIC2);
                }

                gunBullets.text = (AirGunCapacity - Constants.Bullet_Fired).ToString();
                // The shot is a single instant raycast from the bullet origin along the camera's
                // forward axis. No bullet travels.
                if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
                {
                    if (isZoomed == true && KillshotPlaying == false)
                    {
                        // The exact comparison leaves out slow motion (0.1) and the kill-shot
                        // cinematic, so recoil only happens at normal speed. Subtracting
                        // recoilThreshold (0.4 degrees) from pitch tilts the view up, then a tween
                        // returns it over recoilTime (0.2 s).
                        if (Time.timeScale == 1)
                        {
                            float oriX = transform.rotation.eulerAngles.x;
                            float oriY = transform.rotation.eulerAngles.y;   //Store Original
                            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x - recoilThreshold, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                            LeanTween.rotate(gameObject, new Vector3(oriX, oriY, transform.rotation.eulerAngles.z), recoilTime).setEase(LeanTweenType.easeOutSine);

                        }
                    }
                    if (hit.collider.gameObject.tag.Equals("TutorialEnemy") && LMC.g_enemyUnitsRemaining < 2)
                    {
                        Invoke("ShowDelayedHeadShotText", 2);
                    }
                    // Head hits deal double damage. A lethal hit on a non-civilian, non-vehicle
                    // soldier goes to PlayKillShot, and a non-lethal one only leaves a blood
                    // splat.
                    if (hit.collider.gameObject.name.Equals("Head") && LMC.g_enemyUnitsRemaining >= 1)
                    {
                        if (LMC.g_enemyUnitsRemaining == 1)
                        {
                            Invoke("ShowDelayedHeadShotText", 2);
                        }
                        else {
                            Constants.HeadShots++;
                            hud.ShowHeadShot();
                        }

                        EnemyScript enemy = hit.transform.GetComponent<EnemyScript>();
                        if (enemy && enemy.isCivilian)
                        {
                            Constants.IsKilledByPlayer = true;
                        }
                        // A true result from setDamage is the only route into PlayKillShot for
                        // head hits.
                        if (enemy && enemy.setDamage(mBulletDamage * 2, bulletCastPoint.position))
                        {
                            if (enemy.isSoldier && !enemy.isCivilian && !enemy.isVehical)
                            {
                                if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
                                {
                                    FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
                                }
                                PlayKillShot(hit, enemy);
                            }
                        }
                        else if (enemy && !enemy.isVehical)
                        {
                            animateBloodSplat(hit.point, enemy.isSoldier);
                        }
                    }
                    else if (hit.transform.tag.Equals("DummyHead") || hit.transform.tag.Equals("DummyBase"))
                    {
                        hit.transform.parent.GetComponent<FiringRangeDummy>().OnHit(hit.transform.tag);
                    }
                    else if (hit.transform.tag.Equals("enemy"))
                    {
                        EnemyScript enemy = hit.transform.GetComponent<EnemyScript>();
                        if (enemy.isCivilian)
                        {
                            Constants.IsKilledByPlayer = true;
                        }

                        if (enemy.setDamage(mBulletDamage, bulletCastPoint.position))
                        {
                            if (enemy.isSoldier && !enemy.isCivilian && !enemy.isVehical)
                            {
                                PlayKillShot(hit, enemy);
                                if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
                                {
                                    FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
                                }
                            }
                            else if (enemy.isVehical)
                            {
                                // Vehicles spawn the explosion effect 5 units below the impact
                                // point.
                                Instantiate(PoolHandler.Instance.bulletExplode, hit.point - Vector3.up * 5, PoolHandler.Instance.bulletExplode.transform.rotation);
                            }
                        }
                        else
                        {
                            if (!enemy.isVehical)
                            {
                                animateBloodSplat(hit.point, enemy.isSoldier);
                            }
                            else if (enemy.isVehical)
                            {
                                Instantiate(PoolHandler.Instance.bulletHit, hit.point, Quaternion.identity);
                            }
                        }
                    }
                }
            }
        }
        else if (!loading)
        {
            // Reload sequence: icons, timed refill, sound, then a forced zoom-out that is
            // remembered so reloadBullets can zoom back in.
            StartCoroutine(drawNow());
            StartCoroutine("reloadBullets");
            playReloadSound();
            if (isZoomed)
            {
                ToggleZoom();
                ZoomBack = true;
            }

            if (isSpecialGun(GunSelected))
            {

                specialGunAnimationReload(GunSelected);

            }
        }


        // Sits outside the ammo check, so while either tutorial is unfinished the event is logged
        // on every OnTap call, including frames that fire nothing.
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() == false || Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() == false)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + (Constants.Selected_Level - 1) + ":Tutorial:Fire");
        }
    }

    public void showGuns()
    {
        Guns.SetActive(true);
    }
    /// <summary>
    /// Only soldiers get a splat. Other non-vehicle targets show nothing.
    /// </summary>
    void animateBloodSplat(Vector3 pos, bool isSoldier)
    {
        if (isSoldier == true)
        {
            PoolHandler.Instance.showSplat(pos);
        }
    }

    IEnumerator disableBloodSplat()
    {
        yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
        BloodSplat.SetActive(false);
    }

    IEnumerator StopBarrel()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator SlowBarrel()
    {
        yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
    }

    /// <summary>
    /// Drag handler. In zoom-slider mode the vertical drag turns the scope slider, clamped to its
    /// limits, and updates the zoom level. Otherwise the drag delta moves the aim targets and the
    /// camera eases toward them. Pause, disabled movement and the tutorial override all block it.
    /// </summary>
    void OnDrag(DragGesture gesture)
    {

        if (Methods.isPaused())
        {
            return;
        }

        if (isMovementDisabled)
        {
            return;
        }
        isTouchOver = false;
        if (axes == RotationAxes.MouseXAndY)
        {
            if (isZoomSlider == true)
            {
                tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * scopeSlider.rotTol);
                float newY = scopeSlider.transform.localRotation.eulerAngles.z + tempY;
                newY = Mathf.Clamp(newY, scopeSlider.lowZRot, scopeSlider.topZRot);
                scopeSlider.transform.localRotation = Quaternion.Euler(0, 0, newY);
                scopeSlider.UpdateZoomLevel();
            }
            else {
                if (MovementTutorialOverride)
                    return;
                // The last factor slows aiming when zoomed in. With defaultFOV 60, an FOV of 60
                // gives clamp(120, 45, 60) / 60 = 1, while an FOV of 13 gives clamp(26, 45, 60) /
                // 60 = 0.75.
                tempX = gesture.DeltaMove.x * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed * (Mathf.Clamp(GetComponent<Camera>().fieldOfView * 2, defaultFOV * 3 / 4, defaultFOV) / defaultFOV);
                tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed * (Mathf.Clamp(GetComponent<Camera>().fieldOfView * 2, defaultFOV * 3 / 4, defaultFOV) / defaultFOV);
                TargetX += tempX;
                TargetY += tempY;
                LastX = tempX;
                LastY = tempY;

                // Each drag event moves only a fraction (deltaTime * SloMoScale) of the way to the
                // target, so the camera catches up only while drag events keep arriving.
                rotationX = Mathf.LerpAngle(rotationX, TargetX, Time.deltaTime * SloMoScale);
                rotationY = Mathf.LerpAngle(rotationY, TargetY, Time.deltaTime * SloMoScale);
                // Only pitch is clamped. TargetY itself is left unclamped.
                rotationY = Constants.ClampAngle(rotationY, minimumY, maximumY);
                transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
            }
        }
    }


    /// <summary>
    /// These toggles compete with enableFireWRTRateOfFire and OnEnable, which also set canFire to
    /// true.
    /// </summary>
    public void disableFireControl()
    {
        canFire = false;
    }

    public void enableFireControl()
    {
        canFire = true;
    }

    /// <summary>
    /// Takes the 1-based gun number, as stored in CurrentGun.
    /// </summary>
    public int getAirgunRate(int id)
    {

        if (id == 1)
        {
            return PreferenceManager.getAirGunRate1();
        }
        else
          if (id == 2)
        {

            return PreferenceManager.getAirGunRate2();

        }
        else
          if (id == 3)
        {

            return PreferenceManager.getAirGunRate3();

        }
        else
          if (id == 4)
        {
            return PreferenceManager.getAirGunRate4();
        }

        // Only ids 1 to 4 are mapped. Any other id returns -1, and setGunsFiringRate then takes
        // the airGunRate < 90 branch.
        return -1;

    }

    /// <summary>
    /// Leaves TargetX and TargetY untouched, so a later drag eases toward the old targets unless
    /// OnFingerDown resyncs them first.
    /// </summary>
    public void resetRotations()
    {
        rotationX = rotationY = 0;
    }

    /// <summary>
    /// Expects a 1-based gun number and two clips per gun in gunSounds. Gun 3 uses indices 4 and 5.
    /// </summary>
    public void setSound(int selectedGun)
    {
        selectedGun = selectedGun - 1;
        cg1Sound = gunSounds[selectedGun * 2];
        cg2Sound = gunSounds[selectedGun * 2 + 1];
    }

    /// <summary>
    /// Once no enemies remain, starts the cinematic. It unzooms, then stops every coroutine on this
    /// component, including the fire cooldown and the civilian-warning loop. It resets time, swaps
    /// the player model for the stickman and hides the HUD. While enemies remain, a lethal hit only
    /// places a blood splat.
    /// </summary>
    public void PlayKillShot(RaycastHit shotHit, EnemyScript enemy)
    {
        if (LMC.g_enemyUnitsRemaining < 1)
        {
            if (isZoomed)
                ToggleZoom();

            StopAllCoroutines();
            Time.timeScale = SloMoScale = 1;
            if (GetComponentInChildren<SkinnedMeshRenderer>())
            {
                GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color = new Color(1, 1, 1, 1);
            }

            if (GetComponentInChildren<SkinnedMeshRenderer>())
            {
                GetComponentInChildren<SkinnedMeshRenderer>().gameObject.SetActive(false);
            }

            if (stickmanModel)
            {
                stickmanModel.SetActive(true);
            }
            if (Player.GetComponent<PlayerScript>())
            {
                Player.GetComponent<PlayerScript>().BloodSplat.gameObject.SetActive(false);
            }

            this.enemy = enemy;
            if (hud)
            {
                hud.gameItems.SetActive(false);
                hud.hudItems.SetActive(false);
                StartCoroutine(killShot(shotHit));
                hud.hudItems.SetActive(false);
            }
        }
        else
        {
            // This reads the class field hit, not the shotHit argument. OnTap fills that field with
            // the same raycast just before it calls here.
            if (hit.transform.gameObject != null)
            {
                BloodSplatScript splat = PoolHandler.Instance.CreateSplat(hit.point);
                if (splat)
                {
                    // Parenting the splat to the enemy keeps it on the body as the body moves.
                    splat.transform.parent = enemy.transform;
                    splat.gameObject.SetActive(true);
                    splat.playSplat();
                }
            }
        }
    }

    /// <summary>
    /// Kill-shot cinematic. The bullet is tweened for 6 seconds in estimated (unscaled) time toward
    /// a point 0.1 above the hit, while Time.timeScale is staged: it creeps up from 0.01 until
    /// two-thirds of the path is covered, jumps toward 0.75 for the rest, and goes to 0.1 briefly
    /// after impact. The cinematic ends at 1.
    /// </summary>
    IEnumerator killShot(RaycastHit hit)
    {
        Constants.KillShotActive = true;
        GameObject maincamera = GameObject.FindGameObjectWithTag("MainCamera");
        if (maincamera && maincamera.GetComponent<Camera>())
        {
            // Shrinks the main camera's far plane to 1 for the cinematic. Nothing in this method
            // restores it.
            maincamera.GetComponent<Camera>().farClipPlane = 1;
            maincamera.GetComponent<Camera>().nearClipPlane = 0.3f;
        }

        KillshotPlaying = true;
        isMovementDisabled = true;
        if (Constants.Selected_Level - 1 == 1)
        {
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
            }
        }
        if (Constants.Selected_Level - 1 == 2)
        {
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
            }
        }

        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().StopSound(SoundManager.Sound.BG_MUSIC2);
        }

        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
        {
            FindObjectOfType<Sniper3DGameplayTutorialManager>().Elimination.gameObject.SetActive(false);
            Constants.EventTutorialString += ":TapFire2";
            Constants.LogGAEvent(Constants.EventTutorialString);
        }

        // The selected gun's section must contain a Sniper3DCannonEmitPoint child, since it is
        // used without a null check.
        Sniper3DCannonEmitPoint cannonEmission = GunsSection[GunSelected].GetComponentInChildren<Sniper3DCannonEmitPoint>();
        cannonEmission.SetCannonEmitPoint();
        if (enemy.GetComponent<PrisonerBehaviour>() && enemy.GetComponent<PrisonerBehaviour>().IsVehicleEnemy)
        {
            KillShotStarted();
        }
        Time.timeScale = 0.005f;
        // Holds pause off while the cinematic runs. The end of killShot releases it again once time
        // is back to 1.
        Constants.DontPause = true;
        Vector3 pos = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
        Vector3 origPos = killShotBullet.transform.position;
        if (killShotBullet)
        {
            killShotBullet.SetActive(true);
        }

        if (KillShotCamera)
        {
            KillShotCamera.Play(KillShotAnimations[0]);
        }
        // Moving the burst to the bullet's parent keeps it at the firing point instead of
        // travelling with the bullet.
        Transform fireBurst = killShotBullet.transform.FindChild("Fire Burst");
        if (fireBurst)
        {
            fireBurst.parent = killShotBullet.transform.parent;
        }
        yield return new WaitForSeconds(0.005f);
        LeanTween.move(killShotBullet, pos, 6f).setOnComplete(killShotAnimFinish).useEstimatedTime = true;
        Time.timeScale = 0.01f;
        Vector3 initialEulers = enemy.transform.rotation.eulerAngles;
        float stopWatch = 0f;
        // The first loop runs until the remaining distance is at most one third of the start
        // distance, that is, until the bullet has covered two-thirds of the path.
        float OneThirdDistance = Vector3.Distance(killShotBullet.transform.position, pos) / 3f;
        BloodSplatScript bloodSplat = PoolHandler.Instance.CreateSplat(pos);
        if (bloodSplat)
        {
            bloodSplat.transform.parent = enemy.transform;
        }

        bool isClimber = enemy.GetComponent<Sniper3DClimberZombie>() != null;
        if (enemy.GetComponent<BossBehaviour>())
        {
            enemy.GetComponent<BossBehaviour>().HaltAnim();
        }
        while (Vector3.Distance(killShotBullet.transform.position, pos) > OneThirdDistance)
        {
            stopWatch += Time.deltaTime;
            yield return null;
            // Adds the scaled frame time, which is tiny at these scales, so speed builds slowly
            // through the first two-thirds.
            Time.timeScale += Time.deltaTime;
        }

        yield return new WaitForSeconds(.2f);

        // Climbs 0.24 per frame. Starting from 0.01 that gives 0.25, 0.49, 0.73, 0.97, and the
        // step after the loop pins the value to 0.75.
        while (Time.timeScale < 0.75f)
        {
            Time.timeScale += 0.24f;
            yield return null;
        }
        Time.timeScale = 0.75f;
        // Impact is treated as the bullet getting within one unit of the target point.
        while (Vector3.Distance(killShotBullet.transform.position, pos) > 1f)
        {
            stopWatch += Time.deltaTime;
            yield return null;
        }

        killshotParticle.gameObject.SetActive(false);
        BulletHitSound.Play();
        if (enemy)
        {
            enemy.playDeathAnimation();
        }
        StartCoroutine("followBody");

        if (bloodSplat)
        {
            bloodSplat.gameObject.SetActive(true);
            bloodSplat.playSplat();
        }

        if (killshotShell.gameObject.GetComponent<Renderer>())
        {
            killshotShell.gameObject.GetComponent<Renderer>().enabled = false;
        }

        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.COMPLETE);
        }

        yield return new WaitForSeconds(.2f);

        // 0.1 scaled seconds at timeScale 0.1 holds the final frame for about one real second.
        Time.timeScale = 0.1f;
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 1;
        Constants.DontPause = false;
    }

    /// <summary>
    /// Detaches the camera's DummyScript helper so it no longer inherits camera rotation. After a
    /// second it aims the helper at the enemy's own DummyScript and turns KillShotCamera toward it.
    /// The turn stops once the Euler angle difference drops to 3 degrees.
    /// </summary>
    IEnumerator followBody()
    {
        dummy = GetComponentInChildren<DummyScript>();
        //unparent from camera

        dummy.transform.parent = dummy.transform.parent.parent;
        yield return new WaitForSeconds(1f);
        dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
        while (Vector3.Distance(KillShotCamera.transform.rotation.eulerAngles, dummy.transform.rotation.eulerAngles) > 3f)
        {
            dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
            KillShotCamera.transform.rotation = Quaternion.Lerp(KillShotCamera.transform.rotation, dummy.transform.rotation, Time.deltaTime * 2f);
            yield return null;

        }
        yield return new WaitForSeconds(.5f);

    }

    /// <summary>
    /// Aims at the object holding the target's first BoxCollider child.
    /// </summary>
    public void LookAtEnemy(GameObject go)
    {
        enemytoLook = go.GetComponentInChildren<BoxCollider>().gameObject;
        StartCoroutine("LookAtEnemyCoRoutine");
    }

    /// <summary>
    /// Detaches the EmptyScript helper, re-aims it at the target every frame, and eases the
    /// camera's rotation toward it while sliding local x toward 0.44. It stops within 0.5 degrees
    /// of Euler difference, or as soon as the target goes inactive.
    /// </summary>
    IEnumerator LookAtEnemyCoRoutine()
    {
        es = GetComponentInChildren<EmptyScript>();
        //unparent from parenting cam
        es.transform.parent = es.transform.parent.parent;
        es.transform.LookAt(enemytoLook.transform.position);
        while (Vector3.Distance(transform.rotation.eulerAngles, es.transform.rotation.eulerAngles) > 0.5f && enemytoLook.activeInHierarchy)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, es.transform.rotation, Time.deltaTime * 3f);
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0.44f, transform.localPosition.y, transform.localPosition.z), Time.deltaTime * 3f);

            es.transform.LookAt(enemytoLook.transform.position);
            yield return null;
        }
        yield return new WaitForSeconds(.1f);
    }

    void killShotAnimFinish()
    {
        waiting = false;
    }

    /// <summary>
    /// Coroutine for the mission start button, so it must be started with StartCoroutine. It logs
    /// the level start by type and plays the binocular zoom intro on listed mission levels. It then
    /// draws the gun and schedules OnBeginPressedOld three seconds later.
    /// </summary>
    public IEnumerator OnBeginPressed()
    {
        //GA Analytics - player taps Start button in Mission Introduction screen
        beginScreen.SetActive(false);
        if (infoTextForEndless && (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless) &&
            SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel < 3)
        {
            infoTextForEndless.SetActive(true); //activate only for first 3 endless levels played everytime
        }
        
        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(":Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel + ":Start");//For mission page design event
        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType + ":Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel + ":Start");
        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Endless)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent(SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType + ":Mission" + SingeltonBase<LevelInfoManager>.Instance.TimesPlayedEndlessLevel + ":Start");
        }
        else if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.DLC)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:Mission" + SingeltonBase<LevelInfoManager>.Instance.SelectedDLCLevel + ":Start");
        }

        if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Missions)
        {
            // Matches 0-based mission indices 0, 1, 2, 4, 5, 6, 7, 10 and 27.
            if (Constants.Selected_Level - 1 == 0 || Constants.Selected_Level - 1 == 1 || Constants.Selected_Level - 1 == 2 ||
                Constants.Selected_Level - 1 == 4 || Constants.Selected_Level - 1 == 5 || Constants.Selected_Level - 1 == 6 || Constants.Selected_Level - 1 == 7 ||
                Constants.Selected_Level - 1 == 27 || Constants.Selected_Level - 1 == 10)
            {
                if (!Constants.DoubleFoldBegin)
                {
                    Constants.BeginPressed = true;
                    if (binoculour)
                    {
                        binoculour.SetActive(true);
                    }

                    float startingFOV = GetComponent<Camera>().fieldOfView;
                    Vector3 LeftEularAngles = gameObject.transform.eulerAngles + new Vector3(0f, 0f, 0f);
                    Vector3 RightEularAngles = gameObject.transform.eulerAngles + new Vector3(5f, 0f, 0f);
                    // Eases the view toward 20 degrees and stops at 21 or below, tilting pitch 5
                    // degrees down on the way. It then holds for 1.5 s.
                    while (GetComponent<Camera>().fieldOfView > 21)
                    {
                        GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 20, Time.deltaTime * SloMoScale * 2f);
                        gameObject.transform.eulerAngles = Vector3.Lerp(gameObject.transform.eulerAngles, RightEularAngles, Time.deltaTime * SloMoScale * 2f);
                        yield return new WaitForEndOfFrame();
                    }
                    yield return new WaitForSeconds(1.5f);
                    while (GetComponent<Camera>().fieldOfView < startingFOV)
                    {
                        // Targets startingFOV + 1, so the ease actually passes startingFOV and the
                        // loop ends. Easing toward startingFOV itself would only approach it.
                        GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, startingFOV + 1, Time.deltaTime * SloMoScale * 2f);
                        gameObject.transform.eulerAngles = Vector3.Lerp(gameObject.transform.eulerAngles, LeftEularAngles, Time.deltaTime * SloMoScale * 2f);
                        yield return new WaitForEndOfFrame();
                    }
                    if (binoculour)
                    {
                        binoculour.SetActive(false);
                    }
                }
            }
        }
        _SniperAnimator.SetTrigger("DrawGun");
        playReloadSound();
        Invoke("OnBeginPressedOld", 3f);
    }

    /// <summary>
    /// With DoubleFoldBegin set it shows the mission details and clears the flag, so the next press
    /// takes the normal path. The normal path raises any pending tutorial prompts, unlocks
    /// movement, restores the HUD and logs analytics.
    /// </summary>
    public void OnBeginPressedOld()
    {
        if (Constants.DoubleFoldBegin)
        {
            promoPanel.gameObject.SetActive(false);
            Constants.DoubleFoldBegin = false;
            FindObjectOfType<HudScript>().ShowMissionDetailDialog(true);

        }
        else {
            //start tutorial after the scene start
            if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() == false)
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceDrag();
            }
            if (Constants.Selected_Level - 1 == 2)
            {
                if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() == false)
                {
                    FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
                }
            }
            if (Constants.Selected_Level - 1 == 1)
            {
                if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() == false)
                {
                    FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
                }
            }
            //end of setting tutorial

            Constants.BeginPressed = false;
            Constants.BeginPressed = true;
            isMovementDisabled = false;
            if (PreferenceManager.getStoreTutorialShown() == false || PreferenceManager.getLevel5TutorialShowin() == false || PreferenceManager.getLevel3TutorialShowin() == false)
            {
                hud.TutorialPanel.SetActive(true);
            }
            else
            {
                hud.TutorialPanel.SetActive(false);
            }
            beginScreen.SetActive(false);

            if (FlirtWhistle != null)
            {
                AudioSource.PlayClipAtPoint(FlirtWhistle, new Vector3(0f, 0f, 0f));

            }

            hud.hudItems.SetActive(true);
            hud.gameItems.SetActive(true);
            hud.updateHUD();

            //Analytics
            Constants.AppendIfContainsAndLog(ref Constants.EventTutorialString, ":Begin", "Welcome");//if didnt start complete the first long tutorial, start from where it was left the next time
            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Begin", ":Play");//1st attempt logs to uppercase

            Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":PlayArea", ":Play");//when its a playareaLevelType lowercase
            if (Constants.LevelType != null)
            {
                // Survival levels log no mission number. Others use Selected_Level - 1, so
                // Selected_Level 3 logs "Mission2".
                Constants.LogGAEvent(Constants.LevelType + ":Mission" + (Constants.LevelType.Equals(Sniper3DLevelWindow.LevelType.Survival.ToString()) ? string.Empty : (Constants.Selected_Level - 1).ToString()) + ":Begin"); //for survival&others
            }
            SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "StickmanEnv", "Start", "Mission" + (Constants.Selected_Level - 1), 0);
        }

    }

    /// <summary>
    /// Takes a 0-based gun index. These eight guns animate through SGAnimation and play the sniper
    /// reload sound.
    /// </summary>
    public bool isSpecialGun(int gunId)
    {
        return gunId == 8 || gunId == 9 || gunId == 10 || gunId == 11 || gunId == 20 || gunId == 21 || gunId == 22 || gunId == 23;
    }

    private void loadGunSound()
    {
        poolingSystem = PoolingSystem.Instance;
        // The pooled asset name uses the 1-based number, for example "Gun3" for GunSelected 2.
        currentGunSound = poolingSystem.InstantiateAPS("Gun" + CurrentGun); //for all gun assets should be present in resources folder
    }

    /// <summary>
    /// Pushes whatever the forward ray hits with a 0.1 horizontal impulse, with y flattened so
    /// there is no vertical push. A collider with a CharacterJoint gets the push directly.
    /// Otherwise the first Rigidbody under the given ragdoll gets it.
    /// </summary>
    public void PerformRaycast(GameObject ragDoll)
    {
        //Raycast for right over the enemy
        if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
        {
            Vector3 dir = transform.forward;
            dir = new Vector3(dir.x, 0f, dir.z);
            if (hit.collider.gameObject.GetComponent<CharacterJoint>())
            {
                hit.rigidbody.AddForce(dir * 0.1f, ForceMode.Impulse);
            }
            else if (ragDoll)
            {
                ragDoll.GetComponentInChildren<Rigidbody>().AddForce(dir * 0.1f, ForceMode.Impulse);
            }
        }
    }

    /// <summary>
    /// Slows the world to timeScale 0.1 while SloMoScale 15 keeps aiming and easing at 1.5 times
    /// their usual real-time rate. Unscaled time keeps the player's animator at full speed. Until
    /// the third tutorial is done the meter is not consumed, so slow motion lasts until StopSloMo
    /// is called.
    /// </summary>
    public void StartSloMo()
    {
        _SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        Time.timeScale = 0.1f;
        SloMoScale = 15f;
        if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
        {
            StartCoroutine("ConsumeSloMo");
        }
    }

    /// <summary>
    /// Drains SloMoTime at deltaTime * SloMoScale, which is 0.1 * 15 = 1.5 units per real second,
    /// so 15 units last about 10 real seconds. The sound's pitch rises by 1.5 / 40 per real second,
    /// from 0.3 to about 0.68, and the HUD bar shrinks with the remaining fraction.
    /// </summary>
    IEnumerator ConsumeSloMo()
    {
        currentGunSound.GetComponent<AudioSource>().pitch = 0.5f;
        SloMoSound.pitch = 0.3f;
        SloMoSound.Play();
        float timer = SloMoTime;
        while (timer > 0)
        {
            SloMoSound.pitch += Time.deltaTime * SloMoScale / 40;
            timer -= Time.deltaTime * SloMoScale;
            hud.BreatherBar.localScale = new Vector3(Mathf.Clamp(timer / SloMoTime, 0f, 1f), 1f, 1f);
            yield return new WaitForEndOfFrame();
        }

        StopSloMo();
        currentGunSound.GetComponent<AudioSource>().pitch = 1f;
    }

    /// <summary>
    /// At normal speed this takes SloMoRefillTime (10) real seconds, growing the bar from empty to
    /// full before slow motion is offered again.
    /// </summary>
    IEnumerator RefillSloMo()
    {
        float timer = 0f;
        while (timer < SloMoRefillTime)
        {
            timer += Time.deltaTime * SloMoScale;
            hud.BreatherBar.localScale = new Vector3(Mathf.Clamp(timer / SloMoRefillTime, 0f, 1f), 1f, 1f);
            yield return new WaitForEndOfFrame();
        }
        hud.AllowSloMo();
    }

    /// <summary>
    /// Restores normal time and animator updates, then always starts a refill, even if slow motion
    /// was not running.
    /// </summary>
    public void StopSloMo()
    {
        _SniperAnimator.updateMode = AnimatorUpdateMode.Normal;
        Time.timeScale = 1f;
        SloMoScale = 1f;
        StartCoroutine("RefillSloMo");
    }
}
