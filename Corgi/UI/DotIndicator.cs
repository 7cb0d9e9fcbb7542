/*
 * Lays out a horizontal row of UIToggle dots cloned from a template, centred on this object and
 * _gap apart, and turns on the dot whose zero-based index is _current. Changing MaxCount destroys
 * and rebuilds every dot. Changing Current only turns on the matching toggle, and the shared radio
 * group turns the rest off.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class DotIndicator : MonoBehaviour
	{
		public int Current
		{
			get { return _current; }
			set
			{
				if (_current != value)
				{
					_current = value;
					SetCurrentDot();
				}
			}
		}

		public int MaxCount 
		{
			get { return _maxCount; }
			set
			{
				if (_maxCount != value)
				{
					_maxCount = value;
					SetBaseDot();
					Current = _current;
				}
			}
		}

		void Start()
		{
			SetBaseDot();

			Current = _current;
		}

		void SetBaseDot()
		{
			if(baseDot == null)
				return;

			ClearBaseDot();

			// Each rebuild picks one random group number, so these dots form one radio group and
			// turning one on turns the others off.
			int radioGroupNumber = NGUITools.RandomRange(1, 1000);
			for (int i = 0; i < _maxCount; ++i)
			{
				GameObject go = Instantiate(baseDot.gameObject) as GameObject;
				if (go == null)
					continue;

				Vector3 pos = new Vector3(GetPosition(i), 0, 0);
				go.transform.parent = transform;
				go.transform.localPosition = pos;
				go.transform.localScale = new Vector3(1, 1, 1);
				go.SetActive(true);

				UIToggle toggle = go.GetComponent<UIToggle>();
				toggle.group = radioGroupNumber;
				baseDotList.Add(toggle);

				if (i == _current)
				{
					toggle.value = true;
				}
			}
		}

		void SetCurrentDot()
		{
			// An index outside the dot list leaves every toggle unchanged.
			for (int i = 0; i < baseDotList.Count; ++i)
			{
				if (i == _current)
				{
					UIToggle toggle = baseDotList[i];
					if (toggle != null)
					{
						toggle.value = true;
					}

					return;
				}
			}
		}

		void ClearBaseDot()
		{
			foreach(UIToggle temp in baseDotList)
			{				
				if (temp != null)
				{
					DestroyObject(temp.gameObject);
				}
			}

			// Emptying the list keeps a rebuild from holding stale entries for destroyed dots.
			baseDotList.Clear();
		}

		float GetPosition(int index)
		{			
			// This centres the row. With 4 dots halfCount is 1.5, so at the default gap of 16 they
			// sit at -24, -8, 8 and 24. With 3 dots, integer division gives 1, placing them at
			// -16, 0 and 16.
			float halfCount = (_maxCount % 2 == 1) ? (_maxCount / 2) : (_maxCount / 2 - 0.5f);

			return (((float)index) - halfCount) * _gap;
		}

		[SerializeField]
		UIToggle baseDot;

		[SerializeField]
		int _current = 1;

		[SerializeField]
		int _maxCount = 1;

		[SerializeField]
		float _gap = 16.0f;

		List<UIToggle> baseDotList = new List<UIToggle>();
	}
}
