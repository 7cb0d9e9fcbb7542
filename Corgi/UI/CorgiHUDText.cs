/*
 * Shows pooled floating text labels, each with optional left and right side labels, animated by
 * curves chosen per text type. Add takes an entry from the unused pool or builds a new one, fills
 * its labels from the matching Data and the message, and sorts the active entries by start time.
 * Update evaluates each active entry's curves, retires entries whose longest curve has elapsed and
 * stacks the rest upward so they do not overlap. Retired entries keep their GameObjects for reuse;
 * only Clear destroys them.
 */
using UnityEngine;
using System;
using Corgi.GameLogic;
using System.Collections.Generic;


namespace Corgi.UI
{
	/// <summary>
	/// Active entries live in mList and retired ones in mUnused, and entries move only between
	/// these two lists. m_listGameObject holds every GameObject created for them.
	/// </summary>
	public class CorgiHUDText : MonoBehaviour
    {
        /// <summary>
        /// 中间填充的表现形式
        /// </summary>
        [Serializable]
        private class Data
        {
            public TextUIType                              uiTextType;                         //提示类型
            public UIFont					               bitmapFont;							//字体数据
            public int						               fontSize = 48;						//字体大小
            public int						               fontSizeSpacingX = 0;				//文字间间隔
            public string					               name = string.Empty;				//界面功能名称【显示用】

            /// <summary>
            /// Curve times are seconds after the entry's movementStart. By default the text is
            /// fully opaque at 1 s and fades to 0 by 3 s.
            /// </summary>
            public AnimationCurve			               alphaCurve = new AnimationCurve(new Keyframe[]						//透明度随时间变化曲线
	                                                            {
	                                                                new Keyframe(1f, 1f),
	                                                                new Keyframe(3f, 0f),
	                                                            });

            public AnimationCurve			               offsetXCurve = new AnimationCurve(new Keyframe[]					//位置X随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(3f, 40f),
	                                                            });

            public AnimationCurve			               offsetYCurve = new AnimationCurve(new Keyframe[]					//位置Y随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(3f, 40f),
	                                                            });

