/*
 * Holds two comment lists parsed from one JSON object: ordinary comments from "threads" and best
 * comments from "bestThreads". It also answers whether a thread id belongs to the best list, which
 * is only meaningful after Load has filled that list.
 */
using System.Collections.Generic;

namespace Corgi.GameLogic 
{
	public class CommentBoard 
    {
        List<UserCommentItem> _userCommentList = new List<UserCommentItem>();
        public List<UserCommentItem> CommentList { get { return this._userCommentList; } }

        List<UserCommentItem> _bestCommentList = new List<UserCommentItem>();
        public List<UserCommentItem> BestCommentList { get { return this._bestCommentList; } }

        /// <summary>
        /// Both lists are cleared first, so a reload replaces the old data instead of adding to it.
        /// A missing key leaves its list empty, and the method returns true in every case.
        /// </summary>
        public bool Load(JSONObject json)
        {
            this._userCommentList.Clear();
            this._bestCommentList.Clear();

            if(CorgiJson.IsValid(json, "threads"))
            {
                foreach (var node in CorgiJson.ParseArray(json, "threads"))
			    {
                    var comment = new UserCommentItem();
                    comment.Load(node);
                    this._userCommentList.Add(comment);
                }
            }

            if(CorgiJson.IsValid(json, "bestThreads"))
            {
                foreach (var node in CorgiJson.ParseArray(json, "bestThreads"))
			    {
                    var comment = new UserCommentItem();
                    comment.Load(node);
                    this._bestCommentList.Add(comment);
                }
            }            
            return true;
        }

        /// <summary>
        /// Scans the best list in order and compares with string ==, which is ordinal and
        /// case-sensitive. An empty best list always gives false.
        /// </summary>
        public bool IsBestComment(string threadId)
        {
            foreach (var node in this._bestCommentList)
			{
                if(node.threadId == threadId)
                    return true;
            }
            return false;
        }
    }
}
