/*
 * Throttles input: IsTooNarrow is true while block is set or within 0.2 s of the last accepted
 * call; only accepted calls update the timestamp.
 */
using UnityEngine;

public class InteractionSpacer
{
	static float _lastInteraction = -1;
	static float MINIMUM_GAP_BETWEEN_INTERACTIONS = 0.2f;

	public static bool block;

	public static bool IsTooNarrow()
	{
		if (block)
		{
			return true;
		}

		float interval = Time.time - _lastInteraction;

		bool tooFast = false;

		if (interval < MINIMUM_GAP_BETWEEN_INTERACTIONS)
		{
			tooFast = true;
		}
		else
		{
			_lastInteraction = Time.time;
		}

		return tooFast;
	}
}
