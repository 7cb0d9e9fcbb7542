/*
 * Builds bulletin-board requests to list threads, create a thread, like a thread and delete one.
 * The Get and NewThread classes each have an overload that adds a guildId field. Numeric values
 * are sent as strings, and thread messages are Base64-encoded. None of these classes parses the
 * reply beyond the base PostProcess.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.Protocol
{
    public class BulletinBoardGet : CorgiRequest
    {

        /// <summary>
        /// Sends skip and limit as strings for paging. For example, skip 20 with limit 10 asks for
        /// the third page of ten.
        /// </summary>
        public BulletinBoardGet(string subjectType, long subjectCode,  string sort, int skip, int limit, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/bulletinBoard/get";

            Params.AddField("subjectType", subjectType);
            Params.AddField("subjectCode", subjectCode.ToString());
            Params.AddField("sort", sort);
            Params.AddField("skip", skip.ToString());
            Params.AddField("limit", limit.ToString());

            validateParams(Params);
        }

        /// <summary>
        /// Identical to the first overload, except it also sends guildId.
        /// </summary>
        public BulletinBoardGet(string subjectType, long subjectCode, string guildId, string sort, int skip, int limit, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/bulletinBoard/get";

            Params.AddField("subjectType", subjectType);
            Params.AddField("subjectCode", subjectCode.ToString());
            Params.AddField("guildId", guildId);
            Params.AddField("sort", sort);
            Params.AddField("skip", skip.ToString());
            Params.AddField("limit", limit.ToString());

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
        }
    }

    public class BulletinBoardNewThread : CorgiRequest
    {

        public BulletinBoardNewThread(string subjectType, long subjectCode, string message, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/bulletinBoard/newThread";

            Params.AddField("subjectType", subjectType);
            Params.AddField("subjectCode", subjectCode.ToString());

            // 특수문자 방지를 위해 Base64 인코딩
            string encodedMessage = Crypt.EncodeBase64(message);
            // The server receives only the encoded form, never the raw message text.
            Params.AddField("message", encodedMessage);

            validateParams(Params);
        }

        /// <summary>
        /// Identical to the first overload, except it also sends guildId.
        /// </summary>
        public BulletinBoardNewThread(string subjectType, long subjectCode, string guildId, string message, CorgiRequestCallback callback) : base(callback)
        {
            Url = "/bulletinBoard/newThread";

            Params.AddField("subjectType", subjectType);
            Params.AddField("subjectCode", subjectCode.ToString());
            Params.AddField("guildId", guildId);

            // 특수문자 방지를 위해 Base64 인코딩
            string encodedMessage = Crypt.EncodeBase64(message);
            Params.AddField("message", encodedMessage);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
        }
    }

    public class BulletinBoardNewLike : CorgiRequest
    {

        public BulletinBoardNewLike(string threadId, CorgiRequestCallback callback) : base(callback)
        {
            // Only the thread id is sent. The reply is left to the base class and the callback.
            Url = "/bulletinBoard/newLike";

            Params.AddField("threadId", threadId);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
        }
    }

    public class BulletinBoardDeleteThread : CorgiRequest
    {

        public BulletinBoardDeleteThread(string threadId,  CorgiRequestCallback callback) : base(callback)
        {
            Url = "/bulletinBoard/delete";

            Params.AddField("threadId", threadId);

            validateParams(Params);
        }

        protected override void PostProcess(CorgiRequest req)
        {
            base.PostProcess(req);
        }
    }

}
