/*
 * Shows a star-level selector button like SectorCode but only swaps sprites, with no colour fade.
 * It writes its sectorid into the up editor on click and shows the selected sprite while
 * sectorstar matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class SectorCode_SP : MonoBehaviour
{
    //UP专属自定义卡池星级显示框按钮
    public GameObject upeditor;
    public Sprite button1, button2;
    public Image button;
    public int sectorid;
    private int spritesector;

    void Start()
    {
        spritesector = 0;
        button1 = Resources.Load("speditorbutton_select", typeof(Sprite)) as Sprite;
        button2 = Resources.Load("speditorbutton", typeof(Sprite)) as Sprite;

    }

    // Update is called once per frame
    void Update()
    {
        if (upeditor.GetComponent<UpEditorData>().sectorstar == sectorid)
        {
            // spritesector starts at 0, which assumes the selected sprite is showing, so an
            // unselected button swaps to the other sprite on its first frame.
            if (spritesector == 1)
            {
                spritesector = 0;
                button.sprite = button1;
            }
        }
        else
        {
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
