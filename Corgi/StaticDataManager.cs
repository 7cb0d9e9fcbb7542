/*
 * Keeps the static data tables and per-language string tables in step with the server through two
 * flows that share the _DataStatus list. In each entry, rCheckSum holds the server's checksum and
 * checkSum holds the local one. The JSON flow, AsyncLoadNewData, asks for revisions and reads
 * cached compressed files from staticData/. It then requests only the sheets whose checksums
 * differ and passes everything through CorgiStaticData's preload buffer before FinishProcessNew
 * saves it. In the binary flow, AsyncCheckBinaryData merges the server and local headers into the
 * entries that the download and load coroutines then read, and AsyncLoadBinaryData deserializes
 * files after a SHA-1 check. The coroutines wait on flags that network callbacks set.
 */
namespace Corgi
{

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    using UnityEngine;

    public class StaticDataManager : Singleton<StaticDataManager>, ICorgiInit
    {
        /// <summary>
        /// Rewritten at nearly every step of the coroutines, including per-file counters, so it
        /// always reflects the step in progress.
        /// </summary>
        public string statusDesc = string.Empty;

		const string ENCRYPT_KEY = "ENCRYPT_KEY_PLACEHOLDER";
		/// <summary>
		/// These are relative folder prefixes. Binary files are written through
		/// CorgiFile.PathForDocumentsFile, and binDataInfo is the header JSON holding each binary
		/// file's name, checksum, url and isEncrypted flag.
		/// </summary>
		const string DATA_FILE_PATH = "staticData/";
		const string BIN_DATA_FILE_PATH = "binData/";
		const string BIN_DATA_FILE_NAME = "binDataInfo";
        private bool _isInit = false;
		/// <summary>
		/// Set to true by AsyncDataCheckNew or by a successful OnDataCheckBinaryCallback;
		/// AsyncLoadNewData and AsyncCheckBinaryData poll it frame by frame.
		/// </summary>
		private bool _isCheckData = false;
		private bool _isLoadCompleted = false;
        /// <summary>
        /// Assigned at the end of AsyncLoadBinaryData from the first entry in _DataStatus, and
        /// passed as the revision when LocalLoadJsonData saves string tables.
        /// </summary>
        private int _revision = 0;
		/// <summary>
		/// Set to true just before each DataCheckBinary request and cleared by its callback
		/// whatever the outcome, so the waiting loop in AsyncCheckBinaryData can resume.
		/// </summary>
		private bool _isRequestDataCheckBinary = false;

        public StaticDataManager()
        {
			_DataStatus	= new List<DataStatus>();
        }

        #region ICorgiInit 구현부.
		/// <summary>
		/// Used to split a cached data file into tokens; AsyncLoadNewData then picks fields out of
		/// that token list by fixed position.
		/// </summary>
		char[] delimiters = new char[] {',', '{', '}', ':', '"'};
		/// <summary>
		/// Built in Awake: every StaticDataType name, followed by one "lang_" name for each
		/// LangStringType in the current language.
		/// </summary>
		private string[] _DataTypes;

        private List<DataStatus> _DataStatus;
		public CorgiStaticDataCallback Callback = null;
		/// <summary>
		/// This is the callback that FinishProcessNew and AsyncLoadBinaryData invoke; it is set
		/// through SetCallback, whereas Load stores into the public Callback field.
		/// </summary>
		private CorgiStaticDataCallback _callback = null;

        public delegate void DelegateProgress(string i_msg, float fProgress);
        public event DelegateProgress EventProgress;

        /// <summary>
        /// Each string type gets the name "lang_" + type + "_" + language; for example, a
        /// LangStringType named X in language Y yields "lang_X_Y". _isInit becomes true only after
        /// _DataTypes is complete.
        /// </summary>
        void ICorgiInit.Awake()
        {
			List<string> dataTypeList = new List<string>();
			_DataTypes = Enum.GetNames(typeof(StaticDataType));
			foreach(string typeStr in _DataTypes)
			{
				dataTypeList.Add(typeStr);
			}

            LangType langType = DefaultLanguage.Lang;
			
			string[] langTypes = Enum.GetNames(typeof(LangStringType));
			foreach(string typeStr in langTypes)
			{
				string lang = "lang_";
				lang += typeStr;
				lang = lang + "_" + langType.ToString();
				dataTypeList.Add(lang);
			}
			_DataTypes = dataTypeList.ToArray();
			dataTypeList.Clear();
			dataTypeList = null;
			
            _isInit = true;

        }

        void ICorgiInit.Start()
        {

        }

        void ICorgiInit.Update()
        {

        }
        void ICorgiInit.Destroy()
        {

        }
        #endregion

        public bool IsLoadCompleted { get { return _isLoadCompleted; } }
        public int Revision { get { return _revision; } }

        /// <summary>
        /// Raises EventProgress only when there is at least one subscriber, so raising it with no
        /// handlers does nothing.
        /// </summary>
        private void OnEventProgress(string i_msg, float fProgress)
        {
            if (EventProgress != null)
            {
                EventProgress(i_msg, fProgress);
            }
        }

