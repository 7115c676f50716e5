/*
 * Assigns an operator to one up slot by the name typed into an input field. Click caches the four
 * tier sizes and then searches, or clears the slot when the box is empty. A match on either name
 * or engName stores that operator's id and rarity into the shared up_slot_list, where slotpad
 * displays it and onTenButtonClick's randomUpStar draws from it.
 */
using UnityEngine.UI;
using UnityEngine;

public class slotset : MonoBehaviour
{
    public GameObject dataLibrary;
    public InputField textBox;
    public int slotSerial;
    /// <summary>
    /// Filled by Click just before SearchEmployee runs, so SearchEmployee depends on being called
    /// through Click.
    /// </summary>
    private int star3count;
    private int star4count;
    private int star5count;
    private int star6count;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        // Sizes are read fresh on each click, so a changed pool is picked up without restarting.
        star3count = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
        star4count = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
        star5count = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
        star6count = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
        // Non-empty text triggers a search. If nothing matches, the slot keeps its previous
        // operator.
        if (textBox.text != "")
        {
            SearchEmployee();
        } //防止误触导致卡池被空置
        else
        {
            // Both fields are set to -1 together, because readers treat -1 in either one as an
            // empty slot.
            dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = -1;
            dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = -1;
        }

    }

    /// <summary>
    /// Searches tiers in the order 3, 4, 5, 6, and the first available match returns. An
    /// unavailable operator with a matching name is passed over, and the search continues.
    /// </summary>
    void SearchEmployee()
    {
        for (int i = 1; i <= star3count; i++)
        {
            // Matching is exact string equality against either the display name or the English
            // name.
            if (dataLibrary.GetComponent<DataStorageScript>().three_stars[i].name == textBox.text
            || dataLibrary.GetComponent<DataStorageScript>().three_stars[i].engName == textBox.text)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().three_stars[i].available)
                {
                    // Stores the operator's own id field rather than the loop index; other code
                    // uses that id to index the tier array.
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = dataLibrary.GetComponent<DataStorageScript>().three_stars[i].id;
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = 3;
                    return;
                }
            }
        }
        for (int i = 1; i <= star4count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i].name == textBox.text
             || dataLibrary.GetComponent<DataStorageScript>().four_stars[i].engName == textBox.text)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i].available)
                {
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = dataLibrary.GetComponent<DataStorageScript>().four_stars[i].id;
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = 4;
                    return;
                }
            }
        }
        for (int i = 1; i <= star5count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i].name == textBox.text
             || dataLibrary.GetComponent<DataStorageScript>().five_stars[i].engName == textBox.text)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i].available)
                {
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = dataLibrary.GetComponent<DataStorageScript>().five_stars[i].id;
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = 5;
                    return;
                }
            }
        }
        for (int i = 1; i <= star6count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i].name == textBox.text
             || dataLibrary.GetComponent<DataStorageScript>().six_stars[i].engName == textBox.text)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i].available)
                {
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = dataLibrary.GetComponent<DataStorageScript>().six_stars[i].id;
                    dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = 6;
                    return;
                }
            }
        }
    }
}
