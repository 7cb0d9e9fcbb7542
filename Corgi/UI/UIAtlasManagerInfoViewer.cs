/*
 * Component holding a public, Inspector-serialized list of info strings and a private counter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class UIAtlasManagerInfoViewer : MonoBehaviour
    {
        private int _count;

        public List<string> _infoList = new List<string>();
    }
}
