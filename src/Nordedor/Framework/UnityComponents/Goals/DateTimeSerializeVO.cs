/*
 * Wraps a DateTime in a serializable class so it can be saved as an object.
 */
using System;

namespace Nordedor.Framework.UnityComponents.Goals {

	[Serializable]
	public class DateTimeSerializeVO {

		public DateTime DateTime;
	}
}
