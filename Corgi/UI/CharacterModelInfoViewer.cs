/*
 * Holds two public integer counters, two public string lists and a private counter, and defines no
 * behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI {
	public class CharacterModelInfoViewer : MonoBehaviour {
		public int _maxCharacterModelCount = 0;
		public int _disposeWaitingCount = 0;
		int _count = 0;
		public List<string> _infoList = new List<string>();
		public List<string> _willDispose = new List<string>();
	}
}
