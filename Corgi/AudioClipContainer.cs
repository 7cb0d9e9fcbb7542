/*
 * Maps string keys to audio clips set in the Unity inspector. Init must run once to copy the
 * serialized list into a dictionary before FindAudioClip can return anything, and lookups
 * lowercase the key first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi
{
    public class AudioClipContainer : MonoBehaviour
    {
	[Serializable]
	public class Data
	{
		public string m_key;
		public AudioClip m_clip;
	}	

	[SerializeField]
	private List<Data> m_list = new List<Data>();
	
	private Dictionary<string, AudioClip> m_dicContainer = new Dictionary<string, AudioClip>();


	public void Init() 
	{
		foreach(var jtr in m_list)
 		{
 			// A duplicate key throws here, and so does a second call to Init. Keys are stored as
 			// entered, so only lowercase keys can be found.
 			m_dicContainer.Add(jtr.m_key, jtr.m_clip);
 		}	
	}

        public AudioClip FindAudioClip(string i_strKey)
        {
            i_strKey = i_strKey.ToLower();
            if(!m_dicContainer.ContainsKey(i_strKey))
            {
                // 지원하지 않는 Audio Clip 입니다.
                UnityEngine.Debug.LogError("[AudioClipContainer] Can not find AudioClip : " + i_strKey);
                return null;
            }

            return m_dicContainer[i_strKey];
        }

    }

}
