/*
 * Tracks one model entry for a prefab: its model type, a weight and a hit counter. Set only ever
 * raises type and weight, DevaluateWeight lowers the weight, and AddHit counts hits and wraps back
 * to zero before the int range runs out.
 */
using UnityEngine;

namespace Corgi
{
/**
 * 몬스터 모델의 가중치 정보
 */
public class CharacterModelWeightInfo
{
	private CharacterModelType  _modelType  = CharacterModelType.Normal;
	private long			    _minorWeight;
	private int				    _hitCount   = 0;
	private string				_modelPrefab;


	public CharacterModelWeightInfo(CharacterModelType modelType, string modelPrefab, long weight)
	{
		_modelType   = modelType;
		_minorWeight = weight;
		_modelPrefab = modelPrefab;
		_hitCount    = 0;
	}

	public CharacterModelType ModelType
	{
		get { return _modelType; }
		set { _modelType = value; }
	}

	public string ModelPrefab
	{
		get { return _modelPrefab; }
	}

	public long Weight
	{
		get { return _minorWeight; }
	}

	public int Hit
	{
		get { return _hitCount; }
	}


	/// <summary>
	/// Merges another sighting into this entry. The enum comparison keeps the higher model type,
	/// and the weight keeps the larger value, so neither one ever drops here.
	/// </summary>
	public void Set(CharacterModelType modelType, long weight)
	{
		if(modelType > _modelType)
		{
			_modelType = modelType;
		}
		if(_minorWeight < weight)
		{
			_minorWeight = weight;
		}
	}

	public void AddHit()
	{
		// The modulo resets the counter before it overflows. For example, 2147483644 + 1 =
		// 2147483645, and 2147483645 % 2147483645 = 0.
		_hitCount = (_hitCount + 1) % 2147483645;
	}

	public void DevaluateWeight(long diff)
	{
		// There is no floor, so the weight goes negative when diff is larger than the current
		// weight.
		_minorWeight = _minorWeight - diff;
	}
}
}
