using System;
using System.Runtime.Serialization;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Logic base of items, units, skills and their comps: one spec row (_spec) and an id. A new
    /// object takes a running id from ObjectManager until Load sets the id the server sent.
    /// InitObject runs InitGameObject, where subclasses register their events, then Load and
    /// InitState.
    /// </summary>
    [Serializable]
    public class GameObject<T> : IGameObject, IDeserializationCallback where T : IStaticSpecData, new()
    {
        protected T _spec;
        protected string _id;

        public GameObject()
        {
            _id = ObjectManager.Instance.GetId(this).ToString();
        }

        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// -1 until a spec is loaded.
        /// </summary>
        public long Code
        {
            get { return _spec == null ? -1L : _spec.Code; }
        }

        public virtual bool InitObject(JSONObject json)
        {
            InitGameObject();

            if (!Load(json))
                return false;

            return InitState();
        }

        public virtual bool InitObject(long code)
        {
            InitGameObject();

            if (!Load(code))
                return false;

            return InitState();
        }

        public virtual bool Load(JSONObject json)
        {
            return json != null;
        }

        public virtual bool Load(long code)
        {
            return true;
        }

        public virtual bool InitState()
        {
            return true;
        }

        public virtual void ResetTemp()
        {
        }

        public virtual void OnDestroy()
        {
        }

        protected virtual void InitGameObject()
        {
        }

        /// <summary>
        /// Event handlers (EventManager) and the spec row's tables (StaticSpecData) are not saved
        /// with the object, so a loaded object registers its handlers again and gives its row the
        /// loaded tables.
        /// </summary>
        public virtual void OnDeserialization(object sender)
        {
            if (_spec != null)
                _spec.Init(CorgiStaticData.Instance.GetOrig(), CorgiStaticStringData.Instance.GetOrig());

            InitGameObject();
        }
    }
}
