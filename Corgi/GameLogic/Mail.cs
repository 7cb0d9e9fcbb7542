/*
 * Holds one mailbox entry as the server sends it. Load copies the fields out of a JSON object into
 * private fields, and read-only properties expose them; only IsRead, AttachGet and TitleCode can
 * be changed afterwards. Integer flags become booleans, a present deleteTime marks the mail
 * deleted, and a non-null global id marks it as a global mail. Mailbox builds one Mail per JSON
 * entry and keeps only those not marked deleted.
 */
using System;

namespace Corgi.GameLogic
{
    public class Mail
    {
        /* 서버 프로토콜을 위해 선언된 변수 */
        private string _mailId = null;
        private string _globalMailId = null;
        private string _mailType = null;

        private string _senderType = null;
        private string _senderId = null;
        private string _senderNickname = null;
        private int _senderCharacter = 0;
        private long _senderSkinCode = 0;
        private string _message = null;
        private string _attachType = null;
        private long _attachValue = 0;
        private int _attachStack = 0;
        private string _attachGetTime = null;
        private string _sendDateTime = null;

        private bool _isRead = false;
        private bool _attachGet = false;
        private bool _deleted = false;


        /// <summary>
        /// Left at 0 unless the payload carries a valid titleCode. The setter lets callers change
        /// it after loading.
        /// </summary>
        private int _titleCode;
        /* 서버 프로토콜을 위해 선언된 변수 */

        public Mail()
        {

        }

        public string Id
        {
            get { return _mailId; }
        }

        public string MailType
        {
            get { return _mailType; }
        }

        public string SenderNickName
        {
            get { return _senderNickname; }
        }

        public long SenderSkinCode
        {
            get { return _senderSkinCode; }
        }

        public string SenderId
        {
            get { return _senderId; }
        }

        public string Message
        {
            get { return _message; }
        }

        public string SendDateTime
        {
            get { return _sendDateTime; }
        }

        public string AttachType
        {
            get { return _attachType; }
        }

        public string SenderType
        {
            get { return _senderType; }
        }

        public int SendCharacter
        {
            get { return _senderCharacter; }
        }

        public long AttachValue
        {
            get { return _attachValue; }
        }

        public int AttachStack
        {
            get { return _attachStack; }
        }

        /// <summary>
        /// Writable so the client can mark a mail read locally. The next Load overwrites it from
        /// the server's isRead flag.
        /// </summary>
        public bool IsRead
        {
            set { _isRead = value; }
            get { return _isRead; }
        }

        /// <summary>
        /// Writable so the client can record a claimed attachment. The next Load overwrites it from
        /// attachGet.
        /// </summary>
        public bool AttachGet
        {
            get { return _attachGet; }
            set { _attachGet = value; }
        }

        /// <summary>
        /// Set only by Load. It is true whenever the payload has a non-null deleteTime.
        /// </summary>
        public bool Deleted
        {
            get { return _deleted; }
        }

        public int TitleCode
        {
            get { return _titleCode; }
            set { _titleCode = value; }
        }

        #region Operation Method

        /// <summary>
        /// A mail counts as global only when globalMailId parsed to a non-null string.
        /// </summary>
        public bool IsGlobalMail()
        {
            if (_globalMailId != null) return true;
            return false;
        }

        /// <summary>
        /// Reads every field from the server JSON. It always returns true, so the result cannot
        /// signal a malformed payload.
        /// </summary>
        public bool Load(JSONObject json)
        {
            _mailId = CorgiJson.ParseString(json, "mailId");
            _globalMailId = CorgiJson.ParseString(json, "globalMailId");
            _mailType = CorgiJson.ParseString(json, "mailType");
            _senderType = CorgiJson.ParseString(json, "senderType");
            _senderId = CorgiJson.ParseString(json, "senderId");
            _senderNickname = CorgiJson.ParseString(json, "senderNickname");
            _senderCharacter = CorgiJson.ParseInt(json, "senderCharacter");
            _message = CorgiJson.ParseString(json, "message");
            _attachType = CorgiJson.ParseString(json, "attachType");
            _attachValue = CorgiJson.ParseLong(json, "attachValue");
            _attachStack = CorgiJson.ParseInt(json, "attachStack");
            _attachGetTime = CorgiJson.ParseString(json, "attachGetTime");
            // The send time comes from the key "ct" and is kept as the raw string.
            _sendDateTime = CorgiJson.ParseString(json, "ct");

            // Any non-zero value, such as 1 or 2, reads as true; only 0 reads as false.
            _isRead = (CorgiJson.ParseInt(json, "isRead") == 0) ? false : true;
            _attachGet = (CorgiJson.ParseInt(json, "attachGet") == 0) ? false : true;

            // titleCode and senderSkinCode are optional. When either is absent, its earlier value
            // is kept rather than reset; on a fresh Mail that value is 0.
            if (CorgiJson.IsValidInt(json, "titleCode"))
            {
                _titleCode = CorgiJson.ParseInt(json, "titleCode");
            }
            if (CorgiJson.IsValidLong(json, "senderSkinCode"))
            {
                _senderSkinCode = CorgiJson.ParseLong(json, "senderSkinCode");
            }

            // Only whether deleteTime is present matters; its value is not stored. Mailbox.Load
            // drops any mail flagged here.
            String deleteTime = CorgiJson.ParseString(json, "deleteTime");
            if (deleteTime != null)
            {
                _deleted = true;
            }
            else
            {
                _deleted = false;
            }
            return true;
        }
        #endregion
    }
}
