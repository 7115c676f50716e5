using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class backButtonPure : MonoBehaviour
{
    public GameObject dataLibrary;

    // Use this for initialization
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
        SceneManager.LoadScene("TitleSceneRetry");
    }
}
