/*
 * Shows a skill's cool-down turns, cost and a no-action-waste marker on a UI panel. IsEnabled
 * switches all six widgets on or off together, skipping unassigned ones, while SetSkillInfo writes
 * the values passed in by the caller.
 */
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    public class SkillTurnCostInfo : MonoBehaviour
    {
        public UILabel labelTurn;
        public UISprite spriteTurn;
        public UILabel labelCost;
        public UISprite spriteCost;
        public UILabel labelNoActionWaste;
        public UISprite spriteNoActionWaste;

        public bool IsEnabled {
            set
            {
                if (labelTurn != null)
                {
                    labelTurn.enabled = value;
                }
                if (labelCost != null)
                {
                    labelCost.enabled = value;
                }
                if (spriteTurn != null)
                {
                    spriteTurn.enabled = value;
                }
                if (spriteCost != null)
                {
                    spriteCost.enabled = value;
                }
                if (spriteNoActionWaste != null)
                {
                    spriteNoActionWaste.enabled = value;
                }
                if (labelNoActionWaste != null)
                {
                    labelNoActionWaste.enabled = value;
                }
            }
        }

        // 실력으로 하는 모드에서는 즉시 쿨다운, 몬스터턴 쿨다운이 반영되기 때문에 인스펙터에서 정보 설정 하는 것이 어려움
        // 그래서 스킬 아이템에서 수집을 하여 넘겨주는 거로 한다.
        public void SetSkillInfo(int turn, int cost, bool actionWaste)
        {
            // labelTurn and labelCost are used without null checks, so both must be assigned. The
            // turn text is the number followed by the localized Turn string; for example, 2 gives
            // "2" and then that string.
            labelTurn.text    = CorgiString.Format("{0}{1}", turn, GameDataString.GetString("Turn"));
            labelCost.text    = cost.ToString();

            // The marker shows only when actionWaste is false, and it is left untouched unless
            // both its sprite and its label are assigned. This overrides whatever IsEnabled last
            // set for those two widgets.
            if (spriteNoActionWaste != null && labelNoActionWaste != null)
            {
                spriteNoActionWaste.enabled = !actionWaste;
                labelNoActionWaste.enabled  = !actionWaste;
            }
        }
    }
}
