/*
 * Component that stores a data string, an index and a code as public fields. Its Start does
 * nothing.
 */
using UnityEngine;
using Corgi.UI;
using Corgi.Spec;
using Corgi.GameLogic;


public class UIDataString : MonoBehaviour
{
    // Data String
    public string data;
    // Index
    public int index;
    // code
    public long code;

    void Start()
    {
    }
}
