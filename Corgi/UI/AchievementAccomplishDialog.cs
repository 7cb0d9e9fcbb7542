/*
 * Shows one completed achievement's name, description and reward, plays the completion sound on
 * open, and shows the background effect only while the dialog is open. Set fills the labels and
 * reward slot from the spec step for the state's step code. It then picks the link button or the
 * next button, depending on whether the player has further accomplished achievements pending.
 * SetNextAchievement takes the next state from the player's achievement data, refills the dialog
 * and opens it again. The next button can therefore step through pending achievements until the
 * count reaches zero.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
public class AchievementAccomplishDialog : DialogBase
{
    public AchievementRewardSlot rewardSlot;
    public UILabel labelAchievementName;
    public UILabel labelAchievementDesc;
    public GameObject buttonLinkAchievement;
    public GameObject buttonNextAchievement;
    public GameObject fxBackground;

    protected override void Awake()
    {
        // The widget type is assigned before base.Awake runs, so it is already set during the base
        // setup.
        this.CorgiWidgetType = UIWidgetType.AchievementAccomplishDialog;

        base.Awake();

        if (fxBackground != null)
        {
            // The effect starts hidden and only appears once Open is called.
            fxBackground.SetActive(false);
        }
    }

    public override void Open()
    {
        base.Open();

        if (fxBackground != null)
        {
            fxBackground.SetActive(true);
        }

        SoundHelper.PlayUISound("sound_ui_achievement_complete");
    }

    public override void Close()
    {
        base.Close();

        if (fxBackground != null)
        {
            fxBackground.SetActive(false);
        }
    }

    public void Set(AchievementState achievementState)
    {
        Corgi.Spec.SpecAchievementStepInfo achievementStep = CorgiLogicHelper.GetSpecAchievementStepInfo(achievementState.AchievementStepCode);

        labelAchievementName.text = achievementStep.subject;
        labelAchievementDesc.text = achievementStep.desc;

        rewardSlot.SetRewardIcon(achievementStep.rewardType, achievementStep.rewardValue, achievementStep.rewardStack);

        // A zero count means nothing else is pending, so the link button replaces the next button.
        // Any positive count shows the next button instead.
        if (Player.Instance.Achievement.GetNextAchievementCount() == 0)
        {
            buttonLinkAchievement.SetActive(true);
            buttonNextAchievement.SetActive(false);
        }
        else
        {
            buttonLinkAchievement.SetActive(false);
            buttonNextAchievement.SetActive(true);
        }
    }

    public void SetNextAchievement()
    {
        // Stops when there is no achievement data or nothing is pending, so the dialog keeps its
        // current contents.
        if (Player.Instance.Achievement == null
            || Player.Instance.Achievement.GetNextAchievementCount() <= 0)
        {
            return;
        }

        AchievementState achievementState = Player.Instance.Achievement.NextAccomplishAchievement();
        if (achievementState == null)
        {
            return;
        }

        Set(achievementState);
        Open();
    }

    public void OnClickOkButton()
    {
        Close();
    }

    public void OnClickNextAchievementButton()
    {
        SetNextAchievement();
    }
}
}
