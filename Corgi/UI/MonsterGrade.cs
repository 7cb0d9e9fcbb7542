/*
 * Grades 1 to 5 activate only the sprite at index grade minus one (grade 3 shows index 2); any
 * other grade, including the 0 set in Awake, deactivates them all.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class MonsterGrade : MonoBehaviour
	{
		[SerializeField]
		private UISprite[] gradeSprites = null;
		private int _monsterGrade = 0;

		public int Grade
		{
			get { return _monsterGrade; }
			set 
			{
				_monsterGrade = value;

				switch((value))
				{
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
						SetGradeSprite (_monsterGrade - 1);
						break;
					default:
						HideGradeSprite();
						break;
				}
			}
		}

		void Awake()
		{
			Grade = 0;
		}

		/// <summary>
		/// Null slots are skipped; an index outside the array, such as -1, activates none.
		/// </summary>
		private void SetGradeSprite(int index)
		{
			for (int n = 0; n < gradeSprites.Length; n++)
			{
				UISprite sprite = gradeSprites [n];
				if(sprite != null)
				{
					sprite.gameObject.SetActive (n == index);
				}
			}
		}

		private void HideGradeSprite()
		{
			SetGradeSprite (-1);
		}
	}
}
