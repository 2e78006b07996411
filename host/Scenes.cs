// Scene stand-ins: each builds in code what its Unity scene holds, in the plainest form — the
// objects, components and inspector values the scripts read, blank placeholders for art, and
// buttons wired to the methods the scene's buttons call. Components are added in the order the
// scripts need their Start to run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    /// <summary>The dialogs of the scene now loaded, for Host.Show.</summary>
    public static readonly List<GameObject> dialogs = new List<GameObject>();

    public static void Register()
    {
        Runtime.scenes["select1"] = Select1;
        Runtime.scenes["level_circle"] = LevelCircle;
        Runtime.scenes["encryptlevel"] = EncryptLevel;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, Action onClick)
    {
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static GameObject Dialog(string name, GameObject parent)
    {
        GameObject d = Obj(name, parent, false);
        dialogs.Add(d);
        return d;
    }

    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static Sprite[] Sprites(string name, int count)
    {
        var s = new Sprite[count];
        for (int i = 0; i < count; i++) s[i] = Art<Sprite>(name + i);
        return s;
    }

    static Camera MainCamera()
    {
        dialogs.Clear();
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    // ---------------------------------------------------------------- select1: title and level map
    static void Select1()
    {
        Camera cam = MainCamera();
        GameObject camObj = cam.gameObject;
        camObj.AddComponent<Data>();
        camObj.AddComponent<MagicElim>();
        camObj.AddComponent<Blur>().enabled = false;
        var selectSc = camObj.AddComponent<select>();
        camObj.AddComponent<select_stage>();
        var eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Obj("Canvas");
        var scaler = canvas.AddComponent<CanvasScaler>();
        GameObject prefabs = Obj("prefabs", null, false);

        var audio = Add<audioManager_select>("audioManager_select");
        audio.BGMSc = audio.gameObject.AddComponent<AudioSource>();
        audio.BGMStartSc = audio.gameObject.AddComponent<AudioSource>();
        audio.effectSc = audio.gameObject.AddComponent<AudioSource>();
        audio.BGMSc.clip = Art<AudioClip>("bgm");
        audio.BGMStartSc.clip = Art<AudioClip>("bgm_start");
        audio.select_click1 = Art<AudioClip>("select_click1");
        audio.select_click2 = Art<AudioClip>("select_click2");
        audio.select_clickLevel = Art<AudioClip>("select_clickLevel");
        audio.select_slideLevel = Art<AudioClip>("select_slideLevel");
        audio.select_clickStart = Art<AudioClip>("select_clickStart");
        audio.select_closeDlg = Art<AudioClip>("select_closeDlg");
        selectSc.audioSc = audio;

        // The level pages, one 1080-wide page a chapter.
        var levels = Add<moveStage>("levels", canvas);
        levels.stageCount = select_stage.stagelist.Count;
        levels.eventsys = eventSystem;
        levels.audioSc = audio;
        var stages = Add<stageManager>("stageManager", canvas);
        stages.selectSc = selectSc;
        stages.selectLevels = new selectLevel[select_stage.targets.Count];
        Sprite graySpr = Art<Sprite>("level_gray"), highlightSpr = Art<Sprite>("level_highlight");
        for (int i = 0; i < stages.selectLevels.Length; i++)
        {
            int index = i;
            int page = select_stage.stagelist.FindIndex(s => index + 1 >= s.minIdx && index + 1 <= s.maxIdx);
            Button b = Btn("level" + (i + 1), levels.gameObject, () => stages.clickStage(index));
            b.transform.localPosition = new Vector3(1080 * page, 0, 0);
            var sl = b.gameObject.AddComponent<selectLevel>();
            sl.graySpr = graySpr;
            sl.highlightSpr = highlightSpr;
            sl.stars = new GameObject[3];
            for (int s = 0; s < 3; s++) sl.stars[s] = Add<Image>("star" + s, b.gameObject).gameObject;
            stages.selectLevels[i] = sl;
        }
        Btn("moveleft", canvas, levels.moveleft);
        Btn("moveright", canvas, levels.moveright);

        // The top bar and the bottom bar that selectUI slides in.
        GameObject top = Obj("topBar", canvas);
        GameObject bottom = Obj("bottomBar", canvas);
        top.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 880);
        bottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -880);
        var ui = Add<selectUI>("selectUI", canvas);
        ui.transforms = new[] { top.GetComponent<RectTransform>(), bottom.GetComponent<RectTransform>() };
        ui.movePoss = new[] { new Vector2(0, 1180), new Vector2(0, -1180) };
        var power = Add<select_power>("power", top);
        power.textObj = Label("powerText", top).gameObject;
        var gem = Add<select_Gem>("gem", top);
        gem.textObj = Label("gemText", top).gameObject;
        var countdown = Add<powerCountdown>("powerCountdown", top);
        countdown.countdownText = Label("countdownText", top);
        countdown.powerObj = power.gameObject;
        var powerSc = Add<powerAnim>("powerAnim", top, false);
        powerSc.transform.localScale = new Vector3(2, 2, 1);

        // The dialogs, closed at load.
        GameObject dlgFill = Dialog("dlg_fillPower", canvas);
        GameObject dlgStart = Dialog("dlg_startGame", canvas);
        GameObject dlgNoGem = Dialog("dlg_NoEnoughGem", canvas);
        GameObject dlgGem = Dialog("dlg_purchaseGem", canvas);
        GameObject dlgProp = Dialog("dlg_purchaseProp", canvas);
        GameObject dlgDetail = Dialog("dlg_purchaseDetailProp", canvas);
        GameObject dlgBag = Dialog("dlg_bag", canvas);
        GameObject dlgSet = Dialog("dlg_set", canvas);
        selectSc.dlg_fillPower = dlgFill;
        selectSc.dlg_startGame = dlgStart;
        selectSc.dlg_NoEnoughGem = dlgNoGem;
        selectSc.dlg_purchaseGem = dlgGem;
        selectSc.dlg_purchaseProp = dlgProp;
        selectSc.dlg_purchaseDetailProp = dlgDetail;
        selectSc.dlg_bag = dlgBag;
        selectSc.dlg_set = dlgSet;

        // Start dialog: level number, goal icons, start boosters, start and close.
        var start = dlgStart.AddComponent<selectDlg_start>();
        GameObject targetItem = Add<Image>("targetItem", prefabs).gameObject;
        Label("number", targetItem);
        start.prefab_targetItemObj = targetItem;
        start.targetSprs = Sprites("target", 13);
        start.levelNumberObj = Label("levelNumber", dlgStart).gameObject;
        start.powerSc = powerSc;
        Button add5 = Btn("Add5", dlgStart, start.touchStartProp_Add5);
        Button color = Btn("Color", dlgStart, start.touchStartProp_Color);
        Button cross = Btn("Cross", dlgStart, start.touchStartProp_Cross);
        start.propBG_Add5 = add5.GetComponent<Image>();
        start.propBG_Color = color.GetComponent<Image>();
        start.propBG_Cross = cross.GetComponent<Image>();
        start.propTextObj_Add5 = Label("Add5Text", add5.gameObject, "+5").gameObject;
        start.propTextObj_Color = Label("ColorText", color.gameObject, "color").gameObject;
        start.propTextObj_Cross = Label("CrossText", cross.gameObject, "cross").gameObject;
        Btn("startGame", dlgStart, start.delayStartGame);
        Btn("removeStartGame", dlgStart, selectSc.removeStartGame);

        // Fill-power dialog: a rewarded ad refills power; adsfail shows when no ad is ready.
        var fail = Add<adsfail>("adsfail", canvas, false);
        var ads = Add<AdsManager>("AdsManager");
        ads.bUseBanner = true;
        ads.awardFail = fail;
        var fill = dlgFill.AddComponent<fillPowerDlg_fill>();
        fill.ads = ads;
        fill.countdown = countdown;
        Btn("fill", dlgFill, fill.fillBtn);
        Btn("removeFillPower", dlgFill, selectSc.removeFillPower);
        Btn("showFillPower", top, selectSc.showFillPower);

        // Settings dialog and the button that opens it.
        var set = dlgSet.AddComponent<selectSet>();
        set.musicSpr = Art<Sprite>("music_on");
        set.musicSpr_off = Art<Sprite>("music_off");
        set.soundSpr = Art<Sprite>("sound_on");
        set.soundSpr_off = Art<Sprite>("sound_off");
        set.audioSc = audio;
        set.musicObj = Btn("music", dlgSet, set.Btn_music).gameObject;
        set.soundObj = Btn("sound", dlgSet, set.Btn_sound).gameObject;
        Btn("removeSetting", dlgSet, selectSc.removeSetting);
        selectSc.btn_set = Btn("showSetting", bottom, selectSc.showSetting).gameObject;

        // Bag dialog with its counts.
        var bag = dlgBag.AddComponent<selectBag>();
        bag.GemText = Label("bagGem", dlgBag);
        bag.addstepText = Label("bagAddstep", dlgBag);
        bag.bombText = Label("bagBomb", dlgBag);
        bag.singleText = Label("bagSingle", dlgBag);
        bag.colorText = Label("bagColor", dlgBag);
        bag.crossText = Label("bagCross", dlgBag);
        bag.swapText = Label("bagSwap", dlgBag);
        Btn("showBag", bottom, selectSc.showBag);
        Btn("removeBag", dlgBag, selectSc.removeBag);

        // Shop dialogs: they only open and close.
        Btn("showpurchaseGem", top, selectSc.showpurchaseGem);
        Btn("removepurchaseGem", dlgGem, selectSc.removepurchaseGem);
        Btn("showNoEnoughGem", dlgProp, selectSc.showNoEnoughGem);
        Btn("removeNoEnoughGem", dlgNoGem, selectSc.removeNoEnoughGem);
        Btn("showpurchaseProp", bottom, selectSc.showpurchaseProp);
        Btn("removepurchaseProp", dlgProp, selectSc.removepurchaseProp);
        Btn("showpurchasePropDetail", dlgProp, selectSc.showpurchasePropDetail);
        Btn("removepurchasePropDetail", dlgDetail, selectSc.removepurchasePropDetail);

        // The title, shown on the first visit; its start button slides the map in.
        GameObject title = Obj("title");
        GameObject titleUI = Obj("titleUI", canvas);
        selectSc.title = title;
        selectSc.titleUI = titleUI;
        Btn("start", titleUI, () =>
        {
            selectSc.bShowTitle = false;
            title.SetActive(false);
            titleUI.SetActive(false);
            levels.moveLevel();
            ui.showUI();
            audio.playGB();
        });

        var adapter = Add<screenAdapter>("screenAdapter");
        adapter.cameras = new[] { cam };
        adapter.canvasScalers = new[] { scaler };
        var loc = Add<localize>("localize");
        loc.srs = new SpriteRenderer[0];
        loc.srsSprites_en = new Sprite[0];
        loc.imgages = new[] { title.AddComponent<Image>() };
        title.GetComponent<Image>().sprite = Art<Sprite>("title_cn");
        loc.imageSprites_en = new[] { Art<Sprite>("title_en") };
        loc.texts = new[] { Label("startText", titleUI, "开始游戏") };
        loc.textStrings_en = new[] { "Start" };
        Add<snapshot>("snapshot");
    }

    // ---------------------------------------------------------------- encryptlevel: the level tool
    static void EncryptLevel()
    {
        MainCamera();
        GameObject canvas = Obj("Canvas");
        var enc = Add<encriptLevel>("encriptLevel", canvas);
        enc.InputField = Add<InputField>("InputField", canvas);
        Btn("encrypt", canvas, () => enc.doit(enc.startlevel));
    }
}
