using UnityEngine;

public class Camera2 : MonoBehaviour
{
    
    public GameObject player;
   
    //Adjust the position
    Vector3 offset = new Vector3(0, 1.5f, 0);
    
    
    // Update is called once per frame
    void Update()
    {
        //Position the camera so its following from behind the player
        transform.position = player.transform.position+ offset;
        // Copies the player's rotation too, so the view turns with the player instead of keeping a
        // fixed heading.
        transform.rotation = player.transform.rotation;
    }

    
}
