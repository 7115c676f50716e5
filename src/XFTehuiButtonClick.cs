/*
 * Toggles the shared fivestarinten flag on the DataStorage object between 0 and 1 and shows its
 * state. Start and Click set the label text and colour. Each frame, Update eases the button's
 * green and blue channels toward 1 while the flag is 0, or down toward 172/255 and 57/255 while it
 * is 1. Turning the flag on also restarts fivestarinten_count at 10, which the pull code counts
 * down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class XFTehuiButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;
    public Image button;
    public Text text;
    private float nowalpha;
    private float nowr, nowg, nowb;
    private float buttonr, buttong, buttonb;
    private float selectx, limitx;
    private int fadefactor;
    // Start is called before the first frame update
    void Start()
    {
        // Red is read once here and never changed, so only green and blue animate.
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;
        limitx = 200;
        fadefactor = 0;
        dataLibrary = GameObject.Find("DataStorage");
        if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            text.text = "新寻访特惠禁用";
            text.color = new Color(0, 0, 0, 1);
        }
        else
        {
            text.text = "新寻访特惠启用";
            text.color = new Color(1, 1, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        button.color = new Color(buttonr, buttong, buttonb, 255);
        if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            if (buttong < 1)
            {
                // At 60 fps deltaTime is about 0.0167, so each channel rises by about 0.25 per
                // frame and goes from 172/255 to the clamp at 1 within two frames.
                buttong += 15f * Time.deltaTime;
                buttonb += 15f * Time.deltaTime;
            }
            else
            {
                buttong = 1;
                buttonb = 1;
            }
        }
        else
        {
            // Only green is tested, so blue snaps to its target at the moment green reaches
            // 172/255.
            if (buttong > 172f / 255f)
            {
                buttong -= 15f * 172f / 255f * Time.deltaTime;
                buttonb -= 15f * 57f / 255f * Time.deltaTime;
            }
            else
            {
                buttong = 172f / 255f;
                buttonb = 57f / 255f;
            }
        }
    }

    public void Click()
    {
        // 1 - x swaps 0 and 1, so the flag stays binary as long as it starts at 0 or 1.
        dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 1 - dataLibrary.GetComponent<DataStorageScript>().fivestarinten;
        if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            text.text = "新寻访特惠禁用";
            text.color = new Color(0, 0, 0, 1);
        }
        else
        {
            text.text = "新寻访特惠启用";
            text.color = new Color(1, 1, 1, 1);
            // Each time the offer is switched on, a fresh countdown of 10 starts.
            dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
        }
    }
}
