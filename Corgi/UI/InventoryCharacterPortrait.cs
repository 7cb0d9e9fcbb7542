using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 战斗配置列表中单个角色头像的对象脚本，挂载到预制体上
    /// </summary>
    public class InventoryCharacterPortrait : MonoBehaviour
    {
        /// <summary>
        /// 当前单位（Challenger）的头像
        /// </summary>
        public UnitPortraitSprite unitPortraitSprite;
        /// <summary>
        /// 该预制体的 UIToggle 控件
        /// </summary>
        public UIToggle toggleComp;

        /// <summary>
        /// 在外部操作当前角色头像的选中状态
        /// </summary>
        /// <param name="isSelect">选中为 true，未选中为 false</param>
        public void Select(bool isSelect)
        {
            // With no toggle assigned this does nothing. Otherwise the selection is set from code
            // rather than by a click.
            if (toggleComp != null)
            {
                toggleComp.value = isSelect;
            }
        }

        /// <summary>
        /// 配置战斗时选择单位
        /// </summary>
        public void OnClickCharacterButton(int index)
        {
        }
    }
}
