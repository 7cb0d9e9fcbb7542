/*
 * Fetches partner candidates and builds one SuggestList from two arrays in the response: actual
 * friends first, then server suggestions, each loaded into a Partner and flagged by isSuggest.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
	public class FriendGetPartnerList : CorgiRequest
	{
        /// <summary>
        /// Filled only by PostProcess, with friends placed before suggestions.
        /// </summary>
        private List<Partner>       _suggestList = new List<Partner>();
		
		public FriendGetPartnerList(CorgiRequestCallback callback) : base(callback)
        {
            this.Url = "/friend/getPartnerList";
			validateParams(Params);
		}

        public List<Partner> SuggestList { get { return _suggestList; } }
		
		protected override void PostProcess(CorgiRequest req)
		{
			base.PostProcess(req);
			JSONObject responseResult 		= req.Response;
            List<JSONObject> friendList 	= CorgiJson.ParseArray(responseResult["result"], "friendList");
            foreach (JSONObject listItem in friendList)
            {
                string time = CorgiJson.ParseString(listItem, "friendTime");
                if (time == null) continue; // 친구가 아닌 계정 스킵
                Partner friend = new Partner();
                // In both loops, an entry whose Load returns false is dropped instead of being
                // added.
                if (!friend.Load(listItem)) continue;

                friend.isSuggest = false;
                _suggestList.Add(friend);
            }

            // Suggestions get no friendTime check and are marked isSuggest true.
            List<JSONObject> suggestList = CorgiJson.ParseArray(responseResult["result"], "suggestList");
            foreach (JSONObject listItem in suggestList)
            {
                Partner friend = new Partner();
                if (!friend.Load(listItem)) continue;

                friend.isSuggest = true;
                _suggestList.Add(friend);
            }
		}
	}
}
