using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    // =======================================
    /// <summary>
    /// 인벤토리 도우미 팝업
    /// </summary>
    // ---------------------------------------
    public class InventoryHelpPopup : PopupBase
    {
        /// <summary>
        /// The popup that opened this one; it is closed too when jumping to the bag.
        /// </summary>
        public PopupBase owner;

        // 보석사기 버튼
        public UILabel labelGemButtonText;

        // 인벤토리 숫자 보여주기
        public UILabel labelInventoryCount;

        // 설명 텍스트1 - 보주 과열된 인벤토리를 정리 해 보세요..
        public UILabel labelDesc;

        // 설명 텍스트2 - 보석을 사용하여....
        public UILabel labelDesc2;

        // OK 버튼
        public UIButton okButton;

        // 가방가기 버튼
        public UIButton inventoryLinkButton;


        protected override void Awake()
        {
            _uiWidgetType = UIWidgetType.InventoryHelpDialog;

            base.Awake();

            Clear();
        }


        /// <summary>
        /// Hides both descriptions and both buttons. UpdateInventoryCountText then shows exactly
        /// one description and button pair.
        /// </summary>
        private void Clear()
        {
            // 설명 텍스트1 - 보주 과열된 인벤토리를 정리 해 보세요..
            if (labelDesc != null)
            {
                labelDesc.gameObject.SetActive(false);
            }

            // 설명 텍스트2 - 보석을 사용하여....
            if (labelDesc2 != null)
            {
                labelDesc2.gameObject.SetActive(false);
            }

            // OK 버튼
            if (okButton != null)
            {
                okButton.gameObject.SetActive(false);
            }

            // 가방가기 버튼
            if (inventoryLinkButton != null)
            {
                inventoryLinkButton.gameObject.SetActive(false);
            }
        }


        public override void Open()
        {
            base.Open();

            // 보석사기 버튼
            if (labelGemButtonText != null)
            {
                // Cost comes from config on every open, so the label follows the current config
                // value.
                int extensionCost = CorgiStaticData.Instance.GetConfig("inventoryExtensionCost");
                labelGemButtonText.text = CorgiString.Format(GameDataString.GetString("ButtonTextExpandInventory"), extensionCost);
            }

            // 인벤토리 숫자 보여주기
            UpdateInventoryCountText();
        }


        /// <summary>
        /// 현재 인벤토리 정보 갱신하기
        /// </summary>
        private void UpdateInventoryCountText()
        {
            // 설명 텍스트 클리어 후 표시 여부 체크하기
            Clear();

            if (labelInventoryCount != null)
            {
                int current = Player.Instance.InventoryCount;
                int max = Player.Instance.InventoryMaxCount;

                // Counts at or above max are treated as full. The NGUI colour tag highlights only
                // the current count.
                if (current >= max)
                {
                    // 현재 인벤토리 상태: 꽉 참
                    labelInventoryCount.text = CorgiString.Format("[D94F35]{0}[-] / {1}", current, max);

                    // 설명 텍스트1 - 킵박스/가방가기 버튼으로 정리 하세요~
                    labelDesc.gameObject.SetActive(true);

                    // 가방가기 버튼
                    inventoryLinkButton.gameObject.SetActive(true);
                }
                else
                {
                    // 현재 인벤토리 상태
                    labelInventoryCount.text = CorgiString.Format("{0} / {1}", current, max);

                    // 설명 텍스트2 - 보석을 사용하여 더 획득 가능 합니다!
                    labelDesc2.gameObject.SetActive(true);

                    // OK 버튼
                    okButton.gameObject.SetActive(true);
                }
            }
        }


        /// <summary>
        /// 가방가기 버튼
        /// </summary>
        public void OnClickLinkInventoryButton()
        {
            // Closes this popup and its owner first, then switches to the character screen through
            // the GNB before opening the bag.
            Close();

            if (owner != null)
            {
                owner.Close();
            }

            GamePhaseManager.Instance.GetGNB().OnClickCharacterButton();

            InventoryPopup inventoryPopup = GamePhaseManager.Instance.GetInventoryPopup();
            SkillBookDialog skillBookDailog = GamePhaseManager.Instance.GetSkillbookDialog();
            EquipDialog equipDialog = GamePhaseManager.Instance.GetEquipDialog();

            // Acts only when the bag is not already slid open. The skill and equip dialogs are
            // closed first so they don't overlap the bag.
            if (null != inventoryPopup && false == inventoryPopup.IsSlideOpen)
            {
                // 가방 및 가방 선택창을 닫은 상태에서는 스킬창, 장비창 모두 닫고 가방 열기
                if (null != skillBookDailog)
                {
                    skillBookDailog.Close();
                }

                if (null != equipDialog)
                {
                    equipDialog.Close();
                }

                // 가방 열기
                inventoryPopup.Invoke("OnClickInventoryButton", 0.0f);
            }
        }


        /// <summary>
        /// 확장 버튼
        /// </summary>
        public void OnClickExpandInventoryButton()
        {
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (dialog != null)
            {
                // Max에 도달할 경우 경고 메시지 띄우기
                int maxAmount = CorgiStaticData.Instance.GetConfig("inventoryMaxAmount");
                // The limit is checked against the base capacity, not InventoryMaxCount. Expansion
                // is refused once the base reaches inventoryMaxAmount.
                if (Player.Instance.BaseInventoryMaxCount >= maxAmount)
                {
                    string text = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "errorCode028");
                    dialog.ShowDialog(text, DialogType.OKOnly, null);
                    return;
                }

                // Max에 도달하지 않을 경우 확장 진행
                int cost = CorgiStaticData.Instance.GetConfig("inventoryExtensionCost");
                int count = CorgiStaticData.Instance.GetConfig("inventoryExtensionAmount");

                // The confirmation shows the gem cost and the number of slots added, both from
                // config.
                string msg = CorgiString.Format(GameDataString.GetString("DialogTextExpandInventory"), cost, count);
                dialog.ShowDialog(msg, DialogType.OKCancel, OnExpandDialogCallBack);
                dialog.Title = GameDataString.GetString("ConfirmTitleInventoryExpand");
            }
        }

        /// <summary>
        /// 다이얼로그 버튼 클릭 콜백
        /// </summary>
        /// <param name="answer"></param>
        private void OnExpandDialogCallBack(DialogAnswerType answer)
        {
            // OK
            if (answer == DialogAnswerType.OK)
            {
                RequestExpandInventory();
            }
        }

        private void RequestExpandInventory()
        {
            // 배경 그림자를 표시 
            GamePhaseManager.Instance.ShowCover(true);

            CorgiClient client = CorgiClient.Instance;
            client.Request(new InventoryExpand(OnExpandCallback));
        }

        private void OnExpandCallback(CorgiRequest req)
        {
            // 배경 그림자 숨김
            GamePhaseManager.Instance.ShowCover(false);

            // 오류 처리
            if (!req.IsOk)
            {
                return;
            }

            // 현재 인벤토리 상태 갱신
            UpdateInventoryCountText();

            // 선택 가방에 콜백을 전달
            InventoryPopup selectPopup = GamePhaseManager.Instance.GetInventoryPopup();
            if (null != selectPopup)
            {
                selectPopup.OnExpandCallback(req);
            }
        }
    }
}
