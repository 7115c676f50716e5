using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class normalClicked : MonoBehaviour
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
        dataLibrary.GetComponent<DataStorageScript>().randomMode = 1;
    }
}
