using UnityEngine;
using Corgi.Art;

/// <summary>
/// SpriteEx콤퍼넌트로 인해 LineWave가 바로 사용하기 어려움으로 LineWaveEx 콤퍼넌트 작성.
/// </summary>
public class LineWaveEx : MonoBehaviour
{
	/*
	 * upgraded version of line wave effect
	 * 
	 * customizing option added
	 */

	public float traceWidth = 0.3f; // line width

	[SerializeField]
	private float _startDelay = 0.0f;

	[SerializeField]
	private float _lineLifeTime = 0.5f; // line life time

	[SerializeField]
	private float _lineDrawRepeatRate = 0.5f; // line drawing repeat rate

	[SerializeField]
	private Vector3 _positionRandomize = Vector3.zero;

	[SerializeField]
	private bool _syncTextureUVAndLineDrawing = true;

	public GameObject optionalTarget; // Target Object, moved to the end point of the line

	public Material traceMaterial; // tracer material

	public enum AmpType
	{
		Normal, // random amp is not used. amp fixed
		Frequency, // frequency = sin(freq) amp fixed
		Random // amp,freq random
	}

	public enum SizeType
	{
		FixedSize, // baseSize dose not change 
		ExtendedSize // size depended on vector size
	}

	public AmpType ampType; // set amp type

	private float ampT; // calculated amp

	public int uvAnimationTileX = 24; //Here you can place the number of columns of your sheet.
	public int uvAnimationTileY = 1; //Here you can place the number of rows of your sheet.
	public float framesPerSecond = 10.0f; //Set the speed of your animation.

	public Vector2 ampRandom = new Vector2(0.5f, 1.5f); //Amp random multiply min~max

	public SizeType sizeType; // set size type

	public int baseSize = 10; // basic vertex size

	public float baseJointGap = 1.0f; // retio

	public bool warpInvert; // reverse control

	public float warpRandom; // some random in warp

	public Color StartColor = Color.red; // start color

	public Color EndColor = Color.yellow; // end color
	public float lengh = 10.0f; // line lengh

	public float freq = 2.5f; // shake freq

	public float amp = 1f; // amp for shaking width

	public float walkManual; // rotate start point in 0~360 ex) 90, 180, 270

	public float walkAuto; // rotating amount - instant speed

	public bool centered = true; // shake applying opt 1 - application center -50%,-100%

	public bool centCrest = true; // shake applying opt 2 - y status at center

	public bool spiral = false; // shake applying opt 3 - applying 2dimen

	public bool warp = true; // shake applying opt 4 - not constant

	private int textureIndex = 0;
	private float start;
	private float warpT;
	private float angle;
	private float sinAngle;
	private float sinAngleZ;
	private double walkShift;
	private LineRenderer lrComp;
	private Vector3 startPos;
	private Vector3 targetPos;

	private SkillEffectTransformInfo _transformInfo;

	private Material _materialInstance;

	bool drawingStart;

	/// <summary>
	/// Returns Vector3.zero when no SkillEffectTransformInfo is found in the parents. MakeLine
	/// treats zero at both ends as "not ready yet".
	/// </summary>
	protected virtual Vector3 GetStartPosition()
	{
		_transformInfo = GetComponentInParent<SkillEffectTransformInfo>();
		if (_transformInfo == null)
			return Vector3.zero;
		return _transformInfo.From;
	}

	protected virtual Vector3 GetTargetPosition()
	{
		_transformInfo = GetComponentInParent<SkillEffectTransformInfo>();
		if (_transformInfo == null)
			return Vector3.zero;
		// As a side effect, the optional target is moved to the end point on every redraw.
		if (optionalTarget != null) 
		{
			optionalTarget.transform.position = _transformInfo.To;
		}
		return _transformInfo.To;
	}