        /// <summary>
        /// Runs Awake and Start on the singleton when initialization has not happened yet. Returns
        /// false only when Instance is null; otherwise it returns true, including when the instance
        /// was already initialized.
        /// </summary>
        public bool CheckInstance()
        {
            if(_isInit == false)
            {
                ICorgiInit init = StaticDataManager.Instance;
				if(init != null)
				{
                    init.Awake();
                    init.Start();
				}
				else
				{
					return false;
				}
            }
			return true;
		}

        /// <summary>
        /// Normalizes the sheet name before storing the data. A non-language skill name keeps only
        /// its first underscore part, so "skill_x" becomes "skill". Language skill names need at
        /// least four underscore parts, and fewer throw when index 3 is read. For example,
        /// "lang_skillName_a_b" splits into lang, skillName, a and b, and becomes
        /// "lang_skillInfo_b".
        /// </summary>
        public bool LocalLoadJsonData(string dataName, string jsonData)
        {
            if(dataName.Contains("skill") == true)
            {
                if(dataName.Contains("lang") == false)
                {
                    string[] dataNames = dataName.Split('_');
                    dataName = dataNames[0];
                }
                else
                {
                    string[] dataNames = dataName.Split('_');
                    if( dataName.Contains("skillDesc") == true 
                        || dataName.Contains("skillName") == true)
                    {
                        dataName = string.Format("{0}_skillInfo_{1}", dataNames[0], dataNames[3]);
                    }
                    else if(dataName.Contains("skillScrollDesc") == true
                        || dataName.Contains("skillScrollName") == true)
                    {
                        dataName = string.Format("{0}_skillScrollInfo_{1}", dataNames[0], dataNames[3]);
                    }
                    else if(dataName.Contains("skillContinuousDesc") == true
                        || dataName.Contains("skillContinuousName") == true)
                    {
                        dataName = string.Format("{0}_skillContinuousInfo_{1}", dataNames[0], dataNames[3]);
                    }
                    else if(dataName.Contains("skillShortDesc") == true 
                        || dataName.Contains("skillShortName") == true)
                    {
                        dataName = string.Format("{0}_skillInfo_{1}", dataNames[0], dataNames[3]);
                    }
                    else
                    {
                        // Any other language skill sheet keeps its first, second and fourth parts
                        // and drops the third; for example, "lang_skillFoo_a_b" becomes
                        // "lang_skillFoo_b".
                        dataName = string.Format("{0}_{1}_{2}", dataNames[0], dataNames[1], dataNames[3]);
                    }
                    
                }
            }

            Dictionary<string, string> dataDic = new Dictionary<string, string>();

            dataDic.Add(dataName, jsonData);

            // The dictionary holds exactly one entry, so this loop runs once, for the rewritten
            // name.
            foreach(KeyValuePair<string, string> data in dataDic)
            {
                if(data.Key.Contains("lang_") == true)
                {
                    // Language skill tables are merged into the existing table under the rewritten
                    // name with ReplaceString. Every other language table is removed and saved
                    // again at the current Revision.
                    if(dataName.Contains("skill") == true)
                    {
                        JSONObject stringJson = new JSONObject(data.Value);
                        CorgiStaticStringData.Instance.ReplaceString(dataName, stringJson);
                    }
                    else
                    {
                        CorgiStaticStringData.Instance.RemoveString(data.Key);
                        JSONObject stringJson = new JSONObject(data.Value);
                        CorgiStaticStringData.Instance.SaveString(data.Key, StaticDataManager.Instance.Revision, stringJson);
                    }
                }
                else
                {
                    CorgiStaticData.Instance.LoadLocalJsonData(data, Revision);
                }
            }

            dataDic.Clear();

            return true;
        }

