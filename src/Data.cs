/*
 * Keeps the game's persistent state in static fields: the current level layout loaded from
 * StreamingAssets, the player's progress and inventory, and the music and sound switches. Progress
 * and settings are each turned into JSON with JsonUtility, DES-encrypted and Base64-encoded, then
 * stored under their own PlayerPrefs key. Reading reverses those steps, and an empty key falls
 * back to defaults that are written straight away. Start loads both stored records, so other
 * scripts see real values only after this component has started. The progress, stage, power, music
 * and sound setters save at once, while the prop, gem and fillPower setters only change memory.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data : MonoBehaviour
{

    [SerializeField]
    public class CData_level
    {
        public int time = 0;
        public int width = 9;
        public int height = 9;
        public int step = 9;
        public List<int> targetIndexes = new List<int>();
        public List<int> targetNumbers = new List<int>();
        public List<int> starScore = new List<int>();
        public List<int> jellyIndexes = new List<int>();
        public List<int> jellyRands = new List<int>();
        public List<int> fallPosition = new List<int>();
        public List<int> initMatrix = new List<int>();
        public List<int> baseMatrix = new List<int>();
        public List<int> upMatrix = new List<int>();
    }

    [SerializeField]
    public class CData_pref
    {
        public int power = 0;
        public int gem = 0;

        public int prop_swap = 0;
        public int prop_cross = 0;
        public int prop_color = 0;
        public int prop_single = 0;
        public int prop_addstep = 0;
        public int prop_addtime = 0;
        public int prop_bomb = 0;

        public int level = 0;
        public int curStageIndex = 0;

        public List<int> levelStars = new List<int>();
        public List<int> levelScores = new List<int>();
        public long powerTick;
    }


    [SerializeField]
    public class CData_Setting
    {
        public bool bMusic;
        public bool bSound;
    }

    /// <summary>
    /// Replaced by a new object on each readLevel, so a reference kept to the old object does not
    /// see the newly loaded level.
    /// </summary>
    public static CData_level leveldata = new CData_level();
    /// <summary>
    /// Replaced by readPref when a stored record exists; initPref instead fills this existing
    /// object in place.
    /// </summary>
    public static CData_pref preference = new CData_pref();
    /// <summary>
    /// Private, reached only through the music and sound getters and setters, which save every
    /// change.
    /// </summary>
    private static CData_Setting setting = new CData_Setting();




    // Use this for initialization
    void Start()
    {
        // Before these calls the static objects hold only their field defaults, so music and sound
        // read as off and no progress is loaded.
        readPref();
        readSetting();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loads the encrypted file for MagicElim.curLevelDir, so that directory must be set before
    /// calling.
    /// </summary>
    public static void readLevel(bool bkey = false)
    {
        readLevel(MagicElim.curLevelDir, true);
    }


    public static void readLevel(string lvDir, bool bkey = false)
    {
        // The encrypted copy lives under encryptlevel with "enc" appended to the name and the
        // plain JSON under json; lvDir "12" reads encryptlevel/12enc or json/12.
        string path = string.Empty;
        if (bkey)
        {
            path = Application.streamingAssetsPath + "/encryptlevel/" + lvDir + "enc";
        }
        else
        {
            path = Application.streamingAssetsPath + "/json/" + lvDir;
        }

        string text = string.Empty;

        // On WebGL the StreamingAssets path is a URL rather than a file, so the text is fetched
        // with WWW and the loop waits until the download completes.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            WWW www = new WWW(path);
            while (!www.isDone)
            {

            }
            text = www.text;
        }
        else
        {
            // Elsewhere the file is read straight from disk; a missing file makes the StreamReader
            // constructor throw before leveldata is touched.
            System.IO.StreamReader reader = new System.IO.StreamReader(path);
            text = reader.ReadToEnd();
            reader.Close();
        }

        // Encrypted files are decrypted before parsing, with the same key and IV that encrypt
        // uses.
        if (bkey)
        {
            text = decrypt(text);
        }

        leveldata = JsonUtility.FromJson<CData_level>(text);
    }

    /// <summary>
    /// Serializes the current leveldata, encrypts it and writes it under encryptlevel with the
    /// exact name passed in. Callers append "enc" themselves so the file matches what
    /// readLevel(dir, true) looks for. The newline that WriteLine adds is whitespace, which
    /// Convert.FromBase64String skips when the file is read back.
    /// </summary>
    public static void writeLevel(string dir, bool bkey = false)
    {
        string path = Application.streamingAssetsPath + "/encryptlevel/" + dir;
        string json = JsonUtility.ToJson(leveldata);
        string encodejson = encrypt(json);

        System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
        writer.WriteLine(encodejson);
        writer.Close();
    }

    /// <summary>
    /// Converts one plain level file: it reads json/dir into leveldata, then writes
    /// encryptlevel/dir + "enc". leveldata keeps holding that level afterwards.
    /// </summary>
    public static void encryptLevel(string dir)
    {
        readLevel(dir, false);
        writeLevel(dir + "enc", false);
    }

    /// <summary>
    /// A missing key yields the empty default and triggers first-run values. Otherwise a stored
    /// string that is not valid Base64 or DES output makes decrypt throw, and preference is left
    /// unchanged.
    /// </summary>
    public static void readPref()
    {
        string strOri = PlayerPrefs.GetString("preference", string.Empty);
        if(string.Empty == strOri)
        {
            initPref();
            return;
        }

        string secJson = decrypt(strOri);
        preference = JsonUtility.FromJson<CData_pref>(secJson);
    }

    public static void writePref()
    {
        string json = JsonUtility.ToJson(preference);
        string encodejson = encrypt(json);
        PlayerPrefs.SetString("preference", encodejson);
    }

    /// <summary>
    /// First-run defaults are full power, level 1 unlocked and 122 zeroed star and score slots,
    /// which bounds the indexes writeLevelPref can accept. The record is saved at once, so the next
    /// launch finds it.
    /// </summary>
    private static void initPref()
    {
        preference.power = MagicElim.maxPower;
        preference.gem = 0;

        preference.prop_swap = 0;
        preference.prop_cross = 0;
        preference.prop_color = 0;
        preference.prop_single = 0;
        preference.prop_addstep = 0;
        preference.prop_addtime = 0;

        preference.level = 1;
        preference.levelStars.Clear();
        preference.levelScores.Clear();
        for(int i = 0; i < 122; i ++)
        {
            preference.levelStars.Add(0);
            preference.levelScores.Add(0);
        }

        preference.powerTick = System.DateTime.Now.Ticks;
        preference.curStageIndex = 0;
        writePref();
    }

    private static void changePref()
    {
        preference.power = MagicElim.maxPower;
        preference.gem = 0;

        preference.prop_swap = 0;
        preference.prop_cross = 0;
        preference.prop_color = 0;
        preference.prop_single = 0;
        preference.prop_addstep = 0;
        preference.prop_addtime = 0;

        preference.level = 122;
        preference.levelStars.Clear();
        preference.levelScores.Clear();
        for (int i = 0; i < 122; i++)
        {
            preference.levelStars.Add(0);
            preference.levelScores.Add(0);
        }

        preference.powerTick = System.DateTime.Now.Ticks;
        preference.curStageIndex = 3;
        writePref();
    }

    /// <summary>
    /// Records a finished level's result by zero-based index and ignores locked levels. With level
    /// 5 unlocked, index 4 (level 5) is recorded, but index 5 returns without saving. Stars and
    /// score are kept as separate bests, so a run with more stars but a lower score raises only the
    /// stars. index must be below the list length.
    /// </summary>
    public static void writeLevelPref(int index, int stars, int scores)
    {
        if(preference.level < (index + 1))
        {
            return;
        }
        if (preference.levelStars[index] < stars)
        {
            preference.levelStars[index] = stars;
        }

        if (preference.levelScores[index] < scores)
        {
            preference.levelScores[index] = scores;
        }
        writePref();
    }

    /// <summary>
    /// Unlocks only the level right after the highest one. With level 5 reached, 6 unlocks, while 7
    /// or 5 change nothing, though the record is saved either way. After an unlock, curStageIndex
    /// moves to the first stage in select_stage.stagelist whose minIdx..maxIdx range holds the new
    /// level; if no stage does, it keeps its old value.
    /// </summary>
    public static void unlockLevelPref(int unlocklevel)
    {
        if(preference.level+1 == unlocklevel)
        {
            preference.level = preference.level + 1;

            for(int i = 0; i < select_stage.stagelist.Count; i ++)
            {
                select_stage.CStage istage = select_stage.stagelist[i];
                if(preference.level >= istage.minIdx && preference.level <= istage.maxIdx)
                {
                    preference.curStageIndex = i;
                    break;
                }
            }
        }
        writePref();
    }

    /// <summary>
    /// Levels are numbered from 1, so with preference.level at 5, levels 1 through 5 are open and 6
    /// onward are locked.
    /// </summary>
    public static bool isLockLevel(int level)
    {
        if (level > preference.level)
            return true;
        else
            return false;
    }

    public static void writeStagePref(int stage)
    {
        preference.curStageIndex = stage;
        writePref();
    }

    public static void writeSetting()
    {
        string json = JsonUtility.ToJson(setting);
        string encodejson = encrypt(json);
        PlayerPrefs.SetString("setting", encodejson);
    }

    /// <summary>
    /// A first launch with no stored settings turns both music and sound on and saves that choice.
    /// </summary>
    public static void readSetting()
    {
        string strOri = PlayerPrefs.GetString("setting", string.Empty);
        if (string.Empty == strOri)
        {
            setting.bSound = true;
            setting.bMusic = true;
            writeSetting();
            return;
        }

        string secJson = decrypt(strOri);
        setting = JsonUtility.FromJson<CData_Setting>(secJson);
    }

    public static bool getMusic()
    {
        return setting.bMusic;
    }

    /// <summary>
    /// Saved immediately; the audio scripts read the flag each time they start a track or effect,
    /// so the change applies to the next one.
    /// </summary>
    public static void setMusic(bool mus)
    {
        setting.bMusic = mus;
        writeSetting();
    }

    public static bool getSound()
    {
        return setting.bSound;
    }

    public static void setSound(bool snd)
    {
        setting.bSound = snd;
        writeSetting();
    }


    //加密函数 
    private static string encrypt(string oriStr)
    {
        // DES runs with the provider's defaults, CBC mode and PKCS7 padding, and with the same key
        // and IV as decrypt, so text written here reads back only through decrypt.
        System.Security.Cryptography.DESCryptoServiceProvider sCrypt = new System.Security.Cryptography.DESCryptoServiceProvider();
        sCrypt.Key = new byte[8] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };//设置密钥
        sCrypt.IV = sCrypt.Key;//设置初始化向量
        System.Security.Cryptography.ICryptoTransform encryptor = sCrypt.CreateEncryptor();
        System.IO.MemoryStream Ms = new System.IO.MemoryStream();
        System.Security.Cryptography.CryptoStream Cs = new System.Security.Cryptography.CryptoStream(Ms, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
        // The text is encoded as ASCII here and decoded as ASCII in decrypt, so the two must stay
        // paired.
        byte[] data = System.Text.Encoding.ASCII.GetBytes(oriStr);
        Cs.Write(data, 0, data.Length);
        // FlushFinalBlock pads and emits the last block; without it the output would be short by
        // up to one block and would not decrypt.
        Cs.FlushFinalBlock();
        byte[] val = Ms.ToArray();
        // Base64 turns the ciphertext bytes into text that a PlayerPrefs string or a level file
        // can hold.
        return System.Convert.ToBase64String(val);
    }
    //解密函数 
    private static string decrypt(string encodeStr)
    {
        System.Security.Cryptography.DESCryptoServiceProvider desc = new System.Security.Cryptography.DESCryptoServiceProvider();
        desc.Key = new byte[8] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };//设置密钥
        desc.IV = desc.Key;//设置初始化向量
        System.Security.Cryptography.ICryptoTransform decryptor = desc.CreateDecryptor();
        // Malformed Base64 throws FormatException here; a wrong key or damaged data usually fails
        // the padding check at FlushFinalBlock with a CryptographicException.
        byte[] oData = System.Convert.FromBase64String(encodeStr);
        System.IO.MemoryStream Ms = new System.IO.MemoryStream();
        System.Security.Cryptography.CryptoStream Cs = new System.Security.Cryptography.CryptoStream(Ms, decryptor, System.Security.Cryptography.CryptoStreamMode.Write);
        Cs.Write(oData, 0, oData.Length);
        Cs.FlushFinalBlock();
        return System.Text.Encoding.ASCII.GetString(Ms.ToArray());
    }


    public static int getPower()
    {
        return preference.power;
    }

    /// <summary>
    /// Refills power to the cap in memory only; powerTick is not reset, and nothing is saved until
    /// the next writePref.
    /// </summary>
    public static bool fillPower()
    {
        preference.power = MagicElim.maxPower;
        return true;
    }

    /// <summary>
    /// Adds count and clamps the result to 0..maxPower: with a cap of 30, power 28 plus 5 becomes
    /// 30 and power 3 minus 5 becomes 0. powerTick restarts at the current time on every call, even
    /// when clamped, and the result is saved. The return value is always true.
    /// </summary>
    public static bool setPower(int count)
    {
        if (preference.power + count > MagicElim.maxPower)
        {
            preference.power = MagicElim.maxPower;
        }
        else if (preference.power + count < 0)
        {
            preference.power = 0;
        }
        else
        {
            preference.power = preference.power + count;
        }

        preference.powerTick = System.DateTime.Now.Ticks;
        writePref();
        return true;
    }

    public static int getProp_swap()
    {
        return preference.prop_swap;
    }

    /// <summary>
    /// Applies the change only if the count stays at zero or above; otherwise it returns false and
    /// leaves the count as it was. A count of 2 with delta -3 fails, and 2 with -2 gives 0. The new
    /// count is kept in memory only, and the other prop setters and setGem follow the same rule.
    /// </summary>
    public static bool setProp_swap(int delta)
    {
        if (preference.prop_swap + delta < 0)
            return false;
        preference.prop_swap += delta;
        return true;
    }

    public static int getProp_cross()
    {
        return preference.prop_cross;
    }

    public static bool setProp_cross(int delta)
    {
        if (preference.prop_cross + delta < 0)
            return false;
        preference.prop_cross += delta;
        return true;
    }

    public static int getProp_color()
    {
        return preference.prop_color;
    }

    public static bool setProp_color(int delta)
    {
        if (preference.prop_color + delta < 0)
            return false;
        preference.prop_color += delta;
        return true;
    }

    public static int getProp_single()
    {
        return preference.prop_single;
    }

    public static bool setProp_single(int delta)
    {
        if (preference.prop_single + delta < 0)
            return false;
        preference.prop_single += delta;
        return true;
    }

    public static int getProp_addstep()
    {
        return preference.prop_addstep;
    }

    public static bool setProp_addstep(int delta)
    {
        if (preference.prop_addstep + delta < 0)
            return false;
        preference.prop_addstep += delta;
        return true;
    }

    public static int getProp_addtime()
    {
        return preference.prop_addtime;
    }

    public static bool setProp_addtime(int delta)
    {
        if (preference.prop_addtime + delta < 0)
            return false;
        preference.prop_addtime += delta;
        return true;
    }

    public static int getProp_bomb()
    {
        return preference.prop_bomb;
    }

    public static bool setProp_bomb(int delta)
    {
        if (preference.prop_bomb + delta < 0)
            return false;
        preference.prop_bomb += delta;
        return true;
    }

    public static int getGem()
    {
        return preference.gem;
    }

    public static bool setGem(int delta)
    {
        if (preference.gem + delta < 0)
            return false;
        preference.gem += delta;
        return true;
    }

}
