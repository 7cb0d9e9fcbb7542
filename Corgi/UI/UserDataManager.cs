/*
 * Holds the player's user data for the tutorial, guide and option managers, and saves an
 * in-progress combat to local files. Init registers the three handlers, each keyed by its
 * UserDataType name in lower case. Init(JSONObject) then parses a server JSON object into them,
 * falling back to their own current data when none is given. Save gathers every handler's data
 * into one object and sends it to the server. SaveCombat and LoadCombat serialize the dungeon's
 * combat manager to a main file plus a copy, and restore it once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class UserDataManager : Singleton<UserDataManager>
    {
        public bool IsUserDataLoaded { get { return _isUserDataLoaded; } }
        private const string USER_DATA_FILE = "userData";
        private bool _isUserDataLoaded = false;
        /// <summary>
        /// Rebuilt on every access from the current player Id, so each player has a separate pair
        /// of files, and saving and loading must happen under the same Id.
        /// </summary>
        private string UNFINISHED_DUNGEON_FILE { get { string fileName = "djr" + Singleton<Corgi.GameLogic.Player>.Instance.Id + "mo"; return fileName; } }
        private string UNFINISHED_DUNGEON_FILE_TEMP { get { string fileName = "y2s" + Singleton<Corgi.GameLogic.Player>.Instance.Id + "42"; return fileName; } }

        private Dictionary<UserDataType, IUserDataHandler> _userDataHandlerDict = new Dictionary<UserDataType, IUserDataHandler>();

        #region Init
        public void Init()
        {
            // Clearing first lets Init run again without Add throwing on duplicate keys.
            _userDataHandlerDict.Clear();
            _userDataHandlerDict.Add(UserDataType.Tutorial, Singleton<TutorialManager>.Instance);
            _userDataHandlerDict.Add(UserDataType.Guide, Singleton<GuideManager>.Instance);
            _userDataHandlerDict.Add(UserDataType.Option, Singleton<OptionManager>.Instance);

            foreach (KeyValuePair<UserDataType, IUserDataHandler> pair in _userDataHandlerDict)
            {
                IUserDataHandler dataHandler = pair.Value;
                if (dataHandler != null)
                {
                    dataHandler.InitUserDataHandler();
                }
            }
        }
        #endregion

        #region Parse
        public bool Init(JSONObject dataJson)
        {
            Init();

            if (dataJson == null || dataJson.type == JSONObject.Type.NULL)
            {
                // With no data given, the JSON is built from the handlers themselves right after
                // InitUserDataHandler, so each one parses back its own data.
                dataJson = GetUserDataRootJson();
            }

            if (Parse(dataJson))
            {
                _isUserDataLoaded = true;
            }
            else
            {
                // A failed parse leaves IsUserDataLoaded false and asks GamePhaseManager for a
                // forced reconnect dialog.
                Singleton<GamePhaseManager>.Instance.ShowForcedReconnectDialog(GameDataString.GetString("DialogTextFailedToLoadUserData"));
                _isUserDataLoaded = false;
            }

            return _isUserDataLoaded;
        }

        private bool Parse(JSONObject userDataJson)
        {
            foreach (KeyValuePair<UserDataType, IUserDataHandler> pair in _userDataHandlerDict)
            {
                // Keys are the enum name in lower case; for example, UserDataType.Option becomes
                // "option".
                string key = pair.Key.ToString().ToLower();
                IUserDataHandler dataHandler = pair.Value;
                if (dataHandler != null)
                {
                    if (CorgiJson.IsValid(userDataJson, key))
                    {
                        JSONObject dataJson = CorgiJson.ParseObject(userDataJson, key);
                        // The first handler that fails is told false and parsing stops there;
                        // handlers already parsed keep their data.
                        if (dataHandler.ParseUserData(dataJson) == false)
                        {
                            Debug.LogError("Failed to parse UserData : " + key);
                            dataHandler.OnParseFinished(false);
                            return false;
                        }
                        else
                        {
                            dataHandler.OnParseFinished(true);
                        }
                    }
                    else
                    {
                        // A missing key fails the whole load without calling OnParseFinished for
                        // that handler, and the handlers not yet reached are not parsed.
                        Debug.LogError("UserData is not valid : " + key);
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region Save
        public void Save(bool immediately)
        {
            // Either value of immediately leads to SaveNow.
            if (immediately)
            {
                SaveNow();
            }
            else
            {
                SaveNow();
            }
        }
        
        private JSONObject GetUserDataRootJson()
        {
            JSONObject userDataRoot = new JSONObject();
            foreach (KeyValuePair<UserDataType, IUserDataHandler> pair in _userDataHandlerDict)
            {
                IUserDataHandler dataHandler = pair.Value;
                if (dataHandler != null)
                {
                    string key = pair.Key.ToString().ToLower();
                    JSONObject dataJson = dataHandler.GetUserData();
                    userDataRoot.AddField(key, dataJson);
                }
            }
            return userDataRoot;
        }

        private bool SaveNow()
        {
            JSONObject userDataRoot = GetUserDataRootJson();

            // Without a player Id nothing is sent and false is returned.
            if (Singleton<Corgi.GameLogic.Player>.Instance.Id != null)
                return SaveAtServer(userDataRoot);
            else
                return false;
        }

        public bool SaveAtServer(JSONObject rootJson)
        {
            CorgiClient server = Singleton<CorgiClient>.Instance;
            if (server == null)
                return false;

            // Returns true once the request is issued; the server's answer arrives later in
            // OnUserSaveGameData.
            server.Request(new Corgi.Protocol.UserSaveGameData(Singleton<global::Corgi.GameLogic.Player>.Instance.Nickname, rootJson, OnUserSaveGameData));
            return true;
        }

        public void OnUserSaveGameData(CorgiRequest req)
        {
            if (req.IsOk)
            {
            }
        }

        /// <summary>
        /// The copy is made only after a successful save, so the second file holds the last combat
        /// that was saved without error.
        /// </summary>
        public void SaveCombat()
        {
            // 원본 파일에 중간 결과를 저장.
            bool success = SaveCombat(UNFINISHED_DUNGEON_FILE);

            // 원본 파일 저장에 성공했으면 서브 파일에 복사.
            if (success && CorgiFile.CanRead(UNFINISHED_DUNGEON_FILE))
            {
                CorgiFile.CopyFile(UNFINISHED_DUNGEON_FILE, UNFINISHED_DUNGEON_FILE_TEMP, true);
            }
        }

        private bool SaveCombat(string fileName)
        {
            // Nothing is written outside the Combat phase or before the combat scene is running;
            // these cases return false and skip the copy.
            if (Singleton<GamePhaseManager>.Instance.GamePhase != EGamePhase.Combat)
            {
                return false;
            }

            CombatSceneManager csm = Singleton<GamePhaseManager>.Instance.GetSceneManager<CombatSceneManager>();
            if (csm == null || csm.IsRunning == false)
            {
                // In Combat 국면에서 진행 중인 Combat이 아직 발생하지 않은 상태
                return false;
            }

            bool success = false;
            try
            {
                Corgi.GameLogic.CombatManager combatMgr = Singleton<Corgi.GameLogic.DungeonManager>.Instance.GetManagerForSave();
                if (combatMgr != null)
                {
                    // The old file is deleted before writing, so if serializing then throws, the
                    // main file may be missing or partial, and LoadCombat falls back to the copy.
                    CorgiFile.DeleteFile(fileName);
                    CorgiFile.Serialize<Corgi.GameLogic.CombatManager>(fileName, Singleton<Corgi.GameLogic.DungeonManager>.Instance.GetManagerForSave());
                    success = true;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Error in SaveCombat() : " + e + " / " + fileName);
                success = false;
            }

            return success;
        }

        public Corgi.GameLogic.CombatManager LoadCombat()
        {
            // The copy is read only when the main file is missing, unreadable or fails to
            // deserialize.
            Corgi.GameLogic.CombatManager combatMgr = LoadCombat(UNFINISHED_DUNGEON_FILE);
            if (combatMgr == null)
            {
                combatMgr = LoadCombat(UNFINISHED_DUNGEON_FILE_TEMP);
            }
            // Both files are deleted whatever the outcome, so a saved combat can be restored only
            // once.
            DeleteCombatFile();
            return combatMgr;
        }

        private Corgi.GameLogic.CombatManager LoadCombat(string fileName)
        {
            Corgi.GameLogic.CombatManager combatMgr = null;

            try
            {
                if (CorgiFile.CanRead(fileName))
                {
                    combatMgr = CorgiFile.DeSerialize<Corgi.GameLogic.CombatManager>(fileName);
                    if (combatMgr != null)
                    {
                        combatMgr.OnDeserialized();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Error in LoadCombat() : " + e);
                combatMgr = null;
            }

            return combatMgr;
        }

        private void DeleteCombatFile()
        {
            // Each file is deleted only if it can be read, so a missing file is not an error here.
            if (CorgiFile.CanRead(UNFINISHED_DUNGEON_FILE))
            {
                CorgiFile.DeleteFile(UNFINISHED_DUNGEON_FILE);
            }

            if (CorgiFile.CanRead(UNFINISHED_DUNGEON_FILE_TEMP))
            {
                CorgiFile.DeleteFile(UNFINISHED_DUNGEON_FILE_TEMP);
            }
        }


        #endregion
    }
}
