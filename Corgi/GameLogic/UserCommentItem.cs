/*
 * Holds one comment thread entry, filled from a JSON node by Load: thread and subject ids, author
 * details, like count, message text, the "ct" value and whether the user has liked it.
 * CommentBoard creates these entries and loads one from each array node.
 */
namespace Corgi.GameLogic 
{
	public class UserCommentItem
    {
        public string threadId;
        public string subjectType;
        public long subjectCode;
        public string userId;
        public string userNickname;
        public int userTitleCode;
        public int likeCount;
        public string message;
        public string ct;
        public bool liked;

        /// <summary>
        /// Reads every key without a validity check and always returns true.
        /// </summary>
        public bool Load(JSONObject json)
        {
            this.threadId = CorgiJson.ParseString(json, "threadId");
            this.subjectType = CorgiJson.ParseString(json, "subjectType");
            this.subjectCode = CorgiJson.ParseLong(json, "subjectCode");
            this.userId = CorgiJson.ParseString(json, "userId");
            this.userNickname = CorgiJson.ParseString(json, "userNickname");
            this.userTitleCode = CorgiJson.ParseInt(json, "userTitleCode");
            this.likeCount = CorgiJson.ParseInt(json, "likeCount");
            this.message = CorgiJson.ParseString(json, "message");
            this.ct = CorgiJson.ParseString(json, "ct");

            // "liked" is read as text, and only the exact string "true" sets the flag. "True", "1"
            // or a missing key all give false.
            string likedStr = CorgiJson.ParseString(json, "liked");
            
            if(likedStr == "true") 
                this.liked = true;
            else 
                this.liked = false;

            return true;
        }
    }

}
