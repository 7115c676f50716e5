/*
 * Uses the same animation scheme as DirectButtonClick but is driven by
 * DataStorageScript.forcemode. With forcemode 1 the selector fades in and slides to x 147 at 530
 * per second while the button turns red. Otherwise the selector fades out and slides back to 200
 * while the button returns to grey. Start caches the starting colors and position, and each Update
 * writes them and then steps them. Click toggles the mode rather than setting it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;

    public Image selector;
    public Image button;

    public GameObject noticePrefab;

    public GameObject cloneObj;
    public GameObject cloneParent;

    private float nowalpha;
    private float nowr;
    private float nowg;
    private float nowb;

    private float buttonr;
    private float buttong;
    private float buttonb;

    private float selectx;
    private float limitx;

    private int fadefactor;

    void Start()
    {
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;

        nowalpha = selector.color.a;
        nowr = selector.color.r;
        nowg = selector.color.g;
        nowb = selector.color.b;

        selectx = selector.rectTransform.anchoredPosition.x;
        limitx = 200;

        fadefactor = 0;

        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        selector.color = new Color(nowr, nowg, nowb, nowalpha);
        selector.rectTransform.anchoredPosition = new Vector2(selectx, selector.rectTransform.anchoredPosition.y);
        button.color = new Color(buttonr, buttong, buttonb, 255);

        if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1)
        {
            if (nowalpha < 1)
                nowalpha += 15 * Time.deltaTime;
            else
                nowalpha = 1;

            // Covering the 53 units from 200 to 147 at 530 per second takes 0.1 s.
            if (selectx > 147)
                selectx -= 530 * Time.deltaTime;
            else
                selectx = 147;
        }
        else
        {
            if (nowalpha > 0)
                nowalpha -= 15 * Time.deltaTime;
            else
                nowalpha = 0;

            if (selectx < 200)
                selectx += 530 * Time.deltaTime;
            else
                selectx = 200;
        }

        if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1)
        {
            // Red sets the pace: rising 152/255 at 15 times that rate takes 1/15 s. That is the
            // same time green and blue need to fall 16/255, so starting from grey 86, all three
            // reach 238, 70 and 70 together before the snap.
            if (buttonr < (238 / 255.0000f))
            {
                buttonr += (152 / 255.0000f) * 15f * Time.deltaTime;
                buttong -= (16 / 255.0000f) * 15f * Time.deltaTime;
                buttonb -= (16 / 255.0000f) * 15f * Time.deltaTime;
            }
            else
            {
                buttonr = (238 / 255.0000f);
                buttong = (70 / 255.0000f);
                buttonb = (70 / 255.0000f);
            }
        }
        else
        {
            if (buttonr > (86 / 255.0000f))
            {
                buttonr -= (152 / 255.0000f) * 15f * Time.deltaTime;
                buttong += (16 / 255.0000f) * 15f * Time.deltaTime;
                buttonb += (16 / 255.0000f) * 15f * Time.deltaTime;
            }
            else
            {
                buttonr = 86 / 255.0000f;
                buttong = 86 / 255.0000f;
                buttonb = 86 / 255.0000f;
            }
        }
    }

    public void Click()
    {
        // 1 - x maps 0 to 1 and 1 to 0, so each click flips the mode.
        dataLibrary.GetComponent<DataStorageScript>().forcemode = 1 - dataLibrary.GetComponent<DataStorageScript>().forcemode;
    }
}