        /// <summary>
        /// This is the JSON flow. It requests DataCheck, waits for the revision list, and reads
        /// cached files into the preload buffer. It then fetches only the sheets still out of date,
        /// and finishes either here or in AsyncDataGetNew.
        /// </summary>
        public IEnumerator AsyncLoadNewData()
		{
			CorgiClient client = CorgiClient.Instance;
			this.statusDesc = GameDataString.GetString("LoginProcessDataCheck");
			yield return true;

            this.statusDesc = CorgiString.Format("Request a DataCheck protocol.");
			yield return 0;
			MonoCorgiClient.Create();
			MonoCorgiClient.instance.Request(new DataCheck(OnDataCheckNewCallback));
			// AsyncDataCheckNew sets this flag after it has merged the server revisions into
			// _DataStatus, and everything below relies on that merge.
			while(_isCheckData == false)
			{
				yield return 0;
			}

            bool hasFile = HasDataFile();
			if(hasFile == true)
			{
                List<FileInfo> fileList = CorgiFile.GetFileList(DATA_FILE_PATH);

				Dictionary<string, string> _DataBuffer = new Dictionary<string, string>();
				string[] splitJson = null;
                string dataName = null;
				string jsonString = null;
                
                int readFileNum = fileList.Count;
                int readIndex = 1;
                foreach(FileInfo fileInfo in fileList)
                {
                    if(fileInfo.FullName.Contains(".DS_Store"))
                    {
                        continue;
                    }

                    dataName = fileInfo.Name;
                    string lang = "_" + CorgiStaticStringData.Instance.LangTypeString;
                    // Files for other languages are skipped, so only the active language's string
                    // tables are buffered.
                    if(dataName.Contains("lang_") == true && dataName.Contains(lang) == false) 
                    {
                        continue;
                    }

                    this.statusDesc = CorgiString.Format("read Data... {0}/{1}", readIndex++, readFileNum);
                    jsonString = CorgiFile.ReadStringFromFile(DATA_FILE_PATH+fileInfo.Name);
					if(jsonString == null)
					{
						continue;
					}

					
					// Tokens are picked by position: the fourth is the revision, the eighth the
					// compressed payload and the tenth the checksum. Any delimiter character
					// before or inside these values would shift those positions.
					splitJson = jsonString.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

					int revision = int.Parse(splitJson[3]);
					string data = splitJson[7];
					string checksum = splitJson[9];

					string strUnZipData = Zipper.DecompressString(data);

					// Only the first file with a given name is kept; the payload has already been
					// decompressed by the time a duplicate is found and discarded.
					if(_DataBuffer.ContainsKey(dataName) == true)
					{
						continue;
					}
					_DataBuffer.Add(dataName, strUnZipData);

					// Records the cached file's checksum as the local checkSum, which
					// GetUnloadDataNewList compares with the server's rCheckSum.
					UpdateDataStatus(dataName, revision, checksum);

					data = null;
					System.GC.Collect();
                }

				int dataNum = _DataBuffer.Count;
				int processDataIndex = 1;
				foreach(KeyValuePair<string, string> keyValue in _DataBuffer)
				{
					this.statusDesc = CorgiString.Format("buffer Data... {0}/{1}", processDataIndex++, dataNum);
					yield return true;
					CorgiStaticData.Instance.AddPreLoadBuffer(keyValue);
				}
				_DataBuffer.Clear();
			}
			yield return 0;
			this.statusDesc = CorgiString.Format("check revision. previousLoaded : {0}", hasFile);
			yield return 0;
			// Only sheets whose server and local checksums differ are listed here, so a cached
			// file that is up to date costs no download.
			List<string> updateList = GetUnloadDataNewList();
			this.statusDesc = CorgiString.Format("{0} data need to be updated.", updateList.Count);
			yield return 0;
			
			// With updates pending, completion moves to OnDataGetCallbackNew and then
			// AsyncDataGetNew; otherwise FinishProcessNew runs directly on the buffered data.
			if(updateList.Count > 0)
			{
				CorgiClient zalveniaClient = CorgiClient.Instance;
				MonoCorgiClient.Create();
				MonoCorgiClient.instance.Request(new DataGetEncrypted(updateList, OnDataGetCallbackNew));
			}
			else
			{
				this.statusDesc = "Complete.";
				yield return 0;
				FinishProcessNew();
			}
		}

        /// <summary>
        /// Copies bundled binary files from StreamingAssets into the documents folder once. After
        /// the header file is copied, an empty marker file named after the header's creation-time
        /// ticks is written, and the next call returns early when that marker can be read.
        /// </summary>
        public IEnumerator AsyncCopyBinaryDataFromStreamingAssets()
        {
            Debug.Log("start CopyBinaryData");
            string strDataPath = Application.streamingAssetsPath + "/" + BIN_DATA_FILE_PATH;
            string strHeaderPath = strDataPath + BIN_DATA_FILE_NAME;

            // When the bundled folder cannot be read, the coroutine ends without copying anything.
            if(CorgiFile.CanRead(strDataPath) == false)
            {
                Debug.Log("skip CopyBinaryData");
                yield break;
            }

            FileInfo headerFileInfo = new FileInfo(strHeaderPath);
            if(headerFileInfo != null)
            {
                string fileTimePath = BIN_DATA_FILE_PATH + headerFileInfo.CreationTimeUtc.Ticks.ToString();

                if(CorgiFile.CanRead(fileTimePath) == true)
                {
                    Debug.Log("skip CopyBinaryData");
                    yield break;
                }
            }

            List<FileInfo> dataFileList = CorgiFile.GetFileList(strDataPath);

            foreach(FileInfo fileInfo in dataFileList)
            {
                // Unity .meta files are not data and are not copied.
                if(fileInfo.Name.Contains(".meta") == true)
                {
                    continue;
                }

                string strSrcPath = string.Format("{0}/{1}{2}", Application.streamingAssetsPath, BIN_DATA_FILE_PATH, fileInfo.Name);

                WWW wwwSrcData = new WWW(strSrcPath);

                // Each file is fetched through WWW and polled once per frame until the transfer
                // completes.
                while (wwwSrcData.isDone == false)
                {
                    yield return 0;
                }

                // Only a response without an error is written; a failed file is skipped silently
                // and the loop continues.
                if (string.IsNullOrEmpty(wwwSrcData.error) == true)
                {
                    string filePath = BIN_DATA_FILE_PATH + fileInfo.Name;
                    string downloadPath = CorgiFile.PathForDocumentsFile(filePath);
                    
                    using (Stream cs = System.IO.File.Open(downloadPath, System.IO.FileMode.Create))
                    {
                        cs.Write(wwwSrcData.bytes, 0, wwwSrcData.bytes.Length);
                        cs.Close();
                    }

                    // The marker is written only after the header itself has been copied, so an
                    // interrupted copy leaves no marker and the next run starts over.
                    if (fileInfo.Name.Equals(BIN_DATA_FILE_NAME) == true)
                    {
                        string fileTimePath = BIN_DATA_FILE_PATH + fileInfo.CreationTimeUtc.Ticks.ToString();
                        fileTimePath = CorgiFile.PathForDocumentsFile(fileTimePath);

                        CorgiFile.WriteStringToFile(string.Empty, fileTimePath);
                    }

                }

                wwwSrcData.Dispose();
                
            }

            Debug.Log("done CopyBinaryData");
            yield break;
        }

