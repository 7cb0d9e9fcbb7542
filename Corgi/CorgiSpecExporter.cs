/*
 * Pulls the game's static spec data from a server, turns it into local binary files, pushes those
 * files back to the server, and can reload them locally. Export runs GetZipData, which downloads
 * an encrypted, gzipped JSON bundle, decrypts and unzips it, and hands each sheet to the shared
 * static-data or string-data store to serialize under BASE_RESULT_PATH. Only when that ends in
 * CONVERT_FINISHED does SendData upload the serialized files with SHA-1 checksums. GetData is
 * another source that reads plain JSON by POST. The static _sheetList carries the names of written
 * sheets from the fetch step to SendData, which clears it, and _exportState records how far the
 * last step got, so the steps must run in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using Corgi.Spec;
using System;
using Corgi.UI;
using Debug = UnityEngine.Debug;

namespace Corgi
{
    public class CorgiSpecExporter
    {
        private const string ENCRYPT_KEY = "REPLACE_WITH_ENCRYPT_KEY";

        /// <summary>
        /// Static, so constructing any instance replaces the stores used by every instance; Import,
        /// GetZipData and GetData all read and write through these.
        /// </summary>
        private static CorgiStaticDataOrig _Data;
        private static CorgiStaticStringData _strData;

        /// <summary>
        /// Each step overwrites this, and Export reads it after GetZipData (needs CONVERT_FINISHED)
        /// and after SendData (needs UPLOAD_FINISHED) to decide what to do next.
        /// </summary>
        ExportState _exportState = ExportState.READY;

        /// <summary>
        /// Values follow the pipeline: each fetch, convert or upload step sets its FINISHED or
        /// FAILURE value, and MAX is never assigned by the code here.
        /// </summary>
        enum ExportState
        {
            READY,
            DOWNLOAD_FINISHED,
            DOWNLOAD_FAILURE,
            CONVERT_FINISHED,
            CONVERT_FAILURE,
            UPLOAD_FINISHED,
            UPLOAD_FAILURE,
            MAX
        }

        public CorgiSpecExporter(CorgiStaticDataOrig data, CorgiStaticStringData strData)
        {
            _Data = data;
            _strData = strData;
            _exportState = ExportState.READY;
        }

       

        /// <summary>
        /// Relative folder used by CorgiFile.PathForDocuments when serializing, by CorgiSha1 for
        /// checksums and by HttpForm as the upload folder, so the files written here are the ones
        /// checksummed and attached later.
        /// </summary>
        private static string BASE_RESULT_PATH = "binData/";
        /// <summary>
        /// Sheet names written by the last fetch; SendData clears it only when no exception is
        /// thrown, so names from an aborted run stay and can appear twice in the next upload.
        /// </summary>
        private static List<string> _sheetList = new List<string>();

        public void Export()
        {
            // The lock spans the whole run; GetZipData and SendData catch their own failures, so
            // the normal path reaches the unlock at the end.
            GamePhaseManager.Instance.ExportLocked = true;

            var sw = new Stopwatch();
            sw.Start();

            DebugUtils.LogForce("server ip : " + CorgiClient.Instance.CurrServerAddress);

            // Reset so a state left from a previous run can't be read as this run's result.
            _exportState = ExportState.READY;

            // step 1. get Zipped String data from server
            GetZipData(CorgiClient.Instance.CurrServerAddress);

            // step 2. if data could be parsed, publish binary data to server
			if (_exportState == ExportState.CONVERT_FINISHED)
            {
				// Upload runs only when download and conversion both succeeded; a DOWNLOAD_FAILURE
				// or CONVERT_FAILURE falls to the else branch after GetZipData has already shown
				// its own error dialog.
				SendData(CorgiClient.Instance.CurrServerAddress);
            }
			else
			{
				Debug.LogError ("Cannot retrieve game data from server");
			}

            if (_exportState == ExportState.UPLOAD_FINISHED)
            {
				// Only success gets a dialog here, showing the text UPLOAD_FINISHED; SendData
				// already reported any failure.
				GamePhaseManager.Instance.ShowOKOnlyDialog(""+_exportState);
            }
            sw.Stop();
            DebugUtils.LogForce(sw.Elapsed);

            GamePhaseManager.Instance.ExportLocked = false;
        }


        /// <summary>
        /// Same pipeline as Export() but against the given address, without logging it;
        /// _exportState is not reset first, which doesn't change the outcome because GetZipData
        /// sets it before returning.
        /// </summary>
        public void Export(string serverIp)
        {
            GamePhaseManager.Instance.ExportLocked = true;

            var sw = new Stopwatch();
            sw.Start();

            // step 1. get Zipped String data from server
            GetZipData(serverIp);

            // step 2. if data could be parsed, publish binary data to server
			if (_exportState == ExportState.CONVERT_FINISHED)
            {
				SendData(serverIp);
            }
			else
			{
				Debug.LogError("Cannot retrieve game data from server");
			}

			if (_exportState == ExportState.UPLOAD_FINISHED)
            {
				GamePhaseManager.Instance.ShowOKOnlyDialog(""+_exportState);
            }
            sw.Stop();

            DebugUtils.LogForce(sw.Elapsed);

            GamePhaseManager.Instance.ExportLocked = false;
        }

        public void Import()
        {
            var sw = new Stopwatch();
            sw.Start();
            // Every file whose name exactly matches a StaticDataType member goes to the static
            // store, any name containing lang_ goes to the string store, and other files are
            // ignored; the exact match is checked first.
            var list = CorgiFile.GetFileList(BASE_RESULT_PATH);
            foreach (var file in list)
            {
                var name = file.Name;

                if (Enum.IsDefined(typeof(StaticDataType), name))
                {
                    _Data.Deserialize(CorgiFile.PathForDocuments(BASE_RESULT_PATH), file.Name);
                }
                else if (name.IndexOf("lang_") > -1)
                {
                    _strData.Deserialize(CorgiFile.PathForDocuments(BASE_RESULT_PATH), file.Name);
                }
            }

            sw.Stop();

            DebugUtils.LogForce(sw.Elapsed);
        }


        /// <summary>
        /// Reads decompressed bytes in 4096-byte pieces until Read returns 0, collecting them in a
        /// growing MemoryStream because the unpacked size isn't known in advance; input that isn't
        /// valid gzip throws, which GetZipData's catch reports as DOWNLOAD_FAILURE.
        /// </summary>
        private static byte[] DecompressGZip(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                using (var gzStream =
                    new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress))
                {
                    var buffer = 0;
                    var tmpBuffer = new byte[4096];

                    using (var ms = new MemoryStream())
                    {
                        while ((buffer = gzStream.Read(tmpBuffer, 0, 4096)) > 0)
                        {
                            ms.Write(tmpBuffer, 0, buffer);
                        }

                        return ms.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Rijndael with a 128-bit block is AES; KeySize 256 means the UTF-8 bytes of key must be
        /// exactly 32 long, or setting Key throws. The IV is a fixed 16-byte string. Only the first
        /// bufferLength bytes are decrypted, and TransformFinalBlock strips PKCS7 padding, throwing
        /// if it doesn't check out.
        /// </summary>
        private static byte[] DecryptAES256(byte[] encryptedBuffer, int bufferLength, string key)
        {
            var cypher = new RijndaelManaged();
            cypher.KeySize = 256;
            cypher.BlockSize = 128;
            cypher.Mode = CipherMode.CBC;
            cypher.Padding = PaddingMode.PKCS7;

            cypher.Key = System.Text.Encoding.UTF8.GetBytes(key);
            cypher.IV = System.Text.Encoding.UTF8.GetBytes("REPLACE_16B_IV00");

            var decryptor = cypher.CreateDecryptor();

            byte[] decryptBuffer = decryptor.TransformFinalBlock(encryptedBuffer, 0, bufferLength);
            return decryptBuffer;
        }

        public void GetZipData(string serverAddress)
        {
            Debug.Log("Connection Limit : " + ServicePointManager.DefaultConnectionLimit);
            Debug.Log("GetZipData From : " + serverAddress);
            Debug.LogWarning("Download Start : " + DateTime.Now);

            // The address is joined without a separator, so serverAddress is expected to end with
            // one.
            var url = serverAddress + "binary.gz";
            var req = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse res = null;

            // Both are in milliseconds: ten seconds to get the response and ten seconds for any
            // single stream read.
            req.Timeout = 10000;
            req.ReadWriteTimeout = 10000;

            req.Method = "GET";

            req.Proxy = null;
            req.ContentType = "application/octet-stream";

            // @SEE http://msdn.microsoft.com/en-us/library/a09793yb(v=vs.71).aspx

            string buffer = null;

            try
            {
                using (res = (HttpWebResponse)req.GetResponse())
                {
                    var fileSize = 0;
                    int readSize = 0;

                    // The body is copied 1024 bytes at a time into ms until Read returns 0, so the
                    // whole encrypted payload is in memory before decryption.
                    var chunk = new byte[1024];
                    var ms = new MemoryStream();

                    using (Stream stream = res.GetResponseStream())
                    {
                        int readSizePerStep = stream.Read(chunk, 0, chunk.Length);
                        while (readSizePerStep > 0)
                        {
                            ms.Write(chunk, 0, readSizePerStep);
                            readSize += readSizePerStep;

                            readSizePerStep = stream.Read(chunk, 0, chunk.Length);
                        }
                        fileSize = readSize;

                        Debug.LogWarning("Download file size : " + fileSize + "bytes");

                        // 16의 배수로 만들기 위해 부족한 부분은 16byte의 byte배열을 만들어 채워줌
                        int paddingSize = readSize % 16;
                        // Example: a 1000-byte download gives 1000 % 16 = 8, so 16 - 8 = 8 zero
                        // bytes are appended and fileSize becomes 1008; a length already divisible
                        // by 16 is left as is.
                        if (paddingSize > 0)
                        {
                            var padding = new byte[32];
                            for (var i = 0; i < 16; i++)
                            {
                                padding[i] = 0;
                            }

                            ms.Write(padding, 0, 16 - paddingSize);
                            fileSize += 16 - paddingSize;
                        }

                        // Zip한 다음 Encrypt 한 것을 복호화하고 Unzip함
                        var encryptedBuffer = ms.ToArray();

                        stream.Close();

                        // fileSize now equals encryptedBuffer.Length, so the whole padded buffer
                        // is decrypted; the result is gzip data, unzipped next and read as UTF-8
                        // JSON text.
                        byte[] decryptedBuffer = DecryptAES256(encryptedBuffer, fileSize, "REPLACE_WITH_32_BYTE_AES_KEY_000");
                        byte[] unzippedBuffer = DecompressGZip(decryptedBuffer);
                        buffer = System.Text.Encoding.UTF8.GetString(unzippedBuffer);

                        // Reached only after decrypt, unzip and decoding all succeed; an exception
                        // in any of them goes to the catch and leaves DOWNLOAD_FAILURE.
                        _exportState = ExportState.DOWNLOAD_FINISHED;
                        Debug.Log("Decoded string size : " + buffer.Length + " bytes");
                    }
                }
            }
            catch (Exception e)
            {
                _exportState = ExportState.DOWNLOAD_FAILURE;
                Debug.LogError("Time : " + DateTime.Now);
                Debug.LogError("Exception : " + e);
                Debug.LogError("Exc msg : " + e.Message);
                Debug.LogError("Download Failed : " + url);
                GamePhaseManager.Instance.ShowOKOnlyDialog(_exportState + " / " + e.Message);
            }
            finally
            {
                // res is assigned inside the using, so it is non-null here whenever a response
                // arrived; Abort runs even when GetResponse threw.
                if (res != null)
                {
                    res.Close();
                }
                req.Abort();
            }


            // step 2. ReadData
            if (_exportState != ExportState.DOWNLOAD_FINISHED)
            {
                Debug.LogWarning("Download process is stopped.");
                return;
            }

            // Holds the stage in progress so the catch can log which sheet and step failed.
            string log = null;
            try
            {
                // Any exception while parsing or saving a sheet ends the whole conversion as
                // CONVERT_FAILURE, with earlier sheets already serialized and listed in
                // _sheetList.
                JSONObject root = new JSONObject(buffer);
                JSONObject sheetArray = CorgiJson.ParseObject(root, "staticData");
                Debug.Log("download sheet count :" + sheetArray.list.Count);
                for (int i = 0; i < sheetArray.list.Count; ++i)
                {
                    var sheetObj = sheetArray.list[i];
                    var sheetName = CorgiJson.ParseString(sheetObj, "name");

                    JSONObject dataArray = CorgiJson.ParseObject(sheetObj, "data");
                    // Static sheets are saved and then serialized to their own file only if the
                    // store now holds that key; lang_ sheets are listed when SaveString returns
                    // true but written together after the loop.
                    if (Enum.IsDefined(typeof(StaticDataType), sheetName) == true)
                    {
                        log = "static_saveSpec : " + sheetName;
                        _Data.SaveSpec(sheetName, 0, dataArray);
                        if (_Data.ContainsKey(sheetName))
                        {
                            log = "static_Serialize : " + sheetName;
                            _Data.Serialize(CorgiFile.PathForDocuments(BASE_RESULT_PATH), sheetName);
                            _sheetList.Add(sheetName);
                        }
                    }
                    else if (sheetName.IndexOf("lang_") > -1)
                    {
                        log = "lang : " + sheetName;
                        if (_strData.SaveString(sheetName, 0, dataArray))
                        {
                            _sheetList.Add(sheetName);
                        }
                    }
                }

                // One call writes every language sheet collected in the loop, and it runs even
                // when none was present.
                _strData.Serialize(CorgiFile.PathForDocuments(BASE_RESULT_PATH) + "/");

                _exportState = ExportState.CONVERT_FINISHED;
                Debug.Log("Convert finished");

            }
            catch (Exception e)
            {
                _exportState = ExportState.CONVERT_FAILURE;
                Debug.LogError("log : " + log);
                Debug.LogError("Time : " + DateTime.Now);
                Debug.LogError("Exception : " + e);
                Debug.LogError("Exc msg : " + e.Message);
                Debug.LogError("Convert Failed : " + url);
                GamePhaseManager.Instance.ShowOKOnlyDialog(_exportState + " / " + e.Message);
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// POSTs an empty body to adminData/get and expects plain JSON with a result object holding
        /// staticData, with no decryption or gzip step. A WebException while opening the request
        /// stream returns with _exportState unchanged; a failure reading or parsing the response
        /// sets DOWNLOAD_FAILURE and rethrows.
        /// </summary>
        public void GetData(string serverAddress)
        {
            var url = serverAddress + "adminData/get";
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Timeout = 5000000;
            req.ReadWriteTimeout = 60000;
            req.Method = "POST";
            req.ContentType = "application/json";
            req.KeepAlive = false;

            req.Proxy = null;

            try
            {
                
                using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                {
                    streamWriter.Close();
                }
            }
            catch (WebException)
            {
                return;
            }

            // 서버로부터 결과를 받는 부분
            JSONObject list = null;
            using (var res = (HttpWebResponse) req.GetResponse())
            {
                using (var sr = new StreamReader(res.GetResponseStream()))
                {
                    try
                    {
                        var resStr = sr.ReadToEnd();
                        DebugUtils.LogForce("stream size : " + resStr.Length);
                        try
                        {
                            // Writes the raw response to a fixed local path; a failed write is
                            // only logged and parsing continues.
                            File.WriteAllText(@"d:\resStr.json", resStr);
                        }
                        catch (Exception e)
                        {
                            DebugUtils.LogWarningForce("resStr dump skipped : " + e.Message);
                        }
                        list = new JSONObject(resStr);
                        _exportState = ExportState.DOWNLOAD_FINISHED;
                    }
                    catch (Exception)
                    {
                        _exportState = ExportState.DOWNLOAD_FAILURE;
                        throw;
                    }
                    finally
                    {
                        sr.Close();
                    }
                }
            }


            // A missing result or staticData returns early, leaving _exportState at
            // DOWNLOAD_FINISHED instead of CONVERT_FINISHED.
            JSONObject buffer = CorgiJson.ParseObject(list, "result");
            if (buffer == null)
            {
                DebugUtils.LogWarningForce("exception for url : " + url);
                return;
            }

            JSONObject sheetArray = CorgiJson.ParseObject(buffer, "staticData");
            if (sheetArray == null)
            {
                DebugUtils.LogWarningForce("invalid staticData: ");
                return;
            }

            DebugUtils.LogForce("download sheet count :" + sheetArray.list.Count);

            for (int i = 0; i < sheetArray.list.Count; ++i)
            {
                var sheetObj = sheetArray.list[i];
                // Entries without an object or a name are skipped, but a sheet whose data is
                // missing or not an array ends the method, so later sheets are not saved and the
                // string store is not serialized.
                if (sheetObj == null)
                {
                    DebugUtils.LogWarningForce("invalid sheetObj ");
                    continue;
                }

                var sheetName = CorgiJson.ParseString(sheetObj, "name");
                if (sheetName == null)
                {
                    DebugUtils.LogWarningForce("invalid sheetName");
                    continue;
                }

                JSONObject dataArray = CorgiJson.ParseObject(sheetObj, "data");
                if (dataArray == null || dataArray.type != JSONObject.Type.ARRAY)
                {
                    DebugUtils.LogWarningForce("invalid sheet dataArray");
                    return;
                }

                if (Enum.IsDefined(typeof(StaticDataType), sheetName) == true)
                {
                    _Data.SaveSpec(sheetName, 0, dataArray);
                    if (_Data.ContainsKey(sheetName))
                    {
                        _Data.Serialize(CorgiFile.PathForDocuments(BASE_RESULT_PATH), sheetName);
                        _sheetList.Add(sheetName);
                    }
                }
                else if (sheetName.IndexOf("lang_") > -1)
                {
                    if (_strData.SaveString(sheetName, 0, dataArray))
                    {
                        _sheetList.Add(sheetName);
                    }
                }

            }

            _strData.Serialize(CorgiFile.PathForDocuments(BASE_RESULT_PATH) + "/");
            _exportState = ExportState.CONVERT_FINISHED;
        }

        
        /// <summary>
        /// Uploads every file named in _sheetList from BASE_RESULT_PATH in one POST through
        /// HttpForm, with a fileAttributes JSON array describing them, so the fetch step's files
        /// must still be on disk.
        /// </summary>
        public void SendData(string serverAddress)
        {
            var url = serverAddress + "adminData/pushBinary";
            HttpForm form = new HttpForm(url);
            form.Path = BASE_RESULT_PATH;
            form.Method = "POST";
            
            try
            {
                JSONObject files = new JSONObject(JSONObject.Type.ARRAY);
                foreach (var entry in _sheetList)
                {
                    var item = new JSONObject();
                    item.AddField("file",entry);
                    item.AddField("name",entry);
                    // Each entry uses the sheet name as both file and name plus its SHA-1; a sheet
                    // whose checksum is null trips the assert and is left out of fileAttributes,
                    // yet the second loop still attaches its file.
                    var checksum = CorgiSha1.ComputeSha1(BASE_RESULT_PATH, entry);
                    if (checksum == null)
                    {
                        DebugUtils.Assert(false);
                    }
                    else
                    {
                        item.AddField("checkSum",checksum);
                        files.Add(item);
                    }
                }

                form.SetValue("fileAttributes", files.ToString());

                foreach (var entry in _sheetList)
                {
                    // The sheet name serves as both field name and file path, relative to
                    // form.Path.
                    var sPath = entry;
                    form.AttachFile(entry,sPath);
                }

                DebugUtils.LogForce("upload sheet data count : " + _sheetList.Count);
                var response = form.Submit();
                if (response != null)
                {
                    DebugUtils.LogForce(response.ToString());
                    DebugUtils.LogForce(response.StatusDescription);
                }
                else
                {
                    DebugUtils.LogWarningForce("failed upload files");
                }

                // Cleared whether or not a response came back, but not when an exception is
                // thrown.
                _sheetList.Clear();
                // Any non-null response counts as success whatever its status; only a null
                // response from Submit counts as UPLOAD_FAILURE.
                _exportState = response != null ? ExportState.UPLOAD_FINISHED : ExportState.UPLOAD_FAILURE;
            }

            catch (Exception e)
            {
                _exportState = ExportState.UPLOAD_FAILURE;
                Debug.LogError("Time : " + DateTime.Now);
                Debug.LogError("Exception : " + e);
                Debug.LogError("Exc msg : " + e.Message);
                Debug.LogError("Download Failed : " + url);
                GamePhaseManager.Instance.ShowOKOnlyDialog(_exportState + " / " + e.Message);
            }
        }
    }
}
