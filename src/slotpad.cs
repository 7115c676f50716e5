/*
 * Drives one up-slot panel. Each frame it shows the slot's rarity and operator name from the
 * shared up_slot_list, and clears the slot when its operator is no longer available and forcemode
 * is 0. It also eases the button colour toward blue for a valid slot, toward red for an
 * unavailable one, or toward grey for an empty one. slotset fills the same slot entry, and
 * onTenButtonClick's randomUpStar reads it.
 */
using UnityEngine.UI;
using UnityEngine;

public class slotpad : MonoBehaviour
{
    public GameObject dataLibrary;
    public Text upname;
    public Text upstar;
    public Image button;
    /// <summary>
    /// 1-based, from the inspector; up_slot_list is indexed with slotSerial − 1, so slot 1 maps to
    /// entry 0.
    /// </summary>
    public int slotSerial;
    /// <summary>
    /// Colour components are kept in 0–1 form and advanced per frame by Time.deltaTime, so fade
    /// speed does not depend on frame rate.
    /// </summary>
    float buttonr;
    float buttong;
    float buttonb;
    /// <summary>
    /// Set when a slot is cleared because its operator is unavailable. While set and forcemode is
    /// 0, the slot is cleared again on every frame; it is released once the colour has faded back
    /// to grey.
    /// </summary>
    bool isForce = false;
    // Start is called before the first frame update
    void Start()
    {
        // Starts from the button's current colour so the first fade begins where the designer left
        // it.
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        // A star of -1 marks an empty slot.
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star != -1)
        {
            upstar.text = dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star.ToString();
            switch (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star)
            {
                // The slot's id indexes the tier array that matches its star.
                case 3: upname.text = dataLibrary.GetComponent<DataStorageScript>()
                        .three_stars[dataLibrary.GetComponent<DataStorageScript>()
                        .up_slot_list[slotSerial - 1].id].name; break;
                case 4: upname.text = dataLibrary.GetComponent<DataStorageScript>()
                        .four_stars[dataLibrary.GetComponent<DataStorageScript>()
                        .up_slot_list[slotSerial - 1].id].name; break;
                case 5: upname.text = dataLibrary.GetComponent<DataStorageScript>()
                    .five_stars[dataLibrary.GetComponent<DataStorageScript>()
                    .up_slot_list[slotSerial - 1].id].name; break;
                case 6: upname.text = dataLibrary.GetComponent<DataStorageScript>()
                    .six_stars[dataLibrary.GetComponent<DataStorageScript>()
                    .up_slot_list[slotSerial - 1].id].name; break;
                default: break;
            }
        }
        else
        {
            // The empty slot shows star 0 and an "unassigned" label.
            upstar.text = "0";
            upname.text = "未指定";
        }

        if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 0)
        {
            // With forcemode 0, an unavailable operator is removed at once, so the red branch
            // below can only be reached when forcemode is not 0.
            if(CheckUnavailable()||isForce)
            {
                if (CheckUnavailable())
                    isForce = true;
                dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = -1;
                dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = -1;
            }

        }
        // Applies last frame's components before this frame's step, so the display trails the
        // computed colour by one frame.
        button.color = new Color(buttonr, buttong, buttonb, 255);
        if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star != -1)
        {
            if (CheckUnavailable())
            {
                // From grey (86/255 each), the rates 8.941176 = 152/255 × 15 and 0.94117653 =
                // 16/255 × 15 reach red in 1/15 s. The blue and grey steps use the same ×15
                // scaling, e.g. 5 = 85/255 × 15.
                if(buttonr<238f / 255)
                {
                    buttonr += 8.941176f * Time.deltaTime;
                    buttong -= 0.94117653f * Time.deltaTime;
                    buttonb -= 0.94117653f * Time.deltaTime;
                }
                else
                {
                    buttonr = 238f / 255;
                    buttong = 70f / 255;
                    buttonb = 70f / 255;
                }
            }
            else
            {
                // Eases toward blue (1, 151, 214)/255. Each rate is the gap from grey times 15, so
                // a full change takes about 1/15 s.
                if (buttonr > (1f / 255))
                {
                    buttonr -= 5f * Time.deltaTime;
                    buttong += 3.8235297f * Time.deltaTime;
                    buttonb += 7.5294123f * Time.deltaTime;
                }
                else
                {
                    buttonr = 1f / 255;
                    buttong = 151f / 255;
                    buttonb = 214f / 255;
                }

            }
        }
        else
        {
            if (isForce)
            {
                // After a forced clear, this fades from red back to grey. If the button was blue
                // (red component 1/255), the check fails at once and the latch is released on the
                // same frame.
                if(buttonr>86f / 255)
                {
                    buttonr -= 8.941176f * Time.deltaTime;
                    buttong += 0.94117653f * Time.deltaTime;
                    buttonb += 0.94117653f * Time.deltaTime;
                }
                else
                {
                    isForce = false;
                    buttonr = 86f / 255;
                    buttong = 86f / 255;
                    buttonb = 86f / 255;
                }
            }
            else
            {
                // An empty slot fades from blue back to grey at the same rates used to turn blue,
                // in reverse.
                if (buttonr < 86f / 255)
                {
                    buttonr += 5f * Time.deltaTime;
                    buttong -= 3.8235297f * Time.deltaTime;
                    buttonb -= 7.5294123f * Time.deltaTime;

                }
                else
                {
                    buttonr = 86f / 255;
                    buttong = 86f / 255;
                    buttonb = 86f / 255;
                }

            }
        }
        
    }

    /// <summary>
    /// Clears the slot. If its operator was unavailable, the latch is set first so the button fades
    /// back from red to grey.
    /// </summary>
    public void Click()
    {
        if (CheckUnavailable())
        {
            isForce = true;
        }
        dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star = -1;
        dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].id = -1;
    }

    /// <summary>
    /// True only when the slot holds a rarity from 3 to 6 and that tier's operator at the slot's id
    /// is not available. An empty slot (star -1) returns false.
    /// </summary>
    bool CheckUnavailable()
    {
        switch(dataLibrary.GetComponent<DataStorageScript>().up_slot_list[slotSerial - 1].star)
        {
            case 3:
                if (!dataLibrary.GetComponent<DataStorageScript>()
                    .three_stars[dataLibrary.GetComponent<DataStorageScript>()
                    .up_slot_list[slotSerial - 1].id].available)
                { return true; }
                break;
            case 4:
                if (!dataLibrary.GetComponent<DataStorageScript>()
                    .four_stars[dataLibrary.GetComponent<DataStorageScript>()
                    .up_slot_list[slotSerial - 1].id].available)
                { return true; }
                break;
            case 5:
                if (!dataLibrary.GetComponent<DataStorageScript>()
                    .five_stars[dataLibrary.GetComponent<DataStorageScript>()
                    .up_slot_list[slotSerial - 1].id].available)
                { return true; }
                break;
            case 6:
                if (!dataLibrary.GetComponent<DataStorageScript>()
                    .six_stars[dataLibrary.GetComponent<DataStorageScript>()
                    .up_slot_list[slotSerial - 1].id].available)
                { return true; }
                break;
            default: break;
        }
        return false;
    }
}
