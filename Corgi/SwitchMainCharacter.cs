/*
 * A selectable slot in the guild raid character-switch panel that, once initialized, reports its
 * index back to the owning panel when selected.
 */
using System;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

public class SwitchMainCharacter : MonoBehaviour
{
    public GameObject SelectSprite;
    Corgi.UI.GuildRaidSwitchCharacterPanel Owner;

    private bool IsEnable;
    private int Index;

    public void Init(Corgi.UI.GuildRaidSwitchCharacterPanel owner, int index)
    {
        Owner = owner;
        Index = index;

        IsEnable = true;
    }

    /// <summary>
    /// Disables the slot until Init runs again, so OnSelect and ReleaseSelect do nothing in the
    /// meantime.
    /// </summary>
    public void Reset()
    {
        IsEnable = false;
        SelectSprite.SetActive(false);
    }

    public void OnSelect()
    {
        if (IsEnable == false)
            return;

        Owner.SelectMainCharacter(Index);
    }

    public void ReleaseSelect()
    {
        if (IsEnable == false)
            return;

        SelectSprite.SetActive(false);
    }
}
