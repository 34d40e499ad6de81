using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class GameController : MonoBehaviour {
 

    public static int waveIndexCounter;        // counter to change waveLocation
    public static int enemyDeathCounter = 0;   // counter for dead enemies 
    public static int enemiesShouldDie ;       // enemies must be dead to stop the game
    public static float playerHealthBarWidth;  // progress bar width when enemy hits the player

    GameObject[] enemiesPackToLoad;            // array of enemies to generate
    int enemiesGenerated=0;                    // number of enemies in the current generation
    int generatedInThisWave;                   // number of enemies in the current wave

    public static bool isFromGamePlay;         // boolean to know whether you are coming from game play or not

    int getRandomeNumber;                      // accepted random number to create the enemy
    public static bool addScore;               // boolean to know whether to add score
    int score;                                 // counter for score

    public GameObject player;                  // the player
    public GameObject[] playerPosition;        // array of players positions
    public GameObject[] enemyPackToInstantiate01; // array of enemies to generate in case 01
    public GameObject[] enemyPackToInstantiate02; // array of enemies to generate in case 02
    GameObject[] spawnThisEnemyPack;              // spawned enemies array
    bool missionEnding;                           // a result coroutine has started
    

    void Awake()
    {
        // enable the PlayerPrefs that are not set yet, keeping the player's settings
        if (!PlayerPrefs.HasKey("music")) PlayerPrefs.SetInt("music", 1);
        if (!PlayerPrefs.HasKey("soundfx")) PlayerPrefs.SetInt("soundfx", 1);

        if (!PlayerPrefs.HasKey("MapOn")) PlayerPrefs.SetInt("MapOn", 1);
        if (!PlayerPrefs.HasKey("enableSound")) PlayerPrefs.SetInt("enableSound", 1);
        if (!PlayerPrefs.HasKey("SoundVolume")) PlayerPrefs.SetFloat("SoundVolume", 1);

        // enable and disable the radar map
        if(PlayerPrefs.GetInt("MapOn") == 0)
        {
            GameObject.Find("RadarCameraMasked").SetActive(false);
        }
        else
        {
            GameObject.Find("RadarCameraMasked").SetActive(true);
        }
        
    }

    // Use this for initialization
    void Start () {

        // init all static counters
        enemyDeathCounter = 0;        
        waveIndexCounter = 0;
        enemiesGenerated = 0;
        generatedInThisWave = 0;
        addScore = false;

        // define enemies should die with the current level
        enemiesShouldDie = PlayerPrefs.GetInt("currentLevel") == 1? 6 : 6 +2 * (PlayerPrefs.GetInt("currentLevel")-1);
        // Full health bar width; the mission fails once it drops to 2 or less.
        playerHealthBarWidth = 250.0f;
        
        // Even levels spawn from pack 02 and odd levels from pack 01.
        if(PlayerPrefs.GetInt("currentLevel") % 2 == 0)
        {
            spawnThisEnemyPack = enemyPackToInstantiate02;
        }
        else
        {
            spawnThisEnemyPack = enemyPackToInstantiate01;
        }

        // Init the enemies Array
        spawnEnemies(spawnThisEnemyPack);


        // Tells the results screen to switch to the menu background music.
        isFromGamePlay = true;
        // Levels above 11 reuse the positions from the start of the array, so level 12 uses index
        // 1. Levels up to 11 need playerPosition to hold at least 11 entries.
        if(PlayerPrefs.GetInt("currentLevel") - 1 >10)
        {
            player.transform.position = playerPosition[PlayerPrefs.GetInt("currentLevel") - 11].transform.position;
        }
        else
        {
            player.transform.position = playerPosition[PlayerPrefs.GetInt("currentLevel") - 1].transform.position;
        }

        // The position markers are removed only after the player has been placed on one.
        Invoke("destroyPositionsAfterAllocation", 5.0f);

        GameObject.Find("EnemiesCountLabel").GetComponent<UILabel>().text = enemyDeathCounter.ToString() + " / " + enemiesShouldDie.ToString();

    }

    void destroyPositionsAfterAllocation()
    {
        foreach(GameObject obj in playerPosition)
        {
            Destroy(obj);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // GC every 30 frames
        if (Time.frameCount % 30 == 0)
            GC.Collect();

        // start the wait coroutine if the player has been defeated
        if (playerHealthBarWidth <= 2 && !missionEnding)
        {
            missionEnding = true;
            // Only the first result that holds starts its coroutine, and the result flags are set
            // 2 seconds after that frame.
            StartCoroutine(waitforfailed());
        }
        
        // start the wait coroutine when the player killed all the enemies
        if (enemyDeathCounter >= enemiesShouldDie && !missionEnding)
        {
            missionEnding = true;
            StartCoroutine(waitforsuccess());
        }

        // generate the next wave
        if (waveIndexCounter == 13)
        {
            waveIndexCounter = 0;

            spawnEnemies(spawnThisEnemyPack);
        }
    }


    IEnumerator waitforfailed()
    {
        
        yield return new WaitForSeconds(2);

        GUI_Controller.resume = false;
        GUI_Controller.missionfailed = true;
        GUI_Controller.missionSuccess = false;
    }


    IEnumerator waitforsuccess()
    {

        yield return new WaitForSeconds(2);

        GUI_Controller.resume = false;
        GUI_Controller.missionfailed = false;
        GUI_Controller.missionSuccess = true;
    }

    // update enemies model counter
    public static void updateEnemiesCount()
    {
        // The label is refreshed only while the game is not paused or ended.
        if (GUI_Controller.resume)
        {
            GameObject.Find("EnemiesCountLabel").GetComponent<UILabel>().text = enemyDeathCounter.ToString() + " / " + enemiesShouldDie.ToString();
        }
    }

    // update player model health bar
    public static void updatePlayerHealthBar()
    {
        if (GUI_Controller.resume)
        {
            GameObject.Find("PlayerHealthBar").GetComponent<UISprite>().width = (int)playerHealthBarWidth;
        }
    }

    // enemies spawner method
    void spawnEnemies(GameObject[] enemies)
    {
        // Spawns at most the enemies still owed for the level. With 6 required and a pack of 4,
        // the first wave spawns 4 and the second spawns 2. An empty pack spawns nothing and leaves
        // the totals unchanged.
        for(int j =0; j< enemies.Length;j++)
        {
            if (j + 1 <= enemiesShouldDie - enemiesGenerated){

                Instantiate(enemies[j]);
                generatedInThisWave ++;
            }
            if(j+1 == enemies.Length) 
            {
                // The wave total is added to the level total only after the last slot of the pack.
                enemiesGenerated = enemiesGenerated + generatedInThisWave;
                generatedInThisWave = 0;
            }
        }
    }
}
