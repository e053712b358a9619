using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per special move: how far from the attacker the victim stands so both grapple animations line up.
/// </summary>
public class SpecialMoveManager : SingleTon<SpecialMoveManager>
{
	public float defaultOffset = 0.8f;

	readonly Dictionary<int, float> _offsets = new Dictionary<int, float>()
	{
		{ 1, 0.8f },
		{ 2, 0.95f },
	};

	public float GetOffsetValue(int specialMoveId)
	{
		float offset;
		return _offsets.TryGetValue(specialMoveId, out offset) ? offset : defaultOffset;
	}
}
