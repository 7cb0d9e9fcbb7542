/*
 * Shows and animates the tutorial's guide character: a body sprite and a face sprite under one
 * tween group that carries every movement. Execute is the public entry for tutorial commands. It
 * initializes lazily, then for most commands resets the group's tweens and transform, swaps the
 * sprites through the atlas manager, and starts one LeanTween animation. Clear blanks both sprites
 * and sets IsCleared. IsSlidingOut stays true from SlideOut until Clear or a reset. Each new
 * command that resets cancels the running tweens, so a slide-out interrupted by another command
 * never reaches its Clear callback.
 */
using UnityEngine;
using Corgi.Spec;

namespace Corgi.UI
{
    public class TutorialCharacter : MonoBehaviour
    {
        /// <summary>
        /// Parent moved by all slide, hop and shake tweens, so the sprites keep their own per-type
        /// offsets underneath it.
        /// </summary>
        [SerializeField]
        private Transform tweenGroup;           // 전체 연출에 사용되는 Transform
        [SerializeField]
        private UISprite  characterSprite;      // 캐릭터의 몸
        [SerializeField]
        private UISprite  characterFace;        // 캐릭터의 상하반신 포트레이트
        
        /// <summary>
        /// Set once by Init, so Awake and Execute, whichever runs first, initialize only once.
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// True after Clear until SetCharacter assigns new sprites.
        /// </summary>
        private bool _isCleared;
        private bool _isSlidingOut;             // 튜토리얼이 임시중지되면 사리진다(밖으로 slideout되는 중일때 안드로이드 백키가 눌러지면 캐릭터 사라짐 버그 때문에 추가됨)

        public bool IsCleared
        {
            get { return _isCleared; }
        }

        public bool IsSlidingOut
        {
            get { return _isSlidingOut; }
        }

        private void Awake()
        {
            // Execute may already have run Init before this object woke; without the guard, Awake
            // would clear a character that was just set.
            if (false == _isInit)
            {
                Init();
            }
        }

        // 초기화 함수
        private void Init()
        {
            _isInit = true;
            Clear();
            ResetTransform();
        }

        // 캐릭터 정보 삭제
        private void Clear()
        {
            SetCharacterSprite(CorgiConst.NULL_SPRITE);
            SetCharacterFaceSprite(CorgiConst.NULL_SPRITE);
            // Clear also ends any pending slide-out state, and it is the completion callback of
            // the SlideOut tween.
            _isCleared = true;
            _isSlidingOut = false;
        }

        public void Hide()
        {
            Clear();
        }

        // 캐릭터 위치 및 회전 초기화
        private void ResetTransform()
        {
            _isSlidingOut = false;
            // Cancelling first stops an older tween, including SlideOut's Clear callback, from
            // moving the group after it is zeroed.
            LeanTween.cancel(tweenGroup.gameObject);
            if (null != tweenGroup)
            {
                tweenGroup.localPosition = Vector3.zero;
                tweenGroup.localRotation = Quaternion.identity;
            }
        }

        // 튜토리얼 커맨드로부터 전달받은 인자에 따라 알맞은 캐릭터 연출 적용
        public void Execute(TutorialCharacterCommand characterCommand, TutorialCharacterPosition characterPosition, string characterType, string faceSpriteName)
        {
            if (false == _isInit)
            {
                Init();
            }

            switch (characterCommand)
            {
                // Change resets the position first, so a running slide, hop or shake stops before
                // the new sprites appear.
                case TutorialCharacterCommand.Change:               // 좌우 슬라이드 없이 캐릭터 이미지를 변경(튜토리얼이 실행중이 아닐때 캐릭터가 화면에 보일때는 좌우 슬라이드가 나온다)
                    ResetTransform();
                    SetCharacter(characterPosition, characterType, faceSpriteName);
                    break;
                // Set skips the reset, so an animation that is already playing keeps running under
                // the new sprites.
                case TutorialCharacterCommand.Set:               // 좌우 슬라이드 없이 캐릭터의 상반신을 변경
                    SetCharacter(characterPosition, characterType, faceSpriteName);
                    break;
                case TutorialCharacterCommand.SlideIn:                 // 좌우 슬라이드 연출
                    ResetTransform();
                    SetCharacter(characterPosition, characterType, faceSpriteName);
                    SlideIn(characterPosition);
                    break;
                // SlideOut keeps the current sprites; Clear removes them when the tween finishes.
                case TutorialCharacterCommand.SlideOut:                 // 좌우 슬라이드 연출
                    ResetTransform();
                    SlideOut(characterPosition);
                    break;
                case TutorialCharacterCommand.Hop:                  // 깡충깡춍
                    ResetTransform();
                    SetCharacter(characterPosition, characterType, faceSpriteName);
                    Hop();
                    break;
                case TutorialCharacterCommand.Shaking:                // 난감
                    ResetTransform();
                    SetCharacter(characterPosition, characterType, faceSpriteName);
                    Shaking();
                    break;
            }
        }

