/*
 * Drives one card in the up-operator grid: its label, its colors and what a click does, all keyed
 * by star and id into the DataStorageScript lists. UpEditorData sets id, star, upname and
 * setSpecialAvailable right after instantiating it. Start then finds the shared objects by name
 * and decides, once, whether the button can be pressed. Each frame Update recolors the card from
 * the entry's available or isSelected flag and clears isSelected on disabled cards. Depending on
 * setSpecialAvailable and randomMode, Click toggles available, hands the choice to the editor, or
 * toggles isSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpPrefabScript : MonoBehaviour
{
    /// <summary>
    /// Used directly as the index into the list chosen by star, whereas the builders read entries
    /// at position i + 1 and copy their id field.
    /// </summary>
    public int id;
    /// <summary>
    /// Selects the list: 6, 5, 4 or 3. Any other value makes every switch in this class do nothing.
    /// </summary>
    public int star;
    public string upname;
    public Text text;
    public Button button;
    /// <summary>
    /// Image that shows the card's state. Text is set white over orange or red and black over
    /// white.
    /// </summary>
    public Image buttonColor;

    public GameObject dataLibrary;
    /// <summary>
    /// The open editor, found in Start by the name GameObject.Find matches.
    /// </summary>
    public GameObject upeditor;

    /// <summary>
    /// true for cards built by UpdateSpecialData. Outside mode 3, such cards toggle availability
    /// rather than pick.
    /// </summary>
    public bool setSpecialAvailable;

    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        // GameObject.Find only returns an active object, so the editor must be active with exactly
        // this name when the card starts.
        upeditor = GameObject.Find("UpEditor(Clone)");

        // Runs only once, so interactable reflects availability and forcemode at the moment the
        // card starts. Later changes to those flags do not enable or disable it.
        CheckIfAvailable();

        text.text = upname;
    }

    // Update is called once per frame
    void Update()
    {
        // Special cards outside mode 3 show availability live: orange with white text when
        // available, white with black text when not. This overwrites any red tint CheckIfAvailable
        // set in Start.
        if (setSpecialAvailable && dataLibrary.GetComponent<DataStorageScript>().randomMode != 3)
        {
            switch (star)
            {
                case 6:
                    // The flag is read fresh each frame, so a toggle made in Click shows on the
                    // next frame.
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available)
                    {
                        buttonColor.color = new Color(
                            255f / 255f,
                            172f / 255f,
                            57f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        buttonColor.color = new Color(1f, 1f, 1f);
                        text.color = new Color(0f, 0f, 0f);
                    }
                    break;
                case 5:
                    if (dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available)
                    {
                        buttonColor.color = new Color(
                            255f / 255f,
                            172f / 255f,
                            57f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        buttonColor.color = new Color(1f, 1f, 1f);
                        text.color = new Color(0f, 0f, 0f);
                    }
                    break;
                case 4:
                    if (dataLibrary.GetComponent<DataStorageScript>().four_stars[id].available)
                    {
                        buttonColor.color = new Color(
                            255f / 255f,
                            172f / 255f,
                            57f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        buttonColor.color = new Color(1f, 1f, 1f);
                        text.color = new Color(0f, 0f, 0f);
                    }
                    break;
                case 3:
                    if (dataLibrary.GetComponent<DataStorageScript>().three_stars[id].available)
                    {
                        buttonColor.color = new Color(
                            255f / 255f,
                            172f / 255f,
                            57f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        buttonColor.color = new Color(1f, 1f, 1f);
                        text.color = new Color(0f, 0f, 0f);
                    }
                    break;
            }
        }

        // In mode 3 only pressable cards are recolored, from isSelected, with the same orange and
        // white scheme. Disabled cards keep whatever color they already had.
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            if (button.interactable)
            {
                switch (star)
                {
                    case 6:
                        if (dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected)
                        {
                            buttonColor.color = new Color(
                                255f / 255f,
                                172f / 255f,
                                57f / 255f);
                            text.color = new Color(1f, 1f, 1f);
                        }
                        else
                        {
                            buttonColor.color = new Color(1f, 1f, 1f);
                            text.color = new Color(0f, 0f, 0f);
                        }
                        break;
                    case 5:
                        if (dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected)
                        {
                            buttonColor.color = new Color(
                                255f / 255f,
                                172f / 255f,
                                57f / 255f);
                            text.color = new Color(1f, 1f, 1f);
                        }
                        else
                        {
                            buttonColor.color = new Color(1f, 1f, 1f);
                            text.color = new Color(0f, 0f, 0f);
                        }
                        break;
                    case 4:
                        if (dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected)
                        {
                            buttonColor.color = new Color(
                                255f / 255f,
                                172f / 255f,
                                57f / 255f);
                            text.color = new Color(1f, 1f, 1f);
                        }
                        else
                        {
                            buttonColor.color = new Color(1f, 1f, 1f);
                            text.color = new Color(0f, 0f, 0f);
                        }
                        break;
                    case 3:
                        if (dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected)
                        {
                            buttonColor.color = new Color(
                                255f / 255f,
                                172f / 255f,
                                57f / 255f);
                            text.color = new Color(1f, 1f, 1f);
                        }
                        else
                        {
                            buttonColor.color = new Color(1f, 1f, 1f);
                            text.color = new Color(0f, 0f, 0f);
                        }
                        break;
                }
            }
        }
        // A card that cannot be pressed clears its entry's isSelected on every frame, in any mode.
        if (!button.interactable)
        {
            switch (star)
            {
                case 6:
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected = false;
                    break;
                case 5:
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected = false;
                    break;
                case 4:
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected = false;
                    break;
                case 3:
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected = false;
                    break;
            }
        }
    }

    public void Click()
    {
        // Same test as in Update, so for special cards the click toggles exactly the flag that
        // Update displays.
        if(setSpecialAvailable && dataLibrary.GetComponent<DataStorageScript>().randomMode != 3)
        {
            switch (star)
            {
                case 6:
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available =
                        !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available;
                    break;
                case 5:
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available =
                        !dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available;
                    break;
                case 4:
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[id].available =
                        !dataLibrary.GetComponent<DataStorageScript>().four_stars[id].available;
                    break;
                case 3:
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[id].available =
                        !dataLibrary.GetComponent<DataStorageScript>().three_stars[id].available;
                    break;
            }
        }
        else
        {
            if (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3)
            {
                // Checking finish means a second click made before the editor closes does not
                // overwrite the first pick.
                if (!upeditor.GetComponent<UpEditorData>().finish)
                {
                    upeditor.GetComponent<UpEditorData>().id = id;
                    upeditor.GetComponent<UpEditorData>().star = star;
                    upeditor.GetComponent<UpEditorData>().upname = upname;
                    // finish is set last, after id, star and upname. UpEditorData.Update then
                    // closes the editor and stores star and id in a free slot.
                    upeditor.GetComponent<UpEditorData>().finish = true;
                }
            }
            else
            {
                // Mirrors the Update branch, so in mode 3 only pressable cards can toggle
                // selection.
                if (button.interactable)
                {
                    switch (star)
                    {
                        case 6:
                            dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected =
                                !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected;
                            break;
                        case 5:
                            dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected =
                                !dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected;
                            break;
                        case 4:
                            dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected =
                                !dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected;
                            break;
                        case 3:
                            dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected =
                                !dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected;
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Decides, from the entry's available flag, whether the button can be pressed. Available
    /// entries are pressable. Unavailable ones get a red tint and white text and stay pressable
    /// only under forcemode 1, or as a special card outside mode 3; otherwise they are disabled.
    /// For example, an unavailable five-star plain card with forcemode 0 is disabled, and Update
    /// then clears its isSelected every frame. A star outside 3 to 6 leaves interactable as the
    /// prefab has it.
    /// </summary>
    void CheckIfAvailable()
    {
        switch (star)
        {
            case 6:
                if (!dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1 ||
                        (setSpecialAvailable && dataLibrary.GetComponent<DataStorageScript>().randomMode != 3)) // force mode set
                    {
                        // Red marks a card that can be pressed even though its entry is
                        // unavailable.
                        buttonColor.color = new Color(
                            238f / 255f, 
                            70f / 255f,
                            70f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else button.interactable = true;

                break;
            case 5:
                if (!dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1 ||
                        (setSpecialAvailable && dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                    {
                        buttonColor.color = new Color(
                            238f / 255f,
                            70f / 255f,
                            70f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else button.interactable = true;

                break;
            case 4:
                if (!dataLibrary.GetComponent<DataStorageScript>().four_stars[id].available)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1 ||
                        (setSpecialAvailable && dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                    {
                        buttonColor.color = new Color(
                            238f / 255f,
                            70f / 255f,
                            70f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else button.interactable = true;

                break;
            case 3:
                if (!dataLibrary.GetComponent<DataStorageScript>().three_stars[id].available)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1 ||
                        (setSpecialAvailable && dataLibrary.GetComponent<DataStorageScript>().randomMode != 3))
                    {
                        buttonColor.color = new Color(
                            238f / 255f,
                            70f / 255f,
                            70f / 255f);
                        text.color = new Color(1f, 1f, 1f);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else button.interactable = true;

                break;
        }
    }
}
