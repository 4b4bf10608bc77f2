/*
 * Keeps one GameManager alive across scenes; a duplicate from a later scene load destroys itself
 * in Awake. Awake loads the saves: Save comes from a binary file read field by field in the order
 * SaveDataByBin writes them, while savePlayer and savePlayerLevel are encrypted JSON strings in
 * PlayerPrefs. Menus call SetLevel to store settings that room scenes read after LoadLevel. Each
 * sound gets its own AudioSource that is destroyed after a set time.
 */
using LitJson;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 场景类型：前六个是剧情关卡（ChooseUI 按 0..5 转换），之后是各模式
/// </summary>
public enum SceneIndex
{
    剧情一, 剧情二, 剧情三, 剧情四, 剧情五, 剧情六, 普通无尽, 地狱无尽, 极限挑战, 训练模式, 挑战七爷
}

/// <summary>
/// Persistent singleton on "StaticManager": holds the saves, the level settings handed from the menu
/// to the rooms, tips, music and sounds.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public static ManagerVars vars;
    public static SceneIndex SceneIndex;

    public Save Save;
    public SavePlayer savePlayer;
    public SavePlayerLevel savePlayerLevel;
    public Bag Bag = new Bag();

    //关卡设置
    public int maxRoom = 6;
    public int RoomIndex;
    public int challengeNPC;
    public int challengeLevel;
    public bool CanBoss;
    public bool CanEnemy;
    public int BossIndex;
    public int EnemyIndex;
    public int EnemyMaxNum;
    public int[] ScriptIndex;

    Text tipText;
    float tipTime;
    AudioSource bgSource;
    const string saveKey = "savePlayerKey";
    static readonly string[] players = { "Xiaobu", "Dali", "Yida", "Diaochan", "Gali", "Yifei", "Xiaoxian", "Haitang", "Zhanbo", "Shenqi", "Youyou" };
    static readonly string[] bosses = { "PepperKing", "VirusKing", "ToothbrushKing", "Tiger", "Mouse", "Qiye" };
    string BinPath => Path.Combine(Application.persistentDataPath, "save.bin");

    private void Awake()
    {
        // A second copy would overwrite instance and the loaded saves, so it removes itself and
        // stops here.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        vars = ManagerVars.GetManagerVars();
        // A "TipText" child is required; without it Find returns null and this line throws.
        tipText = transform.Find("TipText").GetComponent<Text>();
        tipText.gameObject.SetActive(false);
        bgSource = gameObject.AddComponent<AudioSource>();
        LoadData();
    }

    private void Update()
    {
        // Reapplied every frame so a change to Save.isMusic takes effect without restarting the
        // music.
        bgSource.volume = Save.isMusic;
        if (tipTime > 0)
        {
            // Unscaled time lets tips expire even when Time.timeScale is 0.
            tipTime -= Time.unscaledDeltaTime;
            if (tipTime <= 0) tipText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 读取存档：Save 来自二进制文件，savePlayer 和 savePlayerLevel 来自加密的 PlayerPrefs
    /// </summary>
    void LoadData()
    {
        Save = new Save();
        if (File.Exists(BinPath))
        {
            // The read order must match the write order in SaveDataByBin exactly, or fields get
            // the wrong bytes.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(BinPath)))
            {
                Save.gold = reader.ReadInt32();
                Save.room = reader.ReadInt32();
                Save.choosename = reader.ReadString();
                Save.chooseTreasure = reader.ReadInt32();
                Save.isMusic = reader.ReadSingle();
                Save.isAudio = reader.ReadSingle();
            }
        }
        savePlayer = Load<SavePlayer>("savePlayer");
        savePlayerLevel = Load<SavePlayerLevel>("savePlayerLevel");
        // A negative id means nothing is equipped. GetItem reads GameManager.instance.savePlayer,
        // so this must come after instance is set and savePlayer is loaded.
        Bag.Armor = savePlayer.chooseArmor >= 0 ? BagManager.GetItem(savePlayer.chooseArmor) : null;
        Bag.Weapon = savePlayer.chooseWeapon >= 0 ? BagManager.GetItem(savePlayer.chooseWeapon) : null;
    }

    T Load<T>(string key) where T : new()
    {
        string text = PlayerPrefs.GetString(key, "");
        // A missing key also returns "", so a first run gets a default object.
        if (text == "")
        {
            return new T();
        }
        return JsonMapper.ToObject<T>(EncryptionTool.DecryptString(text, saveKey));
    }

    public void SaveDataByBin()
    {
        // CreateDirectory does nothing if the folder exists, and File.Create overwrites any old
        // file.
        Directory.CreateDirectory(Application.persistentDataPath);
        using (BinaryWriter writer = new BinaryWriter(File.Create(BinPath)))
        {
            writer.Write(Save.gold);
            writer.Write(Save.room);
            writer.Write(Save.choosename);
            writer.Write(Save.chooseTreasure);
            writer.Write(Save.isMusic);
            writer.Write(Save.isAudio);
        }
    }

    /// <summary>
    /// 永久保存 savePlayer 或 savePlayerLevel
    /// </summary>
    public void ForeverSave(string key)
    {
        // Any key other than "savePlayer" saves savePlayerLevel under that key.
        object data = key == "savePlayer" ? (object)savePlayer : savePlayerLevel;
        PlayerPrefs.SetString(key, EncryptionTool.EncryptString(JsonMapper.ToJson(data), saveKey));
    }

    public void ResetSaveData()
    {
        // File.Delete does not throw when the file is absent; DeleteAll clears every PlayerPrefs
        // key, then LoadData rebuilds the defaults.
        File.Delete(BinPath);
        PlayerPrefs.DeleteAll();
        LoadData();
    }

    /// <summary>
    /// Only stores the values; nothing here checks them.
    /// </summary>
    public void SetLevel(int room, int[] script, bool canBoss, bool canEnemy, int boss, int enemy, int enemyMax)
    {
        RoomIndex = room;
        ScriptIndex = script;
        CanBoss = canBoss;
        CanEnemy = canEnemy;
        BossIndex = boss;
        EnemyIndex = enemy;
        EnemyMaxNum = enemyMax;
    }

    public IEnumerator LoadLevel(string scene)
    {
        yield return SceneManager.LoadSceneAsync(scene);
    }

    public void SetTip(string text)
    {
        Debug.Log("提示：" + text);
        tipText.text = text;
        tipText.gameObject.SetActive(true);
        // A new tip replaces the text and restarts the 1.5 s timer.
        tipTime = 1.5f;
    }

    //背景音乐
    public void PlayeBG(int i)
    {
        bgSource.clip = vars.bgAudio[i];
        bgSource.volume = Save.isMusic;
        bgSource.loop = true;
        bgSource.Play();
    }

    //音效：type 是音效组，index 是组内编号
    public void Play(int index, int type, float time = 1, bool loop = false)
    {
        PlayAudio(vars.audioGroups[type][index], time, loop);
    }

    public void PlayAudio(AudioClip clip, float time = 1, bool loop = false)
    {
        // Each call adds a new AudioSource and removes it after time seconds (default 1), so a
        // looping clip also stops at that time.
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = Save.isAudio;
        source.loop = loop;
        source.Play();
        Destroy(source, time);
    }

    public int PlayerStringToInt(string name)
    {
        // Unknown names give -1.
        return System.Array.IndexOf(players, name);
    }

    /// <summary>
    /// -1 gives a random hero.
    /// </summary>
    public string PlayerIntToString(int i)
    {
        // Random.Range's upper bound is exclusive, so any of the 11 heroes can be picked.
        return players[i == -1 ? Random.Range(0, players.Length) : i];
    }

    public string PlayerStringToName(string name)
    {
        // An unknown name is looked up as id "-1".
        return ConfigManager.Instance.GetPlayerId(PlayerStringToInt(name).ToString())["name"];
    }

    /// <summary>
    /// -1 gives a random boss. The name is also the boss prefab's name.
    /// </summary>
    public string BossIntToString(int i)
    {
        return bosses[i == -1 ? Random.Range(0, bosses.Length) : i];
    }

    public string BossStringToName(string name)
    {
        // The config id is the boss's position in the bosses array.
        return ConfigManager.Instance.GetEnemyById(System.Array.IndexOf(bosses, name).ToString())["name"];
    }
}
