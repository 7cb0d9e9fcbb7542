using System.Linq;
using Corgi.UI;
using UnityEngine;

namespace Corgi.Tests.Heroes
{
	/// <summary>
	/// The heroes, equipment, guild store and ranking screens' tests: the screens' fixture (Ui1Fixture, through
	/// SocialFixture's guild and text helpers), and the scene parts a prefab would have held.
	/// </summary>
	public abstract class HeroesFixture : Corgi.Tests.Social.SocialFixture
	{
		protected static T Make<T>(string name) where T : Component
		{
			return new GameObject(name, typeof(T)).GetComponent<T>();
		}

		protected static T[] Many<T>(string name, int count) where T : Component
		{
			return Enumerable.Range(0, count).Select(i => Make<T>(name + i)).ToArray();
		}

		/// <summary>What a screen holds in one of its inspector fields.</summary>
		protected static T Field<T>(object component, string field)
		{
			for (System.Type type = component.GetType(); type != null; type = type.BaseType)
			{
				System.Reflection.FieldInfo info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (info != null)
					return (T)info.GetValue(component);
			}
			return default(T);
		}

		/// <summary>The message box with its sub pages (the confirmations that list items show them on a page of their own).</summary>
		protected static Dialog MessageBox()
		{
			Dialog dialog = Make<Dialog>("Dialog");
			dialog.subPageList = Many<DialogSubPageSet>("SubPage", (int)DialogSubType.ItemList + 1).ToList();
			dialog.subPageList.ForEach(page => page.owner = dialog);
			return dialog;
		}
	}
}
