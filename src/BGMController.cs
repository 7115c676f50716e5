/*
 * Keeps a background music source alive across scene loads and shows and toggles its on/off state.
 * That state is held in the DataStorage object's isBGM flag. On start, music plays only if it is
 * switched on and isBGMStart says it has not been started yet, so reloading this scene does not
 * restart the track. Click flips the flag and pauses or resumes the source.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMController : MonoBehaviour
{
    public GameObject dataLibrary;
    public GameObject BGM;
    public Text switchPlacer;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        BGM = GameObject.Find("BGM");
        DontDestroyOnLoad(BGM);
        if (dataLibrary.GetComponent<DataStorageScript>().isBGM)
        {
            switchPlacer.text = "ON";
            if(!dataLibrary.GetComponent<DataStorageScript>().isBGMStart)
            {
                BGM.GetComponent<AudioSource>().Play();
                dataLibrary.GetComponent<DataStorageScript>().isBGMStart = true;
            }
        }
        else
        {
            switchPlacer.text = "OFF";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Click()
    {
        if (dataLibrary.GetComponent<DataStorageScript>().isBGM)
        {
            dataLibrary.GetComponent<DataStorageScript>().isBGM = false;
            switchPlacer.text = "OFF";
            // Pause rather than Stop, so switching back on with Play resumes the track where it
            // left off.
            BGM.GetComponent<AudioSource>().Pause();
        }
        else
        {
            dataLibrary.GetComponent<DataStorageScript>().isBGM = true;
            BGM.GetComponent<AudioSource>().Play();
            dataLibrary.GetComponent<DataStorageScript>().isBGMStart = true;
            switchPlacer.text = "ON";
        }
    }

}
