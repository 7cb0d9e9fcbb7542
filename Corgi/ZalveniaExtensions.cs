/*
 * Extension helpers for Unity objects: releasing through a PrefabObject component or destroying,
 * tutorial tagging, per-axis local position setters, hierarchy paths, NGUI colour hex strings,
 * resetting a scroll view and removing mesh colliders.
 */
using UnityEngine;
using System;
using System.Text;
using Corgi.UI;

namespace Corgi
{
	public static class CorgiExtensions
	{
		public static void FreeObject(this GameObject go, float delay)
		{
			// An object carrying PrefabObject is handed to its Free with the same delay instead of
			// being destroyed.
			PrefabObject obj = go.GetComponent<PrefabObject>();
			if (obj != null)
			{
				obj.Free(delay);
			}
			else
			{
				GameObject.Destroy(go, delay);
			}
		}

		public static void FreeObject(this GameObject go)
		{
			FreeObject(go, 0f);
		}

		public static bool SetTutorialTag(this GameObject go, string tagName)
		{
			TutorialObjectTag tog = go.GetComponent<TutorialObjectTag>();
			if (tog == null)
			{
				tog = go.AddComponent<TutorialObjectTag>() as TutorialObjectTag;
			}

			if (tog != null)
			{
				tog.SetTutorialTag(tagName);
				return true;
			}
			return false;
		}

		public static bool SetTutorialTag(this GameObject go, string tagName, int index)
		{
			// Surrounding whitespace is trimmed from the name before it is combined with the
			// index, so " Slot " and "Slot" give the same tag.
			return SetTutorialTag(go, CorgiString.Format("{0}{1}", tagName.Trim(), index));
		}

		#region Transform

		public static void SetLocalPositionX(this Transform trans, float posX)
		{
			if (trans == null)
				return;

			// localPosition returns a copy, so the axis is changed on the copy and then written
			// back.
			var pos = trans.localPosition;
			pos.x = posX;
			trans.localPosition = pos;
		}

		public static void SetLocalPositionY(this Transform trans, float posY)
		{
			if (trans == null)
				return;

			var pos = trans.localPosition;
			pos.y = posY;
			trans.localPosition = pos;
		}

		public static void SetLocalPositionZ(this Transform trans, float posZ)
		{
			if (trans == null)
				return;

			var pos = trans.localPosition;
			pos.z = posZ;
			trans.localPosition = pos;
		}

		public static string GetPath(this Transform trans)
		{
			// Recurses up to the root, so in the formatted result the parent's path comes first
			// and this transform's name last.
			if(trans.parent == null)
				return trans.name;
			else
				return CorgiString.Format("{0}.{1}", GetPath(trans.parent), trans.name);
		}

		#endregion

		#region Vector3

		public static Vector3 Clone(this Vector3 vector)
		{
			Vector3 newVector = new Vector3();
			newVector.x = vector.x;
			newVector.y = vector.y;
			newVector.z = vector.z;
			return newVector;
		}

		#endregion

		#region Color

		public static string ToHexString(this Color color)
		{
			StringBuilder sb = new StringBuilder();
			float[] rgba = { color.r, color.g, color.b, color.a };
			foreach (var c in rgba)
			{
				//NGUI Color&Hex 변환공식 - 일반 HEX변환과 방식이 다르다.
				int hexVal = (int)Math.Round(c * 255);

				if (hexVal < 16)
					sb.Append("0");

				sb.Append(Convert.ToString(hexVal, 16).ToUpper());
			}
			return sb.ToString();
		}

		#endregion

		#region NGUI Scroll

		//컨텐츠 하단으로 갱신 시켜주기
		public static void ResetBottomPosition(this UIScrollView scrollView)
		{
			if (NGUITools.GetActive(scrollView))
			{
				// Bounds are recalculated first so the drag amount applies to the current content
				// size.
				scrollView.InvalidateBounds();

				//Bottom으로 갱신시켜주기
				Vector2 pivotOffset = NGUIMath.GetPivotOffset(scrollView.contentPivot);

				scrollView.SetDragAmount(pivotOffset.x, pivotOffset.y, false);
				scrollView.SetDragAmount(pivotOffset.x, pivotOffset.y, true);
			}
		}

		#endregion

		public static void DestroyMeshColliders(this GameObject go)
		{
			if (go == null)
				return;

			// Includes inactive children; Destroy removes the colliders at the end of the frame,
			// not immediately.
			MeshCollider[] mcs = go.GetComponentsInChildren<MeshCollider>(true);
			int count = 0;
			if (mcs != null)
			{
				count = mcs.Length;
				for (int i = 0; i < mcs.Length; i++)
				{
					UnityEngine.Object.Destroy(mcs[i]);
				}
			}
		}
	}
}
