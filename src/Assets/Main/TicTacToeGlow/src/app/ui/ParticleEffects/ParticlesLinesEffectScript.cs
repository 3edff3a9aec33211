/*
 * Positions a particle effect whose children are switched on and off as a group. SetStart hides
 * the children, jumps the object to a new point and shows them again. Move turns the emission
 * child to face back along each step before moving the object. FinishMove sends a burst from the
 * finishing system.
 */
using Assets.Main.Common.src;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.ParticleEffects
{
    public class ParticlesLinesEffectScript : MonoBehaviour
    {
        public ParticleSystem _FinisihnParticles;
        public ParticleSystem _MoveStarEminsionParticles;
        public void SetStart(Vector3 position)
        {
            // Children are made inactive before the jump and active again after it, so the
            // position change happens while they are hidden.
            Deactivate();
            if (transform.position != position)
            {
                transform.position = position;
                Log.Debug("Starting Particles position" + position);
            }
            Activate();
        }
        public void SetPosition(Vector3 position)
        {
            transform.position = position;
            Log.Debug("Setting Particles position" + position);
        }
        public void Move(Vector3 position)
        {

            Activate();
            // The direction is measured from the old position, so it must be read before the
            // transform moves further down.
            Vector3 lookDir = (position - transform.position).normalized;
            _MoveStarEminsionParticles.transform.rotation = Quaternion.LookRotation(lookDir);
            _MoveStarEminsionParticles.transform.localEulerAngles += new Vector3(180, 0, 0);
            transform.position = position;

        }
        public void FinishMove()
        {
            _FinisihnParticles.Emit(50);
        }
        public void Activate()
        {
            // Iterating a Transform visits only its direct children, so grandchildren are not
            // switched themselves.
            foreach (Transform child in transform)
            {
                child.gameObject.Activate();
            }
        }
        public void Deactivate()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.Deactivate();
            }
        }
    }

}
