/*
 * Holds a list together with a flag that records an unacknowledged reset. OnReset empties the list
 * and raises the flag, OnUpdate lowers it, and IsUpdate reports it. GetValue and the implicit
 * conversion both hand out the same internal list.
 */
using System;
using System.Collections.Generic;

namespace Corgi
{
    [Serializable]
    public class CorgiResetObject<T>
    {
        List<T> _valueList = null;
        bool _isUpdate = false;

        public CorgiResetObject()
        {
            _valueList = new List<T>();
        }

        public bool IsUpdate()
        {
            return _isUpdate;
        }

        /// <summary>
        /// The flag is set before clearing, so a caller polling IsUpdate sees the reset until it
        /// calls OnUpdate.
        /// </summary>
        public void OnReset()
        {
            _isUpdate = true;
            _valueList.Clear();
        }
        
        public void OnUpdate()
        {
            _isUpdate = false;
        }

        public List<T> GetValue()
        {
            return _valueList;
        }

        /// <summary>
        /// Returns the wrapped list itself, so changes through the result change this object's
        /// contents.
        /// </summary>
        public static implicit operator List<T>(CorgiResetObject<T> rObject)
        {
            return rObject._valueList;
        }
    }
}
