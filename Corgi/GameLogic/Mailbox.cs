/*
 * Keeps the client's list of live mails. Load rebuilds the list from the server's "mails" array
 * and skips any mail that carries a delete time; deleteMail removes one entry whose id matches.
 */
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    public class Mailbox
    {
        List<Mail> _mailList = new List<Mail>();
        public List<Mail> MailList
        {
            get { return _mailList; }
        }

        public Mailbox()
        {
        }

        #region Data Operation Methods

        public bool Load(JSONObject json)
        {
            // Clearing first makes Load a full replace, so a reload never duplicates mails.
            _mailList.Clear();

            List<JSONObject> arrMailsJson = CorgiJson.ParseArray(json, "mails");
            foreach (JSONObject jsonObject in arrMailsJson)
            {
                Mail mail = new Mail();
                mail.Load(jsonObject);
                if (mail.Deleted == false)
                {
                    _mailList.Add(mail);
                }
            }
            return true;
        }

        public bool deleteMail(Mail mail)
        {
            int indexer = -1;

            // The scan runs backwards and never stops early, so indexer ends at the lowest
            // matching index. Only that one entry is removed, and false means no id matched.
            for (int i = _mailList.Count - 1; i >= 0; --i)
            {
                if (_mailList[i].Id == mail.Id)
                {
                    indexer = i;
                }
            }
            if (indexer > -1)
            {
                _mailList.RemoveAt(indexer);
                return true;
            }
            return false;
        }
        #endregion
    }
}
