/*
 * Moves a projectile in a straight line from an emitter toward a target at a fixed speed each
 * frame. Once close enough it reports the landing and stops the effect. Speed, destroy time and
 * position randomization come from its serialized settings.
 */
using UnityEngine;
using System;
using System.IO;


namespace Sh.VisualEffects
{
	public class BulletProjectile : EffectBase, IProjectile
	{
		[SerializeField] private float _timeBeforeDestroy = 0;
		[SerializeField] private float _speed = 0;
		
		private IProjectileTarget _target;
		private bool _landed = false;
		private Action _onEffectDone;
		[SerializeField] private bool _randomizePosition = true;

		/// <summary>
		/// This is a squared-distance threshold, so the bullet lands within about 0.32 units of the
		/// target.
		/// </summary>
		private static readonly float Epsilon = 0.1f;

		public void Init(ProjectileEmitter from, IProjectileTarget to, Action landDelegate)
		{
             _landed = false;
                
			_target = to;
			_onEffectDone = landDelegate;
			transform.position = (from.OutPosition);
			// Points the local x axis from the emitter's out position toward the target.
			transform.right = (to.GetTargetPosition(_randomizePosition) - transform.position).normalized;
		}

		public void SetSpeed(float speed)
		{
			// Replaces the speed read from the settings.
			_speed = speed;
		}

		protected void Update()
		{
			// Keeps OnLand from running again on later frames.
			if (_landed)
			{
				return;
			}

			// The target position is asked for again every frame, so the bullet follows a moving
			// target.
			transform.position = Vector3.MoveTowards(transform.position, _target.GetTargetPosition(_randomizePosition), Time.deltaTime * _speed);
			if ((transform.position - _target.GetTargetPosition(_randomizePosition)).sqrMagnitude <= Epsilon) 
			{
				OnLand();
			}
		}

		private void OnLand()
		{
			_landed = true;
			if (_onEffectDone != null) 
			{
				_onEffectDone();
			}
			Stop();
		}

		#region deserialization

		public override void Deserialize(BinaryReader reader)
		{
			_speed = (float)reader.ReadDouble();

			_timeBeforeDestroy = (float)reader.ReadDouble();
			_randomizePosition = reader.ReadBoolean();
		}

		public override void Serialize(BinaryWriter writer)
		{
			// Only positive speeds are written, since a bullet with zero speed would never reach
			// its target.
			if (_speed <= 0)
			{
				throw new Exception("Speed of bullet cannot be 0 or less (" + this.gameObject.name + ")");
			}

			writer.Write((double)_speed);
			writer.Write((double)_timeBeforeDestroy);
			writer.Write(_randomizePosition);
		}

		#endregion

		protected override float GetDestructionTime()
		{
			return _timeBeforeDestroy;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			_onEffectDone = null;
		}
	}
}
