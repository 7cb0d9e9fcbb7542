/*
 * Holds localized string specs in a nested table keyed by language, then string category, then
 * trimmed key, and serves lookups for the current language. Tables are filled from JSON (AddString
 * for one object, SaveString for a whole table, Save for every table under a "staticData" root) or
 * from protobuf files through Deserialize and the Add overloads, and Serialize writes them back
 * out. Table names split on '_' so that the second part names a LangStringType and the third a
 * LangType, e.g. "lang_skillInfo_en". _Revisions keeps one revision per table name, and SaveString
 * refuses a name it has already recorded. Lookups build keys as "<type>_<category>_<code>",
 * optionally followed by "_<index>".
 */
using System.Collections.Generic;

using System.IO;

using System.Text;

using ProtoBuf;

namespace Corgi
{
	/// <summary>
	/// Process-wide default language, starting as ko. Each CorgiStaticStringDataOrig copies it once
	/// in its constructor, so changing it later does not affect instances that already exist.
	/// </summary>
	public class DefaultLanguage
	{
		public static LangType Lang {
			get {
				return _lang;
			}
			set {
				_lang = value;
			}
		}
		static LangType _lang = LangType.ko;
	}
}

namespace Corgi.Spec
{
	public class CorgiStaticStringDataOrig
	{
		Dictionary<string, JSONObject> _stringTableBuffer = new Dictionary<string, JSONObject>();
		
		/// <summary>
		/// _langTypes holds the names of every LangStringType member and _langs those of every
		/// LangType; Save pairs them to probe each possible table name.
		/// </summary>
		string[] _langTypes;
		string[] _langs;
		
		/// <summary>
		/// Maps a full table name such as "lang_itemInfo_en" to its revision; Remove deletes the
		/// entry so the name can be saved again.
		/// </summary>
		Dictionary<string, int> _Revisions;

		/// <summary>
		/// Language, then category, then key. Members that index with _Lang assume the current
		/// language has an entry here.
		/// </summary>
		Dictionary<LangType, Dictionary<LangStringType, Dictionary<string, SpecLangInfo> > > _stringTable;
		
		Dictionary<LangType, Dictionary<LangStringType, List<SpecLangInfo> > > _stringOrigTable;

		LangType _Lang;
		
