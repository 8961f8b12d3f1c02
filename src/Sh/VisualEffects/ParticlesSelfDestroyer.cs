/*
 * Destroys its object once every particle system on it or on its children has finished.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.VisualEffects
{
    public class ParticlesSelfDestroyer : MonoBehaviour
    {
        private List<ParticleSystem> _particleSystems;
        
        private void Start()
        {
            _particleSystems = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>());
        }

        private void Update()
        {
            if (NeedDestroy())
            {
                Destroy(gameObject);

                // Destroy takes effect at the end of the frame; disabling the component stops
                // Update from calling it again.
                enabled = false;
            }
        }

        private bool NeedDestroy()
        {
            foreach (ParticleSystem particleSystem in _particleSystems)
            {
                if (particleSystem.IsAlive())
                {
                    return false;
                }
            }

            // With no particle systems found this returns true, so the object is removed on the
            // first Update.
            return true;
        }

    }
}
