/*
 * Drives a menu screen from the shared DataStorageScript on the DataStorage object. Start hides
 * child 9 of this object, which serves as a warning. While isArknightsStart is false, Start also
 * plays one random voice clip and sets the flag so later Start calls skip it. Every frame, Update
 * labels the current randomMode, writes the name of each of the five up slots (or Empty) into
 * slot1 to slot5, and then shows the warning whenever a slot is filled but the status label does
 * not read up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class modecontrol : MonoBehaviour
{
    public GameObject dataLibrary;
    public Text slot1, slot2, slot3, slot4, slot5;
    public Text nowstatus;
    public AudioSource arknights;
    /// <summary>
    /// Found in Start by child index, not assigned in the Inspector.
    /// </summary>
    private GameObject notUpWarning;
    /// <summary>
    /// Holds the star tier of the slot being shown, reused by all five slot blocks.
    /// </summary>
    private int star;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        // Child index 9 depends on the order of children under this object, so reordering them
        // changes which object acts as the warning.
        notUpWarning = this.gameObject.transform.GetChild(9).gameObject;
        notUpWarning.SetActive(false);
        if (dataLibrary.GetComponent<DataStorageScript>().isArknightsStart == false)
        {
            // Random.Range with int arguments excludes the maximum, so voiceRoll is 1 to 20 and
            // each of the four tiers below gets 5 values, a 25% chance each.
            int voiceRoll = UnityEngine.Random.Range(1, 21);
            int voiceId;
            if (voiceRoll <= 5)
            {
                // The draw covers 1 to six_star_count inclusive, so index 0 of the tier array is
                // never picked. The retry loop only ends on an available entry, so the tier needs
                // at least one.
                voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                while (!dataLibrary.GetComponent<DataStorageScript>().six_stars[voiceId].available)
                {
                    voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().six_star_count + 1);
                }
                // The path puts the entry's sprite name as a folder under EmployVoice and always
                // takes the CN_037 clip inside it. If no such resource exists, Resources.Load
                // returns null and the clip is null.
                arknights.clip = Resources.Load("EmployVoice/" +
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[voiceId].sprite +
                    "/CN_037", typeof(AudioClip)) as AudioClip;
            }
            else if (voiceRoll > 5 && voiceRoll <= 10)
            {
                voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().five_star_count + 1);
                while (!dataLibrary.GetComponent<DataStorageScript>().five_stars[voiceId].available)
                {
                    voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().five_star_count + 1);
                }
                arknights.clip = Resources.Load("EmployVoice/" +
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[voiceId].sprite +
                    "/CN_037", typeof(AudioClip)) as AudioClip;
            }
            else if (voiceRoll > 10 && voiceRoll <= 15)
            {
                voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().four_star_count + 1);
                while (!dataLibrary.GetComponent<DataStorageScript>().four_stars[voiceId].available)
                {
                    voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().four_star_count + 1);
                }
                arknights.clip = Resources.Load("EmployVoice/" +
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[voiceId].sprite +
                    "/CN_037", typeof(AudioClip)) as AudioClip;
            }
            else if (voiceRoll > 15 && voiceRoll <= 20)
            {
                voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().three_star_count + 1);
                // Besides requiring availability, the three-star draw also rejects the entry whose
                // engName is Catapult, so the tier needs some other available entry.
                while ((!dataLibrary.GetComponent<DataStorageScript>().three_stars[voiceId].available) || dataLibrary.GetComponent<DataStorageScript>().three_stars[voiceId].engName == "Catapult")
                {
                    voiceId = UnityEngine.Random.Range(1, dataLibrary.GetComponent<DataStorageScript>().three_star_count + 1);
                }
                arknights.clip = Resources.Load("EmployVoice/" +
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[voiceId].sprite +
                    "/CN_037", typeof(AudioClip)) as AudioClip;
            }
            // Play is only reached while the flag is false. Setting isArknightsStart afterwards
            // keeps the voice from repeating for as long as the shared flag stays true.
            arknights.Play();
            dataLibrary.GetComponent<DataStorageScript>().isArknightsStart = true;
        }
    }

    void Update()
    {
        // Only modes 1 and 2 set the label. Any other value, such as 3, leaves the text written
        // earlier, and the warning check at the end reads that text.
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 1)
        {
            nowstatus.text = "Now status: normal";
        }
        else if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
        {
            nowstatus.text = "Now status: up";
        }
        // An id of -1 marks an empty up slot. For a filled slot, star picks the tier array and id
        // indexes into it. The name is written only while that entry is available, so an
        // unavailable entry or a star outside 3 to 6 leaves the slot's earlier text in place.
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id != -1)
        {
            star = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].star;
            switch (star)
            {
                case 3:
                    if (dataLibrary.GetComponent<DataStorageScript>().three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].available)
                    {
                        slot1.text = dataLibrary.GetComponent<DataStorageScript>().
                            three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].name;
                    }
                    break;
                case 4:
                    if (dataLibrary.GetComponent<DataStorageScript>().four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].available)
                    {
                        slot1.text = dataLibrary.GetComponent<DataStorageScript>().
                            four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].name;
                    }
                    break;
                case 5:
                    if (dataLibrary.GetComponent<DataStorageScript>().five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].available)
                    {
                        slot1.text = dataLibrary.GetComponent<DataStorageScript>().
                                five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].name;
                    }
                    break;
                case 6:
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].available)
                    {
                        slot1.text = dataLibrary.GetComponent<DataStorageScript>().
                                six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[0].id].name;
                    }
                    break;
            }
        }
        else
        {
            // Empty is also the value the warning check compares against, so the two strings must
            // match.
            slot1.text = "Empty";
        }
        // Same lookup as for slot 1, reading up_slot_list[1] into slot2; the later blocks differ
        // only in index and target Text.
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id != -1)
        {
            star = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].star;
            switch (star)
            {
                case 3:
                    if (dataLibrary.GetComponent<DataStorageScript>().three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].available)
                    {
                        slot2.text = dataLibrary.GetComponent<DataStorageScript>().
                            three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].name;
                    }
                    break;
                case 4:
                    if (dataLibrary.GetComponent<DataStorageScript>().four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].available)
                    {
                        slot2.text = dataLibrary.GetComponent<DataStorageScript>().
                            four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].name;
                    }
                    break;
                case 5:
                    if (dataLibrary.GetComponent<DataStorageScript>().five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].available)
                    {
                        slot2.text = dataLibrary.GetComponent<DataStorageScript>().
                                five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].name;
                    }
                    break;
                case 6:
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].available)
                    {
                        slot2.text = dataLibrary.GetComponent<DataStorageScript>().
                                six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[1].id].name;
                    }
                    break;
            }
        }
        else
        {
            slot2.text = "Empty";
        }
        // up_slot_list[2] into slot3, by the same rules.
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id != -1)
        {
            star = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].star;
            switch (star)
            {
                case 3:
                    if (dataLibrary.GetComponent<DataStorageScript>().three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].available)
                    {
                        slot3.text = dataLibrary.GetComponent<DataStorageScript>().
                            three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].name;
                    }
                    break;
                case 4:
                    if (dataLibrary.GetComponent<DataStorageScript>().four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].available)
                    {
                        slot3.text = dataLibrary.GetComponent<DataStorageScript>().
                            four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].name;
                    }
                    break;
                case 5:
                    if (dataLibrary.GetComponent<DataStorageScript>().five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].available)
                    {
                        slot3.text = dataLibrary.GetComponent<DataStorageScript>().
                                five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].name;
                    }
                    break;
                case 6:
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].available)
                    {
                        slot3.text = dataLibrary.GetComponent<DataStorageScript>().
                                six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[2].id].name;
                    }
                    break;
            }
        }
        else
        {
            slot3.text = "Empty";
        }
        // up_slot_list[3] into slot4, by the same rules.
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id != -1)
        {
            star = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].star;
            switch (star)
            {
                case 3:
                    if (dataLibrary.GetComponent<DataStorageScript>().three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].available)
                    {
                        slot4.text = dataLibrary.GetComponent<DataStorageScript>().
                            three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].name;
                    }
                    break;
                case 4:
                    if (dataLibrary.GetComponent<DataStorageScript>().four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].available)
                    {
                        slot4.text = dataLibrary.GetComponent<DataStorageScript>().
                            four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].name;
                    }
                    break;
                case 5:
                    if (dataLibrary.GetComponent<DataStorageScript>().five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].available)
                    {
                        slot4.text = dataLibrary.GetComponent<DataStorageScript>().
                                five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].name;
                    }
                    break;
                case 6:
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].available)
                    {
                        slot4.text = dataLibrary.GetComponent<DataStorageScript>().
                                six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[3].id].name;
                    }
                    break;
            }
        }
        else
        {
            slot4.text = "Empty";
        }
        // up_slot_list[4] into slot5, the last of the five slots.
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id != -1)
        {
            star = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].star;
            switch (star)
            {
                case 3:
                    if (dataLibrary.GetComponent<DataStorageScript>().three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].available)
                    {
                        slot5.text = dataLibrary.GetComponent<DataStorageScript>().
                            three_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].name;
                    }
                    break;
                case 4:
                    if (dataLibrary.GetComponent<DataStorageScript>().four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].available)
                    {
                        slot5.text = dataLibrary.GetComponent<DataStorageScript>().
                            four_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].name;
                    }
                    break;
                case 5:
                    if (dataLibrary.GetComponent<DataStorageScript>().five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].available)
                    {
                        slot5.text = dataLibrary.GetComponent<DataStorageScript>().
                                five_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].name;
                    }
                    break;
                case 6:
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].available)
                    {
                        slot5.text = dataLibrary.GetComponent<DataStorageScript>().
                                six_stars[dataLibrary.GetComponent<DataStorageScript>().up_slot_list[4].id].name;
                    }
                    break;
            }
        }
        else
        {
            slot5.text = "Empty";
        }
        // The check compares displayed text, not randomMode. Example: slot2 holds an available
        // five-star id and randomMode is 1, so the status reads normal and the warning shows;
        // switching to mode 2 hides it on the next frame. With all five slots Empty it stays
        // hidden.
        if (slot1.text != "Empty" || slot2.text != "Empty" || slot3.text != "Empty" || slot4.text != "Empty" || slot5.text != "Empty")
        {
            if (nowstatus.text != "Now status: up")
            {
                notUpWarning.SetActive(true);
            }
            else
            {
                notUpWarning.SetActive(false);
            }
        }
        else
        {
            notUpWarning.SetActive(false);
        }
    }


}
