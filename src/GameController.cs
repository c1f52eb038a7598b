/*
 * Runs the simulation session: it streams groups of Unity scenes in and out additively, pauses
 * through the time scale, samples frame rate and switches language on function keys. Callers queue
 * work with LoadScene or UnloadScene, passing a name list or a place whose table row supplies the
 * names. Update then starts one asynchronous load or unload at a time, tracking started scenes in
 * sceneNameList so repeats are skipped. Loading a place can also force the player's car to stop
 * until its scenes are in.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public HelpScreenController helpScreen;
    public ScorePanelController scoresScreen;

    [SerializeField]
	protected bool debug;
    [SerializeField]
	protected PlayerController playerController;
    [SerializeField]
	protected Slider progressSlider;
    [SerializeField]
	protected Canvas sceneLoadMessagePanel;

    [SerializeField]
    protected ScoreEventSequence[] _scoreEventSequenceList;
    public ScoreEventSequence[] scoreEventSequenceList
    {
        get { return _scoreEventSequenceList; }
    }

    public float renderingSpeed;
    public float RenderingSpeed
    {
        get { return renderingSpeed; }
    }
    const float RENDERING_SPEED_UPDATE_RATE = 10;

    bool gamePaused = false;
    /// <summary>
    /// isSceneLoaded false means a load list is still being worked through; isSceneUnloaded false
    /// means the same for an unload list.
    /// </summary>
    bool isSceneLoaded = false;
    bool isSceneUnloaded = true;
    bool isPlayerForcedToStop = false;

    /// <summary>
    /// Set in Start; GetGameController returns null until that has run.
    /// </summary>
    static GameController gameController;

    //*******************************************
    //Session Scene is always loaded first
    //*******************************************
    string[] initialSceneNameList = new string[] { };

    //*******************************************
    //Scenes to load for each place
    //*******************************************
    string[][] sceneToLoadListList = new string[][] {
        new string[] { "Sim2_H2", "Sim2_H2V3_01", "Sim2_H2V3_02", "Sim2_H2V6", "Sim2_H3V3_01", "Sim2_V3_02", "Sim2_H2V5" },
        new string[] { "Sim2_V5", "Sim2_H3", "Sim2_H3V3_02", "Sim2_H3V5", "Sim2_H3V6", "Sim2_H4", "Sim2_H4V5", "Sim2_H4V3" },
        new string[] { "Sim2_H3V3_03", "Sim2_RathausSquare", "Sim2_H4V2", "Sim2_H4V3" },
        new string[] { "Sim2_H1V2_01", "Sim2_H2V3_01", "Sim2_V3_01" },
		new string[] { "Sim2_H1V1" },
		new string[] { "Sim2_H1V6" },
		new string[] { "Sim2_H3V3_01" },
		new string[] { "Sim2_H2V3_01" },
		new string[] { "Sim2_V3_01", "Sim2_V3_02" },
		new string[] { "Sim2_H3" },
		new string[] { "Sim2_H3V3_02" },
		new string[] { "Sim2_H3V3_02", "Sim2_H3V3_03", "Sim2_H3", "Sim2_H3V5", "Sim2_H3V6", "Sim2_H4V3", "Sim2_RathausSquare", "Sim2_H4V2" },
		new string[] { "Sim2_H2V3_02" },
		new string[] { "Sim2_RathausSquare" },
		new string[] { "Sim2_H4V2" },
		new string[] { "Sim2_H3V5" },
		new string[] { "Sim2_H3V6" },
		new string[] { "Sim2_H4" },
		new string[] { "Sim2_H4V5" },
		new string[] { "Sim2_H4V3" },
		new string[] { "Sim2_H2" },
		new string[] { "Sim2_H1V2_01" },
		new string[] { "Sim2_H3V3_03" },
		new string[] { "Sim2_H3V3_03", "Sim2_H4V3", "Sim2_H4", "Sim2_H4V5" },
		new string[] { "Sim2_H3V3_02", "Sim2_V5", "Sim2_H2V5", "Sim2_H3V5", "Sim2_H3V6" },
		new string[] { "Sim2_H3", "Sim2_H3V3_01", "Sim2_H3V6" },
		new string[] { "Sim2_H2", "Sim2_H1V2_01", "Sim2_H2V3_01", "Sim2_H2V3_02", "Sim2_H2V6" },
		new string[] { "Sim2_V3_01", "Sim2_V3_02", "Sim2_H3V3_01" },
		new string[] { "Sim2_H2V5", "Sim2_H4V5", "Sim2_V5" },
		new string[] { "Sim2_H5V1" },
		new string[] { "Sim2_H3V3_03", "Sim2_H4V3", "Sim2_RathausSquare", "Sim2_H4V2" },
		new string[] { "Sim2_H3V3_01", "Sim2_H3V3_02", "Sim2_H3V3_03", "Sim2_H3", "Sim2_H3V5", "Sim2_H3V6" },
		new string[] { "Sim2_H4", "Sim2_H4V5" },
		new string[] { "Sim2_H2", "Sim2_H2V3_02", "Sim2_H2V6", "Sim2_H3V3_01", "Sim2_V3_02", "Sim2_H2V5", "Sim2_V3_01", "Sim2_V3_02", "Sim2_H2V3_01" }
	};

    //*******************************************
    //Scenes to unload for each place
    //*******************************************
    string[][] sceneToUnloadListList = new string[][] {
        new string[] { "Sim2_H4V2", "Sim2_RathausSquare" },
        new string[] { "Sim2_H1V2_01", "Sim2_H2", "Sim2_H2V6", "Sim2_H2V3_02" },
        new string[] { "Sim2_H2V5", "Sim2_H3V5", "Sim2_H3V6", "Sim2_V5" },
        new string[] { "Sim1Part8" },
		new string[] { "Sim2_H1V1" },
		new string[] { "Sim2_H1V6" },
		new string[] { "Sim2_H3V3_01" },
		new string[] { "Sim2_H2V3_01" },
		new string[] { "Sim2_V3_01", "Sim2_V3_02" },
		new string[] { "Sim2_H3" },
		new string[] { "Sim2_H3V3_02" },
		new string[] { "Sim2_H1V2_01", "Sim2_H2", "Sim2_H2V6", "Sim2_H2V5" },
		new string[] { "Sim2_H2V3_02" },
		new string[] { "Sim2_RathausSquare" },
		new string[] { "Sim2_H4V2" },
		new string[] { "Sim2_H3V5" },
		new string[] { "Sim2_H3V6" },
		new string[] { "Sim2_H4" },
		new string[] { "Sim2_H4V5" },
		new string[] { "Sim2_H4V3" },
		new string[] { "Sim2_H2" },
		new string[] { "Sim2_H1V2_01" },
		new string[] { "Sim2_H3V3_03" },
		new string[] { "Sim2_H2", "Sim2_H2V3_01", "Sim2_H2V3_02", "Sim2_H2V5", "Sim2_H2V6" },
		new string[]{ },
		new string[] { "Sim2_RathausSquare", "Sim2_H4V3", "Sim2_H4V2", "Sim2_H4", "Sim2_H3V3_03" },
		new string[] { "Sim2_H3", "Sim2_H3V3_01", "Sim2_H3V3_02", "Sim2_H3V6" },
		new string[] { "Sim2_V5", "Sim2_H4V5", "Sim2_H3V5" },
		new string[] { "Sim2_RathausSquare", "Sim2_H4V2", "Sim2_H3V3_03", "Sim2_H4V3" },
		new string[] { "Sim2_H5V1" },
		new string[] { "Sim2_H2V5", "Sim2_H4V5", "Sim2_V5" },
		new string[] { "Sim2_RathausSquare", "Sim2_H4V2", "Sim2_H4V5", "Sim2_H4" },
		new string[] { "Sim2_H3V6", "Sim2_H3V5" },
		new string[] { "Sim2_H4V3", "Sim2_RathausSquare", "Sim2_H4V2" }
	};

    public static GameController GetGameController()
    {
        return gameController;
    }

    //**************************************
    //Private Fields
    //**************************************
    AsyncOperation asyncOperation;
    /// <summary>
    /// Position in the current load list; -1 means the next Update begins at the first entry and
    /// records loadTime. unloadedSceneNameIdx does the same for unloading.
    /// </summary>
    int loadedSceneNameIdx = -1;
    int unloadedSceneNameIdx = -1;
    float loadTime;
    string[] loadSceneNameList;
    bool initialSceneLoaded = false;
    string[] unloadSceneNameList;
    /// <summary>
    /// Scenes this controller has started loading and not yet unloaded; a name is added when its
    /// load begins, not when it finishes.
    /// </summary>
    List<string> sceneNameList;

    /// <summary>
    /// Runs only when no Config.dat exists, so any saved file takes precedence. The first argument
    /// after the executable path must equal a name in Config.languageNameList exactly; "French"
    /// matches index 1 and saves (Language)1, and no match writes nothing.
    /// </summary>
    public static void CheckCommandLineArgs()
    {
        if (!Config.DataFileExist()) {
            string[] commandLineArgs = Environment.GetCommandLineArgs();

            if (commandLineArgs.Length > 1) {
                for (int i = 0; i < Config.languageNameList.Length; ++ i) {
                    if (Config.languageNameList[i].Equals(commandLineArgs[1])) {
                        Config.SetLanguage((Language)i);

                        Config.Save(); //As soon as we know the region parameter, we save it in the data file

                        break;
                    }
                }
            }
        }
    }

    void HandleKeyPressEvents()
    {
        // Enum.GetValues yields each Language value and its integer picks the key, so value 2
        // reads F7. Pressing the current language's key changes nothing and saves nothing.
        foreach (Language lang in Enum.GetValues(typeof(Language)))
            if (Input.GetKeyDown(Config.langSelectionKeyList[(int)lang]))
                if (Config.GetLanguage() != lang) {
                    Config.SetLanguage(lang);

                    Config.Save();

                    TutorController.GetTutor().ReplayCurrentMessage(); //display the current tutor message in the new language
                }
    }

    void OnApplicationQuit()
    {
    }

    void OnGUI()
    {
    }

    // Use this for initialization
    void Start()
    {
        gameController = this;

        sceneNameList = new List<string>(initialSceneNameList.Length);

        loadSceneNameList = initialSceneNameList;
        isSceneLoaded = true;

        ScoreEventLogger.logger.gameController = this;

        StartCoroutine(CalcFPS());
    }

    // Update is called once per frame
    void Update()
    {
        HandleKeyPressEvents();

        // One scene at a time: the next load or unload starts once the last one is done, and
        // loading comes before unloading.
        if (asyncOperation == null || asyncOperation.isDone) {
            // Loading has priority: a queued unload waits until isSceneLoaded turns true.
            if (!isSceneLoaded) {
                if (loadedSceneNameIdx == -1)
                    loadTime = Time.time;

                // sceneNameList holds the scenes loaded so far; those are skipped.
                do
                    ++ loadedSceneNameIdx;
                while (loadedSceneNameIdx < loadSceneNameList.Length && sceneNameList.Contains(loadSceneNameList[loadedSceneNameIdx]));

                // Progress is the fraction of entries already passed: with 4 entries, starting
                // index 2 shows 0.5. The name joins sceneNameList before its load finishes, so a
                // name repeated in a list, as Sim2_V3_02 in the last load row, loads once.
                if (loadedSceneNameIdx < loadSceneNameList.Length) {
                    progressSlider.value = (float)loadedSceneNameIdx / loadSceneNameList.Length;
                    sceneNameList.Add(loadSceneNameList[loadedSceneNameIdx]);
                    asyncOperation = SceneManager.LoadSceneAsync(loadSceneNameList[loadedSceneNameIdx], LoadSceneMode.Additive);
                }
                else {
                    // End of the list: the bar reads full, the loading panel hides, and
                    // isSceneLoaded true lets a queued unload proceed and a forced stop end.
                    progressSlider.value = 1f;
                    sceneLoadMessagePanel.enabled = false;
                    isSceneLoaded = true;

                    if (debug)
                        Debug.Log("Scenes loaded in " + (Time.time - loadTime) + " s");
                }
            }
            else if (!isSceneUnloaded) {
                // Skips names missing from sceneNameList, so a scene this controller never loaded,
                // or already removed, gets no unload request.
                do
                    ++ unloadedSceneNameIdx;
                while (unloadedSceneNameIdx < unloadSceneNameList.Length && !sceneNameList.Contains(unloadSceneNameList[unloadedSceneNameIdx]));

                if (unloadedSceneNameIdx < unloadSceneNameList.Length) {
                    sceneNameList.Remove(unloadSceneNameList[unloadedSceneNameIdx]);
                    asyncOperation = SceneManager.UnloadSceneAsync(unloadSceneNameList[unloadedSceneNameIdx]);
                }
                else
                    isSceneUnloaded = true;
            }
        }

        // A forced stop lasts until both hold: the queued scenes are loaded and the car stands
        // still; only then may the car move again.
        if (isPlayerForcedToStop && isSceneLoaded && playerController.GetMotion() == Motion.STANDING) {
            playerController.EnableMovingAfterForcedStop();
            isPlayerForcedToStop = false;
        }
    }

    public void FinishGame()
    {
        scoresScreen.DisableWeiterButton();
        scoresScreen.Show();
    }

    public bool IsGamePaused()
    {
        return gamePaused;
    }

    /// <summary>
    /// Queues an explicit list, replacing any list still in progress and restarting at index 0.
    /// Unlike the place overload, it leaves the progress bar and loading panel alone and never
    /// stops the car.
    /// </summary>
    public void LoadScene(string[] sceneList, bool forceToStop)
    {
        isSceneLoaded = false;

        loadedSceneNameIdx = -1;

        loadSceneNameList = sceneList;
    }

    /// <summary>
    /// Uses the place's integer value as the row in sceneToLoadListList, as UnloadScene does in
    /// sceneToUnloadListList. If every scene in the row is already loaded, nothing is queued and
    /// the car is not stopped; otherwise the whole row is queued and Update skips the scenes
    /// already present.
    /// </summary>
    public void LoadScene(SceneLoadPlace place, bool forceToStop)
    {
        int placeIdx = (int)place;

        bool isLoaded = true;

        foreach (string sceneNameToLoad in sceneToLoadListList[placeIdx]) {
            Scene scene = SceneManager.GetSceneByName(sceneNameToLoad);

            if (!scene.isLoaded) {
                isLoaded = false;
                break;
            }
        }

        if (!isLoaded) {
			// If the car is moving and a stop is demanded, it is stopped as well; Update releases
			// it once it stands and the load is done.
			if (playerController.GetMotion () != Motion.STANDING && forceToStop) {
				playerController.ForceStop ();
				isPlayerForcedToStop = true;
			}

			isSceneLoaded = false;

			loadedSceneNameIdx = -1;

			loadSceneNameList = sceneToLoadListList [placeIdx];

			// The bar starts at zero and the loading panel shows until Update reaches the end of
			// the list.
			progressSlider.value = 0f;
			sceneLoadMessagePanel.enabled = true;
        }
    }

    public void OnScoreEvent(ScoreEventSequenceType eventSequenceType, ScoreEvent scoreEvent)
    {
    }

    /// <summary>
    /// A time scale of 0 stops scaled time, so Time.deltaTime reads 0 while paused, but Update
    /// keeps running key handling and scene streaming.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0f;

        gamePaused = true;
    }

    /// <summary>
    /// Sets the scale to exactly 1, not to whatever it was before PauseGame.
    /// </summary>
    public void ResumeGame()
    {
        Time.timeScale = 1.0f;

        gamePaused = false;
    }

    /// <summary>
    /// Queues names for unloading; the work waits for any pending load to finish, and only names
    /// found in sceneNameList are unloaded.
    /// </summary>
    public void UnloadScene(string[] sceneList)
    {
        isSceneUnloaded = false;

        unloadedSceneNameIdx = -1;

        unloadSceneNameList = sceneList;
    }

    /// <summary>
    /// Same row index as the load table for the same place. An empty row, like the 25th, makes the
    /// next Update with no load pending mark unloading finished at once.
    /// </summary>
    public void UnloadScene(SceneLoadPlace place)
    {
        int placeIdx = (int)place;

        isSceneUnloaded = false;

        unloadedSceneNameIdx = -1;

        unloadSceneNameList = sceneToUnloadListList[placeIdx];
    }

    /// <summary>
    /// Frames and scaled seconds accumulate until more than 0.1 s (1/RENDERING_SPEED_UPDATE_RATE)
    /// has passed; renderingSpeed then becomes their ratio and both reset. For example, 7 frames
    /// over 0.112 s gives 62.5.
    /// </summary>
    IEnumerator CalcFPS()
    {
        float frameCount = 0f;
        float deltaTime = 0f;

        while (true) {
            frameCount += 1f;
            deltaTime += Time.deltaTime;

            if (deltaTime > 1f / RENDERING_SPEED_UPDATE_RATE) {
                renderingSpeed = frameCount / deltaTime;

                frameCount = 0f;
                deltaTime = 0f;
            }

            yield return null;
        }
    }
}
