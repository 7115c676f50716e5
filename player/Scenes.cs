// The scenes and prefabs that Unity would load from the project's scene files (not part of the
// project), built in code with just the objects that the scripts look up or bind.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Filled once by Prefabs and read by every later Menu and Title build; the objects live under
    /// the kept "Prefabs" root, so they outlast scene loads while these static references stay
    /// valid.
    /// </summary>
    static GameObject prefabs, notice, newYearNotice, newYearNoticeDecline, upEditor, gachaLog, about;

    /// <summary>
    /// Only TitleScene builds the prefabs, so TitleSceneRetry, which runs Menu alone, expects
    /// TitleScene to have been loaded first; otherwise notice, upEditor, gachaLog and about are
    /// null when handed to the buttons.
    /// </summary>
    public static void Register()
    {
        Engine.Register("TitleScene", Title);
        Engine.Register("TitleSceneRetry", Menu);
        Engine.Register("ArknightsSimulator_Mobile", Opening);
        Engine.Register("ResultBillboard_Mobile", Result);
        Engine.Register("TenResultBillboard_Mobile", TenResult);
    }

    static void Title()
    {
        // Title runs on every load of TitleScene, but the prefab root survives loads, so building
        // it again would leave a second copy.
        if (prefabs == null)
            Prefabs();
        // DataStorage is a plain root made on each Title build and handed both New Year notice
        // templates.
        var data = Make("DataStorage").AddComponent<DataStorageScript>();
        data.NewYear2020Notice = newYearNotice;
        data.NewYear2020NoticeDecline = newYearNoticeDecline;
        // A null parent makes BGM a root of this scene.
        Sound("BGM", null, "Music/title");
        Menu();
    }

    static void Menu()
    {
        Make("Main Camera").AddComponent<Camera>();
        // UIParent has no script; buttons receive it as the parent for the copies they create from
        // the templates.
        var ui = Make("UIParent", null, true);

        var mode = Make("ModeControl").AddComponent<modecontrol>();
        // The five slot texts and the status text are children of ModeControl, so they appear
        // under it in "show" output.
        mode.slot1 = TextObject("SlotText1", mode.transform);
        mode.slot2 = TextObject("SlotText2", mode.transform);
        mode.slot3 = TextObject("SlotText3", mode.transform);
        mode.slot4 = TextObject("SlotText4", mode.transform);
        mode.slot5 = TextObject("SlotText5", mode.transform);
        mode.nowstatus = TextObject("NowStatus", mode.transform);
        mode.arknights = Sound("TitleVoice", mode.transform, null);
        Make("Logo", mode.transform);
        Make("Background", mode.transform);
        var warning = Make("NotUpWarning", mode.transform, true).AddComponent<NotUpWarning>();
        warning.image = warning.gameObject.AddComponent<Image>();
        warning.image.sprite = Resources.Load<Sprite>("not_up_warning");

        // Null parent makes each button a root; the lambda picks which method of the new script
        // the Button's onClick calls.
        var start = ButtonObject<onStartButtonClick>("StartButton", null, s => s.Click);
        start.noticePrefab = notice;
        start.noticeParent = ui;
        var ten = ButtonObject<onTenButtonClick>("TenButton", null, s => s.Click);
        ten.noticePrefab = notice;
        ten.noticeParent = ui;

        // ModeImages returns the grey button Image and the hidden Selector, assigned here by
        // deconstruction.
        var normal = ButtonObject<NormalButtonClick>("NormalButton", null, s => s.Click);
        (normal.button, normal.selector) = ModeImages(normal.gameObject);
        var up = ButtonObject<UpButtonClick>("UpButton", null, s => s.Click);
        (up.button, up.selector) = ModeImages(up.gameObject);
        var direct = ButtonObject<DirectButtonClick>("DirectButton", null, s => s.Click);
        (direct.button, direct.selector) = ModeImages(direct.gameObject);
        var force = ButtonObject<ForceButtonClick>("ForceButton", null, s => s.Click);
        (force.button, force.selector) = ModeImages(force.gameObject);
        force.noticePrefab = notice;
        force.cloneParent = ui;

        var offer = ButtonObject<XFTehuiButtonClick>("NewPlayerButton", null, s => s.Click);
        offer.button = offer.gameObject.AddComponent<Image>();
        offer.text = Label(offer.gameObject, "");
        var performance = ButtonObject<PerformanceButtonClick>("PerformanceButton", null, s => s.Click);
        performance.button = performance.gameObject.AddComponent<Image>();
        // Colour channels given as 0–255 values divided by 255: (1, 151, 214).
        performance.button.color = new Color(1f / 255, 151f / 255, 214f / 255);
        performance.text = Label(performance.gameObject, "");
        var music = ButtonObject<BGMController>("BGMButton", null, s => s.Click);
        music.switchPlacer = Label(music.gameObject, "");

        var fiveInTen = Make("FiveInTen").AddComponent<FiveInTenIndicator>();
        fiveInTen.canvasGroup = fiveInTen.gameObject.AddComponent<CanvasGroup>();
        fiveInTen.text = fiveInTen.gameObject.AddComponent<Text>();
        var tip = Make("UpOrDirectTip").AddComponent<UpOrDirectTip>();
        tip.text = tip.gameObject.AddComponent<Text>();

        var addUp = ButtonObject<AddUpClick>("AddUpButton", null, s => s.Click);
        addUp.editorPrefab = upEditor;
        addUp.editorParent = ui;
        addUp.button = addUp.GetComponent<Button>();
        // Five slot buttons, Slot1 to Slot5, each with slotSerial matching its number and its own
        // UpName and UpStar texts.
        for (var i = 1; i <= 5; i++)
        {
            var slot = ButtonObject<slotpad>("Slot" + i, null, s => s.Click);
            slot.slotSerial = i;
            slot.button = slot.gameObject.AddComponent<Image>();
            slot.button.color = new Color(86f / 255, 86f / 255, 86f / 255);
            slot.upname = TextObject("UpName", slot.transform);
            slot.upstar = TextObject("UpStar", slot.transform);
        }
        // SlotFieldN and SlotSetN share the number N: each slotset gets its field as textBox and N
        // as slotSerial. The player's "type" command addresses these fields by name.
        for (var i = 1; i <= 5; i++)
        {
            var field = Make("SlotField" + i).AddComponent<InputField>();
            var set = ButtonObject<slotset>("SlotSet" + i, null, s => s.Click);
            set.textBox = field;
            set.slotSerial = i;
        }

        var help = ButtonObject<PopupButton>("HelpButton", null, s => s.Click);
        help.noticePrefab = notice;
        help.cloneParent = ui;
        help.title = "使用说明";
        help.updInfo = "单抽或十连即可开始寻访\\n在栏位中输入干员名称可设置 UP 干员";
        help.buttonText = "了解";
        // Both buttons use the same script and differ only in which template they receive.
        ButtonObject<GachaLogCallupButton>("GachaLogButton", null, s => s.Click).gachaPrefab = gachaLog;
        ButtonObject<GachaLogCallupButton>("AboutButton", null, s => s.Click).gachaPrefab = about;
    }

    // Built once, under an inactive root kept across loads.
    static void Prefabs()
    {
        prefabs = Make("Prefabs");
        // The root is inactive, so nothing under it appears in Player.Active and its scripts
        // neither Start nor Update. A copy keeps each object's own active flag, and the templates
        // themselves stay active, so Engine.Copy of one yields an active root.
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);
        var root = prefabs.transform;
        // The general notice template has empty title, content and button texts.
        notice = Notice("Notice", root, "", "", "");
        newYearNotice = Notice("NewYear2020Notice", root, "跨年活动", "UP 栏位已按跨年寻访设置\n六星 UP 干员的出率提升", "好的");
        newYearNoticeDecline = Notice("NewYear2020NoticeDecline", root, "跨年活动", "UP 栏位已改动\n跨年寻访的概率不再生效", "好的");
        // UpCard is built first because the editor stores it as cardPrefab; it sits beside the
        // editor under the prefab root, not inside it.
        upEditor = UpEditor(root, UpCard(root));
        gachaLog = GachaLog(root);
        about = Make("About", root, true);
        var aboutScript = about.AddComponent<AboutSoftwareScript>();
        aboutScript.canvasGroup = about.AddComponent<CanvasGroup>();
        TextObject("Content", about.transform).text = "寻访模拟器：抽取结果仅供娱乐";
        // The exit button calls the About script's Exit directly, without a script of its own.
        PlainButton("ExitButton", about.transform, aboutScript.Exit);
    }

    static GameObject Notice(string name, Transform root, string title, string content, string buttonText)
    {
        // Title and Content texts plus a NoticeButton whose noticeui points back to the notice
        // root; when Engine.Copy copies a notice, it passes a map from each original object to its
        // copy into the copied components.
        var notice = Make(name, root, true).AddComponent<NoticeSetContent>();
        notice.anim = notice.gameObject.AddComponent<Animator>();
        notice.title = TextObject("Title", notice.transform);
        notice.content = TextObject("Content", notice.transform);
        var button = ButtonObject<NoticeButtonClick>("NoticeButton", notice.transform, s => s.Click);
        button.noticeui = notice.gameObject;
        // The notice's button field is the label Text of NoticeButton.
        notice.button = Label(button.gameObject, "");
        notice.titletext = title;
        notice.contenttext = content;
        notice.buttontext = buttonText;
        return notice.gameObject;
    }

    static GameObject UpCard(Transform root)
    {
        var card = ButtonObject<UpPrefabScript>("UpCard", root, s => s.Click, true);
        card.button = card.GetComponent<Button>();
        card.buttonColor = card.gameObject.AddComponent<Image>();
        card.text = Label(card.gameObject, "");
        return card.gameObject;
    }

    static GameObject UpEditor(Transform root, GameObject upCard)
    {
        var editor = Make("UpEditor", root, true).AddComponent<UpEditorData>();
        var obj = editor.gameObject;
        editor.anim = obj.AddComponent<Animator>();
        editor.cardPrefab = upCard;
        editor.cardParent = Make("CardParent", editor.transform, true);
        // Sector6, Sector5, Sector4 and Sector3, each with sectorid equal to its star count and
        // the same sprite.
        foreach (var star in new[] { 6, 5, 4, 3 })
        {
            var sector = ButtonObject<SectorCode>("Sector" + star, editor.transform, s => s.Click);
            sector.upeditor = obj;
            sector.sectorid = star;
            sector.button = sector.gameObject.AddComponent<Image>();
            sector.button.sprite = Resources.Load<Sprite>("sector_button");
        }
        // Sector28 uses a separate script and sprite, with sectorid 28.
        var special = ButtonObject<SectorCode_SP>("Sector28", editor.transform, s => s.Click);
        special.upeditor = obj;
        special.sectorid = 28;
        special.button = special.gameObject.AddComponent<Image>();
        special.button.sprite = Resources.Load<Sprite>("speditorbutton");
        var field = Make("SearchField", editor.transform).AddComponent<InputField>();
        var search = ButtonObject<SearchButtonClick>("SearchButton", editor.transform, s => s.Click);
        search.result = field;
        search.upeditor = obj;
        search.noticePrefab = notice;
        ButtonObject<CancelButtonClick>("CancelButton", editor.transform, s => s.Click).upeditor = obj;
        // The three select buttons share one script type; each tuple binds a different method of
        // it, and ButtonObject's type argument is inferred from the Func.
        foreach (var (name, call) in new (string, Func<DirectSelectFunction, Action>)[]
            { ("AllSelect", s => s.AllSelect), ("AllNoSelect", s => s.AllNoSelect), ("AllReverseSelect", s => s.AllReverseSelect) })
        {
            var select = ButtonObject(name, editor.transform, call);
            select.upeditor = obj;
            select.button = select.GetComponent<Button>();
        }
        return obj;
    }

    static GameObject GachaLog(Transform root)
    {
        var log = Make("GachaLogUI", root, true).AddComponent<GachaUIScript>();
        log.canvas = log.gameObject.AddComponent<Canvas>();
        log.canvasGroup = log.gameObject.AddComponent<CanvasGroup>();
        PlainButton("ExitButton", log.transform, log.ExitClick);
        // The clear button's label starts with its text already set.
        log.clearText = Label(PlainButton("ClearButton", log.transform, log.ClearClick), "清除记录");
        log.totalText = TextObject("Total", log.transform);
        log.displayArea = Make("DisplayArea", log.transform, true);
        log.cardParent = Make("CardParent", log.displayArea.transform, true);
        // Both card templates sit under the prefab root beside GachaLogUI, not inside it.
        log.cardPrefabUp = CharCard("CharCardUp", root);
        log.cardPrefabDown = CharCard("CharCardDown", root);
        return log.gameObject;
    }

    static GameObject CharCard(string name, Transform root)
    {
        var card = Make(name, root, true).AddComponent<CharCardScript>();
        card.maincard = card.gameObject.AddComponent<CanvasGroup>();
        card.bg = Picture("Bg", card.transform, null);
        card.character = Picture("Character", card.transform, null);
        card.starpad = Picture("StarPad", card.transform, null);
        card.infopad = Picture("InfoPad", card.transform, null);
        // InfoPad is made by Picture, which adds no RectTransform, so one is added here.
        card.infopad_pos = card.infopad.gameObject;
        card.infopad_pos.AddComponent<RectTransform>();
        card.timepad = Make("TimePad", card.transform, true).AddComponent<Image>();
        card.charnametag = TextObject("CharName", card.transform);
        card.getstatus = TextObject("GetStatus", card.transform);
        card.getnum = TextObject("GetNum", card.transform);
        return card.gameObject;
    }

    static void Opening()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        var opening = Make("Opening");
        var common = opening.AddComponent<Animator>();
        opening.AddComponent<OpeningClip>().anim = common;
        opening.AddComponent<openingSceneLoader>().commonAnim = common;

        var srare = Make("SRareLight").AddComponent<srareLightController>();
        srare.commonAnim = common;
        srare.parentObj = Pillars(srare.transform);
        srare.rayEffect = Make("RayEffect", srare.transform).AddComponent<Animator>();
        srare.zip1 = Sound("Zip1", srare.transform, "Sound/zip1");
        srare.zip2 = Sound("Zip2", srare.transform, "Sound/zip2");
        srare.zip3 = Sound("Zip3", srare.transform, "Sound/zip3");
        srare.zip4 = Sound("Zip4", srare.transform, "Sound/zip4");
        srare.normalpad = Sound("NormalPad", srare.transform, "Sound/normalpad");

        var ssrare = Make("SSRareLight").AddComponent<ssrareLightController>();
        ssrare.commonAnim = common;
        // The six-star light has its own Pillars, a second ray effect and a different pad sound
        // from the other light.
        ssrare.parentObj = Pillars(ssrare.transform);
        ssrare.rayEffect = Make("RayEffect", ssrare.transform).AddComponent<Animator>();
        ssrare.rayEffect2 = Make("RayEffect2", ssrare.transform).AddComponent<Animator>();
        ssrare.zip1 = Sound("Zip1", ssrare.transform, "Sound/zip1");
        ssrare.zip2 = Sound("Zip2", ssrare.transform, "Sound/zip2");
        ssrare.zip3 = Sound("Zip3", ssrare.transform, "Sound/zip3");
        ssrare.zip4 = Sound("Zip4", ssrare.transform, "Sound/zip4");
        ssrare.normalpad = Sound("NormalPad", ssrare.transform, "Sound/sixstarpad");

        var fx = Make("SSRFx").AddComponent<ssrFxController>();
        fx.commonAnim = common;
        fx.parentObj = Make("FxParts", fx.transform);
        // Fifteen children of FxParts: indices 0, 11, 12 and 14 get named effect pictures with a
        // sprite path such as "Fx/baoshan", and each other index gets an empty object such as
        // "Fx5".
        for (var i = 0; i < 15; i++)
        {
            var effect = i == 0 ? "Baoshan" : i == 11 ? "Xingdian" : i == 12 ? "Xingdian2" : i == 14 ? "Yuanpan" : null;
            if (effect != null)
                Picture(effect, fx.parentObj.transform, "Fx/" + effect.ToLowerInvariant());
            else
                Make("Fx" + i, fx.parentObj.transform);
        }
        fx.guangyunAnim = Make("Guangyun", fx.transform).AddComponent<Animator>();
        fx.guangyunAnim2 = Make("Guangyun2", fx.transform).AddComponent<Animator>();
        // scenecamera is an Animator added to the Main Camera object made above.
        fx.scenecamera = camera.AddComponent<Animator>();
    }

    static GameObject Pillars(Transform parent)
    {
        var pillars = Make("Pillars", parent);
        for (var i = 1; i <= 4; i++)
            Picture("LightPillar" + i, pillars.transform, "Fx/light_pillar");
        return pillars;
    }

    static void Result()
    {
        var result = Make("Result").AddComponent<mainControlScript>();
        var parent = result.transform;
        // Twenty-three children of Result in fixed order; the named cases fill their index and
        // every other index gets an empty object, such as "Layer3" for i = 3.
        for (var i = 0; i < 23; i++)
        {
            switch (i)
            {
                case 0: Picture("Splash", parent, "Result/splash"); break;
                case 5: Picture("Avatar", parent, null); break;
                case 8:
                    var information = Make("Information", parent);
                    TextObject("Name", information.transform);
                    TextObject("EngName", information.transform);
                    Make("Type", information.transform, true).AddComponent<Image>();
                    break;
                case 10: Picture("BgDecor", parent, "Result/bg_decor"); break;
                case 11: Picture("AvgFilter", parent, "Result/avg_filter"); break;
                case 14: TextObject("TipText", Make("Tips", parent).transform); break;
                case 15: TextObject("RegText", Make("Reg", parent).transform); break;
                case 16: Picture("TeamLogo", parent, null); break;
                // SuddenFlash also gets an AutoDestroyObject with second set to 0.5.
                case 20: Picture("SuddenFlash", parent, "Result/sudden_flash").gameObject.AddComponent<AutoDestroyObject>().second = 0.5f; break;
                case 21: Picture("SuddenGlitch", parent, "Result/sudden_glitch"); break;
                case 22: Picture("PermanentGlitch", parent, "Result/permanent_glitch"); break;
                default: Make("Layer" + i, parent); break;
            }
        }
        // Stars and Audio are separate roots, not children of Result.
        result.starParent = Make("Stars");
        for (var i = 1; i <= 6; i++)
            Picture("Star" + i, result.starParent.transform, "Result/star");
        var audio = Make("Audio").transform;
        result.star3_mix = Sound("Star3Mix", audio, "Sound/star3");
        result.star4_mix = Sound("Star4Mix", audio, "Sound/star4");
        result.star5_mix = Sound("Star5Mix", audio, "Sound/star5");
        result.star6_mix = Sound("Star6Mix", audio, "Sound/star6");
        result.soundreveal = Sound("SoundReveal", audio, "Sound/reveal");
        // RegVoice starts without a clip.
        result.regVoice = Sound("RegVoice", audio, null);
        var back = ButtonObject<backButton>("BackButton", null, s => s.Click);
        back.buttonText = Label(back.gameObject, "");
    }

    static void TenResult()
    {
        // Ten cards numbered 1 to 10 by cardSerial; each holds four frame pictures, such as "SSR"
        // with sprite "TenResult/card_ssr", each with its own Avatar child, and three particle
        // pictures under Particle.
        for (var i = 1; i <= 10; i++)
        {
            var card = Make("Card" + i).AddComponent<cardAnimation>();
            card.card = card.gameObject;
            card.cardSerial = i;
            foreach (var frame in new[] { "N", "R", "SR", "SSR" })
                Picture("Avatar", Picture(frame, card.transform, "TenResult/card_" + frame.ToLowerInvariant()).transform, null);
            var particle = Make("Particle", card.transform);
            foreach (var effect in new[] { "RParticle", "SRParticle", "SSRParticle" })
                Picture(effect, particle.transform, "TenResult/" + effect.ToLowerInvariant());
            Picture("Type", card.transform, null);
        }
        ButtonObject<backButtonPure>("BackButton", null, s => s.Click);
    }

    /// <summary>
    /// A UI object gets its RectTransform before parenting; a null parent leaves the object a root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool ui = false)
    {
        var obj = new GameObject(name);
        if (ui)
            obj.AddComponent<RectTransform>();
        obj.transform.SetParent(parent);
        return obj;
    }

    /// <summary>An object with the script and a Button whose onClick calls the script's method.</summary>
    static T ButtonObject<T>(string name, Transform parent, Func<T, Action> click, bool ui = false) where T : MonoBehaviour, new()
    {
        var script = Make(name, parent, ui).AddComponent<T>();
        script.gameObject.AddComponent<Button>().onClick.AddListener(click(script));
        return script;
    }

    static GameObject PlainButton(string name, Transform parent, Action click)
    {
        var obj = Make(name, parent, true);
        obj.AddComponent<Button>().onClick.AddListener(click);
        return obj;
    }

    // The mode buttons start grey, their Selector hidden at x 200.
    static (Image, Image) ModeImages(GameObject button)
    {
        var image = button.AddComponent<Image>();
        image.color = new Color(86f / 255, 86f / 255, 86f / 255);
        var selector = Make("Selector", button.transform, true).AddComponent<Image>();
        selector.color = new Color(1f, 1f, 1f, 0f);
        selector.rectTransform.anchoredPosition = new Vector2(200f, 0f);
        return (image, selector);
    }

    /// <summary>
    /// Named after the button, e.g. "StartButtonLabel"; Player.Reads checks direct children, so the
    /// button can be clicked by this text once it is set.
    /// </summary>
    static Text Label(GameObject button, string text) => TextObject(button.name + "Label", button.transform, text);

    static Text TextObject(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null sprite path leaves the renderer without a sprite, which "show" prints as "none".
    /// </summary>
    static SpriteRenderer Picture(string name, Transform parent, string sprite)
    {
        var renderer = Make(name, parent).AddComponent<SpriteRenderer>();
        if (sprite != null)
            renderer.sprite = Resources.Load<Sprite>(sprite);
        return renderer;
    }

    /// <summary>
    /// A null clip path leaves the source without a clip.
    /// </summary>
    static AudioSource Sound(string name, Transform parent, string clip)
    {
        var source = Make(name, parent).AddComponent<AudioSource>();
        if (clip != null)
            source.clip = Resources.Load<AudioClip>(clip);
        return source;
    }
}

/// <summary>Stands in for the opening's animation clip: raises OpenFloat from 0 to 1 over 2 s.</summary>
public class OpeningClip : MonoBehaviour
{
    public Animator anim;

    /// <summary>
    /// Each frame adds deltaTime / 2 = 1/120, and Math.Min holds the value at 1.
    /// </summary>
    void Update() => anim.SetFloat("OpenFloat", Math.Min(1f, anim.GetFloat("OpenFloat") + Time.deltaTime / 2f));
}
