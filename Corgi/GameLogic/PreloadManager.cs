/*
 * Preloads and reserves pooled resources for a dungeon run, and releases the ones a finished stage
 * no longer needs. Preload starts a coroutine that waits for CanStartPreLoading and for any
 * running unload. It then loads the model of each character in the dungeon manager's list and
 * reserves their skill effects, and finally collects and reserves the current stage's monsters and
 * their effects. Between stages, CrtPreloadNextAndDisposePrev collects the next stage first, so
 * that disposal can spare what it reuses. All of these coroutines share the two collectors and
 * three path lists, and IsDone reads false while a pass runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.UI;
using Corgi.Spec;

namespace Corgi.GameLogic
{
	public class PreloadManager : MonoSingleton<PreloadManager>
	{
		MonsterModelCollecter m_cMonsterModelCollecter = new MonsterModelCollecter();
		SkillEffectCollecter m_cSkillEffectCollecter = new SkillEffectCollecter();

		DungeonManager m_cDungeonManager = null;
		IDungeon m_cDungeon = null;

		/// <summary>
		/// Starts true, so a manager that has never preloaded reads as done.
		/// </summary>
		bool m_IsDone = true;
		public bool IsDone
		{
			get
			{
				return m_IsDone;
			}
		}

		/// <summary>
		/// Only CrtUnloadUnusedResources sets this. The preload and unload coroutines poll it each
		/// frame, so they wait instead of starting while an unload runs.
		/// </summary>
		bool _isUnloading = false;
		public bool IsUnloading
		{
			get
			{
				return _isUnloading;
			}
		}

		/// <summary>
		/// Set from outside; the preload coroutine yields every frame until it becomes true.
		/// </summary>
		bool _canStartPreLoading = false;
		public bool CanStartPreLoading
		{
			get
			{
				return _canStartPreLoading;
			}
			set
			{
				_canStartPreLoading = value;
			}
		}

		/// <summary>
		/// Returns true at once, and completion is seen through IsDone. The resets at the top of
		/// OnCrtPreloadBegin run inside this call, before its first yield.
		/// </summary>
		public bool Preload(DungeonManager cDungeonManager)
		{
			StartCoroutine(this.OnCrtPreloadBegin(cDungeonManager));
			return true;
		}

		/// <summary>
		/// unload unused resources.
		/// waits while another unload is running.
		/// </summary>
		public void UnloadUnusedResources()
		{
			StartCoroutine(this.UnloadUnusedAssetsCoroutine());
		}

		/// <summary>
		/// Unloads the unused assets coroutine. Ths function must be called when unloading in background.
		/// (On the foreground, use UnloadUnusedResources)
		/// </summary>
		/// <returns>The unused assets coroutine.</returns>
		public IEnumerator UnloadUnusedAssetsCoroutine()
		{
			// Polls once per frame until the current unload ends, then runs a new one nested, so
			// the caller resumes only after it has finished.
			while(_isUnloading){
				yield return 0;
			}
			yield return StartCoroutine(this.CrtUnloadUnusedResources());
		
		}

		IEnumerator CrtUnloadUnusedResources()
		{
			// Raised before the first yield, so IsUnloading stays true through the whole sequence:
			// a frame, the asset unload, a frame, a full garbage collection and one more frame.
			_isUnloading = true;

			long startTimeStamp = CorgiTime.GetUtcNowMillisOffset();
			
			yield return 0;
			

			AsyncOperation ao = Resources.UnloadUnusedAssets();
			while (ao != null && !ao.isDone)
			{
				yield return 0;
			}
			
			yield return 0;

			System.GC.Collect();
			
			yield return 0;
			_isUnloading = false;
		}

		/// <summary>
		/// Releases what the pool holds in these folders and forgets all collected and tracked
		/// paths; it does not stop a preload coroutine already in progress.
		/// </summary>
		public bool Dispose()
		{
			ResourcePool.instance.Dispose(CorgiConst.EFFECT_FOLDER, false);
			ResourcePool.instance.Dispose(CorgiConst.MONSTER_MODEL_FOLDER, false);
			ResourcePool.instance.Dispose(CorgiConst.DUNGEON_BG_FOLDER, false);
			ResourcePool.instance.Dispose(CorgiConst.STORY_FOLDER, false);
			ResourcePool.instance.Dispose(CorgiConst.SOUND_FOLDER, false);
			ResourcePool.instance.Dispose(CorgiConst.TUTORIAL_FOLDER, false);

			m_cMonsterModelCollecter.Clear();
			m_cSkillEffectCollecter.Clear();
			m_shouldKeepResources.Clear();
			m_listLoadedResources.Clear();
			m_listNextLoadedResources.Clear();

			return true;
		}

		/// <summary>
		/// HIT and DAMAGE effects reserve the option's maximum attacked-effect object count, and
		/// every other type reserves 1.
		/// </summary>
		int OnGetMaxCnt(EffectType i_eEffectType)
		{
			int cnt = 1;

			switch (i_eEffectType)
			{
				case EffectType.HIT:
				case EffectType.DAMAGE:
				{
					cnt = Singleton<OptionManager>.Instance.MaxAttackedEffectObjectCount;
				}
				break;
			}

			return cnt;
		}

		/// <summary>
		/// For a name containing "mystic", the preload also loads the "_ghost" variant, e.g.
		/// "a_mystic" also loads "a_mystic_ghost".
		/// </summary>
		bool CheckPreloadGhost(string modelName)
		{
			if (!String.IsNullOrEmpty(modelName) && modelName.Contains("mystic"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// This is a coroutine so that callers can yield on it; a null or empty name ends it
		/// without a load request.
		/// </summary>
		IEnumerator PreloadCharacterModel(string modelName)
		{ 

			if (String.IsNullOrEmpty(modelName))
			{
				yield break;
			}

			Singleton<CharacterModelLoadManager>.Instance.ReadifyCharacterModel(CharacterModelType.User, modelName);
		}

		/// <summary>
		/// Does nothing unless the load manager's option is on. Otherwise it gathers the model
		/// names of party and sub characters, adding null for a character without a CharacterItem,
		/// and asks the load manager to dispose the models not in that list.
		/// </summary>
		public void DisposeUnusedModelWhenCombatStart(List<Character> partyCharList, List<Character> subCharList)
		{
			if (false == Singleton<CharacterModelLoadManager>.Instance.DisposeUnusedModelWhenCombatStart)
				return;

			List<string> usedModelNames = new List<string>();

			if (partyCharList != null)
			{
				for (int i = 0; i < partyCharList.Count; i++)
				{
					Character charObj = partyCharList[i];
					if (charObj != null)
					{
						string modelName = (charObj.CharacterItem == null ) ? null : charObj.CharacterItem.ModelName;
						usedModelNames.Add(modelName);
					}
				}
			}
			if (subCharList != null)
			{
				for (int i = 0; i < subCharList.Count; i++)
				{
					Character charObj = subCharList[i];
					if (charObj != null)
					{
						string modelName = (charObj.CharacterItem == null ) ? null : charObj.CharacterItem.ModelName;
						usedModelNames.Add(modelName);
					}
				}
			}

			Singleton<CharacterModelLoadManager>.Instance.DisposeCharacterModelExcept(usedModelNames);
		}

		IEnumerator OnCrtPreloadBegin(DungeonManager cDungeonManager)
		{
			float START = Time.realtimeSinceStartup;
			m_IsDone = false;
			m_cDungeonManager = null;
			m_cDungeon = null;
			// Clears before the first yield, so a new run never mixes in paths from a previous
			// dungeon.
			m_shouldKeepResources.Clear();
			m_cMonsterModelCollecter.Clear();
			m_cSkillEffectCollecter.Clear();
			m_listLoadedResources.Clear();
			m_listNextLoadedResources.Clear();

			m_cDungeonManager = cDungeonManager;
			m_cDungeon = cDungeonManager.GetCurDungeon();

			int charHudCount = 0;

			//-----------------
			// Chracter
			//-----------------
			List<Character> listChar = cDungeonManager.CharList;

			while (false == _canStartPreLoading || _isUnloading)
			{
				yield return 0;
			}

			if (listChar != null)
			{
				charHudCount = Mathf.Min(4, listChar.Count);
				foreach (Character cChar in listChar)
				{
					if (cChar == null)
						continue;


					string modelName = (cChar.CharacterItem == null ) ? null : cChar.CharacterItem.ModelName;
					yield return StartCoroutine( PreloadCharacterModel(modelName) );

					if (CheckPreloadGhost (modelName) == true) {
						string strGhostName = modelName + "_ghost";
						yield return StartCoroutine( PreloadCharacterModel(strGhostName) );
					}

					// Character and relic effects go into the collector for reservation and into
					// the keep list, so OnCrtDisposePrevStage never releases them between stages.
					foreach (var cSkill in cChar.Skills)
					{
						if (cSkill == null)
							continue;

						foreach (var cSpecSkill in cSkill.GetTotalEffectList())
						{
							if (cSpecSkill == null || cSpecSkill.NeedResourceLoad == false)
								continue;

							string strSkillEffectPath = CorgiConst.GetEffectPath(cSpecSkill.EffectName);

							int nMax = OnGetMaxCnt(cSpecSkill.effectType);
							m_cSkillEffectCollecter.Add(strSkillEffectPath, nMax);
							OnAddShouldKeepResource(strSkillEffectPath);
						}
					}
					if ( cChar.RelicSkill != null ){
						foreach (var cSpecSkill in cChar.RelicSkill.GetTotalEffectList())
						{
							if (cSpecSkill == null || cSpecSkill.NeedResourceLoad == false)
								continue;

							string strSkillEffectPath = CorgiConst.GetEffectPath(cSpecSkill.EffectName);

							int nMax = OnGetMaxCnt(cSpecSkill.effectType);
							m_cSkillEffectCollecter.Add(strSkillEffectPath, nMax);
							OnAddShouldKeepResource(strSkillEffectPath);
						}
					}

				}
				// Reserves character resources with store false, so they are not recorded as
				// stage-loaded. This must run before OnCrtCollectNext, which clears the effect
				// collector.
				yield return StartCoroutine(this.OnCrtPreloadNext(false));
			}

			//------------------
			//Monster HUD - 던전도중 생성되는 몬스터도 늘어날수 있으니 등록해놔야한다.
			//------------------
			int monHudCount = 0;
			
			if (m_cDungeon is Dungeon && m_cDungeon.StageList != null)
			{
				for (int i = 0; i < m_cDungeon.StageList.Count; i++)
				{
					DungeonStage cState = m_cDungeon.StageList[i];
					if (cState != null)
					{
					monHudCount = Mathf.Max(monHudCount, cState.MonsterCount);
				}
			}
			}
			else if(m_cDungeon is Raid)
			{
				IDungeonStage cStage = m_cDungeon.GetCurStage();
				monHudCount = Mathf.Max(monHudCount, cStage.MonsterCount);
			}

			// Collects the current stage and reserves it with store true, so these paths are
			// recorded for release when the stage changes.
			yield return StartCoroutine(this.OnCrtCollectNext());
			yield return StartCoroutine(this.OnCrtPreloadNext(true));

			m_IsDone = true;

		}

		/// <summary>
		/// Based upon normal pre-loaded data, pre-loads the next stage.
		/// </summary>
		public IEnumerator CrtPreloadNextAndDisposePrev()
		{
			// Collecting first fills m_listNextLoadedResources, which the dispose step checks to
			// spare resources the next stage reuses. The final load then records the next stage's
			// paths as loaded.
			m_IsDone = false;
			yield return StartCoroutine(this.OnCrtCollectNext());
			yield return StartCoroutine(this.OnCrtDisposePrevStage());
			yield return StartCoroutine(this.OnCrtPreloadNext(true));
			m_IsDone = true;
		}

		/// <summary>
		/// collect currently stage's monster resource into m_cMonsterModelCollecter
		/// and make sure the collected resource is cached
		/// </summary>
		/// <returns>The crt collect next.</returns>
		IEnumerator OnCrtCollectNext()
		{
			// Rebuilt from scratch, so after this call they hold only the current stage of
			// m_cDungeon.
			m_cMonsterModelCollecter.Clear();
			m_cSkillEffectCollecter.Clear();
			m_listNextLoadedResources.Clear();

			if (m_cDungeon == null)
				yield break;
			
			IDungeonStage cStage = m_cDungeon.GetCurStage();
			for (int nMonsterIndex = 0; nMonsterIndex < cStage.MonsterCount; nMonsterIndex++)
			{
				Monster cMonster = cStage.GetMonster(nMonsterIndex);
				if (cMonster != null)
				{
					// The same path may come from several monsters, and OnAddNextResource keeps
					// just one copy in the list.
					string strMonsterModelPath = CorgiString.Format("{0}{1}", CorgiConst.MONSTER_MODEL_FOLDER, cMonster.ModelName);

					m_cMonsterModelCollecter.Add(0, strMonsterModelPath);
					OnAddNextResource(strMonsterModelPath);

					if (cMonster.Skills == null)
						continue;
					
					for (int i = 0; i < cMonster.Skills.Count; i++)
					{
						Skill cSkill = cMonster.Skills[i];
						if (cSkill == null)
							continue;

						List<SpecSkillEffectObjectInfo> effectList = cSkill.GetTotalEffectList();
						if (effectList == null)
							continue;

						for (int j = 0; j < effectList.Count; j++)
						{
							SpecSkillEffectObjectInfo cSpecSkill = effectList[j];
							if (cSpecSkill == null || cSpecSkill.NeedResourceLoad == false)
								continue;

							string strSkillEffectPath = CorgiConst.GetEffectPath(cSpecSkill.EffectName);

							int nMax = OnGetMaxCnt(cSpecSkill.effectType);
							m_cSkillEffectCollecter.Add(strSkillEffectPath, nMax);
							OnAddNextResource(strSkillEffectPath);
						}
					}

				}
			}

			yield return 0;
		}

		/// <summary>
		/// For each collected path, waits until the pool's stack has finished loading, then
		/// reserves its maximum count. Paths with no stack are skipped and are not recorded, even
		/// with store true.
		/// </summary>
		IEnumerator OnCrtPreloadNext(bool store)
		{
			if (m_cDungeon == null)
				yield break;

			while (_isUnloading)
				yield return 0;

			float START = Time.realtimeSinceStartup;

			// Monster Model
			foreach (MonsterModelCollecter.Element monElement in m_cMonsterModelCollecter.GetElements())
			{
				IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack(monElement.strPath);
				if (cResourceStack == null)
					continue;

				while (cResourceStack.IsDone == false)
				{
					yield return 0;
				}

				cResourceStack.Reserve(monElement.GetMaxCount());

				if (store)
				{
					OnAddLoadedResource(monElement.strPath);
				}
			}

			// Skill Effect
			foreach (SkillEffectCollecter.Element skillElement in m_cSkillEffectCollecter.GetElements())
			{
				IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack(skillElement.strPath);
				if (cResourceStack == null)
					continue;

				while (cResourceStack.IsDone == false)
				{
					yield return 0;
				}

				cResourceStack.Reserve(skillElement.GetMaxCount());

				if (store)
				{
					OnAddLoadedResource(skillElement.strPath);
				}
			}
		}


		/// <summary>
		/// These lists act as sets through Contains checks. Keep holds character effects, loaded
		/// holds what the last stored pass reserved, and next holds what the upcoming stage needs.
		/// </summary>
		List<string> m_shouldKeepResources = new List<string>();
		List<string> m_listLoadedResources = new List<string>();
		List<string> m_listNextLoadedResources = new List<string>();

		// 현재 던전 캐릭터들의 스킬이펙트 리소스들은 캐시에서 제거하면 안되기 때문에
		// m_shouldKeepResources에 추가한다.
		public void OnAddShouldKeepResource(string i_strPath)
		{
			if (false == m_shouldKeepResources.Contains(i_strPath)) {
				m_shouldKeepResources.Add (i_strPath);
			}
		}
		void OnAddLoadedResource(string i_strPath)
		{
			if (false == m_listLoadedResources.Contains(i_strPath)) {
				m_listLoadedResources.Add (i_strPath);
			}
		}
		void OnAddNextResource(string i_strPath)
		{
			if (false == m_listNextLoadedResources.Contains(i_strPath)) {
				m_listNextLoadedResources.Add (i_strPath);
			}
		}

		/// <summary>
		/// Adds the given resource paths to the resources that must be kept when the previous stage is disposed.
		/// </summary>
		/// <param name="_characterSkillEffectList">Character skill effect list.</param>
		public void SetCharacterSkillEffectList(List<string> _characterSkillEffectList)
		{
			if (_characterSkillEffectList == null)
				return;

			for (int j = 0; j < _characterSkillEffectList.Count; j++) {
				string effectName = _characterSkillEffectList [j];
				if (effectName == null)
					continue;
				
				if (m_shouldKeepResources.Contains (effectName)) {
					continue;
				}
				m_shouldKeepResources.Add (effectName);
			}

		}

		/// <summary>
		/// crt dispose prev stage. 
		/// remains shouldKeepResources, and remains preloaded Resources if they are in the currently collected resource.
		/// </summary>
		/// <returns>The crt dispose prev stage.</returns>
		public IEnumerator OnCrtDisposePrevStage()
		{
			// Example: with loaded {A, B, C}, keep {A} and next {C}, only B is disposed. The
			// loaded list then stays empty until the next stored preload refills it.
			if (m_listLoadedResources != null)
			{
				foreach (string str in m_listLoadedResources)
				{
					if (m_shouldKeepResources.Contains(str) == false &&
					    m_listNextLoadedResources.Contains(str) == false)
					{
						ResourcePool.instance.Dispose(str, true);
					}
				}

				m_listLoadedResources.Clear();
			}

			yield return StartCoroutine(UnloadUnusedAssetsCoroutine());
			yield return 0;
		}

	}
}
