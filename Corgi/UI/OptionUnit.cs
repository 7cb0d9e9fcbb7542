/*
 * Entry set in the Inspector that pairs an option's GameObject with two flags, both true by
 * default, saying whether it is used on iOS and whether it is used only in Korean; the properties
 * are read-only.
 */
using System;
using UnityEngine;

namespace Corgi.UI
{
    [Serializable]
    public class OptionUnit
    {
        public GameObject GameObject
        {
            get { return optionUnit; }
        }
        [SerializeField]
        private GameObject optionUnit;

        public bool UseInIOS
        {
            get { return useInIOS; }
        }
        [SerializeField]
        private bool useInIOS = true;

        public bool UseOnlyInKorean
        {
            get { return useOnlyInKorean; }
        }
        [SerializeField]
        private bool useOnlyInKorean = true;
    }
}
