/*
 * Collects accomplished feats from a server JSON "feats" array into a queue. Callers take them out
 * one at a time, in arrival order, with Pop.
 */
using System.Collections.Generic;

using UnityEngine;


namespace Corgi.GameLogic
{
    public class UpdateAccomplishFeats
    {
        private Queue<FeatInfo> m_queueFeat = new Queue<FeatInfo>();


        public UpdateAccomplishFeats()
        {
        }

        /// <summary>
        /// Returns false for null JSON or a missing "feats" field. Each call appends to the queue
        /// and does not clear it.
        /// </summary>
        public bool Load(JSONObject json)
        {            
            if (json == null)
            {
                return false;
            }

            if (json.HasField("feats") == false)
            {
                return false;
            }

            foreach (JSONObject jsonData in CorgiJson.ParseArray(json, "feats"))
            {
                FeatInfo info = new FeatInfo();
                info.Load(jsonData);

                m_queueFeat.Enqueue(info);
            }

            return true;
        }

        /// <summary>
        /// Returns null on an empty queue instead of letting Dequeue throw.
        /// </summary>
        public FeatInfo Pop()
        {
            if (HasFeats == false)
            {
                return null;
            }

            return m_queueFeat.Dequeue();
        }

        public bool HasFeats
        {
            get { return (m_queueFeat.Count > 0); }
        }
    }
}
