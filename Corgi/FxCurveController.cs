/*
 * Drives properties of this object from animation curves over the time since it was last enabled.
 * OnEnable resets the clock and caches each entry's target: the Transform for position and scale
 * entries, and the renderer's material for color and float entries. Update then writes
 * curve.Evaluate(curTime * scaleX) * scaleY into the chosen single component each frame. The
 * written value replaces the component rather than adding to it, and entries run in array order,
 * so a later entry on the same component wins.
 */
using UnityEngine;
using Corgi;

/// <summary>
/// 特效动画控制
/// </summary>
public class FxCurveController : MonoBehaviour {

    //动画参数控制
    public enum CurveType
    {
        //position，x位置
        local_pos_x,
        //position，y位置
        local_pos_y,
        //position，z位置
        local_pos_z,
        //scale，x 缩放
        local_scale_x,
        //scale， y 缩放
        local_scale_y,
        //scale， z 缩放
        local_scale_z,
        //color， r 通道
        material_color_r,
        //color， G 通道
        material_color_g,
        //color， B 通道
        material_color_b,
        //color， alpha 通道
        material_color_a,
        //float， material参数
        material_float,
    }

    /// <summary>
    /// One curve binding as edited in the Inspector; the default curve runs from 0 at time 0 to 1
    /// at time 1.
    /// </summary>
    [System.Serializable]
    public class CurveData
    {
        //类型
        public CurveType curveType;
        /// <summary>
        /// Shader property name, used only by the material entries for GetColor, SetColor and
        /// SetFloat.
        /// </summary>
        public string curveTargetParam;

        //曲线模式
        public AnimationCurve curve = new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(1.0f, 1.0f));
        //设
        public float scaleX;

        //输出
        public float scaleY;

