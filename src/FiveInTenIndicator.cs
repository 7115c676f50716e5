/*
 * Fades a counter panel in while DataStorageScript.fivestarinten is non-zero and out while it is
 * zero, at 5 per second. It shows fivestarinten_count on every frame. Start sets alpha straight to
 * 0 or 1, so the initial state appears without a fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class FiveInTenIndicator : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public GameObject DataLibrary;
    public Text text;

    private float alpha;

    // Start is called before the first frame update
    void Start()
    {
        DataLibrary = GameObject.Find("DataStorage");

        if (DataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
            alpha = 0;
        else
            alpha = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (DataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            // The clamp runs on the frame after alpha crosses 0, so for one frame alpha can hold a
            // slightly negative value.
            if (alpha > 0f)
                alpha -= 5f * Time.deltaTime;
            else if (alpha < 0)
                alpha = 0;
        }
        else
        {
            if (alpha < 1f)
                alpha += 5f * Time.deltaTime;
            else if (alpha > 1)
                alpha = 1;
        }

        canvasGroup.alpha = alpha;
        text.text = DataLibrary.GetComponent<DataStorageScript>().fivestarinten_count.ToString();
    }
}
