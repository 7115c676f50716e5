/*
 * Provides select-all, select-none and invert actions for the character list of one star tier in
 * DataStorageScript. Each action reads UpEditorData.sectorstar to choose the six, five, four or
 * three star array and its count. It then rewrites isSelected on elements 1 to count. Start
 * enables the button only when randomMode is 3. Update does nothing, so that choice holds until
 * the object starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirectSelectFunction : MonoBehaviour
{
    public GameObject dataLibrary;
    public GameObject upeditor;
    public Button button;

    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");

        // randomMode 3 is the value DirectButtonClick.Click stores, so this button is usable only
        // if that mode was active when the button started.
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            button.interactable = true;
        }
        else
        {
            button.interactable = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Marks every character of the chosen tier as selected, whatever its previous state.
    /// </summary>
    public void AllSelect()
    {
        int sum;

        // sectorstar must be 3 to 6. Any other value matches no case, and the method changes
        // nothing.
        int setstar = upeditor.GetComponent<UpEditorData>().sectorstar;

        switch (setstar)
        {
            case 6:
                sum = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
                // Indices run from 1 to count inclusive, so element 0 is never touched and the
                // array needs at least count + 1 entries. For example, count 4 writes indices 1,
                // 2, 3 and 4.
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[i].isSelected = true;

                break;
            case 5:
                sum = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[i].isSelected = true;
                break;
            case 4:
                sum = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[i].isSelected = true;
                break;
            case 3:
                sum = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[i].isSelected = true;
                break;
        }
    }

    /// <summary>
    /// Uses the same tier choice and index range as AllSelect, but clears each flag instead of
    /// setting it.
    /// </summary>
    public void AllNoSelect()
    {
        int sum;

        int setstar = upeditor.GetComponent<UpEditorData>().sectorstar;

        switch (setstar)
        {
            case 6:
                sum = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[i].isSelected = false;
                break;
            case 5:
                sum = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[i].isSelected = false;
                break;
            case 4:
                sum = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[i].isSelected = false;
                break;
            case 3:
                sum = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[i].isSelected = false;
                break;
        }
    }

    /// <summary>
    /// Flips each flag in the tier, so [true, false, true] becomes [false, true, false], and
    /// calling it twice restores the original selection.
    /// </summary>
    public void AllReverseSelect()
    {
        int sum;

        int setstar = upeditor.GetComponent<UpEditorData>().sectorstar;

        switch (setstar)
        {
            case 6:
                sum = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[i].isSelected = !dataLibrary.GetComponent<DataStorageScript>().six_stars[i].isSelected;
                break;
            case 5:
                sum = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[i].isSelected = !dataLibrary.GetComponent<DataStorageScript>().five_stars[i].isSelected;
                break;
            case 4:
                sum = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[i].isSelected = !dataLibrary.GetComponent<DataStorageScript>().four_stars[i].isSelected;
                break;
            case 3:
                sum = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
                for (int i = 1; i <= sum; i++)
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[i].isSelected = !dataLibrary.GetComponent<DataStorageScript>().three_stars[i].isSelected;
                break;
        }
    }
}