        // 캐릭터의 몸과 표정 변경
        private void SetCharacter(TutorialCharacterPosition characterPosition, string characterType, string faceSpriteName)
        {
            // For example, characterType "wizard" with faceSpriteName "x" loads body
            // "dialog_wizard" and face "dialog_wizard_x", each after its position is chosen for
            // that type.
            SetCharacterPosition(characterType);
            SetCharacterSprite(CorgiString.Format("dialog_{0}", characterType));

            SetCharacterFacePosition(characterType);
            SetCharacterFaceSprite(CorgiString.Format("dialog_{0}_{1}", characterType, faceSpriteName));

            _isCleared = false;
        }

        // 캐릭터의 몸 변경
        private void SetCharacterSprite(string spriteName)
        {
            if(characterSprite != null)
                Singleton<UIAtlasManager>.Instance.SetUISprite(characterSprite, CorgiConst.STORY_CHARACTER, spriteName);
        }

        private void SetCharacterPosition(string characterType)
        {
            if (null == characterSprite)
            {
                return;
            }

            switch (characterType)
            {
                // Only this type is raised 100 units; every other type is set back to 0, so
                // switching away undoes the offset.
                case "defiler":
                    characterSprite.transform.SetLocalPositionY(100);
                    break;

                default:
                    characterSprite.transform.SetLocalPositionY(0);
                    break;
            }
        }
        private void SetCharacterFacePosition(string characterType)
        {
            if (null == characterFace)
            {
                return;
            }

            switch (characterType)
            {
                // The face offset aligns the portrait with each body; unknown types, including
                // paladin, fall back to (300, -100).
                case "guardian":
                    characterFace.transform.localPosition = new Vector3(330f, -42f, 0f);
                    break;
                case "wizard":
                    characterFace.transform.localPosition = new Vector3(363f, -107f, 0f);
                    break;
                case "cleric":
                    characterFace.transform.localPosition = new Vector3(307f, -69f, 0f);
                    break;
                case "fairy":
                    characterFace.transform.localPosition = new Vector3(308f, -171f, 0f);
                    break;
                case "paladin":
                default:
                    characterFace.transform.localPosition = new Vector3(300f, -100f, 0f);
                    break;
            }
        }

        // 캐릭터의 얼굴(상반신) 변경
        private void SetCharacterFaceSprite(string spriteName)
        {
            if (characterFace != null)
                Singleton<UIAtlasManager>.Instance.SetUISprite(characterFace, CorgiConst.STORY_CHARACTER, spriteName);
        }

        // 좌우 슬라이드
        private void SlideIn(TutorialCharacterPosition characterPos)
        {
            // Left enters from x = -500 and any other position from +500; both ease to 0 over 0.3
            // s.
            float tweenStartPos = (characterPos == TutorialCharacterPosition.Left) ? -500f : 500f;

            if (null != tweenGroup)
            {
                tweenGroup.SetLocalPositionX(tweenStartPos);
                LeanTween.moveLocalX(tweenGroup.gameObject, 0f, 0.3f).setEase(LeanTweenType.easeOutCubic);
            }
        }

        // 좌우 슬라이드
        public void SlideOut(TutorialCharacterPosition characterPos)
        {
            float tweenEndPos = (characterPos == TutorialCharacterPosition.Left) ? -500f : 500f;

            if (null != tweenGroup)
            {
                tweenGroup.SetLocalPositionX(0f);
                // Clear runs on completion, blanking the sprites and resetting _isSlidingOut; a
                // ResetTransform before then cancels this tween together with its callback.
                LeanTween.moveLocalX(tweenGroup.gameObject, tweenEndPos, 0.3f).setEase(LeanTweenType.easeOutCubic).setOnComplete(Clear);
            }

            _isSlidingOut = true;
        }

        // 깡충
        private void Hop()
        {
            if (null != tweenGroup)
            {
                // Two tweens on Y: a rise to 30 over 0.2 s, then a second tween, delayed 0.2 s,
                // that lands back at 0 over 0.15 s, about 0.35 s in all.
                LeanTween.moveLocalY(tweenGroup.gameObject, 30f, 0.2f).setEase(LeanTweenType.easeOutBack);
                LeanTween.moveLocalY(tweenGroup.gameObject, 0f, 0.15f).setEase(LeanTweenType.easeOutBack).setDelay(0.2f);
            }
        }

        // 난감
        private void Shaking()
        {
            float range = 20f;

            if (null != tweenGroup)
            {
                // Tweening from range to range keeps the callback value at 20 on every update for
                // 0.3 s; ShakingOver then recentres the group.
                LeanTween.value(tweenGroup.gameObject, ShakingTween, range, range, 0.3f).setOnComplete(ShakingOver);
            }
        }

        // 난감 Tweening
        private void ShakingTween(float range)
        {
            // With range 20, each update jumps to a random point within ±10 on both axes, which
            // reads as a jitter.
            float posX = Random.Range(-range * 0.5f, range * 0.5f);
            float posY = Random.Range(-range * 0.5f, range * 0.5f);

            if (null != tweenGroup)
            {
                tweenGroup.SetLocalPositionX(posX);
                tweenGroup.SetLocalPositionY(posY);
            }
        }

        // 난감 OnComplete
        public void ShakingOver()
        {
            // Besides recentring after the shake, this cancels any other tween still on the group
            // and clears _isSlidingOut.
            ResetTransform();
        }
    }
}
