/*
 * Renders one comment-board row: the nickname with an optional title, the message, the date, a
 * best marker and the like state. It then grows the background to fit the message. The local
 * player's own comments use highlight colours and show the delete icon; other users' comments do
 * not. The like and delete handlers send bulletin-board requests for the cached comment's thread.
 * After a successful request they ask the comment board dialog to reload its list, which rebuilds
 * the rows. SetComment must run first, because both buttons do nothing while no comment is cached.
 */
using System;
using System.Text;
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class CommentBoardItem : MonoBehaviour
    {
        public UILabel CommentLabel;
        public UILabel UserNicknameLabel;
        public UILabel LikeCountLabel;
        public UILabel DateLabel;
        public UISprite BG;
        public UISprite BestIcon;
        public UISprite LikeIcon;
        public UISprite DeleteIcon;

        /// <summary>
        /// Holds the comment the row was last filled with, for the button handlers. It is null
        /// until SetComment runs and is cleared on destroy.
        /// </summary>
        private UserCommentItem _cachedComment;

        void OnDestroy()
        {
            _cachedComment = null;
        }

        void Awake()
        {
            if (BestIcon != null)
            {
                // The best icon stays hidden until SetComment marks the row as best.
                BestIcon.alpha = 0f;
            }
        }

        public void SetComment(UserCommentItem comment, bool isBest)
        {
            _cachedComment = comment;

            string coloredMessage = comment.message;
            // These replace the literal two-character sequences backslash-n and backslash-t with a
            // space and drop backslash-r. Real control characters are left alone.
            coloredMessage = coloredMessage.Replace("\\n", " ");
            coloredMessage = coloredMessage.Replace("\\t", " ");
            coloredMessage = coloredMessage.Replace("\\r", string.Empty);

            if (CommentLabel != null
                && UserNicknameLabel != null)
            {
                Corgi.Spec.SpecFeatInfo featInfo = null;

                // The player's own comment is recognised by comparing user ids.
                if (Player.Instance.Id == comment.userId)
                {
                    featInfo = CorgiLogicHelper.GetFeatInfo(Corgi.GameLogic.Player.Instance.TitleCode);
                    if (featInfo == null)
                    {
                        // Without a title, the player's own nickname is still shown in gold.
                        UserNicknameLabel.text = CorgiString.Format("[f0d35b]{0}[-]", comment.userNickname);
                    }
                    else
                    {
                        UserNicknameLabel.text = CorgiString.Format("[f0d35b]{0}[-] '{1}'", comment.userNickname, featInfo.titleForLog);
                    }

                    CommentLabel.text = CorgiString.Format("[d0b85a]{0}[-]", coloredMessage);

                    if (DeleteIcon != null)
                    {
                        DeleteIcon.alpha = 1f;
                    }
                }
                else
                {
                    featInfo = CorgiLogicHelper.GetFeatInfo(comment.userTitleCode);
                    if (featInfo == null)
                    {
                        // Other users without a title show in grey. With a title they get the same
                        // gold style as the player.
                        UserNicknameLabel.text = CorgiString.Format("[999999]{0}[-]", comment.userNickname);
                    }
                    else
                    {
                        UserNicknameLabel.text = CorgiString.Format("[f0d35b]{0}[-] '{1}'", comment.userNickname, featInfo.titleForLog);
                    }

                    CommentLabel.text = coloredMessage;

                    if (DeleteIcon != null)
                    {
                        DeleteIcon.alpha = 0f;
                    }
                }

                // The label is refreshed here so that printedSize reflects the new text when
                // AdjustBG reads it.
                CommentLabel.MakePixelPerfect();
            }

            if (DateLabel != null)
            {
                // DateTime.Parse throws FormatException if ct is not a parseable date. Month and
                // day are shown without zero padding, so month 3, day 7 ends in .3.7.
                DateTime commentDate = DateTime.Parse(comment.ct);
                DateLabel.text = CorgiString.Format("[999999]{0}.{1}.{2}[-]", commentDate.Year, commentDate.Month, commentDate.Day);
            }

            if (isBest)
            {
                if (BestIcon != null)
                {
                    BestIcon.alpha = 1f;
                }

                // BG has no null check, so it must be assigned.
                BG.spriteName = "txt_box_for_best";
            }
            else
            {
                if (BestIcon != null)
                {
                    BestIcon.alpha = 0f;
                }

                BG.spriteName = "bg_box_inner2";
            }

            // A comment the player already liked shows a gold count and the voted thumb; otherwise
            // the count is white.
            if (comment.liked == true)
            {
                if (LikeCountLabel != null)
                {
                    LikeCountLabel.text = CorgiString.Format("[f0d35b]{0}[-]", comment.likeCount);
                }

                if (LikeIcon != null)
                {
                    LikeIcon.spriteName = "good_thumb_vote";
                }
            }
            else
            {
                if (LikeCountLabel != null)
                {
                    LikeCountLabel.text = CorgiString.Format("[ffffff]{0}[-]", comment.likeCount);
                }

                if (LikeIcon != null)
                {
                    LikeIcon.spriteName = "good_thumb_none";
                }
            }

            AdjustBG();
        }

        /// <summary>
        /// Fits the background height to the message. A base height of 120 covers up to 48 pixels
        /// of text, and each extra pixel adds one. For example, a printed height of 80 gives 120 +
        /// 32 = 152. Both CommentLabel and BG must be assigned.
        /// </summary>
        void AdjustBG()
        {
            Vector2 printedSize = CommentLabel.printedSize;
            if (printedSize.y <= 48.0f)
            {
                BG.height = 120;
            }
            else
            {
                BG.height = 120 + ((int)printedSize.y - 48);
            }
        }

        public void OnClickLikeButton()
        {
            if (_cachedComment == null)
            {
                return;
            }

            // An already liked comment only shows a message and sends no request.
            if (_cachedComment.liked == true)
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("CommentBoardAreadyLiked"),
                                      DialogType.OKOnly,
                                      null,
                                      true);
                }

                return;
            }

            // Liking your own comment is refused with a message before any request is sent.
            if (Player.Instance.Id == _cachedComment.userId)
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("CommentBoardDontSelfLike"),
                                      DialogType.OKOnly,
                                      null,
                                      true);
                }

                return;
            }

            // The like is sent by thread id. The row itself is not updated until the board reloads
            // in the callback.
            CorgiClient.Instance.Request(new Corgi.Protocol.BulletinBoardNewLike(_cachedComment.threadId,
                                                                                  OnBulletinBoardLikeCallback));
        }

        void OnBulletinBoardLikeCallback(CorgiRequest req)
        {
            // A failed request is ignored, so the row keeps its old like state.
            if (req.IsOk == false)
            {
                return;
            }

            CommentBoardDialog commentDialog = GamePhaseManager.Instance.GetCommentBoardDialog();

            if (commentDialog != null)
            {
                commentDialog.UpdateCommentItemList();
            }
        }

        public void OnclickDeleteButton()
        {
            if (_cachedComment == null)
            {
                return;
            }

            // Deleting only asks for confirmation here; the request is sent from the answer
            // handler. If no dialog UI is available, nothing happens.
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (dialog != null)
            {
                dialog.ShowDialog(GameDataString.GetString("CommentBoardConfirmDelete"),
                                  DialogType.YesNo,
                                  OnConfirmDeleteHandler,
                                  true);
            }
        }

        void OnConfirmDeleteHandler(DialogAnswerType answer)
        {
            // Only a Yes answer sends the delete request, for the thread of the comment cached
            // when the button was pressed.
            if (answer == DialogAnswerType.Yes)
            {
                CorgiClient.Instance.Request(new Corgi.Protocol.BulletinBoardDeleteThread(_cachedComment.threadId,
                                                                                      OnBulletinBoardDeleteCallback));
            }
        }

        void OnBulletinBoardDeleteCallback(CorgiRequest req)
        {
            // On failure the list is not reloaded; on success the reload drops the deleted row.
            if (req.IsOk == false)
            {
                return;
            }

            CommentBoardDialog commentDialog = GamePhaseManager.Instance.GetCommentBoardDialog();

            if (commentDialog != null)
            {
                commentDialog.UpdateCommentItemList();
            }
        }
    }
}
