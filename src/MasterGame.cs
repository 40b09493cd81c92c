/*
 * Runs one level's play session. Start resets the static counters, spawns the chosen ship and
 * sidekick, links them to each other and to this object, and enables the control scheme stored in
 * the current profile. The static fields give other scripts shared access to the player, the
 * pools, the managers, the score, and the pause and game-over flags. Update counts down the boss
 * timer once BossMode has been called and handles pause input. LateUpdate moves the camera with
 * the player's height, and OnGUI pushes score, ammo, shield and timer to the HUD. GameOver starts
 * a coroutine that shows a banner and stats, then changes scene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class MasterGame : MonoBehaviour
{
    public Camera mainCamera;
    public Boss boss;
    public bool isBossMode = false;
    [NonSerialized]
    public static bool isGameOver = false;
    //Interface graca references
    public TextMesh GUIScore;
    public TextMesh GUITimeout;
    public ProgressBar3D GUIShield;
    public ProgressBar3D GUIAmmo;
    public Renderer GUIWeapon;
    public Renderer GUIChangeWeapon;
    public Renderer GUIFireWeapon;
    //GUI Control references
    public Color colorButtonFireActive;
    public Color colorButtonFireInactive;
    public Color colorButtonChangeInactive;
    public Color colorButtonChangeActive;
    public Transform GUIWeaponRectOrigin;
    public Transform GUIWeaponRectDest;
    public Transform GUIFireWeaponRectOrigin;
    public Transform GUIFireWeaponRectDest;
    public Transform GUIPauseRectOrigin;
    public Transform GUIPauseRectDest;

    public GameObject guiStats;
    public GameObject guiPauseMenu;
    public TextMesh guiMissionComplete;
    public TextMesh guiDestructionRate;
    public TextMesh guiFinalScore;
    public Renderer guiRank;

    public EasyMobileJoystick joystick;

    //Message 2D textMesh
    public Renderer missionComplete;
    public Renderer missionFail;
    public Texture[] ranks;

    public PathManager playerExitAnim; //animation for entire fighter after boss is dead

    public CatPlayer catPlayer;
    public CatLevels catLevels;
    public CatWeapons catWeapons;

    public string enemyPoolName;
    public string pathPoolName;

    [NonSerialized]
    public static bool isPaused = false;

    //Enemy statistics
    [NonSerialized]
    public static float score = 0;
    [NonSerialized]
    public static float enemiesDestroyed = 0;
    [NonSerialized]
    public static float totalEnemies;

    [NonSerialized]
    public static NaveJugador player;
    [NonSerialized]
    public static Satellite sidekick;
    [NonSerialized]
    public static Transform playerPos;
    [NonSerialized]
    public static SpawnPool enemyPoolManager;
    [NonSerialized]
    public static SpawnPool pathPoolManager;
    [NonSerialized]
    public static BonusMaster bonusMaster;
    [NonSerialized]
    public static WeaponMaster weaponMaster;
    [NonSerialized]
    public static Transform EnemyTargets;
    [NonSerialized]    
    public static AudioSource audioFX;

    /// <summary>
    /// tmpAmmo and tmpShield hold the 0 to 1 fractions that OnGUI hands to the HUD bars.
    /// </summary>
    private float tmpAmmo;
    private float tmpExp;
    private float tmpShield;

    private MusicManager musicManager;

    /// <summary>
    /// Captured once in Start. LateUpdate offsets from this base rather than from the current
    /// position, so the offsets never add up.
    /// </summary>
    private Vector3 cameraBasePos;
    private Transform camTransform;

    //Boss and mission stats
    public float mainTime;
    /// <summary>
    /// Seconds left in the boss fight. BossMode sets it, and Update counts it down.
    /// </summary>
    private float bossTotalTime;

    public void Start()
    {
        GameObject go = null;

        GameObject playerObj = null;
        GameObject sidekickObj = null;

        // These flags and counters are statics, so they are reset before the level runs.
        isPaused = false;
        score = 0;
        enemiesDestroyed = 0;
        isGameOver = false;

        //Utility references
        go = GameObject.FindWithTag("music");
        // The music object is optional. Without it, musicManager stays null and both mission
        // coroutines skip the crossfade.
        if (go != null) musicManager = (MusicManager)go.GetComponent(typeof(MusicManager));
        weaponMaster = (WeaponMaster)gameObject.GetComponentInChildren(typeof(WeaponMaster));
        bonusMaster = (BonusMaster)gameObject.GetComponentInChildren(typeof(BonusMaster));

        //Camera
        cameraBasePos = mainCamera.transform.position;
        camTransform = mainCamera.transform;

        //Pool managers
        enemyPoolManager = PoolManager.Pools[enemyPoolName];
        // Both pools are looked up by the names set in the inspector, so each name must match a
        // pool registered in PoolManager.Pools.
        pathPoolManager = PoolManager.Pools[pathPoolName];

        //Audio
        audioFX = audio;

        //Player
        playerObj = (GameObject)MonoBehaviour.Instantiate(catPlayer.playerShips[CatPlayer.currPlayerShip].gamePrefab, new Vector3(-8, 0, 0),
            catPlayer.playerShips[CatPlayer.currPlayerShip].gamePrefab.transform.rotation);
        // The ship prefab comes from catalogue index CatPlayer.currPlayerShip and is spawned at
        // (-8, 0, 0) with the prefab's own rotation. The sidekick below is built the same way from
        // currSidekick.
        player = (NaveJugador)playerObj.GetComponent(typeof(NaveJugador));
        playerPos = player.transform;
        player.masterGame = this;

        sidekickObj = (GameObject)MonoBehaviour.Instantiate(catPlayer.sidekicks[CatPlayer.currSidekick].gamePrefab, new Vector3(-8, 0, 0),
             catPlayer.sidekicks[CatPlayer.currSidekick].gamePrefab.transform.rotation);
        sidekick = (Satellite)sidekickObj.GetComponent(typeof(Satellite));
        // The player gets a reference to the sidekick, and the sidekick gets the player's
        // transform and ship component.
        player.satellite = sidekick;
        sidekick.playerPos = player.transform;
        sidekick.playerShip = player;
        //Set player controls
        SetControl(playerObj);

        // Analytics event named after the loaded scene, with the level index as its value.
        GA.API.Design.NewEvent("LEVEL_START" + Application.loadedLevelName, Application.loadedLevel);

    }

    /// <summary>
    /// The change-weapon button is tinted active only when the rack holds two or more weapons; with
    /// a single weapon there is nothing to switch to.
    /// </summary>
    public void ChangeWeaponButton()
    {
        if (player.weaponRack.Length > 1) GUIChangeWeapon.material.SetColor("_Color", colorButtonChangeActive);
        else GUIChangeWeapon.material.SetColor("_Color", colorButtonChangeInactive);
    }

    public void Update()
    {
        // The countdown runs only after BossMode and stops once the game is over. Reaching zero
        // clamps the timer to 0 and calls GameOver(1), which plays the mission-complete sequence.
        if (isBossMode == true)
        {
            if (!isGameOver)
            {
                bossTotalTime -= Time.deltaTime;
                if (bossTotalTime <= 0)
                {
                    bossTotalTime = 0;
                    GameOver(1);
                }
            }
        }

        // The else pairs with the isPaused test, so the key toggles pause, and once the game is
        // over the key is ignored.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Pause")) if (!isGameOver) if (isPaused == false) Pause(); else Resume();

        if (player.autofire == true) GUIFireWeapon.material.SetColor("_Color", colorButtonFireActive);
        else GUIFireWeapon.material.SetColor("_Color", colorButtonFireInactive);

    }

    public void LateUpdate()
    {
        // Raises the camera by one eighth of the player's height while x and z stay fixed. For
        // example, a ship at y = 4 lifts the camera 0.5 above its base.
        if (playerPos != null) mainCamera.transform.position = cameraBasePos + new Vector3(0, playerPos.position.y / 8f, 0);
        
    }

    public void OnGUI()
    {
        // With no weapon, the ammo bar reads empty and the icon is hidden. Otherwise the fraction
        // is ammo over maxAmmo, so 30 of 60 gives 0.5.
        if (player.currentWeapon != null)
        {
            tmpAmmo = player.currentWeapon.ammo / player.currentWeapon.weaponStats.maxAmmo;
            GUIWeapon.material.mainTexture = player.currentWeapon.weaponStats.icon;
            GUIWeapon.enabled = true;
        }
        else
        {
            tmpAmmo = 0;
            GUIWeapon.enabled = false;

        }
        tmpShield = (player.stats.shieldPoints / player.stats.maxShield);

        GUIScore.text = "" + score;
        GUIAmmo.SetValue(tmpAmmo);
        GUIShield.SetValue(tmpShield);
        // The format pads to two integer digits, so 7.5 seconds shows as 07.50.
        GUITimeout.text = bossTotalTime.ToString("00.00");

    }

    public void BossMode(float timeout)
    {
        // The boss gets its back reference before EnterBoss is called. The timeout becomes the
        // countdown that Update runs, and the timer text is shown only from here on.
        boss.masterGame = this;
        isBossMode = true;
        GUITimeout.gameObject.SetActive(true);
        bossTotalTime = timeout;
        boss.EnterBoss();
        
        GA.API.Design.NewEvent("ENTER_BOSS-" + Application.loadedLevelName, 0);
    }

    public void ShakeCam()
    {

        // Shakes the camera by up to one unit on each axis for one second.
        iTween.ShakePosition(mainCamera.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 1f));
    }

    public void GameOver(int mode)
    {
        // Mode 0 fails the mission and mode 1 completes it; any other value does nothing.
        switch (mode)
        {
            case 0: //mission fail
                StartCoroutine(MissionFailed());
                break;
            case 1: //mission complete
                StartCoroutine(MissionComplete());
                break;
        }
    }

    public IEnumerator MissionComplete()
    {
        // Input is cut and isGameOver is set before the first wait, so Update cannot pause the
        // game while the WaitForSeconds calls, which follow Time.timeScale, are running.
        player.isControllable = false;

        if (musicManager != null) musicManager.CrossFadeSong((int)SONGS.MISSION_COMPLETE);

        missionComplete.enabled = true;
        isGameOver = true;

        Debug.Log("boss Killed! mission accomplished");
        PlayExitAnimation();

        CatProfiles.AddScore(score);
        // Money earned is a tenth of the score: 2500 points add 250.
        CatProfiles.AddMoney(score/10);
        catLevels.LevelCompleted();

        yield return new WaitForSeconds(1);

        missionComplete.enabled = false;

        guiStats.SetActive(true);
        guiMissionComplete.text = "MISSION COMPLETED";
        // Destruction rate as a percentage: 45 of 60 enemies gives 75.0%, which SetRank maps to
        // rank 2.
        guiDestructionRate.text = (enemiesDestroyed / totalEnemies * 100).ToString("00.0") + "%";
        guiFinalScore.text = "" + score;

        SetRank(enemiesDestroyed / totalEnemies * 100);

        yield return new WaitForSeconds(5);


        // currStage is read after LevelCompleted has run. A value of -1 sends the player to the
        // episode-end scene instead of the shop.
        if (CatLevels.currStage != -1) 
        {
            GA.API.Design.NewEvent("LEVEL_COMPLETED" + Application.loadedLevelName, 1);           
            SceneManager.ChangeScene(SCENES.SHOP);
        }
        else
        {
            GA.API.Design.NewEvent("LEVEL_COMPLETED" + Application.loadedLevelName, 1);
            GA.API.Design.NewEvent("EPISODE_COMPLETED", 1);
            SceneManager.ChangeScene(SCENES.EPISODE_END);
        }

    }

    public IEnumerator MissionFailed()
    {

        if (musicManager != null) musicManager.CrossFadeSong((int)SONGS.MISSION_FAILED);

        Debug.Log("Player Killed");


        // Unlike MissionComplete, player control is not switched off here, and the rank image is
        // always ranks[4] instead of going through SetRank.
        isGameOver = true;


        missionFail.enabled = true;

        yield return new WaitForSeconds(1);

        missionFail.enabled = false;
        guiMissionComplete.text = "MISSION FAILED";
        guiDestructionRate.text = (enemiesDestroyed / totalEnemies * 100).ToString("00.0") + "%";
        guiFinalScore.text = "" + score;
        guiRank.material.mainTexture = ranks[4];
        guiStats.SetActive(true);

        GA.API.Design.NewEvent("LEVEL_FAILED" + Application.loadedLevelName, 1);

        yield return new WaitForSeconds(5);

        SceneManager.ChangeScene(SCENES.SHOP);

        Debug.Log("Level load order complete");       
    }

    public void SetRank(float destructionRate)
    {
        int rankId;
        // Bands: above 99 gives 0, above 80 gives 1, above 60 gives 2, above 0 gives 3, and zero
        // or less gives 5, so ranks needs six entries for that case. A value that fails every
        // test, such as NaN, falls through to 0.
        if (destructionRate > 99) rankId = 0;
        else if (destructionRate <= 99 && destructionRate > 80) rankId = 1;
        else if (destructionRate <= 80 && destructionRate > 60) rankId = 2;
        else if (destructionRate <= 60 && destructionRate > 0) rankId = 3;
        else if (destructionRate <= 0.1f) rankId = 5;
        else rankId = 0;

        GA.API.Design.NewEvent("RANK" + Application.loadedLevelName, destructionRate);
        guiRank.material.mainTexture = ranks[rankId];
    }

    public void SetControl(GameObject player)
    {
        // The parameter hides the static player field, so each control component is fetched from
        // the spawned ship object passed in.
        Debug.Log("Control mode:" + CatProfiles.profiles[CatProfiles.currProfile].controlMode);

        switch (CatProfiles.profiles[CatProfiles.currProfile].controlMode)
        {
            // Controller mode only enables the keyboard component; the on-screen fire and change
            // buttons are not enabled here.
            case CONTROL_MODE.CONTROLLER:
                ControlKeyb controlKeyb = player.GetComponent(typeof(ControlKeyb)) as ControlKeyb;
                controlKeyb.enabled = true;

                break;
            //Joystick simulation with touch screen
            case CONTROL_MODE.JOYSTICK_TOUCH:
                ControlJoystickTouch controlJoystick = (ControlJoystickTouch)player.GetComponent(typeof(ControlJoystickTouch));

                controlJoystick.enabled = true;                               

                GUIChangeWeapon.enabled = true;
                GUIFireWeapon.enabled = true;

                // Each touch area is built from two world-space marker transforms projected to
                // screen pixels. They are passed to MinMaxRect as origin x, destination y,
                // destination x, origin y.
                Vector3 bottomLeft = Camera.main.WorldToScreenPoint(GUIWeaponRectOrigin.position);
                Vector3 topRight = Camera.main.WorldToScreenPoint(GUIWeaponRectDest.position);
                controlJoystick.changeWeaponBounds = Rect.MinMaxRect(bottomLeft.x, topRight.y, topRight.x, bottomLeft.y);

                bottomLeft = Camera.main.WorldToScreenPoint(GUIPauseRectOrigin.position);
                topRight = Camera.main.WorldToScreenPoint(GUIPauseRectDest.position);
                controlJoystick.btnPauseBounds = Rect.MinMaxRect(bottomLeft.x, topRight.y, topRight.x, bottomLeft.y);

                bottomLeft = Camera.main.WorldToScreenPoint(GUIFireWeaponRectOrigin.position);
                topRight = Camera.main.WorldToScreenPoint(GUIFireWeaponRectDest.position);
                controlJoystick.fireWeaponBounds = Rect.MinMaxRect(bottomLeft.x, topRight.y, topRight.x, bottomLeft.y);
                // The scene's joystick is handed to the control component and activated only in
                // this mode.
                controlJoystick.joystick = joystick;
                joystick.gameObject.SetActive(true);

                GUIChangeWeapon.enabled = true;
                GUIFireWeapon.enabled = true;



                break;
            case CONTROL_MODE.RELATIVE_DRAG:

                ControlDrag controlDrag = (ControlDrag)player.GetComponent(typeof(ControlDrag));
                controlDrag.enabled = true;
                // Drag control uses the main camera and gets the same three screen areas as touch
                // mode, but no joystick.
                controlDrag.cam = Camera.main;

                GUIChangeWeapon.enabled = true;
                GUIFireWeapon.enabled = true;

                bottomLeft = Camera.main.WorldToScreenPoint(GUIWeaponRectOrigin.position);
                topRight = Camera.main.WorldToScreenPoint(GUIWeaponRectDest.position);
                controlDrag.changeWeaponBounds = Rect.MinMaxRect(bottomLeft.x, topRight.y, topRight.x, bottomLeft.y);

                bottomLeft = Camera.main.WorldToScreenPoint(GUIPauseRectOrigin.position);
                topRight = Camera.main.WorldToScreenPoint(GUIPauseRectDest.position);
                controlDrag.btnPauseBounds = Rect.MinMaxRect(bottomLeft.x, topRight.y, topRight.x, bottomLeft.y);

                bottomLeft = Camera.main.WorldToScreenPoint(GUIFireWeaponRectOrigin.position);
                topRight = Camera.main.WorldToScreenPoint(GUIFireWeaponRectDest.position);
                controlDrag.fireWeaponBounds = Rect.MinMaxRect(bottomLeft.x, topRight.y, topRight.x, bottomLeft.y);



                break;
        }
    }

    public void Pause()
    {
        // At timeScale 0, Time.deltaTime is zero, so the boss countdown and every WaitForSeconds
        // freeze. Update still runs, which lets the pause key reach Resume.
        Time.timeScale = 0;
        isPaused = true;
        guiPauseMenu.SetActive(true);
    }

    public void Resume()
    {
        Time.timeScale = 1;
        isPaused = false;
        guiPauseMenu.SetActive(false);
    }

    public void PlayExitAnimation()
    {
        Hashtable hash = null;
        GameObject go = null;

        hash = iTween.Hash("path", playerExitAnim.path, "time", 6, "movetopath", true, "looptype", iTween.LoopType.none,
            "easetype", iTween.EaseType.easeInQuad, "orienttopath", true, "lookahead",0.2f);

        // The ship is parented to a new object placed at its position and turned 90 degrees about
        // y, and the tween moves that parent. The ship keeps its local offset while the parent
        // follows playerExitAnim's path for six seconds, easing in and facing along the path.
        go = new GameObject();
        go.AddComponent(typeof(Transform));
        go.transform.rotation = Quaternion.Euler(0, 90, 0);
        go.transform.position = player.transform.position;
        player.transform.parent = go.transform;

        iTween.MoveTo(go, hash);

    }
}
