/*
 * Singleton that destroys its own GameObject as soon as Init runs.
 */
using UnityEngine;
using Corgi.Spec;

public class CorgiLocalDataSheetImporter : MonoSingleton<CorgiLocalDataSheetImporter>
{
    CorgiFileBrowser fileDialog = null;

	public override void Init()
	{
		Destroy(gameObject);
	}
}
