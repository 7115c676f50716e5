/*
 * Shows the gacha summary panel: it fades in, lays out one card per recorded character, and lets
 * the player reset the stored counters or close the panel. Start copies the per-rarity counts from
 * the DataStorage object and fills in the total text. Update then drives a shared alpha through
 * the status values: 0 fades in, 1 is shown, and 2 fades out and destroys the panel. Reaching
 * status 1 starts the SpawnCard coroutine, which places the cards one frame at a time. ClearClick
 * needs two presses before ClearPrefabs zeroes the PlayerPrefs counters and moves the panel to
 * status 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaUIScript : MonoBehaviour
{

    public GameObject DataLibrary;

    public Canvas canvas;

    public CanvasGroup canvasGroup;

    public GameObject displayArea;

    public GameObject cardPrefabUp, cardPrefabDown, cardObj, cardParent;
    public Text totalText,clearText;
    /// <summary>
    /// Status 0 means fading in, 1 means cards shown, and 2 means fading out and then destroying
    /// the panel; both ExitClick and ClearPrefabs set 2.
    /// </summary>
    public int status;
    /// <summary>
    /// This fade value is written to canvasGroup at the end of every Update, so the whole panel
    /// fades as one.
    /// </summary>
    private float alpha;
    /// <summary>
    /// These counts are copied once in Start, so SpawnCard and ClearPrefabs walk the list lengths
    /// as they were when the panel opened.
    /// </summary>
    private int six_count, five_count, four_count, three_count;
    /// <summary>
    /// The value is 0 when idle, 1 after the first Clear press, and 2 while clearing; at 2
    /// ExitClick is ignored so the reset finishes first.
    /// </summary>
    private int clear_safety;

    void Start()
    {
        DataLibrary = GameObject.Find("DataStorage");
        canvas.worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        six_count = DataLibrary.GetComponent<DataStorageScript>().six_star_count;
        five_count = DataLibrary.GetComponent<DataStorageScript>().five_star_count;
        four_count = DataLibrary.GetComponent<DataStorageScript>().four_star_count;
        three_count = DataLibrary.GetComponent<DataStorageScript>().three_star_count;
        // Each pull costs 600, and that amount is divided by 180 and rounded up; for example 10
        // pulls give 6000 and 6000/180 = 33.3, shown as 34.
        totalText.text = "您已寻访 " + PlayerPrefs.GetInt("gacha_total") + " 次，共计消耗 " + (PlayerPrefs.GetInt("gacha_total") * 600) + " 枚合成玉（约为 " + Mathf.Ceil(((PlayerPrefs.GetInt("gacha_total") * 600) / 180f)) + " 颗至纯源石）";
        alpha = 0;
        status = 0;
        clear_safety = 0;
    }


    void Update()
    {
        if (status == 0)
        {
            //fade in
            if (alpha < 1)
            {
                // At 5 per second the fade-in takes about 0.2 s whatever the frame rate.
                alpha += 5 * Time.deltaTime;
            }

            // Only the frame that pushes alpha past 1 gets here, so the coroutine is started once
            // and status leaves 0 for good.
            if (alpha > 1)
            {
                alpha = 1;
                status = 1;
                StartCoroutine("SpawnCard");
            }
        }

        if (status == 2)
        {
            if (alpha > 0)
            {
                alpha -= 5 * Time.deltaTime;
            }
            if (alpha < 0)
            {
                alpha = 0;
                // The panel removes itself only after it is fully transparent.
                Destroy(gameObject);
            }
        }

        canvasGroup.alpha = alpha;
    }

    //抽卡数量统计
    IEnumerator SpawnCard()
    {
        // The value i is shared by all four rarity loops and total counts every card placed.
        int i = 0;
        // The cards snake through columns: a top card at y 245, then a bottom card at y -220, and
        // only after the bottom card do the column x and the scroll width move on.
        int total = 0;
        //mode一开始设置为0,0会开启向上生成的预制体,1会开启向下生成的预制体
        int mode = 0;
        //卡片的位置设置变量
        float x = 162;
        //显示区域变量
        float displaySize = 315;

        //6星算法
        for (i = 1; i <= six_count; i++)
        {
            //mode为0生成上面的卡片
            if (mode == 0)
            {
                cardObj = Instantiate(cardPrefabUp);
                cardObj.transform.SetParent(cardParent.transform);
                // After reparenting, z is zeroed and the scale reset to 1, so the card sits flat
                // in the canvas whatever the parent's transform.
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, 245);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                // Resetting the scale here stops the card taking on a scale carried over from the
                // reparenting.
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            //mode为1生成下面的卡
            else
            {
                cardObj = Instantiate(cardPrefabDown);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, -220);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }

            // Each rarity list is read from index 1 through its count, copying the card's id,
            // sprite, name, grade and flags from the shared data object.
            cardObj.GetComponent<CharCardScript>().id = DataLibrary.GetComponent<DataStorageScript>().six_stars[i].id;
            cardObj.GetComponent<CharCardScript>().sprite = DataLibrary.GetComponent<DataStorageScript>().six_stars[i].sprite;
            cardObj.GetComponent<CharCardScript>().charname = DataLibrary.GetComponent<DataStorageScript>().six_stars[i].name;
            cardObj.GetComponent<CharCardScript>().star = DataLibrary.GetComponent<DataStorageScript>().six_stars[i].grade;
            cardObj.GetComponent<CharCardScript>().isExternal = DataLibrary.GetComponent<DataStorageScript>().six_stars[i].isExternal;
            cardObj.GetComponent<CharCardScript>().available = DataLibrary.GetComponent<DataStorageScript>().six_stars[i].available;
            // The column only advances after its bottom card. For example, cards 1 and 2 both sit
            // at x 162 with width 315; after card 2, x is 407 and the width is 560, so card 3
            // starts the next column.
            if (mode == 1)
            {
                //这里是模式为1时，即生成到下面的卡片的时候
                //显示区域增加245，x轴同样右移245
                displaySize += 245;
                x += 245;
            }
            // This flips between 0 and 1, and because mode is kept across the four loops a column
            // begun by one rarity is finished by the next.
            mode = 1 - mode;
            total++;
            // Only the width grows; the height stays at 96.5 × 10 = 965.
            displayArea.GetComponent<RectTransform>().sizeDelta = new Vector2(displaySize, 96.5f * 10);
            // Yielding once per card makes the cards appear one per frame instead of all in a
            // single frame.
            yield return null;
        }

        //下边的算法同上，使用for循环，不断向上述一样排序
        for (i = 1; i <= five_count; i++)
        {

            if (mode == 0)
            {
                cardObj = Instantiate(cardPrefabUp);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, 245);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            else
            {
                cardObj = Instantiate(cardPrefabDown);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, -220);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            cardObj.GetComponent<CharCardScript>().id = DataLibrary.GetComponent<DataStorageScript>().five_stars[i].id;
            cardObj.GetComponent<CharCardScript>().sprite = DataLibrary.GetComponent<DataStorageScript>().five_stars[i].sprite;
            cardObj.GetComponent<CharCardScript>().charname = DataLibrary.GetComponent<DataStorageScript>().five_stars[i].name;
            cardObj.GetComponent<CharCardScript>().star = DataLibrary.GetComponent<DataStorageScript>().five_stars[i].grade;
            cardObj.GetComponent<CharCardScript>().isExternal = DataLibrary.GetComponent<DataStorageScript>().five_stars[i].isExternal;
            cardObj.GetComponent<CharCardScript>().available = DataLibrary.GetComponent<DataStorageScript>().five_stars[i].available;
            if (mode == 1)
            {
                displaySize += 245;
                x += 245;
            }
            mode = 1 - mode;
            total++;
            displayArea.GetComponent<RectTransform>().sizeDelta = new Vector2(displaySize, 96.5f * 10);
            yield return null;
        }

        //同理
        for (i = 1; i <= four_count; i++)
        {
            if (mode == 0)
            {
                cardObj = Instantiate(cardPrefabUp);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, 245);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            else
            {
                cardObj = Instantiate(cardPrefabDown);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, -220);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            cardObj.GetComponent<CharCardScript>().id = DataLibrary.GetComponent<DataStorageScript>().four_stars[i].id;
            cardObj.GetComponent<CharCardScript>().sprite = DataLibrary.GetComponent<DataStorageScript>().four_stars[i].sprite;
            cardObj.GetComponent<CharCardScript>().charname = DataLibrary.GetComponent<DataStorageScript>().four_stars[i].name;
            cardObj.GetComponent<CharCardScript>().star = DataLibrary.GetComponent<DataStorageScript>().four_stars[i].grade;
            cardObj.GetComponent<CharCardScript>().isExternal = DataLibrary.GetComponent<DataStorageScript>().four_stars[i].isExternal;
            cardObj.GetComponent<CharCardScript>().available = DataLibrary.GetComponent<DataStorageScript>().four_stars[i].available;
            if (mode == 1)
            {
                displaySize += 245;
                x += 245;
            }
            mode = 1 - mode;
            total++;
            displayArea.GetComponent<RectTransform>().sizeDelta = new Vector2(displaySize, 96.5f * 10);
            yield return null;
        }

        //同理
        for (i = 1; i <= three_count; i++)
        {
            if (mode == 0)
            {
                cardObj = Instantiate(cardPrefabUp);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, 245);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            else
            {
                cardObj = Instantiate(cardPrefabDown);
                cardObj.transform.SetParent(cardParent.transform);
                cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(x, -220);
                cardObj.transform.localPosition = new Vector3(cardObj.transform.localPosition.x, cardObj.transform.localPosition.y, 0);
                cardObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
            cardObj.GetComponent<CharCardScript>().id = DataLibrary.GetComponent<DataStorageScript>().three_stars[i].id;
            cardObj.GetComponent<CharCardScript>().sprite = DataLibrary.GetComponent<DataStorageScript>().three_stars[i].sprite;
            cardObj.GetComponent<CharCardScript>().charname = DataLibrary.GetComponent<DataStorageScript>().three_stars[i].name;
            cardObj.GetComponent<CharCardScript>().star = DataLibrary.GetComponent<DataStorageScript>().three_stars[i].grade;
            cardObj.GetComponent<CharCardScript>().isExternal = DataLibrary.GetComponent<DataStorageScript>().three_stars[i].isExternal;
            cardObj.GetComponent<CharCardScript>().available = DataLibrary.GetComponent<DataStorageScript>().three_stars[i].available;
            // After the final 3-star card the column does not advance, so no empty trailing width
            // is added; this check exists only in this last loop.
            if (mode == 1 && i!=three_count)
            {
                displaySize += 245;
                x += 245;
            }
            mode = 1 - mode;
            total++;
            displayArea.GetComponent<RectTransform>().sizeDelta = new Vector2(displaySize, 96.5f * 10);
            yield return null;
        }
    }

    //退出fade in
    public void ExitClick()
    {
        // Closing is blocked once clearing has started (clear_safety 2); ClearPrefabs starts the
        // fade-out itself when it is done.
        if(clear_safety!=2)
            status = 2;
    }

    //清空计数器不加说明了
    public void ClearClick()
    {
        // The first press only asks for confirmation and the second starts the reset; presses
        // during or after clearing fall through both branches and do nothing.
        if(clear_safety == 0)
        {
            clear_safety = 1;
            clearText.text = "确认清除吗";
        }
        else if(clear_safety == 1)
        {
            clearText.text = "正在清除";
            clear_safety = 2;
            StartCoroutine("ClearPrefabs");
        }
    }

    //清空计数器不加说明了
    IEnumerator ClearPrefabs()
    {
        int i;

        // The total pull count is reset first, so the total shown next time the panel opens is 0.
        PlayerPrefs.SetInt("gacha_total", 0);

        for (i = 1; i <= six_count; i++)
        {
            // Each character's counter is stored under its sprite string, and one key is reset per
            // frame across all four rarity lists.
            PlayerPrefs.SetInt(DataLibrary.GetComponent<DataStorageScript>().six_stars[i].sprite, 0);
            yield return null;
        }

        for (i = 1; i <= five_count; i++)
        {
            PlayerPrefs.SetInt(DataLibrary.GetComponent<DataStorageScript>().five_stars[i].sprite, 0);
            yield return null;
        }

        for (i = 1; i <= four_count; i++)
        {
            PlayerPrefs.SetInt(DataLibrary.GetComponent<DataStorageScript>().four_stars[i].sprite, 0);
            yield return null;
        }

        for (i = 1; i <= three_count; i++)
        {
            PlayerPrefs.SetInt(DataLibrary.GetComponent<DataStorageScript>().three_stars[i].sprite, 0);
            yield return null;
        }

        clearText.text = "已清除";
        // When every key is reset, the panel fades out and destroys itself through Update.
        status = 2;
    }
}
