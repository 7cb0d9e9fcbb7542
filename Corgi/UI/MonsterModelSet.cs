/*
 * Loads monster models from a resource pool under this widget, keyed by index, and shows one of
 * them at a time. LoadMonster starts a coroutine that skips indices already loaded. It waits for
 * each resource stack, parents each new instance here hidden, then runs the callback and starts a
 * repeating animation trigger. ActiveMonster only toggles entries already in the dictionary, so it
 * is meaningful after loading. Destroying the object disposes the whole model folder in the pool.
 */
namespace Corgi.UI
{
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterModelSet : UIWidgetRegister
{
	/// <summary>
	/// Maps an index to its instantiated model; an index is loaded once and kept until the object
	/// is destroyed.
	/// </summary>
	private Dictionary<int, GameObject> m_dic = new Dictionary<int, GameObject>();
	
	/// <summary>
	/// Set after the first load completes, so later loads don't restart the repeating animation
	/// timer.
	/// </summary>
	private bool m_playSpecialAnimation;
	
	public struct Param
	{
		public int m_index;
		public string m_path;
		public Vector3 m_pos;
	}
	
	public delegate void LoadCompleted();
	
	public MonsterModelSet()
	{
		
	}
	
	protected override void Awake()
	{
		CorgiWidgetType = UIWidgetType.MonsterModelSet;
		base.Awake();
	}
	
	void Destroy()
	{
		Corgi.GameLogic.ResourcePool.instance.Dispose(CorgiConst.MONSTER_MODEL_FOLDER);
	}
	
	void OnDestroy()
	{
		Destroy();
	}
	
	public void ActiveMonster(int index)
	{
		foreach (KeyValuePair<int, GameObject> e in m_dic)
		{
			// Only the matching index stays active; an unknown index hides every model.
			bool v = e.Key == index;
			e.Value.SetActive(v);
		}
	}
	
	public void LoadMonster(Param[] i_aParams, LoadCompleted i_callback)
	{
		StartCoroutine(OnCrtLoadMonster(i_aParams, i_callback));
	}
	
	IEnumerator OnCrtLoadMonster(Param[] i_aParams, LoadCompleted i_callback)
	{
		foreach (var param in i_aParams)
		{
			// A repeated index, within one call or across calls, is skipped and keeps its first
			// model.
			if (true == m_dic.ContainsKey(param.m_index))
				continue;
			
			string strMonsterModelPath = CorgiString.Format("{0}{1}", CorgiConst.MONSTER_MODEL_FOLDER, param.m_path);
			var cResourceStack = Corgi.GameLogic.ResourcePool.instance.GetResourcesStack(strMonsterModelPath);
			// A path the pool can't resolve is skipped; the callback still runs at the end.
			if (null == cResourceStack)
				continue;
			
			// Checks once per frame until the stack has finished loading.
			while (false == cResourceStack.IsDone)
				yield return 0;
			
			var go = cResourceStack.Alloc();
			go.transform.parent = transform;
			go.transform.localPosition = param.m_pos;
			go.transform.localScale = Vector3.one;
			// Kept hidden until ActiveMonster selects it.
			go.SetActive(false);
			
			m_dic.Add(param.m_index, go);
		}
		
		if (null != i_callback)
			i_callback();
		
		if (false == m_playSpecialAnimation)
		{
			CancelInvoke("SpecialAnimation");
			// The first trigger fires 3 seconds after loading, then every 10 seconds.
			InvokeRepeating("SpecialAnimation", 3.0f, 10.0f);
		}
		m_playSpecialAnimation = true;
	}
	
	private void SpecialAnimation()
	{
		Debug.Log("SpecialAnimation");
		foreach (KeyValuePair<int, GameObject> e in m_dic)
		{
			if (false == e.Value.activeSelf)
				continue;
			
			// Only shown models get the trigger, and not while their "currentAction" bool is
			// already true.
			Animator anim = e.Value.GetComponentInChildren<Animator>();
			if (null != anim && false == anim.GetBool("currentAction"))
			{
				anim.SetTrigger("currentAction");
			}
		}
	}
}
}
