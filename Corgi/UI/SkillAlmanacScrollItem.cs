/*
 * Shows one skill school in an almanac: a label with the school's name and a grid of slots.
 * Setting SlotCount destroys the current slots and builds that many new ones from baseSlotPrefab.
 * It then resizes itemBG to fit the rows.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi;
using UnityEngine;

namespace Corgi.UI
{

public class SkillAlmanacScrollItem : MonoBehaviour
{
    private SkillSchoolType         _skillSchoolType;
    private int                     _slotCount;
    List<InventorySlot>             slotList = new List<InventorySlot>();

    public  UILabel					skillSchoolTypeLabel;
    public  UILabel					collectionComplete;
    public  UISprite				itemBG;
    public  GameObject              baseSlotPrefab;


    public SkillSchoolType SkillSchoolType 
    {
        get {
            return _skillSchoolType;
        }
        set {
            _skillSchoolType = value;

            if (skillSchoolTypeLabel != null)
                skillSchoolTypeLabel.text = _skillSchoolType.ToString();
        }
    }

    public int  SlotCount
    {
        get {
            return _slotCount;
        }
        set {
            _slotCount = value;
            SetSlotList();
        }
    }


	public void Set(SkillSchoolType schoolType, List<SpecSkillInfo> skillInfoList, List<SkillAlmanacInfo> skillAlmanacInfoList)
    {
        SkillSchoolType = schoolType;
        // A null skill list counts as zero slots.
        SlotCount       = (skillInfoList == null)? 0 : skillInfoList.Count;

        bool ctrl       = true;

        if (collectionComplete != null)
            collectionComplete.gameObject.SetActive (ctrl);
    }


    /// <summary>
    /// Slots are laid out five to a row, 110 units apart. Slot 7 falls in column 2 and row 1, so it
    /// sits at (0, -165).
    /// </summary>
    private void SetSlotList ()
	{
		// create new slot

		foreach (InventorySlot slot in slotList)
		{
			if (slot != null)
				Destroy(slot.gameObject);
		}
		// Clearing the list after destroying the slots keeps old entries from being destroyed
		// twice on the next rebuild.
		slotList.Clear ();

		for (int i = 0; i < _slotCount; i++)
        {
            GameObject slotObj = MemoryManager.Instance.New(baseSlotPrefab) as GameObject;
            if (slotObj != null)
			{
                Vector3 pos = new Vector3(-220 + 110 * (i % 5), -55 - 110 * (i / 5), 0);

                slotObj.transform.parent = this.transform;
                slotObj.transform.localScale = Vector3.one;
                slotObj.transform.localPosition = pos;
				slotList.Add(slotObj.GetComponent<InventorySlot>());
            }
        }

        if (itemBG != null)
        {
            // For 7 slots the height is (6 / 5) * 110 + 180 = 290. For 5 slots it is 180. For 0
            // slots it is also 180, since -1 / 5 truncates to 0 in C#.
            itemBG.height = (((_slotCount  - 1) / 5) * 110) + 180;
        }
    }
}


}	// end of namespace Corgi.UI
