/*
 * Base component for UI panels that looks up an optional UIPanel on Awake and exposes its alpha
 * plus a hide toggle.
 */
using UnityEngine;

namespace Corgi.UI
{
public class PanelBase : MonoBehaviour
{
    protected GameObject owner;

    private UIPanel panel;

    public float Alpha
    {
        get
        {
            // -1 signals that no UIPanel was found.
            return panel != null ? panel.alpha : -1;
        }
        set
        {
            if (panel != null)
            {
                panel.alpha = value;
            }
        }
    }

    private void Awake()
    {
        OnAwake();
    }

    void OnDestroy()
    {
        owner = null;
    }

    protected virtual void OnAwake()
    {
        // An override of OnAwake must call this base version, or panel stays null and both Alpha
        // and Hide do nothing.
        panel = GetComponent<UIPanel>();
    }

    public virtual void Init()
    {
    }

    public void SetOwner(GameObject go)
    {
        owner = go;
    }

    public void Hide(bool isTrue)
    {
        if(panel==null)
        {
            return;
        }

        if(isTrue)
        {
            // Hiding only zeroes the alpha; the object stays active.
            panel.alpha = 0;
        }
        else
        {
            panel.alpha = 1;
        }
    }
}
}