		/// <summary>
		/// Repeats DataCheckBinary until a response comes back OK, yielding a frame between
		/// attempts. The server header is merged first (isLocal false), and then the local
		/// binDataInfo (isLocal true), so both checksums end up on the same entries.
		/// </summary>
		public IEnumerator AsyncCheckBinaryData()
		{
			CorgiClient client = CorgiClient.Instance;
			this.statusDesc = GameDataString.GetString("LoginProcessDataCheck");
			yield return true;

            this.statusDesc = CorgiString.Format("Request a DataCheck protocol.");
			yield return 0;

            _isRequestDataCheckBinary = false;

            while (_isRequestDataCheckBinary == false)
            {
                // Setting the flag before the request means the inner loop waits until
                // OnDataCheckBinaryCallback clears it, whether the request succeeded or failed.
                _isRequestDataCheckBinary = true;
                MonoCorgiClient.Create();
                MonoCorgiClient.instance.Request(new DataCheckBinary(OnDataCheckBinaryCallback));

                while (_isRequestDataCheckBinary == true)
                {
                    yield return 0;
                }

                // A failed response leaves _isCheckData unchanged, so the outer loop sends the
                // request again.
                if (_isCheckData == true)
                {
                    break;
                }

                yield return 0;
            }
            
            
            string headerFile = BIN_DATA_FILE_PATH + BIN_DATA_FILE_NAME;

            // If no local header exists, the entries keep only the server checksum, and every file
            // counts as out of date.
            string headerStr = CorgiFile.ReadStringFromFile(headerFile);
            if (headerStr != null)
            {
                JSONObject headerObj = new JSONObject(headerStr);
                LoadHeader(headerObj, true);
            }

            while (_isCheckData == false)
            {
                yield return 0;
            }
		}

        /// <summary>
        /// Release and QA builds, or the FORCE_CDS_DOWNLOAD switch, rewrite the url. The new url is
        /// the CDN root with its folder name removed, followed by the last two path segments of the
        /// original; for example, ".../x/folder/file" becomes "&lt;base&gt;/folder/file".
        /// </summary>
        private string GetDownloadBinaryDataUrl(DataStatus dataStatus)
        {
            string url = dataStatus.url;
            bool forceCdsDownload = false;

            if (CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_RELEASE)
            {
                forceCdsDownload = true;
            }
            else if (CorgiVersion.GetVersionType() == CorgiVersion.eVersionType.E_QA)
            {
                forceCdsDownload = true;
            }

            if (ResourceHelper.FORCE_CDS_DOWNLOAD == true)
            {
                forceCdsDownload = true;
            }

            if (forceCdsDownload == true)
            {
                string strNewLocalBaseUrl = ResourceHelper.CDN_ROOT.Replace(ResourceHelper.CDN_ROOT_FOLDER, string.Empty);
                string[] splitUrl = url.Split('/');
                string strFolderName = splitUrl[splitUrl.Length - 2];
                string strFile = splitUrl[splitUrl.Length - 1];
                url = string.Format("{0}/{1}/{2}", strNewLocalBaseUrl, strFolderName, strFile);
            }

            return url;
        }

        /// <summary>
        /// Rebuilds the list on every read, so the count reflects the current _DataStatus state.
        /// </summary>
        public int DownloadFileCount { 
            get 
            { 
                List<DataStatus> updateList = GetUnloadBinaryDataList();
                return updateList.Count;
            }
        }
        /// <summary>
        /// Downloads each outdated or unencrypted entry into binData/ and reports progress. A
        /// failed or empty response leaves downloadIndex unchanged, so the same entry is requested
        /// again until it succeeds. The entry's isLoad and checksums are left untouched.
        /// </summary>
        public IEnumerator AsyncWWWDownloadBinaryData()
        {
            List<DataStatus> updateList = GetUnloadBinaryDataList();
            this.statusDesc = CorgiString.Format("{0} data need to be updated.", updateList.Count);
            OnEventProgress("Download data...", 0f);
            yield return 0;

            if (updateList.Count > 0)
            {
                int nTotal = updateList.Count;
                int nProgress = 0;
                float loadingRatio = 0f;

                int downloadIndex = 0;
                while (downloadIndex < updateList.Count)
                {
                    DataStatus dataStatus = updateList[downloadIndex];
                    // Entries that are unused, already loaded or missing a url are stepped over
                    // without counting toward progress.
                    if (dataStatus == null || dataStatus.isUsed == false || dataStatus.isLoad == true || dataStatus.url == null)
                    {
                        ++downloadIndex;
                        continue;
                    }

                    

                    string data_url = GetDownloadBinaryDataUrl(dataStatus);
                    WWW downloadWWW = new WWW(data_url);
                    yield return downloadWWW;

                    if (downloadWWW.error != null || downloadWWW.size == 0)
                    {
                        continue;
                    }

                    ++downloadIndex;

                    nProgress++;
                    // Progress counts successful downloads against the full list size; for
                    // example, the third success out of 12 entries reports 0.25.
                    loadingRatio = nProgress / (float)nTotal;
                    OnEventProgress("Download data...", loadingRatio);

                    //다운로드 처리.
                    string filePath = BIN_DATA_FILE_PATH + dataStatus.name;
                    string downloadPath = CorgiFile.PathForDocumentsFile(filePath);

                    using (Stream cs = System.IO.File.Open(downloadPath, System.IO.FileMode.Create))
                    {
                        cs.Write(downloadWWW.bytes, 0, downloadWWW.bytes.Length);
                        cs.Close();
                    }

                    downloadWWW.Dispose();
                }
            }
        }

