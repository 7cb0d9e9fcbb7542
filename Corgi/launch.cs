/*
 * Makes the single start call shown when Unity runs this component's Start.
 */
using UnityEngine;

public class launch : MonoBehaviour
{
	void Start ()
	{
		Partytrack.start(1, "sample");
	}
}
