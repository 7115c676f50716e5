/*
 * Animates a mode button and its selector mark from DataStorageScript.randomMode on the
 * "DataStorage" object. Start caches the starting colors and the selector's x. Each Update first
 * writes the cached values, then moves them one step toward their targets. With randomMode 3 the
 * selector fades in and slides to x 150 while the button turns blue; otherwise the selector fades
 * out and slides to 200 while the button turns grey. Click only ever sets randomMode to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirectButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;

    public Image selector;
    public Image button;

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
        // Values are written before they are stepped, so what is shown lags the state by one
        // frame.
        selector.color = new Color(nowr, nowg, nowb, nowalpha);
        selector.rectTransform.anchoredPosition = new Vector2(selectx, selector.rectTransform.anchoredPosition.y);
        button.color = new Color(buttonr, buttong, buttonb, 255);

        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            if (nowalpha < 1)
                nowalpha += 15 * Time.deltaTime;
            else
                nowalpha = 1;
            
            if (selectx > 150)
                selectx -= 500 * Time.deltaTime;
            else
                selectx = 150;
        }
        else
        {
            if (nowalpha > 0)
                nowalpha -= 15 * Time.deltaTime;
            else
                nowalpha = 0;

            if (selectx < 200)
                selectx += 500 * Time.deltaTime;
            else
                selectx = 200;
        }

        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            // Red decides when the blend ends, and the rates bring all three channels in together
            // from grey. Red falls 85/255 at 5 per second, which takes about 0.067 s. In that time
            // green gains 65/255 and blue gains 128/255, reaching 151/255 and 214/255. The else
            // branch then snaps the exact values.
            if (buttonr > (1 / 255.0000f))
            {
                buttonr -= 5f * Time.deltaTime;
                buttong += (65 / 255.0000f) * 15f * Time.deltaTime;
                buttonb += (128 / 255.0000f) * 15f * Time.deltaTime;
            }
            else
            {
                buttonr = 1 / 255.0000f;
                buttong = 151 / 255.0000f;
                buttonb = 214 / 255.0000f;
            }
        }
        else
        {
            if (buttonr < (86 / 255.0000f))
            {
                buttonr += 5f * Time.deltaTime;
                buttong -= (65 / 255.0000f) * 15f * Time.deltaTime;
                buttonb -= (128 / 255.0000f) * 15f * Time.deltaTime;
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
        dataLibrary.GetComponent<DataStorageScript>().randomMode = 3;
    }
}