        /// <summary>
        /// Walks every used entry and downloads the file when it cannot be read locally. It then
        /// checks the checksum and deserializes the file. The header is saved only when every
        /// deserialization succeeded. It finishes by notifying CorgiStaticData and the callback.
        /// </summary>
        public IEnumerator AsyncLoadBinaryData()
        {
            #region LOAD BINARY DATA BEGIN
            bool isAllDeserializeBinaryData = true;
            // The language suffix is built from the lowercased Lang value; string tables whose
            // names lack this suffix are skipped.
            string currentLang = "_" + CorgiStaticStringData.Instance.Lang.ToString().ToLower();

            int loadIndex = 0;
            foreach (DataStatus status in _DataStatus)
            {
                if (status == null || status.isUsed == false)
                {
                    continue;
                }

                if (status.name.IndexOf("lang_") > -1 && status.name.IndexOf(currentLang) < 0)
                {
                    // Skipped language tables still advance loadIndex, so the progress ratio stays
                    // relative to the whole _DataStatus count.
                    loadIndex++;
                    continue;
                }

                string localFilePath = BIN_DATA_FILE_PATH + status.name;

                if (CorgiFile.CanRead(localFilePath) == false)
                {
                    //다운로드 처리.
                    this.statusDesc = "Download data... " + status.name;
                    string data_url = GetDownloadBinaryDataUrl(status);
                    WWW downloadWWW = new WWW(data_url);
                    yield return downloadWWW;

                    // A failed download skips the entry without deserializing it and without
                    // marking it as loaded.
                    if (downloadWWW.error != null || downloadWWW.size == 0)
                    {
                        continue;
                    }

                    string filePath = BIN_DATA_FILE_PATH + status.name;
                    string downloadPath = CorgiFile.PathForDocumentsFile(filePath);

                    using (Stream cs = System.IO.File.Open(downloadPath, System.IO.FileMode.Create))
                    {
                        cs.Write(downloadWWW.bytes, 0, downloadWWW.bytes.Length);
                        cs.Close();
                    }

                    downloadWWW.Dispose();
                }

                bool isOk = DeserializeBinaryData(status);
                if (isOk == false)
                {
                    isAllDeserializeBinaryData = false;
                }

                // Marked as loaded even when deserialization failed; the failure shows up only in
                // isAllDeserializeBinaryData.
                status.isLoad = true;

                // The post-increment shows the count before this entry, while the progress uses
                // the count after it; the first entry shows "0/N" and reports 1/N.
                this.statusDesc = CorgiString.Format("load data... <{0}/{1}>", loadIndex++, _DataStatus.Count);

                float fProgress = (float)loadIndex / (float)_DataStatus.Count;
                OnEventProgress("Loading Sheet", fProgress);

                // Yields only on every fifth entry, which spreads the loading over frames without
                // pausing after each file.
                if (loadIndex % 5 == 0)
                {
                    yield return 0;
                }
            }

            if (isAllDeserializeBinaryData == true)
            {
                // Writes the header only after a fully successful pass, so a failed file is still
                // treated as outdated on the next launch.
                SaveHeader();
            }

            #endregion LOAD BINARY DATA END

            this.statusDesc = "Complete.";
            yield return 0;
			
			
			CorgiStaticData.Instance.FinishProcessBinary();

			if(_callback != null)
            {
				_callback();
            }

            // The revision is taken from the first entry only; when the list is empty, _revision
            // keeps its previous value.
            foreach (DataStatus dataStatus in _DataStatus)
			{
				_revision = dataStatus.revision;
				break;
			}
			_isLoadCompleted = true;
            yield return 0;
        }

		/// <summary>
		/// Network callback for DataGetEncrypted; the processing runs as a coroutine so that it can
		/// yield between sheets.
		/// </summary>
		public void OnDataGetCallbackNew(CorgiRequest req)
		{
			statusDesc = "Receieve a DataGet Callback.";
			StaticCoroutine.DoCoroutine(AsyncDataGetNew(req));
		}

		public void SetCallback(CorgiStaticDataCallback callback)
		{
			_callback = callback;
		}

