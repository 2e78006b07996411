// Scene stand-ins: select1 (title and level map), level_circle (play) and encryptlevel (the level
// tool). Each builds in code what its Unity scene holds, in the plainest form — the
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

    /// <summary>
    /// Maps each scene name to the method that builds it; Host.Start passes its name, "select1" by
    /// default, to Runtime.Load, so a name missing here cannot be loaded.
    /// </summary>
    public static void Register()
    {
        Runtime.scenes["select1"] = Select1;
        Runtime.scenes["level_circle"] = LevelCircle;
        Runtime.scenes["encryptlevel"] = EncryptLevel;
    }

    /// <summary>
    /// Every object gets a RectTransform, so it can be placed with anchoredPosition as the bars in
    /// Select1 are.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false to SetParent keeps the child's local position, rotation and scale rather
        // than its world values, so positions set later are relative to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Active by default; dialogs, templates and hidden panels pass false, and Host.Show
        // reports a dialog only while activeInHierarchy is true.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new object of its own named name, so the name is the one Host.Board and
    /// Host.Click search by.
    /// </summary>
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

    /// <summary>
    /// A button's name is what the "click NAME" command matches, and the Image added next is what
    /// start boosters use as their background. Host.Click runs the first enabled Button of that
    /// name it finds.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action onClick)
    {
        var b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Starts inactive and is recorded in dialogs, which Host.Show walks to list open dialogs and
    /// the sprites inside them.
    /// </summary>
    static GameObject Dialog(string name, GameObject parent)
    {
        GameObject d = Obj(name, parent, false);
        dialogs.Add(d);
        return d;
    }

    /// <summary>
    /// The name is all a placeholder carries; Host.Show prints sprite names, so a name such as
    /// "star_on" tells which art is showing.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Names run from name0 to name(count-1); Sprites("target", 13) gives target0 to target12.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        var s = new Sprite[count];
        for (int i = 0; i < count; i++) s[i] = Art<Sprite>(name + i);
        return s;
    }

    static Camera MainCamera()
    {
        // Every scene builder calls this first, so clearing here leaves dialogs holding only the
        // scene being built; without it Show would still list the previous scene's dialogs.
        dialogs.Clear();
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    // ---------------------------------------------------------------- select1: title and level map
    static void Select1()
    {
        // The camera object also carries the scene's main scripts, added in the order their Start
        // must run.
        Camera cam = MainCamera();
        GameObject camObj = cam.gameObject;
        camObj.AddComponent<Data>();
        camObj.AddComponent<MagicElim>();
        // Blur is added but turned off.
        camObj.AddComponent<Blur>().enabled = false;
        // Kept for the wiring below: dialogs, buttons and the title all point at this select
        // component.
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
        // Read from static lists on select_stage when the scene is built; the page count comes
        // from stagelist and the number of level buttons from targets.
        levels.stageCount = select_stage.stagelist.Count;
        levels.eventsys = eventSystem;
        levels.audioSc = audio;
        var stages = Add<stageManager>("stageManager", canvas);
        stages.selectSc = selectSc;
        stages.selectLevels = new selectLevel[select_stage.targets.Count];
        Sprite graySpr = Art<Sprite>("level_gray"), highlightSpr = Art<Sprite>("level_highlight");
        for (int i = 0; i < stages.selectLevels.Length; i++)
        {
            // A copy for the closure: a C# for loop has one shared variable, so lambdas capturing
            // i directly would all see its final value and every button would open the same level.
            int index = i;
            // Finds the chapter whose minIdx..maxIdx range holds the 1-based level number; level
            // index 0 is level 1. If no chapter holds it, FindIndex gives -1.
            int page = select_stage.stagelist.FindIndex(s => index + 1 >= s.minIdx && index + 1 <= s.maxIdx);
            Button b = Btn("level" + (i + 1), levels.gameObject, () => stages.clickStage(index));
            // Places the button on its chapter's page: page 2 puts it at x = 2160. A -1 page lands
            // it at -1080.
            b.transform.localPosition = new Vector3(1080 * page, 0, 0);
            var sl = b.gameObject.AddComponent<selectLevel>();
            sl.graySpr = graySpr;
            sl.highlightSpr = highlightSpr;
            sl.stars = new GameObject[3];
            // Three star images for each level button, children of the button.
            for (int s = 0; s < 3; s++) sl.stars[s] = Add<Image>("star" + s, b.gameObject).gameObject;
            stages.selectLevels[i] = sl;
        }
        Btn("moveleft", canvas, levels.moveleft);
        Btn("moveright", canvas, levels.moveright);

        // The top bar and the bottom bar that selectUI slides in.
        GameObject top = Obj("topBar", canvas);
        GameObject bottom = Obj("bottomBar", canvas);
        // The bars start at y = 880 and -880; movePoss below lists 1180 and -1180 in the same
        // order as transforms, top first.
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
        // Starts inactive and at twice the size; the start dialog is given this object as its
        // powerSc.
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
        // A template under the inactive prefabs holder; its child label "number" is part of each
        // copy the start dialog makes.
        GameObject targetItem = Add<Image>("targetItem", prefabs).gameObject;
        Label("number", targetItem);
        start.prefab_targetItemObj = targetItem;
        // Thirteen goal sprites here, target0 to target12; the play scene's goal lists get 17 or
        // 15.
        start.targetSprs = Sprites("target", 13);
        start.levelNumberObj = Label("levelNumber", dlgStart).gameObject;
        start.powerSc = powerSc;
        Button add5 = Btn("Add5", dlgStart, start.touchStartProp_Add5);
        Button color = Btn("Color", dlgStart, start.touchStartProp_Color);
        Button cross = Btn("Cross", dlgStart, start.touchStartProp_Cross);
        // Each booster's own button Image serves as its background, so clicking Add5, Color or
        // Cross and reading the Image is the whole booster UI.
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
        // Lives on the top bar, so filling power can be opened from the map without any dialog
        // open.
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
        // The settings opener is kept as a GameObject on select, as well as being wired to
        // showSetting.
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
        // This opener is a child of the prop shop dialog, not of a bar, so it belongs to that
        // dialog.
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
        // The steps run in this order: clear the first-visit flag, hide both title objects, move
        // the level map, slide the bars in, then start the music through playGB.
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
        // localize works on parallel arrays: imgages[0] is paired with imageSprites_en[0] and
        // texts[0] with textStrings_en[0]. The sprite-renderer arrays are empty rather than null.
        loc.imgages = new[] { title.AddComponent<Image>() };
        // The image shows the Chinese title at load; the English sprite is only handed to
        // localize.
        title.GetComponent<Image>().sprite = Art<Sprite>("title_cn");
        loc.imageSprites_en = new[] { Art<Sprite>("title_en") };
        loc.texts = new[] { Label("startText", titleUI, "开始游戏") };
        loc.textStrings_en = new[] { "Start" };
        Add<snapshot>("snapshot");
    }

    /// <summary>
    /// Eight colours; index order matters, since every family keeps it and prefab_jellys shifts it
    /// by one.
    /// </summary>
    static readonly string[] colours = { "green", "blue", "yellow", "pink", "cyan", "orange", "purred", "red" };

    /// <summary>A jelly-like prefab: the piece, with its wobbling sprite (jellyAnim) as a child.</summary>
    static GameObject Jelly(string name, GameObject holder)
    {
        // The piece is the outer object; jellyAnim sits on a child named "sprite".
        GameObject go = Obj(name, holder);
        Add<jellyAnim>("sprite", go);
        return go;
    }

    /// <summary>
    /// Returns one object for each colour, named prefix plus colour: Family("jellyCross_", h) gives
    /// jellyCross_green through jellyCross_red. Passing false gives plain objects without the
    /// jellyAnim child.
    /// </summary>
    static GameObject[] Family(string prefix, GameObject holder, bool jelly = true)
    {
        var list = new GameObject[colours.Length];
        for (int i = 0; i < colours.Length; i++) list[i] = jelly ? Jelly(prefix + colours[i], holder) : Obj(prefix + colours[i], holder);
        return list;
    }

    /// <summary>An effect that removes itself after time seconds, as its animation event would.</summary>
    static GameObject Effect(string name, GameObject holder, float time = 0.5f)
    {
        GameObject go = Obj(name, holder);
        // The removal time defaults to half a second; awardPosParticle passes 3.
        go.AddComponent<invokeRemove>().time = time;
        return go;
    }

    /// <summary>A shattering effect: its script kicks the Rigidbody2D pieces.</summary>
    static Rigidbody2D[] Pieces(GameObject go, int count)
    {
        // Each piece is a child object named piece0, piece1 and so on with its own Rigidbody2D.
        var r = new Rigidbody2D[count];
        for (int i = 0; i < count; i++) r[i] = Add<Rigidbody2D>("piece" + i, go);
        return r;
    }

    // ---------------------------------------------------------------- level_circle: play
    static void LevelCircle()
    {
        // Clears dialogs left from the previous scene.
        Camera cam = MainCamera();
        GameObject camObj = cam.gameObject;
        camObj.AddComponent<Data>();
        var levelSc = camObj.AddComponent<level>();
        // The level data file name handed to level.
        levelSc.levelDataDir = "level1.json";
        camObj.AddComponent<Blur>().enabled = false;
        GameObject canvas = Obj("Canvas");
        GameObject prefabs = Obj("prefabs", null, false);
        var texts = new List<Text>();
        var textsEn = new List<string>();
        // A text authored in Chinese, with the English form the localize component swaps in.
        Text Loc(string name, GameObject parent, string cn, string en)
        {
            // Both lists grow together, so each Chinese text and its English form share an index
            // when localize gets the two arrays at the end.
            textsEn.Add(en);
            texts.Add(Label(name, parent, cn));
            return texts[texts.Count - 1];
        }

        var audio = Add<audioManager_game>("audioManager_game");
        GameObject audioObj = audio.gameObject;
        audio.as_BGM = audioObj.AddComponent<AudioSource>();
        audio.as_jellyElim = audioObj.AddComponent<AudioSource>();
        audio.as_jellyEffect = audioObj.AddComponent<AudioSource>();
        audio.as_game = audioObj.AddComponent<AudioSource>();
        // Three sources for element sounds, alongside four single sources for music, elimination,
        // jelly effects and the game.
        audio.as_eles = new[] { audioObj.AddComponent<AudioSource>(), audioObj.AddComponent<AudioSource>(), audioObj.AddComponent<AudioSource>() };
        audio.as_BGM.clip = Art<AudioClip>("bgm_game");
        // Every clip gets a named placeholder; the element sounds are arrays read at 0..2.
        foreach (var f in typeof(audioManager_game).GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, Art<AudioClip>(f.Name));
            else if (f.FieldType == typeof(AudioClip[]))
            {
                // Every clip array gets three clips named after the field with 0, 1 and 2
                // appended.
                var clips = new AudioClip[3];
                for (int i = 0; i < clips.Length; i++) clips[i] = Art<AudioClip>(f.Name + i);
                f.SetValue(audio, clips);
            }
        }
        levelSc.audioSc = audio;

        // The board: cube at the world origin with every prefab family the level codes reach.
        var cubeSc = Add<cube>("cube");
        cubeSc.audioSc = audio;
        // Nine jelly prefabs: index 0 is the rainbow jelly, and colour i sits at i + 1, so
        // jelly_green is 1 and jelly_red is 8.
        cubeSc.prefab_jellys = new GameObject[9];
        cubeSc.prefab_jellys[0] = Jelly("jelly_rainbow", prefabs);
        for (int i = 0; i < colours.Length; i++) cubeSc.prefab_jellys[i + 1] = Jelly("jelly_" + colours[i], prefabs);
        cubeSc.prefab_jellyLine_hor = Family("jellyLineHor_", prefabs);
        cubeSc.prefab_jellyLine_ver = Family("jellyLineVer_", prefabs);
        cubeSc.prefab_jellyCrackers = Family("jellyCracker_", prefabs);
        cubeSc.prefab_jellyCross = Family("jellyCross_", prefabs);
        var chains = new List<GameObject>();
        // Three families in a row, 24 prefabs: plain chains at 0 to 7, tight at 8 to 15, tightER
        // at 16 to 23, each in colour order.
        chains.AddRange(Family("jellyChain_", prefabs));
        chains.AddRange(Family("jellyChain_tight_", prefabs));
        chains.AddRange(Family("jellyChain_tightER_", prefabs));
        cubeSc.prefab_jellyChains = chains.ToArray();
        // Cans are plain objects without the jellyAnim child; each gets its own script below.
        cubeSc.prefab_jellyCan = Family("ele_can_", prefabs, false);
        for (int i = 0; i < colours.Length; i++)
        {
            var can = cubeSc.prefab_jellyCan[i].AddComponent<ele_can>();
            // The can type is 1-based like prefab_jellys: green is 1 and red is 8. Each can has
            // three sprites and its own SpriteRenderer.
            can.type = i + 1;
            can.canSprs = Sprites("can_" + colours[i], 3);
            can.sr = can.gameObject.AddComponent<SpriteRenderer>();
        }
        cubeSc.prefab_jellyPieces = Family("jelly_piece_", prefabs);

        // Ordinary elements in the order of index_data2ele.
        string[] elements = { "ele_block", "ele_pass", "ele_stone", "ele_stone_middle", "ele_stone_large", "ele_grass",
            "ele_leaf", "ele_flower", "ele_rainbowIce", "ele_stickSweet1", "ele_stickSweet2", "ele_stickSweet3",
            "ele_rainDrop", "ele_sameColor1", "ele_sameColor2", "ele_sameColor3", "ele_bomb", "ele_bomb2", "ele_bomb3" };
        cubeSc.prefab_elements = new GameObject[elements.Length];
        for (int i = 0; i < elements.Length; i++) cubeSc.prefab_elements[i] = Obj(elements[i], prefabs);
        // Index 8 is ele_rainbowIce in the list above; it gets nine ice sprites, rainbowIce0 to
        // rainbowIce8.
        var ice = cubeSc.prefab_elements[8].AddComponent<ele_rainbowIce>();
        ice.iceSprs = Sprites("rainbowIce", 9);
        ice.sr_Ice = ice.gameObject.AddComponent<SpriteRenderer>();
        // Indices 13 to 15 are ele_sameColor1 to 3. Each counts from 3 and gets count + 1 = 4
        // number sprites, so 0 to 3 each have one.
        for (int i = 13; i <= 15; i++)
        {
            var same = cubeSc.prefab_elements[i].AddComponent<ele_sameColor>();
            same.count = 3;
            same.numberTextSpr = Sprites("sameColorNumber", same.count + 1);
            same.numberSr = Add<SpriteRenderer>("number", same.gameObject);
        }
        // Indices 16 to 18 are the three bomb elements.
        for (int i = 16; i <= 18; i++) cubeSc.prefab_elements[i].AddComponent<ele_bomb>();

        // Base layer in the order of index_data2baseEle: baseEle1..3, rainbow4 (four masks), rainbow6.
        GameObject rainbow4 = Obj("ele_rainbow4", prefabs);
        var rb4 = rainbow4.AddComponent<ele_rainbow4>();
        rb4.masks = new GameObject[4];
        // Four mask children, mask0 to mask3, under the rainbow4 object.
        for (int i = 0; i < 4; i++) rb4.masks[i] = Obj("mask" + i, rainbow4);
        // Its position in this array, 3, is what puts rainbow4 between baseEle3 and ele_rainbow6.
        cubeSc.prefab_base_elements = new[] { Obj("baseEle1", prefabs), Obj("baseEle2", prefabs), Obj("baseEle3", prefabs), rainbow4, Obj("ele_rainbow6", prefabs) };
        cubeSc.prefab_up_elements = new[] { Obj("ele_cloud1", prefabs), Obj("ele_cloud2", prefabs), Obj("ele_cloud3", prefabs) };
        var lightning = new List<GameObject>();
        lightning.AddRange(Family("ele_lightning_", prefabs, false));
        // The stop forms come after the eight colour forms, so colour i has its plain form at i
        // and its stop form at i + 8.
        foreach (string c in colours) lightning.Add(Obj("ele_lightning_" + c + "_stop", prefabs));
        // Only the stop forms, indices 8 to 15, get ele_lightning_stop.
        for (int i = 8; i < 16; i++) lightning[i].AddComponent<ele_lightning_stop>();
        cubeSc.prefab_eleLightning = lightning.ToArray();

        // Effects.
        GameObject explo = Obj("jellyExplo", prefabs);
        explo.AddComponent<jelllyExplo>();
        // A one-element array, so every explosion uses the same prefab.
        cubeSc.prefab_jellyExplo = new[] { explo };
        GameObject chainAnimObj = Obj("eleAnim_chain", prefabs);
        // chain, ice and snow effects each get four Rigidbody2D pieces for their scripts to kick.
        chainAnimObj.AddComponent<chainAnim>().rigid_pieces = Pieces(chainAnimObj, 4);
        cubeSc.prefab_eleAnim_chain = chainAnimObj;
        GameObject iceAnimObj = Obj("eleAnim_ice", prefabs);
        iceAnimObj.AddComponent<iceAnim>().rigid_pieces = Pieces(iceAnimObj, 4);
        cubeSc.prefab_eleAnim_ice = iceAnimObj;
        GameObject snowAnimObj = Obj("eleAnim_snow", prefabs);
        snowAnimObj.AddComponent<snowAnim>().rigid_pieces = Pieces(snowAnimObj, 4);
        cubeSc.prefab_eleAnim_snow = snowAnimObj;
        cubeSc.prefab_eleAnim_sweetstick = Effect("eleAnim_sweetstick", prefabs);
        cubeSc.prefab_eleAnim_sweetstick.AddComponent<Animator>();
        cubeSc.prefab_eleAnim_sweetstick.AddComponent<stickSweetAnim>();
        cubeSc.prefab_eleAnim_flower = Effect("eleAnim_flower", prefabs);
        cubeSc.prefab_eleAnim_flower.AddComponent<flowerAnim>();
        cubeSc.prefab_eleAnim_leaf = Effect("eleAnim_leaf", prefabs);
        cubeSc.prefab_eleAnim_grass = Effect("eleAnim_grass", prefabs);
        cubeSc.prefab_eleAnim_base1 = Effect("eleAnim_base1", prefabs);
        cubeSc.prefab_eleAnim_base2 = Effect("eleAnim_base2", prefabs);
        cubeSc.prefab_eleAnim_base3 = Effect("eleAnim_base3", prefabs);
        // The award particle lasts 3 seconds where the other effects keep the half-second default.
        cubeSc.prefab_awardPosParticle = Effect("awardPosParticle", prefabs, 3);
        cubeSc.prefab_awardPosParticle.AddComponent<ParticleSystem>();
        cubeSc.prefab_lineAnim_hor = Obj("lineAnim_hor", prefabs);
        cubeSc.prefab_lineAnim_hor.AddComponent<lineEffectHor>();
        cubeSc.prefab_lineAnim_ver = Obj("lineAnim_ver", prefabs);
        cubeSc.prefab_lineAnim_ver.AddComponent<lineEffectHor>();
        cubeSc.prefab_crackerAnim = Obj("crackerAnim", prefabs);
        cubeSc.prefab_crackerAnim.AddComponent<crackerEffect>();
        cubeSc.prefab_crossAnim = Obj("crossAnim", prefabs);
        cubeSc.prefab_crossAnim.AddComponent<crossEffect>();
        GameObject winTip = Obj("WintipAnim", prefabs);
        // The renderer shows the Chinese tip at load; the English sprite is held by gameWinTip.
        winTip.AddComponent<SpriteRenderer>().sprite = Art<Sprite>("wintip_cn");
        winTip.AddComponent<gameWinTip>().spriteEn = Art<Sprite>("wintip_en");
        cubeSc.prefab_WintipAnim = winTip;
        cubeSc.prefab_propIter = Obj("propIter", prefabs);

        // Background blocks and the mask, after the cube.
        var bg = Add<cubeBG>("cubeBG");
        bg.cubeObj = cubeSc.gameObject;
        bg.prefab_blocks = new[] { Obj("block0", prefabs), Obj("block1", prefabs) };
        // Each block's sprite is named after its prefab, block0 or block1.
        foreach (var b in bg.prefab_blocks) b.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(b.name);
        Add<cubemask>("cubemask").prefab_maskItem = Obj("maskItem", prefabs);

        // HUD: goals, moves, score, score bar, stars, stage number.
        GameObject hud = Obj("hud", canvas);
        var target = Add<gameTarget>("gameTarget", hud);
        GameObject targetItem = Add<Image>("targetItem", prefabs).gameObject;
        Label("targetCount", targetItem);
        target.prefab_item = targetItem;
        // The in-play goal list and the intro use 17 target sprites, target0 to target16.
        target.itemSprs = Sprites("target", 17);
        Loc("targetLabel", hud, "目标", "Goals");
        // The move count text is a child of gameStep, not a field of it.
        Label("stepText", Add<gameStep>("gameStep", hud).gameObject);
        Loc("stepLabel", hud, "步数", "Moves");
        Add<gameScore>("gameScore", hud).scoreText = Label("scoreText", hud);
        Loc("scoreLabel", hud, "分数", "Score");
        var bar = Add<gameScoreBar>("gameScoreBar", hud);
        bar.stars = new GameObject[6];
        // Six star images on the score bar, sharing one "on" sprite.
        for (int i = 0; i < 6; i++) bar.stars[i] = Add<Image>("barStar" + i, bar.gameObject).gameObject;
        bar.starSpr = Art<Sprite>("bar_star_on");
        bar.fillbar = Add<Image>("fillbar", bar.gameObject).gameObject;
        bar.Score = Label("scoreBarText", bar.gameObject, "0").gameObject;
        var star = Add<gameStar>("gameStar", hud);
        star.starsImg = new Image[3];
        for (int i = 0; i < 3; i++) star.starsImg[i] = Add<Image>("star" + i, star.gameObject);
        star.starSpr = Art<Sprite>("star_on");
        star.starSprOff = Art<Sprite>("star_off");
        Label("stageNumber", Add<gameStageNumber>("gameStageNumber", hud).gameObject);

        // Dialogs: tips, prop ad offer, pause menu, win, lose; the ads notice.
        GameObject tipsObj = Dialog("gameTips", canvas);
        var tips = tipsObj.AddComponent<gameTips>();
        // tipObjs keeps this order, not level order: tipObjs[6] is tip_level9 and tipObjs[12] is
        // tip_level107.
        int[] tipLevels = { 1, 2, 21, 27, 32, 37, 9, 14, 41, 56, 75, 93, 107 };
        tips.tipObjs = new GameObject[tipLevels.Length];
        for (int i = 0; i < tipLevels.Length; i++)
        {
            int n = tipLevels[i];
            // Each tip starts hidden and holds one localized line.
            tips.tipObjs[i] = Obj("tip_level" + n, tipsObj, false);
            Loc("tipText", tips.tipObjs[i], "第" + n + "关提示", "Tip for level " + n);
        }
        Btn("closeTips", tipsObj, tips.removeSelf);

        // This scene's own ads-failure notice, hidden at load; the AdsManager here does not turn
        // on the banner.
        var fail = Add<adsfail>("adsfail", canvas, false);
        Loc("adsfailText", fail.gameObject, "广告还没有准备好", "No video is ready,try again later");
        var ads = Add<AdsManager>("AdsManager");
        ads.awardFail = fail;

        // The prop offer dialog is shared by the pause menu and levelProp.
        GameObject propDlg = Dialog("dlg_prop", canvas);
        Loc("propDlgText", propDlg, "观看视频获得道具", "Watch a video,to get the prop");

        GameObject pause = Dialog("gameSet", canvas);
        var set = pause.AddComponent<gameSet>();
        set.cubeSc = cubeSc;
        set.propDlg = propDlg;
        set.audioSc = audio;
        set.musicSpr = Art<Sprite>("music_on");
        set.musicSpr_off = Art<Sprite>("music_off");
        set.soundSpr = Art<Sprite>("sound_on");
        set.soundSpr_off = Art<Sprite>("sound_off");
        Loc("pauseTitle", pause, "暂停", "Paused");
        Btn("continueBtn", pause, set.continueBtn);
        Btn("quitBtn", pause, set.quitBtn);
        // Music and sound buttons are stored as GameObjects on gameSet, as in the map's settings.
        set.musicObj = Btn("music", pause, set.Btn_music).gameObject;
        set.soundObj = Btn("sound", pause, set.Btn_sound).gameObject;

        GameObject win = Dialog("gameEnd_Win", canvas);
        var winSc = win.AddComponent<gameEnd_Win>();
        Loc("winTitle", win, "过关", "Level clear");
        winSc.scoreObj = Label("winScore", win).gameObject;
        winSc.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Win stars start hidden and all share the one win_star sprite.
            winSc.stars[i] = Add<Image>("winStar" + i, win, false).gameObject;
            winSc.stars[i].GetComponent<Image>().sprite = Art<Sprite>("win_star");
        }
        // Win and lose both have a button named loadScene_select; both call the same method on
        // level.
        Btn("loadScene_nextlevel", win, levelSc.loadScene_nextlevel);
        Btn("loadScene_select", win, levelSc.loadScene_select);

        GameObject lose = Dialog("gameEnd_Lose", canvas);
        var loseSc = lose.AddComponent<gameEnd_Lose>();
        Loc("loseTitle", lose, "失败了，还差这些目标", "Failed,goals left");
        loseSc.prefab_loseJelly = Add<Image>("loseItem", prefabs).gameObject;
        // Fifteen sprites for the goals left on losing, target0 to target14.
        loseSc.jellySprs = Sprites("target", 15);
        Btn("reloadScene", lose, levelSc.reloadScene);
        Btn("loadScene_select", lose, levelSc.loadScene_select);
        levelSc.gameEndDlg_Win = win;
        levelSc.gameEndDlg_Lose = lose;

        // The intro: goals for time seconds, then the tip of a tip level.
        GameObject intro = Obj("gameStart", canvas);
        // Added by hand rather than through Dialog, so the intro starts active and Show lists it
        // open at load.
        dialogs.Add(intro);
        var start = intro.AddComponent<gameStart>();
        // Two seconds of goals before gameStart turns to the tip.
        start.time = 2;
        start.tipSc = tips;
        var introTitle = Add<SpriteRenderer>("introTitle", intro);
        introTitle.sprite = Art<Sprite>("intro_cn");
        var startTarget = Add<gamestartTarget>("gamestartTarget", intro);
        GameObject startItem = Obj("startTargetItem", prefabs);
        startItem.AddComponent<SpriteRenderer>();
        startTarget.prefab_item = startItem;
        startTarget.itemSprs = Sprites("target", 17);

        // Props: the buttons' panel, the mode panels and mask they switch, the pause button.
        var prop = Add<levelProp>("levelProp", canvas);
        prop.levelSc = levelSc;
        prop.cubeBGSc = bg;
        prop.audioSc = audio;
        prop.adsSc = ads;
        prop.propdlg = propDlg;
        // The mask starts hidden and the button panel shown; the five mode panels below also start
        // hidden.
        prop.propMask = Obj("propMask", canvas, false);
        prop.buttonPanel = Obj("propButtons", canvas);
        Btn("useStep", prop.buttonPanel, prop.useStep);
        Btn("usedCross", prop.buttonPanel, prop.usedCross);
        Btn("usedColor", prop.buttonPanel, prop.usedColor);
        Btn("usedBomb", prop.buttonPanel, prop.usedBomb);
        Btn("usedSingle", prop.buttonPanel, prop.usedSingle);
        Btn("usedSwap", prop.buttonPanel, prop.usedSwap);
        // Each mode panel is a hidden canvas child with one localized instruction line.
        GameObject Panel(string name, string cn, string en)
        {
            GameObject p = Obj(name, canvas, false);
            Loc(name + "Text", p, cn, en);
            return p;
        }
        prop.panelSingle = Panel("panelSingle", "选择三个果冻消除", "Tap three jellies,to clear them");
        prop.panelSwap = Panel("panelSwap", "选择两个果冻交换", "Tap two jellies,to swap them");
        prop.panelColor = Panel("panelColor", "选择一个果冻，消除同色果冻", "Tap a jelly to clear,every jelly of its colour");
        prop.panelCross = Panel("panelCross", "选择一个果冻，消除所在行和列", "Tap a jelly to clear,its row and column");
        prop.panelBomb = Panel("panelBomb", "选择一个果冻，炸掉周围果冻", "Tap a jelly to blast,the jellies around it");
        // Clicking runs the prop ad first and then closes the offer dialog.
        Btn("showPropAds", propDlg, () => { prop.showPropAds(); propDlg.SetActive(false); });
        Btn("closePropDlg", propDlg, () => propDlg.SetActive(false));
        // The pause button sits on the canvas, outside the prop panel, and is also handed to
        // levelProp.
        prop.pauseBtn = Btn("setBtn", canvas, set.setBtn).gameObject;

        var loc = Add<localize>("localize");
        // Only the intro title is swapped as a sprite renderer; there are no images to swap in
        // this scene.
        loc.srs = new[] { introTitle };
        loc.srsSprites_en = new[] { Art<Sprite>("intro_en") };
        loc.imgages = new Image[0];
        loc.imageSprites_en = new Sprite[0];
        // Taken last, after every Loc call, so both arrays hold all the localized texts in the
        // same order.
        loc.texts = texts.ToArray();
        loc.textStrings_en = textsEn.ToArray();
    }

    // ---------------------------------------------------------------- encryptlevel: the level tool
    static void EncryptLevel()
    {
        // Only the camera is needed from MainCamera, and the call also empties dialogs, so Show
        // reports none in this scene.
        MainCamera();
        GameObject canvas = Obj("Canvas");
        var enc = Add<encriptLevel>("encriptLevel", canvas);
        enc.InputField = Add<InputField>("InputField", canvas);
        // The lambda reads enc.startlevel when clicked, not when built, so a value changed before
        // the click is the one passed to doit.
        Btn("encrypt", canvas, () => enc.doit(enc.startlevel));
    }
}
