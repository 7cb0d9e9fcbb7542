/*
 * Queues method calls on registered listener objects by name and runs them later. An invoke method
 * finds an instance method of that name on each listener through reflection, packs target, method
 * and arguments into a Memento and enqueues it. Update then drains the queue, so nothing runs
 * until Update is called. Null listeners are pruned before each dispatch, and a dispatch that
 * finds no target is reported through the static log event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Corgi
{
	public class InvokeListener
	{
		#region Delegate
		public delegate void OnLogCallback(string i_strLog);
		/// <summary>
		/// Static, so one subscriber receives messages from every InvokeListener instance; with no
		/// subscriber the message is dropped.
		/// </summary>
		public static event OnLogCallback OnLogHandler;

		private void OnLog(string i_strLog)
		{
			if (OnLogHandler != null)
			{
				OnLogHandler("[InvokeListener]" + i_strLog);
			}
		}

		#endregion Delegate
		#region Value Restart
		/// <summary>
		/// Holds one pending call; all mementos made by the same invoke call share one argument
		/// array.
		/// </summary>
		struct Memento
		{
			object m_cObject;
			System.Reflection.MethodInfo m_cInfo;
			object[] m_aParam;

			public Memento(object i_cObject, System.Reflection.MethodInfo i_cInfo, object[] i_aParam)
			{
				m_cObject = i_cObject;
				m_cInfo = i_cInfo;
				m_aParam = i_aParam;
			}

			public void Invoke()
			{
				m_cInfo.Invoke(m_cObject, m_aParam);
			}
		};



		//스레드 Enqueue
		Queue<Memento> m_queueMemento = new Queue<Memento>();

		//리스너 오브젝트목록
		List<object> m_listListeners = new List<object>();

		#endregion

		/// <summary>
		/// Duplicates are detected by reference, so adding the same object twice keeps a single
		/// entry.
		/// </summary>
		public void AddListener(object i_cObject)
		{
			//중복검사
			foreach (var p in m_listListeners)
			{
				if (p == i_cObject)
					return;
			}

			m_listListeners.Add(i_cObject);
		}

		public void RemoveListener(object i_cObject)
		{
			m_listListeners.Remove(i_cObject);
		}

		private void OnClearEmptyListener()
		{
			List<int> listRemoveDummy = new List<int>();
			//널체크
			for (int i = 0; i < m_listListeners.Count; i++)
			{
				if (m_listListeners[i] == null)
				{
					listRemoveDummy.Add(i);
				}
			}
			//여기서 삭제 반드시!
			for(int i = listRemoveDummy.Count - 1 ; i >= 0 ; --i)
			{
				// Indices were collected in ascending order, so removing from the last one back
				// keeps the earlier indices valid; nulls at 1 and 3 are removed as 3 and then 1.
				m_listListeners.RemoveAt(listRemoveDummy[i]);
			}
		}

		/// <summary>
		/// Queues the call on every listener that has an instance method of this name, public or
		/// not, without checking the arguments; a mismatch shows up only when Update invokes it.
		/// </summary>
		public void InvokeListenerCallBack(string i_strMethod, params object[] i_aParams)
		{
			OnClearEmptyListener();

			int nCount = 0;

			//호출할 리스너 함수에게 메모리 전달
			foreach (object cObject in m_listListeners)
			{
				if (cObject == null)
					continue;

				var cType = cObject.GetType();

				var info = cType.GetMethod(i_strMethod,
					System.Reflection.BindingFlags.Instance |
					System.Reflection.BindingFlags.Public |
					System.Reflection.BindingFlags.NonPublic);

				if (info == null)
					continue;

				Memento m = new Memento(cObject, info, i_aParams);
				m_queueMemento.Enqueue(m);
				nCount++;
			}

			if (nCount == 0)
				OnLog("Can not Find Listener " + i_strMethod + "()");							
		}

		/// <summary>
		/// Requires the exact argument count, and each argument's runtime type must equal the
		/// declared parameter type, so a null argument or a subclass instance is rejected.
		/// </summary>
		private bool OnCheckParams(System.Reflection.MethodInfo i_cInfo, params object[] i_aParams)
		{
			System.Reflection.ParameterInfo[] listParams = i_cInfo.GetParameters();

			//파라미터 개수 체크
			if (listParams.Length != i_aParams.Length)
			{
				OnLog("Params Count Wrong : " + i_cInfo.ReflectedType.Name + " / " + i_cInfo.Name + "()");
				return false;
			}

			//파라미터 타입 체크
			int nCount = 0;
			foreach (var p in listParams)
			{
				var par = i_aParams[nCount];

				if (par == null || p.ParameterType != par.GetType())
				{
					OnLog("Params Type Wrong : " + i_cInfo.ReflectedType.Name + " / " + i_cInfo.Name + "()");
					return false;
				}

				nCount++;
			}

			return true;
		}

		//최상위 리스너에 리스트로 받아온다. 파라미터를 체크한다.
		public void InvokeListenerStackFrameCallBack(params object[] i_aParams)
		{
			OnClearEmptyListener();

			// Frame 1 is the caller, so listeners are matched by the name of the method that
			// called this one.
			var fram = new System.Diagnostics.StackFrame(1);
			string strMethodName = fram.GetMethod().Name;

			int nCount = 0;
			//호출할 리스너 함수에게 메모리 전달
			foreach (var cObject in m_listListeners)
			{
				if (cObject == null)
					continue;

				var cType = cObject.GetType();

				var info = cType.GetMethod(strMethodName,
					System.Reflection.BindingFlags.Instance |
					System.Reflection.BindingFlags.Public |
					System.Reflection.BindingFlags.NonPublic);

				if (info == null)					
					continue;

				if (OnCheckParams(info, i_aParams))
				{
					Memento m = new Memento(cObject, info, i_aParams);
					m_queueMemento.Enqueue(m);
					nCount++;
				}					
			}

			if (nCount == 0)
				OnLog("Can not Find Listener : " + strMethodName + "()");
		}

		//자신의 스레드에 호출하는 함수가 있으면 호출시켜준다.
		public void Update()
		{
			// Calls run in queue order; a call enqueued by a running callback is also run in this
			// same loop.
			while (m_queueMemento.Count > 0)
			{
				var m = m_queueMemento.Dequeue();
				m.Invoke();
			}
		}

	}
}
