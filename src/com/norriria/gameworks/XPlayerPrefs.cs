using System.IO;
using System;
using UnityEngine;

namespace com.norriria.gameworks
{

    public class XPlayerPrefs
    {
        const string SaveFileName = "xplayerprefs.sav";

        static bool isLoaded = false;
        static XPlayerPrefsSaveModel saveModel = null;

        public static string GetSaveDirectory()
        {
            string applicationPathRoot = "";
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject filesDir = currentActivity.Call<AndroidJavaObject>("getFilesDir"))
                    {
                        applicationPathRoot = filesDir.Call<string>("getCanonicalPath");
                    }
                }
            }
            return applicationPathRoot;
        }
        public static string GetSavePath()
        {
            return Path.Combine(GetSaveDirectory(), SaveFileName);
        }
        public static void Init()
        {
            PreCheckSaveData();
        }
        static void PreCheckSaveData()
        {
            if (!isLoaded)
            {
                XPlayerPrefsAppListener.Instance.HookListener();
                saveModel = new XPlayerPrefsSaveModel();

                saveModel.LoadFromData(GetSaveDirectory(), SaveFileName);

                isLoaded = true;
            }
        }

        public static bool TrySetInt(string key, int value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetInt(key, value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }
        public static bool TrySetFloat(string key, float value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetFloat(key, value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }
        public static bool TrySetBool(string key, bool value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetBool(key, value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }

        public static bool TrySetString(string key, string value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetString(key, value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }
        public static bool TrySetVector2(string key, Vector2 value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetVector2(key, value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }
        public static bool TrySetVector3(string key, Vector3 value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetVector3(key, value);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }
        }

        public static void SetInt(string key, int value)
        {
            TrySetInt(key, value);
        }
        public static int GetInt(string key, int defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetInt(key, defaultValue);
        }
        public static int GetInt(string key)
        {
            PreCheckSaveData();
            return saveModel.GetInt(key, 0);
        }

        public static void SetFloat(string key, float value)
        {
            TrySetFloat(key, value);
        }
        public static void SetBool(string key, bool value)
        {
            TrySetBool(key, value);
        }
        public static float GetFloat(string key, float defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetFloat(key, defaultValue);
        }
        public static float GetFloat(string key)
        {
            return GetFloat(key, 0);
        }
        public static void SetString(string key, string value)
        {
            TrySetString(key, value);
        }
        public static string GetString(string key, string defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetString(key, defaultValue);
        }
        public static string GetString(string key)
        {
            return GetString(key, "");
        }
        public static void SetVector2(string key, Vector2 value)
        {
            TrySetVector2(key, value);
        }
        public static Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetVector2(key, defaultValue);
        }
        public static Vector2 GetVector2(string key)
        {
            PreCheckSaveData();
            return saveModel.GetVector2(key, Vector2.zero);
        }
        public static void SetVector3(string key, Vector3 value)
        {
            TrySetVector3(key, value);

        }
        public static Vector3 GetVector3(string key, Vector3 defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetVector3(key, defaultValue);
        }
        public static Vector3 GetVector3(string key)
        {
            PreCheckSaveData();
            return saveModel.GetVector3(key, Vector3.zero);
        }
        public static bool HasKey(string key)
        {
            PreCheckSaveData();
            return saveModel.HasKey(key);
        }
        public static void DeleteKey(string key)
        {
            PreCheckSaveData();
            saveModel.RemoveKey(key);
        }
        public static void DeleteAll()
        {
            PreCheckSaveData();
            saveModel.DeleteAll();
            Save();
        }
        public static void Save()
        {
            PreCheckSaveData();
            saveModel.Save(GetSaveDirectory(), SaveFileName, () =>
            {
                Debug.Log("XPlayerPref Data saved.");
            });
        }
    }
    public class XPlayerPrefsAppListener : SingletonMono<XPlayerPrefsAppListener>
    {

        void Start()
        {
            DontDestroyOnLoad(transform);
            XPlayerPrefs.Init();
        }

        public void Init()
        {
            XPlayerPrefs.Init();
        }

        public void HookListener()
        {

        }

        public void NormalSave()
        {

            XPlayerPrefs.Save();
        }
#if !UNITY_WEBGL || UNITY_EDITOR
        private bool isPause = false;
        private bool isFocus = false;

        private void OnApplicationQuit()
        {
            XPlayerPrefs.Save();
        }
        void OnApplicationPause(bool state)
        {
            isPause = state;

            // The focus can be lost before the pause comes, so a pause without focus saves too.
            if (isPause == true && isFocus == false)
            {
                NormalSave();
            }
        }

        void OnApplicationFocus(bool state)
        {
            isFocus = state;

            if (isFocus == true && isPause == true)
            {

            }


            if (isPause == true && isFocus == false)
            {
                NormalSave();
            }
        }
#endif
    }

}
