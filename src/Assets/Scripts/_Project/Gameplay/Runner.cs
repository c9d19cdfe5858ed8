/*
 * Holds two track motions, motion and lateMotion, each with a position, a direction sign and a
 * speed. ResetVelocityAndDirection zeroes the speed and sets forward to 1 or -1. StopAndReset
 * zeroes the speed and position of both motions and leaves their direction as it was.
 */
using System;
using UnityEngine;

namespace Dreamteck.Forever
{
	public class Runner : MonoBehaviour
	{
		[Serializable]
		public class Motion
		{
			public double trackPosition;
			public float forward = 1f;
			public float forwardSpeed;
			public LevelFlow pathGenerator;
			public void ResetVelocityAndDirection(Trace.Direction direction)
			{
				forwardSpeed = 0f;
				forward = direction == Trace.Direction.Forward ? 1f : -1f;
			}
		}
		public Motion motion = new Motion();
		public Motion lateMotion = new Motion();
		public void StopAndReset()
		{
			motion.forwardSpeed = 0f;
			motion.trackPosition = 0.0;
			lateMotion.forwardSpeed = 0f;
			lateMotion.trackPosition = 0.0;
		}
	}
}
