using UnityEngine;

public class House : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other) {
        //Allows the player to collect the drops from the door of their house
        if(other.gameObject.CompareTag("Powerup")){
            // The house removes any drop or powerup touching it, so nothing stays spawned on the
            // doorstep.
            Destroy(other.gameObject);
        }
        if(other.gameObject.CompareTag("Wood")){
            Destroy(other.gameObject);
        }
         if(other.gameObject.CompareTag("Water")){
            Destroy(other.gameObject);
        }
    }
}
