/*
 * Prepares a dungeon background object for display. Init first moves the whole hierarchy to the
 * below-UI layer and puts the root on the default sorting layer. It then either shows the listed
 * close-range view objects and lifts them to a higher sorting layer, or hides them. Null entries
 * in the list are skipped by both helpers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class DungeonBG : MonoBehaviour
    {
        /// <summary>
        /// Objects that are shown or hidden together by Init; entries may be null and are ignored.
        /// </summary>
        public List<GameObject> closeRangeViewObjects = new List<GameObject>();

        public void Init(bool showCloseRangeViewObjects)
        {
            CorgiArtTools.SetLayer(gameObject, CorgiLayer.BelowUILayer, true);
            CorgiArtTools.SetSortingLayer(gameObject, CorgiSortingLayer.Default);
            if(showCloseRangeViewObjects)
            {
                SetVisibleCloseRangeViewObjects(true);
                // Runs after the root is put on the Default sorting layer, so this per-object
                // sorting layer is the later setting.
                SetCloseRangeViewDepth();
            }
            else
            {
                SetVisibleCloseRangeViewObjects(false);
            }
        }
        
        protected void SetCloseRangeViewDepth()
        {
            foreach(GameObject go in closeRangeViewObjects)
            {
                if (go != null)
                {
                    CorgiArtTools.SetSortingLayer(go, CorgiSortingLayer.SL_Level9);
                }
            }
        }
        
        protected void SetVisibleCloseRangeViewObjects(bool visible)
        {
            foreach (GameObject go in closeRangeViewObjects)
            {
                if (go != null)
                {
                    go.SetActive(visible);
                }
            }
        }
    }
}
