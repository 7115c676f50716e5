/*
 * Performs one simulated pull when the start button is clicked and hands the result to the next
 * scene through the shared DataStorageScript. In randomMode 3, Click first checks that every tier
 * has a selected entry. It then draws a number from 1 to 10000 and settles the result in this
 * order: the fivestarinten forced pull, then the pity roll driven by hasGetNum, then the normal
 * tier ranges, where randomUpStar supplies an up-slot id. Each path sets getStars and getID and
 * adds one to a PlayerPrefs counter for that sprite. Click then updates the pity count,
 * gacha_total and mimicSR and loads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class onStartButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;
    public GameObject noticePrefab;
    public GameObject noticeParent;
    /// <summary>
    /// Holds the notice made on a failed check; Click makes a new one only while this is null.
    /// </summary>
    public GameObject noticeObj;
    public AudioSource test;
    /// <summary>
    /// Set once the forced or pity pull has chosen the result, so the normal tier branches below
    /// are skipped.
    /// </summary>
    private bool isReachGuar;
    /// <summary>
    /// A copy of the shared randomMode, taken on each Click that passes the check.
    /// </summary>
    private int randomMode;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Walks each tier from six stars down to three over indices 1 to its count, and returns false
    /// as soon as a tier has no entry with isSelected set. In randomMode 3 the draw loops in Click
    /// only end on a selected entry, so an empty tier would keep them retrying.
    /// </summary>
    private bool CheckDirectSelection()
    {
        int count = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
        int counter = 0;
        for (int i = 1; i <= count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i].isSelected == true)
            {
                counter++;
            }
        }
        if (counter == 0)
        {
            return false;
        }
        count = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
        counter = 0;
        for (int i = 1; i <= count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i].isSelected == true)
            {
                counter++;
            }
        }
        if (counter == 0)
        {
            return false;
        }
        count = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
        counter = 0;
        for (int i = 1; i <= count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i].isSelected == true)
            {
                counter++;
            }
        }
        if (counter == 0)
        {
            return false;
        }
        count = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
        counter = 0;
        for (int i = 1; i <= count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().three_stars[i].isSelected == true)
            {
                counter++;
            }
        }
        if (counter == 0)
        {
            return false;
        }
        return true;
    }
    public void Click()
    {
        bool isDirectSelectionPass = true;
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            // Only direct selection mode needs the check; every other mode passes straight
            // through.
            isDirectSelectionPass = CheckDirectSelection();
        }
        if (isDirectSelectionPass)
        {
            randomMode = dataLibrary.GetComponent<DataStorageScript>().randomMode;
            // The upper bound is exclusive, so this is 1 to 10000. The value is drawn before any
            // forced or pity outcome and is stored in getRandomNumber even when one of those
            // decides the pull.
            int getrandomnumber = UnityEngine.Random.Range(1, 10001);
            int id = 0;
            isReachGuar = false;
            //***考虑新寻访特惠情况***//
            if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 1)
            {
                // The forced pull fires when the offer is on and its countdown has reached 1. Each
                // three- or four-star result further down lowers the count by one.
                if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count == 1)
                {
                    // 20% of forced pulls give a six-star; the rest give a five-star.
                    if (UnityEngine.Random.Range(1, 10001) <= 2000)
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                        // id is never 0, since the draw starts at 1. Outside mode 3 the loop
                        // retries until the entry is available. In mode 3 it retries until the
                        // entry is selected, and availability is not considered.
                        while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available &&
                            dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                            !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected))
                        {
                            id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                        }
                        dataLibrary.GetComponent<DataStorageScript>().getStars = 6;
                        dataLibrary.GetComponent<DataStorageScript>().getID = id;
                        // Each sprite name is its own PlayerPrefs key counting how often that
                        // entry has been pulled; a missing key reads as 0.
                        PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].sprite,
                            PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].sprite) + 1);
                    }
                    else
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().five_star_count + 1);
                        while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available &&
                            dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                            !dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected))
                        {
                            id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().five_star_count + 1);
                        }
                        dataLibrary.GetComponent<DataStorageScript>().getStars = 5;
                        dataLibrary.GetComponent<DataStorageScript>().getID = id;
                        PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().five_stars[id].sprite,
                            PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().five_stars[id].sprite) + 1);
                    }
                    isReachGuar = true;
                    // Using the offer switches it off and restarts its countdown at 10.
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
                }
            }
            //***考虑保底情况***//
            if (dataLibrary.GetComponent<DataStorageScript>().hasGetNum >= 51 && isReachGuar == false)
            {
                //**递增机制，有UP或无UP下起步均为2%**//
                if (UnityEngine.Random.Range(1, 10001) <= 200 * (dataLibrary.GetComponent<DataStorageScript>().hasGetNum - 50))
                {
                    // Reached when the pity roll wins, with chance 200 * (hasGetNum - 50) out of
                    // 10000. That is 2% at hasGetNum 51, 20% at 60, and certain from 100 on, since
                    // the draw never exceeds 10000.
                    id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                    while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available &&
                        dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                        (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                            !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected))
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                    }
                    dataLibrary.GetComponent<DataStorageScript>().getStars = 6;
                    dataLibrary.GetComponent<DataStorageScript>().getID = id;
                    PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].sprite,
                        PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].sprite) + 1);
                    // A pity six-star also cancels the offer and resets its count, as every five-
                    // or six-star result here does.
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
                    isReachGuar = true;
                }
            }
            //***有UP时***//
            int ran;
            // The normal tiers split getrandomnumber as follows: 1 to 200 is six-star (2%), 201 to
            // 1000 five-star (8%), 1001 to 6000 four-star (50%), and 6001 to 10000 three-star
            // (40%). All are skipped once isReachGuar is set.
            if (getrandomnumber <= 200 && isReachGuar == false)
            {
                if (randomMode == 2)
                {
                    // Only randomMode 2 rolls for an up character. Other modes set ran to the top
                    // value, so the up branch is never taken.
                    ran = UnityEngine.Random.Range(1, 1001);
                }
                else
                {
                    ran = 1000;
                }
                // With isNewYear2020 at 0, the up share is ran <= 500, half of six-star results;
                // at 1 it is ran <= 700, or 70%.
                if (dataLibrary.GetComponent<DataStorageScript>().isNewYear2020 == 0)
                {
                    if (ran <= 500)
                    {
                        id = randomUpStar(6);
                        // randomUpStar returns -1 when no up slot holds this tier, so ran is
                        // pushed past the threshold and the ordinary draw below runs instead.
                        if (id == -1)
                        {
                            ran = 1000;
                        }
                    }
                    if (ran > 500)
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                        while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available &&
                            dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                            !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected))
                        {
                            id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                        }
                    }
                }
                else if (dataLibrary.GetComponent<DataStorageScript>().isNewYear2020 == 1)
                {
                    if (ran <= 700)
                    {
                        id = randomUpStar(6);
                        if (id == -1)
                        {
                            ran = 1000;
                        }
                    }
                    if (ran > 700)
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                        while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available &&
                            dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                            !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected))
                        {
                            id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                        }
                    }
                }
                dataLibrary.GetComponent<DataStorageScript>().getStars = 6;
                dataLibrary.GetComponent<DataStorageScript>().getID = id;
                PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].sprite,
                    PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].sprite) + 1);
                dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
            }
            else if (getrandomnumber > 200 && getrandomnumber <= 1000 && isReachGuar == false)
            {
                if (randomMode == 2)
                {
                    // The five-star up share is ran <= 5 out of 1 to 10, which is 50%.
                    ran = UnityEngine.Random.Range(1, 11);
                }
                else
                {
                    ran = 10;
                }
                if (ran <= 5)
                {
                    id = randomUpStar(5);
                    if (id == -1)
                    {
                        ran = 10;
                    }
                }
                if (ran > 5)
                {
                    id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().five_star_count + 1);
                    while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available &&
                        dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                        (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                        !dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected))
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().five_star_count + 1);
                    }
                }
                dataLibrary.GetComponent<DataStorageScript>().getStars = 5;
                dataLibrary.GetComponent<DataStorageScript>().getID = id;
                PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().five_stars[id].sprite,
                    PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().five_stars[id].sprite) + 1);
                dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
            }
            else if (getrandomnumber > 1000 && getrandomnumber <= 6000 && isReachGuar == false)
            {
                if (randomMode == 2)
                {
                    ran = UnityEngine.Random.Range(1, 11);
                }
                else
                {
                    ran = 10;
                }
                // The four-star up share is ran <= 2 out of 1 to 10, which is 20%.
                if (ran <= 2)
                {
                    id = randomUpStar(4);
                    if (id == -1)
                    {
                        ran = 10;
                    }
                }
                if (ran > 2)
                {
                    id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().four_star_count + 1);
                    while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().four_stars[id].available &&
                        dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                        (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                        !dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected))
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().four_star_count + 1);
                    }
                }
                dataLibrary.GetComponent<DataStorageScript>().getStars = 4;
                dataLibrary.GetComponent<DataStorageScript>().getID = id;
                PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().four_stars[id].sprite,
                    PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().four_stars[id].sprite) + 1);
                // Only three- and four-star results count down the offer; once it reaches 1, the
                // next Click takes the forced branch. Example: enabled at 10, nine such pulls in a
                // row bring it to 1.
                dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count--;
            }
            else if (getrandomnumber > 6000 && getrandomnumber <= 10000 && isReachGuar == false)
            {
                if (randomMode == 2)
                {
                    ran = UnityEngine.Random.Range(1, 11);
                }
                else
                {
                    ran = 10;
                }
                // The three-star up share is also 20%, with the same fallback when no up slot
                // matches.
                if (ran <= 2)
                {
                    id = randomUpStar(3);
                    if (id == -1)
                    {
                        ran = 10;
                    }
                }
                if (ran > 2)
                {
                    id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().three_star_count + 1);
                    while (id == 0 || (!dataLibrary.GetComponent<DataStorageScript>().three_stars[id].available &&
                        dataLibrary.GetComponent<DataStorageScript>().randomMode != 3) ||
                        (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 &&
                        !dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected))
                    {
                        id = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().three_star_count + 1);
                    }
                }
                dataLibrary.GetComponent<DataStorageScript>().getStars = 3;
                dataLibrary.GetComponent<DataStorageScript>().getID = id;
                PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().three_stars[id].sprite,
                    PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().three_stars[id].sprite) + 1);
                dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count--;
            }
            dataLibrary.GetComponent<DataStorageScript>().getRandomNumber = getrandomnumber;
            // Every path sets getStars, because the four ranges cover 1 to 10000 whenever
            // isReachGuar is false. A six-star resets the pity counter and anything else raises
            // it, so starting from 0 the pity roll first applies on the 52nd click without a
            // six-star.
            if (dataLibrary.GetComponent<DataStorageScript>().getStars == 6)
            {
                dataLibrary.GetComponent<DataStorageScript>().hasGetNum = 0;
            }
            else
            {
                dataLibrary.GetComponent<DataStorageScript>().hasGetNum++;
            }
            // mimicSR is set for 15% of six-star results (1 to 15 out of 1 to 100) and cleared
            // otherwise, for the next scene to read.
            int mimic = UnityEngine.Random.Range(1, 101);
            if (dataLibrary.GetComponent<DataStorageScript>().getStars == 6 && mimic <= 15)
            {
                dataLibrary.GetComponent<DataStorageScript>().mimicSR = true;
            }
            else
            {
                dataLibrary.GetComponent<DataStorageScript>().mimicSR = false;
            }
            // These values are written before LoadScene, so the next scene sees this pull's
            // result.
            dataLibrary.GetComponent<DataStorageScript>().getMode = 1;
            PlayerPrefs.SetInt("gacha_total", PlayerPrefs.GetInt("gacha_total") + 1);
            SceneManager.LoadScene("ArknightsSimulator_Mobile");
        }
        else
        {
            // Unity's null comparison also treats a destroyed notice as null, so a new notice is
            // made only when none is showing.
            if (noticeObj == null)
            {
                noticeObj = Instantiate(noticePrefab);
                noticeObj.transform.SetParent(noticeParent.transform);
                noticeObj.GetComponent<NoticeSetContent>().titletext = "出现错误";
                noticeObj.GetComponent<NoticeSetContent>().contenttext = "Index Out Of Range\n请至少每个星级都选择一名干员\n否则将无法正确使用定向寻访进行抽取";
                noticeObj.GetComponent<NoticeSetContent>().buttontext = "了解";
            }
        }
    }
    /// <summary>
    /// Collects the ids of up slots with this star value (id -1 marks an empty slot) into
    /// upStarIndex in slot order and returns one chosen uniformly. Example: slots 0 and 3 hold
    /// five-star ids 12 and 7, so avail is 2, result is 0 or 1, and the return is 12 or 7. With no
    /// match it returns -1, and callers then fall back to the ordinary pool.
    /// </summary>
    private int randomUpStar(int star)
    {
        int[] upStarIndex = new int[5];
        int avail = 0;
        int result;
        for (int i = 0; i <= 4; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].id != -1 && dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star == star)
            {
                upStarIndex[avail] = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].id;
                avail++;
            }
        }
        // upStarIndex has one entry per slot, 5 in all, so avail never exceeds its length.
        result = UnityEngine.Random.Range(0, avail);
        if (avail > 0)
        {
            return upStarIndex[result];
        }
        else
        {
            return -1;
        }
    }
}
