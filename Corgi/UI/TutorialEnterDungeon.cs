/*
 * Tutorial step that enters a chosen dungeon with a fixed three-slot party. Load reads the dungeon
 * code from param0 and the slot character codes from param1 to param3. Execute passes the whole
 * command to the popup manager's ExecuteEnterDungeon when a manager exists for the popup type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    /// <summary>
    /// 튜토리얼 지정 던전 진입 명령. ex) EnterDungeon_DungeonId_CharacterCode
    /// </summary>
    public class TutorialEnterDungeon : TutorialCommand
    {
        /// <summary>
        /// -1 marks a value not yet loaded; a successful Load replaces all four codes.
        /// </summary>
        private long _dungeonCode = -1;

        private long _characterCode0 = -1; //0번 슬롯 캐릭터 코드
        private long _characterCode1 = -1; //1번 슬롯 캐릭터 코드
        private long _characterCode2 = -1; //2번 슬롯 캐릭터 코드

        public TutorialEnterDungeon()
        {
        }

        /// <summary>
        /// 던전 아이디
        /// </summary>
        public long DungeonId
        {
            get { return _dungeonCode; }
        }

        /// <summary>
        /// 영웅 캐릭터 코드
        /// </summary>
        public long CharacterCode0
        {
            get { return _characterCode0; }
        }

        /// <summary>
        /// 영웅 캐릭터 코드
        /// </summary>
        public long CharacterCode1
        {
            get { return _characterCode1; }
        }

        /// <summary>
        /// 영웅 캐릭터 코드
        /// </summary>
        public long CharacterCode2
        {
            get { return _characterCode2; }
        }

        /// <summary>
        /// Builds a new three-entry list on every read, in slot order 0, 1, 2. For example, param1
        /// to param3 of "11", "-1", "12" give [11, -1, 12].
        /// </summary>
        public List<long> CharacterCodeList
        {
            get 
            {
                List<long> list = new List<long>();
                list.Add(CharacterCode0);
                list.Add(CharacterCode1);
                list.Add(CharacterCode2);
                return list;
            }
        }

        public override bool Load(long code)
        {
            bool spec = base.Load(code);
            if (!spec)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spec.param0))
            {
                // The code is parsed as int and widened to long, so param0 must fit the int range.
                // Non-numeric or out-of-range text throws instead of returning false.
                _dungeonCode = int.Parse(_spec.param0);
            }
            else
            {
                return false;
            }

            // The slot codes have no emptiness check, so an empty or non-numeric param1 to param3
            // makes long.Parse throw rather than making Load return false.
            _characterCode0 = long.Parse(_spec.param1);
            _characterCode1 = long.Parse(_spec.param2);
            _characterCode2 = long.Parse(_spec.param3);

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if(manager != null)
            {
                manager.ExecuteEnterDungeon(this);
            }
        }
    }
}
