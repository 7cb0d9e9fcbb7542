/*
 * Back cover subclass whose Start only runs the base Start, adding no behaviour.
 */
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialBackCover : BackCover
    {
        public TutorialBackCover()
        {
        }

        protected override void Start()
        {
            base.Start();
        }
    }
}
