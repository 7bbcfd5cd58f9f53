using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private float xBound = 20;
    private float zBound = 10;
    private Rigidbody enemyRb;
    public float speed = 5.0f;
    public int day;
    
    public GameObject player, powerupIndicator1;
    public SpawnManager spawnManager;
    private AudioSource enemyAudio;
    public AudioClip powerupPickupSound;
    private float powerupDuration = 10f;
    public bool playerPowerup;
    private Coroutine powerupCooldown, powerupCooldown1;
    // Start is called before the first frame update
    void Start()
    {
        day = 1;
        enemyRb = GetComponent<Rigidbody>();
        player = GameObject.Find("Player");
        spawnManager = GameObject.Find("Spawn Manager").GetComponent<SpawnManager>();
        enemyAudio = GetComponent<AudioSource>();

    }

    // FixedUpdate is called once per physics step, so the force does not grow with the frame rate
    void FixedUpdate()
    {
        RunAway();
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping runs after the force is added, so the enemy is pulled back inside the same ±20
        // by ±10 area as the player.
        RestrictEnemy();
        
    }

    void RestrictEnemy(){
        //Restricts the enemy from going outside of the map
        if(transform.position.x < -xBound){
            transform.position = new Vector3(-xBound, transform.position.y, transform.position.z);
        }
        if(transform.position.x > xBound){
            transform.position = new Vector3(xBound, transform.position.y, transform.position.z);
        }
        if(transform.position.z < -zBound){
            transform.position = new Vector3(transform.position.x, transform.position.y, -zBound);
        }
        if(transform.position.z > zBound){
            transform.position = new Vector3(transform.position.x, transform.position.y, zBound);
        }
    }
    void RunAway(){
        day = spawnManager.dayNum;
        Vector3 lookDirection = (player.transform.position - transform.position).normalized;
        // Read every frame, so the enemy flips between chasing and fleeing the moment the player's
        // flag changes.
        playerPowerup = player.GetComponent<PlayerController>().hasPowerup;
        if(playerPowerup == false){
            // Chase force grows with day: day 1 gives 5 + 4 = 9, day 3 gives 5 + 12 = 17.
            enemyRb.AddForce(lookDirection * (speed+(day*4)));
            
        }
        if(playerPowerup){
            // While the player is powered up the force points away from them, with a smaller day
            // bonus: day 2 gives 5 + 1 = 6.
            enemyRb.AddForce(-lookDirection * (speed+(day*0.5f)));
            
        }
        //The enemy will accelerate faster towards the player the as the day goes by  
        //Increases by 4 every day

        //If they have the powerup the enemy will run away from them instead
        //Increases by 0.5f every day
        
    }
    private void OnTriggerEnter(Collider other) {
        //checks to see if the enemy rolls over the power
        if(other.gameObject.CompareTag("Powerup")){
            enemyAudio.PlayOneShot(powerupPickupSound, 1.0f);
            Destroy(other.gameObject);
            Powerup();
        }
         if(other.gameObject.CompareTag("Powerup1")){
            enemyAudio.PlayOneShot(powerupPickupSound, 1.0f);
            Destroy(other.gameObject);
            Powerup1();
        }
    }

    public void Powerup(){
        //Changes class var
        transform.localScale = new Vector3(5, 5, 5);
        if(powerupCooldown != null) StopCoroutine(powerupCooldown);
        powerupCooldown = StartCoroutine(PowerupCooldown());
    }

    public void Powerup1(){
        //Changes class var
        speed = 15f;
        powerupIndicator1.SetActive(true);
        if(powerupCooldown1 != null) StopCoroutine(powerupCooldown1);
        powerupCooldown1 = StartCoroutine(PowerupCooldown1());
    }
   
    /// <summary>
    /// A pickup during the effect stops the earlier timer, so the effect lasts from the latest one.
    /// </summary>
    IEnumerator PowerupCooldown(){
        //Shrinks the enemy back after a certain amt of time
        yield return new WaitForSeconds(powerupDuration);
        transform.localScale = new Vector3(2, 2, 2);
        
    }
    IEnumerator PowerupCooldown1(){
        //Resets the enemy speed after a certain amt of time
        yield return new WaitForSeconds(powerupDuration);
        speed = 5f;
        powerupIndicator1.SetActive(false);
        
    }
    
}
