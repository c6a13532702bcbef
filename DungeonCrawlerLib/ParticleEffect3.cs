/*
 * A poolable particle effect that groups emitters and drives them while it is playing. An instance
 * is claimed with AllocateIfFree, which clears all earlier state, then filled with AddEmitter and
 * its public fields. It is started with Play or PlayAndAutoDeactivate, advanced each frame by
 * Update, and handed back with Release. Claiming and releasing both lock on the instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace DungeonCrawlerLib
{
	public class ParticleEffect3 : PooledObject
	{
		#region Fields and Constructors
		private bool inUse;
		private List<BaseParticleEmitter3> particleEmitters;

		public ParticleEffectDefinition effectDef;
		public bool EffectDeactivated;
		public EffectStatus Status;
		public MovableObject parentObject;
		public EffectType Type;
		private bool autoDeactivate;
		public bool IsPermanent;

		public ParticleEffectEventHandler EventHandler;

		public ParticleEffect3()
		{
			particleEmitters = new List<BaseParticleEmitter3>(10);

			EffectDeactivated = false;
			inUse = false;
			Status = EffectStatus.Stopped;
			Type = EffectType.Static;
			autoDeactivate = false;
			EventHandler = null;
		}
		#endregion

		public void AddEmitter(BaseParticleEmitter3 emitter)
		{
			particleEmitters.Add(emitter);
		}

		public void Update(Microsoft.Xna.Framework.GameTime gameTime)
		{
			bool emitterStillActive = false;

			if(Status == EffectStatus.Playing)
			{
				for(int i = 0; i < particleEmitters.Count; i++)
				{
					// Only a Following effect passes its parent to the emitters each frame. Other
					// types pass null, because Play already placed their emitters.
					particleEmitters[i].Update(gameTime, Type == EffectType.Following ? parentObject : null);

					if (!particleEmitters[i].IsDeactivateReady())
						emitterStillActive = true;
				}
			}

			// emitterStillActive stays false when the effect is not Playing or has no emitters, so
			// an auto-deactivating effect also deactivates on such an update. It deactivates again
			// on each later update, firing OnDeactivateAction each time.
			if(autoDeactivate == true && emitterStillActive == false)
			{
				Deactivate();
			}
		}
		
		public void Deactivate()
		{
			EffectDeactivated = true;

			if (EventHandler != null)
				EventHandler.OnDeactivateAction();
		}

		public void Play()
		{
			Status = EffectStatus.Playing;

			// A Static effect takes the parent's position once, at start. StaticNoRotation also
			// pins rotation to 0. A Following effect gets the parent in Update instead.
			if (Type == EffectType.Static)
			{
				for (int i = 0; i < particleEmitters.Count; i++)
					particleEmitters[i].UpdatePosition(parentObject);
			}
			else if (Type == EffectType.StaticNoRotation)
			{
				for (int i = 0; i < particleEmitters.Count; i++)
				{
					particleEmitters[i].UpdatePosition(parentObject);
					particleEmitters[i].UpdateRotation(0);
				}
			}
		}

		public void ForceUpdatePositionAndRotation(Microsoft.Xna.Framework.Vector2 position, float rotation)
		{
			for (int i = 0; i < particleEmitters.Count; i++)
			{
				particleEmitters[i].UpdatePosition(position);
				particleEmitters[i].UpdateRotation(rotation);
			}
		}

		public void PlayAndAutoDeactivate()
		{
			Play();
			autoDeactivate = true;
		}

		public void Stop()
		{
			Status = EffectStatus.Stopped;
		}

		/// <summary>
		/// Runs inside AllocateIfFree's lock. It releases any emitters left from the last use, then
		/// returns every field to its constructor default and clears the definition, parent and
		/// handler.
		/// </summary>
		private void ResetAndSetInUse()
		{
			inUse = true;
			for (int i = 0; i < particleEmitters.Count; i++)
				particleEmitters[i].Release();
			particleEmitters.Clear();

			Status = EffectStatus.Stopped;
			Type = EffectType.Static;
			EffectDeactivated = false;
			autoDeactivate = false;
			effectDef = null;
			parentObject = null;
			IsPermanent = false;
			EventHandler = null;
		}

		public void Release()
		{
			lock (this)
			{
				inUse = false;
				EffectDeactivated = true;

				for (int i = 0; i < particleEmitters.Count; i++)
					particleEmitters[i].Release();
				particleEmitters.Clear();
			}
		}

		public bool AllocateIfFree()
		{
			lock (this)
			{
				if (!inUse)
				{
					ResetAndSetInUse();
					return true;
				}
				else
					return false;
			}
		}

		public bool InUse { get { return inUse; } }
	}
}
