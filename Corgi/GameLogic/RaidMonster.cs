/*
 * Holds one raid monster's state as read from server JSON, pairing its current hp with the maximum
 * hp taken from the unitInfo spec for its monster code.
 */
using System;
using Corgi;
using Corgi.Spec;
using Corgi.GameLogic;
using UnityEngine;
using System.Xml.Serialization;
using ProtoBuf;
using ICSharpCode.SharpZipLib.Zip;

namespace Corgi.GameLogic
{
    [System.Serializable]
    public class RaidMonster
    {
        public int monsterIndex;
        public string monsterId;
        public long monsterCode;
        public int hp;
        public int maxHp;


        public RaidMonster()
        {
        }

        /// <summary>
        /// Reads code, hp, id and index from json, then sets maxHp from the static unit spec for
        /// monsterCode. -1 marks that no spec was found.
        /// </summary>
        public void Load(global::JSONObject json)
        {
            this.monsterCode = CorgiJson.ParseLong(json, "monsterCode");
            this.hp = CorgiJson.ParseInt(json, "hp");
            this.monsterId = CorgiJson.ParseString(json, "monsterId");
            this.monsterIndex = CorgiJson.ParseInt(json, "monsterIndex");

            var data = (SpecUnitInfo)global::Singleton<global::CorgiStaticData>.Instance.GetData("unitInfo", this.monsterCode);
            if (data != null)
            {
                this.maxHp = data.hp;
            }
            else
            {
                this.maxHp = -1;
            }
        }
    }
}
