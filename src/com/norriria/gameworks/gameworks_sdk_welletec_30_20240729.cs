/*
 * Keeps typed key/value settings in memory and stores them as a checksummed binary record; the
 * rest of the code shares an image, reaches an analytics tracker, reads a JSON config and shows
 * clickable web images. XPlayerPrefsSaveModel is filled by its Set methods and read by its Get
 * methods. Save serializes the whole model to JSON, puts a 16-byte header in front, stores that as
 * Base64 in PlayerPrefs and then writes it to a file. LoadFromData reads the file back and falls
 * back to the PlayerPrefs copy when the header or checksum is bad. GameworksNativeShare writes a
 * JPG under persistentDataPath and passes its path to a native share call, GameworksTrackerMgr
 * attaches a tracker component on first use, and GViewButton sizes a RawImage to a fetched texture
 * and opens its link on click.
 */
namespace com.norriria.gameworks
{
    /// <summary>
    /// Holds one dictionary per value type, a dirty flag and the checksum of the last write. Call
    /// LoadFromData before relying on the pools, because a successful load replaces every pool
    /// object.
    /// </summary>
    [System.Serializable]
    public class XPlayerPrefsSaveModel
    {
        /// <summary>
        /// LoadFromData sets the backing field on every path it can leave by, including a missing
        /// file, corrupt data and a caught exception. True therefore means a load was attempted,
        /// not that saved data was found.
        /// </summary>
        public bool IsLoaded
        {
            get { return isLoaded; }
        }

        /// <summary>
        /// Each entry struct stores its key next to its value, so the serialized pools carry both.
        /// Because these are value types, changing the Value of a copy taken from a dictionary has
        /// no effect until that copy is stored back.
        /// </summary>
        [System.Serializable]
        public struct UString
        {
            public string Key;
            public string Value;

