using UnityEngine;

public class MiniCam : MonoBehaviour
{
    public GameObject player;
    Vector3 offset = new Vector3(0,20,0);
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only position follows; rotation stays as placed, so the view stays top-down 20 units
        // above the player.
        transform.position = player.transform.position + offset;
        
    }
}
