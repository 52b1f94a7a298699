/*
 * Drives a prize wheel: SpinBtnClick picks a random prize index and turn count, the SpinTheWheel
 * coroutine animates the wheel along a random curve, and the prize is then paid into PlayerPrefs
 * counters that Update copies into the two texts each frame. The spinning flag blocks overlapping
 * spins, and SpinAgainBtn stays disabled until 1.2 seconds after the wheel stops. prize and
 * AllRewardObj share one index, so AllRewardObj needs at least as many entries as prize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;

public class SpinManagerScript : MonoBehaviour
{
    public GameObject SpinPanel, Fortunewheel;
    public Text TopTipsText, TopFruitCoinText;

    public List<GameObject> AllRewardObj;

    public List<int> prize;

    public List<AnimationCurve> animationCurves;

    private bool spinning;

    private float anglePerItem;

    private int randomTime;
    private int itemNumber;

    public Button SpinAgainBtn;
    int fruitdecrease;

    // Start is called before the first frame update
    void Start()
    {
        spinning = false;
        // prize must be non-empty; with 8 prizes each slot spans 45 degrees.
        anglePerItem = 360f / prize.Count;
    }

    // Update is called once per frame
    void Update()
    {
       TopTipsText.text= PlayerPrefs.GetInt("TipsCoin").ToString();
        TopFruitCoinText.text = PlayerPrefs.GetInt("FruitCoin").ToString();
    }

    

    public void DrawBtnClick()
    {
        if(Application.internetReachability== NetworkReachability.NotReachable)
        {
            Debug.Log("No Internet Connection");
            return;
        }
        SpinPanel.SetActive(true);
    }

    public void CloseSpinBtnClick()
    {
        SpinPanel.SetActive(false);
    }

    public void SpinBtnClick()
    {
        if (!spinning)
        {
            SpinAgainBtn.interactable = false;
            // The int overload excludes the upper bound, so randomTime is 3 or 4. Example: 8
            // prizes, randomTime 4 and itemNumber 2 give 1440 + 90 = 1530 degrees over 8 seconds.
            randomTime = Random.Range(3, 5);
            itemNumber = Random.Range(0, prize.Count);
            float maxAngle = 360 * randomTime + (itemNumber * anglePerItem);
            StartCoroutine(SpinTheWheel(2 * randomTime, maxAngle));
        }
    }

    IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        // Set before the first yield, which runs inside StartCoroutine, so a second click in the
        // same frame already sees it.
        spinning = true;
        float timer = 0.0f;
        float startAngle = Fortunewheel.GetComponent<RectTransform>().eulerAngles.z;
        // Subtracting the start angle makes the final absolute angle equal the requested one, so
        // the wheel rests at itemNumber * anglePerItem modulo 360 whatever its earlier position.
        maxAngle = maxAngle - startAngle;

        int animationCurveNumber = Random.Range(0, animationCurves.Count);

        while (timer < time)
        {
            float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
            Fortunewheel.GetComponent<RectTransform>().eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }

        // Snaps to the exact target, since the last loop pass evaluated the curve at a timer /
        // time below 1.
        Fortunewheel.GetComponent<RectTransform>().eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
        spinning = false;
        AllRewardObj[itemNumber].transform.GetChild(0).GetComponent<Animator>().SetTrigger("IsGo");
        AllRewardObj[itemNumber].transform.GetChild(1).GetComponent<Animator>().SetTrigger("IsGo");
        if(prize[itemNumber]==1)
        {
            PlayerPrefs.SetInt("TipsCoin", PlayerPrefs.GetInt("TipsCoin")+prize[itemNumber]);
        }
        else
        {
            fruitdecrease = prize[itemNumber];
            // Pays a fruit prize one coin per tick every 0.03 seconds; a prize of 50 takes about
            // 1.5 seconds, and a value of zero or less adds nothing and cancels on the first tick.
            InvokeRepeating("FruitDecreaseAnim", 0.1f, 0.03f);
        }

        StartCoroutine(WaitFalseAnim());
        

    }

    void FruitDecreaseAnim()
    {
        if(fruitdecrease>0)
        {
            fruitdecrease--;
            PlayerPrefs.SetInt("FruitCoin", PlayerPrefs.GetInt("FruitCoin") + 1);
        }
        else
        {
            CancelInvoke("FruitDecreaseAnim");
        }
    }

    IEnumerator WaitFalseAnim()
    {
        yield return new WaitForSeconds(1.2f);

        SpinAgainBtn.interactable = true;
    }
}
