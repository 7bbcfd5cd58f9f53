using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

using UnityEngine.SceneManagement;


public class SpawnManager : MonoBehaviour
{
    public TextMeshProUGUI waterCountText, woodCountText, gameOverText, dayText;
    public GameObject titleScreen, controlScreen;
    public GameObject thirdPerspText, firstPerspText;
    public GameObject camera1, camera3, miniCam;
    public GameObject sun, nightText, daylightText, playerLight;
    public Button restartButton;
    public GameObject scoreText;
    public bool isGameActive;
    public ParticleSystem newDayExplosion;
    public GameObject player;
    public GameObject powerupPrefab, enemyPrefab;
    public GameObject woodPrefab, waterPrefab;
    public GameObject[] dropPrefabs;
    public GameObject[] powerupPrefabList;
    public int woodAmt, waterAmt;
    public int resourceReq;
    public int dayNum;
    private float maxPRX = 19.26f;
    private float maxPRZ = 9.45f;
    private float maxNRX = -19.40f;
    private float maxNRZ = -9.45f;
    // Start is called before the first frame update
    void Start()
    {
        UpdateScore();
        

    }
 
    Vector3 GenerateSpawnPosition(){
        //Generates a random spawn position of all inside max and min variables
        float spawnPosX =UnityEngine.Random.Range(maxNRX,maxPRX);
        float spawnPosZ = UnityEngine.Random.Range(maxNRZ,maxPRZ);
        return new Vector3(spawnPosX, 0.5f, spawnPosZ);
    }
    Vector3 GenerateEnemySpawnPosition(){
        //Generates enemy spawn
        float spawnPosX =UnityEngine.Random.Range(maxNRX,maxPRX);
        
        // Enemy always spawns on the far z edge at 9.55, just outside the 9.45 drop range, at a
        // random x.
        return new Vector3(spawnPosX, 0.5f, 9.55f);
    }

    IEnumerator SpawnRandomDrop(){
        //Generates a random spawninterval and also generates the drop prefab for as long the game is active 
       float spawnInterval = UnityEngine.Random.Range(2.0f, 5.0f);

        // Checked only after each wait, so one more drop can spawn after the game ends.
        while(isGameActive){
           yield return new WaitForSeconds(spawnInterval);
            PickRandomDrop();
        }

    }

    IEnumerator PSpawn(){
        //Spawns the powerups in an interval of 15.0 seconds
        while(isGameActive){
           
            yield return new WaitForSeconds(15.0f);
            PowerupSpawn();

        }

    }
    void PickRandomDrop(){
        //Choose who out of the drop list gets picked to be spawned
        int index = UnityEngine.Random.Range(0, dropPrefabs.Length);
        Instantiate(dropPrefabs[index], GenerateSpawnPosition(), dropPrefabs[index].transform.rotation);
    }
    void PowerupSpawn(){
        //picks a random powerup from the list and spawns it in
        int index = UnityEngine.Random.Range(0, powerupPrefabList.Length);
        Instantiate(powerupPrefabList[index], GenerateSpawnPosition(), powerupPrefabList[index].transform.rotation);
    }

    public void RestartGame(){
        //allows the restart button to restart the game upon death
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void GameOver(){
        //ends the game
        gameOverText.gameObject.SetActive(true);
        restartButton.gameObject.SetActive(true);
        isGameActive = false;
    }

    public void NewDay(){
        //ends the day by resetting the inventory and regenerating the day
        woodAmt = player.GetComponent<PlayerController>().woodAmt;
        waterAmt= player.GetComponent<PlayerController>().waterAmt;
        // Both counts must meet the day's need, which is dayNum times 5: day 2 needs 10 wood and
        // 10 water.
        if(woodAmt >= resourceReq && waterAmt >= resourceReq){
            player.GetComponent<PlayerController>().waterAmt = 0;
            player.GetComponent<PlayerController>().woodAmt = 0;
            // Increment must come before UpdateScore, which derives the next requirement from
            // dayNum.
            dayNum++;
            UpdateScore();
            // A new day grants the player the timed powerup, so the enemy flees right after each
            // day starts.
            player.GetComponent<PlayerController>().Powerup();
            newDayExplosion.gameObject.SetActive(true);
            newDayExplosion.Play();
        }
        
    }
    public void StartGame(){
        //starts the game
        player.gameObject.SetActive(true);
        isGameActive = true;
        StartCoroutine(SpawnRandomDrop());
        StartCoroutine(PSpawn());
        titleScreen.gameObject.SetActive(false);
        Instantiate(enemyPrefab, GenerateEnemySpawnPosition(), enemyPrefab.transform.rotation);
        // Setting dayNum before UpdateScore makes the first requirement 5; at Start it is 0, so
        // the text shows 0 until the game begins.
        dayNum = 1;
        UpdateScore();
        scoreText.gameObject.SetActive(true);
        
        

        
    }
    public void UpdateScore(){
        //updates the text with the number that corresponds to the player inventory and creates the resource requirements
        resourceReq = dayNum*5;
        woodAmt = player.GetComponent<PlayerController>().woodAmt;
        waterAmt= player.GetComponent<PlayerController>().waterAmt;
        woodCountText.text = "Wood: "+ woodAmt + "/" + resourceReq;
        waterCountText.text = "Water: "+ waterAmt + "/" + resourceReq;
        dayText.text = "Day "+dayNum;

    }

    public void ControlScreen(){
        //moves the title screen with the control screen
        titleScreen.gameObject.SetActive(false);
        controlScreen.gameObject.SetActive(true);
    }
    public void HomeScreen(){
        //moves the title screen while deactivating the control screen
        titleScreen.gameObject.SetActive(true);
        controlScreen.gameObject.SetActive(false);
    }

    public void Perspective(){
        //allows you to switch perspectives by clicking the button
        if(firstPerspText.gameObject.activeInHierarchy){
           thirdPerspText.gameObject.SetActive(true);
           firstPerspText.gameObject.SetActive(false);
           camera3.gameObject.SetActive(true);
           miniCam.gameObject.SetActive(false);
           camera1.gameObject.SetActive(false);

        }
        else if(thirdPerspText.gameObject.activeInHierarchy){
            thirdPerspText.gameObject.SetActive(false);
            firstPerspText.gameObject.SetActive(true);
            camera1.gameObject.SetActive(true);
            // Minimap is shown only in first person alongside camera1.
            miniCam.gameObject.SetActive(true);
            camera3.gameObject.SetActive(false);
        }
    }
    public void DayNight(){
        //Allows you to switch your lighting by clicking the button
        if(sun.gameObject.activeInHierarchy){
            sun.gameObject.SetActive(false);
            daylightText.gameObject.SetActive(false);
            nightText.gameObject.SetActive(true);
            playerLight.gameObject.SetActive(true);

        }
        else if (!sun.gameObject.activeInHierarchy){
           
           sun.gameObject.SetActive(true);
           nightText.gameObject.SetActive(false);
           daylightText.gameObject.SetActive(true);
           playerLight.gameObject.SetActive(false);

        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
