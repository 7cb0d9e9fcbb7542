/*
 * Names the game's sorting-layer order and its physics/render layer indices. CorgiLayer values are
 * Unity layer numbers, which run from 0 to 31. NullLayer (-1) sits outside that range to mean no
 * layer.
 */
using UnityEngine;

namespace Corgi
{
	/// <summary>
	/// Values follow declaration order, so Default is 0 and each SL_Level is one more than its
	/// level number.
	/// </summary>
	public enum CorgiSortingLayer
	{
		Default = 0,
		SL_Level0 = 1,
		SL_Level1 = 2,
		SL_Level2 = 3,
		SL_Level3 = 4,
		SL_Level4 = 5,
		SL_Level5 = 6,
		SL_Level6 = 7,
		SL_Level7 = 8,
		SL_Level8 = 9,
		SL_Level9 = 10,
	}
    public enum CorgiLayer 
    {
        NullLayer = -1,

        Default = 0,
         
        MonsterModelLayer = 8,
         
        MonsterUILayer = 10,
         
        InvisibleLayer = 11,
         
        SideLetterBoxLayer = 12,
         
        CharacterLayer = 15,
         
        BelowUILayer = 19,
         
        UILayer = 20,
         
        AboveUICharacterLayer = 21,
         
        CharacterModelLayer = 22,
         
        GlobalUILayer = 23,
         
        StoryLayer = 24,
         
        EffectLayer = 25,
         
        AboveEffectUILayer = 26,
         
        TutorialUILayer = 27,
         
        TutorialMonsterModelLayer = 28,
         
        TutorialCharacterLayer = 29,
         
        TopUILayer = 30,
         
        TopLayer = 31, 
    }
}
