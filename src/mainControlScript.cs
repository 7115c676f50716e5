/*
 * Plays the reveal sequence for one drawn character. Start reads the pull mode and the character
 * record from the shared DataStorage object, binds child objects by index and hides them. Update
 * then runs a timeline measured from staticTime: stars appear between 0.2 and 0.7 s, a splash at
 * 1.6 s, the final layout at 2.8 s, and effects, voice and typed registration text from 3.4 s. A
 * click can jump straight to the final layout. In ten-pull mode a later click reloads this scene
 * for the next card, or opens the ten-result scene after the tenth.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class mainControlScript : MonoBehaviour
{

    /// <summary>
    /// Found by name in Start, which replaces any value set in the Inspector.
    /// </summary>
    public GameObject dataLibrary;
    /// <summary>
    /// Its first six children are bound in order as the six star icons; the whole group also drifts
    /// right once the registration text starts.
    /// </summary>
    public GameObject starParent;
    /// <summary>
    /// Only the clip matching the drawn star count (3 to 6) is played, and only once.
    /// </summary>
    public AudioSource star3_mix;
    public AudioSource star4_mix;
    public AudioSource star5_mix;
    public AudioSource star6_mix;
    /// <summary>
    /// Played once, either at 0.7 s or as soon as the animation counts as skipped.
    /// </summary>
    public AudioSource soundreveal;
    /// <summary>
    /// Its clip is set in setEmployData, is replaced by LoadCustomWav for external characters, and
    /// is played when the registration text begins.
    /// </summary>
    public AudioSource regVoice;
    GameObject star1;
    GameObject star2;
    GameObject star3;
    GameObject star4;
    GameObject star5;
    GameObject star6;
    GameObject splash;
    GameObject information;
    GameObject bg_decor;
    GameObject avgfilter;
    GameObject charname;
    GameObject engName;
    GameObject type;
    GameObject char_any;
    GameObject tips;
    GameObject tipText;
    GameObject reg;
    GameObject regText;
    GameObject teamLogo;
    GameObject suddenFlash;
    GameObject suddenGlitch;
    GameObject permenantGlitch;
    /// <summary>
    /// Each flag guards one timeline step so that step fires only on the first frame its condition
    /// holds; Start resets the star, sound and flagShow ones.
    /// </summary>
    bool star1Shown = false;
    bool star2Shown = false;
    bool star3Shown = false;
    bool star4Shown = false;
    bool star5Shown = false;
    bool star6Shown = false;
    bool sound3 = false;
    bool sound4 = false;
    bool sound5 = false;
    bool sound6 = false;
    bool soundReveal = false;
    bool flagSplash = false;
    /// <summary>
    /// Set by either the 2.8 s step or the skip path, so the layout shift that both of them apply
    /// happens only once.
    /// </summary>
    bool flagShow = false;
    /// <summary>
    /// True once the final layout is up; only then can a click in ten-pull mode move on to the next
    /// card.
    /// </summary>
    bool acceptSpace = false;
    bool showRegText = false;
    /// <summary>
    /// Set by a skip click or at 2.8 s; it keeps the splash from appearing and makes the reveal
    /// sound and registration effects fire on their next check.
    /// </summary>
    bool skipAnim = false;
    bool isFinishedReg = false;
    bool isFinishedMoving = false;
    /// <summary>
    /// Star count of the drawn character. The values 3 to 6 each select a data array in
    /// setEmployData; any other value leaves the character fields unset.
    /// </summary>
    int stars;
    Sprite charType;
    /// <summary>
    /// Time.time taken at the end of Start; every timeline threshold in Update is measured from it.
    /// </summary>
    float staticTime;
    float currentTime;
    int getCharID;
    string getCharName;
    string getCharEngName;
    string getCharType;
    string getCharAvatar;
    string getCharTeam;
    bool getCharIsExternal;
    /// <summary>
    /// The registration text is typed from this string, using regTextLength and regTextIndex as the
    /// bound and the position of the next character.
    /// </summary>
    string regTextTemp;
    int loadIndex;
    int regTextLength;
    int regTextIndex;
    /// <summary>
    /// Holds the previous frame's Time.time, because it is written at the end of Update;
    /// timerStatic records when the last character was typed.
    /// </summary>
    float timerCount = 114514f;
    float timerStatic;
    int starMove;
    int infoMove;
    int charMove;
    int teamMove;
    /// <summary>
    /// Counts the frames of the final drift; it stops at 6000.
    /// </summary>
    int moveCount;
    /// <summary>
    /// 0 reads a left mouse button release and 1 reads the space key. Start sets 0 and nothing here
    /// changes it.
    /// </summary>
    int touchmode;
    
    /// <summary>
    /// Built-in class names. A match loads its icon from Resources, and any other name is looked up
    /// as a custom PNG.
    /// </summary>
    string[] charTypeList = new string[8] { "specialist", "supporter", "sniper", "medic", "guard", "vanguard", "defender", "caster" };
    /// <summary>
    /// Built-in team names with logos under Resources/TeamLogo; any other team is read from a
    /// custom PNG.
    /// </summary>
    string[] charTeamList = { "abyssal", "blacksteel", "kazimierz", "kjerag", "laterano", "leithanien", "lungmen", "penguin", "reunion", "rhine", "rhodes", "rim", "ursus", "victoria", "siesta", "yan" };
    // Start is called before the first frame update
    [System.Obsolete]
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        // Children are bound by fixed index, so reordering this object's children in the hierarchy
        // would bind the wrong objects.
        splash = this.gameObject.transform.GetChild(0).gameObject;
        information = gameObject.transform.GetChild(8).gameObject;
        bg_decor = gameObject.transform.GetChild(10).gameObject;
        avgfilter = gameObject.transform.GetChild(11).gameObject;
        char_any = gameObject.transform.GetChild(5).gameObject;
        tips = gameObject.transform.GetChild(14).gameObject;
        reg = gameObject.transform.GetChild(15).gameObject;
        teamLogo = gameObject.transform.GetChild(16).gameObject;
        suddenFlash = gameObject.transform.GetChild(20).gameObject;
        suddenGlitch = gameObject.transform.GetChild(21).gameObject;
        permenantGlitch = gameObject.transform.GetChild(22).gameObject;

        // The first three children of information are taken as the name label, the English name
        // label and the class icon.
        charname = information.transform.GetChild(0).gameObject;
        engName = information.transform.GetChild(1).gameObject;
        type = information.transform.GetChild(2).gameObject;

        tipText = tips.transform.GetChild(0).gameObject;
        regText = reg.transform.GetChild(0).gameObject;

        // The six star icons are bound only once here, so moving or hiding them later works on
        // these cached references.
        star1 = starParent.transform.GetChild(0).gameObject;
        star2 = starParent.transform.GetChild(1).gameObject;
        star3 = starParent.transform.GetChild(2).gameObject;
        star4 = starParent.transform.GetChild(3).gameObject;
        star5 = starParent.transform.GetChild(4).gameObject;
        star6 = starParent.transform.GetChild(5).gameObject;

        touchmode = 0;


        // Mode 1 shows a single pull from getStars and getID; mode 2 shows card loadTenIndex of a
        // ten pull. Any other value loads no character. Each mode also sets its own hint text.
        if (dataLibrary.GetComponent<DataStorageScript>().getMode == 1)
        {
            setEmployData(1);
            tipText.GetComponent<Text>().text = "点击右上角返回键返回主选单";
        }
        else if (dataLibrary.GetComponent<DataStorageScript>().getMode == 2)
        {
            setEmployData(2);
            tipText.GetComponent<Text>().text = "点按屏幕查看下一位干员 - 点击右上角跳过键跳过动画";

        }

        // Cleared so the typing step can append the registration text one character at a time.
        regText.GetComponent<Text>().text = "";

        // Everything starts hidden, and Update enables each piece when its time comes.
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
        star4.SetActive(false);
        star5.SetActive(false);
        star6.SetActive(false);
        splash.SetActive(false);
        information.SetActive(false);
        bg_decor.SetActive(false);
        avgfilter.SetActive(false);
        tips.SetActive(false);
        reg.SetActive(false);
        teamLogo.SetActive(false);
        suddenFlash.SetActive(false);
        suddenGlitch.SetActive(false);
        permenantGlitch.SetActive(false);

        star1Shown = false;
        star2Shown = false;
        star3Shown = false;
        star4Shown = false;
        star5Shown = false;
        star6Shown = false;
        sound3 = false;
        sound4 = false;
        sound5 = false;
        sound6 = false;
        soundReveal = false;
        flagShow = false;

        staticTime = Time.time;
    }

    // Update is called once per frame
    [System.Obsolete]
    void Update()
    {
        // These checks run before currentTime is refreshed below, so they compare the previous
        // frame's time. On the first frame currentTime is still 0 and the difference is negative.
        // For example, with stars = 5 only star5_mix plays, at about 0.2 s.
        if (stars == 3 && sound3 == false && currentTime - staticTime >= 0.2f)
        {
            star3_mix.Play();
            sound3 = true;
        }
        if (stars == 4 && sound4 == false && currentTime - staticTime >= 0.2f)
        {
            star4_mix.Play();
            sound4 = true;
        }
        if (stars == 5 && sound5 == false && currentTime - staticTime >= 0.2f)
        {
            star5_mix.Play();
            sound5 = true;
        }
        if (stars == 6 && sound6 == false && currentTime - staticTime >= 0.2f)
        {
            star6_mix.Play();
            sound6 = true;
        }

        currentTime = Time.time;
        // Stars 1 to 3 always appear, 0.1 s apart starting at 0.2 s; stars 4 to 6 also need stars
        // to be at least that high. With stars = 4, icons appear at 0.2, 0.3, 0.4 and 0.5 s, and 5
        // and 6 stay hidden.
        if (currentTime - staticTime >= 0.2f && star1Shown == false)
        {
            star1.SetActive(true);
            star1Shown = true;
        }
        if (currentTime - staticTime >= 0.3f && star2Shown == false)
        {
            star2.SetActive(true);
            star2Shown = true;
        }
        if (currentTime - staticTime >= 0.4f && star3Shown == false)
        {
            star3.SetActive(true);
            star3Shown = true;
        }
        if (currentTime - staticTime >= 0.5f && star4Shown == false && stars >= 4)
        {
            star4.SetActive(true);
            star4Shown = true;
        }
        if (currentTime - staticTime >= 0.6f && star5Shown == false && stars >= 5)
        {
            star5.SetActive(true);
            star5Shown = true;
        }
        if (currentTime - staticTime >= 0.7f && star6Shown == false && stars >= 6)
        {
            star6.SetActive(true);
            star6Shown = true;
        }

        // Fires at 0.7 s, or earlier if skipAnim was set by a click.
        if ((currentTime - staticTime >= 0.7f && soundReveal == false) || (skipAnim && soundReveal == false))
        {
            soundreveal.Play();
            soundReveal = true;
        }

        // The splash shows only if no skip happened before 1.6 s; if it was already up, the skip
        // path hides it again.
        if (currentTime - staticTime >= 1.6f && flagSplash == false && skipAnim == false)
        {
            splash.SetActive(true);
            flagSplash = true;
        }

        // At 2.8 s the final layout appears. This step also sets skipAnim and acceptSpace, so from
        // now on a click in ten-pull mode advances to the next card.
        if(currentTime - staticTime >= 2.8f && flagShow == false)
        {
            skipAnim = true;
            acceptSpace = true;
            information.SetActive(true);
            avgfilter.SetActive(true);
            bg_decor.SetActive(true);
            tips.SetActive(true);
            reg.SetActive(true);
            teamLogo.SetActive(true);

            // Stars rise 0.3; the artwork rises 0.1 and moves 1.3 toward negative z. Because
            // flagShow is set, this shift and the identical one in the skip path never both apply.
            star1.transform.localPosition = new Vector3(star1.transform.localPosition.x, star1.transform.localPosition.y + 0.3f, star1.transform.localPosition.z);
            star2.transform.localPosition = new Vector3(star2.transform.localPosition.x, star2.transform.localPosition.y + 0.3f, star2.transform.localPosition.z);
            star3.transform.localPosition = new Vector3(star3.transform.localPosition.x, star3.transform.localPosition.y + 0.3f, star3.transform.localPosition.z);
            star4.transform.localPosition = new Vector3(star4.transform.localPosition.x, star4.transform.localPosition.y + 0.3f, star4.transform.localPosition.z);
            star5.transform.localPosition = new Vector3(star5.transform.localPosition.x, star5.transform.localPosition.y + 0.3f, star5.transform.localPosition.z);
            star6.transform.localPosition = new Vector3(star6.transform.localPosition.x, star6.transform.localPosition.y + 0.3f, star6.transform.localPosition.z);

            char_any.transform.localPosition = new Vector3(char_any.transform.localPosition.x, char_any.transform.localPosition.y + 0.1f, char_any.transform.localPosition.z - 1.3f);

            // External characters load their artwork from a PNG under CustomAvatars. LoadImage
            // replaces the 1024x1024 starting size with the image's own size, so the sprite covers
            // the whole image, with a centred pivot.
            if (getCharIsExternal)
            {
                Texture2D texture = new Texture2D(1024, 1024);
                texture.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomAvatars/" + getCharAvatar + ".png"));
                char_any.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                char_any.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Avatars/" + getCharAvatar);
            }

            // A built-in team loads logo_<team> from Resources; any other team name loads the same
            // name as a PNG from CustomTeams.
            if (CheckTeamExist(getCharTeam))
            {
                teamLogo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TeamLogo/logo_" + getCharTeam);
            }
            else
            {
                Texture2D texture = new Texture2D(512, 512);
                texture.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTeams/" + getCharTeam + ".png"));
                teamLogo.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            flagShow = true;
        }

        // Starts the glitch effects, the voice and the typing, either at 3.4 s or on the first
        // frame after a skip. Setting showRegText makes this fire once and also turns on the
        // typing and drift steps below.
        if(((currentTime - staticTime >= 3.4f) && showRegText == false) || (showRegText == false && skipAnim))
        {
            suddenFlash.SetActive(true);
            suddenGlitch.SetActive(true);
            permenantGlitch.SetActive(true);
            showRegText = true;
            regVoice.Play();
        }

        if (currentTime - staticTime >= 4.2f && acceptSpace == false && dataLibrary.GetComponent<DataStorageScript>().getMode == 2)
        {
            skipAnim = true;
            acceptSpace = true;
        }

        // Checked before the skip block below. A click that skips the animation still sees
        // acceptSpace as false here, so that same click cannot also advance to the next card. In
        // mode 1 a click after the reveal does nothing.
        if (((Input.GetKeyDown("space") && touchmode == 1) || (Input.GetMouseButtonUp(0) && touchmode == 0)))
        {
            if (acceptSpace && dataLibrary.GetComponent<DataStorageScript>().getMode == 2)
            {
                // loadTenIndex runs from 0 to 9. At 3 it becomes 4 and this scene reloads, with
                // Start then reading ten_card_list[4]. At 9 the ten-result scene opens instead.
                if(dataLibrary.GetComponent<DataStorageScript>().loadTenIndex < 9)
                {
                    dataLibrary.GetComponent<DataStorageScript>().loadTenIndex ++;
                    SceneManager.LoadScene("ResultBillboard_Mobile");
                }
                else
                {
                    SceneManager.LoadScene("TenResultBillboard_Mobile");
                }
            }
        }

        // Skip path: jumps straight to the final layout. acceptSpace is false only before the 2.8
        // s step, so this works only during the animation. The permanent glitch and the voice are
        // left to the registration step above, which fires on the next frame because skipAnim is
        // now set.
        if (((Input.GetKeyDown("space") && touchmode == 1) || (Input.GetMouseButtonUp(0) && touchmode == 0)))
        {
            if (skipAnim == false && !acceptSpace)
            {
                splash.SetActive(false);
                skipAnim = true;
                acceptSpace = true;
                flagShow = true;
                information.SetActive(true);
                avgfilter.SetActive(true);
                bg_decor.SetActive(true);
                tips.SetActive(true);
                reg.SetActive(true);
                teamLogo.SetActive(true);
                suddenFlash.SetActive(true);
                suddenGlitch.SetActive(true);

                star1.transform.localPosition = new Vector3(star1.transform.localPosition.x, star1.transform.localPosition.y + 0.3f, star1.transform.localPosition.z);
                star2.transform.localPosition = new Vector3(star2.transform.localPosition.x, star2.transform.localPosition.y + 0.3f, star2.transform.localPosition.z);
                star3.transform.localPosition = new Vector3(star3.transform.localPosition.x, star3.transform.localPosition.y + 0.3f, star3.transform.localPosition.z);
                star4.transform.localPosition = new Vector3(star4.transform.localPosition.x, star4.transform.localPosition.y + 0.3f, star4.transform.localPosition.z);
                star5.transform.localPosition = new Vector3(star5.transform.localPosition.x, star5.transform.localPosition.y + 0.3f, star5.transform.localPosition.z);
                star6.transform.localPosition = new Vector3(star6.transform.localPosition.x, star6.transform.localPosition.y + 0.3f, star6.transform.localPosition.z);

                char_any.transform.localPosition = new Vector3(char_any.transform.localPosition.x, char_any.transform.localPosition.y + 0.1f, char_any.transform.localPosition.z - 1.3f);
                if (getCharIsExternal)
                {
                    Texture2D texture = new Texture2D(1024, 1024);
                    texture.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomAvatars/" + getCharAvatar + ".png"));
                    char_any.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
                else
                {
                    char_any.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Avatars/" + getCharAvatar);
                }

                if (CheckTeamExist(getCharTeam))
                {
                    teamLogo.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TeamLogo/logo_"+ getCharTeam);
                }
                else
                {
                    Texture2D texture = new Texture2D(512, 512);
                    texture.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTeams/" + getCharTeam + ".png"));
                    teamLogo.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
            }

        }

        // Types at most one character per frame, and only once more than 0.03 s has passed since
        // the last one. At a steady 60 fps a character is added every third frame, about 0.05 s,
        // so 12 characters take about 0.6 s. After the last index, isFinishedReg stops any further
        // appends.
        if(showRegText && ((timerCount - timerStatic) > 0.03f) && !isFinishedReg)
        {
            regText.GetComponent<Text>().text += regTextTemp[regTextIndex];
            if(regTextIndex < regTextLength - 1)
            {
                regTextIndex ++;
            }
            else
            {
                isFinishedReg = true;
            }
            timerStatic = Time.time;
        }

        // Slow drift after the text starts. Each frame the stars move 0.00015 on x, the info
        // 0.00014, the artwork 0.00013 and the logo 0.00008. After 6000 frames they end 0.9, 0.84,
        // 0.78 and 0.48 to the right. The step is per frame, so the duration depends on frame rate
        // (100 s at 60 fps).
        if(showRegText && !isFinishedMoving)
        {
            starParent.transform.localPosition = new Vector3(starParent.transform.localPosition.x + 0.00015f, starParent.transform.localPosition.y, starParent.transform.localPosition.z);
            information.transform.localPosition = new Vector3(information.transform.localPosition.x + 0.00014f, information.transform.localPosition.y, information.transform.localPosition.z);
            char_any.transform.localPosition = new Vector3(char_any.transform.localPosition.x + 0.00013f, char_any.transform.localPosition.y, char_any.transform.localPosition.z);
            teamLogo.transform.localPosition = new Vector3(teamLogo.transform.localPosition.x + 0.00008f, teamLogo.transform.localPosition.y, teamLogo.transform.localPosition.z);
            moveCount ++;
            if (moveCount == 6000)
            {
                isFinishedMoving = true;
            }
        }

        // Recorded last, so the typing check on the next frame sees this frame's time.
        timerCount = Time.time;
    }

    /// <summary>
    /// Loads the drawn character's record. The mode chooses where the star count and index come
    /// from, then stars chooses which of the four arrays getCharID indexes. It fills the name
    /// labels and the class icon and sets the voice clip. For an external character it also starts
    /// loading a custom voice file that replaces the clip once loaded.
    /// </summary>
    [System.Obsolete]
    void setEmployData(int mode)
    {
        if(mode == 1)
        {
            stars = dataLibrary.GetComponent<DataStorageScript>().getStars;
            getCharID = dataLibrary.GetComponent<DataStorageScript>().getID;
        }
        else if(mode == 2)
        {
            loadIndex = dataLibrary.GetComponent<DataStorageScript>().loadTenIndex;
            stars = dataLibrary.GetComponent<DataStorageScript>().ten_card_list[loadIndex].star;
            getCharID = dataLibrary.GetComponent<DataStorageScript>().ten_card_list[loadIndex].id;
        }

        if(stars == 6)
        {
            getCharName = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].name;
            getCharEngName = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].engName;
            getCharType = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].type;
            getCharAvatar = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].sprite;
            getCharTeam = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].team;
            getCharIsExternal = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].isExternal;
            regTextLength = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].regText.Length;
            regTextTemp = dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].regText;
            // The voice path is built from the sprite name. If Resources has no such clip, Load
            // returns null and the clip is left empty.
            regVoice.clip = Resources.Load("EmployVoice/" + dataLibrary.GetComponent<DataStorageScript>().six_stars[getCharID].sprite + "/CN_011", typeof(AudioClip)) as AudioClip;
        }
        else if(stars == 5)
        {
            getCharName = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].name;
            getCharEngName = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].engName;
            getCharType = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].type;
            getCharAvatar = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].sprite;
            getCharTeam = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].team;
            getCharIsExternal = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].isExternal;
            regTextLength = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].regText.Length;
            regTextTemp = dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].regText;
            regVoice.clip = Resources.Load("EmployVoice/" + dataLibrary.GetComponent<DataStorageScript>().five_stars[getCharID].sprite + "/CN_011", typeof(AudioClip)) as AudioClip;
        }
        else if (stars == 4)
        {
            getCharName = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].name;
            getCharEngName = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].engName;
            getCharType = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].type;
            getCharAvatar = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].sprite;
            getCharTeam = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].team;
            getCharIsExternal = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].isExternal;
            regTextLength = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].regText.Length;
            regTextTemp = dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].regText;
            regVoice.clip = Resources.Load("EmployVoice/" + dataLibrary.GetComponent<DataStorageScript>().four_stars[getCharID].sprite + "/CN_011", typeof(AudioClip)) as AudioClip;
        }
        else if (stars == 3)
        {
            getCharName = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].name;
            getCharEngName = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].engName;
            getCharType = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].type;
            getCharAvatar = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].sprite;
            getCharTeam = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].team;
            getCharIsExternal = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].isExternal;
            regTextLength = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].regText.Length;
            regTextTemp = dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].regText;
            regVoice.clip = Resources.Load("EmployVoice/" + dataLibrary.GetComponent<DataStorageScript>().three_stars[getCharID].sprite + "/CN_011", typeof(AudioClip)) as AudioClip;
        }

        charname.GetComponent<Text>().text = getCharName;
        engName.GetComponent<Text>().text = getCharEngName;
        
        // Built-in classes load a sprite by their bare name from Resources; other classes load the
        // same name as a PNG from CustomTypes.
        if (CheckTypeExist(getCharType))
        {
            charType = Resources.Load<Sprite>(getCharType);
            type.GetComponent<Image>().sprite = charType;
        }
        else
        {
            // 180x70 is only the starting size; LoadImage resizes the texture to the PNG's own
            // dimensions.
            Texture2D texture = new Texture2D(180, 70);
            texture.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTypes/" + getCharType + ".png"));
            type.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        
        Debug.Log("WWWWWW");
        if (getCharIsExternal)
        {
            StartCoroutine(LoadCustomWav());
        }
    }

    /// <summary>
    /// Reads the whole file into one array. FileMode.Open throws if the file does not exist.
    /// </summary>
    private static byte[] getImageByte(string imagePath)
    {
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }

    IEnumerator LoadLocalWav()
    {
        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip("file:///" + Application.dataPath + "/EmployData/CustomVoices" + getCharAvatar + ".wav", AudioType.OGGVORBIS))
        {
            yield return www.SendWebRequest();
            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                regVoice.clip = DownloadHandlerAudioClip.GetContent(www);
            }
        }
    }

    [System.Obsolete]
    IEnumerator LoadCustomWav()
    {
        WWW www = new WWW("file:///" + Application.dataPath + "/EmployData/CustomVoices/" + getCharAvatar + ".wav");
        yield return www;
        regVoice.clip = www.GetAudioClip();
        www.Dispose();
    }

    /// <summary>
    /// Linear search for an exact, case-sensitive match in charTypeList.
    /// </summary>
    bool CheckTypeExist(string ctype)
    {
        for(int i = 0; i < charTypeList.Length; i++)
        {
            if (ctype == charTypeList[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear search for an exact, case-sensitive match in charTeamList; a null or unknown team
    /// returns false.
    /// </summary>
    bool CheckTeamExist(string cteam)
    {
        for(int i = 0; i < charTeamList.Length; i ++)
        {
            if(cteam == charTeamList[i])
            {
                return true;
            }
        }
        return false;
    }
}
