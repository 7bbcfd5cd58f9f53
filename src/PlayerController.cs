using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 5.0f;
    private float powerupDuration = 5f;
    private float xBound = 20;
    private float zBound = 10;
    
    public int woodAmt;
    public int waterAmt;
    
    public GameObject camera1, camera3;
    public GameObject enemy;
    public SpawnManager spawnManager;
    
    public GameObject powerupIndicator, powerupIndicator1;
    public bool hasPowerup;
   
    public AudioClip dropPickupSound;
    public AudioClip powerupPickupSound;
    private AudioSource playerAudio;

    private Animator playerAnim;
    private Coroutine powerupCooldown, powerupCooldown1;
    // Start is called before the first frame update
    void Start()
    {
        spawnManager = GameObject.Find("Spawn Manager").GetComponent<SpawnManager>();
        playerAudio = GetComponent<AudioSource>();
        playerAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // Clamping runs before movement, so the position can sit outside the ±20 by ±10 bounds
        // until the next frame.
        RestrictPlayer();
        //this allows me to switch the asset depending on perspective
        if(spawnManager.isGameActive && camera3.gameObject.activeInHierarchy){
            MovePlayer3();
        }
        else if (spawnManager.isGameActive && camera1.gameObject.activeInHierarchy) {
            MovePlayer1();
        }
    }

    void MovePlayer3(){
        //allows the player to move
        
        float horizontalInput = Input.GetAxisRaw("Horizontal");
        float verticalInput = Input.GetAxisRaw("Vertical");
        Vector3 movement = new Vector3(horizontalInput, 0, verticalInput);
        // With no input the player keeps its heading.
        if (horizontalInput != 0 || verticalInput != 0) {
            transform.rotation = Quaternion.LookRotation(movement);
        }
        transform.Translate(movement * speed * Time.deltaTime, Space.World);
         //this controls the animationFloat and switches between them depending upon which move key is presssedd
        if (horizontalInput != 0 || verticalInput != 0) {
            playerAnim.SetFloat("Speed_f", 0.5f);
        }
        if (horizontalInput == 0 && verticalInput == 0) {
            playerAnim.SetFloat("Speed_f", 0);
        }
    }
     void MovePlayer1(){
        //allows you to move from first person perpective
        float horizontalInput = Input.GetAxisRaw("Horizontal");
        float verticalInput = Input.GetAxisRaw("Vertical");
        float rotationSpeed = 150.0f;
        

        // First person moves along the player's own forward axis and turns with the horizontal
        // axis at 150 degrees per second.
        transform.Translate(Vector3.forward * Time.deltaTime * speed * verticalInput);
        transform.Rotate(Vector3.up, Time.deltaTime * rotationSpeed * horizontalInput);

    }

    void RestrictPlayer(){
        //limits player to always be on the map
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
    private void OnCollisionEnter(Collision collision) {
        //Death state from collding with enemy that plays animation and stops the game

        if(collision.gameObject.CompareTag("Enemy")){
            playerAnim.SetBool("Death_b", true);
            // Game over only stops spawning and shows the restart UI; nothing here disables the
            // enemy.
            spawnManager.GameOver();
            
        }
        
    }
    
    IEnumerator PowerupCooldown(){
        //Disables the powerup after a certain amt of time
        yield return new WaitForSeconds(powerupDuration);
        hasPowerup = false;
        powerupIndicator.SetActive(false);
    }
    IEnumerator PowerupCooldown1(){
        //Disables the powerup after a certain amt of time
        yield return new WaitForSeconds(powerupDuration);
        // Resets to a fixed 5, so any Inspector speed is replaced after the first speed pickup
        // ends.
        speed = 5f;
        powerupIndicator1.SetActive(false);
    }
    private void OnTriggerEnter(Collider other) {
        //allows the powerups to be picked up
        if(other.gameObject.CompareTag("Powerup")){
            playerAudio.PlayOneShot(powerupPickupSound, 1.0f);
            Destroy(other.gameObject);
            // A pickup while one is active stops the earlier timer, so the flag lasts 5 seconds
            // from the latest pickup.
            Powerup();
        }
        //allows the powerups to be picked up
         if(other.gameObject.CompareTag("Powerup1")){
            playerAudio.PlayOneShot(powerupPickupSound, 1.0f);
            Destroy(other.gameObject);
            Powerup1();
        }
        //picks up the wood and water
        if(other.gameObject.CompareTag("Wood")){
            playerAudio.PlayOneShot(dropPickupSound, 1.0f);
            Destroy(other.gameObject);
            woodAmt++;
            spawnManager.UpdateScore();
        }
         if(other.gameObject.CompareTag("Water")){
            playerAudio.PlayOneShot(dropPickupSound, 1.0f);
            Destroy(other.gameObject);
            waterAmt++;
            spawnManager.UpdateScore();
        }
        //moves the day on to the next day and regenerates it
        if(other.gameObject.CompareTag("House")){
            // Entering the house is accepted every time, but SpawnManager only starts a new day
            // when both counts meet the requirement.
            spawnManager.NewDay();
        }
    }

    public void Powerup(){
        //Powerup buff
        //Changes class var
        hasPowerup = true;
        powerupIndicator.SetActive(true);
        if(powerupCooldown != null) StopCoroutine(powerupCooldown);
        powerupCooldown = StartCoroutine(PowerupCooldown());
    }
    public void Powerup1(){
        //Powerup debuff
        //Changes class var
        speed = 15f;
        powerupIndicator1.SetActive(true);
        if(powerupCooldown1 != null) StopCoroutine(powerupCooldown1);
        powerupCooldown1 = StartCoroutine(PowerupCooldown1());
    }
    
    



}
