/*
 * Property attribute that stores the field name given to its constructor in Varname, for an
 * inspector drawer to read.
 */
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class ArrayElementTitleAttribute : PropertyAttribute
    {
        public string Varname;

        public ArrayElementTitleAttribute(string ElementTitleVar)
        {
            this.Varname = ElementTitleVar;
        }
    }
}
