/*
 * Toggles the shared performance flag between 0 and 1, updates the label to match, and tints the
 * button toward blue for 0 or red for 1. Start and Click set the label, while Update moves the
 * colour a little each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerformanceButtonClick : MonoBehaviour
{
    //点击按钮，设置性能 或 画质优先
    public GameObject dataLibrary; 
    public Image button;
    public Text text;
    private float nowalpha, nowr, nowg, nowb;
    private float buttonr, buttong, buttonb;
    private float selectx, limitx;
    private int fadefactor;
    
    void Start()
    {
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;
        limitx = 200;
        fadefactor = 0;
        dataLibrary = GameObject.Find("DataStorage");

        if (dataLibrary.GetComponent<DataStorageScript>().performance == 0)
        {
            text.text = "画质优先模式";
        }
        else
        {
            text.text = "性能优先模式";
        }
    }

    void Update()
    {
        button.color = new Color(buttonr, buttong, buttonb, 255);
        if (dataLibrary.GetComponent<DataStorageScript>().performance == 0)
        {
            if (buttonr > (1f / 255))
            {
                // These rates share one duration: red falling 237/255 at 13.94 per second takes
                // about 0.067 s, and green's 81/255 and blue's 144/255 need 4.76 and 8.47 per
                // second to finish together.
                buttonr -= 13.9411764871f * Time.deltaTime;
                buttong += 4.7647059239f * Time.deltaTime;
                buttonb += 8.4705885423f * Time.deltaTime;
            }
            else
            {
                // Once red passes its bound, all channels snap to the exact color.
                buttonr = 1f / 255;
                buttong = 151f / 255;
                buttonb = 214f / 255;
            }
        }
        else
        {
            if (buttonr < (238f / 255))
            {
                buttonr += 13.9411764871f * Time.deltaTime;
                buttong -= 4.7647059239f * Time.deltaTime;
                buttonb -= 8.4705885423f * Time.deltaTime;
            }
            else
            {
                buttonr = 238f / 255;
                buttong = 70f / 255;
                buttonb = 70f / 255;
            }
        }
    }

    public void Click()
    {
        // Subtracting from 1 flips 0 and 1; any other stored value would not be flipped into that
        // range.
        dataLibrary.GetComponent<DataStorageScript>().performance = 1 - dataLibrary.GetComponent<DataStorageScript>().performance;
        if(dataLibrary.GetComponent<DataStorageScript>().performance == 0)
        {
            text.text = "画质优先模式";
        }
        else
        {
            text.text = "性能优先模式";
        }
    }
}
