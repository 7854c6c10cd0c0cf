/*
 * Two quality levels, Mobile and Standard, valued 0 and 1.
 */
using UnityEngine;

namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard
	}
}
