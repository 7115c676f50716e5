/*
 * Handles a skip button: it finds the shared DataStorage object and, on Click, loads the
 * single-result title scene when getMode is 1 or the ten-result scene when getMode is 2; any other
 * mode does nothing.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class backButton : MonoBehaviour
{
    public GameObject dataLibrary;
    public Text buttonText;

    // Use this for initialization
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        buttonText.text = "SKIP";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        if (dataLibrary.GetComponent<DataStorageScript>().getMode == 1)
        {
            SceneManager.LoadScene("TitleSceneRetry");
        }
        else if (dataLibrary.GetComponent<DataStorageScript>().getMode == 2)
        {
            SceneManager.LoadScene("TenResultBillboard_Mobile");
        }
    }
}
