/*
 * Runs the endless sniper waves. Start builds a zombie profile, finds the scene object
 * "EndlessSniperController" and starts the first wave through OnChangeNextState. Each wave raises
 * the counter, scales zombie stats from formula properties of the wave, shuffles the state's event
 * objects and activates up to activeZombieGeneratorNum zombie generators, each with a randomly
 * tiered zombie list. Generators call back OnEventDone, which starts the next wave once every
 * active event is done. OnMissionFailed or OnExit turns the run's counters into a MissionReward
 * once, guarded by isOver, and then loads the score level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndlessSniperSFSM : MonoBehaviour {

    /// <summary>
    /// 测试
    /// </summary>
    public bool test;

    /// <summary>
    /// Starts at 0 and OnChangeNextState increments it before use, so the first wave is 1.
    /// </summary>
    private int wave = 0;

    public EndlessZombieProfile endlessZombieProfile;

    private bool isWin;

    /// <summary>
    /// Its eventList holds the generator objects reused on every wave. OnChangeNextState reorders
    /// the list in place.
    /// </summary>
    public State state;

    [HideInInspector]
    public int killZombieNum;
    [HideInInspector]
    public int headShotsNum;
    [HideInInspector]
    public int totalShotsNum;

    [HideInInspector]
    public int cashRewards;
    [HideInInspector]
    public int headshotCashRewards;
    [HideInInspector]
    public int exp;

    [HideInInspector]
    public int sumZombie;

    /// <summary>
    /// Time of the previous kill. Kills less than 5 seconds apart extend killStreak.
    /// </summary>
    [HideInInspector]
    private float lastCheckKillStreakTime;
    private int killStreak;

    [HideInInspector]
    public float startTime;
    
    private EndlessSniperController endlessSniperController;

    public bool isOver;

    /// <summary>
    /// Both are reset at each wave start. Their difference is the number of zombies left, as shown
    /// in the UI.
    /// </summary>
    private int currentWaveSum;
    private int currentWaveKill;

    /// <summary>
    /// Sums of the milestone rewards earned for new best waves in this run. Both are added to the
    /// final reward.
    /// </summary>
    private Resource bestWaveResource;
    private int bestExp;


    /// <summary>
    /// Up to wave 10 this is wave/2+1, so wave 1 gives 1 and wave 10 gives 6. Above 10 it is
    /// wave/10+6 capped at 12, so wave 11 gives 7 and wave 60 gives 12.
    /// </summary>
    public int activeZombieGeneratorNum
    {
        get
        {
            if (wave <= 10)
            {
                return wave / 2 + 1;
            }
            else {
                return Mathf.Min((wave/10 + 6), 12);
            }
        }
    }

    public int zombieNum
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// Spawn interval drops 0.1 s per wave from 10 s: wave 1 gives 9.9 and wave 50 gives 5. From
    /// wave 100 on it stays at 0.001.
    /// </summary>
    public float zombieDeltaTime
    {
        get {
            return Mathf.Max(((100.0f-wave)/10.0f),0.001f);
        }
    }

    /// <summary>
    /// Wave 10 gives 10^1.9/30 + 3, about 5.65.
    /// </summary>
    public float hp_rate
    {
        get
        {
            return Mathf.Pow(wave,1.9f)/30.0f + 3.0f;
        }
    }

    /// <summary>
    /// Wave 1 gives 0.52 and wave 50 gives 1.5.
    /// </summary>
    public float attack_Rate
    {
        get
        {
            return wave/50.0f + 0.5f;
        }
    }

    /// <summary>
    /// Tier weights: tier 1 is fixed at 1 and the others grow with the wave. At wave 100 the
    /// weights are 1, 0.5, 0.2 and 0.1, so tier 1 is drawn about 56% of the time.
    /// </summary>
    public float t1Rate
    {
        get
        {
            return 1.0f;
        }
    }

    public float t2Rate
    {
        get
        {
            return wave / 200.0f;
        }
    }

    public float t3Rate
    {
        get
        {
            return wave / 500.0f;
        }
    }

    public float t4Rate
    {
        get
        {
            return wave / 1000.0f;
        }
    }

    public Resource waveResource {
        get {
            return GetResourceWithWave(wave);
        }
    }

    /// <summary>
    /// Uses integer w/5. For w = 15 that is 3, and (int)(3^1.5) = 5, times 500 gives 2500. For w =
    /// 20 it gives 4 and 8*500 = 4000.
    /// </summary>
    public static Resource fWaveResource(int w) {
        return new Resource(w/5, (int)Mathf.Pow((w/5),1.5f) * 500);
    }
    public static int fWaveExp(int w) {
        return w;
    }

    public int waveExp
    {
        get {
            return wave*3;
        }
    }
    /// <summary>
    /// First argument is 0. The second is (int)(wave^1.5)*5, so wave 9 gives 27*5 = 135.
    /// </summary>
    public static Resource GetResourceWithWave(int wave) {
        return new Resource(0, (int)Mathf.Pow(wave,1.5f)*5);
    }

	// Use this for initialization
	void Start () {
        // The profile must exist before the first wave coroutine runs, because OnChangeNextState
        // writes the rates into it.
        bestWaveResource = new Resource(0,0);
        endlessZombieProfile = new EndlessZombieProfile();
        endlessZombieProfile.attack_Rate = attack_Rate;
        endlessZombieProfile.hp_rate = hp_rate;

        startTime = Time.time;

        endlessSniperController = GameObject.Find("EndlessSniperController").GetComponent<EndlessSniperController>();

        StartCoroutine(OnChangeNextState());
    }
	
	// Update is called once per frame
	void Update () {
        if (test)
        {
            test = false;
        }
	}

    /// <summary>
    /// Destroyed or inactive entries are skipped, so only active events must report isDone before
    /// the wave ends.
    /// </summary>
    public void OnEventDone(SZEvent ev)
    {

        Debug.Log("SFSM OnEvent Done :" + ev._fkInstanceID);
        bool finish = true;
        foreach (GameObject go in state.eventList)
        {
            
            if (go != null && go.activeSelf)
            {
                SZEvent e = go.GetComponent<SZEvent>();
                Debug.Log("SFSM Checking isDone:" + e.gameObject.name + " isDone:" + e.isDone);
                if (!e.isDone)
                {
                    finish = false;
                }
            }
            else
            {
                
            }
        }
        if (finish)
        {
            Debug.Log("Change TO Next State");
            
            // Before the next wave, every npc_follow_target object that has a ZombieAttractTarget
            // runs its die coroutine.
            GameObject[] gos = GameObject.FindGameObjectsWithTag("npc_follow_target");
            if (gos != null && gos.Length > 0) {
                for (int i = gos.Length - 1; i >= 0; i--) {
                    GameObject go = gos [i];
                    if (go.GetComponent<ZombieAttractTarget> () != null) {
                        StartCoroutine(go.GetComponent<ZombieAttractTarget> ().die ());
                    }
                }
            }

            StartCoroutine(OnChangeNextState());
        }
    }


    public IEnumerator OnChangeNextState()
    {

        wave++;

        // A milestone is recorded only on every 5th wave that beats the stored best. Reaching 15
        // with a best of 10 waits 1 s, stores 15, adds fWaveResource(15) and 15 exp to the run
        // totals and shows them.
        if (wave % 5 == 0 && wave > GameSetting.GetInstance().playerConfiguration.maxEndlessSniperWave) {
            yield return new WaitForSeconds(1.0f);
            GameSetting.GetInstance().playerConfiguration.maxEndlessSniperWave = wave;

            Resource rc = fWaveResource(wave);
            int exp = fWaveExp(wave);
            bestWaveResource += rc;
            bestExp += exp;
            endlessSniperController.endlessSniperUIManager.ShowBestWave(wave,rc,exp);
        }

        this.currentWaveSum = 0;
        this.currentWaveKill = 0;
         
        endlessSniperController.OnUpdateWave(wave);

        endlessZombieProfile.attack_Rate = attack_Rate;
        endlessZombieProfile.hp_rate = hp_rate;

        State state = this.state;
        
        if (state.warningFrontWord)
        {
            endlessSniperController.showWarningWord("wave " + wave);
        }

        // Pause between waves taken from state.deltaTime. The warning text can appear before it,
        // after it, or both.
        yield return new WaitForSeconds((float)state.deltaTime);

        if (state.warningAfterWord) {
            endlessSniperController.showWarningWord("wave " + wave);
        }
        int activeGenerateNum = activeZombieGeneratorNum;

        // Clamps to the number of event objects, so at wave 60 with only 8 objects, 8 generators
        // run instead of 12.
        if (activeGenerateNum > state.eventList.Count) {
            activeGenerateNum = state.eventList.Count;
        }
        this.currentWaveSum = activeGenerateNum * zombieNum;
        endlessSniperController.endlessSniperUIManager.OnUpdateKillNumWithNoAnim(this.currentWaveSum - this.currentWaveKill, this.currentWaveSum);

        // Swaps each slot with a random one. Because the first activeGenerateNum entries are the
        // ones activated, a different subset of generators runs each wave.
        for (int i = 0; i < state.eventList.Count; i++)
        {
            GameObject temp = state.eventList[i];
            int position = Random.Range(0, state.eventList.Count);
            state.eventList[i] = state.eventList[position];
            state.eventList[position] = temp;
        }

        float totalRate = t1Rate + t2Rate + t3Rate + t4Rate;

        // Entries past activeGenerateNum are left in whatever state they were, not deactivated
        // here.
        for (int count = 0; count < state.eventList.Count; count ++) {
                GameObject go = state.eventList[count];
                if (count < activeGenerateNum)
                {
                    go.SetActive(true);
                    EndlessSniperZombieGenerator esg = go.GetComponent<EndlessSniperZombieGenerator>();
                    esg.endlessZombieProfile = endlessZombieProfile;
                    esg.OnEventDone = OnEventDone;

                    esg.num = zombieNum;
                    string[] zombies = new string[zombieNum];

                    for (int i = 0; i < zombieNum; i++)
                    {
                        // Draws a point in the summed weights and picks a tier by cumulative
                        // range. At wave 100 a draw of 1.6 lands in tier 3, since 1.5 ≤ 1.6 < 1.7.
                        float rate = Random.Range(0.0f, totalRate);

                        if (rate < t1Rate)
                        {
                            zombies[i] = Const.t1[Random.Range(0, Const.t1.Length)];
                        }
                        else if (rate < (t1Rate + t2Rate))
                        {
                            zombies[i] = Const.t2[Random.Range(0, Const.t2.Length)];
                        }
                        else if (rate < (t1Rate + t2Rate + t3Rate))
                        {
                            zombies[i] = Const.t3[Random.Range(0, Const.t3.Length)];
                        }
                        else
                        {
                            zombies[i] = Const.t4[Random.Range(0, Const.t4.Length)];
                        }
                    }

                    esg.zombieList = zombies;
                    esg.deltaTime = zombieDeltaTime;
                    esg.activeSZEvent();
                }
                else
                {

                }
        }
        yield return null;
    }

    /// <summary>
    /// Kills less than 5 seconds apart extend the streak; otherwise it restarts at 1. Every 10th
    /// consecutive kill pays cash equal to the streak length, so 10, then 20, and so on.
    /// </summary>
    public void addKills(int sexp)
    {
        killZombieNum++;

        this.currentWaveKill ++;

        endlessSniperController.endlessSniperUIManager.OnUpdateKillNum(this.currentWaveSum - this.currentWaveKill, this.currentWaveSum);

        if (Time.time - lastCheckKillStreakTime < 5)
        {
            killStreak++;
            
        }
        else
        {
            killStreak = 1;
        }

        if (killStreak % 10 == 0)
        {
            addCash(killStreak);
        }
        lastCheckKillStreakTime = Time.time;
        GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.KILL_ZOMBIE);
    }

    /// <summary>
    /// Negative cash is clamped to 0, but the headshot is still counted and recorded.
    /// </summary>
    public void addHeadShot(int cash)
    {
        if (cash <= 0)
        {
            cash = 0;
        }
        headShotsNum++;
        headshotCashRewards += cash;
        GameSetting.GetInstance().addCash(cash);
        GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.HEADSHOT);
    }

    public void addShot()
    {
        totalShotsNum++;
    }

    /// <summary>
    /// Credits the player's balance immediately and also keeps a run total for the final reward.
    /// </summary>
    public void addCash(int cash)
    {
        cashRewards += cash;
        GameSetting.GetInstance().addCash(cash);
    }

    
    /// <summary>
    /// Serializable so its event list and timing can be set in the Inspector.
    /// </summary>
    [System.Serializable]
    public class State
    {
        public List<GameObject> eventList;
        public double deltaTime;
        public bool warningFrontWord;
        public bool warningAfterWord;
        public State()
        {
            eventList = new List<GameObject>();
        }
    }

    /// <summary>
    /// Runs once per run because isOver blocks any repeat and OnExit. Experience is 3*wave plus
    /// milestone experience, and endlessResource is the current wave's resource plus milestone
    /// resources. The score level loads after 3.5 s.
    /// </summary>
    public void OnMissionFailed() {
        if (endlessSniperController != null&&!isOver)
        {
            GameSetting.GetInstance().playerConfiguration.killZombieCount += killZombieNum;
            GameSetting.GetInstance().playerConfiguration.deaths++;
            GameSetting.GetInstance().playerConfiguration.shootHeadCount += headShotsNum;
            MissionReward mr = new MissionReward();
            mr.lostHP = endlessSniperController.getDamageReceiveRate();
            mr.isSuccess = false;
            mr.resource.gold = 0;
            mr.resource.cash = cashRewards;
            mr.headshots = headShotsNum;
            mr.kills = killZombieNum;
            mr.headshots = headShotsNum;
            mr.exp = waveExp + bestExp;
            mr.time = (int)(Time.time - startTime);
            mr.headshotCash = headshotCashRewards;
            mr.wave = wave;
            mr.endlessResource = waveResource + bestWaveResource;
            isOver = true;
            endlessSniperController.ShowFailEffect();
            LevelController.GetInstance().transmitObject = mr;
            StartCoroutine(LoadScoreLevelDelay(3.5f));
        }


    }

    /// <summary>
    /// Same totals as OnMissionFailed, including a counted death, but the score level loads without
    /// delay.
    /// </summary>
    public void OnExit()
    {
        if (endlessSniperController != null && !isOver)
        {
            GameSetting.GetInstance().playerConfiguration.killZombieCount += killZombieNum;
            GameSetting.GetInstance().playerConfiguration.deaths++;
            GameSetting.GetInstance().playerConfiguration.shootHeadCount += headShotsNum;
            MissionReward mr = new MissionReward();
            mr.lostHP = endlessSniperController.getDamageReceiveRate();
            mr.isSuccess = false;
            mr.resource.gold = 0;
            mr.resource.cash = cashRewards;
            mr.headshots = headShotsNum;
            mr.kills = killZombieNum;
            mr.headshots = headShotsNum;
            mr.exp = waveExp + bestExp;
            mr.time = (int)(Time.time - startTime);
            mr.headshotCash = headshotCashRewards;
            mr.wave = wave;
            mr.endlessResource = waveResource + bestWaveResource;
            isOver = true;
            endlessSniperController.ShowFailEffect();
            LevelController.GetInstance().transmitObject = mr;
            StartCoroutine(LoadScoreLevelDelay(0));
        }
    }

    /// <summary>
    /// Calls the controller's OnGameExit first, then loads the score level with a cleared stack.
    /// </summary>
    private IEnumerator LoadScoreLevelDelay(float time)
    {
        yield return new WaitForSeconds(time);

        endlessSniperController.OnGameExit();
        LevelController.GetInstance().loadLevelWithClearStack("endlessSniperScore");

    }
}
