/*
 * Runs a ten-pull draw when its button is clicked, writes each result into the shared
 * DataStorageScript on the "DataStorage" object, then loads the results scene. For each of the ten
 * pulls, a guaranteed-rarity rule or a rising six-star pity rule may decide the result first;
 * otherwise a roll from 1 to 10000 picks the rarity. A second roll can then take the operator from
 * the up slots (filled by slotset, cleared by slotpad) through randomUpStar instead of the general
 * pool. In randomMode 3, CheckDirectSelection must pass first, and every pick is limited to
 * operators flagged isSelected.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class onTenButtonClick : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start, so Click must not run before Start; every pool, counter and result
    /// goes through its DataStorageScript component.
    /// </summary>
    public GameObject dataLibrary;
    public GameObject noticePrefab;
    public GameObject noticeParent;
    /// <summary>
    /// Holds the error notice instance, so repeated failed clicks do not stack notices while one
    /// exists.
    /// </summary>
    public GameObject noticeObj;

    /// <summary>
    /// Reset at the start of each pull and set once a guarantee branch has decided it, so the
    /// normal rarity roll and the pity roll are skipped for that pull.
    /// </summary>
    public bool isReachGuar = false;
    /// <summary>
    /// Re-read from storage on each pull and used only to decide whether the up-slot roll happens;
    /// the filters in the pick loops read randomMode from storage directly.
    /// </summary>
    int randomMode;
    // Start is called before the first frame update
    void Start()
    {
        // Finds the shared storage object by its scene name; Start runs once before the first
        // Update, before the player can click.
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Directed mode needs at least one selected operator in each of the rarities 6, 5, 4 and 3,
    /// because the pick loops in Click keep drawing until they hit a selected one. Returns false at
    /// the first rarity with none selected.
    /// </summary>
    bool CheckDirectSelection()
    {
        int count;
        int i;
        int selected;

        count = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
        selected = 0;
        // Pool arrays are 1-based: valid indices run from 1 to the tier's count, and index 0 is
        // not used.
        for (i = 1; i <= count; i++)
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i].isSelected)
                selected++;
        if (selected == 0)
            return false;

        count = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
        selected = 0;
        for (i = 1; i <= count; i++)
            if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i].isSelected)
                selected++;
        if (selected == 0)
            return false;

        count = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
        selected = 0;
        for (i = 1; i <= count; i++)
            if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i].isSelected)
                selected++;
        if (selected == 0)
            return false;

        count = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
        selected = 0;
        for (i = 1; i <= count; i++)
            if (dataLibrary.GetComponent<DataStorageScript>().three_stars[i].isSelected)
                selected++;
        if (selected == 0)
            return false;

        // Reached only when each of the four tiers has one or more selected operators.
        return true;
    }

    /// <summary>
    /// Performs ten pulls, then sets the scene handoff fields and loads the results scene. If
    /// directed mode has a tier with nothing selected, it shows an error notice instead and changes
    /// no state.
    /// </summary>
    public void Click()
    {
        bool canPress = true;
        // Only directed mode (randomMode 3) is checked; other modes always allow the pull.
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            canPress = CheckDirectSelection();
        }
        if (canPress)
        {
            // Cleared here so the per-pull maximum below only reflects this ten-pull.
            dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar = 0;
            // Fills ten_card_list slots 0 to 9. Counters such as hasGetNum and fivestarinten_count
            // change after each pull, so later pulls in the same batch see the effects of earlier
            // ones.
            for (int i = 0; i <= 9; i++)
            {
                randomMode = dataLibrary.GetComponent<DataStorageScript>().randomMode;
                // The integer Range excludes its upper bound, so this gives 1 to 10000. It is
                // drawn even when a guarantee decides the pull, and it is stored in ranN either
                // way.
                int randomNum = UnityEngine.Random.Range(1,10001);
                int ran = 0;
                isReachGuar = false;
                // Guaranteed-rarity branch. Each 3- or 4-star result decrements
                // fivestarinten_count, and each 5- or 6-star result resets it to 10 and clears the
                // flag. Example: starting from 10, nine straight 3/4-star pulls bring the counter
                // to 1, and the next pull comes here if the flag is still 1.
                if ((dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 1)&&
                    (dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count==1))
                {
                    // 2000 out of 10000 gives a 20% chance of a six-star from the guarantee;
                    // otherwise it gives a five-star.
                    if (UnityEngine.Random.Range(1, 10001) <= 2000)
                    {
                        // Rejection sampling: index 0 is skipped, and outside directed mode
                        // unavailable operators are redrawn. In mode 3, only isSelected counts.
                        ran = UnityEngine.Random.Range(1, dataLibrary.
                        GetComponent<DataStorageScript>().six_star_count + 1);
                        while ((ran == 0)
                            ||
                            ((!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].available)
                            &&
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                            ||
                            ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                            (!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].isSelected)))
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().six_star_count + 1);
                        }
                        dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 6;
                        dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                        // Per-operator draw counts are kept in PlayerPrefs, keyed by the
                        // operator's sprite string; a missing key reads as 0, so the first draw
                        // stores 1.
                        PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].sprite,
                            PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].sprite) + 1);
                    }
                    else
                    {
                        ran = UnityEngine.Random.Range(1, dataLibrary.
                        GetComponent<DataStorageScript>().five_star_count + 1);
                        while ((ran == 0)
                            ||
                            ((!dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].available)
                            &&
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                            ||
                            ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                            (!dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].isSelected)))
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().five_star_count + 1);
                        }
                        dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 5;
                        dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                        PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].sprite,
                            PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].sprite) + 1);
                    }
                    // Marks the pull as decided and resets the guarantee state exactly as a normal
                    // 5- or 6-star result does.
                    isReachGuar = true;
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
                }

                // Six-star pity: hasGetNum counts pulls since the last six-star and is reset or
                // incremented at the end of each pull.
                if ((dataLibrary.GetComponent<DataStorageScript>().hasGetNum >=51)&&(
                    !isReachGuar))
                {
                    // Chance rises 2% per pull past 50. At hasGetNum 51 the threshold is 200 (2%),
                    // at 60 it is 2000 (20%), and at 100 it is 10000, so every roll succeeds. If
                    // this fails, the base 2% roll below still applies.
                    if(UnityEngine.Random.Range(1, 10001) <= 200 * (dataLibrary.GetComponent<DataStorageScript>().hasGetNum - 50))
                    {
                        ran = UnityEngine.Random.Range(1, dataLibrary.
                        GetComponent<DataStorageScript>().six_star_count + 1);
                        while ((ran == 0)
                            ||
                            ((!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].available)
                            &&
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                            ||
                            ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                            (!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].isSelected)))
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().six_star_count + 1);
                        }
                        dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 6;
                        dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                        PlayerPrefs.SetInt(
                            dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].sprite,
                            PlayerPrefs.GetInt(
                                dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].sprite
                                ) + 1);
                        // A pity six-star also resets the five-star guarantee state.
                        dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                        dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
                        isReachGuar = true;
                    }
                }

                // Base rarity bands of randomNum: 1–200 gives a six-star (2%), 201–1000 a
                // five-star (8%), 1001–6000 a four-star (50%), and 6001–10000 a three-star (40%).
                if ((randomNum <= 200) && (!isReachGuar))
                {
                    int UpRateRan;
                    // Only randomMode 2 rolls for the up pool. The fixed 1000 in other modes is
                    // above both thresholds, so the general pool is used.
                    if (randomMode == 2)
                        UpRateRan = UnityEngine.Random.Range(1, 1001);
                    else
                        UpRateRan = 1000;
                    // The isNewYear2020 flag picks the six-star up share: 500 of 1000 (50%) when
                    // 0, and 700 of 1000 (70%) when 1.
                    if (dataLibrary.GetComponent<DataStorageScript>().isNewYear2020 == 0)
                    {

                        if (UpRateRan <= 500)
                        {
                            ran = randomUpStar(6);
                            // No up slot holds a six-star, so 1000 pushes the pull into the
                            // general-pool branch just below.
                            if (ran == -1)
                                UpRateRan = 1000;
                        }
                        // A separate if rather than else, so that a failed up-slot lookup above
                        // still falls through to here.
                        if (UpRateRan > 500)
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().six_star_count + 1);
                            while ((ran == 0)
                                ||
                                ((!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].available)
                                &&
                                (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                                ||
                                ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                                (!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].isSelected)))
                            {
                                ran = UnityEngine.Random.Range(1, dataLibrary.
                                GetComponent<DataStorageScript>().six_star_count + 1);
                            }
                        }
                    }
                    else if(dataLibrary.GetComponent<DataStorageScript>().isNewYear2020 == 1)
                    {
                        if (UpRateRan <= 700)
                        {
                            // Same fallback as the 50% case: a -1 result means no six-star up
                            // slot, and the next if takes over.
                            ran = randomUpStar(6);
                            if (ran == -1)
                                UpRateRan = 1000;
                        }
                        if (UpRateRan > 700)
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().six_star_count + 1);
                            while ((ran == 0)
                                ||
                                ((!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].available)
                                &&
                                (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                                ||
                                ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                                (!dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].isSelected)))
                            {
                                ran = UnityEngine.Random.Range(1, dataLibrary.
                                GetComponent<DataStorageScript>().six_star_count + 1);
                            }
                        }
                    }
                    // Written after either branch, so ran is used as a six_stars index whether it
                    // came from an up slot id or from the pool loop.
                    PlayerPrefs.SetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].sprite, 
                        PlayerPrefs.GetInt(dataLibrary.GetComponent<DataStorageScript>().six_stars[ran].sprite)+1);
                    // A six-star from the normal roll also resets the guarantee state.
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 6;
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                }
                else if ((randomNum > 200) && (randomNum <= 1000)
                    && (!isReachGuar))
                {

                    // In mode 2, a roll of 1 to 5 out of 10 gives a 50% chance to take a five-star
                    // up-slot operator.
                    int UpRateRan;
                    if (randomMode == 2)
                        UpRateRan = UnityEngine.Random.Range(1, 11);
                    else
                        UpRateRan = 10;
                    if (UpRateRan <= 5)
                    {
                        ran = randomUpStar(5);
                        // 10 exceeds the threshold of 5, so the general five-star pool is used.
                        if (ran == -1)
                            UpRateRan = 10;
                    }
                    if (UpRateRan > 5)
                    {
                        ran = UnityEngine.Random.Range(1, dataLibrary.
                        GetComponent<DataStorageScript>().five_star_count + 1);
                        while ((ran == 0)
                            ||
                            ((!dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].available)
                            &&
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                            ||
                            ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                            (!dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].isSelected)))
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().five_star_count + 1);
                        }
                    }
                    // Recorded after both paths; an up-slot id is used directly as a five_stars
                    // index.
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 5;
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                    PlayerPrefs.SetInt(
                        dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].sprite,
                        PlayerPrefs.GetInt(
                            dataLibrary.GetComponent<DataStorageScript>().five_stars[ran].sprite
                            ) + 1);
                    // Any five-star clears the guarantee flag and restores the counter to 10.
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 0;
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
                }
                else if ((randomNum > 1000) && (randomNum <= 6000)
                    && (!isReachGuar))
                {
                    int UpRateRan;
                    if (randomMode == 2)
                        UpRateRan = UnityEngine.Random.Range(1, 11);
                    else
                        UpRateRan = 10;
                    // Four-star up chance in mode 2 is 2 out of 10 (20%).
                    if (UpRateRan <= 2)
                    {
                        ran = randomUpStar(4);
                        if (ran == -1)
                            UpRateRan = 10;
                    }
                    if (UpRateRan > 2)
                    {
                        ran = UnityEngine.Random.Range(1, dataLibrary.
                        GetComponent<DataStorageScript>().four_star_count + 1);
                        while ((ran == 0)
                            ||
                            ((!dataLibrary.GetComponent<DataStorageScript>().four_stars[ran].available)
                            &&
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                            ||
                            ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                            (!dataLibrary.GetComponent<DataStorageScript>().four_stars[ran].isSelected)))
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().four_star_count + 1);
                        }
                    }
                    // Records the four-star and counts its draw in PlayerPrefs, as the other tiers
                    // do.
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 4;
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                    PlayerPrefs.SetInt(
                        dataLibrary.GetComponent<DataStorageScript>().four_stars[ran].sprite,
                        PlayerPrefs.GetInt(
                            dataLibrary.GetComponent<DataStorageScript>().four_stars[ran].sprite
                            ) + 1);
                    // A result below five stars brings the guarantee counter one step closer to 1.
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count -= 1;
                }
                else if ((randomNum > 6000) && (randomNum <= 10000)
                    && (!isReachGuar))
                {
                    int UpRateRan;
                    if (randomMode == 2)
                        UpRateRan = UnityEngine.Random.Range(1, 11);
                    else
                        UpRateRan = 10;
                    // Three-star up chance in mode 2 is also 2 out of 10 (20%).
                    if (UpRateRan <= 2)
                    {
                        ran = randomUpStar(3);
                        if (ran == -1)
                            UpRateRan = 10;
                    }
                    if (UpRateRan > 2)
                    {
                        ran = UnityEngine.Random.Range(1, dataLibrary.
                        GetComponent<DataStorageScript>().three_star_count + 1);
                        while ((ran == 0)
                            ||
                            ((!dataLibrary.GetComponent<DataStorageScript>().three_stars[ran].available)
                            &&
                            (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                            ||
                            ((dataLibrary.GetComponent<DataStorageScript>().randomMode == 3) &&
                            (!dataLibrary.GetComponent<DataStorageScript>().three_stars[ran].isSelected)))
                        {
                            ran = UnityEngine.Random.Range(1, dataLibrary.
                            GetComponent<DataStorageScript>().three_star_count + 1);
                        }
                    }
                    // Records the three-star result and its draw count.
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star = 3;
                    dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id = ran;
                    PlayerPrefs.SetInt(
                        dataLibrary.GetComponent<DataStorageScript>().three_stars[ran].sprite,
                        PlayerPrefs.GetInt(
                            dataLibrary.GetComponent<DataStorageScript>().three_stars[ran].sprite
                            ) + 1);
                    // As with four-stars, this decrements the guarantee counter.
                    dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count -= 1;
                }
                // Stores the raw band roll even when a guarantee overrode it.
                dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].ranN = randomNum;
                // Keeps the highest rarity in the batch. Example: pulls of 3, 5, 4 leave
                // tenCardHighestStar at 5.
                if (dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star 
                    > dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar)
                {
                    dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar 
                        = dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star;
                }
                // A six-star restarts pity counting at 0; any other result adds one, so the next
                // pull's pity check sees the updated value.
                if (dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star == 6)
                {
                    dataLibrary.GetComponent<DataStorageScript>().hasGetNum = 0;
                }
                else
                {
                    dataLibrary.GetComponent<DataStorageScript>().hasGetNum += 1;
                }
            }
            // Tells the results scene to start reading ten_card_list from slot 0, in ten-pull
            // mode.
            dataLibrary.GetComponent<DataStorageScript>().loadTenIndex = 0;
            dataLibrary.GetComponent<DataStorageScript>().getMode = 2;

            // 1 to 100, so a roll of 20 or less sets mimicSR with 20% odds, but only for batches
            // that contain a six-star.
            int rtest = UnityEngine.Random.Range(1,101);
            if(dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar==6 && 
                rtest<=20)
            {
                dataLibrary.GetComponent<DataStorageScript>().mimicSR = true;
            }
            else
            {
                dataLibrary.GetComponent<DataStorageScript>().mimicSR = false;
            }

            // Adds all ten pulls at once to the lifetime total in PlayerPrefs.
            PlayerPrefs.SetInt("gacha_total",
                    PlayerPrefs.GetInt("gacha_total") + 10);
            // Loading a new scene ends this object's frame. All shared state must already be
            // written, because the results scene reads it from DataStorage.
            SceneManager.LoadScene("ArknightsSimulator_Mobile");
        }
        else
        {
            // Checked against Unity's null, so a destroyed notice compares as null and a new one
            // can be shown on a later failed click.
            if (noticeObj == null)
            {
                // The notice is parented under noticeParent so it appears inside that UI area.
                noticeObj = Instantiate(noticePrefab);
                noticeObj.transform.SetParent(noticeParent.transform);
                // Title, body and button text go into NoticeSetContent. The body asks the user to
                // choose at least one operator per rarity before using directed pulls.
                noticeObj.GetComponent<NoticeSetContent>().titletext = "出现错误";
                noticeObj.GetComponent<NoticeSetContent>().contenttext 
                    = "Index Out Of Range\n请至少每个星级都选择一名干员\n否则将无法正确使用定向寻访进行抽取";
                noticeObj.GetComponent<NoticeSetContent>().buttontext = "了解";

            }

        }
    }

    /// <summary>
    /// Collects the ids in the five up slots whose rarity matches star, then returns one at random.
    /// Returns -1 when none match, and the callers treat that as "use the general pool."
    /// </summary>
    int randomUpStar(int star)
    {
        // Sized for the five up slots; avail counts how many entries are filled. Example: slots
        // holding a 6, a 5 and a 6 give avail 2 for star 6.
        int[] upStarIndex = new int[5];
        int avail = 0;
        for (int i = 0; i <= 4; i++)
        {
            // An id of -1 marks an empty slot and is skipped.
            if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[
                i].id != -1 && dataLibrary.GetComponent<DataStorageScript>().
                up_slot_list[i].star == star)
            {
                upStarIndex[avail] = dataLibrary.GetComponent<DataStorageScript>().
                    up_slot_list[i].id;
                avail++;
            }
        }
        // The upper bound is exclusive, so this picks an index from 0 to avail−1. The value is
        // only used when avail is above 0.
        int ran = UnityEngine.Random.Range(0, avail);
        if (avail > 0)
            return upStarIndex[ran];
        return -1;
    }
}
