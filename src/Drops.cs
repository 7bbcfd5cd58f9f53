using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Drops : MonoBehaviour
{
    private float disappearTime = 10f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(MakeNotLive());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each drop removes itself after disappearTime seconds whether or not it was collected.
    /// </summary>
    IEnumerator MakeNotLive(){
           // Destroying the object first also stops this coroutine, so a drop picked up early
           // never reaches Destroy twice.
           yield return new WaitForSeconds(disappearTime);
            Destroy(gameObject);
        }
    
}
