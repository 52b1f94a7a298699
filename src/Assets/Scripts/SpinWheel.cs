/*
 * Shows the stored hint and cheese counts, spins the wheel to a random slot and pays out that
 * slot's prize as particles that fly to a counter. Start spins once. spinWheelAgain first checks
 * connectivity with a real web request and then asks the ad manager for a reward video, while
 * OnAgainWeelCall spins again with fresh random values. A prize of 1 pays one hint. Any other
 * value pays that many cheese particles, and each particle adds one cheese when its tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class SpinWheel : MonoBehaviour
{
    /// <summary>
    /// Slot values in wheel order; the list's count sets the angle per slot.
    /// </summary>
    public List<int> prize;
    public List<AnimationCurve> animationCurves;

    public int totalCount;


    
    /// <summary>
    /// Spawn box for payout particles: the integer Random.Range excludes max, so x is -2 to 1, and
    /// ymin equal to ymax keeps y at 1.
    /// </summary>
    int xmax = 2;
    int xmin = -2;

    int ymax = 1;
    int ymin = 1;
   
    public GameObject particle;
    public GameObject hintParticle;
    public Transform cheeseTransform;
    public Transform objectTransform;
    public Transform hintTransform;
    public Text cheeseText;
    public Text hintText;
    int hint, cheese;

    bool spinning;
    float anglePerItem;
    int randomTime;
    int itemNumber;

    void OnEnable()
    {
        hint = ScriptableData.getInstance().tipRemain;
        hintText.text = hint + "";
        cheese = ScriptableData.getInstance().cheeseScore;
        cheeseText.text = cheese + "";
      
    }

    // Start is called before the first frame update
    void Start()
    {
        spinning = false;
        // For example, 8 prizes give 45 degrees per slot.
        anglePerItem = 360f / prize.Count;
        // Integer range excludes the upper bound, so the wheel makes 3 or 4 extra full turns.
        randomTime = Random.Range(3, 5);
        itemNumber = Random.Range(0, prize.Count);
        

        // Example: randomTime 3, itemNumber 2 and 45 degrees per slot give 1080 + 90 = 1170
        // degrees over 9 seconds.
        float maxAngle = (360 * randomTime) + (itemNumber * anglePerItem);
        StartCoroutine(SpinTheWheel(3 * randomTime, maxAngle));

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void spinWheelAgain()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.ButtonClick();
        }

        // Only an obviously offline device is caught here; otherwise a real request decides.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DynamicGridGenerator.instance.noInternetConnectionPanel.SetActive(true);
        }

        else
        {
            StartCoroutine(GetRequest("https://www.google.com/"));
        }
    }

    IEnumerator GetRequest(string uri)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            // Timeout in seconds, so a slow connection fails quickly.
            webRequest.timeout = 3;

            yield return webRequest.SendWebRequest();

            // Only network-level failures show the panel; any response that arrives leads to the
            // ad.
            if (webRequest.isNetworkError)
            {
                DynamicGridGenerator.instance.noInternetConnectionPanel.SetActive(true);
            }

            else
            {
                // Sets the reward key before showing the video.
                ADManager.instance.RewardStr = "DrawBonusVideoAgain";
                  ADManager.instance.ShowRewardAdVideo();

            }


        }
    }

    public void OnAgainWeelCall()
    {
        randomTime = Random.Range(3, 5);
        itemNumber = Random.Range(0, prize.Count);
        
        float maxAngle = (360 * randomTime) + (itemNumber * anglePerItem);
        StartCoroutine(SpinTheWheel(3 * randomTime, maxAngle));
    }

    IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        spinning = true;
        
        if (spinning == true)
        {
            if (AudioManager.Instance)
            {
                AudioManager.Instance.Hit();
            }
            float timer = 0.0f;
            float startAngle = transform.eulerAngles.z;
            // Makes the target relative to the current rotation, so the final angle equals the
            // absolute target and the landing slot depends only on itemNumber. Example: start 30
            // and target 1170 give a delta of 1140.
            maxAngle = maxAngle - startAngle;

            int animationCurveNumber = Random.Range(0, animationCurves.Count);

            Debug.Log("Animation Curve No. : " + animationCurveNumber);

            while (timer < time)
            {
                // The curve value at normalized time t/time scales the remaining rotation.
                float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
                transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
                timer += Time.deltaTime;
                yield return 0;

            }

           

            // Snaps to the exact target, because the loop ends on whichever frame passes the time
            // limit.
            transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
            spinning = false;
        }

        Debug.Log("Prize: " + prize[itemNumber]);


        if (spinning == false)
        {
            totalCount = prize[itemNumber];
            if (totalCount != 1)
            {
                for (var i = 0; i < totalCount; i++)
                {
                    // Prize 5 spawns five particles, and each one tweens for 1 second toward the
                    // cheese icon.
                    GameObject element = Instantiate(particle,objectTransform);
                    element.transform.position = new Vector3(Random.Range(xmin, xmax), Random.Range(ymin, ymax), 0);
                    element.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
                    
                    LeanTween.move(element, cheeseTransform,1f).setOnComplete(() =>
                    {
                        DestroyOnComplete(element);
                       
                    });
                    if (totalCount - 1 == i)
                    {
                        Debug.Log(totalCount - 1 + " " + i);
                    }
                }
            }
            else if (totalCount == 1)
            {
                for (var i = 0; i < totalCount; i++)
                {
                    GameObject element = Instantiate(hintParticle, objectTransform);
                    element.transform.position = new Vector3(Random.Range(xmin, xmax), Random.Range(ymin, ymax), 0);
                    element.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

                    LeanTween.move(element, hintTransform, 1f).setOnComplete(() =>
                    {
                        DestroyOnCompleteHint(element);
                       
                    });
                    if (totalCount - 1 == i)
                    {
                        Debug.Log(totalCount - 1 + " " + i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one cheese and then rereads the stored score, so the label shows whatever
    /// UpdateCheeseScore stored.
    /// </summary>
    private void DestroyOnComplete(GameObject obj)
    {
        DynamicGridGenerator.instance.UpdateCheeseScore(1);
        cheese = ScriptableData.getInstance().cheeseScore;
        cheeseText.text = cheese + "";
        Destroy(obj);
    }

    private void DestroyOnCompleteHint(GameObject obj)
    {
        // The increment reads and writes PlayerPrefs, so the hint is saved at once.
        ScriptableData.getInstance().tipRemain++;
        hint = ScriptableData.getInstance().tipRemain;
        hintText.text = hint + "";
        Destroy(obj);
    }
}
