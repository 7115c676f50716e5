/*
 * Starts a one-time six-star burst once the "OpenFloat" animator value reaches 0.45. Start decides
 * isFit from the shared DataStorage state and hides four children of parentObj. On the first
 * qualifying frame, Update shows those children (only when performance is 0), fires the glow and
 * camera triggers, and sets effectStarted so this never repeats.
 */
using UnityEngine;

public class ssrFxController : MonoBehaviour
{
    // Parent Obj and Peripheral Systems
    public GameObject parentObj;
    public GameObject dataLibrary;
    public Animator commonAnim;
    public Animator guangyunAnim;
    public Animator guangyunAnim2;
    public Animator scenecamera;

    // Animated Objects
    private GameObject baoshan;
    private GameObject xingdian;
    private GameObject xingdian2;
    private GameObject guangyun;
    private GameObject guangyun2;
    private GameObject yuanpan;
    private bool effectStarted;
    private bool isFit = false;

    // Use this for initialization
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");

        // isFit starts true for a single six-star pull, a ten pull whose highest card is six
        // stars, or whenever mimicSR is set.
        if ((dataLibrary.GetComponent<DataStorageScript>().getMode == 1 && dataLibrary.GetComponent<DataStorageScript>().getStars == 6) || (dataLibrary.GetComponent<DataStorageScript>().getMode == 2 && dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar == 6) || dataLibrary.GetComponent<DataStorageScript>().mimicSR == true)
        {
            isFit = true;
        }
        // Deal with six star selection
        if ((dataLibrary.GetComponent<DataStorageScript>().getMode == 1 && dataLibrary.GetComponent<DataStorageScript>().getStars == 6))
        {
            // For a single six-star pull this overrides mimicSR: the six_stars entry at getID
            // turns the effect off if its sprite is "frostnova" and on otherwise.
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().getID].sprite == "frostnova")
            {
                isFit = false;
            }
            else
            {
                isFit = true;
            }
        }
        else if (dataLibrary.GetComponent<DataStorageScript>().getMode == 2 && dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar == 6)
        {
            // In a ten pull, six-star cards set isFit true until the first "frostnova" card, which
            // sets it false and ends the scan.
            for (int i = 0; i < 10; i++)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star == 6)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id].sprite == "frostnova")
                    {
                        isFit = false;
						break;
                    }
                    else
                    {
                        isFit = true;
                    }
                }
            }
        }


        // Get all the obj
        baoshan = parentObj.transform.GetChild(0).gameObject;
        xingdian = parentObj.transform.GetChild(11).gameObject;
        xingdian2 = parentObj.transform.GetChild(12).gameObject;
        yuanpan = parentObj.transform.GetChild(14).gameObject;

        // Close all obj
        baoshan.SetActive(false);
        xingdian.SetActive(false);
        xingdian2.SetActive(false);
        yuanpan.SetActive(false);
        effectStarted = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (commonAnim.GetFloat("OpenFloat") >= 0.45f && isFit == true && !effectStarted)
        {
            // With a nonzero performance value the child objects stay hidden, but the glow and
            // camera triggers still fire and effectStarted is still set.
            if (dataLibrary.GetComponent<DataStorageScript>().performance == 0)
            {
                baoshan.SetActive(true);
                xingdian.SetActive(true);
                xingdian2.SetActive(true);
                yuanpan.SetActive(true);
            }
            guangyunAnim.SetTrigger("startGuangyun");
            guangyunAnim2.SetTrigger("startGuangyun");
            scenecamera.SetTrigger("isSixStars");
            effectStarted = true;
        }
    }
}
