/*
 * Animates the standard-pool button toward a selected or unselected look, based on the shared
 * randomMode value. When randomMode is 1 the selector image fades in and slides from x 200 to 150,
 * and the button tints from grey toward blue; any other value runs both animations back. Click
 * only sets randomMode to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalButtonClick : MonoBehaviour
{
    //点击常驻卡池
    public GameObject dataLibrary;
    public Image selector;
    public Image button;
    private float nowalpha,nowr,nowg,nowb;
    private float buttonr, buttong, buttonb;
    private float selectx,limitx;
    private int fadefactor;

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
        limitx = 200;
        fadefactor = 0;
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        // The values from the previous frame are applied first and then stepped, so each change
        // shows one frame later.
        selector.color = new Color(nowr,nowg,nowb,nowalpha);
        selector.rectTransform.anchoredPosition = new Vector2(selectx,selector.rectTransform.anchoredPosition.y);
        button.color = new Color(buttonr, buttong, buttonb, 255);
        if(dataLibrary.GetComponent<DataStorageScript>().randomMode == 1)
        {
            if (nowalpha < 1)
            {
                nowalpha += 15 * Time.deltaTime;
            }
            else
            {
                nowalpha = 1;
            }
            // The selector slides at 500 units per second and is snapped to exactly 150 once it
            // passes.
            if (selectx > 150)
            {
                selectx -= 500 * Time.deltaTime;
            }
            else
            {
                selectx = 150;
            }
        }
        else
        {
            if (nowalpha > 0)
            {
                nowalpha -= 15 * Time.deltaTime;
            }
            else
            {
                nowalpha = 0;
            }
            if (selectx < 200)
            {
                selectx += 500 * Time.deltaTime;
            }
            else
            {
                selectx = 200;
            }
        }

        if(dataLibrary.GetComponent<DataStorageScript>().randomMode == 1)
        {
            if (buttonr > (1f / 255))
            {
                buttonr -= 5 * Time.deltaTime;
                // The channel rates share one duration: red falls 85/255 at 5 per second, which
                // takes about 0.067 s, and green rising 65/255 and blue rising 128/255 need 3.82
                // and 7.53 per second to finish in the same time.
                buttong += 3.8235298052f * Time.deltaTime;
                buttonb += 7.5294124543f * Time.deltaTime;
            }
            else
            {
                // Once red crosses its bound, all three channels snap to the exact target color,
                // removing any overshoot left by the frame steps.
                buttonr = 1f / 255;
                buttong = 151f / 255;
                buttonb = 214f / 255;
            }
        }
        else
        {
            if (buttonr < (86f / 255))
            {
                buttonr += 5 * Time.deltaTime;
                buttong -= 3.8235298052f * Time.deltaTime;
                buttonb -= 7.5294124543f * Time.deltaTime;
            }
            else
            {
                buttonr = 86f/255;
                buttong = 86f / 255;
                buttonb = 86f / 255;
            }
        }
    }

    public void Click()
    {
        // This button never changes randomMode back; the reverse animation runs only when
        // something else writes another value.
        dataLibrary.GetComponent<DataStorageScript>().randomMode = 1;
    }
}
