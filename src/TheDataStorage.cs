/*
 * Persists the player's progress between sessions. Gem count, skill counts, difficulty, tower
 * upgrade levels, map stars and the tower limit are copied between the runtime managers and one
 * ThePlayerData record. That record is written to GameConfig.PATH_DATA as XML, encrypted with
 * AES-128 and Base64-encoded. The Save* methods only update the record in memory, and nothing
 * reaches disk until SaveAllDataToFile runs. Init is the entry point and needs ThePlayerManager,
 * TheTowerManager and TheMapManager to have their Instance set first. The rate-popup flag is kept
 * in PlayerPrefs instead of the file.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class TheDataStorage : MonoBehaviour {

    /// <summary>
    /// Both Awake branches assign this component, so the one that woke last is Instance. OnDisable
    /// clears it only while it still points here.
    /// </summary>
    public static TheDataStorage Instance;
    /// <summary>
    /// The cipher key is built from this string's first 16 UTF-8 bytes. Changing any of them makes
    /// files written with the old key unreadable.
    /// </summary>
    private static readonly string PrivateKey = "PRIVATE_KEY_PLACEHOLDER_0000";

    /// <summary>
    /// The in-memory save record. The Save* methods write into it, ReadFromFile replaces it and
    /// SaveAllDataToFile serializes it. It starts with all fields zero and 10-slot star arrays.
    /// </summary>
    private ThePlayerData _thePlayerData = new ThePlayerData ();

    /// <summary>
    /// A second component does not destroy itself here; it takes over Instance.
    /// </summary>
    void Awake () {

        if (Instance == null) {

            Instance = this;
        } else {

            DontDestroyOnLoad (gameObject);
            Instance = this;
        }
    }

    void OnDisable () {

        if (Instance == this) Instance = null;
    }

    /// <summary>
    /// Loads the save file if one exists, otherwise creates it, and in both cases pushes the
    /// record's values into the managers.
    /// </summary>
    public void Init () {

        Debug.Log (GameConfig.PATH_DATA);

        bool _existData = File.Exists (GameConfig.PATH_DATA);
        if (_existData) {

            GameConfig.FIRST_PLAY_GAME = false;
            // ReadFromFile replaces _thePlayerData, so every copy below must run after it.
            ReadFromFile ();
            GetGemAnSkillNumberFormData ();
            CopyListStarFromData ();

            ReadParaExtralTowerFormFile ();
            // Only this branch copies the tower limit back. On first play SaveMaxTowerOnWar took
            // it from GameConfig, so it is already current.
            GameConfig.max_tower_in_gameplay = _thePlayerData.Player_MaxTowerOnWar;
            // The stored int follows the enum's declared order: 0 is Easy and 3 is Legend.
            ThePlayerManager.Instance.Play_Diffcult = (TheMapManager.DIFFCULT) _thePlayerData.Player_Difficultt;

            Debug.Log ("READ ALL DONE");
        } else {

            GameConfig.FIRST_PLAY_GAME = true;
            Debug.Log ("LAU DAU CHOI GAME");
            // The gift is set on the manager first so that SaveGem records it in the new file.
            ThePlayerManager.Instance.Player_Gem = GameConfig.GIFT_GEM_FOR_FIRST_PLAY_GAME;
            // Tower upgrade levels and difficulty are not snapshotted, so they are saved as the
            // record's zero defaults. After the read-back, every listed tower type gets
            // LEVEL_EXTRAL value 0 and difficulty becomes Easy.
            SaveGem ();
            SaveSkill ();
            SaveStarMap ();
            SaveMaxTowerOnWar ();
            SaveAllDataToFile ();
            Debug.Log ("SAVE ALL DONE");

            // Reading back the file just written sends the first run through the same
            // decrypt-and-deserialize path as later runs.
            ReadFromFile ();
            GetGemAnSkillNumberFormData ();
            ReadParaExtralTowerFormFile ();
            ThePlayerManager.Instance.Play_Diffcult = (TheMapManager.DIFFCULT) _thePlayerData.Player_Difficultt;
            CopyListStarFromData ();
        }
    }

    /// <summary>
    /// Pushes the record's gem and skill counts into the player manager. Before ReadFromFile these
    /// are the record's zero defaults.
    /// </summary>
    public void GetGemAnSkillNumberFormData () {

        ThePlayerManager.Instance.Player_Gem = _thePlayerData.Player_Gem;
        ThePlayerManager.Instance.m_iNumberOfExplosion = _thePlayerData.iSkill_Explosion;
        ThePlayerManager.Instance.m_iNumberOfLevelUp = _thePlayerData.iSkill_LevelUp;
        ThePlayerManager.Instance.m_iNumberOfSlowdown = _thePlayerData.iSkill_SlowDown;
        ThePlayerManager.Instance.m_iNumberOfSupperCoin = _thePlayerData.iSkill_SupperCoin;
    }

    /// <summary>
    /// Applies the saved upgrade levels to each tower entry by its Tower_Tyle, casting each int to
    /// LEVEL_EXTRAL. Entries that share a type all get the same levels, and a type with no case
    /// keeps its values. TheTowerManager.Instance must be set before the call.
    /// </summary>
    public void ReadParaExtralTowerFormFile () {

        TheTowerManager.TOWER_CONFIG _temp;
        int _count = TheTowerManager.Instance.LIST_TOWER_IN_GAME.Count;
        for (int i = 0; i < _count; i++) {
            _temp = TheTowerManager.Instance.LIST_TOWER_IN_GAME [i];
            switch (_temp.Tower_Tyle) {
                case TheTowerManager.TOWER_TYLE.Tower_Soldier:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_Soldier;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_Soldier;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_Soldier;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Canon:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_Canon;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_Canon;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_Canon;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Thunder:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_Thunder;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_Thunder;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_Thunder;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_PlaneCanon:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_PlaneCanon;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_PlaneCanon;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_PlaneCanon;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_RocketLaucher:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_RocketLaucher;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_RocketLaucher;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_RocketLaucher;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Fire:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_Fire;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_Fire;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_Fire;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_GunMachine:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_GunMachine;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_GunMachine;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_GunMachine;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Freeze:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_Freeze;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_Freeze;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_Freeze;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_GoldMiner:
                    _temp.Extral_Damage = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dam_GoldMiner;
                    _temp.Extral_Distance = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Dis_GoldMiner;
                    _temp.Extral_ReloadTime = (TheTowerManager.LEVEL_EXTRAL) _thePlayerData.Extral_Reload_GoldMiner;
                    break;
            }
            // Writes the edited copy back to index i. If TOWER_CONFIG is a struct like MAP_CONFIG,
            // changing _temp alone would leave the list entry as it was.
            TheTowerManager.Instance.LIST_TOWER_IN_GAME [i] = _temp;
        }
    }

    /// <summary>
    /// Stars go to the first five maps by list position, not by Map_Tyle, and maps at index 5 or
    /// later are left unchanged. CopyList writes into each map's existing LIST_STAR array, which
    /// must be at least as long as the saved array.
    /// </summary>
    public void CopyListStarFromData () {

        TheMapManager.MAP_CONFIG _temp;
        int _count = TheMapManager.Instance.LIST_MAP_IN_GAME.Count;
        for (int i = 0; i < _count; i++) {

            _temp = TheMapManager.Instance.LIST_MAP_IN_GAME [i];
            switch (i) {
                case 0:
                    CopyList (_thePlayerData.LIST_START_MAP_1, _temp.LIST_STAR);
                    break;
                case 1:
                    CopyList (_thePlayerData.LIST_START_MAP_2, _temp.LIST_STAR);
                    break;
                case 2:
                    CopyList (_thePlayerData.LIST_START_MAP_3, _temp.LIST_STAR);
                    break;
                case 3:
                    CopyList (_thePlayerData.LIST_START_MAP_4, _temp.LIST_STAR);
                    break;
                case 4:
                    CopyList (_thePlayerData.LIST_START_MAP_5, _temp.LIST_STAR);
                    break;
            }
            TheMapManager.Instance.LIST_MAP_IN_GAME [i] = _temp;
        }
    }

    /// <summary>
    /// Like the other Save* methods, this changes only the record; SaveAllDataToFile must follow
    /// for the value to persist.
    /// </summary>
    public void SaveGem () {

        _thePlayerData.Player_Gem = ThePlayerManager.Instance.Player_Gem;
    }

    public void SaveSkill () {

        _thePlayerData.iSkill_Explosion = ThePlayerManager.Instance.m_iNumberOfExplosion;
        _thePlayerData.iSkill_LevelUp = ThePlayerManager.Instance.m_iNumberOfLevelUp;
        _thePlayerData.iSkill_SlowDown = ThePlayerManager.Instance.m_iNumberOfSlowdown;
        _thePlayerData.iSkill_SupperCoin = ThePlayerManager.Instance.m_iNumberOfSupperCoin;
    }

    /// <summary>
    /// Stores the enum ordinal, for example Hard becomes 2, which Init casts back.
    /// </summary>
    public void SaveDifficult () {

        _thePlayerData.Player_Difficultt = (int) ThePlayerManager.Instance.Play_Diffcult;
    }

    /// <summary>
    /// Leaves the record untouched when there is no map manager. Otherwise it reads map indices 0
    /// to 4 directly, so the list needs at least five maps. Each LIST_STAR may be no longer than
    /// the record's arrays, which hold 10 slots in a new record.
    /// </summary>
    public void SaveStarMap () {

        if (!TheMapManager.Instance) {
            return;
        }
        CopyList (TheMapManager.Instance.LIST_MAP_IN_GAME [0].LIST_STAR,
            _thePlayerData.LIST_START_MAP_1);

        CopyList (TheMapManager.Instance.LIST_MAP_IN_GAME [1].LIST_STAR,
            _thePlayerData.LIST_START_MAP_2);

        CopyList (TheMapManager.Instance.LIST_MAP_IN_GAME [2].LIST_STAR,
            _thePlayerData.LIST_START_MAP_3);

        CopyList (TheMapManager.Instance.LIST_MAP_IN_GAME [3].LIST_STAR,
            _thePlayerData.LIST_START_MAP_4);

        CopyList (TheMapManager.Instance.LIST_MAP_IN_GAME [4].LIST_STAR,
            _thePlayerData.LIST_START_MAP_5);
    }

    /// <summary>
    /// Does the reverse of ReadParaExtralTowerFormFile. When two entries share a type, the later
    /// one in the list overwrites the earlier one's values.
    /// </summary>
    public void SaveParaExtralForTower () {

        if (!TheTowerManager.Instance) {
            return;
        }
        int _count = TheTowerManager.Instance.LIST_TOWER_IN_GAME.Count;
        for (int i = 0; i < _count; i++) {

            switch (TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Tower_Tyle) {
                case TheTowerManager.TOWER_TYLE.Tower_Soldier:
                    _thePlayerData.Extral_Dam_Soldier = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_Soldier = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_Soldier = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Canon:
                    _thePlayerData.Extral_Dam_Canon = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_Canon = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_Canon = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Thunder:
                    _thePlayerData.Extral_Dam_Thunder = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_Thunder = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_Thunder = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_PlaneCanon:
                    _thePlayerData.Extral_Dam_PlaneCanon = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_PlaneCanon = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_PlaneCanon = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_RocketLaucher:
                    _thePlayerData.Extral_Dam_RocketLaucher = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_RocketLaucher = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_RocketLaucher = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Fire:
                    _thePlayerData.Extral_Dam_Fire = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_Fire = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_Fire = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_GunMachine:
                    _thePlayerData.Extral_Dam_GunMachine = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_GunMachine = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_GunMachine = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_Freeze:
                    _thePlayerData.Extral_Dam_Freeze = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_Freeze = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_Freeze = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
                case TheTowerManager.TOWER_TYLE.Tower_GoldMiner:
                    _thePlayerData.Extral_Dam_GoldMiner = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Damage;
                    _thePlayerData.Extral_Dis_GoldMiner = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_Distance;
                    _thePlayerData.Extral_Reload_GoldMiner = (int) TheTowerManager.Instance.LIST_TOWER_IN_GAME [i].Extral_ReloadTime;
                    break;
            }
        }
    }

    /// SAVE ALL DATE TO FILE
    public void SaveAllDataToFile () {

        // Serializes the record, encrypts it and replaces the file contents. The record in memory
        // is not changed.
        XmlSerializer _ser = new XmlSerializer (typeof (ThePlayerData));
        using (MemoryStream memStream = new MemoryStream ()) {
            using (StreamReader reader = new StreamReader (memStream)) {
                // The XML goes into memStream, which the reader above wraps.
                _ser.Serialize (memStream, _thePlayerData);
                memStream.Flush ();
                // Rewinding makes ReadToEnd start at the first byte; without it the string would
                // be empty.
                memStream.Position = 0;
                //Read the contents out as a string
                string _serializedDatastring = reader.ReadToEnd ();

                // FileMode.Create truncates an existing file, so each save replaces the whole
                // file.
                using (FileStream fs1 = new FileStream (GameConfig.PATH_DATA, FileMode.Create)) {
                    using (StreamWriter writer = new StreamWriter (fs1)) //create new instance each time to erase contents
                    {
                        // The newline that WriteLine appends is whitespace, which
                        // Convert.FromBase64String skips when the file is read back.
                        writer.WriteLine (_EncryptData (_serializedDatastring));
                        writer.Close ();
                        fs1.Close ();
                    }
                }
            }
        }
        Debug.Log ("SAVE DONE");
    }

    /// <summary>
    /// Init copies this value back into GameConfig only when a save file already exists.
    /// </summary>
    public void SaveMaxTowerOnWar () {

        _thePlayerData.Player_MaxTowerOnWar = GameConfig.max_tower_in_gameplay;
    }

    /// <summary>
    /// Copies _from.Length elements by index. A shorter _to throws IndexOutOfRangeException, and a
    /// longer one keeps its extra trailing values.
    /// </summary>
    private void CopyList (int[] _from, int[] _to) {

        int _count = _from.Length;
        for (int i = 0; i < _count; i++) {
            _to [i] = _from [i];
        }
    }

    /// READ FROM FILE
    void ReadFromFile () {

        // A missing file, bad Base64, wrong key or invalid XML throws. Failures before the
        // deserializer runs leave _thePlayerData unchanged. If Deserialize throws, _thePlayerData
        // is left as a fresh empty record.
        string text;
        using (var reader = new StreamReader (GameConfig.PATH_DATA)) //file path
        {
            text = _DecryptData (reader.ReadToEnd ());
        }

        MemoryStream ms = new MemoryStream ();
        using (StreamWriter writer = new StreamWriter (ms)) {
            // AutoFlush pushes the text into ms at once, so the deserializer sees all of it after
            // the rewind.
            writer.AutoFlush = true;
            writer.WriteLine (text);
            ms.Position = 0;
            _thePlayerData = new ThePlayerData ();
            XmlSerializer _ser = new XmlSerializer (typeof (ThePlayerData));
            _thePlayerData = _ser.Deserialize (ms) as ThePlayerData;
        }
    }

    /// <summary>
    /// Returns Base64 of the AES-encrypted UTF-8 text. PKCS7 pads up to the next multiple of 16
    /// bytes and adds a full block when the length is already aligned. For example, 100 bytes
    /// become 112 (152 Base64 characters), and 32 bytes become 48 (64 characters).
    /// </summary>
    private string _EncryptData (string _data) {

        Byte[] clearBytes = Encoding.UTF8.GetBytes (_data);

        RijndaelManaged rm = CreateRijndaelManaged ();

        ICryptoTransform encryptor = rm.CreateEncryptor ();
        byte[] encoded = encryptor.TransformFinalBlock (clearBytes, 0, clearBytes.Length);

        return Convert.ToBase64String (encoded, 0, encoded.Length);
    }

    /// <summary>
    /// Reverses _EncryptData. Malformed Base64 throws FormatException, and a wrong key or damaged
    /// data usually fails the padding check with CryptographicException.
    /// </summary>
    private string _DecryptData (string _data) {

        byte[] encodedBytes = Convert.FromBase64String (_data);

        RijndaelManaged rm = CreateRijndaelManaged ();

        ICryptoTransform decryptor = rm.CreateDecryptor ();
        byte[] decoded = decryptor.TransformFinalBlock (encodedBytes, 0, encodedBytes.Length);

        return Encoding.UTF8.GetString (decoded);

    }

    /// <summary>
    /// Rijndael's default 128-bit block with a 16-byte key is AES-128. ECB mode uses no IV, so an
    /// encryptor and a decryptor from separate calls agree through the key alone.
    /// </summary>
    private static RijndaelManaged CreateRijndaelManaged () {

        byte[] keyArray = Encoding.UTF8.GetBytes (PrivateKey);
        // Use the first 16 bytes of the key (128-bit key)
        byte[] newKeyArray = new byte[16];
        // Throws ArgumentException if PrivateKey encodes to fewer than 16 UTF-8 bytes.
        Array.Copy (keyArray, 0, newKeyArray, 0, 16);
        RijndaelManaged result = new RijndaelManaged ();
        result.Key = newKeyArray;
        result.Mode = CipherMode.ECB;
        result.Padding = PaddingMode.PKCS7;

        return result;
    }

    //RATE-POPUP
    public bool GetBoolNeverSeeRatePopUpAgain () {

        // GetString returns an empty string for a missing key, so the result stays false until
        // SetNeverSeeRatePopUpAgain has run. Only the exact string true matches.
        if (PlayerPrefs.GetString ("neverseeagain").Equals ("true")) {

            return true;
        }
        return false;
    }

    public void SetNeverSeeRatePopUpAgain () {

        // Save writes the preferences to disk now instead of waiting for the application to quit.
        PlayerPrefs.SetString ("neverseeagain", "true");
        PlayerPrefs.Save ();
    }
}
