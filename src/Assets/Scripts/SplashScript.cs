/*
 * Plays a video on Start, then loads the scene at build index 1 once the clip's length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class SplashScript : MonoBehaviour
{
    public VideoPlayer vp;

    // Start is called before the first frame update
    void Start()
    {
       
        vp.Play();
        StartCoroutine(WaitForLoadScene());
    }

    IEnumerator WaitForLoadScene()
    {
        // Timing counts from Start, so a 4.5-second clip loads the scene 4.5 seconds later.
        yield return new WaitForSeconds((float)vp.clip.length);
        Application.LoadLevel(1);
    }


   
}
