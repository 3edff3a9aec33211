/*
 * Serializable cross-promo state: an install state starting at -1 and a total impression count.
 */
using System;

namespace Nordedor.Framework.UnityComponents.Goals {

	[Serializable]
	public class CrossPromoVO {
		public int InstallState = -1;
		public int ImpressionTotal;
	}
}
