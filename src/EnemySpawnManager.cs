/*
 * Spawns the enemies of one level, in one of two mission modes, and decides when that level is won
 * or lost. Awake reads the level data, sizes the spawn interval and builds spawn-point lists from
 * the scene. startSpawning then runs a coroutine for the mission type. The coroutine picks ids
 * from SADLevelManager and places prefabs at round-robin points. Static enemy and dummy events
 * drive the shared LMC counters. A final kill raises OnLevelCompleted, and too many escapes fail
 * the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the level-position number from the level data (SADLevelPosition or
    /// PABLevelPosition); each entry supplies the spawn-point parent objects for soldiers, tanks
    /// and copters.
    /// </summary>
    public LevelPositionData[] SADlevelPositionData;
    public LevelPositionData[] PABlevelPositionData;

    /// <summary>
    /// Used in two places: as the Invoke delay after the last kill, and as the wait after the SAD
    /// spawn loop ends.
    /// </summary>
    public float levelCompleteOrBossShowDelay;

    // Enemies
    public EnemySoldierScript simpleSoldierPrefab;
    public EnemyCommandoScript commandoPrefab;
    public EnemyHUMVScript humVPrefab;
    public EnemyTankScript tankPrefab;
    public EnemyCopterScript helicopterPrefab;
    public GameObject LevelCompleteFailPrefab;

    private LevelManager levelManagerScript;

    private float mStartSpawnDelay = 3f;
    /// <summary>
    /// Overwritten in Awake with levelTime divided by the total enemy count; for example, a
    /// levelTime of 60 with 20 enemies gives one spawn every 3 seconds.
    /// </summary>
    private float spawnTimer = 1f;

    /// <summary>
    /// Filled by saveSpawnPoints in Awake; the exit lists are filled only for PointAtoB levels.
    /// </summary>
    private List<GameObject> soldierStartSpawnPointList;
    private List<GameObject> tankStartSpawnPointList;
    private List<GameObject> copterStartSpawnPointList;

    private List<GameObject> soldierExitSpawnPointList;
    private List<GameObject> tankExitSpawnPointList;
    private List<GameObject> copterExitSpawnPointList;

    public LevelData lvlData; 
    public HudScript hud;
    public PlayerScript player;

	/// <summary>
	/// Static, so subscribers stay attached across manager instances and must unsubscribe
	/// themselves.
	/// </summary>
	public static event System.Action OnLevelCompleted;
    private SADLevelManager sadLvlManager;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static events from holding and
    /// calling a disabled or destroyed manager.
    /// </summary>
    void OnEnable()
    {
        EnemyScript.OnEnemyExit += enemyExitPAB;
        EnemyScript.OnEnemyKilled += enemyKilled;
        FiringRangeDummy.OnDummyHit += onDummyHit;
    }

    void OnDisable()
    {
        EnemyScript.OnEnemyExit -= enemyExitPAB;
        EnemyScript.OnEnemyKilled -= enemyKilled;
        FiringRangeDummy.OnDummyHit -= onDummyHit;
    }

    private void enemyExitPAB()
    {
        // Once gameplay is over, escapes are no longer counted or acted on.
        if (LMC.gameplayOver) return;

        // The escape is counted before the dead-player check, so escapes still add up after death,
        // but failure and the HUD refresh are skipped.
        LMC.g_enemiesEscaped++;

        if (player.isPlayerDead())
            return;

        // With PABEscapeCount 5, the fifth escape brings g_enemiesEscaped to 5 and fails the
        // level; gameplayOver is set right after, so later escapes and kills are ignored.
        if (LMC.g_enemiesEscaped >= LMC.currentLevelData.PABEscapeCount)
        {
            // fail the level
            player.setDamage(999999);
            LMC.gameplayOver = true;         
        }

        hud.updateHUD();
    }

    private void enemyKilled()
    {
        var enemiesKilled = getLevelManager().getTotalEnemies() - LMC.g_enemyUnitsRemaining;

        // Let the last enemy explode then declare victory
        if (!LMC.gameplayOver && LMC.g_enemyUnitsRemaining <= 0)
        {
			// Invoke calls the method by its name string, so renaming showLevelComplete breaks
			// this call without any compile error.
			Invoke("showLevelComplete", levelCompleteOrBossShowDelay);
            LMC.gameplayOver = true;
        }
    }

    private void onDummyHit()
    {
        // A firing-range dummy hit goes through the same victory check as an enemy kill.
        enemyKilled();
    }

    void Awake()
    {
        // In test mode, the inspector's lvlData replaces whatever level data LMC held.
        if (LMC.isTestMode)
        {
            LMC.currentLevelData = lvlData;
        }

        // startSpawning and getLevelManager depend on sadLvlManager, so Awake must have run before
        // either is used.
        sadLvlManager = new SADLevelManager(LMC.currentLevelData);
        levelManagerScript = new LevelManager();

        LMC.g_enemyUnitsRemaining = sadLvlManager.getTotalEnemies();

        spawnTimer = LMC.currentLevelData.levelTime / sadLvlManager.getTotalEnemies();

        createPools();

        // Each mission type passes its own position index; any other mission type saves no spawn
        // points.
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                saveSpawnPoints(LMC.currentLevelData.SADLevelPosition);
				break;
			case LevelData.MissionType.PointAtoB:
                saveSpawnPoints(LMC.currentLevelData.PABLevelPosition);
				break;
        }
    }

    void createPools()
    {
    }

    public void startSpawning()
    {
        // Coroutines are started by name strings that must match the method names exactly.
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                StartCoroutine("SADSpawnRoutine");
                break;
            case LevelData.MissionType.PointAtoB:
                StartCoroutine("PointAtoBpawnRoutine");
                break;
        }
    }

    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused())
            {
                spawnEnemy(levelManagerScript.generateEnemySpawnId());
				spawnTimer = Methods.getRandomNumber(300, 550) / 100f;
            }
            yield return new WaitForSeconds(spawnTimer);
        }

        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);

		if (OnLevelCompleted != null && !LMC.gameplayOver) OnLevelCompleted();
    }

	private void showLevelComplete()
	{
        if (OnLevelCompleted != null) OnLevelCompleted();
	}

    IEnumerator SADSpawnRoutine()
    {
        yield return new WaitForSeconds(LMC.currentLevelData.startDelay);

        while (LMC.g_enemyUnitsRemaining > 0)
        {
            // A paused tick spawns nothing but still waits the full interval, so a pause delays
            // the sequence by whole intervals.
            if (!Methods.isPaused())
            {
                spawnEnemy(sadLvlManager.generateSADEnemyId());
            }

            yield return new WaitForSeconds(spawnTimer);
        }

        // After the last unit spawns, this waits so that a final kill can set gameplayOver first.
        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);

        // The last kill has already scheduled showLevelComplete and set gameplayOver.
        if (OnLevelCompleted != null && !LMC.gameplayOver) OnLevelCompleted();
    }

    /// <summary>
    /// The loop has no exit; it runs until the coroutine is stopped or the GameObject is
    /// deactivated or destroyed.
    /// </summary>
    IEnumerator PointAtoBpawnRoutine()
    {
        yield return new WaitForSeconds(LMC.currentLevelData.startDelay);

        while (true)
        {
            // At most 12 units are live at once. The counter is raised here, for an id that
            // spawns a unit, but never lowered in this class.
            if (!Methods.isPaused() && !LMC.gameplayOver && LMC.totalEnemyUnitsInScene < 12)
            {
                int id = sadLvlManager.generatePABEnemyId();
                spawnEnemy(id);
                // NO_ENEMY and -1 place nothing in PointAtoB mode, so they are not counted toward
                // the 12.
                if (id != SADLevelManager.NO_ENEMY && id != -1)
                    LMC.totalEnemyUnitsInScene++;
            }

            yield return new WaitForSeconds(spawnTimer);
        }
    }

    private void spawnEnemy(int pEnemyType)
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                spawnEnemySAD(pEnemyType);
                break;
            case LevelData.MissionType.PointAtoB:
                spawnEnemyPAB(pEnemyType);
                break;
        }
    }

    private void spawnEnemySAD(int pEnemyType)
    {
        // NO_ENEMY is a tick where nothing spawns.
        if (pEnemyType == SADLevelManager.NO_ENEMY)
            return;

        // Ids map to 0 soldier, 1 commando, 2 HUMV, 3 copter and 4 tank; any other id spawns
        // nothing.
        switch (pEnemyType)
        {
            case 0:
            {
				EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
				
				soldier.playStepSound();
                // Stats come from the EnemyData.EnemyType value cast to int, not from the spawn
                // id, so the two numberings can differ.
                soldier.onSoldierSpawnSAD(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.SIMPLE_SOLDIER));
            } break;
            case 1:
            {
                EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                commando.onRocketSpawnSAD(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.COMMANDO));
            } break;
            case 2:
            {
                EnemyHUMVScript humv = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
                humv.onHUMVSpawnSAD(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.HUMV));
            } break;
            case 4:
            {
                EnemyTankScript tank = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
                tank.onTankSpawnSAD(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.TANK));
            } break;
            case 3:
            {
                EnemyCopterScript copter = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
                copter.onCopterSpawnSAD(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.COPTER));
            } break;
            case -1:
            {
                // A squad spawns each member through spawnEnemy, so members pass through the
                // mission-type dispatch again; it stops early once Constants.totalSpawn exceeds
                // the level total.
                var squad = levelManagerScript.getEnemySquad();
                for (int i = 0; i < squad.Length; i++)
                {
                    if (Constants.totalSpawn > levelManagerScript.getCurrentLevelTotalEnemies())
                        return;

                    spawnEnemy(squad[i]);
                }
            }
            break;
        }
    }

    private void spawnEnemyPAB(int pEnemyType)
    {
        if (pEnemyType == SADLevelManager.NO_ENEMY)
            return;

        // Same id mapping as SAD mode, but each unit also gets an exit transform from the list
        // paired with its start list.
        switch (pEnemyType)
        {
            case 0:
            {
                EnemySoldierScript soldier = simpleSoldierPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                soldier.playStepSound();
                soldier.onSoldierSpawnPAB(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.SIMPLE_SOLDIER), getSoldierExitFixedSpawnPoint());
            } break;
            case 1:
            {
                EnemyCommandoScript commando = commandoPrefab.Spawn(getSoldierStartFixedSpawnPoint());
                commando.onRocketSpawnPAB(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.COMMANDO), getSoldierExitFixedSpawnPoint());
            } break;
            case 2:
            {
                EnemyHUMVScript humv = humVPrefab.Spawn(getTankStartFixedSpawnPoint());
                humv.onHUMVSpawnPAB(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.HUMV), getTankExitFixedSpawnPoint());
            } break;
            case 4:
            {
                EnemyTankScript tank = tankPrefab.Spawn(getTankStartFixedSpawnPoint());
                tank.onTankSpawnPAB(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.TANK), getTankExitFixedSpawnPoint());
            } break;
            case 3:
            {
                EnemyCopterScript copter = helicopterPrefab.Spawn(getCopterStartFixedSpawnPoint());
                copter.onCopterSpawnPAB(sadLvlManager.getEnemyData((int)EnemyData.EnemyType.COPTER), getCopterExitFixedSpawnPoint());
            }
            break;
            case -1:
            {

            }
            break;
        }
    }

    /// <summary>
    /// Round-robin cursors: with three points, the calls return indices 0, 1, 2, 0 and so on. The
    /// reset happens before the read, so each list needs at least one point.
    /// </summary>
    int soldierStartCursor, tankStartCursor, copterStartCursor;
    private Vector3 getSoldierStartFixedSpawnPoint()
    {
        if (soldierStartCursor == soldierStartSpawnPointList.Count)
            soldierStartCursor = 0;

        return soldierStartSpawnPointList[soldierStartCursor++].transform.position;
    }

    private Vector3 getTankStartFixedSpawnPoint()
    {
        if (tankStartCursor == tankStartSpawnPointList.Count)
            tankStartCursor = 0;

        return tankStartSpawnPointList[tankStartCursor++].transform.position;
    }

    private Vector3 getCopterStartFixedSpawnPoint()
    {
        if (copterStartCursor == copterStartSpawnPointList.Count)
            copterStartCursor = 0;

        return copterStartSpawnPointList[copterStartCursor++].transform.position;
    }

    /// <summary>
    /// Each exit cursor advances once for each spawn of its unit group, exactly like its start
    /// cursor, so start point s_i stays paired with exit point e_i.
    /// </summary>
    int soldierExitCursor, tankExitCursor, copterExitCursor;
    private Transform getSoldierExitFixedSpawnPoint()
    {
        if (soldierExitCursor == soldierExitSpawnPointList.Count)
            soldierExitCursor = 0;

        return soldierExitSpawnPointList[soldierExitCursor++].transform;
    }

    private Transform getTankExitFixedSpawnPoint()
    {
        if (tankExitCursor == tankExitSpawnPointList.Count)
            tankExitCursor = 0;

        return tankExitSpawnPointList[tankExitCursor++].transform;
    }

    private Transform getCopterExitFixedSpawnPoint()
    {
        if (copterExitCursor == copterExitSpawnPointList.Count)
            copterExitCursor = 0;

        return copterExitSpawnPointList[copterExitCursor++].transform;
    }

    /// <summary>
    /// lvlPos indexes the SAD or PAB array, chosen by the same mission-type switch used in Awake.
    /// </summary>
    private void saveSpawnPoints(int lvlPos)
    {
        switch (LMC.currentLevelData.missionType)
        {
            case LevelData.MissionType.StandAndDeliver:
                SADSavePoint(lvlPos);
                break;
            case LevelData.MissionType.PointAtoB:
                PABSavePoint(lvlPos);
                break;
        }
    }

    /// <summary>
    /// Takes every direct child of each parent, in hierarchy order; no exit lists are built in this
    /// mode.
    /// </summary>
    private void SADSavePoint(int lvlPos)
    {
        soldierStartSpawnPointList = new List<GameObject>();
        foreach (Transform item in SADlevelPositionData[lvlPos].SoldierSpawnPointParent.transform)
        {
            soldierStartSpawnPointList.Add(item.gameObject);
        }

        tankStartSpawnPointList = new List<GameObject>();
        foreach (Transform item in SADlevelPositionData[lvlPos].TankSpawnPointParent.transform)
        {
            tankStartSpawnPointList.Add(item.gameObject);
        }

        copterStartSpawnPointList = new List<GameObject>();
        foreach (Transform item in SADlevelPositionData[lvlPos].CopterSpawnPointParent.transform)
        {
            copterStartSpawnPointList.Add(item.gameObject);
        }
    }

    /// <summary>
    /// Each spawn-point parent must have children named "Start" and "Exit".
    /// </summary>
    private void PABSavePoint(int lvlPos)
    {
        GameObject start = null;
        GameObject end = null;

        soldierStartSpawnPointList = new List<GameObject>();
        soldierExitSpawnPointList = new List<GameObject>();
        start = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild("Start").gameObject;
        end = PABlevelPositionData[lvlPos].SoldierSpawnPointParent.transform.FindChild("Exit").gameObject;

        saveStartAndExitPoints(start, end, soldierStartSpawnPointList, soldierExitSpawnPointList);

        tankStartSpawnPointList = new List<GameObject>();
        tankExitSpawnPointList = new List<GameObject>();
        start = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild("Start").gameObject;
        end = PABlevelPositionData[lvlPos].TankSpawnPointParent.transform.FindChild("Exit").gameObject;

        saveStartAndExitPoints(start, end, tankStartSpawnPointList, tankExitSpawnPointList);

        copterStartSpawnPointList = new List<GameObject>();
        copterExitSpawnPointList = new List<GameObject>();
        start = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.FindChild("Start").gameObject;
        end = PABlevelPositionData[lvlPos].CopterSpawnPointParent.transform.FindChild("Exit").gameObject;

        saveStartAndExitPoints(start, end, copterStartSpawnPointList, copterExitSpawnPointList);
    }	

    /// <summary>
    /// For a Start object with 3 children, this looks up s0, s1, s2 under Start and e0, e1, e2
    /// under Exit. Each name must exist, since a null FindChild result fails on .gameObject.
    /// </summary>
    private void saveStartAndExitPoints(GameObject start, GameObject exit, List<GameObject> startList, List<GameObject> endList)
    {
        for (int i = 0; i < start.transform.childCount; i++)
        {
            startList.Add(start.transform.FindChild("s" + i).gameObject);
            endList.Add(exit.transform.FindChild("e" + i).gameObject);
        }
    }

    /// <summary>
    /// Returns null until Awake has created the manager.
    /// </summary>
    public SADLevelManager getLevelManager()
    {
        return sadLvlManager;
    }
}