		/// <summary>
		/// Handles the downloaded sheets. For each new name it decompresses the payload, updates
		/// the status with the server checksum, and writes the raw JSON to staticData/ for the next
		/// launch. It then fills the preload buffer and finishes.
		/// </summary>
		private IEnumerator AsyncDataGetNew(CorgiRequest req)
		{
			JSONObject json = req.Response;
			List<JSONObject> dataList = CorgiJson.ParseArray(json["result"], "staticData");

			
			Dictionary<string, string> _DataBuffer = new Dictionary<string, string>();
			int dataNum = dataList.Count;
			int processDataIndex = 1;
			foreach(JSONObject data in dataList)
			{
				string dataName = CorgiJson.ParseString(data, "name");
				int revision = CorgiJson.ParseInt(data, "revision");
				string checkSum = CorgiJson.ParseString(data, "checkSum");

				this.statusDesc = CorgiString.Format("Process Data... {0}/{1}", processDataIndex++, dataNum);
				yield return true;

				string strZipData = CorgiJson.ParseString(data, "data");
				string strUnZipData = Zipper.DecompressString(strZipData);

				// Duplicate names in the response are ignored after the first, so they are neither
				// saved nor buffered.
				if(_DataBuffer.ContainsKey(dataName) == false)
				{
					_DataBuffer.Add(dataName, strUnZipData);

					UpdateDataStatus(dataName, revision, checkSum);

					strZipData = null;
					System.GC.Collect();
					
					// The whole response object is written, which keeps the field order that
					// AsyncLoadNewData reads back by token position.
					SaveDataToFile(data);
					yield return true;
				}
			}
			dataList.Clear();
			dataList = null;

			this.statusDesc = GameDataString.GetString("LoginProcessDataCheck");

			
			dataNum = _DataBuffer.Count;
			processDataIndex = 0;
			foreach(KeyValuePair<string, string> keyValue in _DataBuffer)
			{
				this.statusDesc = CorgiString.Format("buffer Data... {0}/{1}", ++processDataIndex, dataNum);
				yield return true;
				CorgiStaticData.Instance.AddPreLoadBuffer(keyValue);
			}
			_DataBuffer.Clear();
			FinishProcessNew();
			yield return null;
		}
		
