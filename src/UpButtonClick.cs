/*
 * Animates a mode button and its sliding selector highlight from the shared randomMode value on
 * the DataStorage object. Start caches the starting colors and selector x. Each Update writes the
 * cached values to the UI, then steps them toward the "mode 2" look or back to the idle look.
 * Click only sets randomMode to 2, so the animation follows the shared value rather than the click
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;
    public Image selector;
    public Image button;

    float nowalpha;
    float nowr;
    float nowg;
    float nowb;

    float buttonr;
    float buttong;
    float buttonb;

    float selectx;
    float limitx;

    int fadefactor;

    // Start is called before the first frame update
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
        limitx = 200f;
        fadefactor = 0;
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        // Cached values are written before they are stepped, so each change shows up on the
        // following frame.
        selector.color = new Color(nowr, nowg, nowb, nowalpha);

        selector.rectTransform.anchoredPosition =
            new Vector2(selectx, selector.rectTransform.anchoredPosition.y);

        button.color = new Color(buttonr, buttong, buttonb, 255f);

        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
        {
            if (nowalpha < 1f)
            {
                // At 15 per second the fade takes about 1/15 s, and at 500 per second the selector
                // slides from 200 to 150 in 0.1 s.
                nowalpha = nowalpha + 15f * Time.deltaTime;
            }
            else
            {
                nowalpha = 1f;
            }

            if(selectx > 150f)
            {
                selectx = selectx - 500f * Time.deltaTime;
            }
            else
            {
                selectx = 150f;
            }
        }
        else
        {
            if (nowalpha > 0f)
            {
                nowalpha = nowalpha - 15f * Time.deltaTime;
            }
            else
            {
                nowalpha = 0f;
            }

            if (selectx < 200f)
            {
                selectx = selectx + 500f * Time.deltaTime;
            }
            else
            {
                selectx = 200f;
            }
        }

        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
        {
            if(buttonr > 1f / 255f)
            {
                // The channel rates are sized so all three arrive together. Red drops 85/255 in
                // about 0.067 s at 5 per second, and in that time green gains 65/255 and blue
                // 128/255, moving from grey 86 to (1, 151, 214).
                buttonr -= 5f * Time.deltaTime;
                buttong += 3.8235297f * Time.deltaTime;
                buttonb += 7.5294123f * Time.deltaTime;
            }
            else
            {
                buttonr = 1f / 255f;
                buttong = 151f / 255f;
                buttonb = 214f / 255f;
            }
        }
        else
        {
            if (buttonr < 86f / 255f)
            {
                buttonr += 5f * Time.deltaTime;
                buttong -= 3.8235297f * Time.deltaTime;
                buttonb -= 7.5294123f * Time.deltaTime;
            }
            else
            {
                buttonr = 86f / 255f;
                buttong = 86f / 255f;
                buttonb = 86f / 255f;
            }
        }
    }

    public void Click()
    {
        dataLibrary.GetComponent<DataStorageScript>().randomMode = 2;
    }
}