	// Use this for initialization
	void OnEnable()
	{
		drawingStart = false;
		lrComp = gameObject.GetComponent<LineRenderer>();

		if (lrComp == null)
		{
			lrComp = gameObject.AddComponent<LineRenderer>();
		}
		
		if (lrComp == null)
		{
			return;
		}
		
		textureIndex = 0;
		
		// Keeps the hidden gap in ClearLine (repeat rate minus life time) from going negative.
		// Example: life 0.5 and rate 0.8 show the line for 0.5 s, then hide it for 0.3 s.
		if (_lineDrawRepeatRate < _lineLifeTime)
		{
			_lineDrawRepeatRate = _lineLifeTime;
		}

		SetTextureUV();

		// MakeLine, ClearLine and UpdateTextureUV are scheduled by name, so renaming any of them
		// silently breaks the cycle.
		Invoke("MakeLine", _startDelay);
	}

	void OnDisable()
	{
		drawingStart = false;
		// Cancelling every pending call stops the draw and hide loop. OnEnable starts it again.
		CancelInvoke("MakeLine");
		CancelInvoke("ClearLine");
		CancelInvoke("UpdateTextureUV");
		if (lrComp != null)
		{
			lrComp.enabled = false;
		}
	}

	void SetTextureUV()
	{
		Renderer renderer = lrComp;
		if (renderer == null ||
			renderer.sharedMaterial == null ||
			renderer.sharedMaterial.mainTexture == null)
		{
			return;
		}
		// Setting .material gives this renderer its own material instance.
		_materialInstance = renderer.material;
		_materialInstance.mainTextureScale = new Vector2(1.0f, 1.0f);
	}

	void ClearLine() // clear line
	{
		if (lrComp == null)
		{
			return;
		}

		lrComp.enabled = false;

		Invoke("MakeLine", _lineDrawRepeatRate - _lineLifeTime);
	}