		/// <summary>
		/// Returns true only when every entry is marked loaded, whatever its language or isUsed
		/// state.
		/// </summary>
		private bool CheckDataLoad()
        {
            List<string> updateList = GetUnloadDataList();

            if (updateList.Count > 0)
            {
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Saves every used entry that has a preload buffer, then marks it loaded. isLoad must be
		/// set after SaveDataNew, because SaveDataNew calls UpdateDataStatus, which resets isLoad
		/// to false.
		/// </summary>
		private void FinishProcessNew()
		{
			_isLoadCompleted = true;
			// Entries without buffered JSON are skipped and remain unloaded.
			foreach(DataStatus data in _DataStatus)
			{
				if(data == null)
				{
					continue;
				}
				
				if(data.isUsed == false)
				{
					continue;
				}
				
				JSONObject json = CorgiStaticData.Instance.GetPreLoadBuffer(data);
				if(json == null)
				{
					continue;
				}
				SaveDataNew(data, json);
				data.isLoad = true;
			}
			CorgiStaticData.Instance.FinishProcessNew(_DataStatus);

			if(_callback != null)
            {
				_callback();
            }
		}

		protected void SaveDataToFile(JSONObject data)
		{
            string dataName = CorgiJson.ParseString(data, "name");
			// The file name is the sheet name with no extension, which matches the dataName that
			// AsyncLoadNewData takes from fileInfo.Name.
			CorgiFile.WriteStringToFile(data.print(), DATA_FILE_PATH + dataName);
		}
		
		private void SaveDataNew(DataStatus dataStatus, JSONObject dataObj)
		{
			string dataName 	= dataStatus.name;
			int revision 		= dataStatus.revision;
			string checkSum 	= dataStatus.rCheckSum;
			
			// The two checks are independent: a name that is a StaticDataType goes to the spec
			// tables, and any name containing "lang_" goes to the string tables.
			if(Enum.IsDefined(typeof(StaticDataType), dataName) == true)
			{
				CorgiStaticData.Instance.GetOrig().SaveSpec(dataName, revision, dataObj);
			}
			if(dataName.IndexOf("lang_") > -1)
			{
				CorgiStaticStringData.Instance.SaveString(dataName, revision, dataObj);
			}
			
			// Copies the server checksum into the local checkSum, so GetUnloadDataNewList no
			// longer lists this sheet.
			UpdateDataStatus(dataName, revision, checkSum);
			
			dataObj.Clear();
			dataObj = null;
		}

        /// <summary>
        /// Returns false without opening the file when the file's SHA-1 differs from the server
        /// checksum. Otherwise it streams the file to the matching deserializer. A name that is
        /// neither a StaticDataType nor a "lang_" table is opened and closed, and still returns
        /// true.
        /// </summary>
        private bool DeserializeBinaryData(DataStatus dataStatus)
        {
            string dataName		= dataStatus.name;
            int revision 		= dataStatus.revision;
            string checkSum 	= dataStatus.rCheckSum;

            string pathForDocuments = CorgiFile.PathForDocuments(BIN_DATA_FILE_PATH);
            string filename = dataName;
            string listPath = pathForDocuments + "/" + filename;

            string calcChecksum = CorgiSha1.ComputeSha1(BIN_DATA_FILE_PATH + "/", filename);

            if (checkSum.Equals(calcChecksum) == false)
            {
                return false;
            }

            string key = CorgiAES.GetKey();

            try
            {
                using (Stream cs = System.IO.File.Open(listPath, System.IO.FileMode.Open))
                {
                    if (Enum.IsDefined(typeof(StaticDataType), dataName) == true)
                    {
                        CorgiStaticData.Instance.Deserialize(cs, filename);
                    }
                    else if (dataName.IndexOf("lang_") > -1)
                    {
                        CorgiStaticStringData.Instance.Deserialize(cs, filename);
                    }
                    cs.Close();
                }
            }
            catch (IOException ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }

            return true;
        }
		
		public void OnDataCheckNewCallback(CorgiRequest req)
		{
			StaticCoroutine.DoCoroutine(AsyncDataCheckNew(req));
		}

        /// <summary>
        /// Clears the request flag first, so AsyncCheckBinaryData's wait ends even when the
        /// response failed.
        /// </summary>
        public void OnDataCheckBinaryCallback(CorgiRequest req)
        {
            _isRequestDataCheckBinary = false;

            if (req.IsOk == false)
            {
                return;
            }

            statusDesc = "Receieve a DataCheck Binary Callback.";
            JSONObject dataObj = req.Response["result"];
            // The server header fills rCheckSum, url and isUsed; _isCheckData becomes true only
            // after that merge.
            LoadHeader(dataObj["binaryInfo"], false);
            _isCheckData = true;
        }

		
		/// <summary>
		/// Merges the server revision list into _DataStatus for every data type in the current
		/// language. The values come from the entry keyed by name, so each non-null element in the
		/// list repeats the same assignment.
		/// </summary>
		private IEnumerator AsyncDataCheckNew(CorgiRequest req)
		{
			this.statusDesc = "Receieve a DataCheck Callback.";
			yield return 0;
			JSONObject jsonObj = req.Response["result"];
			string lang			= "_" + CorgiStaticStringData.Instance.LangTypeString;
			foreach(string name in _DataTypes)
			{
				if(name.Contains("lang_") == true && name.Contains(lang) == false) 
				{
					continue;
				}
				this.statusDesc = CorgiString.Format("Data Checking <{0}>.", name);
				yield return 0;
				foreach(JSONObject sheetObj in jsonObj["revisions"].list)
				{
					if(sheetObj == null || sheetObj.type == JSONObject.Type.NULL)
                    {
                        continue;
                    }
					int revision = CorgiJson.ParseInt(jsonObj["revisions"][name], "revision");
					string checkSum = CorgiJson.ParseString(jsonObj["revisions"][name], "checkSum");

					DataStatus ds = null;
					foreach(DataStatus item in _DataStatus)
					{
						if(item.name == name)
						{
							ds = item;
							break;
						}
					}
					// A new entry keeps the server revision, while an existing one is set to -1;
					// both are marked used and unloaded, with the server checksum stored in
					// rCheckSum.
					if(ds == null)
					{
						ds = new DataStatus(name);
						ds.revision = revision;
						ds.isLoad = false;
                        ds.isUsed = true;
                        ds.rCheckSum = checkSum;
						_DataStatus.Add(ds);
					}
					else
					{
						ds.revision = -1;	// load시 revision체크할 때 사용함. 바뀌었는지 체크하려고.
						ds.isLoad 	= false;
						ds.isUsed 	= true;
						ds.rCheckSum = checkSum;
					}
				}
			}
			// Releases the wait in AsyncLoadNewData.
			_isCheckData = true;
			yield return true;
		}

		public void Load(CorgiStaticDataCallback callback)
		{
            this.Callback = callback;
		}

		// 데이터 파일이 있는지 체크한다.
		public bool HasDataFile()
		{
            // An empty staticData/ folder means no JSON cache, so AsyncLoadNewData skips reading
            // local files.
            List<FileInfo> list = CorgiFile.GetFileList(DATA_FILE_PATH);
            if (list.Count == 0)
            {
                return false;
            }
            return true;
		}

        public bool HasBinaryDataFile()
        {
            // Only the header file is checked, not the individual binary files it lists.
            string headerFile = CorgiFile.PathForDocumentsFile(BIN_DATA_FILE_PATH + BIN_DATA_FILE_NAME);
            return CorgiFile.CanRead(headerFile);
        }
		
		private void ClearSpec(string name)
		{
			CorgiStaticData.Instance.ClearSpec(name);
		}
		
		/// <summary>
		/// Applies a repeating-key XOR to the buffer and decodes the result as UTF-8. With a 5-byte
		/// buffer and a 2-byte key, the key indices used are 0, 1, 0, 1, 0.
		/// </summary>
		private string SimpleEncrypt(byte[] buffer, string key)
		{
			Encoding enc = Encoding.GetEncoding("utf-8");
			byte[] keyBytes = enc.GetBytes(key);

            byte[] xorBytes = new byte[buffer.Length];
			
			int xorIndex = 0, i = 0;
			for(i = 0; i < buffer.Length; i ++)
			{
				xorBytes[i] = (byte)(buffer[i] ^ keyBytes[xorIndex ++]);
                if (xorIndex >= keyBytes.Length)
                {
                    xorIndex = 0;
                }
			}
			
			string strRes = enc.GetString(xorBytes);
			return strRes;
		}

        /// <summary>
        /// Looks up the entry by name with a linear search. It sets the revision and the local
        /// checkSum and marks the entry unloaded, leaving rCheckSum and isUsed untouched. An
        /// unknown name is appended as a new entry.
        /// </summary>
        private void UpdateDataStatus(string name, int revision, string checkSum)
        {
            int i = 0;
            int j = _DataStatus.Count;

            for (i = 0; i < j; ++i)
            {
                if (name == _DataStatus[i].name)
                {
                    _DataStatus[i].revision = revision;
                    _DataStatus[i].checkSum = checkSum;
                    _DataStatus[i].isLoad = false;
                    return;
                }
            }

            DataStatus nd = new DataStatus(name);
            nd.revision = revision;
            nd.checkSum = checkSum;
            nd.isLoad = false;
            _DataStatus.Add(nd);
        }
		
		/// <summary>
		/// Lists entries in the current language that are used, not loaded, and whose server and
		/// local checksums differ; matching checksums keep a sheet off the list.
		/// </summary>
		private List<string> GetUnloadDataNewList()
		{
			List<string> retList = new List<string>();

			string lang			= "_" + CorgiStaticStringData.Instance.LangTypeString;
			
            foreach (DataStatus status in _DataStatus)
            {
				if(status.name.Contains("lang_") == true && status.name.Contains(lang) == false) 
				{
					continue;
				}

                if(status.isLoad == false && status.isUsed == true && status.rCheckSum != status.checkSum)
                {
                    retList.Add(status.name);
                }
            }

			return retList;
		}

        /// <summary>
        /// Merges a header list into _DataStatus. Local headers set checkSum, isEncrypted and
        /// localUrl. Server headers set rCheckSum and url and mark the entry used. Every touched
        /// entry is marked unloaded.
        /// </summary>
        private void LoadHeader(JSONObject headerObj, bool isLocal)
        {
            foreach (JSONObject elem in headerObj.list)
            {
                bool isExist = false;

                string dataName = CorgiJson.ParseString(elem, "name");
                string checkSumName = CorgiJson.ParseString(elem, "checkSum");
                string url = CorgiJson.ParseString(elem, "url");
                bool isEncrypted = false;

                if (CorgiJson.IsValid(elem, "isEncrypted") == true)
                {
                    isEncrypted = CorgiJson.ParseBool(elem, "isEncrypted");
                }

                int i = 0;
                int j = _DataStatus.Count;
                
                for (i = 0; i < j; i++)
                {
                    if (dataName == _DataStatus[i].name)
                    {
                        if (isLocal == true)
                        {
                            _DataStatus[i].checkSum = checkSumName;
                            _DataStatus[i].isEncrypted = isEncrypted;
                            _DataStatus[i].localUrl = url;
                        }
                        else
                        {
                            _DataStatus[i].rCheckSum = checkSumName;
                            _DataStatus[i].SetUrl(url);
                            _DataStatus[i].isUsed = true;
                        }
                        _DataStatus[i].isLoad = false;

                        string filePath = BIN_DATA_FILE_PATH + _DataStatus[i].name;
                        if (CorgiFile.CanRead(filePath) == true)
                        {
                            isExist = true;
                        }
                        break;
                    }
                }

                // When the matched entry's file is readable, processing of this element ends here;
                // otherwise execution goes on to append a new DataStatus.
                if (isExist == true)
                {
                    continue;
                }
                

                DataStatus nd = new DataStatus(dataName);

                if (isLocal == true)
                {
                    nd.checkSum = checkSumName;
                    nd.isEncrypted = isEncrypted;
                }
                else
                {
                    nd.rCheckSum = checkSumName;
                    nd.isUsed = true;
                }
                nd.SetUrl(url);
                nd.isLoad = false;
                _DataStatus.Add(nd);
            }
            
        }

        /// <summary>
        /// Writes the server checksum as "checkSum" for every entry and always marks the entry as
        /// encrypted. When AsyncCheckBinaryData reads this file back as the local header, the two
        /// checksums match, so GetUnloadBinaryDataList leaves these entries out.
        /// </summary>
        private void SaveHeader()
        {
            JSONObject jsonData = new JSONObject();

            foreach (DataStatus item in _DataStatus)
            {
                JSONObject elem = new JSONObject();
                elem.AddField("name", item.name);
                elem.AddField("checkSum", item.rCheckSum);
                elem.AddField("url", item.url);
                elem.AddField("isEncrypted", true);
                jsonData.Add(elem);
            }

            string headerFile = CorgiFile.PathForDocumentsFile(BIN_DATA_FILE_PATH + BIN_DATA_FILE_NAME);
            CorgiFile.WriteStringToFile(jsonData.print(), headerFile);
        }
		
		/// <summary>
		/// Includes every unloaded entry, whether or not it is used or in the current language.
		/// </summary>
		private List<string> GetUnloadDataList()
		{
			List<string> list = new List<string>();
			foreach(DataStatus item in _DataStatus)
			{
				if(item.isLoad == false)
				{
					list.Add(item.name);
				}
			}
			
			return list;
		}

        private List<DataStatus> GetUnloadBinaryDataList()
        {
            List<DataStatus> list = new List<DataStatus>();
            foreach (DataStatus item in _DataStatus)
            {
                // The && operators bind tighter than ||, so an entry is listed when it is
                // unloaded, used and outdated, or whenever isEncrypted is false. For example, a
                // loaded entry with matching checksums but isEncrypted false is still listed.
                if (item.isLoad == false && item.isUsed == true && item.rCheckSum != item.checkSum || item.isEncrypted == false)
                {
                    list.Add(item);
                }
            }

            return list;
        }
		
		
    }
}
