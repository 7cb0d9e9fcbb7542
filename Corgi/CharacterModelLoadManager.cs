/*
 * Keeps a record for each loaded character model prefab, loads missing ones in a coroutine, and
 * evicts low-value ones once the loaded count reaches the configured cap. ReadifyCharacterModel
 * either refreshes an existing record or starts CrtLoadCharacterModelResource. That coroutine
 * waits for any unload in progress, polls the resource stack until it is done, reserves it and
 * calls OnLoadComplete. OnLoadComplete records the model and, when the option is on,
 * CheckDisposeModel picks candidates through GetLowValueWeightInfo. It then either disposes them
 * all or only clears their stacks. The weight counters, the candidate list and the loading list
 * are shared by all these paths, and Init must run for the reward-phase type downgrade to happen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi
{
    public class CharacterModelLoadManager : Singleton<CharacterModelLoadManager>
    {
        /// <summary>
        /// One record per loaded prefab; its size is LoadedModelCount, which CheckDisposeModel
        /// compares with MaxModelCount to decide whether to evict.
        /// </summary>
        protected List<CharacterModelWeightInfo> _characterModelWeightInfoList = new List<CharacterModelWeightInfo>();
        /// <summary>
        /// Prefab names waiting to be disposed; it carries over between loads in CheckDisposeModel
        /// and is emptied by each public dispose method.
        /// </summary>
        protected List<string> _disposeCandidateList = new List<string>();
        /// <summary>
        /// Prefabs whose load coroutine has passed OnLoadStart but not yet completed or failed; a
        /// second request for one of them is dropped.
        /// </summary>
        protected List<string> _loadingModelList = new List<string>();
        /// <summary>
        /// Weight stamped onto records when they are created or refreshed; it rises by one every
        /// MinorWeightGap refreshes, so a higher weight means more recent use.
        /// </summary>
        private long _majorWeightCount = 0;
        /// <summary>
        /// Refreshes counted since the last step of the major weight.
        /// </summary>
        private long _minorWeightCount = 0;
        private bool _init = false;
        
        public List<string> DisposeCandidateList {
            get {
                return _disposeCandidateList;
            }
        }
        
        /// <summary>
        /// True when no load coroutine is between its start and its completion or failure.
        /// </summary>
        public bool IsResting {
            get {
                return (_loadingModelList.Count == 0);
            }
        }
        
        public int PreloadModelCount {
            get {
                return OptionManager.Instance.PreloadCharacterModelCount;
            }
        }
        
        public int MaxModelCount {
            get {
                return OptionManager.Instance.MaxCharacterModelCount;
            }
        }
        
        public bool DisposeUnusedModelWhenCombatStart {
            get {
                return OptionManager.Instance.DisposeUnusedCharacterModelWhenCombatStart;
            }
        }
        
        public int LoadedModelCount {
            get {
                return _characterModelWeightInfoList.Count;
            }
        }
        
        /// <summary>
        /// Refreshes needed per major weight step, half the model cap rounded up; a cap of 7 gives
        /// 4.
        /// </summary>
        public int MinorWeightGap {
            get {
                return Mathf.CeilToInt(MaxModelCount * 0.5f);
            }
        }
        
        /// <summary>
        /// The _init guard keeps the end-phase handler from being registered twice until Reset
        /// clears it.
        /// </summary>
        public void Init()
        {
            if (_init)
                return;
            _init = true;
            
            GamePhaseManager.Instance.SetEndPhaseHandler(OnEndPhaseHandler);
        }
        
        /// <summary>
        /// Unregisters the handler and clears the flag so that a later Init registers it again.
        /// </summary>
        public void Reset()
        {
            GamePhaseManager.Instance.DeleteEndPhaseHandler(OnEndPhaseHandler);
            _init = false;
        }
        
        /// <summary>
        /// Returns null when the model name has no spec entry or its prefab name is empty.
        /// </summary>
        public string GetModelPrefabPath(string modelName)
        {
            return GetModelPath(GetModelPrefab(modelName));
        }
        
        private string GetModelPrefab(string modelName)
        {
            Corgi.Spec.SpecCharacterModelInfo specModelInfo = CorgiLogicHelper.GetSpecModelInfo(modelName);
            if (specModelInfo == null)
                return null;
            return specModelInfo.modelPrefab;
        }
        
        private string GetModelPath(string modelPrefabName)
        {
            if (string.IsNullOrEmpty(modelPrefabName))
                return null;
            return CorgiString.Format("{0}{1}", CorgiConst.CHARACTER_FOLDER, modelPrefabName);
        }
        
        /// <summary>
        /// A prefab that already has a record is restamped with the current major weight, gets a
        /// hit and advances the counters without any reload. Otherwise a load starts, and a null
        /// prefab ends that coroutine at once.
        /// </summary>
        public void ReadifyCharacterModel(CharacterModelType modelType, string modelName)
        {
            string modelPrefab = GetModelPrefab(modelName);
            CharacterModelWeightInfo modelWeightInfo = FindModelWeightInfo(modelPrefab);
            if (modelWeightInfo != null) {
                modelWeightInfo.Set(modelType, _majorWeightCount);
                modelWeightInfo.AddHit();
                IncreaseWeight();
                return;
            }
            
            StaticCoroutine.DoCoroutine(CrtLoadCharacterModelResource(modelType, modelPrefab));
        }
        
        private IEnumerator CrtLoadCharacterModelResource(CharacterModelType type, string modelPrefab)
        {
            if (string.IsNullOrEmpty(modelPrefab))
                yield break;
            
            // A second request for a prefab already loading ends here; the first coroutine adds
            // the record.
            if (_loadingModelList.Contains(modelPrefab))
                yield break;
            
            int unloadingWaitFrame = 0;
            // Loading waits one frame per check while PreloadManager is unloading, so a new stack
            // is not requested during an unload.
            while (PreloadManager.instance.IsUnloading) {
                unloadingWaitFrame++;
                yield return 0;
            }
            
            // The prefab is marked as loading before the stack is requested, so IsResting stays
            // false for the whole wait.
            OnLoadStart(type, modelPrefab);
            
            IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack(GetModelPath(modelPrefab));
            // A missing stack removes the loading mark so that a later request can try again.
            if (cResourceStack == null) {
                OnLoadFailed(type, modelPrefab);
                yield break;
            }
            
            // HasError is checked only after each yielded frame; a failure drops the loading mark
            // and records nothing.
            while(!cResourceStack.IsDone)
            {
                yield return 0;
                if (cResourceStack.HasError) {
                    OnLoadFailed(type, modelPrefab);
                    yield break;
                }
            }
            
            // The stack is reserved before the record is added, so eviction in OnLoadComplete runs
            // only after this load is in place.
            cResourceStack.Reserve(1);
            OnLoadComplete(type, modelPrefab);
            
            yield return 0;
        }
        
        /// <summary>
        /// With a cap of 10 the gap is 5: the fifth call moves the major weight from 0 to 1 and
        /// resets the minor count to 0.
        /// </summary>
        private void IncreaseWeight()
        {
            _minorWeightCount++;
            if (_minorWeightCount >= MinorWeightGap) {
                _majorWeightCount++;
                _minorWeightCount = 0;
            }
        }
        
        /// <summary>
        /// Runs only after a completed load; an existing record gets the new type, the current
        /// major weight and a hit, and a new one starts at the current major weight.
        /// </summary>
        private void AddModelWeightInfo(CharacterModelType modelType, string modelPrefab)
        {
            //存在，刷新权重值
            CharacterModelWeightInfo modelWeightInfo = FindModelWeightInfo(modelPrefab);
            if (modelWeightInfo != null) {
                modelWeightInfo.Set(modelType, _majorWeightCount);
                modelWeightInfo.AddHit();
            }
            else {
                modelWeightInfo = new CharacterModelWeightInfo(modelType, modelPrefab, _majorWeightCount);
                _characterModelWeightInfoList.Add(modelWeightInfo);
            }
            
            IncreaseWeight();
        }
        
        /// <summary>
        /// Linear scan by prefab name that returns the first match, or null.
        /// </summary>
        private CharacterModelWeightInfo FindModelWeightInfo(string modelPrefab)
        {
            for (int i = 0; i < _characterModelWeightInfoList.Count; i++) {
                CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                if (weightInfo != null && weightInfo.ModelPrefab == modelPrefab)
                    return weightInfo;
            }
            return null;
        }
        
        /// <summary>
        /// Scans backwards and removes only the last matching record, returning whether one was
        /// found.
        /// </summary>
        private bool RemoveModelWeightInfo(string modelPrefab)
        {
            for (int i = _characterModelWeightInfoList.Count - 1; i >= 0; i--) {
                CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                if (weightInfo != null && weightInfo.ModelPrefab == modelPrefab) {
                    _characterModelWeightInfoList.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Collects eligible records and sorts them so the least valuable come first: lower type,
        /// then ghost prefabs, then lower weight, then fewer hits.
        /// </summary>
        private List<CharacterModelWeightInfo> GetLowValueWeightInfo(CharacterModelType currentModelType)
        {
            List<CharacterModelWeightInfo> lowValueModelList = new List<CharacterModelWeightInfo>();
            for (int i = 0; i < _characterModelWeightInfoList.Count; i++) {
                CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                if (weightInfo != null) {
                    // A model is a candidate only when it is Normal or its type ranks below
                    // the type now loading. Models of the same or a higher type are never picked
                    // here.
                    if (weightInfo.ModelType == CharacterModelType.Normal || weightInfo.ModelType < currentModelType) {
                        lowValueModelList.Add(weightInfo);
                    }
                }
            }
            
            lowValueModelList.Sort(comparerModelType);
            
            // removeCnt is how many records must go to leave room for one more; with 12 loaded and
            // a cap of 10 it is 3, and the three lowest are kept. A list of that size or smaller,
            // or a removeCnt of zero or less, is returned whole.
            int removeCnt = LoadedModelCount - MaxModelCount + 1;
            if (removeCnt > 0 && lowValueModelList.Count > removeCnt) {
                lowValueModelList = lowValueModelList.GetRange(0, removeCnt);
            }
            
            return lowValueModelList;
        }
        
        private void OnLoadStart(CharacterModelType modelType, string modelPrefab)
        {
            _loadingModelList.Add(modelPrefab);
        }
        
        private void OnLoadFailed(CharacterModelType modelType, string modelPrefab)
        {
            _loadingModelList.Remove(modelPrefab);
        }
        
        private void OnLoadComplete(CharacterModelType modelType, string modelPrefab)
        {
            // The loading mark is removed before eviction, so IsResting can be true while disposal
            // runs.
            _loadingModelList.Remove(modelPrefab);
            
            AddModelWeightInfo(modelType, modelPrefab);
            
            if (OptionManager.Instance.DisposeLowWeightCharacterModel)
                CheckDisposeModel(modelType, modelPrefab);
        }
        
        /// <summary>
        /// Clears the model's stack without disposing it; the record is dropped only when the stack
        /// reports unused, but the stack is cleared either way.
        /// </summary>
        private void ClearCharacterModelStack(string modelPrefab)
        {
            if (!string.IsNullOrEmpty(modelPrefab)) {
                string modelPath = GetModelPath(modelPrefab);
                if (ResourcePool.instance.HasResourcesStack(modelPath)) {
                    IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack(modelPath);
                    if (cResourceStack != null) {
                        if (cResourceStack.IsUnused)
                            RemoveModelWeightInfo(modelPrefab);
                        cResourceStack.ClearStack();
                    }
                }
            }
        }
        
        /// <summary>
        /// Queues every recorded prefab whose name contains "_ghost", disposes those whose stacks
        /// are unused, then unloads unused resources. Clearing the list first discards any
        /// candidates left pending by CheckDisposeModel.
        /// </summary>
        public void DisposeGhostModels()
        {
            _disposeCandidateList.Clear();
            
            for (int i = 0; i < _characterModelWeightInfoList.Count; i++) {
                CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                if (weightInfo != null) {
                    string modelPrefab = weightInfo.ModelPrefab;
                    if (!string.IsNullOrEmpty(modelPrefab) && modelPrefab.Contains("_ghost") && !_disposeCandidateList.Contains(modelPrefab)) {
                        _disposeCandidateList.Add(modelPrefab);
                    }
                }
            }
            
            if (_disposeCandidateList.Count > 0) {
                for (int i = 0; i < _disposeCandidateList.Count; i++) {
                    DisposeCharacterModel(_disposeCandidateList[i]);
                }
                _disposeCandidateList.Clear();
                
                PreloadManager.instance.UnloadUnusedResources();
            }
        }
        
        /// <summary>
        /// Disposes only when the stack exists and reports unused, then drops the record; a model
        /// still in use keeps both its stack and its record.
        /// </summary>
        private void DisposeCharacterModel(string modelPrefab)
        {
            string modelPath = GetModelPath(modelPrefab);
            if (ResourcePool.instance.HasResourcesStack(modelPath)) {
                IResourcesStack cResourceStack = ResourcePool.instance.GetResourcesStack(modelPath);
                if (cResourceStack != null && cResourceStack.IsUnused) {
                    ResourcePool.instance.Dispose(modelPath, false);
                    RemoveModelWeightInfo(modelPrefab);
                }
            }
        }

        private void LogModelWeightInfo()
        {
        }
        
        /// <summary>
        /// Rebuilds the candidate list from every recorded prefab not in the exception list,
        /// disposes the unused ones and empties the list. Exception names are model names, mapped
        /// to prefab names first. With a null or empty exception list no rebuild happens, and only
        /// the candidates already pending are disposed. Unlike DisposeGhostModels, this method does
        /// not call UnloadUnusedResources.
        /// </summary>
        public void DisposeCharacterModelExcept(List<string> exceptionModelList)
        {
            //예외 목록을 매칭명으로 바꾼다.
            List<string> exceptionMatchList = new List<string>();
            if (exceptionModelList != null) {
                for (int i = 0; i < exceptionModelList.Count; i++) {
                    string modelPrefab = GetModelPrefab(exceptionModelList[i]);
                    if (!string.IsNullOrEmpty(modelPrefab) && !exceptionMatchList.Contains(modelPrefab)) {
                        exceptionMatchList.Add(modelPrefab);
                    }
                }
            }
            
            if (exceptionMatchList != null && exceptionMatchList.Count > 0) {
                //Dispose 대상 목록을 지운다.
                for (int i = _disposeCandidateList.Count - 1; i >= 0; i--) {
                    string modelPrefab = _disposeCandidateList[i];
                    if (exceptionMatchList.Contains(modelPrefab)) {
                        _disposeCandidateList.RemoveAt(i);
                    }
                }
                
                //Dispose 대상 목록을 새로 만든다.
                for (int i = 0; i < _characterModelWeightInfoList.Count; i++) {
                    CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                    if (weightInfo != null) {
                        string modelPrefab = weightInfo.ModelPrefab;
                        if (!string.IsNullOrEmpty(modelPrefab) && !exceptionMatchList.Contains(modelPrefab) && !_disposeCandidateList.Contains(modelPrefab)) {
                            _disposeCandidateList.Add(modelPrefab);
                        }
                    }
                }
            }
            
            if (_disposeCandidateList.Count > 0) {
                for (int i = 0; i < _disposeCandidateList.Count; i++) {
                    DisposeCharacterModel(_disposeCandidateList[i]);
                }
            }
            
            _disposeCandidateList.Clear();
        }
        
        /// <summary>
        /// Registered by Init and run at the end of each game phase; it acts only in the
        /// reward-selection phase.
        /// </summary>
        public void OnEndPhaseHandler()
        {
            if (GamePhaseManager.Instance.GamePhase == EGamePhase.EGP_SELECT_REWARD) {
                // Once the reward phase starts, combat models drop to Normal. From then on
                // they can be candidates for any load type.
                for (int i = 0; i < _characterModelWeightInfoList.Count; i++) {
                    CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                    if (weightInfo != null && weightInfo.ModelType == CharacterModelType.Combat)
                        weightInfo.ModelType = CharacterModelType.Normal;
                }
            }
        }
        
        /// <summary>
        /// Runs after each completed load when the option is on. It does nothing further until the
        /// loaded count has reached the cap.
        /// </summary>
        private void CheckDisposeModel(CharacterModelType currentModelType, string modelPrefab)
        {
            //로드가 언제됐고 현재 모델타입이 어떻든간에 먼저 캔디데이트 리스트에서 제외시킨다.
            if (_disposeCandidateList.Contains(modelPrefab)) {
                _disposeCandidateList.Remove(modelPrefab);
            }
            
            if (LoadedModelCount >= MaxModelCount) {
                List<CharacterModelWeightInfo> lowValueModelList = GetLowValueWeightInfo(currentModelType);
                if (lowValueModelList != null) {
                    for (int i = 0; i < lowValueModelList.Count; i++) {
                        CharacterModelWeightInfo weightInfo = lowValueModelList[i];
                        // The model that has just loaded is never queued, and a prefab already
                        // queued is not added twice.
                        if (weightInfo != null && weightInfo.ModelPrefab != modelPrefab && !_disposeCandidateList.Contains(weightInfo.ModelPrefab)) {
                            _disposeCandidateList.Add(weightInfo.ModelPrefab);
                        }
                    }
                }
                
                // If the wait limit is 3 and three or more candidates are queued, all of them are
                // disposed and unused resources are unloaded; with fewer, they stay queued and
                // only their stacks are cleared.
                bool clearModelWeight = (_disposeCandidateList.Count >= OptionManager.Instance.MaxDisposeWaitingCount);
                if (clearModelWeight) {
                    for (int i = 0; i < _disposeCandidateList.Count; i++) {
                        DisposeCharacterModel(_disposeCandidateList[i]);
                    }
                    _disposeCandidateList.Clear();
                    
                    PreloadManager.instance.UnloadUnusedResources();
                }
                else {
                    //캔디데이트 리스트에 올라와있어도 바로 해제하지 않는다.
                    for (int i = 0; i < _disposeCandidateList.Count; i++) {
                        ClearCharacterModelStack(_disposeCandidateList[i]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Sort key for eviction order: nulls first, then lower ModelType by enum value, with ties
        /// passed to comparerWeight.
        /// </summary>
        private int comparerModelType(CharacterModelWeightInfo a, CharacterModelWeightInfo b)
        {
            if (a == null)
                return -1;
            else if (b == null)
                return 1;
            else if (a.ModelType > b.ModelType)
                return 1;
            else if (a.ModelType < b.ModelType)
                return -1;
            return comparerWeight(a, b);
        }
        
        /// <summary>
        /// Prefabs with empty names sort first, then ghost prefabs before non-ghost ones, then
        /// lower (older) weight, with ties passed to comparerHitCount.
        /// </summary>
        private int comparerWeight(CharacterModelWeightInfo a, CharacterModelWeightInfo b)
        {
            if (a == null)
                return -1;
            else if (b == null)
                return 1;
            else if (string.IsNullOrEmpty(a.ModelPrefab))
                return -1;
            else if (string.IsNullOrEmpty(b.ModelPrefab))
                return 1;
            else if (a.ModelPrefab.Contains("_ghost") && !b.ModelPrefab.Contains("_ghost"))
                return -1;
            else if (b.ModelPrefab.Contains("_ghost") && !a.ModelPrefab.Contains("_ghost"))
                return 1;
            else if (a.Weight > b.Weight)
                return 1;
            else if (a.Weight < b.Weight)
                return -1;
            return comparerHitCount(a, b);
        }
        
        /// <summary>
        /// Fewer hits sort first; a full tie returns 0, and List.Sort is unstable, so tied records
        /// may end up in either order.
        /// </summary>
        private int comparerHitCount(CharacterModelWeightInfo a, CharacterModelWeightInfo b)
        {
            if (a == null)
                return -1;
            else if (b == null)
                return 1;
            else if (a.Hit > b.Hit)
                return 1;
            else if (a.Hit < b.Hit)
                return -1;
            return 0;
        }
        
        /// <summary>
        /// Builds one line per record in the form "prefab | type / weight / hit", skipping null
        /// entries.
        /// </summary>
        public List<string> GetModelWeightInfo()
        {
            List<string> resultList = new List<string>();
            for (int i = 0; i < _characterModelWeightInfoList.Count; i++) {
                CharacterModelWeightInfo weightInfo = _characterModelWeightInfoList[i];
                if (weightInfo != null) {
                    string logInfo = weightInfo.ModelPrefab + " | ";
                    logInfo += weightInfo.ModelType + " / " + weightInfo.Weight + " / " + weightInfo.Hit;
                    resultList.Add(logInfo);
                }
            }
            return resultList;
        }
    }
}
