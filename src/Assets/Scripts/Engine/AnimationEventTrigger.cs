/*
 * Relays animation events to inspector-wired UnityEvents: each OnAnimationEvent overload logs its
 * argument and invokes the callback for its type, whether int, string, float or the whole
 * AnimationEvent. The small Serializable subclasses give Unity concrete non-generic UnityEvent
 * types that it can serialise and show in the inspector.
 */
using System;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Engine
{
	[Serializable]
	public class AnimationIntEventCallback: UnityEvent<int>
	{}
	[Serializable]
	public class AnimationFloatEventCallback: UnityEvent<float>
	{}
	[Serializable]
	public class AnimationStringEventCallback: UnityEvent<String>
	{}
	[Serializable]
	public class AnimationEventCallback: UnityEvent<AnimationEvent>
	{}
	
	public class AnimationEventTrigger : MonoBehaviour
	{
		/// <summary>
		/// The int callback is private but serialised, so it can only be wired in the inspector,
		/// while the other three can also be set from code.
		/// </summary>
		[SerializeField] 
		private AnimationIntEventCallback _IntCallback = new AnimationIntEventCallback();
		[SerializeField] 
		public AnimationStringEventCallback _StringCallback = new AnimationStringEventCallback();
		[SerializeField] 
		public AnimationFloatEventCallback _FloatCallback = new AnimationFloatEventCallback();
		[SerializeField] 
		public AnimationEventCallback _AnEventCallback = new AnimationEventCallback();

		public void OnAnimationEvent(int data) {
			Log.Debug("int " + data);
			// The fields start initialised, so this check matters only if another script assigns
			// null to a public callback.
			if (_IntCallback != null)
			{				
				_IntCallback.Invoke(data);
			}
		}
		
		public void OnAnimationEvent(String data) {
			Log.Debug("string " + data);
			if (_StringCallback != null)
			{				
				_StringCallback.Invoke(data);
			}
		}
		public void OnAnimationEvent(float data) {
			Log.Debug("float " + data);
			if (_FloatCallback != null)
			{				
				_FloatCallback.Invoke(data);
			}
		}
		
		public void OnAnimationEvent(AnimationEvent data) {
			Log.Debug("event " + data);
			if (_AnEventCallback != null)
			{				
				_AnEventCallback.Invoke(data);
			}
		}
		
		
		
	}
}