            /// <summary>
            /// Scale and rotation curves are evaluated against time since the entry was created,
            /// not movementStart. The default grows the label from 0 to full size in 0.25 s.
            /// </summary>
            public AnimationCurve			               scaleXCurve = new AnimationCurve(new Keyframe[]					//大小X随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(0.25f, 1f),
	                                                            });

            public AnimationCurve			               scaleYCurve = new AnimationCurve(new Keyframe[]					//大小Y随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(0.25f, 1f),
	                                                            });

            /// <summary>
            /// Update multiplies rotation curve values by 360, so a value of 1 means one full turn
            /// about that axis.
            /// </summary>
            public AnimationCurve			               rotationXCurve = new AnimationCurve(new Keyframe[]				//旋转X随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(0.25f, 1f),
	                                                            });

            public AnimationCurve			               rotationYCurve = new AnimationCurve(new Keyframe[]				//旋转Y随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(0.25f, 1f),
	                                                            });

            public AnimationCurve			               rotationZCurve = new AnimationCurve(new Keyframe[]				//旋转Z随时间变化曲线
	                                                            {
	                                                                new Keyframe(0f, 0f),
	                                                                new Keyframe(0.25f, 1f),
	                                                            });

            public ExtraData                               m_rightExtraInfo = new ExtraData();  //右侧特殊字符数据
            public ExtraData                               m_leftExtraInfo = new ExtraData();   //左侧特殊字符数据
        }
        /// <summary>
        /// m_offset becomes the side anchor's pixel offset, and m_fontSize goes through the
        /// language size reduction.
        /// </summary>
        [Serializable]
        public class ExtraData
        {
            public int                                      m_fontSize = 48;                                    //特殊字符大小(注：特殊字符的退化功能使用HUD自身的退化功能，此处不重述）
            public Vector2								    m_offset = (Vector2)Vector3.zero;                   //特殊字符偏移量
            public Color									m_color = Color.white;                              //特殊字符颜色
        }  

		/// <summary>
		/// 被显示对象
		/// </summary>
        private class Entry
        {
            public float							        time;						//经过时间
            public float							        stay;						//停留时间
            public float							        offsetX;					//X偏移量
            public float							        offsetY;					//Y偏移量
            public float							        val;						//未知数据（无用）
            public UILabel							        label;						//Label起始文本显示
            public UILabel							        lbLeft;						//Label左侧文本显示
            public UILabel							        lbRight;					//Label右侧文本显示
            public UIAnchor							        anLeft;						//左侧UI锚点
            public UIAnchor							        anRight;					//右侧UI锚点
            public int								        nDataIndex;					//对应Data数据对象的编号
            public bool								        needAnchorUpdate;			//UI锚点是否更新过位置

            /// <summary>
            /// Add sets stay to 0, so for added entries this equals the creation time.
            /// </summary>
            public float movementStart
            {
                get { return time + stay; }
            }
            /// <summary>
            /// Drops only the component references; the GameObjects are destroyed by the owner's
            /// Clear.
            /// </summary>
            public void Clear()
            {
                label = null;
                anLeft = null;
                lbLeft = null;
                anRight = null;
                lbRight = null;
            }
        }

        /// <summary>
        /// HUD表现数据填充
        /// </summary>
        [SerializeField]
        private Data[]									m_data = new Data[8];		
        /// <summary>
        /// A rising depth counter so newer text draws above older; OnCreate resets it when no entry
        /// is active.
        /// </summary>
        private int								        m_depth = 0;				//文字层级
        private Vector3							        m_posVector = Vector3.zero; //HUD坐标
        //缓存组件
        private List<GameObject>						m_listGameObject = new List<GameObject>();			//阻止被引擎移除的对象
        private List<Entry>						        mList = new List<Entry>();							//在播放动画的实例化对象
        private List<Entry>						        mUnused = new List<Entry>();						//正在等待回收的实例化对象
        /// <summary>
        /// Fills the unused pool up front with the per-unit entry count from the option manager.
        /// </summary>
        private void Awake()
        {
            // 配置修改可能会发生变化，需要动态调整数量
            Reserve(global::Singleton<OptionManager>.Instance.HudTextEntryCountPerUnit);
        }

        /// <summary>
        /// Empties both pools and destroys every recorded GameObject, so later Add calls build
        /// entries from scratch.
        /// </summary>
        public void Clear()
        {
            if(null != mList)
            {
                for(int i = 0; i < mList.Count; ++i)
                {
                    var ins = mList[i];
                    if(null != ins)
                    {
                        ins.Clear();
                    }
                }
                mList.Clear();
            }
            if(null != mUnused)
            {
                for(int i = 0; i < mUnused.Count; ++i)
                {
                    var ins = mUnused[i];
                    if(null != ins)
                    {
                        ins.Clear();
                    }
                }
                mUnused.Clear();
            }

            if(null != m_listGameObject)
            {
                for(int i = 0; i < m_listGameObject.Count; ++i)
                {
                    var ins = m_listGameObject[i];
                    if(null != ins)
                    {
                        GameObject.Destroy(ins);
                    }
                }
                m_listGameObject.Clear();
            }
        }
        #region 对过渡对象的显示影响
        /// <summary>
        /// True while any text is still animating.
        /// </summary>
        public bool isVisible { get { return mList.Count != 0; } }

        /// <summary>
        /// Applies the side-label size rule to a type's main size, although Add gives the main
        /// label the unreduced size.
        /// </summary>
        public int FontSize(TextUIType i_type)  //获取字体大小
        {
            var oData = m_data[OnFindDataIndex(i_type)];
            return OnCalcFontSize(oData.fontSize);
        }
        #endregion
        /// <summary>
        /// 根据文本类型查找数据索引
        /// </summary>
        private int OnFindDataIndex(TextUIType i_type)//找对应的Data数据
        {
            for(int i = 0; i < m_data.Length; ++i)
            {
                if(i_type == m_data[i].uiTextType)
                {
                    return i;
                }
            }
            // A type with no matching Data falls back to the first entry.
            return 0;
        }

        /// <summary>
        /// 设置提示文本描边
        /// </summary>
        private void OnSetOutline(ref UILabel o_label, bool i_isOutline)
        {
            // Turning the outline on also sets a black outline colour; turning it off clears the
            // effect style.
            if(i_isOutline)
            {
                o_label.effectStyle = UILabel.Effect.Outline;
                o_label.effectColor = Color.black;
            }
            else
            {
                o_label.effectStyle = UILabel.Effect.None;
            }
        }

        /// <summary>
        /// Each created entry goes straight to mUnused. OnDelete's removal from mList does nothing
        /// here, because a fresh entry is not in it.
        /// </summary>
        public void Reserve(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                var ent = CreateEntry(); // 항목 생성
                OnDelete(ent);  // 항목 삭제
            }
        }

        /// <summary>
        /// 创建HUD文本信息实例
        /// </summary>
        private Entry OnCreate()
        {
            //清空当前文本层级
            if(mList.Count == 0)
            {
                // With nothing on screen, depth numbering restarts from 1.
                m_depth = 0;
            }

            if(mUnused.Count > 0)
            {
                //对闲置实例的属性进行初始化
                var ret = mUnused[mUnused.Count - 1];
                // The last unused entry is taken, so the pool works as a stack. Its timer, text,
                // offsets and depths are reset for the new message.
                mUnused.RemoveAt(mUnused.Count - 1);
                ret.time = Time.realtimeSinceStartup;
                ret.label.text = string.Empty;
                ret.label.depth = ++m_depth;
                ret.lbLeft.depth = ret.label.depth;
                ret.lbRight.depth = ret.label.depth;
                ret.offsetX = 0;
                ret.offsetY = 0;

                mList.Add(ret);
                return ret;
            }

            // 创建实例化对象
            var e = CreateEntry(); 
            mList.Add(e);
            return e;
        }
        /// <summary>
        /// Builds one entry: a main label under this object, plus left and right child labels
        /// anchored to its sides. All are on this object's layer and recorded for Clear.
        /// </summary>
        private Entry CreateEntry()
        {
            //创建HUD承载文本对象
            var e = new Entry();
            e.time = Time.realtimeSinceStartup;

            //创建主体对象
            GameObject go = new GameObject("Entry");
            m_listGameObject.Add(go);
            go.layer = gameObject.layer;
            go.transform.parent = transform; 
            e.label = go.AddComponent<UILabel>();
            e.label.text = string.Empty;
            e.label.depth = ++m_depth;
            // The main label starts at a near-zero scale, so it is practically invisible until
            // Update applies the scale curves.
            e.label.cachedTransform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

            //创建左侧信息显示组件
            GameObject goLeft = new GameObject("Left");
            m_listGameObject.Add(goLeft);
            goLeft.transform.parent = e.label.transform;
            goLeft.layer = e.label.gameObject.layer;
            e.lbLeft = goLeft.AddComponent<UILabel>();
            e.lbLeft.cachedTransform.localScale = new Vector3(1, 1, 1);
            // Side labels are clamped to 300 units wide and carry a black outline whatever the
            // type's Data says.
            e.lbLeft.overflowMethod = UILabel.Overflow.ClampContent;
            e.lbLeft.width = 300;
            e.lbLeft.ambigiousFont = FontManager.instance.GetFont(DefaultLanguage.Lang);
            e.lbLeft.text = string.Empty;
            e.lbLeft.depth = e.label.depth;
            e.lbLeft.effectStyle = UILabel.Effect.Outline;
            e.lbLeft.effectColor = Color.black;
            //创建左侧UI坐标组件
            e.anLeft = goLeft.AddComponent<UIAnchor>();
            // Each anchor is tied to a side of the main label. Add and Update re-enable the
            // anchors so they reposition after the label moves.
            e.anLeft.runOnlyOnce = true;
            e.anLeft.side = UIAnchor.Side.Left;
            e.anLeft.container = e.label.gameObject;

            //创建右侧信息显示组件
            GameObject goRight = new GameObject("Right");
            m_listGameObject.Add(goRight);
            goRight.transform.parent = e.label.transform;
            goRight.layer = e.label.gameObject.layer;
            e.lbRight = goRight.AddComponent<UILabel>();
            e.lbRight.cachedTransform.localScale = new Vector3(1, 1, 1);
            e.lbRight.overflowMethod = UILabel.Overflow.ClampContent;
            e.lbRight.width = 300;
            e.lbRight.ambigiousFont = FontManager.instance.GetFont(DefaultLanguage.Lang);
            e.lbRight.text = string.Empty;
            e.lbRight.effectStyle = UILabel.Effect.Outline;
            e.lbRight.effectColor = Color.black;
            //创建右侧UI坐标组件
            e.anRight = goRight.AddComponent<UIAnchor>();
            e.lbRight.depth = e.label.depth;
            e.anRight.runOnlyOnce = true;
            e.anRight.side = UIAnchor.Side.Right;
            e.anRight.container = e.label.gameObject;

            return e;
        }

        /// <summary>
        /// 删除HUD文本实例
        /// </summary>
        private void OnDelete(Entry ent)
        {
            if(null == ent)
            {
                return;
            }
            // Retiring keeps the objects and labels for reuse. Only the name changes, and the
            // entry moves from mList to mUnused.
            ent.label.name = "disable";
            mList.Remove(ent);
            mUnused.Add(ent);
        }

        public void ClearEntry()
        {
            // Walks mList from the end because OnDelete removes each entry during the loop. The
            // texts are blanked first so pooled labels show nothing.
            int i = mList.Count;

            while (i > 0)
            {
                Entry e = mList[--i];

                if (e != null)
                {
                    e.label.text = "";
                    e.lbLeft.text = "";
                    e.lbRight.text = "";
                    OnDelete(e);
                }
            }
        }

        /// <summary>
        /// Orders by movementStart, earliest first; a null on either side counts as equal.
        /// </summary>
        private static int OnComparison(Entry a, Entry b)
        {
            if(null == a || null == b)
            {
                return 0;
            }

            if(a.movementStart < b.movementStart)
            {
                return -1;
            }
            else if(a.movementStart > b.movementStart)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Shows one message by taking an entry, styling the main and side labels from the Data for
        /// the message's type, and setting the three texts. It then re-sorts mList so the newest
        /// entry ends up last. Does nothing while the component is disabled.
        /// </summary>
        public void Add(TextUIMessage i_msg)
        {
            if(!enabled)
            {
                return;
            }

            //创建并初始化文本实例对象
            var ent = OnCreate();
            ent.nDataIndex = OnFindDataIndex(i_msg.TextUIType);
            var oData = m_data[ent.nDataIndex];
            ent.label.name = m_depth.ToString();
            // Without a bitmap font, the label uses the current language's font and gets a black
            // outline. A bitmap font is used as it is, with no outline.
            ent.label.ambigiousFont = ((null == oData.bitmapFont) ? FontManager.instance.GetFont(DefaultLanguage.Lang) : oData.bitmapFont);
            ent.label.fontSize = oData.fontSize;
            ent.label.overflowMethod = UILabel.Overflow.ResizeFreely;
            ent.label.spacingX = oData.fontSizeSpacingX;
            OnSetOutline(ref ent.label, null == oData.bitmapFont);

            ent.lbLeft.fontSize = OnCalcFontSize(oData.m_leftExtraInfo.m_fontSize);
            ent.lbLeft.height = oData.m_leftExtraInfo.m_fontSize;
            ent.lbLeft.color = oData.m_leftExtraInfo.m_color;
            // The left label is pivoted on its right edge and the right label on its left edge, so
            // each grows away from the main text.
            ent.lbLeft.pivot = UIWidget.Pivot.Right;
            ent.anLeft.pixelOffset = oData.m_leftExtraInfo.m_offset;
            OnSetOutline(ref ent.lbLeft, true);

            ent.lbRight.fontSize = OnCalcFontSize(oData.m_rightExtraInfo.m_fontSize);
            ent.lbRight.height = oData.m_rightExtraInfo.m_fontSize;
            ent.lbRight.color = oData.m_rightExtraInfo.m_color;
            ent.lbRight.pivot = UIWidget.Pivot.Left;
            ent.anRight.pixelOffset = oData.m_rightExtraInfo.m_offset;
            OnSetOutline(ref ent.lbRight, true);

            ent.stay = 0.0f;
            ent.label.supportEncoding = true;
            ent.label.symbolStyle = NGUIText.SymbolStyle.Colored;
            // Alpha starts at 0 so nothing shows before Update evaluates the alpha curve.
            ent.label.alpha = 0;
            ent.val = 0;

            ent.label.text = i_msg.strMessage;
            ent.lbLeft.text = i_msg.strFrom;
            ent.lbRight.text = i_msg.strAddition;

            //初始化提示文本坐标
            ent.needAnchorUpdate = true; 
            ent.anLeft.enabled = true;
            ent.anRight.enabled = true;

            //文本播放优先级排序
            mList.Sort(OnComparison);         
        }

        private int OnCalcFontSize(int i_fontSize)
        {
            // Every language except English gets sizes cut to 80% and rounded, so 48 becomes 38.
            // Zero or negative sizes pass through unchanged.
            if(DefaultLanguage.Lang != LangType.en && i_fontSize > 0)
            {
                return Mathf.RoundToInt(i_fontSize * 0.8f);
            }
            return i_fontSize;
        }

        /// <summary>
        /// 初始化HUD坐标
        /// </summary>
        public void InitTransform(Vector3 basePosition, Transform parentTrans, Vector3 localScale)
        {
            // Places this object at the given world position and resets its local scale to one;
            // entries are positioned relative to it.
            transform.position = basePosition;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 每帧刷新HUD数据
        /// </summary>
        private void Update()
        {
            float time = global::RealTime.time;

            int nLength = mList.Count;
            while(nLength > 0)
            {
                // Iterates from the end because OnDelete removes finished entries from mList
                // inside the loop.
                Entry e = mList[--nLength];
                var oData = m_data[e.nDataIndex];

                var offsetYCurveKeys = oData.offsetYCurve.keys;
                var alphaCurveKeys = oData.alphaCurve.keys;
                var scaleYCurveKeys = oData.scaleYCurve.keys;

                // Each of these curves needs at least one key, because the time of its last key is
                // read as its length.
                float offsetYCurveLength = offsetYCurveKeys[offsetYCurveKeys.Length - 1].time;
                float alphaCurveLength = alphaCurveKeys[alphaCurveKeys.Length - 1].time;
                float scaleYCurveLength = scaleYCurveKeys[scaleYCurveKeys.Length - 1].time;
                // An entry lives until movement passes the longest of the offset Y, alpha and
                // scale Y curves. With the defaults that is max(0.25, 3, 3) = 3 seconds. Offset X
                // and rotation curves do not count.
                float finalCurveLength = Mathf.Max(scaleYCurveLength, Mathf.Max(offsetYCurveLength, alphaCurveLength));

                float movement = time - e.movementStart;

                //运算HUD表演数据
                e.offsetX = oData.offsetXCurve.Evaluate(movement);
                e.offsetY = oData.offsetYCurve.Evaluate(movement);
                e.label.alpha = oData.alphaCurve.Evaluate(movement);
                float px = oData.scaleXCurve.Evaluate(time - e.time);//运算x轴缩放
                float py = oData.scaleYCurve.Evaluate(time - e.time);//运算y轴缩放
                // Scale is kept at no less than 0.001 on both axes so the label never collapses to
                // zero.
                if(py < 0.001f)
                {
                    py = 0.001f;
                }
                if(px < 0.001f)
                {
                    px = 0.001f;
                }
                e.label.cachedTransform.localScale = new Vector3(px, py, 1);

                // 旋转
                float rx = oData.rotationXCurve.Evaluate(time - e.time);
                float ry = oData.rotationYCurve.Evaluate(time - e.time);
                float rz = oData.rotationZCurve.Evaluate(time - e.time);
                e.label.cachedTransform.rotation = Quaternion.Euler(rx * 360, ry * 360, rz * 360);

                // The finished entry's values were still applied this frame before it is retired.
                if(movement > finalCurveLength)
                {
                    OnDelete(e);
                }
            }
            // Stacks entries from newest (last in mList) to oldest. Each entry sits at the larger
            // of its own curve offset and the running height, then adds its scaled height. Two
            // size-48 labels at scale 1 with offset 0 land at y = 0 and y = 48.
            float newY = 0;

            nLength = mList.Count;
            while (nLength > 0)
            {
                Entry e = mList[--nLength];
                newY = Mathf.Max(newY, e.offsetY);
                m_posVector.x = e.offsetX;
                m_posVector.y = newY;
                m_posVector.z = 0;
                e.label.cachedTransform.localPosition = m_posVector;//设置HUD本地坐标

                // On the first frame after Add, the anchors are enabled again so the side labels
                // line up with the main label's new position.
                if(e.needAnchorUpdate)
                {
                    e.anLeft.enabled = true;
                    e.anRight.enabled = true;
                    e.needAnchorUpdate = false;
                }
                // The height added is scale Y times font size, rounded, so labels that are still
                // growing take less room.
                newY += Mathf.Round(e.label.cachedTransform.localScale.y * e.label.fontSize);

            }
        }
    }
}
