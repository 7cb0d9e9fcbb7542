/*
 * Lets inspector toggles swap the material or shader on child renderers. Each boolean is a
 * one-shot trigger that Update clears and then acts on. Renderers whose object name contains
 * ignorePrefix are skipped. The swap runs only in the Windows editor; on other platforms the
 * triggers are still cleared but nothing changes.
 */
using UnityEngine;

public class SwitchMaterial : MonoBehaviour {

    public string ignorePrefix = "bone";
    public Material mat;
    public bool updateMat = false;
    public Material defaultMat;
    public bool resetDefaultMat = false;
    public Shader defaultShader;
    public bool resetDefaultShader = false;

    void Update ()
    {
        // Each flag is reset before its work, so the action fires once per toggle, not every
        // frame.
        if( updateMat)
        {
            updateMat = false;
            UpdateMaterial(mat);
        }
        if( resetDefaultMat)
        {
            resetDefaultMat = false;
            if( defaultMat != null)
                UpdateMaterial(defaultMat);
        }
        if( resetDefaultShader)
        {
            resetDefaultShader = false;
            if( defaultShader != null)
                UpdateShader(defaultShader);
        }
    }

    void UpdateMaterial( Material newMat )
    {
        if( Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Both sprite and skinned mesh renderers get the new material; UpdateShader below
            // changes sprites only.
            SpriteRenderer[] trls = base.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < trls.Length; i++)
            {
                if( trls[i].name.Contains(ignorePrefix))
                    continue;
                // Assigning .material gives each renderer its own material instance rather than
                // editing the shared asset.
                trls[i].material = newMat;
            }
            SkinnedMeshRenderer[] srls = base.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < srls.Length; i++)
            {
                if( srls[i].name.Contains(ignorePrefix))
                    continue;
                srls[i].material = newMat;
            }
        }
    }
    void UpdateShader( Shader newShader )
    {
        if( Application.platform == RuntimePlatform.WindowsEditor)
        {
            SpriteRenderer[] trls = base.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < trls.Length; i++)
            {
                if( trls[i].name.Contains(ignorePrefix))
                    continue;
                // Reading .material makes a per-renderer copy, so the shader change leaves the
                // shared material asset as it was.
                trls[i].material.shader = newShader;
            }
        }
    }
}
