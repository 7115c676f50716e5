using UnityEngine;

public class upClicked : MonoBehaviour
{
    public GameObject dataLibrary;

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
        // Mode 2 is the one in which onTenButtonClick draws from the rate-up slots.
        dataLibrary.GetComponent<DataStorageScript>().randomMode = 2;
    }
}
