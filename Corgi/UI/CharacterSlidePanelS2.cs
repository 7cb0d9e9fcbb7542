/*
 * Runs a carousel of three character models. The center model shows the current entry of the
 * character list, and the previous and next models sit one slot width to either side. When the
 * center-on-child scroller settles on a side model, the index steps and wraps. The center model is
 * then reloaded with the new character and placed where that side model was, and centering is
 * re-enabled through a deferred Invoke so the model slides back to the middle. The isSet flag
 * blocks centering callbacks during that repositioning, and SetCharacterList must be called before
 * opening because every model load indexes the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Corgi;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    public class CharacterSlidePanelS2 : PanelBase
    {
        CharacterInventory characterInven = null;
        public UICenterOnChildEx centerOnChild;
        public UIPanel scrollView;
        public CharacterClassMark classMark;

        public GameObject preModel;
        public GameObject nextModel;
        public CharacterModelController centerModel;

        private long _currentCharacterCode = 0;
        private List<CharacterItem> _charList;

        private int _currentIndex = 0;
        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
        }
        /// <summary>
        /// True from a model reload until DisableCenterOnChild runs; while it is set,
        /// OnSlideModelCallback ignores the centering events that the reposition itself causes.
        /// </summary>
        private bool isSet = false;

        /// <summary>
        /// Horizontal distance between neighbouring model slots in the scroll view's local units,
        /// shared by ResetPosition and RePosition.
        /// </summary>
        private float width = 400f;

        #region MonoBehaviour
        /// <summary>
        /// Of the three scroller hooks, only onCenter does any work; the other two handlers are
        /// empty.
        /// </summary>
        void Awake()
        {
            centerOnChild.onChangePage = OnChangeCharacter;
            centerOnChild.onCenter = OnSlideModelCallback;
            centerOnChild.onFinished = OnFinishedSlideModel;
            isSet = false;
        }
        #endregion

        public void SetCharacterList(List<CharacterItem> list)
        {
            _charList = list;
        }

        public void SetCharacterInven(CharacterInventory inven)
        {
            characterInven = inven;
        }

        /// <summary>
        /// Starts at the first character, so the list must be non-empty or the indexing throws.
        /// </summary>
        public void OpenCharacterSlidePanel()
        {
            if(centerOnChild != null)
            {
                centerOnChild.enabled = false;
            }

            _currentIndex = 0;
            CharacterItem charItem = _charList[_currentIndex];
            _currentCharacterCode = charItem.Code;

            SetModel();

            Invoke("DisableCenterOnChild", 0f);
        }

        /// <summary>
        /// Chooses the side the new model enters from. A jump of more than 4 entries reverses the
        /// direction: from 10 to 3, 10-4=6 &gt; 3 gives 1, while from 10 to 8 gives -1.
        /// </summary>
        public void OpenCharacterIndex(int index)
        {
            int direction = 0;
            if(index < _currentIndex)
            {
                if(_currentIndex - 4 > index)
                {
                    direction = 1;
                }
                else
                {
                    direction = -1;
                }
            }
            else
            {
                if(index - 4 > CurrentIndex)
                {
                    direction = -1;
                }
                else
                {
                    direction = 1;
                }
            }

            _currentIndex = index;

            ChangeModel(direction);
        }

        /// <summary>
        /// The centered object's UIDataString index tells which slot it is: -1 is previous, 1 is
        /// next, 0 is center.
        /// </summary>
        private void OnSlideModelCallback(GameObject centeredObject)
        {
            if(isSet)
                return;
            if(centeredObject == null)
                return;

            UIDataString data = centeredObject.GetComponent<UIDataString>();
            int index = data.index;

            if(index == -1)
            {
                // Wraps, so stepping back from 0 lands on the last character.
                _currentIndex--;
                if(_currentIndex < 0)
                {
                    _currentIndex = _charList.Count - 1;
                }
            }
            else if(index == 1)
            {
                _currentIndex++;
                if(_currentIndex >= _charList.Count)
                {
                    _currentIndex = 0;
                }
            }
            else if(index == 0)
            {
                // Centering on the middle model changes nothing.
                return;
            }
            // The slot index doubles as the reposition direction, so the reloaded center model
            // starts where the side model just was.
            ChangeModel(index);
        }

        /// <summary>
        /// Same as ChangeModel but without the offset, so the new character appears in place with
        /// no slide.
        /// </summary>
        public void FirstStep(int index)
        {
            _currentIndex = index;
            ResetPosition();
            if(centerOnChild != null)
            {
                centerOnChild.enabled = false;
            }

            SetModel();

            isSet = true;

            Invoke("DisableCenterOnChild", 0f);
        }

        /// <summary>
        /// Order matters: reset positions, disable the scroller so moving models fires no
        /// centering, load the model, raise isSet, offset by direction, then resume centering in
        /// the deferred call.
        /// </summary>
        private void ChangeModel(int direction)
        {
            ResetPosition();
            if(centerOnChild != null)
            {
                centerOnChild.enabled = false;
            }

            SetModel();

            isSet = true;

            RePosition(direction);

            Invoke("DisableCenterOnChild", 0f);
        }

        /// <summary>
        /// Re-enables the scroller and centers it on the center model, which animates any offset
        /// back to zero, then clears isSet.
        /// </summary>
        private void DisableCenterOnChild()
        {
            if(centerOnChild != null)
            {
                centerOnChild.enabled = true;

                centerOnChild.CenterOn(centerModel.transform);

                isSet = false;
            }
        }

        private void RePosition(int idx)
        {
            // With width 400 and idx 1, the center model goes to 400, the previous one to 0 and
            // the next one to 800, while the scroll view returns to its origin.
            float pos = idx * width;
            centerModel.transform.localPosition = new Vector3(0 + pos, 0f, 0f);
            preModel.transform.localPosition = new Vector3(-width + pos, 0f, 0f);
            nextModel.transform.localPosition = new Vector3(width + pos, 0f, 0f);

            scrollView.transform.localPosition = Vector3.zero;
            scrollView.clipOffset = Vector2.zero;
        }

        private void ResetPosition()
        {
            centerModel.transform.localPosition = Vector3.zero;
            preModel.transform.localPosition = new Vector3(-width, 0f, 0f);
            nextModel.transform.localPosition = new Vector3(width, 0f, 0f);

            scrollView.transform.localPosition = Vector3.zero;
            scrollView.clipOffset = Vector2.zero;
        }

        private void OnChangeCharacter(GameObject centeredObject, Transform closet)
        {

        }

        /// <summary>
        /// Loads the character at _currentIndex; each target is optional and is skipped when it is
        /// unassigned.
        /// </summary>
        public void SetModel()
        {
            CharacterItem charItem = _charList[_currentIndex];
            _currentCharacterCode = charItem.Code;

            if(classMark != null)
                classMark.SetClassMark(charItem.Code, 4f);

            if(centerModel != null)
                centerModel.ModelName = charItem.ModelName;

            if(characterInven != null)
                characterInven.OnSlideModelCallback();
        }

        private void OnFinishedSlideModel()
        {

        }

        public void SetFlagship(int characterIndex)
        {
            if(centerModel != null)
                centerModel.PlayCharacterModel(true, true);
        }
    }
}
