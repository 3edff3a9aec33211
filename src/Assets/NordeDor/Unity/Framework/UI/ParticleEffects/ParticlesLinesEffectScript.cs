/*
 * Places and steers a particle trail that follows a moving point. SetStart jumps the trail to a
 * new spot, Move turns it and advances it, and FinishMove emits a burst of 50 finishing particles.
 */
using UnityEngine;
using Nordedor.Framework.UnityComponents.Utils;

using Nordedor.Framework.Utils.Extensions;
namespace Assets.NordeDor.Unity.Framework.UI.ParticleEffects
{
	public class ParticlesLinesEffectScript : MonoBehaviour
	{
		
		public ParticleSystem _FinisihnParticles;
		public ParticleSystem _MoveStarEminsionParticles;
		public void SetStart(Vector3 position)
		{
			// The children are switched off while the transform jumps and switched back on at the
			// new spot.
			Deactivate ();
			if(transform.position != position)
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
			Vector3 emissionDirection = (position - transform.position).normalized;
			_MoveStarEminsionParticles.transform.rotation = Quaternion.LookRotation(emissionDirection);
			// Turning 180° about x makes the emitter face back along the path instead of toward
			// the next point.
			_MoveStarEminsionParticles.transform.localEulerAngles += new Vector3(180,0,0); 
			transform.position = position;
		}
		public void FinishMove()
		{
			_FinisihnParticles.Emit(50);
		}
		public void Activate()
		{
			// Enumerating a Transform visits only its direct children, so deeper descendants are
			// not toggled here.
			foreach(Transform child in transform)
			{
				child.gameObject.Activate();			
			}
		}
		public void Deactivate()
		{
			foreach(Transform child in transform)
			{
				child.gameObject.Deactivate();			
			}
		}
	}
}
