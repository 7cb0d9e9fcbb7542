/*
 * Collects asset paths to preload, keeping one element per path, and each element reports how many
 * instances it needs through GetMaxCount. A collecter's Add creates the element the first time it
 * sees a path and stores it in a dictionary keyed by path. GetElements then returns those elements
 * as an array. Monster models count their additions per stage and report the highest count for any
 * stage. Skill effects keep the count given when the path was first registered.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	public abstract class IPreloadCollecterElement
	{
		private string m_strPath = null;

		public abstract void Add(int i_nIndex);

		public abstract int GetMaxCount();

		public IPreloadCollecterElement(string i_strPath)
		{
			m_strPath = i_strPath;
		}

		public string strPath
		{
			get
			{
				return m_strPath;
			}
		}
	}

	public abstract class IPreloadCollecter
	{
		protected Dictionary<string, IPreloadCollecterElement> m_dic = new Dictionary<string, IPreloadCollecterElement>();

		protected IPreloadCollecter()
		{
		}

		/// <summary>
		/// The array follows the dictionary's enumeration order, so callers should not depend on
		/// the order of the elements.
		/// </summary>
		public IPreloadCollecterElement[] GetElements()
		{
			List<IPreloadCollecterElement> list = new List<IPreloadCollecterElement>();

			foreach(var element in m_dic)
			{
				list.Add(element.Value);
			}

			return list.ToArray();
		}

		public void Clear()
		{
			m_dic.Clear();
		}
	}
	
	public class MonsterModelCollecter : IPreloadCollecter
	{
		public class Element : IPreloadCollecterElement
		{
			/// <summary>
			/// Maps each index to the number of times Add was called with it.
			/// </summary>
			private Dictionary<int, int> m_dic = new Dictionary<int, int>();

			public Element(string i_strPath) : base(i_strPath)
			{
			}

			public override void Add(int i_nIndex)
			{
				if(m_dic.ContainsKey(i_nIndex) == false)
				{
					m_dic[i_nIndex] = 0;
				}

				int nCount = m_dic[i_nIndex];
				nCount += 1;

				m_dic[i_nIndex] = nCount;
			}

			public override int GetMaxCount()
			{
				int nCount = 0;
				foreach(var pair in m_dic)
				{
					// Gives the highest count for any one index. For example, Add(1), Add(1),
					// Add(2) gives {1:2, 2:1}, so the result is 2. An element with no additions
					// returns 0.
					nCount = Mathf.Max(nCount, pair.Value);
				}
				return nCount;
			}

			public void Clear()
			{
				m_dic.Clear();
			}
		}

		public MonsterModelCollecter()
		{
		}

		public void Add(int i_nStage, string i_strPath)
		{
			if(m_dic.ContainsKey(i_strPath) == false)
			{
				m_dic[i_strPath] = new Element(i_strPath);
			}
			m_dic[i_strPath].Add(i_nStage);
		}
	}

	public class SkillEffectCollecter : IPreloadCollecter
	{
		public class Element : IPreloadCollecterElement
		{
			private int m_nMax = 1;

			public Element(string i_strPath, int i_nMax) : base(i_strPath)
			{
				m_nMax = i_nMax;
			}

			public override void Add(int i_nIndex)
			{

			}

			public override int GetMaxCount()
			{
				return m_nMax;
			}
		}

		public SkillEffectCollecter()
		{
		}

		public void Add(string i_strPath, int i_nMax)
		{
			if(m_dic.ContainsKey(i_strPath) == false)
			{
				// Only the first registration of a path sets its count, so i_nMax on later calls
				// for the same path is ignored.
				m_dic[i_strPath] = new Element(i_strPath, i_nMax);
			}
		}
	}
}
