/*
 * Holds parsed static spec records in lists keyed by data-type name. SaveSpec turns a JSON array
 * into new records through StaticSpecData.GetInstance and Parse, replacing any earlier list for
 * that name. GetData finds records by code, and Serialize and Deserialize write and read one
 * name's list with protobuf-net at path/name. CorgiSpecHelper changes the case of a string's first
 * letter, and its enum helpers fall back to 0 instead of throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
    public static class CorgiSpecHelper
    {
        /// <summary>
        /// Uppercases only the first character, so "shopInfo" becomes "ShopInfo". Null or empty
        /// input is returned as it is.
        /// </summary>
        public static string ConvertEnumString(string inputStr)
        {
            if (string.IsNullOrEmpty (inputStr))
                return inputStr;

            string _spec  = inputStr.Substring (0, 1).ToUpper () + inputStr.Substring (1);

            return _spec;
        }

        /// <summary>
        /// The fallback for empty or unmatched input is a boxed int 0, not a value of enumType, so
        /// callers that cast the result must allow for that.
        /// </summary>
        public static object ParseEnum(Type enumType, string inputStr)
        {

            if (string.IsNullOrEmpty (inputStr))
                return 0;

            string spec = ConvertEnumString (inputStr);

            try {
                return Enum.Parse (enumType, spec);
            } catch (ArgumentException) {
                return 0;
            }
        }

		/// <summary>
		/// Only null is caught up front. An empty string reaches Enum.Parse, which throws
		/// ArgumentException, and that is caught, returning 0.
		/// </summary>
		public static object ParseEnumIgnoreCase(Type enumType, string inputStr)
		{
			if (inputStr == null)
				return 0;

			string spec = ConvertEnumString (inputStr);

			try {
				return Enum.Parse (enumType, spec, true);
			} catch (ArgumentException) {
				return 0;
			}
		}

        /// <summary>
        /// Lowercases only the first character, so "Gem" becomes "gem". The input must be
        /// non-empty, because Substring(0, 1) throws on an empty string.
        /// </summary>
        public static string ConvertToString(string inputStr)
        {
            string _format  = inputStr.Substring (0, 1).ToLower() + inputStr.Substring (1);

            return _format;
        }
    }

	public class CorgiStaticDataOrig
    {
        /// <summary>
        /// Maps each spec name to its records in parse order.
        /// </summary>
        Dictionary<string, List<StaticSpecData>> _Data;

		public CorgiStaticDataOrig()
        {
			_Data = new Dictionary<string, List<StaticSpecData>>();
        }

        public Dictionary<string, List<StaticSpecData>> GetData(string category)
        {
            return null;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, so check ContainsKey first.
        /// </summary>
        public List<StaticSpecData> this[string name]
        {
            get 
			{
                return _Data[name];
            }
		}

		public Dictionary<string, List<StaticSpecData>>.ValueCollection Values
        {
			get {
				return _Data.Values;
			}
        }

        public bool ContainsKey(string name)
        {
            return _Data.ContainsKey(name);
        }

        /// <summary>
        /// Names that are not exactly a defined StaticDataType member are ignored without error.
        /// </summary>
        public void SaveSpec(string name, int revision,  JSONObject jsonObj)
        {
			string save = "saveSpec() : " + name + ", rev : " + revision;

			string log = null;

			if(!Enum.IsDefined(typeof(StaticDataType), name)) {
				return;
			}

            try {
				StaticDataType parsingStaticDataType = (StaticDataType)Enum.Parse(typeof(StaticDataType), name, true);

				// The list for this name is replaced with an empty one before parsing, so all
				// records from an earlier load are discarded.
				if (jsonObj.type == JSONObject.Type.ARRAY)
				{
					if(!_Data.ContainsKey(name)) {
                        var newList = new List<StaticSpecData>();
						_Data.Add (name, newList);
					} else {
						_Data.Remove(name);
                        var newList = new List<StaticSpecData>();
						_Data.Add (name, newList);
					}

					foreach (JSONObject obj in jsonObj.list)
					{
                        if (obj == null)
							continue;

                        // log keeps the current element's text so the wrapping exception below can
                        // report which element failed.
                        log = obj.print();

                        StaticSpecData staticSpecData = null;
                        bool isParsed;
                        {
                            // A null instance ends the whole load, keeping the records already
                            // added to the new list.
                            staticSpecData = StaticSpecData.GetInstance(parsingStaticDataType);
							if (staticSpecData == null) {
								return;
							}

                            isParsed = staticSpecData.Parse(obj);
                            if(isParsed == false)
                                throw new Exception("Parse Static Data " + name + " is Failed");
						}

                        log = "code : " + staticSpecData.CodeKey + " / " + log;

						// A duplicate check runs only when CodeKey is exactly "code". If an
						// existing record with the same code is marked IsDup, that record
						// re-parses obj and the new instance is dropped. Otherwise the new record
						// is appended even when its code repeats.
						if (String.Compare (staticSpecData.CodeKey, "code") == 0) {

							StaticSpecData tempData = GetData(name, staticSpecData.code);
							if (tempData != null)
							{
								//dup 라면 Parse 만 다시 해준다.
								if (tempData.IsDup)
								{
									tempData.Parse(obj);
									continue;
								}
							} 
                        }

                        _Data[name].Add(staticSpecData);
                    }
				}
                else if (jsonObj.type == JSONObject.Type.OBJECT)
                {
                }
                else 
				{
					// An OBJECT value is accepted above but adds nothing. Any other JSON type
					// throws here.
					throw new Exception("Parse Static Data " + name + " Invalid data type");
                }
            }
            catch
            {
                // Every exception in the block, including the ones thrown above, is replaced by
                // one carrying the name, revision and last logged element. The original exception
                // is not attached.
                throw new Exception (save + log);
            }
			
        }

        /// <summary>
        /// This is a linear scan that returns the first match. A record with code -1 is never
        /// matched.
        /// </summary>
        public StaticSpecData GetData(string name, long code)
        {
			if (_Data.ContainsKey(name) == false)
                return null;

            List<StaticSpecData> staticData = _Data[name];

            foreach (StaticSpecData findData in staticData)
            {
				if (findData.code == code && findData.code != -1)
                    return findData;
			}
            return null;
        }

        /// <summary>
        /// Dictionary.Add throws if the name already has a list.
        /// </summary>
        public void Add(string name, List<StaticSpecData> list)
        {
            _Data.Add(name, list);
        }

        /// <summary>
        /// The list for name must already exist, or the indexer throws.
        /// </summary>
        public void Add(string name, StaticSpecData spec)
        {
            _Data[name].Add(spec);
        }

        public bool Remove(string name)
        {
            return _Data.Remove(name);
        }

        public void ClearSpec(string name)
        {
            _Data.Remove(name);
        }

        /// <summary>
        /// Does nothing for an unknown name. FileMode.Create overwrites an existing file, and an
        /// IOException is rethrown with the full path.
        /// </summary>
        public void Serialize(string path, string name)
        {
            string fullFilePath = path + "/" + name; 
            if (_Data.ContainsKey (name) == false)
				return;

            try
            {
                using (var file = File.Open(fullFilePath, FileMode.Create))
                {
                    Serializer.Serialize(file, _Data[name]);
                }
            }
			catch (IOException) {
				throw new Exception ("Serialize Exception : "  + fullFilePath);
			}
		}

        /// <summary>
        /// An IOException such as a missing file is swallowed, leaving _Data unchanged. If the name
        /// is already present, Add throws ArgumentException, which is not caught.
        /// </summary>
        public void Deserialize (string path, string name)
		{
			string fullFilePath = path + "/" + name; 
            try
            {
                using (var file = File.Open(fullFilePath, FileMode.Open))
                {
                    _Data.Add(name, Serializer.Deserialize<List<StaticSpecData>>(file));
                }
            }
			catch (IOException) {
			}

		}

    }
}
