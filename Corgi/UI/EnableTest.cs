using UnityEngine;
using System;

namespace Corgi.UI
{
    public class EnableTest : MonoBehaviour {

        /// <summary>
        /// Activated and called on this component's tenth frame, if it is assigned.
        /// </summary>
        public EnableTest obj;

        protected PopupBase popupBase;
        protected int count = 0;

        // Use this for initialization
        void Awake () {
            popupBase = transform.GetComponent<PopupBase>();
        }
        // Use this for initialization
        void Start () {
        
        }
        
        // Update is called once per frame
        void Update () {
            // count keeps rising, so the block runs only on the tenth Update.
            count++;
            if( obj!=null && count == 10){
                obj.gameObject.SetActive(true);
                obj.Func();
            }
        }
        
        public void Func()
        {
        }

        void OnEnable(){
        }
    }
}
