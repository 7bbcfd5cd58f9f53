using UnityEngine;

public class Sound : MonoBehaviour
{
    private AudioSource buttonAudio;
    public AudioClip buttonPressSound;
    // Start is called before the first frame update
    void Start()
    {
        buttonAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Sound included with all buttons
    public void ButtonPress(){
        // Each press plays over any earlier sound, since PlayOneShot does not stop clips already
        // playing.
        buttonAudio.PlayOneShot(buttonPressSound, 1.0f);
    }
}
