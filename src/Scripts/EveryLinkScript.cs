/*
 * Tweens this object's color over 0.3 seconds to match a numeric state: white for 0, the shared
 * current color for 1, and red for 2, which also sets the shared fail flag.
 */
using UnityEngine;

public class EveryLinkScript : MonoBehaviour
{
    public int state = 0;
    private SpriteRenderer image;
    void Start()
    {
        image = GetComponent<SpriteRenderer>();
    }

    //state = 0 no +, blick
    //state = 1 green, passed
    //state = 2 red, failed
    public void changeState(int newState)
    {
        // The state is stored even when it is outside 0 to 2, but then no tween starts.
        state = newState;

        switch(state)
        {
            case 0:
                LeanTween.color(gameObject, new Color(1f, 1f, 1f, 1f), 0.3f);
                break;
            case 1:
                LeanTween.color(gameObject, ScriptableData.getInstance().currentColor, 0.3f);
                break;
            case 2:
                // Setting the fail flag here means states 0 and 1 never clear it.
                ScriptableData.getInstance().isFail = true;
                
                LeanTween.color(gameObject, new Color(1f, 0f, 0f, 1f), 0.3f);
                break;
        }
    }
}
