using UnityEngine;

/// <summary>
/// SpriteEx콤퍼넌트로 인해 LineWave가 바로 사용하기 어려움으로 LineWaveEx 콤퍼넌트 작성.
/// </summary>
public class LineWaveExTestL5 : MonoBehaviour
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

	public GameObject optionalTarget; // Target Object, Line Length is Decided by distance of this Object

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

	private bool _init = false;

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
	private Material _uvMaterial;
	private Vector3 startPos;
	private Vector3 targetPos;

	// Use this for initialization
	void OnEnable()
	{
		// Setup runs only once. Re-enabling keeps textureIndex and the existing renderer.
		if(!_init)
		{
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
			
			// Keeps ClearLine's hidden gap non-negative. Example: life 0.5 and rate 0.8 give 0.5 s
			// shown, then 0.3 s hidden.
			if (_lineDrawRepeatRate < _lineLifeTime)
			{
				_lineDrawRepeatRate = _lineLifeTime;
			}
			
			SetTextureUV();

			_init = true;
		}

		// The cycle methods are scheduled by name, so renaming them breaks it.
		Invoke("MakeLine", _startDelay);
	}

	void OnDisable()
	{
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
		if (renderer != null &&
			renderer.sharedMaterial != null &&
			renderer.sharedMaterial.mainTexture != null)
		{
			// Setting .material gives this renderer its own material instance.
			renderer.material.mainTextureScale = new Vector2(1.0f, 1.0f);
		}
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
		
		// Without a target this returns without scheduling ClearLine, so drawing stops until the
		// component is enabled again.
		if (optionalTarget == null)
		{
			return;
		}

		lrComp.enabled = true;

		lrComp.material = traceMaterial;

		lrComp.SetColors(StartColor, EndColor);

		lrComp.SetWidth(traceWidth, traceWidth);
		
		// lengh always enough
		lengh = (transform.position - optionalTarget.transform.position).magnitude;
		
		// always looking at target 
		transform.LookAt(optionalTarget.transform.position);
		
		// looking to Up vector
		transform.Rotate(0.0f, -90.0f, 0.0f);
		
		// memory old and target posiion
		startPos = transform.position;
		targetPos = optionalTarget.transform.position;

		if (warpRandom <= 0.0f) warpRandom = 0.0f;

		int size = 0;

		if (sizeType == SizeType.FixedSize)
		{
			size = baseSize;
		} else
		{
			// Example: distance 7.4 with gap 1.0 gives 7 segments and 8 vertices.
			size = Mathf.RoundToInt(lengh / baseJointGap);
		}

		// At least 2 segments. The end vertices are always the exact start and target.
		if (size < 2)
		{
			size = 2;
		}
		
		lrComp.SetVertexCount(size + 1);

		switch (ampType)
		{
			case AmpType.Frequency:
				// freq 2.5 gives amplitude sin(2.5π) = 1, while a whole-number freq flattens the
				// line.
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
			// Fits freq periods over the line. Centering zeroes the middle: freq 2.5, size 10, i 5
			// gives 2.5π − 2.5π = 0.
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
				// Writes the field itself, so centCrest stays off afterwards.
				centCrest = false;
			}

			// walkShift accumulates across redraws, so the wave keeps drifting while walkAuto is
			// non-zero.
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
				// With size 10, i 5 and warpRandom 0 the envelope is sin(π·0.5) = 1, its peak.
				warpT = size - i;
				warpT /= size;
				warpT = Mathf.Sin(Mathf.PI * warpT * (warpRandom + 1.0f));
				
				if (warpInvert)
				{
					warpT = 1.0f / warpT;
				}

				// Offsets use world x and z, not the line's own direction.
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
				// Jitter is capped at half a segment step per axis.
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
			// Becomes 0 after the increment, so the first frame is shown.
			textureIndex = -1;
			UpdateTextureUV();
		}

		lrComp.SetPosition (size, targetPos);

		Invoke("ClearLine", _lineLifeTime);
	}

	private void UpdateTextureUV()
	{
		textureIndex++;
		// With 24×1 tiles, frame 5 gives offset (5/24, 0) and scale (1/24, 1).
		textureIndex %= (uvAnimationTileX * uvAnimationTileY);
		Vector2 size = new Vector2(1.0f / (float)uvAnimationTileX, 1.0f / (float)uvAnimationTileY);

		float u = (textureIndex % uvAnimationTileX);
		float v = (textureIndex / uvAnimationTileX);
		
		Vector2 offset = new Vector2(u * size.x, 1.0f - size.y - (v * size.y));
		
		Material mat = GetComponent<Renderer>().material;
		if (_uvMaterial != null && _uvMaterial != mat)
		{
			Destroy(_uvMaterial);
		}
		_uvMaterial = mat;
		mat.SetTextureOffset ("_MainTex", offset);
		mat.SetTextureScale ("_MainTex", size);
	}
}//class
