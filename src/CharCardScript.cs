/*
 * Shows one character card in the gacha log and fades it in and out. The public fields star,
 * charname, sprite, isExternal and available must be set before Start, because Start runs SetData
 * once. SetData picks the obtained or not-obtained look from the PlayerPrefs count stored under
 * the sprite key, fills in sprites and texts, and starts FadeIn. Update starts FadeOut once, when
 * the log UI's status reaches 2. SetData and both coroutines share alpha and the tint, and each
 * coroutine rewrites every renderer on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CharCardScript : MonoBehaviour
{
    public int id;
    public int star;
    public string charname;
    public string sprite;
    public bool isExternal;
    public bool available;

    public GameObject uiParent;

    public CanvasGroup maincard;
    public GameObject infopad_pos;
    public SpriteRenderer infopad;
    public SpriteRenderer character;
    public SpriteRenderer starpad;
    public SpriteRenderer bg;
    public Image timepad;
    public Text getstatus;
    public Text getnum;
    public Text charnametag;


    private float alpha;

    /// <summary>
    /// Tint shared by timepad and infopad. SetData chooses it and the coroutines reapply it every
    /// frame, so fading only changes alpha.
    /// </summary>
    private float colorr;
    private float colorg;
    private float colorb;

    private bool fadeOutStarted;

    // Start is called before the first frame update
    void Start()
    {
        // Update reads GachaUIScript from this object on every frame, so the log UI must already
        // exist under this name when the card starts.
        uiParent = GameObject.Find("GachaLogUI(Clone)");

        alpha = 0;
        fadeOutStarted = false;

        SetData();
    }

    // Update is called once per frame
    void Update()
    {
        // Status is polled every frame, so fadeOutStarted keeps the fade-out from restarting. Alpha
        // is forced to 1 and FadeIn is stopped by name so the two coroutines never fight over alpha.
        if(uiParent.GetComponent<GachaUIScript>().status == 2 && fadeOutStarted == false)
        {
            alpha = 1;
            fadeOutStarted = true;
            StartCoroutine("FadeOut");
            StopCoroutine("FadeIn");
        }
    }

    void SetData()
    {
        infopad_pos.GetComponent<RectTransform>().anchoredPosition = new Vector2(110f, 60.94f);
        infopad_pos.GetComponent<RectTransform>().sizeDelta = new Vector2(220f, 121.27f);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a character that was never saved
        // counts as not obtained. A stored 3 takes this branch, and getnum later shows 3.
        if (PlayerPrefs.GetInt(sprite) != 0)
        {
            colorr = 1 / 255.0000f;
            colorg = 151 / 255.0000f;
            colorb = 214 / 255.0000f;

            bg.sprite = Resources.Load("CharCard/gacha_card_" + star.ToString(), typeof(Sprite)) as Sprite;

            timepad.color = new Color(colorr, colorg, colorb, alpha);
            infopad.color = new Color(colorr, colorg, colorb, alpha);
            starpad.color = new Color(255 / 255.0000f, 224 / 255.0000f, 57 / 255.0000f, alpha);

            character.color = new Color(1f, 1f, 1f, alpha);

            getstatus.text = "已获得";
        }
        else
        {
            colorr = 131 / 255.0000f;
            colorg = 131 / 255.0000f;
            colorb = 131 / 255.0000f;

            bg.sprite = Resources.Load("CharCard/gacha_card_disa", typeof(Sprite)) as Sprite;

            timepad.color = new Color(colorr, colorg, colorb, alpha);
            infopad.color = new Color(colorr, colorg, colorb, alpha);
            // The star pad is 35 steps darker than the grey pads: 131 - 35 = 96 per channel, which
            // is 96/255.
            starpad.color = new Color(colorr - 35 / 255.0000f, colorg - 35 / 255.0000f, colorb - 35 / 255.0000f, alpha);

            // A black tint multiplies the avatar down to a silhouette.
            character.color = new Color(0, 0, 0, alpha);

            if(available == true)
                getstatus.text = "未获得";
            else
                getstatus.text = "非寻访";
        }
        
        if (isExternal == false)
            character.sprite = Resources.Load("CardAvatars/" + sprite, typeof(Sprite)) as Sprite;
        else
        {
            // LoadImage resizes the texture to the PNG's own dimensions, so the sprite rect below
            // covers the whole loaded image with a centered pivot.
            Texture2D texture = new Texture2D(360, 160);
            texture.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomAvatars/" + sprite + ".png"));
            character.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        }

        starpad.sprite = Resources.Load("CharCard/gacha_card_star_" + star.ToString(), typeof(Sprite)) as Sprite;
        
        charnametag.text = charname;
        getnum.text = "获得数量 : " + PlayerPrefs.GetInt(sprite);

        maincard.alpha = alpha;
        StartCoroutine("FadeIn");
    }

    /// <summary>
    /// Reads the whole file into a buffer sized by the file's length. FileMode.Open throws if the
    /// PNG is missing.
    /// </summary>
    private static byte[] getImageByte(string imagePath)
    {
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }

    /// <summary>
    /// Each frame writes alpha to every renderer, keeping the RGB that SetData gave starpad and
    /// character. It then adds 5 per second, so going from 0 to 1 takes about 0.2 s, or about 12
    /// frames at 60 fps.
    /// </summary>
    IEnumerator FadeIn()
    {
        while (alpha < 1)
        {
            bg.color = new Color(1f, 1f, 1f, alpha);
            timepad.color = new Color(colorr, colorg, colorb, alpha);
            infopad.color = new Color(colorr, colorg, colorb, alpha);
            starpad.color = new Color(starpad.color.r, starpad.color.g, starpad.color.b, alpha);
            character.color = new Color(character.color.r, character.color.g, character.color.b, alpha);
            maincard.alpha = alpha;
            alpha += 5f * Time.deltaTime;
            yield return null;
        }
        // The last step can overshoot, for example 0.95 + 0.083 = 1.033, so alpha is pinned to
        // exactly 1 and written once more.
        alpha = 1;
        bg.color = new Color(1f, 1f, 1f, alpha);
        timepad.color = new Color(colorr, colorg, colorb, alpha);
        infopad.color = new Color(colorr, colorg, colorb, alpha);
        starpad.color = new Color(starpad.color.r, starpad.color.g, starpad.color.b, alpha);
        character.color = new Color(character.color.r, character.color.g, character.color.b, alpha);
        maincard.alpha = alpha;
    }

    /// <summary>
    /// Mirrors FadeIn, counting down from the 1 that Update sets, so the fade starts from full
    /// opacity even if FadeIn had not finished.
    /// </summary>
    IEnumerator FadeOut()
    {
        while (alpha > 0)
        {
            bg.color = new Color(1f, 1f, 1f, alpha);
            timepad.color = new Color(colorr, colorg, colorb, alpha);
            infopad.color = new Color(colorr, colorg, colorb, alpha);
            starpad.color = new Color(starpad.color.r, starpad.color.g, starpad.color.b, alpha);
            character.color = new Color(character.color.r, character.color.g, character.color.b, alpha);
            maincard.alpha = alpha;
            alpha -= 5f * Time.deltaTime;
            yield return null;
        }
        alpha = 0;
        bg.color = new Color(1f, 1f, 1f, alpha);
        timepad.color = new Color(colorr, colorg, colorb, alpha);
        infopad.color = new Color(colorr, colorg, colorb, alpha);
        starpad.color = new Color(starpad.color.r, starpad.color.g, starpad.color.b, alpha);
        character.color = new Color(character.color.r, character.color.g, character.color.b, alpha);
        maincard.alpha = alpha;
    }
}