	void MakeLine()
	{
		if (lrComp == null)
		{
			return;
		}
		
		lrComp.enabled = true;

		if (_materialInstance != null)
		{
			Destroy(_materialInstance);
		}
		lrComp.material = traceMaterial;

		lrComp.SetColors(StartColor, EndColor);

		lrComp.SetWidth(traceWidth, traceWidth);

		// tracking start target
		startPos = GetStartPosition();

		// tracking end target
		targetPos = GetTargetPosition();

		// Until the first line is drawn, this retries every 0.1 s. Once drawingStart is set, zero
		// ends return without scheduling ClearLine, so the cycle stops and the renderer stays
		// enabled.
		if (startPos == Vector3.zero && targetPos == Vector3.zero)
		{
			if (!drawingStart) 
			{
				Invoke ("MakeLine", 0.1f);
			}
			return;
		} else
		{
			// lengh always enough
			drawingStart = true;
			lengh = (startPos - targetPos).magnitude;

			// always looking at target 
			transform.LookAt(targetPos);

			// looking to Up vector
			transform.Rotate(0.0f, -90.0f, 0.0f);
		}

		if (warpRandom <= 0.0f) warpRandom = 0.0f;

		int size = 0;

		if (sizeType == SizeType.FixedSize)
		{
			size = baseSize;
		} else
		{
			// Example: length 7.4 with gap 1.0 gives 7 segments and 8 vertices.
			size = Mathf.RoundToInt(lengh / baseJointGap);
		}

		// Keeps at least 2 segments, so the loop writes at least one middle vertex. Vertex 0 and
		// vertex size take the exact ends.
		if (size < 2)
		{
			size = 2;
		}
		
		lrComp.SetVertexCount(size + 1);

		switch (ampType)
		{
			case AmpType.Frequency:
				// Example: freq 2.5 gives sin(2.5π) = 1, while a whole-number freq gives about 0,
				// a flat line.
				ampT = Mathf.Sin(freq * Mathf.PI);
				break;
			case AmpType.Random:
				ampT = Mathf.Sin(Random.Range(0, 360f) * Mathf.PI) * Random.Range(ampRandom.x, ampRandom.y);
				break;
			case AmpType.Normal:
			default:
				ampT = 1.0f;
				break;
		}

		ampT *= amp;

		if (warp && warpInvert)
		{
			ampT *= 0.5f;
		}

		lrComp.SetPosition(0, startPos);

		for (int i = 0; i < size; i++)
		{
			// Fits freq full sine periods over the line. Centering puts the middle vertex at angle
			// 0: with freq 2.5, size 10 and i 5, 2.5π − 2.5π = 0. centCrest moves it a further
			// quarter period, so the middle sits on a crest.
			angle = 2f * Mathf.PI / ((float)size) * i * freq;

			if (centered)
			{
				angle -= freq * Mathf.PI;

				if (centCrest)
				{
					angle -= Mathf.PI / 2.0f;
				}
			} else
			{
				// This writes the component's own field, so centCrest stays off even if centered
				// is turned back on.
				centCrest = false;
			}

			// walkShift is never reset, so the wave drifts across redraws by walkAuto times the
			// frame time per line. walkManual is added to the same angle in radians.
			walkShift += (double)walkAuto / (double)size * (double)Time.deltaTime;
			angle += (float)walkShift + walkManual;

			sinAngle = Mathf.Sin(angle);

			if (spiral)
			{
				sinAngleZ = Mathf.Cos(angle);
			}
			else
			{
				sinAngleZ = 0f;
			}

			start = 0.0f;

			Vector3 pos = (targetPos - startPos) / size * i + startPos;
			Vector3 waver = pos;

			if (warp)
			{
				// The envelope runs from 0 at the start to a peak. With size 10, i 5 and
				// warpRandom 0 it is sin(π·0.5) = 1.
				warpT = size - i;
				warpT /= size;
				warpT = Mathf.Sin(Mathf.PI * warpT * (warpRandom + 1.0f));
				
				if (warpInvert)
				{
					warpT = 1.0f / warpT;
				}

				// Offsets go on world x and z only, whichever way the line points.
				waver.x += sinAngle * ampT * warpT;
				waver.z += sinAngleZ * ampT * warpT;

			} else
			{
				waver.x += sinAngle * ampT;
				waver.z += sinAngleZ * ampT;
				warpInvert = false;
			}

			if (_positionRandomize != Vector3.zero)
			{
				// Jitter per axis is at most half of one segment step along that axis. An axis the
				// line does not move along gets none.
				Vector3 gapVector = (targetPos - startPos) / size;

				gapVector.x = gapVector.x * Mathf.Min(Mathf.Abs(_positionRandomize.x), 0.5f) * Random.Range(-1f, 1f);
				gapVector.y = gapVector.y * Mathf.Min(Mathf.Abs(_positionRandomize.y), 0.5f) * Random.Range(-1f, 1f);
				gapVector.z = gapVector.z * Mathf.Min(Mathf.Abs(_positionRandomize.z), 0.5f) * Random.Range(-1f, 1f);

				waver += gapVector;
			}

			if (i == 0)
			{
				continue;
			} else
			{
				lrComp.SetPosition(i, waver);
			}
		}

		CancelInvoke ("UpdateTextureUV");
		if (_syncTextureUVAndLineDrawing)
		{
			UpdateTextureUV ();
		} 
		else if (framesPerSecond > 0f)
		{
			InvokeRepeating("UpdateTextureUV", 0.0f, 1f / framesPerSecond);
		}
		else if (framesPerSecond == 0f)
		{
			// Incremented to 0 inside, so a zero rate shows only the first frame. A negative rate
			// leaves the UV untouched.
			textureIndex = -1;
			UpdateTextureUV();
		}

		lrComp.SetPosition (size, targetPos);

		Invoke("ClearLine", _lineLifeTime);
	}

	private void UpdateTextureUV()
	{
		textureIndex++;
		// The frame index wraps over all tiles, and rows count down from the top. With 24×1, frame
		// 5 gives offset (5/24, 0) and scale (1/24, 1).
		textureIndex %= (uvAnimationTileX * uvAnimationTileY);
		Vector2 size = new Vector2(1.0f / (float)uvAnimationTileX, 1.0f / (float)uvAnimationTileY);

		float u = (textureIndex % uvAnimationTileX);
		float v = (textureIndex / uvAnimationTileX);
		
		Vector2 offset = new Vector2(u * size.x, 1.0f - size.y - (v * size.y));
		
		_materialInstance = GetComponent<Renderer>().material;
		_materialInstance.SetTextureOffset ("_MainTex", offset);
		_materialInstance.SetTextureScale ("_MainTex", size);
	}
}//class
