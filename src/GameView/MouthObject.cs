/*
 * Runs an endless blink on two eye objects while enabled: each eye waits 2 seconds, shrinks to
 * zero over 0.1 seconds, grows back to one over 0.1 seconds, then starts again.
 */
using UnityEngine;

public class MouthObject : MonoBehaviour
{
  public GameObject leftEye, rightEye, mouthObect;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  void OnMouseOver()
  {
    if (Input.GetMouseButtonDown(0))
    {
    }
    else if (Input.GetMouseButton(0))
    {
      
    }
  }

  void OnEnable()
  {
    playButtonAnimationRight();
    playButtonAnimationLeft();
  }

  /// <summary>
  /// Cancelling the LeanTween tweens stops both loops, and resetting the scale keeps a mid-blink
  /// disable from leaving the eyes shrunk when re-enabled.
  /// </summary>
  void OnDisable()
  {
    LeanTween.cancel(leftEye);
    LeanTween.cancel(rightEye);
    leftEye.transform.localScale = rightEye.transform.localScale = Vector3.one;
  }

  void OnMouseDown()
  {

    Debug.Log("Mouse Down");
  }

  private void reScaleObject()
  {
    
  }

  void playButtonAnimationRight()
  {
    LeanTween.scale(rightEye.gameObject, Vector3.zero, 0.1f).setDelay(2.0f).setOnComplete(() => {
      OnCompleteAnimationRight();
    });
  }
  void playButtonAnimationLeft()
  {
    LeanTween.scale(leftEye.gameObject, Vector3.zero, 0.1f).setDelay(2.0f).setOnComplete(() => {
      OnCompleteAnimationLeft();
    });
  }

  /// <summary>
  /// Chained as the completion callback, so each finished regrow schedules the next delayed shrink.
  /// </summary>
  public void OnCompleteAnimationRight()
  {
    LeanTween.scale(rightEye.gameObject, Vector3.one, 0.1f).setOnComplete(() => {
      playButtonAnimationRight();
    });
  }
  public void OnCompleteAnimationLeft()
  {
    LeanTween.scale(leftEye.gameObject, Vector3.one, 0.1f).setOnComplete(() => {
      playButtonAnimationLeft();
    });
  }

  void OnMouseDrag()
  {
   
  }
  

  void OnMouseUp()
  {

  }
}