		/// <summary>
		/// Seeds both tables with empty per-language dictionaries for the eleven listed languages,
		/// so the Lang setter accepts them and lookups through _Lang find an entry. A
		/// DefaultLanguage.Lang outside these eleven makes _stringTable[_Lang] throw
		/// KeyNotFoundException in IsLoaded, GetKeys and the current-language GetString overloads.
		/// </summary>
		public CorgiStaticStringDataOrig() {
			
			_stringTable     = new Dictionary<LangType, Dictionary<LangStringType, Dictionary<string, SpecLangInfo>> >();
			_stringOrigTable = new Dictionary<LangType, Dictionary<LangStringType, List<SpecLangInfo>> >();

			_Revisions = new Dictionary<string, int>();
			
			_langTypes = System.Enum.GetNames(typeof(LangStringType));
			_langs = System.Enum.GetNames(typeof(LangType));
			
			_stringTable.Add (LangType.ko, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.ko, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.en, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.en, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.ja, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.ja, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.zh, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.zh, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.tw, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.tw, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.es, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.es, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.de, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.de, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.fr, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.fr, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.it, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.it, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.ru, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.ru, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_stringTable.Add (LangType.pt, new Dictionary<LangStringType, Dictionary<string, SpecLangInfo > >());			
			_stringOrigTable.Add(LangType.pt, new Dictionary<LangStringType, List<SpecLangInfo> >());

			_Lang = DefaultLanguage.Lang;
		}


		/// <summary>
		/// The setter accepts only languages that already have an entry in _stringTable; any other
		/// value asserts and keeps the previous language.
		/// </summary>
		public LangType Lang {
			get {
				return _Lang;
			}
			set {
				if(_stringTable.ContainsKey(value)){
					_Lang = value;
				}else{
					DebugUtils.Assert(false);
				}
			}
		}

		/// <summary>
		/// Counts category tables, not strings, so a language holding one empty category table (for
		/// example after SaveString of an empty list) still reports loaded.
		/// </summary>
		public bool	IsLoaded()
		{
			if( _stringTable[_Lang].Count > 0 )
				return true;
			return false;
		}

		/// <summary>
		/// Drops one category table and its revision. The name must split into at least three parts
		/// or indexing throws IndexOutOfRangeException. IsDefined is case-sensitive, so the
		/// case-insensitive Parse calls below only ever see exact member names.
		/// </summary>
		public void Remove(string name)
		{
			string[] temp = name.Split('_');
			string strTypeName = temp[1];
			string strLangName = temp[2];
			
			if (!System.Enum.IsDefined(typeof(LangType), strLangName)) {//enum에 없으면 리턴
				return;
			}
			if (!System.Enum.IsDefined(typeof(LangStringType), strTypeName)) {//enum에 없으면 리턴
				return;
			}
			
			LangType lang = (LangType)System.Enum.Parse(typeof(LangType), strLangName, true);
			LangStringType stringType =  (LangStringType)System.Enum.Parse(typeof(LangStringType), strTypeName, true);
			
			if(!_stringTable.ContainsKey(lang)){
				return;
			}

			if(_Revisions.ContainsKey(name))
				_Revisions.Remove(name);

			_stringTable[lang].Remove(stringType);
		}
		
		//name: name of StringTable
		public void AddString(string name, int revision, JSONObject obj) {
			string[] temp = name.Split('_');
			if (temp.Length != 3) {
				throw(new System.Exception ("Invalid StringTableName"));
			}
			
			string strTypeName = temp[1];
			string strLangName = temp[2];
			
			if (!System.Enum.IsDefined(typeof(LangType), strLangName)) {//enum에 없으면 리턴
				return;
			}
			if (!System.Enum.IsDefined(typeof(LangStringType), strTypeName)) {//enum에 없으면 리턴
				return;
			}
			
			LangType lang = (LangType)System.Enum.Parse(typeof(LangType), strLangName, true);
			LangStringType stringType =  (LangStringType)System.Enum.Parse(typeof(LangStringType), strTypeName, true);
			
			if(!_Revisions.ContainsKey(name))
				_Revisions.Add(name, revision);

			if(!_stringTable.ContainsKey(lang)){
				Dictionary<LangStringType, Dictionary<string, SpecLangInfo> > value = new Dictionary<LangStringType, Dictionary<string, SpecLangInfo>>();
				_stringTable.Add(lang, value);
			}
			if(!_stringTable[lang].ContainsKey(stringType)){
				Dictionary<string, SpecLangInfo> value = new Dictionary<string, SpecLangInfo>();
				_stringTable[lang].Add(stringType, value);
			}

			// The three skill categories parse into SpecLangSkillInfo and every other category
			// into SpecLangInfo. Both come from StaticSpecData.GetInstance, and a null instance or
			// a failed Parse adds nothing.
			switch(stringType) {
				case LangStringType.skillInfo:
				case LangStringType.skillScrollInfo:
				case LangStringType.skillContinuousInfo:
					SpecLangSkillInfo specSkill = StaticSpecData.GetInstance(StaticDataType.langSkillInfo) as SpecLangSkillInfo;
					
					if (specSkill == null) {
						return;
					}
					
					if (!specSkill.Parse(obj)) {
						return;
					}

					// Trimming makes " 1001 " and "1001" the same key, so whichever arrives first
					// is kept.
					string key = string.IsNullOrEmpty(specSkill.key) ? null : specSkill.key.Trim();

					if (_stringTable[lang][stringType].ContainsKey(key)) {
						return;
					}
					
					_stringTable[lang][stringType].Add(key, specSkill);
					break;

				default:
					var spec = StaticSpecData.GetInstance(StaticDataType.langInfo) as SpecLangInfo;
					
					if (spec == null) {
						return;
					}
					
					if (!spec.Parse(obj)) {
						return;
					}

					var val = string.IsNullOrEmpty(spec.key) ? null : spec.key.Trim();

					if (_stringTable[lang][stringType].ContainsKey(val)) {
						return;
					}
					
					_stringTable[lang][stringType].Add(val, spec);
					break;

					
			}
		}

		/// <summary>
		/// Re-parses specs that already exist in the current language. Each element's "k" value is
		/// split on '_' into category type, category and code: "itemInfo_name_1001" gives itemInfo,
		/// "name" and 1001, and GetSpec with index -1 rebuilds "itemInfo_name_1001". Enum.Parse or
		/// Int64.Parse throw on malformed parts, and keys with no match are skipped. The method
		/// returns true whenever it finishes.
		/// </summary>
		public bool ReplaceString(string name, JSONObject jsonObj)
		{
			foreach(var val in jsonObj.list ){
				var keyVal = CorgiJson.ParseString(val, "k");
				var datas = keyVal.Split('_');
				var stringType =  (LangStringType)System.Enum.Parse(typeof(LangStringType), datas[0], true);
				var key = datas[1];
				var code = System.Int64.Parse(datas[2]);
				
				SpecLangInfo spec = GetSpec(stringType, key, code, -1);
				
				if( spec != null) {
					// Parse fills the stored object in place, so every later GetString for that
					// key returns the new text.
					spec.Parse(val);
				}
				
			}
			
			return true;
		}
		
		//name: name of StringTable
		public bool SaveString(string name, int revision, JSONObject jsonObj) {
			
			string[] temp = name.Split('_');
			if (temp.Length != 3) {
				throw(new System.Exception ("Invalid StringTableName : " + name));
			}
			
			string strTypeName = temp[1];
			string strLangName = temp[2];
			
			if (!System.Enum.IsDefined(typeof(LangType), strLangName)) {//enum에 없으면 리턴
				return false;
			}
			if (!System.Enum.IsDefined(typeof(LangStringType), strTypeName)) {//enum에 없으면 리턴
				return false;
			}
			
			LangType lang = (LangType)System.Enum.Parse(typeof(LangType), strLangName, true);
			LangStringType stringType =  (LangStringType)System.Enum.Parse(typeof(LangStringType), strTypeName, true);

			// The revision check runs before anything is cleared, so a rejected call leaves the
			// existing table untouched.
			if(_Revisions.ContainsKey(name))
				return false;

			_Revisions.Add(name, revision);

			//lang - 디폴트 언어, stringType - String Data Type
			if(!_stringTable.ContainsKey(lang)){
				Dictionary<LangStringType, Dictionary<string, SpecLangInfo> > value = new Dictionary<LangStringType, Dictionary<string, SpecLangInfo>>();
				_stringTable.Add(lang, value);
			}

			// Both branches end with a fresh empty dictionary, so any previous contents of this
			// category are discarded rather than merged.
			if(!_stringTable[lang].ContainsKey(stringType)){
				Dictionary<string, SpecLangInfo> value = new Dictionary<string, SpecLangInfo>();
				_stringTable[lang].Add(stringType, value);
			}else{
				//lang이 있을 개체
				_stringTable[lang].Remove(stringType);
				Dictionary<string, SpecLangInfo> value = new Dictionary<string, SpecLangInfo>();
				_stringTable[lang].Add(stringType, value);
			}

			//중복 key가 발생하는 경우 예외발생( ex : skill에서 동일 skill good 에러남), 해당 object만 생략하고 나머지 계속읽도록....
			foreach (JSONObject obj in jsonObj.list) {

				// Inside this switch, continue moves on to the next object and break leaves only
				// the switch; both paths continue with the loop.
				switch (stringType) {
				case LangStringType.skillInfo:
				case LangStringType.skillScrollInfo:
				case LangStringType.skillContinuousInfo:
					SpecLangSkillInfo specSkill = StaticSpecData.GetInstance (StaticDataType.langSkillInfo) as SpecLangSkillInfo;
					
					if (specSkill == null) {
						continue;
					}
					
					if (!specSkill.Parse (obj)) {
						continue;
					}
					
					string key = string.IsNullOrEmpty (specSkill.key) ? null : specSkill.key.Trim ();
					
					if (_stringTable [lang] [stringType].ContainsKey (key)) {
						continue;
					}
					
					_stringTable [lang] [stringType].Add (key, specSkill);
					break;
					
				default:
					
					var spec = StaticSpecData.GetInstance(StaticDataType.langInfo) as SpecLangInfo;
					
					if(spec == null){
						continue;
					}

					// Exceptions from SpecLangInfo.Parse are rethrown as a new exception carrying
					// only the message, which aborts the rest of the table; the skill branch does
					// not wrap its exceptions.
					try{
						if (!spec.Parse (obj)) {
							continue;
						}
					}catch(System.Exception ex){
						throw new System.Exception("error SaveString : " + ex.Message );
					}
					var specKey = string.IsNullOrEmpty(spec.key) ? null : spec.key.Trim();
					if (_stringTable [lang] [stringType].ContainsKey (specKey)) {
						continue;
					}
					
					_stringTable[lang][stringType].Add(specKey, spec);
					break;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Loads every table found under jsonObj["staticData"] by testing each language/type name
		/// pair, e.g. "lang_skillInfo_en". Unlike SaveString, it appends to any existing category
		/// table and uses untrimmed keys. Dictionary.Add throws on a repeated table name or key. A
		/// null spec or a failed Parse returns from the whole method, so the remaining tables stay
		/// unloaded.
		/// </summary>
		public void Save(JSONObject jsonObj) {

			foreach (var lang in _langs) {
				foreach (var type in _langTypes) {
					var sb = new StringBuilder(50);
					sb.Append("lang_").Append(type).Append("_").Append(lang);
					var stringName = sb.ToString();
					if(jsonObj["staticData"].HasField(stringName) ){
												
						LangType langType = (LangType)System.Enum.Parse(typeof(LangType), lang, true);
						LangStringType stringType = (LangStringType)System.Enum.Parse(typeof(LangStringType), type, true);
						
						// Each table object carries "revision" and "category" fields next to its
						// "data" array.
						int nRevision = CorgiJson.ParseInt(jsonObj["staticData"][stringName], "revision");
						string category = CorgiJson.ParseString(jsonObj["staticData"][stringName], "category");
						
						_Revisions.Add(stringName, nRevision);
						
						if(!_stringTable.ContainsKey(langType)){
							Dictionary<LangStringType, Dictionary<string, SpecLangInfo> > value = new Dictionary<LangStringType, Dictionary<string, SpecLangInfo>>();
							_stringTable.Add(langType, value);
						}
						
						if(!_stringTable[langType].ContainsKey(stringType)){
							Dictionary<string, SpecLangInfo> value = new Dictionary<string, SpecLangInfo>();
							_stringTable[langType].Add(stringType, value);
						}
						
						foreach(var jsonData in  jsonObj["staticData"][stringName]["data"].list ){
							switch (stringType) {
							case LangStringType.skillInfo:
							case LangStringType.skillScrollInfo:
							case LangStringType.skillContinuousInfo:
								SpecLangSkillInfo specSkill = StaticSpecData.GetInstance (StaticDataType.langSkillInfo) as SpecLangSkillInfo;
								if (specSkill == null) {
									return;
								}
								
								if (!specSkill.Parse (jsonData)) {
									return;
								}
								
								_stringTable[langType][stringType].Add(specSkill.key, specSkill);		
								break;
								
							default:
								
								var spec = StaticSpecData.GetInstance(StaticDataType.langInfo) as SpecLangInfo;
								
								if(spec == null){
									return;
								}
								if (!spec.Parse (jsonData)) {
									return;
								}
								
								_stringTable[langType][stringType].Add(spec.key, spec);				
								break;
							}
						}
					}
				}
			}
			
		}

		/// <summary>
		/// Returns a copy of the key set for the current language, or null when the category was
		/// never loaded. The order follows Dictionary enumeration and is not sorted.
		/// </summary>
		public string[] GetKeys(LangStringType type)
		{
			if(!_stringTable[_Lang].ContainsKey(type))
			{
				return null;
			}
			
			string[] koKeys = new string[ _stringTable[_Lang][type].Keys.Count ];
			_stringTable[_Lang][type].Keys.CopyTo(koKeys, 0);
			
			return koKeys;
		}

		//파일로 Serialization
		public void Serialize(string path)
		{
			// Writes one protobuf file per category table, named "lang_<type>_<lang>". The path is
			// concatenated directly, so it must end with a separator; Deserialize adds '/' itself.
			// Only the values are written, and the Add overloads rebuild the keys from each spec's
			// key. FileMode.Create overwrites existing files. Any exception is swallowed, which
			// skips that file without a log entry.
			foreach(LangType lang in _stringTable.Keys)
			{
				if (_stringTable [lang] == null) {
					continue;
				}
				foreach(LangStringType type in _stringTable[lang].Keys)
				{
					if(_stringTable[lang][type] == null) {
						continue;
					}
					
					string file = "lang_" + type + "_" + lang;					
					
					try{
						using(var stream =  File.Open(path + file, FileMode.Create)) {
							Serializer.Serialize(stream, _stringTable[lang][type].Values);
						}
						
						DebugUtils.LogForce("serialize lang_ success for " + file);
						
					}catch(System.Exception){
					}
				}
			}
			
		}


		//Back에 있는 것은 모두 지워진채로 불러옴.
		public void Add(string name, List<SpecLangInfo> langList)
		{
			// The old category table is removed before the new dictionary is built, so a duplicate
			// or null spec key makes Dictionary.Add throw with the category already gone. Keys are
			// used as stored, without trimming.
			string[] temp = name.Split('_');
			if (temp.Length != 3) {
				throw(new System.Exception ("Invalid StringTableName"));
			}
			
			string strTypeName = temp[1];
			string strLangName = temp[2];
			
			if (!System.Enum.IsDefined(typeof(LangType), strLangName)) {//enum에 없으면 리턴
				return;
			}
			if (!System.Enum.IsDefined(typeof(LangStringType), strTypeName)) {//enum에 없으면 리턴
				return;
			}
			
			LangType lang = (LangType)System.Enum.Parse(typeof(LangType), strLangName, true);
			LangStringType stringType =  (LangStringType)System.Enum.Parse(typeof(LangStringType), strTypeName, true);
			
			
			if(!_stringTable.ContainsKey(lang)){
				Dictionary<LangStringType, Dictionary<string, SpecLangInfo> > value = new Dictionary<LangStringType, Dictionary<string, SpecLangInfo>>();
				_stringTable.Add(lang, value);
			}
			
			if(_stringTable[lang].ContainsKey(stringType)){
				_stringTable[lang].Remove(stringType);
			}

			Dictionary<string, SpecLangInfo> dic = new Dictionary<string, SpecLangInfo>();

			foreach(SpecLangInfo val in langList) {
				dic.Add(val.key, val);
			}

			_stringTable[lang].Add(stringType, dic);
		}
		
		/// <summary>
		/// Installs the caller's dictionary object itself, so later changes the caller makes to it
		/// show up in lookups.
		/// </summary>
		public void Add(string name, Dictionary<string, SpecLangInfo> dic)
		{
			string[] temp = name.Split('_');
			if (temp.Length != 3) {
				throw(new System.Exception ("Invalid StringTableName"));
			}
			
			string strTypeName = temp[1];
			string strLangName = temp[2];
			
			if (!System.Enum.IsDefined(typeof(LangType), strLangName)) {//enum에 없으면 리턴
				return;
			}
			if (!System.Enum.IsDefined(typeof(LangStringType), strTypeName)) {//enum에 없으면 리턴
				return;
			}
			
			LangType lang = (LangType)System.Enum.Parse(typeof(LangType), strLangName, true);
			LangStringType stringType =  (LangStringType)System.Enum.Parse(typeof(LangStringType), strTypeName, true);
			
			
			if(!_stringTable.ContainsKey(lang)){
				Dictionary<LangStringType, Dictionary<string, SpecLangInfo> > value = new Dictionary<LangStringType, Dictionary<string, SpecLangInfo>>();
				_stringTable.Add(lang, value);
			}
			
			if(_stringTable[lang].ContainsKey(stringType)){
				_stringTable[lang].Remove(stringType);
			}
			
			_stringTable[lang].Add(stringType, dic);
		}
		
		/// <summary>
		/// The file name also serves as the table name, so it must have the
		/// "lang_&lt;type&gt;_&lt;lang&gt;" form that Serialize writes. Only IOException, including
		/// file-not-found, is caught; other exceptions, such as the invalid-name exception from
		/// Add, propagate.
		/// </summary>
		public void Deserialize(string path, string name)
		{
			try{
				string pathFile = path + "/" + name;
				using(var stream =  File.Open(pathFile, FileMode.Open)) {
					
					Add(name, Serializer.Deserialize<List<SpecLangInfo>>(stream));
					
					DebugUtils.LogForce("DeSerialize : " + pathFile);
				}
				
			} catch (System.IO.IOException){
			}
			
		}

		/// <summary>
		/// Grade_0 yields an empty string. For a character type with numeric value 3 and grade 2,
		/// the key is "characterInfo_promoteStat_3_2", because the enum is cast to long before
		/// formatting. A missing entry returns the fixed text "getDescPromoteStat".
		/// </summary>
		public string getDescPromoteStat(CharacterType charType, CharacterGrade charGrade)
		{
			if( CharacterGrade.Grade_0 == charGrade )
				return "";

			string ret = GetString(LangStringType.characterInfo, "promoteStat", (long)charType, (int)charGrade);
			if( ret == null )
				return "getDescPromoteStat";
	
			return ret;
			
		}

		/// <summary>
		/// Looks in the current language and returns null when either the category or the key is
		/// absent; a null key throws.
		/// </summary>
		public string GetString(LangStringType type, string key) {
			if (!_stringTable[_Lang].ContainsKey(type) || 
			    !_stringTable[_Lang][type].ContainsKey(key)) {
				return null;
			}
			return _stringTable[_Lang][type][key].text;
		}
		
		/// <summary>
		/// Unlike the current-language overloads, this one also returns null when the language
		/// itself has no table.
		/// </summary>
		public string GetString(LangType lang, LangStringType type, string key) {
			
			if(!_stringTable.ContainsKey(lang)){
				
				return null;
			}

			if(!_stringTable[lang].ContainsKey(type)){
				
				return null;
			}
			
			if(!_stringTable[lang][type].ContainsKey(key)){
				return null;
			}
			
			return _stringTable[lang][type][key].text;
		}
		
		/// <summary>
		/// For type achievementStepInfo, category "subject" and code 12, the key is
		/// "achievementStepInfo_subject_12".
		/// </summary>
		public string GetString(LangStringType type, string category, long code) {
		
			string key = System.Enum.GetName(typeof(LangStringType), type) + "_" + category + "_" + code;
			return GetString(type, key);
		}
		
		/// <summary>
		/// A negative index adds no suffix, while index 0 appends "_0", so code 12 with index 0
		/// looks up "..._12_0", not "..._12".
		/// </summary>
		public string GetString(LangStringType type, string category, long code, int index) {
		
			string key = System.Enum.GetName(typeof(LangStringType), type) + "_" +category + "_" + code;
			
			if( index >= 0 )
			{
				key += "_" + index;
			}
			return GetString(type, key);
		}
		
		public string GetString(LangType lang, LangStringType type, string category, long code) {
			
			if(!_stringTable.ContainsKey(lang)){
				
				return null;
			}
			
			if(!_stringTable[lang].ContainsKey(type)){
				
				return null;
			}
		
			string key = System.Enum.GetName(typeof(LangStringType), type) + "_" + category + "_" + code;

		
			if(!_stringTable[lang][type].ContainsKey(key)){
				
				return null;
			}
			
			return _stringTable[lang][type][key].text;
		}

		/// <summary>
		/// Uses the same key rules as GetString with an index, but returns the stored spec object
		/// rather than its text, which is what lets ReplaceString update entries in place.
		/// </summary>
		public SpecLangInfo GetSpec(LangStringType type, string category, long code, int index) {
			
			string key = System.Enum.GetName(typeof(LangStringType), type) + "_" + category + "_" + code;
			if (index >= 0) {
				key += "_" + index;
			}
			
			if (!_stringTable[_Lang].ContainsKey(type)){
				return null;
			}

			if (!_stringTable[_Lang][type].ContainsKey(key)) {
				return null;
			}
			return _stringTable[_Lang][type][key];
		}


	}

}
