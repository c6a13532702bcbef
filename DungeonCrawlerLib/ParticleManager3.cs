/*
 * Pools particle effects and emitters on top of one shared particle system. SetupParticleManager
 * creates the system, AllocateParticleManagerObjects then fills the pools, and
 * CreateParticleEffect draws from both. A claimed effect moves from the free list to a pending
 * list, joins the active list on the next Update, and returns to the free list once it reports
 * itself deactivated. Draw and its three layer methods pass straight through to the particle
 * system.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace DungeonCrawlerLib
{
    public class ParticleManager3
    {
        /// <summary>
        /// Filled by AllocateParticleManagerObjects; emitters are claimed through AllocateIfFree
        /// and are never removed from the list.
        /// </summary>
        public static List<BaseParticleEmitter3> emitterList = new List<BaseParticleEmitter3>();
        /// <summary>
        /// Free effects, handed out from the front and returned to the back.
        /// </summary>
        public static List<ParticleEffect3> effectList = new List<ParticleEffect3>();
        /// <summary>
        /// Effects handed out since the last Update; the list is locked so GetEffect can add to it
        /// while Update drains it.
        /// </summary>
        public static List<ParticleEffect3> pendingEffectList = new List<ParticleEffect3>();
        public static List<ParticleEffect3> activeEffectList = new List<ParticleEffect3>();

        static TwoDPixelParticleSystem3 particleSystem;

        /// <summary>
        /// Position of the last emitter handed out, where the next search begins.
        /// </summary>
        protected static int lastEmitterFree = 0;
        
        /// <summary>
        /// Must run before AllocateParticleManagerObjects, because each emitter receives
        /// particleSystem when it is constructed.
        /// </summary>
        public static void SetupParticleManager(GraphicsDevice graphics, ContentManager content)
        {
            particleSystem = new TwoDPixelParticleSystem3(8000, graphics, content);
        }

        public static void AllocateParticleManagerObjects()
        {
            for (int i = 0; i < 1000; i++)
            {
                emitterList.Add(new BaseParticleEmitter3(particleSystem, i));
            }
            for (int i = 0; i < 1000; i++)
            {
                effectList.Add(new ParticleEffect3());
            }
        }

        public static BaseParticleEmitter3 GetEmitter()
        {
            for (int i = 0; i < emitterList.Count; i++)
            {
                // Searches round-robin: with 1000 emitters and lastEmitterFree 998, it checks 998,
                // 999, 0, 1 and so on.
                int emitterIndex = (lastEmitterFree + i) % emitterList.Count;
                if (emitterList[emitterIndex].AllocateIfFree() == true)
                {
                    lastEmitterFree = emitterIndex;
                    return emitterList[emitterIndex];
                }
            }
            // Reached only when no emitter accepts the allocation.
            return null;
        }

        public static ParticleEffect3 GetEffect()
        {
            lock (effectList)
            {
                if (effectList.Count > 0)
                {
                    ParticleEffect3 returnEffect = effectList[0];
                    // The result of AllocateIfFree is not checked; the effect is handed out either
                    // way.
                    returnEffect.AllocateIfFree();
                    lock (pendingEffectList)
                    {
                        pendingEffectList.Add(returnEffect);
                    }
                    effectList.RemoveAt(0);
                    return returnEffect;
                }
            }
            // Returns null when the free pool is empty.
            return null;
        }

        public static void Update(GameTime gameTime)
        {
            lock (pendingEffectList)
            {
                for (int i = 0; i < pendingEffectList.Count; i++)
                {
                    // Pending effects move to the active list before the update, so an effect
                    // created this frame is updated in this frame too.
                    activeEffectList.Add(pendingEffectList[i]);
                }
                pendingEffectList.Clear();
            }
            lock (activeEffectList)
            {
                for (int i = 0; i < activeEffectList.Count; i++)
                {
                    activeEffectList[i].Update(gameTime);
                    if (activeEffectList[i].EffectDeactivated == true)
                    {
                        ParticleEffect3 removeEffect = activeEffectList[i];
                        removeEffect.Release();
                        activeEffectList.RemoveAt(i);
                        lock (effectList)
                        {
                            effectList.Add(removeEffect);
                        }
                        // RemoveAt shifts the next effect into slot i, so stepping back keeps it
                        // from being skipped.
                        i--;
                    }
                }
            }
            particleSystem.Update(gameTime);
        }

        public static void ResetAllParticles()
        {
            lock (activeEffectList)
            {
                for (int i = 0; i < activeEffectList.Count; i++)
                {
                    // Permanent effects stay active; all others go back to the free list before
                    // the particle system is cleared.
                    if (activeEffectList[i].IsPermanent == false)
                    {
                        ParticleEffect3 removeEffect = activeEffectList[i];
                        removeEffect.Release();
                        activeEffectList.RemoveAt(i);
                        lock (effectList)
                        {
                            effectList.Add(removeEffect);
                        }
                        i--;
                    }
                }
            }
            particleSystem.ClearAllParticles();
        }

        /// <summary>
        /// Draws the low, medium and high layers in that order.
        /// </summary>
        public static void Draw(GameTime gameTime, Matrix view, Matrix projection)
        {
            particleSystem.DrawLow(gameTime, view, projection);
            particleSystem.DrawMed(gameTime, view, projection);
            particleSystem.DrawHigh(gameTime, view, projection);
        }

        public static void DrawLow(GameTime gameTime, Matrix view, Matrix projection)
        {
            particleSystem.DrawLow(gameTime, view, projection);
        }

        public static void DrawMed(GameTime gameTime, Matrix view, Matrix projection)
        {
            particleSystem.DrawMed(gameTime, view, projection);
        }

        public static void DrawHigh(GameTime gameTime, Matrix view, Matrix projection)
        {
            particleSystem.DrawHigh(gameTime, view, projection);
        }

        /// <summary>
        /// Returns null when no effect is free. If the emitter pool runs out, the effect gets fewer
        /// emitters than it has configurations, one per emitter obtained.
        /// </summary>
        public static ParticleEffect3 CreateParticleEffect(ParticleEffectDefinition particleEffectDefinition)
        {
            ParticleEffect3 createdEffect = ParticleManager3.GetEffect();
            if (createdEffect != null)
            {
                createdEffect.effectDef = particleEffectDefinition;
                for (int i = 0; i < particleEffectDefinition.emitterConfigurations.Length; i++)
                {
                    BaseParticleEmitter3 createdEmitter = ParticleManager3.GetEmitter();
                    if (createdEmitter != null)
                    {
                        createdEmitter.UpdateConfiguration(particleEffectDefinition.emitterConfigurations[i]);
                        createdEffect.AddEmitter(createdEmitter);
                    }
                }
            }
            return createdEffect;
        }
    }
}
