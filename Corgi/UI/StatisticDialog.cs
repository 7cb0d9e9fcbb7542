/*
 * Shows dungeon statistics: a row for each party and support character with damage, heal and hit
 * values, a matching settings row, the top-damage character, the turn count and an optional play
 * time. SetTimeElasped must run before SetMemberList, which appends the time text it built.
 * SetMemberList rebuilds both grids from the DungeonManager on each call. The stepper buttons
 * cycle curStage through all stages (-1) and each stage index, and UpdateValue pushes the chosen
 * view to every row. Two buttons switch between the statistic and setting panels.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class StatisticDialog : DialogBase
    {
		public GameObject statisticPanel;
		public GameObject settingPanel;
		//Statistic
        public GameObject memberPrefab;
		//Setting
		public GameObject settingPrefab;
        //common
		public UILabel userTurnLabel;
        public CharacterPortraitWidget bestMemeber;
		public UILabel bestDamageLabel;
		public UIScrollView scrollView;
		public UIScrollView settingScrollView;
        public GameObject gridRoot;
		public GameObject settingGrid;
		public UIButton preStepper;
		public UIButton nextStepper;
		public UILabel stageLabel;

		/// <summary>
		/// -1 shows totals over all stages; 0 to maxStage-1 select a single stage.
		/// </summary>
		private int curStage = -1;//-1 is all.
		private int maxStage;

		private long timeElasped;

		private string timeStr;
		private bool isEnableStepper;

		/// <summary>
		/// Rows built by the last SetMemberList; the stepper updates only these.
		/// </summary>
		private List<StatisticMemberPrefab> statisticMemberList = new List<StatisticMemberPrefab>();

		override protected void Awake()
		{
			CorgiWidgetType = UIWidgetType.StatisticDialog;
			base.Awake();
		}



        override protected void OnOpenComplete()
        {
            base.OnOpenComplete();
        }

        public override void Close()
        {
            base.Close();
        }


		public void SetTimeElasped(long time)
		{
			// Cleared first, so a zero time leaves no text from an earlier call.
			timeStr = string.Empty;
			if(time == 0)
			{
				return;
			}

			timeElasped = time;

			// Milliseconds become hours, minutes and seconds; Hours excludes whole days, e.g.
			// 90,061,000 ms shows as 1 hour, 1 minute, 1 second.
			System.TimeSpan timeSpan = System.TimeSpan.FromMilliseconds((double)timeElasped);
			string timeFormat = GameDataString.GetSystemString("timeFormat");
			string timeText = CorgiString.Format(timeFormat, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			string timePlayText = GameDataString.GetSystemString("playTime");
			timeStr = CorgiString.Format("{0} - {1}", timePlayText, timeText);
		}


		public void SetMemberList()
		{
			var manager = Singleton<DungeonManager>.Instance;
			if(null == manager)
			{
				return;
			}

			IDungeon dungeon = manager.GetCurDungeon();
			if(dungeon == null)
			{
				return;
			}

			// Stage stepping is turned off for these dungeon types and on for all others.
			if(dungeon is Abyss || dungeon is Raid || dungeon is GuildRaid)
			{
				isEnableStepper = false;
			}
			else
			{
				isEnableStepper = true;
			}


			preStepper.isEnabled = isEnableStepper;
			nextStepper.isEnabled = isEnableStepper;


			maxStage = manager.MaxStage;


			// Old rows are removed before new ones are added, so repeated calls do not duplicate
			// them.
			statisticMemberList.Clear();
			ResetRoot(gridRoot);
			ResetRoot(settingGrid);

			StatisticMemberPrefab memberPrefab = null;
			StatisticSettingPrefab settingPrefab = null;

			Corgi.GameLogic.Character highDamageMember = null;
			//User
			int bestMemberDamage = 0;
			foreach(var member in manager.OriginCharList)
			{
				if(member == null)
					continue;

				memberPrefab = NGUITools.AddChild(gridRoot, this.memberPrefab).GetComponent<StatisticMemberPrefab>();
				memberPrefab.gameObject.SetActive(true);
				memberPrefab.SetMemberInfo(member);
				statisticMemberList.Add(memberPrefab);
				// Only strictly greater damage wins, so on a tie the first character found stays,
				// and if nobody exceeds zero no portrait is set.
				if(bestMemberDamage < member.HighDamage)
				{
					highDamageMember = member;
					bestMemberDamage = member.HighDamage;
				}

				settingPrefab = NGUITools.AddChild(settingGrid, this.settingPrefab).GetComponent<StatisticSettingPrefab>();
				settingPrefab.gameObject.SetActive(true);
				settingPrefab.SetCharacterSettingInfo(member);

			}
			//Support
			foreach(var member in manager.SubCharList)
			{
				if(member == null)
					continue;

				memberPrefab = NGUITools.AddChild(gridRoot, this.memberPrefab).GetComponent<StatisticMemberPrefab>();
				memberPrefab.gameObject.SetActive(true);
				memberPrefab.SetMemberInfo(member);
				statisticMemberList.Add(memberPrefab);
				// Support characters compete with party members for the best-damage slot.
				if(bestMemberDamage < member.HighDamage)
				{
					highDamageMember = member;

					bestMemberDamage = member.HighDamage;
				}


				settingPrefab = NGUITools.AddChild(settingGrid, this.settingPrefab).GetComponent<StatisticSettingPrefab>();
				settingPrefab.gameObject.SetActive(true);
				settingPrefab.SetCharacterSettingInfo(member);
			}

			if(scrollView != null)
			{
				// Reset and reposition after the children are added, so the grid lays out the new
				// rows from the top.
				scrollView.ResetPosition();
			}
			if(gridRoot.GetComponent<UIGrid>() != null)
			{
				gridRoot.GetComponent<UIGrid>().Reposition();
			}


			if(settingScrollView != null)
			{
				settingScrollView.ResetPosition();
			}
			if(settingGrid.GetComponent<UIGrid>() != null)
			{
				settingGrid.GetComponent<UIGrid>().Reposition();
			}

			string bestMemberText = GameDataString.GetSystemString("bestDamage");
			if(highDamageMember != null)
			{
				bestMemeber.SetCharacterPortrait(highDamageMember.PortraitName);
			}
            if(bestDamageLabel != null)
            {
                bestDamageLabel.text = CorgiString.Format("{0} - {1}", bestMemberText, bestMemberDamage.ToString());
            }
			if(userTurnLabel != null)
			{
				userTurnLabel.text = manager.CurTurn.ToString();
			}
			// Added on a second line of the best-damage label.
			if(!string.IsNullOrEmpty(timeStr))
			{
				bestDamageLabel.text += "\n";
				bestDamageLabel.text += timeStr;
			}
		}


		void ResetRoot(GameObject grid)
		{

			Transform thisTransform = null;
			// Always takes child 0; this relies on NGUITools.Destroy detaching the child at once,
			// so each pass sees a new first child.
			while (0 < grid.transform.childCount) 
			{

				thisTransform = grid.transform.GetChild (0);
				if (thisTransform == null)
					continue;
               
				if (thisTransform.gameObject == null)
					continue;
				
				NGUITools.Destroy (thisTransform.gameObject);
				thisTransform = null;

			}
            
		}


		public void OnClickStatisticButton()
		{
			statisticPanel.SetActive(true);
			settingPanel.SetActive(false);

			if(scrollView != null)
			{
				scrollView.ResetPosition();
			}
			if(gridRoot.GetComponent<UIGrid>() != null)
			{
				gridRoot.GetComponent<UIGrid>().Reposition();
			}
		}

		public void OnClickSettingButton()
		{
			statisticPanel.SetActive(false);
			settingPanel.SetActive(true);


			if(settingScrollView != null)
			{
				settingScrollView.ResetPosition();
			}
			if(settingGrid.GetComponent<UIGrid>() != null)
			{
				settingGrid.GetComponent<UIGrid>().Reposition();
			}
		}

		public void OnClickNextStepperButton()
		{
			// Forward: -1 goes to 0, each index moves up, and reaching maxStage wraps to -1, e.g.
			// maxStage 3 cycles -1, 0, 1, 2, -1.
			if(curStage < maxStage)
				curStage++;
			if(curStage == maxStage)
				curStage = -1;

			UpdateValue();
		}

		public void OnClickPreStepperButton()
		{
			// Backward mirrors it: -1 becomes maxStage and then drops by one, so maxStage 3 cycles
			// -1, 2, 1, 0, -1.
			if(curStage == -1)
				curStage = maxStage;
			if(curStage > -1)
				curStage--;

			UpdateValue();
		}

		void UpdateValue()
		{
			// The stage label is rewritten once per row; with no rows it keeps its old text.
			for(int i = 0; i < statisticMemberList.Count; i++)
			{
				if(curStage == -1)
				{
					stageLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.gameDataString, "allStage");
					statisticMemberList[i].SetTotalMemberRecord();
				}
				else
				{

                    string stageNumstr = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.combat, "stageNum");
                    // Shown one-based, e.g. index 0 is formatted as stage 1.
                    stageLabel.text = CorgiString.Format(stageNumstr, curStage + 1);
                    
					statisticMemberList[i].SetTurnMemberRecord(curStage);
				}
			}
		}
    }
}
