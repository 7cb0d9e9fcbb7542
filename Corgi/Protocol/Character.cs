/*
 * Builds character requests for info, flagship change, enhancement and training. Each applies the
 * server's reply to the local Player data and raises GamePhaseManager invalidation flags so the UI
 * refreshes. CharacterEnhance sends its enum values with a lowercased first letter. It then adds
 * the returned enhance value to the matching local stat bonus before reloading the character from
 * the response.
 */
using System.Collections.Generic;

using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
    /// <summary>
    /// 캐릭터 기본 정보 조회
    /// </summary>
    public class CharacterInfo : CorgiRequest
    {
        public CharacterInfo(string characterId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/character/info";

            Params.AddField("characterId", characterId);

            validateParams(Params);
        }
    }

    public class CharacterSetFlagShip : CorgiRequest
    {
        private string _newFlagShipCharId;

        public CharacterSetFlagShip(string characterId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/character/setFlagShip";

            Params.AddField("characterId", characterId);

            // Kept so PostProcess can apply the change and callers can read it back as
            // CharacterId.
            _newFlagShipCharId = characterId;

            validateParams(Params);
        }

        public string CharacterId
        {
            get
            {
                return _newFlagShipCharId;
            }
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            // PostProcess applies the change locally, then marks the character list for a refresh.
            Player.Instance.SetFlagShipCharacter(_newFlagShipCharId);
            GamePhaseManager.Instance.InvalidateCharacterList = true; // 전대 리스트 갱신하기
        }
    }

    /// <summary>
    /// 캐릭터를 강화한다.
    /// </summary>
    public class CharacterEnhance : CorgiRequest
    {
        private ResourceResult _resourceResult;
        private int _enhanceValue;
        private CharEnhanceStat _enhanceStat;
        private string _characterId;

        public CharacterEnhance(string characterId, PaymentType payment, CharEnhanceStat stat, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/character/enhance";

            Params.AddField("characterId",characterId);
            // Enum names are sent in camelCase. For example, AttackPower becomes "attackPower".
            Params.AddField("payment", OnConvertToString(payment.ToString()));
            Params.AddField("stat", OnConvertToString(stat.ToString()));

            _characterId = characterId;
            // Kept so PostProcess knows which bonus field to raise.
            _enhanceStat = stat;

            validateParams(Params);
        }

        public ResourceResult ResourceResult
        {
            get
            {
                return _resourceResult;
            }
        }

        public int EnhanceValue
        {
            get
            {
                return _enhanceValue;
            }
        }

        public CharEnhanceStat EnhanceStat
        {
            get
            {
                return _enhanceStat;
            }
        }

        // API 통신을 위하여 받아온 Enum의 첫 글자를 소문자로 바꿔줌.
        private string OnConvertToString(string inputStr)
        {
            // Lowercases only the first character and leaves the rest untouched. For example, "Hp"
            // becomes "hp".
            string returnStr = inputStr.Substring(0, 1).ToLower() + inputStr.Substring(1);
            return returnStr;
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject res = req.Response;

            JSONObject consumeResult = CorgiJson.ParseObject(res["result"], "consumeResult");
            // The consume result is kept for callers to read through ResourceResult.
            _resourceResult = Player.Instance.UpdateConsumeResult(consumeResult);

            JSONObject itemChanges = CorgiJson.ParseObject(res["result"], "itemChanges");
            ApiPostProcessor.UpdateItemChanges(itemChanges);

            JSONObject characterInfo = CorgiJson.ParseObject(res["result"], "character");

            // The server reports how much the stat rose, and that amount is added to the matching
            // Plus field below.
            _enhanceValue = CorgiJson.ParseInt(res["result"], "enhanceValue");

            // Looks up the local character by the id saved in the constructor.
            CharacterItem characterItem = Singleton<Player>.Instance.GetCharacter(_characterId);

            // Each CharEnhanceStat value maps to one Plus field. A stat with no branch changes no
            // bonus.
            if (_enhanceStat == CharEnhanceStat.Armor)
            {
                characterItem.PlusArmor += _enhanceValue;
            }
            else if (_enhanceStat == CharEnhanceStat.AttackPower)
            {
                characterItem.PlusAttackPower += _enhanceValue;
            }
            else if (_enhanceStat == CharEnhanceStat.CritRating)
            {
                characterItem.PlusCritRating += _enhanceValue;
            }
            else if (_enhanceStat == CharEnhanceStat.Hp)
            {
                characterItem.PlusHp += _enhanceValue;
            }
            else if (_enhanceStat == CharEnhanceStat.LuckRating)
            {
                characterItem.PlusLuckRating += _enhanceValue;
            }
            else if (_enhanceStat == CharEnhanceStat.SpellPower)
            {
                characterItem.PlusSpellPower += _enhanceValue;
            }
            else if (_enhanceStat == CharEnhanceStat.SpellResist)
            {
                characterItem.PlusSpellResist += _enhanceValue;
            }

            // The local bonus is raised first, and then the character is reloaded from the
            // returned character object and its state reinitialized.
            characterItem.Load(characterInfo);
            characterItem.InitState();

            // 캐릭터 UI와 강화 가능 여부를 갱신하라는 플래그
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
        }
    }

    /// <summary>
    /// 캐릭터를 훈련한다.
    /// </summary>
    public class CharacterTrain : CorgiRequest
    {
        private string _trainCharId;

        public CharacterTrain(string characterId, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/character/train";

            Params.AddField("characterId", characterId);

            validateParams(Params);

            // Stored but not read anywhere in this class.
            _trainCharId = characterId;
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);

            JSONObject res = req.Response;

            JSONObject itemChanges = CorgiJson.ParseObject(res["result"], "itemChanges");
            JSONObject consumeResult = CorgiJson.ParseObject(res["result"], "consumeResult");
            // Character rewards come back as an array and are applied to the player together with
            // the consume result.
            List<JSONObject> characterRewards = CorgiJson.ParseArray(res["result"], "characterRewards");

            ApiPostProcessor.UpdateItemChanges(itemChanges);
            Player.Instance.UpdateConsumeResult(consumeResult);
            Player.Instance.UpdateCharacterReward(characterRewards);

            // 캐릭터 UI와 강화 가능 여부를 갱신하라는 플래그
            Singleton<GamePhaseManager>.Instance.InvalidateCharacterInfo = true;
            // Training also spends resources, so the resource display is marked for refresh along
            // with the character info.
            Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
        }
    }
}