            public UString(string pKey, string pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [System.Serializable]
        public struct UFloat
        {
            public string Key;
            public float Value;

            public UFloat(string pKey, float pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [System.Serializable]
        public struct UInteger
        {
            public string Key;
            public int Value;

            public UInteger(string pKey, int pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        [System.Serializable]
        public struct UBoolean
        {
            public string Key;
            public bool Value;

            public UBoolean(string pKey, bool pValue)
            {
                Key = pKey;
                Value = pValue;
            }
        }

        /// <summary>
        /// Keeps the vector as separate float fields, so the serializer only has to deal with plain
        /// fields.
        /// </summary>
        [System.Serializable]
        public struct UVector2
        {
            public string Key;
            public float ValueX;
            public float ValueY;

            public UVector2(string pKey, UnityEngine.Vector2 vector2)
            {
                Key = pKey;
                ValueX = vector2.x;
                ValueY = vector2.y;
            }

            public UnityEngine.Vector2 ToVector2()
            {
                return new UnityEngine.Vector2(ValueX, ValueY);
            }
        }

        [System.Serializable]
        public struct UVector3
        {
            public string Key;
            public float ValueX;
            public float ValueY;
            public float ValueZ;

            public UVector3(string pKey, UnityEngine.Vector3 vector3)
            {
                Key = pKey;
                ValueX = vector3.x;
                ValueY = vector3.y;
                ValueZ = vector3.z;
            }

            /// <summary>
            /// Returns only X and Y; the Z component is dropped.
            /// </summary>
            public UnityEngine.Vector2 ToVector2()
            {
                return new UnityEngine.Vector2(ValueX, ValueY);
            }

            public UnityEngine.Vector3 ToVector3()
            {
                return new UnityEngine.Vector3(ValueX, ValueY, ValueZ);
            }
        }


        /// <summary>
        /// Every pool uses OrdinalIgnoreCase, so "Score" and "score" reach the same entry. Pools
        /// are separate per type, so one key can hold an int and a string at the same time without
        /// conflict.
        /// </summary>
        [UnityEngine.SerializeField]
        public System.Collections.Generic.Dictionary<string, UString> strPool = new System.Collections.Generic.Dictionary<string, UString>(System.StringComparer.OrdinalIgnoreCase);

        [UnityEngine.SerializeField]
        public System.Collections.Generic.Dictionary<string, UFloat> floatPool = new System.Collections.Generic.Dictionary<string, UFloat>(System.StringComparer.OrdinalIgnoreCase);

        [UnityEngine.SerializeField]
        public System.Collections.Generic.Dictionary<string, UInteger> intPool = new System.Collections.Generic.Dictionary<string, UInteger>(System.StringComparer.OrdinalIgnoreCase);

        [UnityEngine.SerializeField]
        public System.Collections.Generic.Dictionary<string, UBoolean> boolPool = new System.Collections.Generic.Dictionary<string, UBoolean>(System.StringComparer.OrdinalIgnoreCase);

        [UnityEngine.SerializeField]
        public System.Collections.Generic.Dictionary<string, UVector2> vector2Pool = new System.Collections.Generic.Dictionary<string, UVector2>(System.StringComparer.OrdinalIgnoreCase);

        [UnityEngine.SerializeField]
        public System.Collections.Generic.Dictionary<string, UVector3> vector3Pool = new System.Collections.Generic.Dictionary<string, UVector3>(System.StringComparer.OrdinalIgnoreCase);

        private bool isLoaded;

        /// <summary>
        /// Dirty flag. Every Set, RemoveKey and DeleteAll raises it, and Save returns at once while
        /// it is false.
        /// </summary>
        private bool isChanged;
        private string savePath;
        private string saveName;
        private const string BK_SUFFIX = "_bkdata";
        /// <summary>
        /// True only while Save runs its write. Calls to Save during that time are dropped, not
        /// queued.
        /// </summary>
        private bool inFSWrite;
        private byte[] chunkdata;
        /// <summary>
        /// CRC of the last JSON payload written, or the start value -255 before any write and after
        /// a failed one. Save compares against it to skip writing identical data.
        /// </summary>
        private int lastCrc = -255;

        /// <summary>
        /// Looks only in the int pool: after SetFloat("a", 1f), GetInt("a", 5) still returns 5. The
        /// other Get methods behave the same way for their own pools.
        /// </summary>
        public int GetInt(string key, int defaultValue)
        {
            int result = defaultValue;
            if (intPool.ContainsKey(key))
            {
                result = intPool[key].Value;
            }
            return result;
        }

        public string GetString(string key, string defaultValue)
        {
            string result = defaultValue;
            if (strPool.ContainsKey(key))
            {
                result = strPool[key].Value;
            }
            return result;
        }

        public bool GetBool(string key, bool defaultValue)
        {
            bool result = defaultValue;
            if (boolPool.ContainsKey(key))
            {
                result = boolPool[key].Value;
            }
            return result;
        }

        public float GetFloat(string key, float defaultValue)
        {
            float result = defaultValue;
            if (floatPool.ContainsKey(key))
            {
                result = floatPool[key].Value;
            }
            return result;
        }

        public UnityEngine.Vector2 GetVector2(string key, UnityEngine.Vector2 defaultValue)
        {
            UnityEngine.Vector2 result = defaultValue;
            if (vector2Pool.ContainsKey(key))
            {
                result = vector2Pool[key].ToVector2();
            }
            return result;
        }

        public UnityEngine.Vector3 GetVector3(string key, UnityEngine.Vector3 defaultValue)
        {
            UnityEngine.Vector3 result = defaultValue;
            if (vector3Pool.ContainsKey(key))
            {
                result = vector3Pool[key].ToVector3();
            }
            return result;
        }

        /// <summary>
        /// Copies the stored struct, changes its Value and assigns it back. The stored Key keeps
        /// the casing of the first insert: SetInt("Lv",1) then SetInt("LV",2) leaves Key "Lv" with
        /// Value 2.
        /// </summary>
        public void SetInt(string key, int value)
        {
            isChanged = true;
            if (intPool.ContainsKey(key))
            {
                UInteger item = intPool[key];
                item.Value = value;
                intPool[key] = item;
                return;
            }
            intPool.Add(key, new UInteger(key, value));
        }

        public void SetString(string key, string value)
        {
            isChanged = true;
            if (strPool.ContainsKey(key))
            {
                UString item = strPool[key];
                item.Value = value;
                strPool[key] = item;
            }
            else
            {
                strPool.Add(key, new UString(key, value));
            }
        }

        public void SetBool(string key, bool value)
        {
            isChanged = true;
            if (boolPool.ContainsKey(key))
            {
                UBoolean item = boolPool[key];
                item.Value = value;
                boolPool[key] = item;
                return;
            }
            boolPool.Add(key, new UBoolean(key, value));
        }

        public void SetFloat(string key, float value)
        {
            isChanged = true;
            if (floatPool.ContainsKey(key))
            {
                UFloat item = floatPool[key];
                item.Value = value;
                floatPool[key] = item;
            }
            else
            {
                floatPool.Add(key, new UFloat(key, value));
            }
        }

        /// <summary>
        /// Replaces the whole struct, so unlike SetInt the stored Key takes the casing of the
        /// latest call.
        /// </summary>
        public void SetVector2(string key, UnityEngine.Vector2 value)
        {
            isChanged = true;
            if (vector2Pool.ContainsKey(key))
            {
                vector2Pool[key] = new UVector2(key, value);
            }
            else
            {
                vector2Pool.Add(key, new UVector2(key, value));
            }
        }

        public void SetVector3(string key, UnityEngine.Vector3 value)
        {
            isChanged = true;
            if (vector3Pool.ContainsKey(key))
            {
                vector3Pool[key] = new UVector3(key, value);
            }
            else
            {
                vector3Pool.Add(key, new UVector3(key, value));
            }
        }

        /// <summary>
        /// True if the key is in any pool, checked in the order bool, string, int, float, Vector2,
        /// Vector3. It does not say which typed Get will find it.
        /// </summary>
        public bool HasKey(string key)
        {
            if (boolPool.ContainsKey(key))
            {
                return true;
            }
            if (strPool.ContainsKey(key))
            {
                return true;
            }
            if (intPool.ContainsKey(key))
            {
                return true;
            }
            if (floatPool.ContainsKey(key))
            {
                return true;
            }
            if (vector2Pool.ContainsKey(key))
            {
                return true;
            }
            return vector3Pool.ContainsKey(key);
        }

        /// <summary>
        /// Removes the key from every pool that has it. The dirty flag is raised even when no pool
        /// held the key.
        /// </summary>
        public void RemoveKey(string key)
        {
            if (boolPool.ContainsKey(key))
            {
                boolPool.Remove(key);
            }
            if (strPool.ContainsKey(key))
            {
                strPool.Remove(key);
            }
            if (intPool.ContainsKey(key))
            {
                intPool.Remove(key);
            }
            if (floatPool.ContainsKey(key))
            {
                floatPool.Remove(key);
            }
            if (vector2Pool.ContainsKey(key))
            {
                vector2Pool.Remove(key);
            }
            if (vector3Pool.ContainsKey(key))
            {
                vector3Pool.Remove(key);
            }
            isChanged = true;
        }

        /// <summary>
        /// Raising the dirty flag makes the next Save write an empty model, unless its CRC matches
        /// the last write.
        /// </summary>
        public void DeleteAll()
        {
            boolPool.Clear();
            strPool.Clear();
            intPool.Clear();
            floatPool.Clear();
            vector2Pool.Clear();
            vector3Pool.Clear();
            isChanged = true;
        }

        /// <summary>
        /// Does nothing unless something was set or removed since the last save, and ignores calls
        /// while a write is in progress. onComplete runs only when the data was written or was
        /// unchanged.
        /// </summary>
        public void Save(string path, string fileName, System.Action onComplete)
        {
            if (!isChanged || inFSWrite)
            {
                return;
            }
            // Cleared before writing. The catch block sets it again and forgets the last CRC, so a
            // failed save is retried by the next call.
            isChanged = false;
            savePath = path;
            saveName = fileName;
            inFSWrite = true;
            try
            {
                // The whole model is serialized, so the JSON carries all six pools in one payload.
                string json = FrameworkUtils.JsonSerialize(this, needEncrypt: false);
                System.Text.Encoding encoding = new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
                byte[] bytes = encoding.GetBytes(json);
                int crc = CRC32.GetCrc32(bytes);
                // The checksum matches the last write, so the file and backup are left alone but
                // onComplete still runs.
                if (lastCrc == crc)
                {
                    inFSWrite = false;
                    onComplete();
                    return;
                }
                lastCrc = crc;
                chunkdata = null;
                // Record layout: ASCII "SAVE", "DATA", the CRC as a little-endian int32, the
                // payload length as an int32, then the raw JSON bytes. A 100-byte payload gives a
                // 116-byte record, and the loaders check for those first 16 header bytes.
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
                    {
                        binaryWriter.Write(encoding.GetBytes("SAVE"));
                        binaryWriter.Write(encoding.GetBytes("DATA"));
                        binaryWriter.Write(crc);
                        binaryWriter.Write(bytes.Length);
                        binaryWriter.Write(bytes);
                        binaryWriter.Flush();
                    }
                    chunkdata = memoryStream.ToArray();
                }
                if (!System.IO.Directory.Exists(savePath))
                {
                    System.IO.Directory.CreateDirectory(savePath);
                }
                if (chunkdata != null)
                {
                    string filePath = System.IO.Path.Combine(savePath, saveName);
                    // The Base64 copy goes into PlayerPrefs under fileName plus BK_SUFFIX before
                    // the file is touched. If the file write then throws, the backup already holds
                    // the new record.
                    UnityEngine.PlayerPrefs.SetString(saveName + BK_SUFFIX, EncodeBase64(chunkdata));
                    UnityEngine.PlayerPrefs.Save();
                    // File.OpenWrite keeps existing bytes. Without SetLength(0), a shorter record
                    // would leave the tail of an older, longer one in the file.
                    using (System.IO.Stream stream = System.IO.File.OpenWrite(filePath))
                    {
                        stream.Seek(0L, System.IO.SeekOrigin.Begin);
                        stream.SetLength(0L);
                        stream.Write(chunkdata, 0, chunkdata.Length);
                        stream.Flush();
                        stream.Close();
                    }
                    inFSWrite = false;
                    onComplete();
                    return;
                }

                inFSWrite = false;
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError(ex.Message);
                isChanged = true;
                lastCrc = -255;
                inFSWrite = false;
            }
        }

        private static string EncodeBase64(byte[] bytes)
        {
            return System.Convert.ToBase64String(bytes);
        }

        private static byte[] DecodeBase64(string base64)
        {
            return System.Convert.FromBase64String(base64);
        }

        /// <summary>
        /// Reads the record that Save stored in PlayerPrefs and checks it with the same header, tag
        /// and CRC rules as LoadFromData. On success it adopts the pools; every exception is caught
        /// and discarded.
        /// </summary>
        private void LoadFromBackup(string path, string fileName)
        {
            try
            {
                fileName += BK_SUFFIX;
                // Raised so that the next Save writes the file again, repairing the main copy that
                // sent the load here.
                isChanged = true;
                // A missing key returns the given non-empty default, so the empty check below only
                // catches an empty string stored on purpose.
                string backup = UnityEngine.PlayerPrefs.GetString(fileName, "JTdCJTdE");
                System.Text.Encoding encoding = new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
                if (string.IsNullOrEmpty(backup))
                {
                    return;
                }
                byte[] bytes = DecodeBase64(backup);
                string saveTag = string.Empty;
                string dataTag = string.Empty;
                int storedCrc = 0;
                int payloadLength = 0;
                byte[] payload = new byte[0];
                // 16 is the header size: two 4-byte tags and two int32 fields.
                if (bytes.Length < 16)
                {
                    isLoaded = true;
                    return;
                }
                using (System.IO.MemoryStream input = new System.IO.MemoryStream(bytes))
                {
                    using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(input))
                    {
                        binaryReader.BaseStream.Seek(0L, System.IO.SeekOrigin.Begin);
                        saveTag = encoding.GetString(binaryReader.ReadBytes(4));
                        dataTag = encoding.GetString(binaryReader.ReadBytes(4));
                        storedCrc = binaryReader.ReadInt32();
                        payloadLength = binaryReader.ReadInt32();
                        // ReadBytes returns fewer bytes when the record is cut short. The CRC is
                        // computed over what was actually read, so truncated data is compared
                        // against the stored CRC and sent to the failure path.
                        payload = binaryReader.ReadBytes(payloadLength);
                        int crc = CRC32.GetCrc32(payload);
                        if (!saveTag.Equals("SAVE") || !dataTag.Equals("DATA"))
                        {
                            isLoaded = true;
                            return;
                        }
                        if (crc != storedCrc)
                        {
                            isLoaded = true;
                            return;
                        }
                        // The pool fields are replaced with the deserialized model's pool objects;
                        // entries set in memory before the load are discarded.
                        XPlayerPrefsSaveModel xPlayerPrefsSaveModel = FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(encoding.GetString(payload));
                        intPool = xPlayerPrefsSaveModel.intPool;
                        boolPool = xPlayerPrefsSaveModel.boolPool;
                        floatPool = xPlayerPrefsSaveModel.floatPool;
                        strPool = xPlayerPrefsSaveModel.strPool;
                        vector2Pool = xPlayerPrefsSaveModel.vector2Pool;
                        vector3Pool = xPlayerPrefsSaveModel.vector3Pool;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Loads from the record file at path/fileName. A short file, wrong tags or a CRC mismatch
        /// hand over to LoadFromBackup. A missing file leaves the current pools unchanged and does
        /// not consult the backup.
        /// </summary>
        public void LoadFromData(string path, string fileName)
        {
            // Raised before reading so that the first Save after any load writes, whatever the
            // outcome.
            isChanged = true;
            try
            {
                string filePath = System.IO.Path.Combine(path, fileName);
                System.Text.Encoding encoding = new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
                if (System.IO.File.Exists(filePath))
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
                    string saveTag = string.Empty;
                    string dataTag = string.Empty;
                    int storedCrc = 0;
                    int payloadLength = 0;
                    byte[] payload = new byte[0];
                    // Shorter than the 16-byte header, so no record can be parsed from it.
                    if (fileBytes.Length < 16)
                    {
                        isLoaded = true;
                        LoadFromBackup(path, fileName);
                        return;
                    }
                    using (System.IO.MemoryStream input = new System.IO.MemoryStream(fileBytes))
                    {
                        using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(input))
                        {
                            binaryReader.BaseStream.Seek(0L, System.IO.SeekOrigin.Begin);
                            saveTag = encoding.GetString(binaryReader.ReadBytes(4));
                            dataTag = encoding.GetString(binaryReader.ReadBytes(4));
                            storedCrc = binaryReader.ReadInt32();
                            payloadLength = binaryReader.ReadInt32();
                            payload = binaryReader.ReadBytes(payloadLength);
                            int crc = CRC32.GetCrc32(payload);
                            // The tags are compared as case-sensitive strings; decoding four bytes
                            // of a corrupt file can give any text, which simply fails this check.
                            if (!saveTag.Equals("SAVE") || !dataTag.Equals("DATA"))
                            {
                                isLoaded = true;
                                LoadFromBackup(path, fileName);
                                return;
                            }
                            if (crc != storedCrc)
                            {
                                isLoaded = true;
                                LoadFromBackup(path, fileName);
                                return;
                            }
                            XPlayerPrefsSaveModel xPlayerPrefsSaveModel = FrameworkUtils.JsonDeserialize<XPlayerPrefsSaveModel>(encoding.GetString(payload));
                            intPool = xPlayerPrefsSaveModel.intPool;
                            boolPool = xPlayerPrefsSaveModel.boolPool;
                            floatPool = xPlayerPrefsSaveModel.floatPool;
                            strPool = xPlayerPrefsSaveModel.strPool;
                            vector2Pool = xPlayerPrefsSaveModel.vector2Pool;
                            vector3Pool = xPlayerPrefsSaveModel.vector3Pool;
                        }
                    }
                }
                // Reached when the file is missing or its contents were adopted.
                isLoaded = true;
            }
            catch (System.Exception ex)
            {
                // A failure here, such as a read or deserialization error, is logged and does not
                // try the backup.
                isLoaded = true;
                UnityEngine.Debug.LogError(ex.Message);
            }
        }
    }

}
namespace com.norriria.gameworks
{
/// <summary>
/// Shares either a given texture or a fresh screenshot. Both coroutines save the image as
/// datas/screencapture.jpg under persistentDataPath and pass that path to Share.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class GameworksNativeShare : SingletonMono<GameworksNativeShare>
{
    /// <summary>
    /// A null texture falls back to a screenshot of the current screen.
    /// </summary>
    public void ShareTexture(string title, string desc, string url, UnityEngine.Texture2D texture)
    {
        if (texture != null)
        {
            string vpath = UnityEngine.Application.persistentDataPath + "/datas";
            StartCoroutine(shareCoro(vpath, title, desc, url, texture));
        }
        else
        {
            ShareScreenShot(title, desc, url);
        }
    }

    public void ShareScreenShot(string title, string desc, string url)
    {
        string vpath = UnityEngine.Application.persistentDataPath + "/datas";
        StartCoroutine(shareCoro(vpath, title, desc, url));
    }

    /// <summary>
    /// Screenshot variant of the share coroutine.
    /// </summary>
    private System.Collections.IEnumerator shareCoro(
        string vpath,
        string title,
        string desc,
        string url
    )
    {
        //截屏分享
        if (!System.IO.Directory.Exists(vpath))
        {
            UnityEngine.Debug.Log("create temp screenshot directory");
            System.IO.Directory.CreateDirectory(vpath);
        }
        // ScreenCapture.CaptureScreenshotAsTexture is meant to run after rendering, so the capture
        // waits for the end of the frame.
        yield return new UnityEngine.WaitForEndOfFrame();
        UnityEngine.Texture2D screenShot = UnityEngine.ScreenCapture.CaptureScreenshotAsTexture();
        byte[] jpgStream = screenShot.EncodeToJPG();
        // The captured texture is only needed for encoding, so it is destroyed right after
        // EncodeToJPG to free its memory.
        UnityEngine.Object.Destroy(screenShot);
        // Every share writes to the same file name, so each call overwrites the previous image.
        System.IO.File.WriteAllBytes(vpath + "/screencapture.jpg", jpgStream);
        yield return new UnityEngine.WaitForEndOfFrame();
        // WaitForSeconds uses scaled time; with Time.timeScale at 0 this wait does not end and
        // Share is not called.
        yield return new UnityEngine.WaitForSeconds(0.2f);
        jpgStream = null;
        string imagepath = vpath + "/screencapture.jpg";
        GameworksNativeShare.Instance.Share(title, desc, url, imagepath);
    }

    /// <summary>
    /// Texture variant of the share coroutine. EncodeToJPG needs a readable texture, and the
    /// texture is not destroyed because the caller keeps it.
    /// </summary>
    private System.Collections.IEnumerator shareCoro(
        string vpath,
        string title,
        string desc,
        string url,
        UnityEngine.Texture2D texture
    )
    {
        if (!System.IO.Directory.Exists(vpath))
        {
            UnityEngine.Debug.Log("create temp screenshot directory");
            System.IO.Directory.CreateDirectory(vpath);
        }
        yield return new UnityEngine.WaitForEndOfFrame();
        byte[] jpgStream = texture.EncodeToJPG();
        System.IO.File.WriteAllBytes(vpath + "/screencapture.jpg", jpgStream);
        yield return new UnityEngine.WaitForEndOfFrame();
        yield return new UnityEngine.WaitForSeconds(0.2f);
        jpgStream = null;
        string imagepath = vpath + "/screencapture.jpg";
        GameworksNativeShare.Instance.Share(title, desc, url, imagepath);
    }

    /// <summary>
    /// In the editor nothing is shared, though the coroutines have already written the JPG file.
    /// </summary>
    public void Share(string title, string desc, string url, string imagePath)
    {
        if (!UnityEngine.Application.isEditor)
        {
            GWCoreUtils.SocialShare(title, desc, url, imagePath);
        }
    }
}
}
namespace com.norriria.gameworks
{
    using com.norriria.gameworks.plugin;
    using UnityEngine;

    /// <summary>
    /// 負责管理其他数据统计 SDK ， 提供统一的调用接口封装
    /// </summary>
    public class GameworksTrackerMgr : SingletonMono<GameworksTrackerMgr>
    {
        /// <summary>
        /// The tracker component on this GameObject, set by GetPlugin.
        /// </summary>
        private GameworksTrackerTemplate template;

        /// <summary>
        /// 防止重复初始化
        /// </summary>
        private bool isInit = false;

        // Use this for initialization
        public void Init()
        {
            // Repeated calls return here, so the tracker's own Init runs once per manager.
            if (isInit)
            {
                return;
            }
            // Set before GetPlugin runs, because GetPlugin calls Init again; that nested call
            // returns at once instead of recursing.
            isInit = true;
            gameObject.name = "GameworksTrackerMgr";
            if (template == null)
            {
                template = GetPlugin();
                template.Init();
            }
        }

        /// <summary>
        /// 获取代理
        /// </summary>
        /// <returns></returns>
        public GameworksTrackerTemplate GetPlugin()
        {
            // Calling GetPlugin before Init still works: the inner Init sets the flag, creates the
            // component and calls its Init.
            Init();
            // Reuses an existing component, so repeated calls do not stack duplicate components.
            template = gameObject.GetComponent<GameworksTrackerTapDB>();
            if (template == null)
            {
                template = gameObject.AddComponent<GameworksTrackerTapDB>();
            }
            return template;
        }

        /// <summary>
        /// 获取渠道ID
        /// </summary>
        /// <returns></returns>
        public string GetChannelID()
        {
            // Goes through GetPlugin, so asking for the channel ID also initializes the tracker.
            return GetPlugin().GetChannelID();
        }
    }

    /// <summary>
    /// 数据统计抽象模板
    /// </summary>
    public abstract class GameworksTrackerTemplate : MonoBehaviour
    {
        /// <summary>
        /// Every member is a no-op by default; subclasses override only the events they record.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Fixed channel string returned unless a subclass overrides it.
        /// </summary>
        public virtual string GetChannelID()
        {
            return "welletec8";
        }

        public virtual void SetChargeRecordEnabled(bool value)
        {
        }

        public virtual void RecordUser()
        {
        }

        public virtual void RecordServer(string serverName)
        {
        }

        public virtual void OnRecordPurchaseRequest(
            string orderId,
            string productId,
            float price,
            string currencyType,
            string paymentMethod
        )
        {
        }

        public virtual void OnRecordPurchaseSuccess(string orderId, string productId)
        {
        }

        public virtual void OnRecordPurchaseFail(string orderId, string productId)
        {
        }

        public virtual void OnRecordPurchaseSuccessOnly(
            string orderId,
            string productId,
            float price,
            string currencyType,
            string paymentMethod
        )
        {
        }
    }
}

namespace com.norriria.gameworks
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// TapDB 配置信息
    /// </summary>
    public class QTapdbConfig
    {

        /// <summary>
        /// Field names must match the JSON keys for the deserializer to fill them.
        /// </summary>
        [System.Serializable]
        public class QConfigFile
        {
            public string TapDB_Tracker_AppID;
            public string TapDB_Tracker_ChannelID;
            /// <summary>
            /// 游戏版本
            /// </summary>
            public string GameVersion_ID;
        }

        public QConfigFile Config;

        /// <summary>
        /// Replaces Config on every call, even with the empty config Load returns for unusable
        /// input.
        /// </summary>
        public void ReadConfig(string json)
        {
            Config = Load(json);
        }

        /// <summary>
        /// 读取配置信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static QConfigFile Load(string json)
        {
            // Only checks that both braces appear somewhere, not that the JSON is valid. A null
            // argument throws NullReferenceException from Contains.
            if (json.Contains("{") && json.Contains("}"))
            {
                Debug.Log("Load QConfigFile... ok");
                var config = FrameworkUtils.JsonDeserialize<QConfigFile>(json);

                return config;

            }
            Debug.Log("Load QConfigFile... failed");
            // The fallback has all three fields null, so callers see null IDs rather than an
            // exception.
            return new QConfigFile();
        }
    }
}
namespace com.norriria.gameworks.webview
{
    using com.norriria.gameworks;

    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.Networking;
    using System;
    using System.IO;
    using UnityEngine.Events;


    /// <summary>
    /// Shows a web image on a RawImage and opens its link on click, ignoring clicks that come too
    /// close together.
    /// </summary>
    [RequireComponent(typeof(RawImage))]
    public class GViewButton : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Minimum game time in seconds between handled clicks.
        /// </summary>
        private static float clickInterval = 0.5f;

        private RawImage webTexture;

        private string pUrl;

        // 图片链接
        private string textureUrl;
        /// <summary>
        /// Fixed display width in UI units; the height follows the texture's aspect ratio.
        /// </summary>
        public const int BaseWidth = 800;

        /// <summary>
        /// False by default, so clicks do nothing until other code enables it.
        /// </summary>
        [HideInInspector]
        public bool IsClickable;

        // 上次点击时间，用于忽略连续点击
        private float lastTime = 0;

        private void Awake()
        {
            webTexture = GetComponent<RawImage>();
        }

        public void SetWebData(Texture2D tex, string clickUrl)
        {
            if (webTexture == null)
            {
                webTexture = GetComponent<RawImage>();
            }
            // Height = 800 * h / w in integer math: a 400x200 texture gives 800x400, and a 300x200
            // one gives 800x533.
            int w = tex.width;
            int h = tex.height;
            webTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(BaseWidth, (BaseWidth * h) / w);

            webTexture.texture = tex;
            pUrl = clickUrl;
        }

        // 点击
        public void OnPointerClick(PointerEventData eventData)
        {
            // Time.time is scaled game time, and lastTime starts at 0, so clicks in the first 0.5
            // seconds of play are ignored.
            float time = Time.time;
            if ((time - lastTime) < clickInterval)
            {
                return;
            }
            // Updated before the URL and IsClickable checks, so a rejected click still starts a
            // new 0.5-second window.
            lastTime = time;
            if (string.IsNullOrEmpty(pUrl) || (!IsClickable))
            {
                Debug.LogFormat("Open http Url OnPointerClick, args:pUrl->{0}, IsClickable->{1}", pUrl, IsClickable);
                return;
            }
            // Schemes are matched on a lowercased copy, but the original pUrl is opened. URLs with
            // other schemes are ignored without any log.
            var urlLower = pUrl.ToLower();
            if (urlLower.StartsWith("http://")
                || urlLower.StartsWith("https://")
                || urlLower.StartsWith("market://")
                || urlLower.StartsWith("itms-apps://")
                || urlLower.StartsWith("itms://")
                )
            {
                SimpleWebview.openHPLink(pUrl);
            }
            else if (urlLower.StartsWith("weixin://"))
            {
                SimpleWebview.openHPLink(pUrl);
            }
        }

        /// <summary>
        /// 通过网络图片请求图片
        /// </summary>
        /// <param name="item"></param>
        public void HttpFetch(SimpleWebview.WebAdInfo.AdItem item)
        {
            // Fetches item.Image as a texture. On success the callback activates the returned
            // GameObject and applies the texture with item.Link as the click URL. Exceptions
            // inside the callback are caught and discarded, and the error callback does nothing.
            WelletecAdAdc.HTTPFetchTexture(this.gameObject, item.Image,
                (GameObject parent, Texture2D texture) =>
                {
                    try
                    {
                        // The GameObject can be destroyed while the fetch is in flight; Unity's
                        // null check then skips the update.
                        if (parent != null)
                        {
                            parent.SetActive(true);
                            GViewButton view = parent.GetComponent<GViewButton>();
                            view.SetWebData(texture, item.Link);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }, (string err) =>
                {
                });
        }
    }
}
