/*
 * Server ad timing and share settings. Each share defaults to 50, and the session start defaults
 * to 0.
 */
using System;
namespace Nordedor.Framework.UnityComponents.Goals.server {
	[Serializable]
	public class ServerAdsConfigVO {
		public int StartFromSession = 0;
		public int DelayOnStart = 45;
		public int InterestialDelay = 105;
		public int InterestialExitDelay = 60;
		public int InterestialBackButonDelay = 60;
		public int InterestialAdmobShare = 50;
		public int InterestialStartupShare = 50;
		public int VideoUnityShare = 50;
		public int VideoAdColonyShare = 50;
	}
}