        /// <summary>
        /// A property rather than a field, so Unity does not serialize it; OnEnable fills it again
        /// on every enable.
        /// </summary>
        public UnityEngine.Object cachedObject { get; set; }
    }

    //曲线控制的数据数组
    public CurveData[] curveList;


    /// <summary>
    /// Seconds since the last OnEnable, advanced by Time.deltaTime; disabling and enabling the
    /// component restarts every curve from time 0.
    /// </summary>
    float curTime = 0;
    /// <summary>
    /// Runs before the first Update, so each entry has its target chosen before any curve value is
    /// applied.
    /// </summary>
    void OnEnable()
    {
        //开始的时候
        curTime = 0;
        if (curveList != null)
        {
            for (int i = 0; i < curveList.Length; i++)
            {
                CurveData cur = curveList[i];

                //四个参数
                switch (cur.curveType)
                {
                    //坐标X,Y,Z
                    case CurveType.local_pos_x:
                    // The cases fall through, so all six transform types share the same Transform
                    // target.
                    case CurveType.local_pos_y:
                    case CurveType.local_pos_z:
                    //大小x,y,z
                    case CurveType.local_scale_x:
                    case CurveType.local_scale_y:
                    case CurveType.local_scale_z:
                        //父层，赋值transfick
                        cur.cachedObject = gameObject.transform;
                        break;
                    //模型材质RGBA，
                    case CurveType.material_color_r:
                    case CurveType.material_color_g:
                    case CurveType.material_color_b:
                    case CurveType.material_color_a:
                    // Renderer.material gives this renderer its own material instance, so the
                    // curves do not change other objects that use the shared material.
                    case CurveType.material_float:
                        //赋值renrec
                        cur.cachedObject = gameObject.GetComponent<Renderer>().material;
                        break;
                        
                }
            }
        }
    }

    /// <summary>
    /// Each frame reads the curve at curTime * scaleX and multiplies by scaleY: with scaleX 2,
    /// scaleY 3 and the default curve, at curTime 0.25 it evaluates at 0.5, reads 0.5 and writes
    /// 1.5. A scaleX of 0 holds the curve's value at time 0, and past the last key the result
    /// follows the curve's wrap mode.
    /// </summary>
    void Update()
    {
        curTime = curTime + Time.deltaTime;
        if (curveList != null)
        {
            for (int i = 0; i < curveList.Length; i++)
            {
                CurveData cur = curveList[i];
                // Entries whose target was not cached are skipped.
                if(null == cur.cachedObject)
                {
                    continue;
                }
                switch (cur.curveType)
                {
                    //坐标X,Y,Z
                    case CurveType.local_pos_x:
                        {
                            Transform trans = cur.cachedObject as Transform;
                            {
                                Vector3 locPos = trans.localPosition;
                                // Only x is replaced; y and z keep whatever they held, so this
                                // entry alone does not set the other axes.
                                locPos.x = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                trans.localPosition = locPos;
                            }
                        }
                        break;
                    case CurveType.local_pos_y:
                        {
                            Transform trans = cur.cachedObject as Transform;
                            {
                                Vector3 locPos = trans.localPosition;
                                locPos.y = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                trans.localPosition = locPos;
                            }
                        }
                        break;
                    case CurveType.local_pos_z:
                        {
                            Transform trans = cur.cachedObject as Transform;
                            {
                                Vector3 locPos = trans.localPosition;
                                locPos.z = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                trans.localPosition = locPos;
                            }
                        }
                        break;
                    //大小x,y,z
                    case CurveType.local_scale_x:
                        {
                            Transform trans = cur.cachedObject as Transform;
                            {
                                // The variable is named locPos but holds the scale; the same
                                // single-axis replacement applies, so a curve value of 0 collapses
                                // that axis.
                                Vector3 locPos = trans.localScale;
                                locPos.x = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                trans.localScale = locPos;
                            }
                        }
                        break;
                    case CurveType.local_scale_y:
                        {
                            Transform trans = cur.cachedObject as Transform;
                            {
                                Vector3 locPos = trans.localScale;
                                locPos.y = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                trans.localScale = locPos;
                            }
                        }
                        break;
                    case CurveType.local_scale_z:
                        {
                            Transform trans = cur.cachedObject as Transform;
                            {
                                Vector3 locPos = trans.localScale;
                                locPos.z = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                trans.localScale = locPos;
                            }
                        }
                        break;
                    //模型材质RGBA，
                    case CurveType.material_color_r:
                        {
                            Material mat = cur.cachedObject as Material;
                            {
                                // The color is read back first so the other three channels keep
                                // their current values; curveTargetParam must name a color
                                // property of the material's shader.
                                Color color = mat.GetColor(cur.curveTargetParam);
                                color.r = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                mat.SetColor(cur.curveTargetParam, color);
                            }
                        }
                        break;
                    case CurveType.material_color_g:
                        {
                            Material mat = cur.cachedObject as Material;
                            {
                                Color color = mat.GetColor(cur.curveTargetParam);
                                color.g = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                mat.SetColor(cur.curveTargetParam, color);
                            }
                        }
                        break;
                    case CurveType.material_color_b:
                        {
                            Material mat = cur.cachedObject as Material;
                            {
                                Color color = mat.GetColor(cur.curveTargetParam);
                                color.b = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                mat.SetColor(cur.curveTargetParam, color);
                            }
                        }
                        break;
                    case CurveType.material_color_a:
                        {
                            Material mat = cur.cachedObject as Material;
                            {
                                Color color = mat.GetColor(cur.curveTargetParam);
                                color.a = cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY;
                                mat.SetColor(cur.curveTargetParam, color);
                            }
                        }
                        break;
                    // The float entry writes the scaled curve value straight into the named
                    // property, with no read-back.
                    case CurveType.material_float:
                        (cur.cachedObject as Material).SetFloat(cur.curveTargetParam, cur.curve.Evaluate(curTime * cur.scaleX) * cur.scaleY);
                        break;
                }
            }
        }

    }
}
