/*
 * Loads the save from PlayerPrefs in Awake into public fields. Other components change those
 * fields directly and persist them by calling SetSaveData. Lists and flag groups are each kept
 * under one key as a string of numbers joined by '_', so Awake and SetSaveData must keep the same
 * entry order. Besides the save, the class holds the current run's state, Inspector-set scene
 * references and three audio sources behind the sound helpers.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's data: the save fields, kept in PlayerPrefs, the state of the current run and the
/// sound calls. New player: hero 0 at level 1, chapter -1 (the tutorial).
/// </summary>
public class Data : MonoBehaviour
{
    public static Data self;

    /// <summary>
    /// Server switch for the strict purchase UI; the same value as GMGSDK.Data.isStrictUI.
    /// </summary>
    public static bool isStrictUI
    {
        // Reads and writes the SDK's static flag, so setting either name changes both.
        get { return GMGSDK.Data.isStrictUI; }
        set { GMGSDK.Data.isStrictUI = value; }
    }

    [Serializable]
    public class SavePlayer
    {
        public int level;
        public int weaponI;
        public int weaponsLevel;
        public int normalWingI;
    }

    [Serializable]
    public class SaveNormalWing
    {
        public int stageLevel;
    }

    /// <summary>
    /// Its numeric value becomes the channel id that AldeniaSDKMgr.getChannelID returns when no
    /// Android SDK class is present.
    /// </summary>
    public ChannelType channelType;
    public AudioSource bgAudioSource;
    public AudioSource effectAudioSource;
    public AudioSource speakAudioSource;
    public int playerLayer;
    public int enemyLayerMask;
    public int triggerLayerMask;
    public ObjectPool objectPool;

    [NonSerialized] public int curChapterI;
    [NonSerialized] public int curPlayerI;
    [NonSerialized] public bool isInMainAttack;
    [NonSerialized] public bool isInVipCoin;
    [NonSerialized] public bool isGameWin;

    //存档
    [NonSerialized] public int saveCoin;
    [NonSerialized] public int saveDiamond;
    [NonSerialized] public int saveShieldNum;
    [NonSerialized] public int savePassChapterI;
    [NonSerialized] public int savePetI;
    [NonSerialized] public int[] savePetLevels;
    [NonSerialized] public SaveNormalWing[] saveNormalWings;
    [NonSerialized] public SavePlayer[] savePlayers;
    [NonSerialized] public bool saveIsVip0, saveIsVip1, saveIsVip2, saveIsVip3;
    [NonSerialized] public bool saveIsOnlinePack, saveIsSecondLogin, saveIsShowNewChapter;
    [NonSerialized] public bool isGreenBagBuyed, isSaleBagBuyed, isHeroBagBuyed;
    [NonSerialized] public bool isPlayer0Skill4Buyed, isPlayer1Skill4Buyed, isPlayer2Skill4Buyed;
    /// <summary>
    /// Counts how often each bag has popped up. They are persisted together under
    /// saveBagShowTimesRole in green, sale, hero order.
    /// </summary>
    [NonSerialized] public int greenBagShowTimesRole, saleBagShowTimesRole, heroBagShowTimesRole;

    //服务器控制的礼包弹出
    [NonSerialized] public int greenBagShowMaxTimesRole, greenBagShowMaxTimesWing, greenBagShowMaxTimesPet, greenBagShowMaxTimesChapter;
    [NonSerialized] public int greenBagRoleProbability, greenBagWingProbability, greenBagPetProbability, greenBagChapterProbability;
    [NonSerialized] public int saleBagShowMaxTimesRole, saleBagShowMaxTimesWing, saleBagShowMaxTimesPet, saleBagShowMaxTimesChapter;
    [NonSerialized] public int saleBagRoleProbability, saleBagWingProbability, saleBagPetProbability, saleBagChapterProbability;
    [NonSerialized] public int heroBagShowMaxTimesRole, heroBagShowMaxTimesWing, heroBagShowMaxTimesPet, heroBagShowMaxTimesChapter;
    [NonSerialized] public int heroBagRoleProbability, heroBagWingProbability, heroBagPetProbability, heroBagChapterProbability;

    private void Awake()
    {
        // Other components such as Fight reach the save through this static, so it is set before
        // anything is loaded.
        self = this;
        saveCoin = PlayerPrefs.GetInt("saveCoin", 0);
        saveDiamond = PlayerPrefs.GetInt("saveDiamond", 0);
        saveShieldNum = PlayerPrefs.GetInt("saveShieldNum", 0);
        // -1 means no chapter has been passed, so curChapterI then starts at 0.
        savePassChapterI = PlayerPrefs.GetInt("savePassChapterI", -1);
        curChapterI = savePassChapterI + 1;
        savePetI = PlayerPrefs.GetInt("savePetI", -1);
        // The default is five zero levels, one per pet, so a missing key gives a new player five
        // pets at level 0.
        savePetLevels = PlayerPrefs.GetString("savePetLevels", "0_0_0_0_0").ToIntArray('_');
        int[] wingLevels = PlayerPrefs.GetString("saveNormalWings", "0_0_0_0_0").ToIntArray('_');
        // The wing count follows the stored string, while savePlayers below is always three long
        // whatever is stored.
        saveNormalWings = new SaveNormalWing[wingLevels.Length];
        for (int i = 0; i < wingLevels.Length; i++)
        {
            saveNormalWings[i] = new SaveNormalWing { stageLevel = wingLevels[i] };
        }
        savePlayers = new SavePlayer[3];
        for (int i = 0; i < savePlayers.Length; i++)
        {
            // level_weaponI_weaponsLevel_normalWingI
            int[] p = PlayerPrefs.GetString("savePlayer" + i, (i == 0 ? 1 : 0) + "_0_1_-1").ToIntArray('_');
            savePlayers[i] = new SavePlayer { level = p[0], weaponI = p[1], weaponsLevel = p[2], normalWingI = p[3] };
        }
        // Thirteen flags in a fixed order that must match the bool array in SetSaveData; only a
        // stored 1 reads as true.
        int[] flags = PlayerPrefs.GetString("saveFlags", "0_0_0_0_0_0_0_0_0_0_0_0_0").ToIntArray('_');
        saveIsVip0 = flags[0] == 1;
        saveIsVip1 = flags[1] == 1;
        saveIsVip2 = flags[2] == 1;
        saveIsVip3 = flags[3] == 1;
        saveIsOnlinePack = flags[4] == 1;
        saveIsSecondLogin = flags[5] == 1;
        saveIsShowNewChapter = flags[6] == 1;
        isGreenBagBuyed = flags[7] == 1;
        isSaleBagBuyed = flags[8] == 1;
        isHeroBagBuyed = flags[9] == 1;
        isPlayer0Skill4Buyed = flags[10] == 1;
        isPlayer1Skill4Buyed = flags[11] == 1;
        isPlayer2Skill4Buyed = flags[12] == 1;
        int[] showTimes = PlayerPrefs.GetString("saveBagShowTimesRole", "0_0_0").ToIntArray('_');
        greenBagShowTimesRole = showTimes[0];
        saleBagShowTimesRole = showTimes[1];
        heroBagShowTimesRole = showTimes[2];
    }

    public void SetSaveData()
    {
        PlayerPrefs.SetInt("saveCoin", saveCoin);
        PlayerPrefs.SetInt("saveDiamond", saveDiamond);
        PlayerPrefs.SetInt("saveShieldNum", saveShieldNum);
        PlayerPrefs.SetInt("savePassChapterI", savePassChapterI);
        PlayerPrefs.SetInt("savePetI", savePetI);
        PlayerPrefs.SetString("savePetLevels", savePetLevels.ArrayToString('_'));
        // The wing objects are flattened back to their stage levels so the string has the same
        // layout that Awake parses.
        int[] wingLevels = new int[saveNormalWings.Length];
        for (int i = 0; i < wingLevels.Length; i++)
        {
            wingLevels[i] = saveNormalWings[i].stageLevel;
        }
        PlayerPrefs.SetString("saveNormalWings", wingLevels.ArrayToString('_'));
        for (int i = 0; i < savePlayers.Length; i++)
        {
            SavePlayer p = savePlayers[i];
            // Written in the same level_weaponI_weaponsLevel_normalWingI order that Awake reads,
            // one key per hero index.
            PlayerPrefs.SetString("savePlayer" + i, new int[] { p.level, p.weaponI, p.weaponsLevel, p.normalWingI }.ArrayToString('_'));
        }
        bool[] flags = { saveIsVip0, saveIsVip1, saveIsVip2, saveIsVip3, saveIsOnlinePack, saveIsSecondLogin, saveIsShowNewChapter,
            isGreenBagBuyed, isSaleBagBuyed, isHeroBagBuyed, isPlayer0Skill4Buyed, isPlayer1Skill4Buyed, isPlayer2Skill4Buyed };
        // Each bool becomes 1 or 0, matching the == 1 tests in Awake.
        PlayerPrefs.SetString("saveFlags", Array.ConvertAll(flags, f => f ? 1 : 0).ArrayToString('_'));
        PlayerPrefs.SetString("saveBagShowTimesRole", new int[] { greenBagShowTimesRole, saleBagShowTimesRole, heroBagShowTimesRole }.ArrayToString('_'));
    }

    /// <summary>
    /// After savePassChapterI was set from outside a battle: the next chapter is the current one,
    /// and the save is written.
    /// </summary>
    public void SetCorrectDataWithChapterPass()
    {
        // This is the same derivation as in Awake: for example, savePassChapterI 2 makes
        // curChapterI 3.
        curChapterI = savePassChapterI + 1;
        SetSaveData();
    }

    public void SetPlayEffectAC(AudioClip ac)
    {
        // PlayOneShot lets effects overlap without changing the source's clip.
        effectAudioSource.PlayOneShot(ac);
    }

    public void SetPlayBgAC(AudioClip ac)
    {
        // Replacing the clip and calling Play restarts the music, cutting off whatever was
        // playing.
        bgAudioSource.clip = ac;
        bgAudioSource.Play();
    }

    public void SetPlaySpeakAC(AudioClip ac)
    {
        // Voice lines work the same way: a new line stops the previous one.
        speakAudioSource.clip = ac;
        speakAudioSource.Play();
    }

    public void SetBgAudioVolume(float volume)
    {
        bgAudioSource.volume = volume;
    }
}
