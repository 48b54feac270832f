/*
 * Static front end to ES3 save files. Each slot index maps to one file path built from
 * SaveManagerSetting, and an empty or blank index selects the system data file. SaveData and
 * LoadData walk every ISavable registered in ScriptableSaveList. SaveData first writes the current
 * time to the file, and LoadData first creates a file holding only a timestamp if none exists.
 * Save and Load read or write single keys.
 */
using System.Globalization;
using System;
using System.Linq;
using UnityEngine;

namespace MyTools.SaveManager
{
    public static class SaveManager
    {
        private static string _timeStamp
        {
            get
            {
                var currentDateTime = System.DateTime.Now;

                // Invariant culture keeps the separators and digits the same on every system
                // locale.
                var stringCurrentDateTime = currentDateTime.ToString("yyyy,MM,dd HH:mm:ss", CultureInfo.InvariantCulture);
                return stringCurrentDateTime;
            }
        }
        static SaveManagerSetting _setting;
        /// <summary>
        /// The setting is loaded from Resources on first use and cached for later calls.
        /// </summary>
        public static SaveManagerSetting Setting => _setting ??= Resources.Load<SaveManagerSetting>("SaveManagerSettings");

        public static string GetSaveDirectoryPath()
        {
            var str = Application.dataPath;
            // Keeps everything up to and including the last '/' of Application.dataPath, so the
            // save folder sits beside the data folder. For example, "/Game/Game_Data" gives
            // "/Game/" plus "SAVEDATA/".
            return str.Substring(0, str.LastIndexOf("/") + 1) + Setting.SaveDirectoryName;
        }

        //index(スロット名)に応じてパスを変更する　何も記入しない場合はシステムデータに
        public static string GetSaveDataPath(string index = "")
        {
            var i = string.IsNullOrWhiteSpace(index) ? Setting.SytemDataName : index;
            // With the default settings, index "2" gives ".../SAVEDATA/Save2.sav", while a blank
            // index gives ".../SAVEDATA/SaveSystem.sav".
            var path = GetSaveDirectoryPath() + Setting.SaveDataPathPrefix + i + Setting.SaveDataPathExtension;
            return path;
        }

        public static bool FileExists(string index = "")
        {
            return ES3.FileExists(GetSaveDataPath(index));
        }

        public static string GetDataString(string key, string index = "")
        {
            // Returns "" when the key or file is missing.
            return ES3.Load(key, GetSaveDataPath(index), "");
        }
        public static int GetDataInt(string key, string index = "")
        {
            // Returns 0 when the key or file is missing.
            return ES3.Load(key, GetSaveDataPath(index), 0);
        }



        public static void CreateEmptyData(string index = "")
        {
            if (!FileExists(index))
            {
                ES3.Save("TimeStamp", _timeStamp, GetSaveDataPath(index));
            }
        }

        public static void SaveData(string index = "")
        {
            ES3.Save("TimeStamp", _timeStamp, GetSaveDataPath(index));
            //キー（名前）順番でソートしてから保存
            foreach (var sav in ScriptableSaveList.HashSet.OrderByDescending(x => x.GetSaveKey()))
            {
                sav.Save(index);
            }
        }

        public static void LoadData(string index = "")
        {
            //ファイルがなかったら作成
            CreateEmptyData(index);

            // Load order follows HashSet enumeration, which has no defined order.
            foreach (var sav in ScriptableSaveList.HashSet)
            {
                sav.Load(index);
            }
        }

        public static void Save<T>(string key, T value, string index = "")
        {
            ES3.Save(key, value, GetSaveDataPath(index));
        }

        public static T Load<T>(string key, T defalutValue = default, string index = "")
        {
            return ES3.Load(key, GetSaveDataPath(index), defalutValue);
        }
    }
}
