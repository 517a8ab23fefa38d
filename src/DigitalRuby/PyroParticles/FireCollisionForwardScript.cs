using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Add to a particle system with a collision module, and attach the fire script to the game object
    /// Forwards collisions to the attached fire script
    /// </summary>
    public class FireCollisionForwardScript : MonoBehaviour
    {
        /// <summary>
        /// Where to forward collision handling
        /// </summary>
        public ICollisionHandler CollisionHandler;

        /// <summary>
        /// Forward collisions here
        /// </summary>
        /// <param name="col">Collision</param>
        public void OnCollisionEnter(Collision col)
        {
            // CollisionHandler must be assigned before the first collision arrives. The particle
            // object is passed along so the handler knows which system collided.
            CollisionHandler.HandleCollision(gameObject, col);
        }
    }
}
