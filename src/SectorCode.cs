/*
 * Makes a star-level selector button that writes its sectorid into the up editor when clicked.
 * Each frame the button highlights while the editor's sectorstar equals that id, shifting its tint
 * and swapping its sprite. Both sprites are loaded from Resources in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SectorCode : MonoBehaviour
{
    //自定义卡池星级显示框按钮
    public GameObject upeditor;
    public Sprite button1, button2;
    public Image button;
    public int sectorid;
    private float buttonr, buttong, buttonb;
    private int spritesector;
    
    void Start()
    {
        spritesector = 0;
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;
        button1 = Resources.Load("sector_button", typeof(Sprite)) as Sprite;
        button2 = Resources.Load("sector_button_2", typeof(Sprite)) as Sprite;
    }

    void Update()
    {
        button.color = new Color(buttonr, buttong, buttonb, 255);

        if (upeditor.GetComponent<UpEditorData>().sectorstar == sectorid)
        {
            if (buttonr > (1f / 255))
            {
                // Red drives the timing: 39/255 at 9.18 × 0.25 per second takes about 0.067 s.
                // When red crosses its bound, all three channels snap to the target, whatever
                // green and blue have reached by then.
                buttonr -= 9.1764709949f * 0.25f * Time.deltaTime;
                buttong += 5.1764707565f * 0.25f * Time.deltaTime;
                buttonb += 8 * 0.25f * Time.deltaTime;
            }
            else
            {
                buttonr = 1f / 255;
                buttong = 151f / 255;
                buttonb = 214f / 255;
            }

            // spritesector remembers which sprite is applied, so the sprite is assigned only when
            // the selection changes, not every frame.
            if (spritesector == 1)
            {
                spritesector = 0;
                button.sprite = button1;
            }
        }
        else
        {
            if (buttonr < (40f / 255))
            {
                buttonr += 9.1764709949f * 0.25f * Time.deltaTime;
                buttong -= 5.1764707565f * 0.25f * Time.deltaTime;
                buttonb -= 8 * 0.25f * Time.deltaTime;
            }
            else
            {
                buttonr = 40f / 255;
                buttong = 109f / 255;
                buttonb = 180f / 255;
            }

            // Since spritesector starts at 0, an unselected button switches to its second sprite
            // on the first frame.
            if (spritesector == 0)
            {
                spritesector = 1;
                button.sprite = button2;
            }
        }
    }

    public void Click()
    {
        upeditor.GetComponent<UpEditorData>().sectorstar = sectorid;
    }
}
