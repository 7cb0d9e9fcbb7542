/*
 * Static helpers used around the client. They convert Unity Vector3 and Color values to and from
 * float lists, find the camera for a layer through NGUITools, map a curve name to a LeanTweenType,
 * and join lists into log text. Color lists use a 0–255 scale while Unity colors use 0–1. The
 * methods that convert from a list return a default value for null or wrong-length input instead
 * of throwing.
 */
using System;
using System.Collections.Generic;

namespace Corgi
{
    public static class CorgiTools
    {
        public static string GetPartialKey()
        {
            return "PARTIAL_KEY_PLACEHOLDER_3";
        }

        public static UnityEngine.Camera FindCameraForLayer(CorgiLayer corgiLayer)
        {
            // The CorgiLayer value is cast straight to an int layer number.
            return NGUITools.FindCameraForLayer((int)corgiLayer);
        }
        public static string FindCameraNameForLayer(CorgiLayer corgiLayer)
        {
            UnityEngine.Camera cam = FindCameraForLayer(corgiLayer);
            return (null != cam) ? cam.name : null;
        }        
        /// <summary>
        /// The name must match an enum member exactly, case included. Null or unmatched names,
        /// differently cased ones among them, fall back to linear.
        /// </summary>
        public static LeanTweenType GetLeanTweenEaseType(string orbitCurve)
        {
            LeanTweenType retValue = LeanTweenType.linear;
            if (null != orbitCurve)
            {
                foreach (LeanTweenType type in Enum.GetValues(typeof(LeanTweenType)))
                {
                    if (orbitCurve == type.ToString())
                    {
                        retValue = type;
                        break;
                    }
                }
            }
            return retValue;
        }


        public static UnityEngine.Vector3 ConvertToVector(List<float> list)
        {
            // Any count other than 3, a four-element color list included, gives the zero vector.
            if (null == list || list.Count != 3)
            {
                return UnityEngine.Vector3.zero;
            }

            return new UnityEngine.Vector3(list[0], list[1], list[2]);
        }

        public static List<float> ConvertToList(UnityEngine.Vector3 value)
        {
            List<float> list = new List<float>();
            list.Add(value.x);
            list.Add(value.y);
            list.Add(value.z);

            return list;
        }

        public static UnityEngine.Color ConvertToColor(List<float> list)
        {
            if (null == list || list.Count != 4)
            {
                return UnityEngine.Color.clear;
            }

            // For example, [255, 128, 0, 255] becomes (1, about 0.502, 0, 1). ConvertToList(Color)
            // multiplies back, so a round trip returns the list up to float rounding.
            return new UnityEngine.Color(list[0] / 255.0f, list[1] / 255.0f, list[2] / 255.0f, list[3] / 255.0f);
        }

        public static List<float> ConvertToList(UnityEngine.Color value)
        {
            List<float> list = new List<float>();
            list.Add(value.r * 255.0f);
            list.Add(value.g * 255.0f);
            list.Add(value.b * 255.0f);
            list.Add(value.a * 255.0f);

            return list;
        }

        public static string ToLogText(List<float> list)
        {
            // Starting from null means an empty list returns null, not "". Concatenating onto null
            // works as onto "", so [1, 2.5] gives "1, 2.5". A null list throws.
            string log = null;

            for (int index = 0; index < list.Count; ++index)
            {
                log += list[index].ToString();

                if (index < list.Count - 1)
                {
                    log += ", ";
                }
            }
            return log;
        }

        public static string ToLogText(List<string> list)
        {
            string log = null;

            for (int index = 0; index < list.Count; ++index)
            {
                // A null element throws here.
                log += list[index].ToString();

                if (index < list.Count - 1)
                {
                    log += ", ";
                }
            }
            return log;
        }
    }

}
