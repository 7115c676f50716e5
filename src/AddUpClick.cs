/*
 * Opens one editor instance under a given parent when the button is clicked. Each frame it
 * disables the button while all five up slots in the shared DataStorage object hold a star value
 * other than -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddUpClick : MonoBehaviour
{
    public GameObject editorPrefab;
    public GameObject editorParent;
    public GameObject cloneObj;
    public GameObject dataLibrary;
    public Button button;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        if (CheckIfFull())
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }
    public void Click()
    {
        // While the opened editor still exists, further clicks do nothing. Once that object is
        // destroyed, the reference compares equal to null in Unity, so another editor can be
        // opened.
        if (cloneObj == null)
        {
            cloneObj = Instantiate(editorPrefab);
            cloneObj.transform.SetParent(editorParent.transform);
            cloneObj.transform.position = new Vector3(0f, 0f, 0f);
        }
    }

    bool CheckIfFull()
    {
        int counter = 0;
        // Only slots 0 to 4 are read. For example, stars of 3, 5, -1, 4 and 6 give a counter of 4,
        // so the button stays enabled.
        for(int i = 0; i < 5; i ++)
        {
            if(dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star != -1)
            {
                counter++;
            }
        }
        if(counter == 5)
        {
            return true;
        }
        return false;
    }
}
